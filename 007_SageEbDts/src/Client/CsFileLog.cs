/*
 * Holds the record of one processing run as settable properties: the log file address, process and
 * script names, version and parameters, input and output files, statement and entry counts, start
 * and end stamps, elapsed time and a Done flag.
 */
using System;
using System.Xml.Serialization;

namespace Sage.Eb.Dts.Client
{
    public class CsFileLog
    {
        public string LogFileAddress { get; set; }
        public DateTime TimeStampStart { get; set; }
        public string ProcessName { get; set; }
        public string ScriptName { get; set; }
        public string ProcessVersion { get; set; }
        public string FileIn { get; set; }
        public string FileOut { get; set; }
        public string ScriptParameters { get; set; }
        public bool Done { get; set; }
        public long NbofStatements { get; set; }
        public long NbofEntries { get; set; }
        public TimeSpan ElapsedTime { get; set; }
        public DateTime TimeStampEnd { get; set; }

        public CsFileLog()
        {

        }
    }
}
