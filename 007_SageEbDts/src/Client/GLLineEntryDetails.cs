/*
 * Holds the detail record of a ledger line: payment identifiers (instruction, end-to-end,
 * transaction, mandate, check number), debtor and creditor names and accounts, and original-amount
 * data with direction, currency, exchange rate, contract number and deadline.
 */
using System;

namespace Sage.Eb.Dts.Client
{
    internal class GLLineEntryDetails : IGLLineEntryDetails
    {
        public string InstructionId { get; set; }
        public string EndToEndId { get; set; }
        public string TransactionId { get; set; }
        public string MandateId { get; set; }
        public string CheckNumber { get; set; }
        public string DebtorName { get; set; }
        public string DebtorAccount { get; set; }
        public string UltimateDebtorName { get; set; }
        public string CreditorName { get; set; }
        public string CreditorAccount { get; set; }
        public string UltimateCreditorName { get; set; }
        public string GLOriginalDirection { get; set; }
        public decimal GLOriginalAmount { get; set; }
        public string GLCurrencyCodeOriginalAmount { get; set; }
        public string GLExchangeRateOrignalAmount { get; set; }
        public string GLContractNumber { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset deadline reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime GLDeadlineDate { get; set; }
    }

}
