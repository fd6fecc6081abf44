/*
 * Sends data to a remote conversion server and wraps every answer in an Outcome instead of letting
 * exceptions escape. Each public method first refreshes the shared static server address and local
 * paths through getRegisterValues, then calls WebClientHelpers. Import streams the input to the
 * server, checks the reply's error entry, unpacks a base64 zipped data file and log, and converts
 * the data file into the shape picked by the runtime type of dataOut. Failures are reported as
 * Done false with ErrorCode 999, after the temporary data file is deleted and the log is copied if
 * it was already read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace Sage.Eb.Dts.Client
{
    public class DtsConvertor : IDtsConvertor
    {
        /// <summary>
        /// These static fields are shared by all instances and stay empty until getRegisterValues
        /// runs; every public call overwrites them, so concurrent calls read the same values.
        /// </summary>
        public static string localLogFilePath = "";
        public static string localDataFilePath = "";
        public static string serverAddress = "";

        /// <summary>
        /// Nothing is read here; configuration is loaded again at the start of each public call.
        /// </summary>
        public DtsConvertor()
        {
		
		}

        //Get registry values.
        private void getRegisterValues()
        {
            // Setting Source to the method name lets Import's catch report where the failure came
            // from through ErrorString. If a later Tools call fails, the fields assigned before it
            // keep their new values.
            try
            {
                serverAddress = Tools.GetServerAddress();
                localLogFilePath = Tools.GetLogFilePath();
                localDataFilePath = Tools.GetDataFilePath();
            }
            catch (Exception ex)
            {
                ex.Source = "[getRegisterValues()]";
                throw ex;
            }
        }

        //Call SupportedSourceFormats.
        public IOutcome<List<ISourceFormat>> SupportedSourceFormats()
        {   
            // Any exception, from configuration or from the web call, becomes an Outcome with Done
            // false, ErrorCode 999 and the exception message, so callers test Done instead of
            // catching.
            try
            {
                getRegisterValues();  

                return new Outcome<List<ISourceFormat>>
                {
                    Result = WebClientHelpers.SupportedSourceFormats(String.Format("{0}/sourceformat",
                    DtsConvertor.serverAddress)), Done = true, ErrorCode = 0, ErrorMessage = String.Empty
                };
            }       
            catch (Exception ex)
            {
                return new Outcome<List<ISourceFormat>> { Result = null, Done = false, ErrorCode = 999, ErrorMessage = ex.Message };
            }           
        }

        // Call EntryFields.
        public IOutcome<Dictionary<string, IEntryFieldInfo>> EntryFields(string infoType = "bs")
        {
            // infoType defaults to "bs" and goes into the path unchanged, giving
            // "{server}/entryfields/bs".
            try            {
                getRegisterValues();

                return new Outcome<Dictionary<string, IEntryFieldInfo>>
                {
                    Result = WebClientHelpers.EntryFields(String.Format("{0}/entryfields/{1}",
                        DtsConvertor.serverAddress, infoType)), Done = true, ErrorCode = 0, ErrorMessage = String.Empty
                };
            }
            catch (Exception ex)
            {
                return new Outcome<Dictionary<string, IEntryFieldInfo>> { Result = null, Done = false, ErrorCode = 999, ErrorMessage = ex.Message };
            }
        }

        // Check server result for technical error
        private void TechnicalErrorChecking(Dictionary<string, object> result)
        {
            // The reply must hold an "error" key whose value is a Dictionary<string, object>; a
            // missing key or a value of another type throws, and in Import that exception ends up
            // as an ErrorCode 999 outcome.
            Dictionary<string, object> potentialError = result["error"] as Dictionary<string, object>;
            int errCode = 0;
            foreach (KeyValuePair<string, object> pair in potentialError)
            {
                // Only a "number" entry that converts to a nonzero integer marks an error; a zero
                // or absent number lets the reply through.
                if (pair.Key == "number" && Convert.ToInt32(pair.Value) != 0)
                { errCode = 1; }
            }
            if (errCode == 1)
            {
                // Once an error is flagged, the "description" entry must also be present, or this
                // line throws a lookup exception instead.
                throw new Exception("Technical error from server : \r\n" + potentialError["description"].ToString()); 
            }
        }

        // Call Import.
        public IOutcome<To> Import<Ti, To>(  string sourceFormat, Ti dataIn, To dataOut)
        {

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            // Declared outside the try so the catch can delete dataFilePath and report
            // logFilePath; outputFilePath stays empty when handed to ImportBankFile.
            string outputFilePath = string.Empty, logFilePath = string.Empty, filesOperating = string.Empty, dataFilePath = string.Empty, savedDataFilePath = string.Empty;
            Dictionary<string, object> objResult = null;
            Dictionary<string, object> potentialError = null;

            try
            {
                getRegisterValues();
                string url = String.Format("{0}/import", DtsConvertor.serverAddress);
                var uri = new Uri(url);

                //Generic IN  dataIn.
                using (Stream inputStream = StreamHelpers.InputStream(dataIn))
                {
                    // The input stream is disposed as soon as the server reply arrives, before any
                    // of the reply is parsed.
                    potentialError = WebClientHelpers.ImportBankFile(uri, outputFilePath, sourceFormat, inputStream);
                }

                //Check result form Server Bsepa DtsClient.
                if (potentialError == null)
                {
                    // A null reply is turned into an exception so it follows the same ErrorCode
                    // 999 path as other failures.
                    throw new Exception(string.Format("The server returns an empty value"));
                }
                // Technical error checking from Bsepa dts
                TechnicalErrorChecking(potentialError);

                var objInPut = (object)null;

                // Generic OUT  dataOut.
                var outcome = new Outcome<To>();

                //Building result    
                string file = potentialError["file"] as string;

                // dataFilePath is assigned before the log is parsed, so if a later step throws,
                // the catch can still delete the unpacked file.
                dataFilePath = JsonHelpers.UnzipInFile(JsonHelpers.FromBase64String(file));
                filesOperating = JsonHelpers.Unzip(JsonHelpers.FromBase64String(potentialError["filelog"] as string));
                objResult = JsonHelpers.FromJsonString2Object(filesOperating);

                // Generic dataOut type, object assigned to result.
                if (dataOut is ISet<IGLEntry>)// Generic Ouput
                {
                    Dictionary<string, object> lObj = JsonHelpers.FromJsonString2Object(JsonHelpers.FromJsonFile2String_3(dataFilePath));
                    objInPut = JsonHelpers.FromJsonFile2ISETGL(lObj);
                    lObj.Clear();

                }
                else if (typeof(To).Name == "FileStream")
                {
                    // The data file is saved to a second location because dataFilePath is deleted
                    // before returning, and the stream or Uri must still point at existing data.
                    savedDataFilePath = FileManager.DataFileSave(dataFilePath);
                    objInPut = JsonHelpers.FromJsonFile2FileStream(savedDataFilePath);
                }
                else if (dataOut is ISet<IBankStatementEntry>)
                {
                    Dictionary<string, object> lObj = JsonHelpers.FromJsonString2Object(JsonHelpers.FromJsonFile2String_3(dataFilePath));
                    objInPut = JsonHelpers.FromJsonFile2ISETBS(lObj);
                    lObj.Clear();
                }
                else if (dataOut is string)
                {
                    objInPut = JsonHelpers.FromJsonFile2String_3(dataFilePath);
                }
                else if (dataOut is Stream)
                {
                    objInPut = JsonHelpers.FromJsonFileString2Stream(JsonHelpers.FromJsonFile2String_3(dataFilePath));
                }
                else if (dataOut is Uri)
                {
                    savedDataFilePath = FileManager.DataFileSave(dataFilePath);
                    objInPut = new Uri(string.Format("file://{0}", savedDataFilePath));
                }

                // Generic IN , Log managment.
                logFilePath = FileManager.LogFileCopy(ref objResult, filesOperating);

                // Time tap
                stopWatch.Stop();

                //Reporting the inputOjbect  to dataOut
                outcome.Done = Convert.ToBoolean(JsonHelpers.ExtractValue(objResult, "Done"));
                // Done and the error fields come from the server's log, not from local success, so
                // a run with no exception can still report Done false; ErrorCode goes through a
                // string before becoming an Int16.
                outcome.ErrorCode = Convert.ToInt16(Convert.ToString(JsonHelpers.ExtractValue(objResult, "ErrorCode")));
                outcome.ErrorString = Convert.ToString(JsonHelpers.ExtractValue(objResult, "ErrorString"));
                outcome.ErrorMessage = Convert.ToString(JsonHelpers.ExtractValue(objResult, "ErrorMessage"));
                outcome.Log = sourceFormat;
                outcome.LogFile = logFilePath;
                //Added cast to the type of dataOut object , to be run generic in all cases.
                outcome.Result  = (To)objInPut;

                //Since the local datafile has been treated it can now be deleted.
                System.IO.File.Delete(dataFilePath);

                return outcome;
            }
            catch (Exception ex)
            {
                // The temporary data file exists only if unpacking got that far, hence the empty
                // check.
                if (!string.IsNullOrEmpty(dataFilePath))
                {
                    System.IO.File.Delete(dataFilePath);
                }
                // The log is copied only if it was parsed, so LogFile stays empty when the failure
                // came earlier.
                if (objResult != null && filesOperating != "")
                {
                    logFilePath = FileManager.LogFileCopy(ref objResult, filesOperating);
                }

                // Convert.ToBoolean("false") yields false.
                Outcome<To> outcome = new Outcome<To>
                {
                    Done = Convert.ToBoolean("false")
                    ,ErrorCode = 999
                    ,ErrorString = ex.Source
                };

                //Error messages formating.
                String ErrorMessageLocal = ex.Message;
                //When the message is too long it is truncated.
                if (ErrorMessageLocal.Length > 400)
                {
                    // A 1000-character message keeps its first 400 characters followed by a
                    // newline and "...".
                    ErrorMessageLocal = ErrorMessageLocal.Substring(0 , 400) + "\n...";
                }
                outcome.ErrorMessage = "Error from Sage.Eb.Dts.Client assembly : " + 
                       ex.Source + " : \n" + ErrorMessageLocal;

                outcome.LogFile = logFilePath;
                outcome.Log = sourceFormat;
                outcome.Result = default(To);

                return outcome;

            }
            finally
            {
                // The finally block runs on both paths after the outcome has been built, clearing
                // the parsed reply and log dictionaries.
                if (potentialError != null)
                {
                    potentialError.Clear();
                }
                if (objResult != null)
                {
                    objResult.Clear();
                }
                filesOperating = null;
            }
        }
    }
}
