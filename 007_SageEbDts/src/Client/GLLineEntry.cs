/*
 * Holds one line of a ledger entry: an amount with currency and a credit flag, booking and value
 * dates, bank and journal references, a document number, and a set of detail records wrapped in an
 * IOutcome.
 */
using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    internal class GLLineEntry : IGLLineEntry
    {
        public long StatementEntryId { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool CreditIndicator { get; set; }
        public DateTime BookingDateTime { get; set; }
        public DateTime ValueDateTime { get; set; }
        public string BankTransactionCode { get; set; }
        public string GLJournalTransaction { get; set; }
        public string LedgerDocumentNumber { get; set; }

        public IOutcome<ISet<IGLLineEntryDetails>> GLLineEntryDetails { get; set; }
    }

}
