/*
 * SQL Native Client provider SQLNCLI, which also accepts the plain SQLOLEDB name as compatible.
 */
using System.Runtime.CompilerServices;

namespace MibeVio.Database
{
	public class ProviderSQLServer2005Native: ProviderMSSQLServer
	{

		public ProviderSQLServer2005Native()
		{
			// With this list, IsCompatibleWith("SQLOLEDB") returns true.
			base.CompatibleProviders = new Provider[]{new ProviderMSSQLServer()};
		}

		public override string Name 
		{
			get
			{
				return "SQLNCLI";
			}
		}

		public override string FriendlyName 
		{
			get
			{
				return "Microsoft SQL Server 2005";
			}
		}

		public override string ODBCDriver 
		{
			get
			{
				return "SQL Native Client";
			}
		}
	}
}
