using System;
using System.Linq;

namespace Sage.Eb.Dts
{
    /// <summary>
    ///  Describing Entry Details, with the main fields defined at EBICS
    /// Level A or B. If No Detail set, the interface gets a 
    /// NullBankStatementLineDetails.
    ///   EBICS (CH) eDill Version: 3.0
    ///   EBICS (FR) eDillVersion : AEB_SEPA_STMv1.4
    /// </summary>
    public interface IBankStatementLineEntryDetails
    {
        string InstructionId { get; }
        string EndToEndId { get; }
        string TransactionId { get; }
        string MandateId { get; }
        /// only for checks
        string CheckNumber { get; }

        /// "Intermediary(Instructed) Amount"
        /// name order from CAMT OK
        // I8er I8erSA  I8erSW OthrSWFT OthrISO20022 
        // 2220 2210    2230   2240     2240 <--- cod disponibile all'interno del messaggio CAMT
        decimal InstructedAmount { get; }
        string InstructedAmountSourceCurrency { get; }
        string InstructedAmountTargetCurrency { get; }
        string InstructedAmountUnitCurrency { get; }
        /// "Exchange Rate"
        decimal InstructedAmountExchangeRate { get; }
        string InstructedAmountExchangeContractId { get; }
        DateTime InstructedAmountQuotationDate { get; }

        /// overall amount of charges attached to the entry
        decimal ChargesAmount { get; }
        string ChargesAmountCurrency { get; }
        /// indicates if the charge account should be debited (false) or credited(true)
        bool ChargesCreditIndicator { get; }
        string ChargesId { get; }
        string ChargesIssuer { get; }
        string ChargesBearer { get; }
      
        /// interests and tax amount (if present)
        /// when tag  /RgltryTaxAndIntrstRptg/AddtlRcrdInf  is present then
        /// it contains interests and amount; else it is 0;
        decimal InterestAndTaxAmount { get; }
        /// indicates the interests portion of InterestAndTaxAmount
        decimal InterestAmount { get; }
        string InterestAmountCurrency { get; }
        /// true if the interests are to be  credit, false(and null) otherwise
        /// Interests of type Payable (owned to the bank)
        /// are represented with CreditIndicator=null;
        /// Interests of type Receivable have this attribute =true;        
        bool InterestCreditIndicator { get; }
        /// Debtor Account owner Name
        string DebtorName { get; }
        /// address can be multiline
        /// In EBICS CH only structured Adresses and multicomponents fields.
        string DebtorAddress { get; }
        string DebtorId { get; }
        string DebtorCode  { get; }
        /// "BBAN, or IBAN, or CT Account"
        /// Mandatory by CAMT specification but still off bank official xsd 
        string DebtorAccount { get; }
        string DebtorAccountId { get; }
        string UltimateDebtorName { get; }
        string UltimateDebtorAddress { get; }
        string UltimateDebtorId { get; }
        string UltimateDebtorCode { get; }
        string CreditorName { get; }
        string CreditorAddress { get; }
        string CreditorId{ get; }
        string CreditorCode{ get; }
        string CreditorAccount { get; }
        string CreditorAccountId { get; }
        string UltimateCreditorName { get; }
        string UltimateCreditorAddress { get; }
        string UltimateCreditorAnyBIC { get; }
        string UltimateCreditorId { get; }
        string UltimateCreditorCode { get; }
        string PurposeCode { get; }
        /// concatenated value/description from STM        
        string RemittanceInformation { get; }
        /// concatenated value/description from STM
        string RemittanceInformationRef { get; }
        /// references to invoice exists 
        /// is this the tax amount?
        decimal TaxAmount { get; }
        /// is this the tax type?
        string TaxType  { get; }
        // see tax type
        decimal TaxRate{ get; }
        /// Amount tax is applied to
        decimal TaxBaseAmount { get; }
        /// Total amount due for the tax at the associated record level
        decimal TaxTotalAmount { get; }

        /// Information concerning a returned transaction which widens 
        /// the RemittanceInformation
        /// code for classification of return reasons (e.g RUR, RR04...)
        string ReturnInformationCode { get; }
        /// _BIC_  field
        string ReturnInformationAnyBIC { get; }
        /// _Prtry_  field
        string ReturnInformationReasonCode { get; }
   }
}
