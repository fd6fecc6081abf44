using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// GL Entry Interface
    /// Describes a GL Line, with the main fields defined at EBICS
    /// Level A or B. If No Detail exists, GLLineList contains one
    /// item of type NullGLLineEntry. 
    ///  GL is a near superset of Bank Statement
    ///   EBICS (CH) eDillVersion: 3.0
    ///  </summary>
    public interface IGLEntry
    {
        string GenericType { get; }
        string SourceType { get; }
        long ElectronicSequenceNumber { get; }
        DateTime CreationDateTime { get; }
        /// "BBAN, or IBAN, or CT Account"
        string AccountId { get; }
        string AccountOwner { get; }
        string AccountName { get; }
        string JournalLedgerType { get; }


        /// <summary>
        /// Returns the GL Entry Lists
        /// </summary>
        IOutcome<ISet<IGLLineEntry>> GLLineList { get; }
    }
}
