/*
 * Fills a BankStatementLineEntryDetails from one parsed JSON dictionary by looking up 54 fixed
 * keys in order, each through EntryFieldsHelper.ExtractValue and each followed by CheckError. The
 * keys run in groups: instruction and transaction identifiers, instructed amount and its exchange
 * data, charges, interest, debtor and ultimate debtor, creditor and ultimate creditor, purpose and
 * remittance, tax, and return information. The local errorCode and errorMessage carry each
 * lookup's outcome, and CheckError hands it to the caller's ref pair, which this method never
 * assigns directly. An exception from any lookup stops the sequence and is caught, and the partly
 * filled object is still returned.
 */
using System;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    internal static partial class JsonHelpers
    {

        /// <summary>
        /// The property name and the JSON key are the same text on every line, but they are written
        /// separately, so renaming a property does not change which key is read; the key literal
        /// must be edited as well.
        /// </summary>
        private static BankStatementLineEntryDetails BuildBankStatementLineEntryDetails(Dictionary<string, object> jsonDic, ref ErrorManager.ErrorCodeEnum csObj_errorCode, ref string csObj_errorMessage)
        {
            // errorCode and errorMessage start as Success and empty and are shared by all 54
            // lookups; the caller's pair is reached only through CheckError.
            ErrorManager.ErrorCodeEnum errorCode = ErrorManager.ErrorCodeEnum.Success;
            string errorMessage = String.Empty;
            BankStatementLineEntryDetails entryDetails = new BankStatementLineEntryDetails();

            // Wrapping the whole sequence means a throw from one lookup also skips every later
            // one. For example, if DebtorName, the 23rd key, throws, the first 22 properties hold
            // extracted values and the remaining 32, DebtorName included, keep what the
            // BankStatementLineEntryDetails constructor set.
            try
            {
                // Each lookup writes its outcome into errorCode and errorMessage, and the
                // CheckError right after it passes that outcome on before the next lookup reuses
                // the same two locals; keeping each pair together keeps every outcome tied to its
                // key.
                entryDetails.InstructionId = EntryFieldsHelper.ExtractValue(jsonDic, "InstructionId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // The four identifiers, from InstructionId to MandateId, are independent lookups;
                // none is derived from another, so each can be present or absent on its own.
                entryDetails.EndToEndId = EntryFieldsHelper.ExtractValue(jsonDic, "EndToEndId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.TransactionId = EntryFieldsHelper.ExtractValue(jsonDic, "TransactionId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.MandateId = EntryFieldsHelper.ExtractValue(jsonDic, "MandateId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CheckNumber = EntryFieldsHelper.ExtractValue(jsonDic, "CheckNumber", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // InstructedAmount is followed by keys that qualify it (source, target and unit
                // currency, exchange rate, contract id, quotation date); each is read on its own,
                // and nothing here checks that they agree with each other or with
                // InstructedAmount.
                entryDetails.InstructedAmount = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountSourceCurrency = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountSourceCurrency", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountTargetCurrency = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountTargetCurrency", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountUnitCurrency = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountUnitCurrency", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountExchangeRate = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountExchangeRate", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountExchangeContractId = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountExchangeContractId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InstructedAmountQuotationDate = EntryFieldsHelper.ExtractValue(jsonDic, "InstructedAmountQuotationDate", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // Charges carry their own currency and credit indicator, read separately from the
                // Currency and CreditIndicator that BuildBankStatementLineEntry reads for the
                // line, so this code does not tie the two together.
                entryDetails.ChargesAmount = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ChargesAmountCurrency = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesAmountCurrency", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ChargesCreditIndicator = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesCreditIndicator", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ChargesId = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ChargesIssuer = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesIssuer", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ChargesBearer = EntryFieldsHelper.ExtractValue(jsonDic, "ChargesBearer", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // InterestAndTaxAmount is read as its own key; it is not computed from
                // InterestAmount or TaxAmount, which are read separately.
                entryDetails.InterestAndTaxAmount = EntryFieldsHelper.ExtractValue(jsonDic, "InterestAndTaxAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InterestAmount = EntryFieldsHelper.ExtractValue(jsonDic, "InterestAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.InterestAmountCurrency = EntryFieldsHelper.ExtractValue(jsonDic, "InterestAmountCurrency", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // InterestCreditIndicator gives the interest its own direction, independent of
                // ChargesCreditIndicator above and of the line's CreditIndicator.
                entryDetails.InterestCreditIndicator = EntryFieldsHelper.ExtractValue(jsonDic, "InterestCreditIndicator", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // The debtor and creditor blocks use the same sequence of name, address, id, code,
                // account and account id, followed by the ultimate party's name, address, id and
                // code.
                entryDetails.DebtorName = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorName", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.DebtorAddress = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorAddress", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.DebtorId = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.DebtorCode = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.DebtorAccount = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorAccount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.DebtorAccountId = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorAccountId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // The ultimate debtor fields are separate keys from the debtor fields; an empty
                // debtor value does not fall back to them, or the other way round.
                entryDetails.UltimateDebtorName = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateDebtorName", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateDebtorAddress = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateDebtorAddress", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateDebtorId = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateDebtorId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateDebtorCode = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateDebtorCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorName = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorName", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorAddress = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorAddress", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorId = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorCode = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorAccount = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorAccount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.CreditorAccountId = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorAccountId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateCreditorName = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorName", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateCreditorAddress = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorAddress", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // UltimateCreditorAnyBIC has no counterpart in the ultimate debtor group; adding
                // one would need both a property and its own lookup and CheckError pair.
                entryDetails.UltimateCreditorAnyBIC = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorAnyBIC", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateCreditorId = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorId", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.UltimateCreditorCode = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // PurposeCode starts the part after the parties; it is stored as read, with no
                // translation of the code here.
                entryDetails.PurposeCode = EntryFieldsHelper.ExtractValue(jsonDic, "PurposeCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // RemittanceInformation and RemittanceInformationRef are separate keys; the
                // presence of one implies nothing about the other here.
                entryDetails.RemittanceInformation = EntryFieldsHelper.ExtractValue(jsonDic, "RemittanceInformation", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.RemittanceInformationRef = EntryFieldsHelper.ExtractValue(jsonDic, "RemittanceInformationRef", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // The tax keys are stored as read; no amount is derived here from TaxRate and
                // TaxBaseAmount, so TaxTotalAmount only matches them if the source data does.
                entryDetails.TaxAmount = EntryFieldsHelper.ExtractValue(jsonDic, "TaxAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.TaxType = EntryFieldsHelper.ExtractValue(jsonDic, "TaxType", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.TaxRate = EntryFieldsHelper.ExtractValue(jsonDic, "TaxRate", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.TaxBaseAmount = EntryFieldsHelper.ExtractValue(jsonDic, "TaxBaseAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.TaxTotalAmount = EntryFieldsHelper.ExtractValue(jsonDic, "TaxTotalAmount", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                // The return information group closes the sequence, so any throw earlier in the
                // method leaves these three properties unassigned.
                entryDetails.ReturnInformationCode = EntryFieldsHelper.ExtractValue(jsonDic, "ReturnInformationCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ReturnInformationAnyBIC = EntryFieldsHelper.ExtractValue(jsonDic, "ReturnInformationAnyBIC", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
                entryDetails.ReturnInformationReasonCode = EntryFieldsHelper.ExtractValue(jsonDic, "ReturnInformationReasonCode", ref errorCode, ref errorMessage);
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
            }
            catch
            {
                // The exception is not passed on and its own message is not recorded; CheckError
                // gets errorCode and errorMessage as they stood when it was thrown.
                CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);
            }

            // Returned on both paths, so the object alone does not show whether it is complete; a
            // failure shows only in what CheckError put into the caller's ref pair.
            return entryDetails;
        }
    }
}
