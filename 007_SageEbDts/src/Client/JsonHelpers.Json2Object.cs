/*
 * Turns deserialized JSON into the client's object model. FromJsonText2CsFileLog parses log text
 * with JavaScriptSerializer and passes the root dictionary to BuildCsFileLog. FromJsonFile2ISETBS
 * walks a three-level tree: statements under "Statement", lines under each statement's "Entry",
 * and details under each line's "EntryDetails". It builds one object per node and wraps each lower
 * level's set in an Outcome. That Outcome carries the root's Done and LogFileAddress, plus the
 * OR-combined error codes and joined messages from below. Builder errors never stop the walk; they
 * come back through ref code and message pairs, and CheckError is the shared step that merges one
 * pair into another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Sage.Eb.Dts.Client
{
    internal static partial class JsonHelpers
    {
        #region Json2Object

        /// <summary>
        /// Returns null when the root's Done is not true or there is no "Statement" key. Otherwise
        /// it returns a set with one BankStatementEntry per statement, each holding its lines
        /// Outcome, with each line holding its details Outcome. Any exception is tagged with this
        /// method's name and rethrown.
        /// </summary>
        public static ISet<IBankStatementEntry> FromJsonFile2ISETBS(
            Dictionary<string, object> jsonROOT)
        {
            try
            {
                ISet<IBankStatementEntry> setBS = null;
                // A missing Done arrives as null and converts to false, so the method returns null
                // without looking at "Statement".
                if (Convert.ToBoolean(ExtractValue(jsonROOT,
                    "Done")) == true &&
                    jsonROOT.ContainsKey("Statement"))
                {
                    setBS = new HashSet<IBankStatementEntry>();
                    foreach (object statementItem in
                        jsonROOT["Statement"] as ArrayList)
                    {
                        Dictionary<string, object> jsonBDictionary =
                            statementItem as Dictionary<string, object>;
                        // A fresh pair for each statement, so one statement's errors are never
                        // attached to the next.
                        ErrorManager.ErrorCodeEnum csObj_errorCode =
                            ErrorManager.ErrorCodeEnum.Success;
                        string csObj_errorMessage = string.Empty;

                        // Both the root and the statement dictionaries are passed. Errors the
                        // builder reports come back through the pair declared just above.
                        BankStatementEntry bankStatementEntry =
                            BuildBankStatementEntry(jsonROOT,
                            jsonBDictionary,
                            ref csObj_errorCode,
                            ref csObj_errorMessage);
                        setBS.Add(bankStatementEntry);

                        var statementLinesList =
                            new Outcome<ISet<IBankStatementLineEntry>>();
                        // Done and LogFile repeat the root's values. If reading them throws, for
                        // instance when Done is text that is not a boolean, the Outcome is marked
                        // not done with an empty log path.
                        try
                        {
                            statementLinesList.Done = Convert.ToBoolean(ExtractValue(jsonROOT,
                                "Done"));
                            statementLinesList.LogFile = ExtractValue(jsonROOT,
                                "LogFileAddress");
                        }
                        catch
                        {
                            statementLinesList.Done = false;
                            statementLinesList.LogFile = "";
                        };
                        statementLinesList.Log = string.Empty;
                        statementLinesList.ErrorCode = 0;
                        statementLinesList.ErrorString = string.Empty;
                        statementLinesList.ErrorMessage = string.Empty;
                        // Statement-level errors are recorded on this lines Outcome, wrapped as
                        // "BankStatementEntry( message )" and ended with a newline. Codes combine
                        // by OR: if one item reports bit 1 and another bit 4, ErrorCode becomes 5.
                        if (csObj_errorCode != ErrorManager.ErrorCodeEnum.Success)
                        {
                            statementLinesList.ErrorCode |= (int)csObj_errorCode;
                            statementLinesList.ErrorMessage +=
                                "BankStatementEntry( " + csObj_errorMessage + " )" + "\n";
                        }

                        ISet<IBankStatementLineEntry> statementLineSet = null;
                        // A statement without "Entry" leaves the line set null rather than empty,
                        // so the Outcome's Result is null.
                        if (jsonBDictionary.ContainsKey("Entry"))
                        {
                            statementLineSet =
                                new HashSet<IBankStatementLineEntry>();
                            foreach (object entryItem in
                                jsonBDictionary["Entry"] as ArrayList)
                            {
                                Dictionary<string, object> jsonBSLE =
                                    entryItem as Dictionary<string, object>;
                                // tmp is reset for each line and again for each of its details, so
                                // every wrapped message holds only the item just built.
                                string tmp = string.Empty;
                                ErrorManager.ErrorCodeEnum errorCode = ErrorManager.ErrorCodeEnum.Success;
                                BankStatementLineEntry bankStatementLineEntry =
                                    BuildBankStatementLineEntry(jsonBSLE,
                                    ref errorCode, ref tmp);
                                statementLineSet.Add(bankStatementLineEntry);
                                if (errorCode != ErrorManager.ErrorCodeEnum.Success)
                                {
                                    statementLinesList.ErrorCode |= (int)errorCode;
                                    statementLinesList.ErrorMessage +=
                                        "BankStatementLineEntry( " + tmp + " )" + "\n";
                                }

                                // Each line gets its own details Outcome, filled with the same
                                // root values and fallback as the lines Outcome.
                                var statementLinesDetailsList =
                                    new Outcome
                                        <ISet<IBankStatementLineEntryDetails>>();
                                try
                                {
                                    statementLinesDetailsList.Done = Convert.ToBoolean(ExtractValue(jsonROOT,
                                        "Done"));
                                    statementLinesDetailsList.LogFile = ExtractValue(jsonROOT,
                                        "LogFileAddress");
                                }
                                catch
                                {
                                    statementLinesDetailsList.Done = false;
                                    statementLinesDetailsList.LogFile = "";
                                };
                                statementLinesDetailsList.Log = string.Empty;
                                statementLinesDetailsList.ErrorCode = 0;
                                statementLinesDetailsList.ErrorString = string.Empty;
                                statementLinesDetailsList.ErrorMessage = string.Empty;

                                ISet<IBankStatementLineEntryDetails>
                                    statementLinesDetailsSet = null;
                                if (jsonBSLE.ContainsKey("EntryDetails"))
                                {
                                    statementLinesDetailsSet =
                                        new HashSet<IBankStatementLineEntryDetails>();
                                    foreach (object detailsItem
                                        in jsonBSLE["EntryDetails"] as ArrayList)
                                    {
                                        Dictionary<string, object> jsonBSLED =
                                            detailsItem as Dictionary<string, object>;
                                        tmp = string.Empty;
                                        ErrorManager.ErrorCodeEnum
                                            csLedgerEntry_errorCode = ErrorManager.ErrorCodeEnum.Success;
                                        BankStatementLineEntryDetails bankStatementLineEntryDetails =
                                            BuildBankStatementLineEntryDetails(jsonBSLED,
                                            ref csLedgerEntry_errorCode, ref tmp);
                                        statementLinesDetailsSet.Add(
                                            bankStatementLineEntryDetails);
                                        if (csLedgerEntry_errorCode !=
                                            ErrorManager.ErrorCodeEnum.Success)
                                        {
                                            statementLinesDetailsList.ErrorCode |= (int)csLedgerEntry_errorCode;
                                            statementLinesDetailsList.ErrorMessage +=
                                               "BankStatementLineEntryDetails( " + tmp + " )" + "\n";
                                        }
                                    }

                                    // Detail errors bubble up one level. The details Outcome keeps
                                    // them, and when any occurred its whole message block is
                                    // appended to the lines Outcome. The statement level therefore
                                    // sees errors from all three levels, each block followed by an
                                    // extra newline.
                                    if (statementLinesDetailsList.ErrorCode != 0)
                                    {
                                        statementLinesList.ErrorCode |= (int)statementLinesDetailsList.ErrorCode;
                                        statementLinesList.ErrorMessage +=
                                            statementLinesDetailsList.ErrorMessage + "\n";
                                    }
                                }
                                // Result stays null when the line has no "EntryDetails" key.
                                statementLinesDetailsList.Result =
                                    statementLinesDetailsSet;

                                bankStatementLineEntry.StatementLineEntryDetails =
                                    statementLinesDetailsList;
                            }
                        }
                        statementLinesList.Result = statementLineSet;

                        bankStatementEntry.StatementLineList =
                            statementLinesList;

                    }
                }
                return setBS;
            }
            catch (Exception ex)
            {
                ex.Source = "[JsonHelpers/FromJsonFile2ISETBS()]";
                throw ex;
            }
        }

        public static CsFileLog FromJsonText2CsFileLog(String JsonFileLog_content)
        {
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // The limit is set to the input's own length so that long log text is not rejected
                // by the serializer's default limit. A null argument fails here on Length, and
                // that failure is tagged like any other.
                jss.MaxJsonLength = JsonFileLog_content.Length;

                Dictionary<string, object> jsonROOT =
                    jss.Deserialize<Dictionary<string, object>>(JsonFileLog_content);

                CsFileLog csFileLog = BuildCsFileLog(jsonROOT);

                return csFileLog;

            }
            catch (Exception ex)
            {
                ex.Source = "[JsonHelpers/FromJsonText2CsFileLog()]";
                throw ex;
            }
        }

        #endregion Json2Object

        #region Build From Json

        /// <summary>
        /// Copies Name, Description and Version; absent keys give null.
        /// </summary>
        private static SourceFormat BuildCsSourceFormat(Dictionary<String, Object> jsonSourceFormat)
        {
            SourceFormat csSourceFormat = new SourceFormat();
            csSourceFormat.Name = ExtractValue(jsonSourceFormat, "Name");
            csSourceFormat.Description = ExtractValue(jsonSourceFormat, "Description");
            csSourceFormat.Version = ExtractValue(jsonSourceFormat, "Version");
            return csSourceFormat;
        }

        /// <summary>
        /// Field metadata uses lowercase keys. A missing or unknown "type" becomes string through
        /// Convert_ToType, and a missing "mandatory" becomes false.
        /// </summary>
        private static EntryFieldInfo BuildCsEntryField(Dictionary<String, Object> jsonEntryField)
        {
            EntryFieldInfo csEntryField = new EntryFieldInfo();
            csEntryField.FieldType = Convert_ToType(ExtractValue(jsonEntryField, "type"));
            csEntryField.PossibleValues = ExtractValue(jsonEntryField, "possibleValues");
            csEntryField.Mandatory = Convert.ToBoolean(ExtractValue(jsonEntryField, "mandatory"));
            csEntryField.Description = ExtractValue(jsonEntryField, "description");
            return csEntryField;
        }

        /// <summary>
        /// Merges one error pair into an accumulating pair. The code is OR-ed in, the message
        /// appended with a newline, and the source pair reset to Success and empty so it can be
        /// reused for the next field. When the source code is Success, nothing happens, even if its
        /// message is not empty.
        /// </summary>
        private static void CheckError(ref ErrorManager.ErrorCodeEnum errorCode, ref string errorMessage, ref ErrorManager.ErrorCodeEnum c_errorCode, ref string c_errorMessage)
        {
            if (errorCode != ErrorManager.ErrorCodeEnum.Success)
            {
                c_errorCode |= errorCode;
                c_errorMessage += errorMessage + "\n";
                errorCode = ErrorManager.ErrorCodeEnum.Success;
                errorMessage = string.Empty;
            }
        }

        /// <summary>
        /// GenericType, SourceType and AccountId are read from the root dictionary and the
        /// remaining fields from the entry's own dictionary. There is no try/catch here, so an
        /// exception from a lookup goes straight to the caller.
        /// </summary>
        private static GLEntry BuildGLEntry(Dictionary<String, Object> jsonRoot, Dictionary<String, Object> jsonDic,
            ref ErrorManager.ErrorCodeEnum csObj_errorCode, ref string csObj_errorMessage)
        {
            ErrorManager.ErrorCodeEnum errorCode = ErrorManager.ErrorCodeEnum.Success;
            string errorMessage = string.Empty;

            GLEntry glEntry = new GLEntry();

            glEntry.GenericType = EntryFieldsHelper.ExtractValue(jsonRoot, "GenericType", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.SourceType = EntryFieldsHelper.ExtractValue(jsonRoot, "SourceType", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.AccountId = EntryFieldsHelper.ExtractValue(jsonRoot, "AccountId", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.AccountName = EntryFieldsHelper.ExtractValue(jsonDic, "AccountName", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.AccountOwner = EntryFieldsHelper.ExtractValue(jsonDic, "AccountOwner", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.CreationDateTime = EntryFieldsHelper.ExtractValue(jsonDic, "CreationDateTime", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.ElectronicSequenceNumber = EntryFieldsHelper.ExtractValue(jsonDic, "ElectronicSequenceNumber", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            glEntry.JournalLedgerType = EntryFieldsHelper.ExtractValue(jsonDic, "JournalLedgerType", ref errorCode, ref errorMessage);
            CheckError(ref errorCode, ref errorMessage, ref csObj_errorCode, ref csObj_errorMessage);

            return glEntry;
        }

        #endregion Build From Json
    }
}
