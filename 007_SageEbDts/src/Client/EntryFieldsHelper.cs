/*
 * Converts raw values from a deserialized JSON dictionary into typed values, guided by a field
 * catalogue fetched from the server. The catalogue is first requested in the static constructor,
 * and EnsureFieldsDico requests it again whenever it is still null; both paths swallow load
 * failures. ExtractValue looks up the field's declared type and Mandatory flag. It then returns
 * either a converted value or a type-specific default. Problems are reported through the ref error
 * code and message rather than thrown, including a declared type outside string, long, decimal,
 * bool and DateTime.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Dynamic;


namespace Sage.Eb.Dts.Client
{
    internal static class EntryFieldsHelper
    {
        /// <summary>
        /// Uses '.' as the decimal separator, so a decimal string such as "12.50" parses as 12.50
        /// whatever the machine's culture uses.
        /// </summary>
        private static System.Globalization.NumberFormatInfo __decimalFormatProvider;
        

        static EntryFieldsHelper()
        {
            __decimalFormatProvider = new System.Globalization.NumberFormatInfo();
            __decimalFormatProvider.NumberDecimalSeparator = ".";

            //initialisation of the __fieldsDico
            try
            {
                // Exceptions are swallowed here because one escaping a static constructor would
                // make every later use of the class throw TypeInitializationException; a failed
                // load leaves the dictionary null for EnsureFieldsDico to retry.
                __fieldsDico = WebClientHelpers.EntryFields(DtsConvertor.serverAddress + "/entryfields/bs");
            }
            catch (Exception)
            {
            }

        }


        /// <summary>
        /// Maps each field name to its description; stays null until a load succeeds.
        /// </summary>
        private static Dictionary<string, IEntryFieldInfo> __fieldsDico;


        /// <summary>
        /// Each read triggers another load attempt while the dictionary is null, so this can still
        /// return null if the server stays unreachable.
        /// </summary>
        public static Dictionary<string, IEntryFieldInfo> EntryFields { get { EnsureFieldsDico(); return __fieldsDico; } }

        private static void EnsureFieldsDico()
        {
            // Once loaded, the catalogue is not requested again; only a null dictionary causes a
            // new request.
            if (null != __fieldsDico)
                return;
            try
            {
                __fieldsDico = WebClientHelpers.EntryFields(DtsConvertor.serverAddress + "/entryfields/bs");
            }
            catch (Exception)
            {
            }
        }

        //****************************************************************
        //***************  Add on Extraction
        //****************************************************************

        public static dynamic ExtractValue(this Dictionary<string, object> jsonDic, string fieldName, ref ErrorManager.ErrorCodeEnum errorCode, ref string errorMessage)
        {
            // If the dictionary is still null after this call, the lookups below throw
            // NullReferenceException, which ends in UnexpectedFieldError.
            EnsureFieldsDico();
            try
            {
                // An absent key and a JSON null are handled alike: a type-specific default is
                // returned, and only mandatory fields also set FieldMissing, e.g. a missing
                // mandatory string gives "" with the message "field <Name> : FieldMissing".
                if ((!jsonDic.ContainsKey(fieldName)) || (null == jsonDic[fieldName]))
                {
                    if (__fieldsDico[fieldName].Mandatory)
                    {
                        errorCode = ErrorManager.ErrorCodeEnum.FieldMissing;
                        errorMessage = "field <" + fieldName + "> : " + ErrorManager.ErrorCodeEnum.FieldMissing.ToString();
                    }

                    if (__fieldsDico[fieldName].FieldType == typeof(string))
                    {
                        return string.Empty;
                    }
                    else if (__fieldsDico[fieldName].FieldType == typeof(long))
                    {
                        return 0;
                    }
                    else if (__fieldsDico[fieldName].FieldType == typeof(decimal))
                    {
                        return 0.0M;
                    }
                    else if (__fieldsDico[fieldName].FieldType == typeof(bool))
                    {
                        return false;
                    }
                    else if (__fieldsDico[fieldName].FieldType == typeof(DateTime))
                    {
                        return DateTime.MinValue;
                    }
                    else
                    {
                        errorCode = ErrorManager.ErrorCodeEnum.FieldWithUnexpectedType;
                        errorMessage = "field <" + fieldName + "> : " + ErrorManager.ErrorCodeEnum.FieldWithUnexpectedType.ToString();
                        return null;
                    }
                }

                // errorCode and errorMessage are written only on failure, so a caller can pass the
                // same pair through several extractions and check it once at the end.
                if (__fieldsDico[fieldName].FieldType == typeof(string))
                {
                    // 'as' yields null instead of throwing when the value is not a string, such as
                    // a number in the JSON.
                    return (jsonDic[fieldName] as string);
                }
                if (__fieldsDico[fieldName].FieldType == typeof(long))
                {
                    return Convert.ToInt64(jsonDic[fieldName]);
                }
                else if (__fieldsDico[fieldName].FieldType == typeof(decimal))
                {
                    // With the '.' provider, a string "3.5" converts to 3.5M; numeric values are
                    // converted directly.
                    return Convert.ToDecimal(jsonDic[fieldName], __decimalFormatProvider);
                }
                else if (__fieldsDico[fieldName].FieldType == typeof(bool))
                {
                    return Convert.ToBoolean(jsonDic[fieldName]);
                }
                else if (__fieldsDico[fieldName].FieldType == typeof(DateTime))
                {
                    // No provider is passed, so string dates are parsed with the current culture.
                    return Convert.ToDateTime(jsonDic[fieldName]);
                }
                else
                {
                    errorCode = ErrorManager.ErrorCodeEnum.FieldWithUnexpectedType;
                    errorMessage = "field <" + fieldName + "> : " + ErrorManager.ErrorCodeEnum.FieldWithUnexpectedType.ToString();
                    return null;
                }
            }
            catch (KeyNotFoundException)
            {
                // Raised when fieldName is absent from the catalogue; the jsonDic lookups above
                // are guarded by ContainsKey.
                errorCode = ErrorManager.ErrorCodeEnum.FieldWithUnexpectedName;
                errorMessage = "field <" + fieldName + "> : " + ErrorManager.ErrorCodeEnum.FieldWithUnexpectedName.ToString();
                return null;
            }
            catch (Exception)
            {
                // Conversion failures, such as "abc" for a long field, end up here.
                errorCode = ErrorManager.ErrorCodeEnum.UnexpectedFieldError;
                errorMessage = "field <" + fieldName + "> : " + ErrorManager.ErrorCodeEnum.UnexpectedFieldError.ToString();
                return null;
            }
        }

    }
}
