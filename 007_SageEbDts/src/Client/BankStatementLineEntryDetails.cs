using System;

namespace Sage.Eb.Dts.Client
{
    class BankStatementLineEntryDetails : IBankStatementLineEntryDetails
    {
		// Gets or sets the instruction identifier. 
        public string InstructionId { get; set; }

		// Gets or sets the end to end identifier. 
        public string EndToEndId { get; set; }

		// Gets or sets the non-SEPA transaction identifier. 
        public string TransactionId { get; set; }

		// Gets or sets the mandate identifier. 
        public string MandateId { get; set; }

		// Gets or sets the cheque number. 
        public string CheckNumber { get; set; }

		// Gets or sets the original amount of the transaction.
        public decimal InstructedAmount { get; set; }

        // Gets or sets the original currency of the transaction. 
        public string InstructedAmountSourceCurrency { get; set; }

        // Gets or sets the exchange target currency of the transaction. 
        public string InstructedAmountTargetCurrency { get; set; }

        // Gets or sets the exchange unit currency of the transaction. 
        public string InstructedAmountUnitCurrency { get; set; }

		// Gets or sets the exchange rate of the transaction.
        public decimal InstructedAmountExchangeRate { get; set; }

		// Gets or sets the exchange contract reference of the transaction. 
        public string InstructedAmountExchangeContractId { get; set; }

		// Gets or sets the exchange contract date of the transaction. 
        public DateTime InstructedAmountQuotationDate { get; set; }

		// Gets or sets the amount of the charges.
        public decimal ChargesAmount { get; set; }

		// Gets or sets the currency of the charges. 
        public string ChargesAmountCurrency { get; set; }

		// Gets or sets the credit indicator of the charges.
        public bool ChargesCreditIndicator { get; set; }

		// Gets or sets the identifier of the charges. 
        public string ChargesId { get; set; }

		// Gets or sets the payer of the charges. 
        public string ChargesIssuer { get; set; }

		// Gets or ets the payee of the charges. 
        public string ChargesBearer { get; set; }

		// Gets or sets the total tax amount of the interest.
        public decimal InterestAndTaxAmount { get; set; }

        // Gets or sets the amount of the interests 
        public decimal InterestAmount { get; set; }

        // Gets or sets the currency of the interests. 
        public string InterestAmountCurrency { get; set; }

        // Gets or sets the credit indicator of the interests. 
        public bool InterestCreditIndicator { get; set; }

		// Gets or sets the name of the debtor. 
        public string DebtorName { get; set; }

		// Gets or sets the address of the debtor. 
        public string DebtorAddress { get; set; }

		// Gets or sets the identifier of the debtor. 
        public string DebtorId { get; set; }

		// Gets or sets the code issuer of the debtor.
        public string DebtorCode { get; set; }

		// Gets or sets the account of the debtor. 
        public string DebtorAccount { get; set; }

		// Gets or sets the account identifier of the debtor. 
        public string DebtorAccountId { get; set; }

		// Gets or sets the name of the ultimate debtor. 
        public string UltimateDebtorName { get; set; }

		// Gets or sets the address of the ultimate debtor. 
        public string UltimateDebtorAddress { get; set; }

		// Gets or sets the identifier of the ultimate debtor. 
        public string UltimateDebtorId { get; set; }

		// Gets or sets the code issuer of the ultimate debtor. 
        public string UltimateDebtorCode { get; set; }

		// Gets or sets the name of the creditor. 
        public string CreditorName { get; set; }

		// Gets or sets the address of the creditor. 
        public string CreditorAddress { get; set; }

		// Gets or sets the identifier of the creditor.
        public string CreditorId { get; set; }

		// Gets or sets the code issuer of the creditor. 
        public string CreditorCode { get; set; }

		// Gets or sets the account of the creditor. 
        public string CreditorAccount { get; set; }

		// Gets or sets the account identifier of the creditor.
        public string CreditorAccountId { get; set; }

		// Gets or sets the name of the ultimate creditor. 
        public string UltimateCreditorName { get; set; }

		// Gets or sets the address of the ultimate creditor. 
        public string UltimateCreditorAddress { get; set; }

		// Gets or sets the Any Bic of the ultimate creditor. 
        public string UltimateCreditorAnyBIC { get; set; }

		// Gets or sets the identifier of the ultimate creditor. 
        public string UltimateCreditorId { get; set; }

		// Gets or sets the code issuer of the ultimate creditor. 
        public string UltimateCreditorCode { get; set; }

		// Gets or sets the purpose code. 
        public string PurposeCode { get; set; }

		// Gets or sets the remittance information. 
        public string RemittanceInformation { get; set; }

		// Gets or sets the remittance information reference. 
        public string RemittanceInformationRef { get; set; }

		// Gets or sets the amount of the tax. 
        public decimal TaxAmount { get; set; }

        // Gets or sets the type of the tax.
        public string TaxType { get; set; }

        // Gets or sets the rate of the tax. 
        public decimal TaxRate { get; set; }

        // Gets or sets the amount of the tax base. 
        public decimal TaxBaseAmount { get; set; }

		// Gets or sets the total amount of the taxes. 
        public decimal TaxTotalAmount { get; set; }
        
		// Gets or sets the return information code. 
        public string ReturnInformationCode { get; set; }

		// Gets or sets the return information AnyBic. 
        public string ReturnInformationAnyBIC { get; set; }
        
		// Gets or sets the return information reason code. 
        public string ReturnInformationReasonCode { get; set; }
        
    }
}
