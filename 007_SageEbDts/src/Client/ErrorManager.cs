/*
 * Groups client error codes in a static holder class.
 */
namespace Sage.Eb.Dts.Client
{
    static class ErrorManager
    {
        /// <summary>
        /// Success is zero; each later code counts up by one.
        /// </summary>
        public enum ErrorCodeEnum { Success, FieldMissing, FieldWithUnexpectedType, FieldWithUnexpectedName, UnexpectedFieldError }
        
    }
}
