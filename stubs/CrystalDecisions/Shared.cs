/*
 * Stand-in for the report runtime's CrystalDecisions.Shared namespace (the real renderer can't be
 * had here): export settings, object kinds and the logon information that a table takes.
 */
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { NoFormat, CrystalReport, PortableDocFormat, Excel, HTML40 }

    public enum ExportDestinationType { NoDestination, DiskFile }

    public enum ReportObjectKind { FieldObject, TextObject, SubreportObject }

    public class ExportOptions
    {
        public ExportFormatType ExportFormatType { get; set; }
        public ExportDestinationType ExportDestinationType { get; set; }
    }

    public class NameValuePair2
    {
        public object Name { get; set; }
        public object Value { get; set; }

        public NameValuePair2(object name, object value)
        {
            Name = name;
            Value = value;
        }
    }

    public class DbConnectionAttributes
    {
        public List<NameValuePair2> Collection { get; } = new List<NameValuePair2>();
    }

    public class ConnectionInfo
    {
        public DbConnectionAttributes Attributes { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; }
    }
}
