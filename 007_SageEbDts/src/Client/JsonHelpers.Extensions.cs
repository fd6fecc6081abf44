/*
 * Compresses and decompresses with gzip for streams, strings and byte arrays, converts to and from
 * Base64, and turns a deserialized JSON log dictionary into a CsFileLog. Zip makes gzip bytes;
 * Unzip and UnzipBigFile turn them back into a UTF-8 string, and UnzipInFile writes them to a
 * temporary file. ExtractValue is the lookup that BuildCsFileLog and the other JsonHelpers parts
 * rely on. It returns null for absent keys, so the Convert calls that follow get null rather than
 * an exception. Decompression and Base64 failures get their Source set to the method name before
 * being rethrown.
 */
namespace Sage.Eb.Dts.Client
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.IO;
  using System.IO.Compression;

  internal static partial class JsonHelpers
  {
    /// <summary>
    /// Each key is read through ExtractValue, so an absent key arrives as null. Convert then turns
    /// it into DateTime.MinValue, false or zero instead of throwing.
    /// </summary>
    private static CsFileLog BuildCsFileLog(Dictionary<string, dynamic> jsonROOT)
    {
      var csFileLog = new CsFileLog
      {
        LogFileAddress = jsonROOT.ExtractValue("LogFileAddress"),
        TimeStampStart = Convert.ToDateTime(jsonROOT.ExtractValue("TimeStampStart")),
        ProcessName = jsonROOT.ExtractValue("ProcessName"),
        ScriptName = jsonROOT.ExtractValue("ScriptName"),
        ProcessVersion = jsonROOT.ExtractValue("ProcessVersion"),
        FileIn = jsonROOT.ExtractValue("FileIn"),
        FileOut = jsonROOT.ExtractValue("FileOut"),
        ScriptParameters = jsonROOT.ExtractValue("ScriptParameters"),
        Done = Convert.ToBoolean(jsonROOT.ExtractValue("Done")),
        NbofStatements = Convert.ToInt64(jsonROOT.ExtractValue("NbofStatements")),
        NbofEntries = Convert.ToInt64(jsonROOT.ExtractValue("NbofEntries")),
        ElapsedTime = jsonROOT.ExtractValue("ElapsedTime") == null ? TimeSpan.Zero : TimeSpan.Parse(jsonROOT.ExtractValue("ElapsedTime")),
        TimeStampEnd = Convert.ToDateTime(jsonROOT.ExtractValue("TimeStampEnd")),
      };
      return csFileLog;
    }
    /// <summary>
    /// Disposes the caller's stream when done. The GZipStream has to close before ToArray, because
    /// gzip writes its final block and trailer only on close. MemoryStream.ToArray still works
    /// after that close.
    /// </summary>
    public static byte[] Zip(this Stream stm)
    {
      using (stm)
      {
        using (var memoryStream = new MemoryStream())
        {
          using (var gzipStream = new GZipStream(memoryStream, CompressionMode.Compress))
          {
            stm.CopyTo(gzipStream);
          }
          return memoryStream.ToArray();
        }
      }
    }
    /// <summary>
    /// Encodes as UTF-8 before compressing, so Unzip, which decodes UTF-8, gives back the same
    /// text. The same close-before-ToArray order applies.
    /// </summary>
    public static byte[] Zip(this string str)
    {
      using (var inputms = new MemoryStream(Encoding.UTF8.GetBytes(str)))
      {
        using (var outputStream = new MemoryStream())
        {
          using (var compressionStream = new GZipStream(outputStream, CompressionMode.Compress))
            inputms.CopyTo(compressionStream);
          return outputStream.ToArray();
        }
      }
    }
    /// <summary>
    /// The caller owns the returned temporary file and must delete it. If decompression fails, the
    /// partly written file is deleted first. If GetTempFileName itself fails, filePath is still
    /// null and nothing is deleted.
    /// </summary>
    public static string UnzipInFile(this byte[] bytes)
    {
      string filePath = null;
      try
      {
        filePath = Path.GetTempFileName();
        using (var inputStream = new MemoryStream(bytes))
        {
          using (FileStream fileStream = File.Create(filePath))
          {
            using (var decompressionStream = new GZipStream(inputStream, CompressionMode.Decompress))
              decompressionStream.CopyTo(fileStream);
          }
        }
        return filePath;
      }
      catch (Exception ex)
      {
        if (filePath != null) File.Delete(filePath);
        ex.Source = "[JsonHelpers/UnzipInFile()]";
        throw ex;
      }
    }

    public static string UnzipBigFile(this byte[] bytes)
    {
      // Each Read may return fewer than this many bytes, so only len bytes are copied per pass.
      // Read returns 0 only at the end of the decompressed data.
      int zipBytesLen = 1024;
      try
      {
        using (var outms = new MemoryStream())
        {
          using (var inms = new MemoryStream(bytes))
          {
            using (Stream zipStream = new GZipStream(inms, CompressionMode.Decompress))
            {
              byte[] outBytes = new byte[zipBytesLen];
              int len;
              while ((len = zipStream.Read(outBytes, 0, zipBytesLen)) > 0)
              {
                outms.Write(outBytes, 0, len);
              }
            }
            // Decoding is wrapped on its own so that its failures carry a Source naming the UTF-8
            // step. The outer handler then overwrites that Source before the exception leaves.
            try
            {
              return Encoding.UTF8.GetString(outms.ToArray());
            }
            catch (Exception ex)
            {
              ex.Source = "[JsonHelpers/UnzipBigFile()/Encoding.UTF8.GetString()]";
              throw ex;
            }
          }
        }
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/UnzipBigFile()]";
        throw ex;
      }
    }

    /// <summary>
    /// Decompresses the whole payload in memory. Input that is not gzip makes the GZipStream throw
    /// InvalidDataException, which is tagged and rethrown.
    /// </summary>
    public static string Unzip(this byte[] bytes)
    {
      try
      {
        using (var inputStream = new MemoryStream(bytes))
        {
          using (var outputStream = new MemoryStream())
          {
            using (var decompressionStream = new GZipStream(inputStream, CompressionMode.Decompress))
              decompressionStream.CopyTo(outputStream);
            return Encoding.UTF8.GetString(outputStream.ToArray());
          }
        }
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/Unzip()]";
        throw ex;
      }
    }
    public static string ToBase64String(this byte[] bytData)
    {
      return Convert.ToBase64String(bytData);
    }
    /// <summary>
    /// Only FormatException is tagged here. A null argument raises ArgumentNullException, which
    /// passes through unchanged.
    /// </summary>
    public static byte[] FromBase64String(this string strData)
    {
      try
      {
        return Convert.FromBase64String(strData);
      }
      catch (FormatException ex)
      {
        ex.Source = "[JsonHelpers/FromBase64String()]";
        throw ex;
      }
    }

    /// <summary>
    /// Gives null both for an absent key and for a key mapped to null, so callers cannot tell the
    /// two apart.
    /// </summary>
    public static dynamic ExtractValue(this Dictionary<string, dynamic> jsonDic, string fieldName)
    {
      bool strTest = !jsonDic.ContainsKey(fieldName);
      if (strTest || (jsonDic[fieldName]) == null) return null;
      return jsonDic[fieldName];
    }
    /// <summary>
    /// Any other name, null included, falls back to string; for example "int" gives typeof(string).
    /// </summary>
    public static Type Convert_ToType(string typeName)
    {
      switch (typeName)
      {
        case "string":
          return typeof(string);
        case "long":
          return typeof(long);
        case "decimal":
          return typeof(decimal);
        case "bool":
          return typeof(bool);
        case "DateTime":
          return typeof(DateTime);
      }
      return typeof(string);
    }
  }
}
