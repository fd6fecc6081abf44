/*
 * Defines the SQL Server 2014 factory. It inherits contained database handling, availability
 * probing and script names from the 2012 factory, and overrides only the default provider, the
 * display name and the version strings.
 */
using System.Windows;
using System.Windows.Forms;
using System.Security;
using System.Data.SqlClient;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryMSSQL2014.
	/// </summary>
	public class DatabaseFactoryMSSQL2014 : DatabaseFactoryMSSQL2012
	{
		/// <summary>
		/// A null provider becomes ProviderSQLServer2014Native before the 2012 constructor sees it.
		/// </summary>
		public DatabaseFactoryMSSQL2014(Product product, Provider provider)
			: base(product, (provider == null) ? new ProviderSQLServer2014Native() : provider)
		{
		}

		// PROPERTIES
		
		override public string FriendlyName
		{
			get { return "Microsoft SQL Server 2014"; }
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "120"; }
		}

		public override string MajorVersion
		{
			get { return "12"; }
		}
	}
}
