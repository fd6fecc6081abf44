/*
 * Extension method that converts a string to bytes through a shared static UTF-8 encoding; a null
 * string throws at the ToString call.
 */
using System.Text;
using Sage.Eb.Dts;

namespace Sage.Eb.Dts.Client
{
    internal static class StringExtensions
    {
        private static Encoding __encoding = Encoding.UTF8;
        public static byte[] ToByteArray(this string s)
        {
            return __encoding.GetBytes(s.ToString().ToCharArray());
        }
    }
}
