/*
 * Turns a caller's source or target into a Stream, where the source or target may be a string,
 * byte array, FileInfo, Stream or Uri. InputStream gives a stream to read data from and
 * OutputStream gives one to write results to. Any other type, or null, passes every check and
 * yields null, and a Stream argument is returned as that same instance.
 */
using System;
using System.Text;
using Sage.Eb.Dts;
using System.IO;
using System.Web.Script.Serialization;
using System.IO.Compression;
namespace Sage.Eb.Dts.Client 
{
    public static class StreamHelpers
    {
        public static Stream InputStream(object dataIn)
        {
            try
            {


                Stream inputStream = null;
                if (dataIn is string)
                {
                    // A string is taken as the content itself, not as a path, so "ab" becomes a
                    // two-byte UTF-8 stream.
                    inputStream = new MemoryStream(Encoding.UTF8.GetBytes((string)dataIn));
                }
                else if (dataIn is byte[])
                {
                    inputStream = new MemoryStream(dataIn as byte[]);
                }
                else if (dataIn is FileInfo)
                {
                    inputStream = new FileStream((dataIn as FileInfo).FullName, FileMode.Open, FileAccess.Read);
                }
                else if (dataIn is Stream)
                {
                    inputStream = dataIn as Stream;
                }
                else if (dataIn is Uri)
                {
                    inputStream = new System.Net.WebClient().OpenRead((dataIn as System.Uri).AbsoluteUri);
                }
                return inputStream;
            }
            catch (Exception ex)
            {
                ex.Source = "[StreamHelpers/InputStream()]";
                // Records the method name in Source before rethrowing, for example when a file is
                // missing or a Uri cannot be reached.
                throw ex;
            }
            
        }

        internal static Stream OutputStream(object dataOut)
        {
            Stream outputStream = null;
            if (dataOut is string)
            {
                // For string and byte[] targets a new empty MemoryStream is returned, and the
                // argument itself is never written to.
                outputStream = new MemoryStream();
            }
            else if (dataOut is byte[])
            {
                outputStream = new MemoryStream();
            }
            else if (dataOut is FileInfo)
            {
                // FileMode.Create makes a new file or truncates an existing one.
                outputStream = new FileStream((dataOut as FileInfo).FullName, FileMode.Create, FileAccess.ReadWrite);
            }
            else if (dataOut is Stream)
            {
                outputStream = dataOut as Stream;
            }
            else if (dataOut is Uri)
            {
                outputStream = new System.Net.WebClient().OpenWrite((dataOut as System.Uri).AbsoluteUri);
            }
            return outputStream;
        }
    }

}
