/*
 * Turns JSON files and strings into .NET values and then into the client's source-format,
 * entry-field and general-ledger objects. Several readers turn a file path into a string or
 * stream, each in a different way, and JavaScriptSerializer turns text into nested dictionaries
 * and ArrayLists. The converters then walk those dictionaries under fixed keys and hand each
 * element to a Build helper. Most methods catch any exception, write a label naming the method
 * into its Source, and rethrow it, so the caller can tell which reader or converter failed.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Text;
using System.IO.MemoryMappedFiles;

namespace Sage.Eb.Dts.Client {
  using System.Linq;

  internal static partial class JsonHelpers
  {
    public static string FromJsonFile2String_0(String path)
    {
      try
      {
        // StreamReader with UTF8 reads the whole file in one call; the using block closes the file
        // before the text is returned.
        String jsontext;
        using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
        {
          jsontext = sr.ReadToEnd();
        }
        return jsontext;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFileToString_0()]";
        throw ex;
      }
    }

    public static string FromJsonFile2String_1(String path)
    {
      try
      {
        StringBuilder strBuilder = new StringBuilder();

        // StreamReader with no encoding argument uses UTF-8 and checks for a byte order mark.
        using (StreamReader strReader = new StreamReader(path))
        {
          String strReadline;
          // Reading line by line and calling AppendLine rewrites every line ending as
          // Environment.NewLine and adds one after the last line even if the file had none, so the
          // result can differ from the file's exact text.
          while ((strReadline = strReader.ReadLine()) != null)
          {
            strBuilder.AppendLine(strReadline);
          }
        }

        return strBuilder.ToString();
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFileToString_1()]";
        throw ex;
      }
    }


    public static string FromJsonFile2String_2(string path)
    {
      try
      {
        char[] charray;
        int offset = 0;
        int length = 0;

        FileInfo fi = new System.IO.FileInfo(path);
        // The cast to int only holds for files below about 2 GB; the same length sizes both the
        // map and the view.
        length = (int)fi.Length;
        // MemoryMappedFile.CreateFromFile rejects a capacity of zero on an empty file, so an empty
        // file is answered here before any mapping is attempted.
        if (length == 0)
        {
          return "";
        }

        // The capacity is offset + length, which equals the file size, so opening the map never
        // grows the file.
        using (var mmap = MemoryMappedFile.CreateFromFile(path, FileMode.OpenOrCreate, null, offset + length))
        {
          using (var accessor = mmap.CreateViewAccessor(offset, length, MemoryMappedFileAccess.Read))
          {
            var enc = System.Text.Encoding.GetEncoding("utf-8");
            var bytes = new byte[length];
            accessor.ReadArray(0, bytes, 0, length);
            // Encoding.GetChars decodes the bytes as they are and does not strip a byte order
            // mark, so a BOM at the start of the file stays in the text as U+FEFF.
            charray = enc.GetChars(bytes);
          }
        }
        string FullText ="";
        foreach(char ch in charray)
        {
          FullText += ch.ToString();
        }
        return FullText;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFileToString_2()]";
        throw ex;
      }
    }

    // String => Stream
    //
    public static Stream FromJsonFile2Stream(String path)
    {
      // The caller owns the returned stream and must dispose it to release the file.
      return File.OpenRead(path);
    }

    // file => StringBuilder => string
    //
    public static String FromJsonFile2String_3(string path)
    {
      int bytesRead = 0;
      int bufferCount = 0;

      StringBuilder strBuilder = new StringBuilder(20480);
      try
      {
        using (FileStream strFileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
          byte[] bytes = new byte[2048];
          Decoder decoder = Encoding.UTF8.GetDecoder();

          int fileLength = (int)strFileStream.Length;
          if (fileLength > 0)
          {
            // Bytes are read one at a time and decoded in chunks. A chunk is flushed when it holds
            // 2047 bytes or when the last byte of the file is read, so slot 2047 of the buffer is
            // never filled. For a 5000-byte file the chunks hold 2047, 2047 and 906 bytes.
            for (bytesRead = 1; bytesRead <= fileLength; bytesRead++)
            {
              bytes[bufferCount++] = (byte)strFileStream.ReadByte();
              if ((bufferCount == 2048 - 1) || (bytesRead == fileLength))
              {
                char[] chars = new char[Encoding.UTF8.GetMaxCharCount(bufferCount)];
                // One Decoder is used for the whole file, so a multi-byte UTF-8 character split
                // across two chunks is held back and completed with the next chunk. The flush
                // argument is true only on the last chunk, so that call also outputs any bytes the
                // decoder is still holding.
                int charCount = decoder.GetChars(bytes, 0, bufferCount, chars, 0, bytesRead == fileLength);
                strBuilder.Append(chars, 0, charCount);
                bufferCount = 0;
              }
            }

            strFileStream.Close();
            strFileStream.Dispose();

            return strBuilder.ToString();
          }
          else
          {
            return "";
          }
        }
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFile2String_3()]";
        throw ex;
      }
    }

    /// <summary>
    /// The returned FileStream is owned by the caller.
    /// </summary>
    public static FileStream FromJsonFile2FileStream(string filePath)
    {
      FileMode _mode = FileMode.Open;
      FileInfo _fileRead = new FileInfo(filePath);
      // Setting Attributes to Normal clears read-only and other flags on the file itself, so the
      // change persists after the call. It lets the open below, which asks for read-write access,
      // succeed on a read-only file.
      _fileRead.Attributes = _fileRead.Attributes = FileAttributes.Normal;
      _fileRead.Refresh();
      // FileMode.Open throws if the file does not exist; with no FileAccess argument, this
      // constructor opens for reading and writing.
      FileStream _resultStream = new FileStream(filePath, _mode);
      return _resultStream;
    }

    // String => Stream
    //
    public static Stream FromJsonFileString2Stream(String jsonTexte)
    {
      try
      {
        // The MemoryStream wraps the bytes from ToByteArray and starts at position 0, so it can be
        // read at once.
        return new MemoryStream(jsonTexte.ToByteArray());
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFile2Stream()]";
        throw ex;
      }
    }

    public static Dictionary<String, Object> FromJsonString2Object(String jsonTexte)
    {
      try
      {
        JavaScriptSerializer jsonIn = new JavaScriptSerializer();
        // MaxJsonLength is set to the input's own length, so the serializer's length limit never
        // rejects this input.
        jsonIn.MaxJsonLength = jsonTexte.Length;
        Dictionary<String, Object> jsonObject = null;
        // The top-level JSON value must be an object. Nested objects come back as
        // Dictionary<string, object> and arrays as ArrayList, which is the shape the converters
        // below expect.
        jsonObject = jsonIn.Deserialize<Dictionary<String, object>>(jsonTexte);
        return jsonObject;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonString2Object()]";
        throw ex;
      }
    }


    //=== JSON 2 CS

    public static List<ISourceFormat> FromJsonText2CsSourceFormatList(string jsonFormat_list)
    {
      try
      {
        JavaScriptSerializer jsonIn = new JavaScriptSerializer();
        jsonIn.MaxJsonLength = jsonFormat_list.Length;
        Dictionary<String, object> jsonObject_root = null;
        jsonObject_root = jsonIn.Deserialize<Dictionary<String, Object>>(jsonFormat_list);
        List<ISourceFormat> theCsSourceFormat = new List<ISourceFormat>();
        // The root must contain "formatlist": a missing key throws KeyNotFoundException, and a
        // value that is not an array makes the as-cast null and the loop throw. The list keeps the
        // order of the JSON array.
        foreach (var jsonObject in (jsonObject_root["formatlist"] as ArrayList))
        {
          SourceFormat entry = BuildCsSourceFormat(jsonObject as Dictionary<String, object>);
          theCsSourceFormat.Add(entry as ISourceFormat);
        }
        return theCsSourceFormat;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonText2CsSourceFormatList()]";
        throw ex;
      }
    }

    public static Dictionary<String, IEntryFieldInfo> FromJsonText2CsEntryFieldDico(string jsonFormat_list)
    {
      try
      {
        JavaScriptSerializer jsonIn = new JavaScriptSerializer();
        jsonIn.MaxJsonLength = jsonFormat_list.Length;
        Dictionary<string, object> jsonObject_root = null;
        jsonObject_root = jsonIn.Deserialize<Dictionary<string, object>>(jsonFormat_list);
        Dictionary<String, IEntryFieldInfo> theCsEntryFieldDico = new Dictionary<string, IEntryFieldInfo>();
        // The entries under "BankEntryFields" keep their JSON keys in the result, so callers look
        // up each field by the same name.
        Dictionary<string, object> jsonObject_Fields = (jsonObject_root["BankEntryFields"] as Dictionary<string, object>);
        foreach (string theEntryFieldKey in jsonObject_Fields.Keys)
        {
          EntryFieldInfo entry = BuildCsEntryField(jsonObject_Fields[theEntryFieldKey] as Dictionary<string, object>);
          theCsEntryFieldDico.Add(theEntryFieldKey, entry as IEntryFieldInfo);
        }
        return theCsEntryFieldDico;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonText2CsEntryFieldDico()]";
        throw ex;
      }
    }

    /// <summary>
    /// Takes a root that has already been parsed, for example by FromJsonString2Object. It builds a
    /// three-level tree: statements, their line entries, and each line entry's details. Each
    /// level's items are wrapped in an Outcome that collects error codes from below.
    /// </summary>
    public static ISet<IGLEntry> FromJsonFile2ISETGL(Dictionary<String, Object> jsonROOT)
    {
      try
      {
        ISet<IGLEntry> result = null;
        // Returns null, not an empty set, unless "Done" converts to true and "Statement" is
        // present.
        if (Convert.ToBoolean(ExtractValue(jsonROOT, "Done")) == true && jsonROOT.ContainsKey("Statement"))
        {
          result = new HashSet<IGLEntry>();
          foreach (var BankStatementJSON in (jsonROOT["Statement"] as ArrayList))
          {
            Dictionary<String, Object> statementJson = BankStatementJSON as Dictionary<String, Object>;

            ErrorManager.ErrorCodeEnum resultingErrorCode = ErrorManager.ErrorCodeEnum.Success;
            string ErrorMessage = String.Empty;
            GLEntry BankStatement = BuildGLEntry(jsonROOT, statementJson, ref resultingErrorCode, ref ErrorMessage);
            result.Add(BankStatement as IGLEntry);

            // Each statement gets its own Outcome for its line entries. That Outcome also records
            // the statement's own build error, because the GLEntry has nowhere else to report it.
            Outcome<ISet<IGLLineEntry>> resultBankStatementLineEntry = new Outcome<ISet<IGLLineEntry>>();
            try
            {
              resultBankStatementLineEntry.Done = Convert.ToBoolean(ExtractValue(jsonROOT, "Done"));
              resultBankStatementLineEntry.LogFile = ExtractValue(jsonROOT, "LogFileAddress");
            }
            catch (Exception) { resultBankStatementLineEntry.Done = false; resultBankStatementLineEntry.LogFile = ""; ; }
            resultBankStatementLineEntry.Log = String.Empty;
            resultBankStatementLineEntry.ErrorCode = 0;
            resultBankStatementLineEntry.ErrorString = String.Empty;
            resultBankStatementLineEntry.ErrorMessage = String.Empty;
            if (resultingErrorCode != ErrorManager.ErrorCodeEnum.Success)
            {
              // Error codes are combined with bitwise OR, so the bits of every failing code
              // survive. Messages are appended with one wrapped line each.
              resultBankStatementLineEntry.ErrorCode |= (int)resultingErrorCode;
              resultBankStatementLineEntry.ErrorMessage += "GLEntry( " + ErrorMessage + " )\n";
            }
            // When "Entry" is absent, Result stays null rather than an empty set; the same holds
            // for "EntryDetails" below.
            HashSet<IGLLineEntry> BankStatementLineEntrys = null;
            if (statementJson.ContainsKey("Entry"))
            {
              BankStatementLineEntrys = new HashSet<IGLLineEntry>();
              foreach (var BankStatementEntryJSON in (statementJson["Entry"] as ArrayList))
              {
                Dictionary<String, Object> statementLineEntryJson = BankStatementEntryJSON as Dictionary<String, Object>;

                String ErrorString = String.Empty;
                ErrorManager.ErrorCodeEnum resultingBSLineEntryErrorCode = ErrorManager.ErrorCodeEnum.Success;
                GLLineEntry BankStatementLineEntry = BuildGLLineEntry(statementLineEntryJson, ref resultingBSLineEntryErrorCode, ref ErrorString);
                BankStatementLineEntrys.Add(BankStatementLineEntry as IGLLineEntry);
                if (resultingBSLineEntryErrorCode != ErrorManager.ErrorCodeEnum.Success)
                {
                  resultBankStatementLineEntry.ErrorCode |= (int)resultingBSLineEntryErrorCode;
                  resultBankStatementLineEntry.ErrorMessage += "GLLineEntry( " + ErrorString + " )\n";
                }

                // Each line entry gets its own Outcome for its details, filled from the same root
                // "Done" and "LogFileAddress" values as the statement level.
                Outcome<ISet<IGLLineEntryDetails>> resultBankStatementLineEntryDetails = new Outcome<ISet<IGLLineEntryDetails>>();
                try
                {
                  resultBankStatementLineEntryDetails.Done = Convert.ToBoolean(ExtractValue(jsonROOT, "Done"));
                  resultBankStatementLineEntryDetails.LogFile = ExtractValue(jsonROOT, "LogFileAddress");
                }
                catch (Exception) { resultBankStatementLineEntryDetails.Done = false; resultBankStatementLineEntryDetails.LogFile = ""; }
                resultBankStatementLineEntryDetails.Log = String.Empty;
                resultBankStatementLineEntryDetails.ErrorCode = 0;
                resultBankStatementLineEntryDetails.ErrorString = String.Empty;
                resultBankStatementLineEntryDetails.ErrorMessage = String.Empty;
                HashSet<IGLLineEntryDetails> BankStatementLineEntryDetails = null;
                if (statementLineEntryJson.ContainsKey("EntryDetails"))
                {
                  BankStatementLineEntryDetails = new HashSet<IGLLineEntryDetails>();
                  foreach (var BankStatementEntryDetailsJSON in (statementLineEntryJson["EntryDetails"] as ArrayList))
                  {
                    Dictionary<String, Object> statementLineEntryDetailsJson = BankStatementEntryDetailsJSON as Dictionary<String, Object>;

                    String ErrorStringLineDetails = String.Empty;
                    ErrorManager.ErrorCodeEnum resultingBSLineEntryDetailsErrorCode = ErrorManager.ErrorCodeEnum.Success;
                    GLLineEntryDetails BankStatementLineEntryDetail = BuildGLLineEntryDetails(statementLineEntryDetailsJson, ref resultingBSLineEntryDetailsErrorCode, ref ErrorStringLineDetails);
                    BankStatementLineEntryDetails.Add(BankStatementLineEntryDetail as IGLLineEntryDetails);
                    if (resultingBSLineEntryDetailsErrorCode != ErrorManager.ErrorCodeEnum.Success)
                    {
                      resultBankStatementLineEntryDetails.ErrorCode |= (int)resultingBSLineEntryDetailsErrorCode;
                      resultBankStatementLineEntryDetails.ErrorMessage += "BankStatementLineEntryDetails( " + ErrorStringLineDetails + " )\n";
                    }
                  }
                  // Detail errors are copied up into the statement-level Outcome as well as kept
                  // on the line entry. The appended block adds one more newline after the detail
                  // messages.
                  if (resultBankStatementLineEntryDetails.ErrorCode != (int)ErrorManager.ErrorCodeEnum.Success)
                  {
                    resultBankStatementLineEntry.ErrorCode |= resultBankStatementLineEntryDetails.ErrorCode;
                    resultBankStatementLineEntry.ErrorMessage += resultBankStatementLineEntryDetails.ErrorMessage + "\n";
                  }
                }
                resultBankStatementLineEntryDetails.Result = BankStatementLineEntryDetails;
                // The details Outcome is attached even when the entry has no "EntryDetails", so
                // GLLineEntryDetails is never left unassigned; only its Result may be null.
                BankStatementLineEntry.GLLineEntryDetails = resultBankStatementLineEntryDetails;
              }
            }
            resultBankStatementLineEntry.Result = BankStatementLineEntrys;
            // The line-entry Outcome is attached after all entries are built, so its error code
            // and messages already include every entry and detail error for this statement.
            BankStatement.GLLineList = resultBankStatementLineEntry;
          }
        }
        return result;
      }
      catch (Exception ex)
      {
        ex.Source = "[JsonHelpers/FromJsonFile2ISETGL()]";
        throw ex;
      }
    }
  }
}
