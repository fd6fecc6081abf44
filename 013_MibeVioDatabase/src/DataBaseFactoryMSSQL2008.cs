/*
 * Defines the SQL Server 2008 factory. It inherits all SMO connection, permission and database
 * creation logic from the 2005 factory, along with the 2005 script names. It overrides only the
 * default provider, the display name and the version strings.
 */
using System.Windows;
using System.Windows.Forms;
using System.Security;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryMSSQL2008.
	/// </summary>
	public class DatabaseFactoryMSSQL2008 : DatabaseFactoryMSSQL2005
	{
		
		/// <summary>
		/// A null provider becomes ProviderSQLServer2008Native before the 2005 constructor sees it.
		/// </summary>
		public DatabaseFactoryMSSQL2008(Product product, Provider provider)
			: base(product, (provider == null) ? new ProviderSQLServer2008Native() : provider)
		{
		}

		// PROPERTIES
		
		override public string FriendlyName
		{
			get { return "Microsoft SQL Server 2008"; }
		}

		public override bool IsFactoryAvailable
		{
			// Same as the inherited behaviour: the stored flag is returned unchanged.
			get { return isFactoryAvailable; }
		}
		
		protected override string RegistryPathDBMSVersion
		{
			get { return "100"; }
		}

		public override string MajorVersion
		{
			get { return "10"; }
		}

	}
}
