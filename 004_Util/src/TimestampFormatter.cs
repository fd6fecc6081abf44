/*
 * Rewrites a timestamp string by parsing it to a DateTime and converting it back to text;
 * GetFormat returns itself so it acts as its own formatter.
 */
namespace Util {
   using System;

   public class TimestampFormatter : IFormatProvider, ICustomFormatter {
		public DateTime GetDateTime(object arg) {
			// The cast throws unless arg is a string.
			string dateString = (string)arg;

			DateTime dateTime;

			if (DateTime.TryParse(dateString, out dateTime))
				return dateTime;

			// Fallback reads fixed positions, ignoring separators: "2020x01x02x03x04x05" gives
			// 2020-01-02 03:04:05.
			int year   = Convert.ToInt32(dateString.Substring( 0, 4));
 			int month  = Convert.ToInt32(dateString.Substring( 5, 2));
 			int day    = Convert.ToInt32(dateString.Substring( 8, 2));
 			int hour   = Convert.ToInt32(dateString.Substring(11, 2));
 			int minute = Convert.ToInt32(dateString.Substring(14, 2));
 			int second = Convert.ToInt32(dateString.Substring(17, 2));

			return new DateTime(year, month, day, hour, minute, second);
	  }

	  public object GetFormat(Type type) {
	     return this;
	  }

	  public string Format(string formatString, object arg, IFormatProvider formatProvider) {
		  // formatString is ignored.
		  return Convert.ToString(GetDateTime(arg));
	  }
   }
}
