using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    class BankStatementEntry : IBankStatementEntry
    {
		// Gets or sets the generic type or technical name.
        public string GenericType { get; set; }

		// Gets or sets the source type or the solution reference. 
        public string SourceType { get; set; }

		// Gets or sets the source adress. 
        public string SourceAddress { get; set; }

        // Gets or sets the source position. 
        public long SourcePosition { get; set; }
       
		// Gets or sets the statement identifier.
        public long StatementId { get; set; }

		// Gets or sets the source statement identifier. 
        public string SourceStatementId { get; set; }

		// Gets or sets the electronic sequence number. 
        public long ElectronicSequenceNumber { get; set; }

		// Gets or sets the creation date time. 
        public DateTime CreationDateTime { get; set; }

		// Gets or sets the account identifier. 
        public string AccountId { get; set; }

		// Gets or sets the account currency. 
        public string AccountCurrency { get; set; }

		// Gets or sets the owner of the account.
        public string AccountOwner { get; set; }

		// Gets or sets the name of the account.
        public string AccountName { get; set; }

        // Gets or sets the amount of the opening balance. 
        public decimal OpeningBalanceAmount { get; set; }

		// Gets or sets the currency of the opening balance. 
        public string OpeningBalanceCurrency { get; set; }

		// Gets or sets the credit indicator of the opening balance.
        public bool OpeningBalanceCreditIndicator { get; set; }

		// Gets or sets the date and time of the opening balance. 
        public DateTime OpeningBalanceDateTime { get; set; }

		// Gets or sets the amount of the closing balance. 
        public decimal ClosingBalanceAmount { get; set; }

		// Gets or sets the currency of the closing balance. 
        public string ClosingBalanceCurrency { get; set; }

		// Gets or sets the credit indicator of the closing balance.
        public bool ClosingBalanceCreditIndicator { get; set; }

		// Gets or sets the date and time of the clisong balance. 
        public DateTime ClosingBalanceDateTime { get; set; }
        
		// Gets or sets the list of statement lines. 
        public IOutcome<ISet<IBankStatementLineEntry>> StatementLineList { get; set; }
        
    }
}
