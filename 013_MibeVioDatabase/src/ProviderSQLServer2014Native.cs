/*
 * Reuses the SQLNCLI11 provider, ODBC driver and failover rule; only the display name changes.
 */
namespace MibeVio.Database
{
		public class ProviderSQLServer2014Native : ProviderSQLServer2012Native
		{
			public ProviderSQLServer2014Native()
			{
			}

			public override string FriendlyName
			{
				get
				{
					return "Microsoft SQL Server 2014";
				}
			}
		}
}
