using System;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// This interface publish all specs for an Entry field type
    /// </summary>
    public interface IEntryFieldInfo
    {
        Type FieldType { get; }
        String Description { get; }
        String PossibleValues { get; }
        Boolean Mandatory { get; }
        Boolean Hidden { get; }
    }

}
