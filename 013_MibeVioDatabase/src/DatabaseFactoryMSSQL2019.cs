/*
 * Adapts the SQL Server 2016 factory to 2019: its display name, major version 15, registry version
 * folder "150", and a 2019 native provider when none is passed.
 */
namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2019 : DatabaseFactoryMSSQL2016
	{
		public DatabaseFactoryMSSQL2019(Product product, Provider provider) : base(product, provider != null ? provider : new ProviderSQLServer2019Native()) {}

		public override string FriendlyName	{ get { return "Microsoft SQL Server 2019";	} }

		protected override string RegistryPathDBMSVersion { get { return "150"; } }

		public override string MajorVersion { get { return "15"; } }
	}
}
