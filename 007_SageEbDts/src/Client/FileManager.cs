using System;
using System.Collections.Generic;
using System.IO;


namespace Sage.Eb.Dts.Client
{
    internal class FileManager
    {
        ///****************************************************************
        ///***************  Call of File manager for LogFile
        ///****************************************************************

        public static string LogFileCopy(ref Dictionary<string, object> jsonROOT, string JsonFileLog_content)
        {
            try
            {
                if (!Directory.Exists(DtsConvertor.localLogFilePath))
                {
                    Directory.CreateDirectory(DtsConvertor.localLogFilePath);
                }

                string fileName = "";
                string completePath = "";

                try
                {
                    // if an original address path exists, get the file name        
                    completePath = JsonHelpers.ExtractValue(jsonROOT, "LogFileAddress");
                }
                catch
                {
                    // no last path: the file name will be a guid.log
                    fileName = System.Guid.NewGuid().ToString();
                }
                if (completePath != null && completePath.Trim() != "")
                    // if an original file name exists
                    fileName = new FileInfo(completePath).Name;
                else
                    fileName = System.Guid.NewGuid().ToString() + ".log";

                completePath = DtsConvertor.localLogFilePath + "\\" + fileName;

                FileStream fs1 = File.Create(completePath, JsonFileLog_content.Length, FileOptions.WriteThrough); //creation du fichier 

                //Write dans le fichier 
                byte[] content = JsonFileLog_content.ToByteArray();
                fs1.Write(content, 0, content.Length);
                fs1.Close(); //close file

                return completePath;
            }
            catch (Exception e)
            {
                e.Source = "\r\n[FileManager/LogFileCopy()]";
                throw e;
            }
        }

        /// <summary>
        /// DataFileSave : COPY version
        /// </summary>
        /// <param name="pathIn">Path of the original file</param>
        /// <returns></returns>
        public static string DataFileSave(string pathIn)
        {
            try
            {
                //extract Filename from original path
                FileInfo fi = new FileInfo(pathIn);
                //copy filename and directory to the end path
                string completePath = DtsConvertor.localDataFilePath + "\\" + fi.Name;

                // Ensures that the data directory is created in the PC
                if (!Directory.Exists(DtsConvertor.localDataFilePath))
                {
                    Directory.CreateDirectory(DtsConvertor.localDataFilePath);
                }
                //Read original file and write it in copy
                using (System.IO.FileStream sourceStream = new FileStream(pathIn, FileMode.Open))
                {
                    byte[] buffer = new byte[65536];
                    using (System.IO.FileStream targetStream = new FileStream(completePath, FileMode.Create))
                    {
                        int read;
                        while ((read = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            targetStream.Write(buffer, 0, read);
                        }
                    }

                    return completePath;
                }

            }
            catch (Exception e)
            {
                e.Source = "\r\n[FileManager/DataFileSave()]";
                throw e;
            }

        }


        /// <summary>
        /// DataFileCopy from Ws response : writeByte version
        /// </summary>
        /// <param name="JsonFile_content"></param>
        /// <returns></returns>
        public static string DataFileCopy(string JsonFile_content)
        {
            try
            {
                // Ensures that the data directory is created in the PC
                if (!Directory.Exists(DtsConvertor.localDataFilePath))
                {
                    Directory.CreateDirectory(DtsConvertor.localDataFilePath);
                }


                string fileName = "";
                string completePath = "";

                // the file name is a new guid
                fileName = System.Guid.NewGuid().ToString() + ".json";

                completePath = DtsConvertor.localDataFilePath + "\\" + fileName;

                using (FileStream stream = new FileStream(completePath, FileMode.CreateNew))
                {
                    byte[] bytes = new byte[JsonFile_content.Length];


                    bytes = JsonFile_content.ToByteArray();

                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        foreach (byte b in bytes)
                        {
                            writer.Write(b);
                        }
                    }

                    return completePath;
                }


            }
            catch (Exception e)
            {
                e.Source = "\r\n[FileManager/DataFileCopy()]";
                throw e;
            }
        }

        /// <summary>
        /// BigDataFileCopy from Ws response : read/write bloc version
        /// </summary>
        /// <param name="JsonFile_content"></param>
        /// <returns></returns>
        public static string BigDataFileCopy(string JsonFile_content)
        {
            try
            {
                // Ensures that the data directory is created in the PC
                if (!Directory.Exists(DtsConvertor.localDataFilePath))
                {
                    Directory.CreateDirectory(DtsConvertor.localDataFilePath);
                }

                string fileName = "";
                string completePath = "";

                // the file name is a new guid
                fileName = System.Guid.NewGuid().ToString() + ".json";

                completePath = DtsConvertor.localDataFilePath + "\\" + fileName;

                int bufferSize = 1024;
                byte[] buffer = new byte[bufferSize];

                long totalBytesRead = 0;
                int loops = 0;
                long dataSize = JsonFile_content.Length;
                byte[] b = new byte[JsonFile_content.Length];

                Stream source = new MemoryStream(JsonFile_content.ToByteArray());

                using (FileStream fs = new FileStream(completePath, System.IO.FileMode.CreateNew))
                {
                    int bytesRead;
                    // Read from the file in chunks
                    do
                    {
                        loops++;

                        bytesRead = source.Read(buffer, 0, bufferSize);

                        // Check for EOF (0 bytes read).
                        if (bytesRead == 0)
                        {
                            break;
                        }

                        // Stream to the destination file.
                        fs.Write(buffer, 0, bytesRead);

                        totalBytesRead += bytesRead;

                    } while (bytesRead >= bufferSize);
                }
                return completePath;
            }
            catch (Exception e)
            {
                e.Source = "\r\n[FileManager/BigDataFileCopy()]";
                throw e;
            }
        }





    }
}
