/*
 * Native provider that inherits everything from the 2012 one except its reported display name.
 */
namespace MibeVio.Database
{
		public class ProviderSQLServer2019Native : ProviderSQLServer2012Native
		{
			public ProviderSQLServer2019Native()
			{
			}

			public override string FriendlyName
			{
				get
				{
					return "Microsoft SQL Server 2019";
				}
			}
		}
}
