/*
 * Carries three settable text values describing one error: a code, a string and a message.
 */
namespace Sage.Eb.Dts.Client
{
    public class CsFileLogError
    {
        public string ErrorCode { get; set; }
        public string ErrorString { get; set; }
        public string ErrorMessage { get; set; }
        public CsFileLogError()
        {
        }
    }
}
