/*
 * OLE DB provider OraOLEDB.Oracle. It builds a connection string with the data source and
 * credentials quoted by QuoteValue, and supplies Oracle database properties.
 */
using System;
using System.Collections;

namespace MibeVio.Database
{
	public class ProviderOracle: Provider
	{

		public ProviderOracle()
		{
		}

		public override string Name 
		{
			get
			{
				return "OraOLEDB.Oracle";
			}
		}

		public override string FriendlyName 
		{
			get
			{
				return "Oracle";
			}
		}

		public override string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string connectionString   = string.Format 
				("Provider={0};Data Source={1};user id={2};password={3};",
				Name,
				QuoteValue(databaseProperties.Datasource), 
				QuoteValue(dbAccount.Name),
				QuoteValue(dbAccount.Password));

			// The account name sys in any casing adds SYSDBA, matching the default DBA name of
			// ProductU2. For example, user sys gives ...user id=sys;password=p;DBA
			// Privilege=SYSDBA;
			if (new CaseInsensitiveComparer().Compare(dbAccount.Name, "sys") == 0)
				connectionString += "DBA Privilege=SYSDBA;";

			if (!String.IsNullOrEmpty(databaseProperties.ExtraParameters))
				return String.Format
					("{0}{1};", 
					connectionString, 
					databaseProperties.ExtraParameters);
			return connectionString;
		}

		public override DatabaseProperties NewDatabaseProperties
		{
			get
			{
				return new DatabasePropertiesOracle();
			}
		}
	}
}
