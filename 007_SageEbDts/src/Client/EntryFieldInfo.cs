/*
 * Describes one entry field from the server's field catalogue: its .NET type, possible-values
 * text, mandatory and hidden flags, and description.
 */
using System;

namespace Sage.Eb.Dts.Client
{
    internal class EntryFieldInfo : IEntryFieldInfo
    {
        public System.Type FieldType { get; set; }
        public string PossibleValues { get; set; }
        public bool Mandatory { get; set; }
        public bool Hidden { get; set; }
        public string Description { get; set; }
    }
}
