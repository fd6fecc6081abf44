using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts
{
    /// <summary>
    /// Bank Statement Line Entry Interface
    /// Describes a Statement Line, with the main fields defined at EBICS
    /// Level A or B. If No Detail exists, EntryDetails get
    /// a NullBankStatementEntryDetails
    /// Each such Entry can hold an undefined number of EntryDetails (sub lines description the 
    /// amounts of the Entry)
    ///   EBICS (CH) eDill Version: 3.0
    ///   EBICS (FR) eDillVersion : 20151009_AEB_SEPA_STM_1.4
    /// </summary>
    public interface IBankStatementLineEntry
    {
        long StatementEntryId   { get; }/// just a number to identify the entry
        decimal Amount          { get; }
        string Currency         { get; }
        bool CreditIndicator    { get; }
        DateTime BookingDateTime { get; }
        DateTime ValueDateTime  { get; }
        String BankTransactionCode { get; }
        string BankTransactionFamilyCode { get; }
        string BankTransactionSubFamilyCode { get; }
        string BankTransactionLocalCode { get; }
        /// only for dollars STM
        string AdditionalInformation      { get; }
        /// to be grouped to BankStatementID(ISO) = AccountServicerReference = SCC Reference
        /// Used as reference to Bank statement
        string PaymentInformationId  { get; }
        /// A unique Reference as assigned by the account servicing institution to unambiguously refer to the message.
        string AccountServicerReference { get; }
        /// Number of transactions included in the related Bank STatement (starting with 1)
        long NumberOfTransactions { get; }
        string AdditionalTransactionInformation { get; }

        /// <summary>
        ///  Returns the Entry Details Set.
        ///  For CH no Detail exists
        /// </summary>
        IOutcome<ISet<IBankStatementLineEntryDetails>> StatementLineEntryDetails { get; }
    }
}
