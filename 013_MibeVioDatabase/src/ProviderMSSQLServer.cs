/*
 * OLE DB provider SQLOLEDB for SQL Server. It is also the base of the Native Client providers,
 * which reuse its connection string with their own Name.
 */
using System;

namespace MibeVio.Database
{
	public class ProviderMSSQLServer: Provider
	{

		public ProviderMSSQLServer()
		{
		}

		public override string Name 
		{
			get
			{
				return "SQLOLEDB";
			}
		}

		public override string FriendlyName 
		{
			get
			{
				return "Microsoft SQL Server";
			}
		}

		public override string ODBCDriver 
		{
			get
			{
				return "SQL Server";
			}
		}

		public override string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			// Name is virtual, so a subclass yields its own value, such as Provider=SQLNCLI11.
			// Example with a Windows login: Provider=SQLOLEDB;Data Source=srv;Initial
			// Catalog=db;Integrated Security=SSPI;
			string connectionString
				= String.Format 
				("Provider={0};Data Source={1};Initial Catalog={2};", 
				Name,
				databaseProperties.Datasource,
				databaseProperties.InitialCatalog);

			string completeConnectionString = null;
			// A secure login sends no account name or password. Otherwise both are passed through
			// QuoteValue.
			if (dbAccount.LoginSecure)
				completeConnectionString = String.Format("{0}Integrated Security=SSPI;", connectionString);
			else
				completeConnectionString = String.Format("{0}user id={1};password={2};", connectionString, QuoteValue(dbAccount.Name), QuoteValue(dbAccount.Password));

			// Extra parameters are appended verbatim, followed by a semicolon.
			if (!String.IsNullOrEmpty(databaseProperties.ExtraParameters))
				return String.Format("{0}{1};", completeConnectionString, databaseProperties.ExtraParameters);
			return completeConnectionString;
		}

		public override DatabaseProperties NewDatabaseProperties
		{
			get
			{
				return new DatabasePropertiesMSSQL();
			}
		}

	}
}
