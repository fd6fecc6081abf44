/*
 * Defines the Oracle 11g factory. It passes 11 to the DatabaseFactoryOracle9 constructor and
 * overrides only the display name and the major version string.
 */
using System.Data.OleDb;

using Microsoft.Win32;
using System.Windows.Forms;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryOracle11.
	/// </summary>
	public class DatabaseFactoryOracle11 : DatabaseFactoryOracle9
	{
		public DatabaseFactoryOracle11(Product product) 
			: base(product, 11)
		{}

		public override string FriendlyName
		{
			get { return "Oracle 11g"; }
		}

		public override string MajorVersion
		{
			get { return "11"; }
		}
	}
}
