/*
 * Adapts the SQL Server 2016 factory to 2022: its display name, major version 16, registry version
 * folder "160", and a 2022 native provider when none is passed.
 */
namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2022 : DatabaseFactoryMSSQL2016
	{
		public DatabaseFactoryMSSQL2022(Product product, Provider provider) : base(product, provider != null ? provider : new ProviderSQLServer2022Native()) {}

		public override string FriendlyName	{ get { return "Microsoft SQL Server 2022";	} }

		protected override string RegistryPathDBMSVersion { get { return "160"; } }

		public override string MajorVersion { get { return "16"; } }
	}
}
