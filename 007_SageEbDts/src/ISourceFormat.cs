using System;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// Data source format Interface
    /// Composition of source file/message name, format and version
    /// </summary>
    public interface ISourceFormat
    {
        string Name        { get; }
        string Description { get; }
        string Version     { get; }
    }
}
