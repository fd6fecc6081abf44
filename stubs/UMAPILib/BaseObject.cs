// Stand-in for UMAPILib's BaseObject: what it tells of a data link's OLE DB connection string.
using System;
using System.Data.Common;

namespace UMAPILib
{
	public class BaseObject
	{
		// Oracle's OLE DB providers: OraOLEDB.Oracle (Oracle's own) and MSDAORA (Microsoft's).
		public static bool IsOracleConnectionString(string connectionString)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			string provider = builder.ContainsKey("Provider") ? builder["Provider"].ToString().ToUpperInvariant() : "";
			return provider.StartsWith("ORAOLEDB") || provider.StartsWith("MSDAORA");
		}

		// An Oracle string names no catalog: it is made ready for the caller to append one (";Initial Catalog=...").
		public static string PrepareOracleConnectionString(string connectionString)
		{
			return connectionString.TrimEnd(';', ' ');
		}
	}
}
