/*
 * Holds one ledger entry header: account identification, owner and name, journal ledger type,
 * electronic sequence number and creation time, plus its set of line entries wrapped in an
 * IOutcome.
 */
using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    internal class GLEntry : IGLEntry
    {
        public string GenericType { get; set; }
        public string SourceType { get; set; }
        public long ElectronicSequenceNumber { get; set; }
        public DateTime CreationDateTime { get; set; }
        public string AccountId { get; set; }
        public string AccountOwner { get; set; }
        public string AccountName { get; set; }
        public string JournalLedgerType { get; set; }
        public IOutcome<ISet<IGLLineEntry>> GLLineList { get; set; }
    }
}
