/*
 * Builds GLLineEntry and GLLineEntryDetails objects from one deserialized JSON dictionary each,
 * one field at a time. Each field goes through EntryFieldsHelper.ExtractValue, which reports
 * problems in the local b_err and b_errMess pair. After each field, CheckError folds any such
 * report into the caller's code and message and resets the pair, so a single failure is recorded
 * once. Errors build up: the caller's code gains each reported flag by OR, and the message gains
 * one line per failing field. Both builders return the entry object whether or not fields reported
 * errors.
 */
using System;

namespace Sage.Eb.Dts.Client
{
    internal static partial class JsonHelpers
    {
 


        #region GLLineEntry

        /// <summary>
        /// Reads the nine ledger-line fields in a fixed order. If an exception escapes any step,
        /// the catch folds in whatever the pending pair holds and the later fields are left as the
        /// new entry had them. The exception text itself is not added to the message.
        /// </summary>
        static GLLineEntry BuildGLLineEntry(System.Collections.Generic.Dictionary<string, Object> jsonDic, ref ErrorManager.ErrorCodeEnum csObj_errorCode, ref string csObj_errorMessage)
        {
            // This pair must start at Success and empty, so the first CheckError reacts only to
            // what the first lookup reports.
            ErrorManager.ErrorCodeEnum b_err = ErrorManager.ErrorCodeEnum.Success;
            string b_errMess = string.Empty;

            GLLineEntry entry = new GLLineEntry();
            try
            {
                entry.StatementEntryId = EntryFieldsHelper.ExtractValue(jsonDic, "StatementEntryId", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.Amount = EntryFieldsHelper.ExtractValue(jsonDic, "Amount", ref b_err, ref b_errMess);
                // Example: if the Amount lookup set b_err, this call ORs it into csObj_errorCode
                // and appends b_errMess plus a newline. It then resets the pair to Success and
                // empty before Currency is read.
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.Currency = EntryFieldsHelper.ExtractValue(jsonDic, "Currency", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.CreditIndicator = EntryFieldsHelper.ExtractValue(jsonDic, "CreditIndicator", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.BookingDateTime = EntryFieldsHelper.ExtractValue(jsonDic, "BookingDateTime", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.ValueDateTime = EntryFieldsHelper.ExtractValue(jsonDic, "ValueDateTime", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.BankTransactionCode = EntryFieldsHelper.ExtractValue(jsonDic, "BankTransactionCode", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLJournalTransaction = EntryFieldsHelper.ExtractValue(jsonDic, "GLJournalTransaction", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.LedgerDocumentNumber = EntryFieldsHelper.ExtractValue(jsonDic, "LedgerDocumentNumber", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

            }
            catch { CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage); }

            // Returned even when errors were folded in. Callers judge from csObj_errorCode whether
            // the entry is usable.
            return entry;
        }

        #endregion
        #region GLLineEntryDetails

        /// <summary>
        /// Same pattern as BuildGLLineEntry, applied to seventeen detail fields: payment
        /// identifiers, the contract, deadline and original-amount fields, and the debtor and
        /// creditor names and accounts.
        /// </summary>
        private static GLLineEntryDetails BuildGLLineEntryDetails(System.Collections.Generic.Dictionary<string, Object> jsonDic, ref ErrorManager.ErrorCodeEnum csObj_errorCode, ref string csObj_errorMessage)
        {
            // Kept separate from the caller's pair so each field's error can be told apart, tagged
            // once and reset before the next lookup.
            ErrorManager.ErrorCodeEnum b_err = ErrorManager.ErrorCodeEnum.Success;
            string b_errMess = string.Empty;

            GLLineEntryDetails entry = new GLLineEntryDetails();
            try
            {
                entry.InstructionId = EntryFieldsHelper.ExtractValue(jsonDic, "InstructionId", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.EndToEndId = EntryFieldsHelper.ExtractValue(jsonDic, "EndToEndId", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.TransactionId = EntryFieldsHelper.ExtractValue(jsonDic, "TransactionId", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.MandateId = EntryFieldsHelper.ExtractValue(jsonDic, "MandateId", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.CheckNumber = EntryFieldsHelper.ExtractValue(jsonDic, "CheckNumber", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLContractNumber = EntryFieldsHelper.ExtractValue(jsonDic, "GLContractNumber", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLCurrencyCodeOriginalAmount = EntryFieldsHelper.ExtractValue(jsonDic, "GLCurrencyCodeOriginalAmount", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLDeadlineDate = EntryFieldsHelper.ExtractValue(jsonDic, "GLDeadlineDate", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLExchangeRateOrignalAmount = EntryFieldsHelper.ExtractValue(jsonDic, "GLExchangeRateOrignalAmount", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);
                // This lookup follows the exchange-rate one with no blank line, but it runs the
                // same lookup-then-CheckError step as every other field.
                entry.GLOriginalAmount = EntryFieldsHelper.ExtractValue(jsonDic, "GLOriginalAmount", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.GLOriginalDirection = EntryFieldsHelper.ExtractValue(jsonDic, "GLOriginalDirection", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.DebtorName = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorName", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.DebtorAccount = EntryFieldsHelper.ExtractValue(jsonDic, "DebtorAccount", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.UltimateDebtorName = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateDebtorName", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.CreditorName = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorName", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.CreditorAccount = EntryFieldsHelper.ExtractValue(jsonDic, "CreditorAccount", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

                entry.UltimateCreditorName = EntryFieldsHelper.ExtractValue(jsonDic, "UltimateCreditorName", ref b_err, ref b_errMess);
                CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage);

            }
            catch { CheckError(ref b_err, ref b_errMess, ref csObj_errorCode, ref csObj_errorMessage); }

            return entry;
        }

        #endregion
    }
}
