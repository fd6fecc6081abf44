/*
 * Adds SQL Server 2016 support by reusing the 2012 factory and overriding only its name and
 * version values.
 */
using System.ServiceProcess;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.Win32;
using UMAPILib;
using MibeVio.Fentelin;
using MibeVio.Types;
using log4net;

namespace MibeVio.Database
{
	public class DatabaseFactoryMSSQL2016 : DatabaseFactoryMSSQL2012
	{
		/// <summary>
		/// A null provider is replaced by a new 2016 native provider before it reaches the base
		/// constructor.
		/// </summary>
		public DatabaseFactoryMSSQL2016(Product product, Provider provider) : base(product, provider != null ? provider : new ProviderSQLServer2016Native()) {}

		public override string FriendlyName	{ get { return "Microsoft SQL Server 2016";	} }

		protected override string RegistryPathDBMSVersion { get { return "130"; } }

		public override string MajorVersion { get { return "13"; } }
	}
}
