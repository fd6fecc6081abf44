/*
 * Turns log4net XML event output into a DataTable. The input is treated as a run of event elements
 * with no root, so both readers wrap it in a log4net:events root before parsing it, with no
 * validation, into Log4NetDataSet and returning its event table. One reader takes a string in
 * memory, the other copies a log file into temporary files beside it and deletes them afterwards.
 * Subclasses carry a logger and appender name and supply their own GetDataTable. A stack-trace
 * formatter for exceptions sits alongside.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using log4net;
using log4net.Core;

namespace Util
{
    public abstract class Log
    {
        #region -Fields-

        /// <summary>
        /// This runs in Log's static initializer, so the logger is named for Log itself and is
        /// shared by every subclass.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        #region -Constructors-

        public Log(string loggerName, string appenderName)
        {
            this.loggerName = loggerName;
            this.appenderName = appenderName;
        }

        #endregion
        protected string loggerName;
        protected string appenderName;
        public abstract DataTable GetDataTable();
        /// <summary>
        /// Any parse failure is swallowed, so the caller gets null rather than an exception.
        /// </summary>
        public static DataTable GetDataTableFromXmlInMemory(string xml)
        {
            DataTable datatable = null;
            // For example, a single event element becomes one document whose root holds that
            // event; an empty string gives a root with no events and so an empty table.
            xml = "<?xml version=\"1.0\" encoding=\"windows-1252\"?><log4net:events version=\"1.2\" xmlns:log4net=\"http://logging.apache.org/log4net/schemas/log4net-events-1.2\">" + xml + "</log4net:events>";
            try
            {
                // Deserialize the DataSet from the file.
                // Read the XML documents into the DataSet.
                XmlTextReader xtr = new XmlTextReader(new System.IO.StringReader(xml));
                // With no resolver on either reader, external DTDs and entities are not fetched;
                // only entities defined inside the document itself can be expanded.
                xtr.XmlResolver = null;
                XmlValidatingReader xsr = new XmlValidatingReader(xtr);
                xsr.XmlResolver = null;

                // Setting Validation Type To 'None' 
                xsr.ValidationType = ValidationType.None;
                // Setting Entity Handling
                xsr.EntityHandling = EntityHandling.ExpandEntities;

                Log4NetDataSet log4NetDataSet = new Log4NetDataSet();
                log4NetDataSet.ReadXml(xsr);
                // _event is the DataSet's table for event elements, and it is the only part handed
                // back.
                datatable = log4NetDataSet._event;
            }
            catch (Exception)
            {
                
            }
            return datatable;
        }
        /// <summary>
        /// Returns null if the file is missing or any step fails. For a log at app.log, the copy
        /// goes to app.log.tmp and the wrapped document to app.log.xml; existing files with those
        /// names are overwritten, then deleted when done.
        /// </summary>
        public DataTable GetDataTable(string logPath)
        {

            if (!File.Exists(logPath)) return null;
            string tmpFile = logPath + ".tmp";
            string tmpFileXml = logPath + ".xml";
            DataTable datatable = null;
            StreamWriter Stream = null;
            XmlTextReader xtr = null;
            try
            {
                // Backup the log file.
                File.Copy(logPath, tmpFile, true);

                // Surrounds log4net with an xml tag.
                Stream = new StreamWriter(tmpFileXml, false, System.Text.Encoding.UTF8);
                // The copy is read as UTF-8 and rewritten as UTF-8, so this declaration matches
                // the bytes that follow.
                Stream.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                Stream.WriteLine("<log4net:events version=\"1.2\" xmlns:log4net=\"http://logging.apache.org/log4net/schemas/log4net-events-1.2\">");

                // Read in the tmp log file.
                using (StreamReader sr = new StreamReader(tmpFile, System.Text.Encoding.UTF8))
                {
                    String line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        Stream.WriteLine(line);
                    }
                    sr.Close();
                }

                // Write out the xml end tag and close the file.
                Stream.WriteLine("</log4net:events>");
                // The writer must be closed before the same file is reopened for parsing below;
                // the second Close in the finally block does no harm.
                Stream.Close();
                
                // Deserialize the DataSet from the file.
                // Read the XML documents into the DataSet.
                xtr = new XmlTextReader(tmpFileXml);
                xtr.XmlResolver = null;
                XmlValidatingReader xsr = new XmlValidatingReader(xtr);
                xsr.XmlResolver = null;

                // Setting Validation Type To 'None' 
                xsr.ValidationType = ValidationType.None;
                // Setting Entity Handling
                xsr.EntityHandling = EntityHandling.ExpandEntities;

                Log4NetDataSet log4NetDataSet = new Log4NetDataSet();
                log4NetDataSet.ReadXml(xsr);
                datatable = log4NetDataSet._event;
                if (xtr != null)
                    xtr.Close();
            }
            catch (Exception)
            {

            }
            finally
            {
                // Cleanup runs after success and failure alike, and each step has its own guard so
                // one failing close or delete does not stop the others.
                if (Stream != null)
                {
                    try { Stream.Close(); }
                    catch { }
                }
                if (xtr != null)
                {
                    try { xtr.Close(); }
                    catch { }
                }
                if (File.Exists(tmpFileXml))
                {
                    try { File.Delete(tmpFileXml); }
                    catch { }
                }
                if (File.Exists(tmpFile))
                {
                    try
                    {
                        File.Delete(tmpFile);
                    }
                    catch { }
                }
            }
            return datatable;
        }
        /// <summary>
        /// Lists the exception's frames from the outermost caller down to the throw point, each on
        /// a new line. For Main calling Foo, which threw, the result reads Stack:, then Main, then
        /// ---Foo, each with file, row and column; without symbol files the file name is blank and
        /// row and column are 0.
        /// </summary>
        public static string GetExceptionLocation(Exception e)
        {
            string retval = "";
            // Get stack trace for the exception with source file information
            var st = new System.Diagnostics.StackTrace(e, true);
            var prepend = "\r\n   ";
            retval += prepend + "Stack:";
            // Frame 0 is where the exception was thrown, so counting down puts it last.
            for (int i = st.FrameCount - 1; i >= 0; i--)
            {
                var frame = st.GetFrames()[i];
                var path = Path.GetFileName(frame.GetFileName());
                var str = string.Format("{0}{1} ({2} [row {3}, col {4}])", prepend, frame.GetMethod().ToString(), path, frame.GetFileLineNumber(), frame.GetFileColumnNumber());
                // Each deeper frame gets three more dashes, which shows the call depth.
                prepend += "---";
                retval += str;
            }
            return retval;
        }
    }
}
