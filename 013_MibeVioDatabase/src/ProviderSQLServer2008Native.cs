/*
 * SQL Server Native Client 10 provider SQLNCLI10. It sets no compatible providers, so only its own
 * name matches.
 */
namespace MibeVio.Database
{
	public class ProviderSQLServer2008Native: ProviderMSSQLServer
	{

		public ProviderSQLServer2008Native()
		{
		}

		public override string Name 
		{
			get
			{
				return "SQLNCLI10";
			}
		}

		public override string FriendlyName 
		{
			get
			{
				return "Microsoft SQL Server 2008";
			}
		}

		public override string ODBCDriver 
		{
			get
			{
				return "SQL Server Native Client 10.0";
			}
		}
	}
}
