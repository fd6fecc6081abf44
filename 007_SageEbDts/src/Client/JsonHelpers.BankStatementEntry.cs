/*
 * Turns parsed JSON dictionaries into bank statement objects, one property per key, each filled by
 * ExtractValue and each followed by CheckError. BuildBankStatementEntry takes GenericType,
 * SourceType and SourceAddress from jsonRoot and its other 13 values from jsonDic. It has no try
 * block, so an exception from a lookup leaves the method. BuildBankStatementLineEntry reads 15
 * keys from one dictionary inside a try block and returns the entry even after an exception. Both
 * report to the caller only through the ref error code and message, which they pass to CheckError
 * and never assign directly.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;
using System.Collections.Generic;

namespace Sage.Eb.Dts.Client
{
    static partial class JsonHelpers
    {

        /// <summary>
        /// jsonRoot and jsonDic can be different dictionaries, so calling this with one jsonRoot
        /// and several jsonDic values gives every result the same three header values and its own
        /// statement values.
        /// </summary>
        private static BankStatementEntry BuildBankStatementEntry(
            Dictionary<string, Object> jsonRoot,
            Dictionary<string, Object> jsonDic,
            ref ErrorManager.ErrorCodeEnum csObj_errorCode,
            ref String csObj_errorMessage)
        {
            // error and errorDetails are local and reused by all 16 lookups; the caller's ref pair
            // sees a lookup's outcome only through the CheckError call that follows it.
            ErrorManager.ErrorCodeEnum error = ErrorManager.ErrorCodeEnum.Success;
            string errorDetails = string.Empty;
            BankStatementEntry newBankStatementEntry = new BankStatementEntry();
            // Entry
            newBankStatementEntry.GenericType = jsonRoot.ExtractValue("GenericType", ref error, ref errorDetails);
            // Each CheckError sits between two lookups that share error and errorDetails, so it is
            // the point where this field's outcome is passed on before the next lookup reuses the
            // locals.
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.SourceType = jsonRoot.ExtractValue("SourceType", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.SourceAddress = jsonRoot.ExtractValue("SourceAddress", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            // SourcePosition is the first key read from jsonDic rather than jsonRoot, so it
            // belongs to the Entry group but follows the dictionary passed for this statement.
            newBankStatementEntry.SourcePosition = jsonDic.ExtractValue("SourcePosition", ref error, ref errorDetails );
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            // BankStatementEntry
            newBankStatementEntry.StatementId = jsonDic.ExtractValue("StatementId", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.AccountId = jsonDic.ExtractValue("AccountId", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.AccountCurrency = jsonDic.ExtractValue("AccountCurrency", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.AccountOwner = jsonDic.ExtractValue("AccountOwner", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            // Opening and closing balances are read as two parallel groups of four keys: amount,
            // currency, credit indicator and date time.
            newBankStatementEntry.OpeningBalanceAmount = jsonDic.ExtractValue("OpeningBalanceAmount", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.OpeningBalanceCurrency = jsonDic.ExtractValue("OpeningBalanceCurrency", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.OpeningBalanceCreditIndicator = jsonDic.ExtractValue("OpeningBalanceCreditIndicator", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.OpeningBalanceDateTime = jsonDic.ExtractValue("OpeningBalanceDateTime", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.ClosingBalanceAmount = jsonDic.ExtractValue("ClosingBalanceAmount", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.ClosingBalanceCurrency = jsonDic.ExtractValue("ClosingBalanceCurrency", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.ClosingBalanceCreditIndicator = jsonDic.ExtractValue("ClosingBalanceCreditIndicator", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            newBankStatementEntry.ClosingBalanceDateTime = jsonDic.ExtractValue("ClosingBalanceDateTime", ref error, ref errorDetails);
            CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            // Reached only when none of the 16 lookups threw; with no try block, an exception
            // skips this return and reaches the caller instead of a partial entry.
            return newBankStatementEntry;
        }

        /// <summary>
        /// Unlike BuildBankStatementEntry it takes no root dictionary, so all 15 of its values,
        /// StatementEntryId included, come from jsonDic.
        /// </summary>
        private static BankStatementLineEntry BuildBankStatementLineEntry(
            Dictionary<string, Object> jsonDic,
            ref ErrorManager.ErrorCodeEnum csObj_errorCode,
            ref String csObj_errorMessage)
        {
            ErrorManager.ErrorCodeEnum error = ErrorManager.ErrorCodeEnum.Success;
            string errorDetails = string.Empty;
            BankStatementLineEntry newBankStatementLineEntry = new BankStatementLineEntry();

            // The try block turns an exception from any lookup into a partial result: if the
            // Amount lookup, second of 15, throws, only StatementEntryId has been assigned and the
            // other 14 properties keep what the BankStatementLineEntry constructor set.
            try
            {
                // Line
                // Entry
                newBankStatementLineEntry.StatementEntryId = jsonDic.ExtractValue("StatementEntryId", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.Amount = jsonDic.ExtractValue("Amount", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.Currency = jsonDic.ExtractValue("Currency", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                // CreditIndicator is a separate key from Amount; the example program prints +
                // before the amount when it is true and - otherwise.
                newBankStatementLineEntry.CreditIndicator = jsonDic.ExtractValue("CreditIndicator", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.BookingDateTime = jsonDic.ExtractValue("BookingDateTime", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.ValueDateTime = jsonDic.ExtractValue("ValueDateTime", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.BankTransactionCode = jsonDic.ExtractValue("BankTransactionCode", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.BankTransactionFamilyCode = jsonDic.ExtractValue("BankTransactionFamilyCode", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.BankTransactionSubFamilyCode = jsonDic.ExtractValue("BankTransactionSubFamilyCode", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.BankTransactionLocalCode = jsonDic.ExtractValue("BankTransactionLocalCode", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.AdditionalInformation = jsonDic.ExtractValue("AdditionalInformation", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                // Transaction Details
                newBankStatementLineEntry.PaymentInformationId = jsonDic.ExtractValue("PaymentInformationId", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.AccountServicerReference = jsonDic.ExtractValue("AccountServicerReference", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.NumberOfTransactions = jsonDic.ExtractValue("NumberOfTransactions", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
                newBankStatementLineEntry.AdditionalTransactionInformation = jsonDic.ExtractValue("AdditionalTransactionInformation", ref error, ref errorDetails);
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            }
            catch
            {
                // The caught exception is not passed on and its message is not recorded;
                // CheckError gets error and errorDetails as they stood when it was thrown.
                CheckError(ref error, ref errorDetails, ref csObj_errorCode, ref csObj_errorMessage);
            }
            // Returned on both paths, so the object alone does not show whether it is complete; a
            // failure shows only in what CheckError put into the caller's ref pair.
            return newBankStatementLineEntry;
        }
    }
}
