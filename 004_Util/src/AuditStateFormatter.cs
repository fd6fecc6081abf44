/*
 * Formats a value by parsing its text as an integer, casting it to the audit state enum and
 * returning UMAPIAudit.AuditState's label.
 */
using System;
using UMAPILib;

namespace Util
{
    public class AuditStateFormatter :IFormatProvider, ICustomFormatter 
    { 
        public object GetFormat(Type type) 
        { 
            return this; 
        }
        public string Format(string formatString, Object arg, IFormatProvider formatProvider)
        {
            return UMAPIAudit.AuditState((UMAPIAudit.eAuditState)int.Parse(arg.ToString()));
        }
    }
}
