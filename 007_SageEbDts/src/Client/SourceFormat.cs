/*
 * Plain implementation of ISourceFormat that holds a format's name, description and version as
 * settable strings.
 */
using System;
using Sage.Eb.Dts;

namespace Sage.Eb.Dts.Client
{
    internal class SourceFormat : ISourceFormat
    {
        #region Accessors / Properties

        public String Name { get; set; }
        public String Description { get; set; }
        public String Version { get; set; }

        #endregion
    }
}
