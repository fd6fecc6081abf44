/*
 * Native provider that inherits everything from the 2012 one except its reported display name.
 */
namespace MibeVio.Database
{
		public class ProviderSQLServer2017Native : ProviderSQLServer2012Native
		{
			public ProviderSQLServer2017Native()
			{
			}

			public override string FriendlyName
			{
				get
				{
					return "Microsoft SQL Server 2017";
				}
			}
		}
}
