using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    class BankStatementLineEntry : IBankStatementLineEntry
    {
		// Gets or sets the identifier of the statement entry.
        public long StatementEntryId { get; set; }

        // Gets or sets the amount of the entry. 
        public decimal Amount { get; set; }

        // Gets or sets the currency of the entry. 
        public string Currency { get; set; }

		// Gets or sets the credit indicator of the entry.
        public bool CreditIndicator { get; set; }

		// Gets or sets the booking date and time of the entry. 
        public DateTime BookingDateTime { get; set; }

		// Gets or sets the value date and time of the entry. 
        public DateTime ValueDateTime { get; set; }

		// Gets or sets the bank transaction code of the entry. 
        public string BankTransactionCode { get; set; }

		// Gets or sets the bank transaction family of the entry. 
        public string BankTransactionFamilyCode { get; set; }

		// Gets or sets the bank transaction subfamily of the entry. 
        public string BankTransactionSubFamilyCode { get; set; }

		// Gets or sets the bank transaction local code of the entry. 
        public string BankTransactionLocalCode { get; set; }

		// Gets or sets the additional information of the entry. 
        public string AdditionalInformation { get; set; }

		// Gets or sets the payment information identifier of the entry. 
        public string PaymentInformationId { get; set; }

		// Gets or sets the account servicer reference of the entry. 
        public string AccountServicerReference { get; set; }

		// Gets or sets the number of the transactions. 
        public long NumberOfTransactions { get; set; }

		// Gets or sets the additional transaction information. 
        public string AdditionalTransactionInformation { get; set; }

		// Gets or sets the list of the statement line details.
        public IOutcome<ISet<IBankStatementLineEntryDetails>> StatementLineEntryDetails { get; set; }
        
    }
}
