using System;

namespace Sage.Eb.Dts
{
    /// <summary>
    ///  Describing GL Entry Details, with the main fields defined at EBICS
    /// Level A or B. If No Detail set, the interface gets a 
    /// NullGLLineDetails.
    ///   EBICS (CH) eDill Version: 3.0
    /// </summary>
    public interface IGLLineEntryDetails
    {
        string InstructionId { get; }
        string EndToEndId { get; }
        string TransactionId { get; }
        string MandateId { get; }
        /// only for checks
        string CheckNumber { get; }


        /// Debtor Account owner Name
        string DebtorName { get; }
        /// References to account and name of owner
        /// "BBAN, or IBAN, or CT Account"
        /// Mandatory by CAMT specification but still off bank official xsd 
        string DebtorAccount { get; }
        string UltimateDebtorName { get; }
        string CreditorName { get; }
        string CreditorAccount { get; }
        string UltimateCreditorName { get; }

        /// <summary>
        /// Include here Internal Values not Regarding the related Bank Statement
        /// GLOriginalDirection - Debit or Credit of Internal System (ERP)
        /// GLOriginalAmount - Internal Amount before convertion
        /// GLExchangeRateOriginalAmount - Internal Exchange Rate before convertion
        ///  </summary>
        string GLOriginalDirection { get; }
        decimal GLOriginalAmount { get; }
        string GLCurrencyCodeOriginalAmount { get; }
        string GLExchangeRateOrignalAmount { get; }
        /// Reference to internal data system on Exchange Contract
        string GLContractNumber { get; }
        /// Date when Bank should issue the operation
        DateTime GLDeadlineDate { get; }



    }
}
