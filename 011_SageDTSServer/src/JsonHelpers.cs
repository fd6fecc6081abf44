/*
 * Gzip helpers pack strings and byte arrays for transport and unpack a gzip payload into a
 * temporary file on disk. Zip on a string encodes it as UTF-8 and then reuses the byte overload.
 * UnzipInFile returns the path of the temp file it wrote, and the callers here delete that file
 * after use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace Sage.DTSServer
{
    internal static class JsonHelpers
    {
        public static byte[] Zip(this string str)
        {
            return Encoding.UTF8.GetBytes(str).Zip();
        }

        public static byte[] Zip(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The gzip stream must be disposed before ToArray runs, because disposal flushes
                // the final block and trailer into mso. Reading mso earlier would return a
                // truncated stream.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                    msi.CopyTo(gs);

                return mso.ToArray();
            }
        }

        public static string UnzipInFile(this byte[] bytes)
        {
            string tmpFile = null;
            try
            {
                tmpFile = Path.GetTempFileName();

                using (var msi = new MemoryStream(bytes))
                using (FileStream fs = File.Create(tmpFile))
                {
                    using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                        gs.CopyTo(fs);
                    return tmpFile;
                }
            }
            catch (Exception e)
            {
                // On failure, the partly written temp file is removed before the exception is
                // rethrown, so only a successful call leaves a file behind for the caller.
                if (tmpFile != null)
                {
                    try { File.Delete(tmpFile); }
                    catch (Exception) { }
                }
                e.Source = "[JsonHelpers/UnzipInFile()]";
                throw e;
            }
        }
    }
}
