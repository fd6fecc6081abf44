/*
 * Adapts the SQL Server 2016 factory to 2017: its display name, major version 14, registry version
 * folder "140", and a 2017 native provider when none is passed.
 */
namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2017 : DatabaseFactoryMSSQL2016
	{
		public DatabaseFactoryMSSQL2017(Product product, Provider provider) : base(product, provider != null ? provider : new ProviderSQLServer2017Native()) {}

		public override string FriendlyName	{ get { return "Microsoft SQL Server 2017";	} }

		protected override string RegistryPathDBMSVersion { get { return "140"; } }

		public override string MajorVersion { get { return "14"; } }
	}
}
