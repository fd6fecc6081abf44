/*
 * Base for OLE DB providers. It defines the names, ODBC driver, connection-string building and
 * compatibility test, all empty or null here for subclasses to override. ToString shows a Text set
 * from outside when one is present, and FriendlyName otherwise.
 */
using System;

namespace MibeVio.Database
{
	public class Provider
	{

		/// <summary>
		/// Other providers whose names IsCompatibleWith also accepts. When null, only the
		/// provider's own name matches.
		/// </summary>
		protected Provider[] CompatibleProviders;
		private string text = "";


		public Provider()
		{
		}

		public virtual string Name
		{
			get
			{
				return "";
			}
		}

		public virtual string FriendlyName
		{
			get
			{
				return "";
			}
		}
	
		public virtual string ODBCDriver
		{
			get
			{
				return "";
			}
		}

		public string Text
		{
			set
			{
				this.text = value;
			}
		}

		public override string ToString()
		{
			if (text.Length > 0)
				return text;
			return FriendlyName;
		}

		public virtual string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			return null;
		}

		/// <summary>
		/// A value of a connection string, quoted when it holds a separator, a quote or outer blanks.
		/// </summary>
		protected static string QuoteValue(string value)
		{
			// Example: pa;ss becomes "pa;ss" and a"b becomes "a""b"; null and empty values pass
			// through unchanged.
			if (String.IsNullOrEmpty(value) || (value.IndexOfAny(new char[] { ';', '=', '\'', '"' }) < 0 && value.Trim() == value))
				return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}


		public virtual DatabaseProperties NewDatabaseProperties
		{
			get
			{
				return new DatabaseProperties();
			}
		}

		public virtual bool IsCompatibleWith(string providerName)
		{
			// The comparison ignores case. A null providerName throws NullReferenceException.
			if (providerName.ToUpper() == this.Name.ToUpper())
				return true;
			if (CompatibleProviders != null)
				foreach(Provider provider in CompatibleProviders)
					if (provider.Name.ToUpper() == providerName.ToUpper())
						return true;
			return false;
		}
	}
}
