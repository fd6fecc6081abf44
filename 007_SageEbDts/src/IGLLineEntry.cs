using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// GL Line Entry Interface
    /// Describes a GL Line, with the main fields defined at EBICS
    /// Level A or B. If No Detail exists, GLLineEntryDetails get
    /// a NullGLLineEntryDetails.
    /// Each such GL Line Entry can hold an undefined number of GLLineEntryDetails (sub lines description the 
    /// amounts of the GL Entry)
    ///   EBICS (CH) eDill Version: 3.0
    /// </summary>
    public interface IGLLineEntry
    {
        long StatementEntryId { get; }/// just a number to identify the entry
        decimal Amount { get; }
        string Currency { get; }
        /// What is the Direction of Transfer?
        bool CreditIndicator { get; }
        DateTime BookingDateTime { get; }
        DateTime ValueDateTime { get; }
        /// Is GL and STM value the same
        String BankTransactionCode { get; }        
        /// synthetic reference of transaction camt.054.001.04 tag /NtfctnCaseId
        string GLJournalTransaction { get; }  
        /// GL interpretation of invoice number (synthetic value) entry/ntryDtls/refs/accptncRef when Dbt. or InitgPty in CdtTrfTxInf in camt 054
        string LedgerDocumentNumber { get; }

        /// <summary>
        ///  Returns the GLLine Entry Details Set.
        ///  For CH no Detail exists
        /// </summary>
        IOutcome<ISet<IGLLineEntryDetails>> GLLineEntryDetails { get; }
    }
}
