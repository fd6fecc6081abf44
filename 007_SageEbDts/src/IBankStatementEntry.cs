/*
 * Read-only view of one bank statement: its generic and source types, where in the source it came
 * from, its identifiers and creation time, the account, and opening and closing balances, each
 * given as an amount, currency, credit flag and date.
 */
using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts
{
    public interface IBankStatementEntry
    {
        string GenericType { get; }
        string SourceType { get; }
        string SourceAddress { get; }
        long SourcePosition { get; }
        long StatementId { get; }
        string SourceStatementId { get; }
        long ElectronicSequenceNumber { get; }
        DateTime CreationDateTime { get; }
        string AccountId { get; }
        string AccountCurrency { get; }
        string AccountOwner { get; }
        string AccountName { get; }
        decimal OpeningBalanceAmount { get; }
        string OpeningBalanceCurrency { get; }
        bool OpeningBalanceCreditIndicator { get; }
        DateTime OpeningBalanceDateTime { get; }
        decimal ClosingBalanceAmount { get; }
        string ClosingBalanceCurrency { get; }
        bool ClosingBalanceCreditIndicator { get; }
        DateTime ClosingBalanceDateTime { get; }
        /// <summary>
        /// The lines are wrapped in an IOutcome, so a failure to produce them can be reported
        /// through its Done and error fields instead of a result set.
        /// </summary>
        IOutcome<ISet<IBankStatementLineEntry>> StatementLineList { get; }
    }
}
