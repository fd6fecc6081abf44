/*
 * Defines the Oracle 12c factory. It passes 12 to the DatabaseFactoryOracle9 constructor and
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
	/// Summary description for DatabaseFactoryOracle12.
	/// </summary>
	public class DatabaseFactoryOracle12 : DatabaseFactoryOracle9
	{
		public DatabaseFactoryOracle12(Product product) 
			: base(product, 12)
		{}

		public override string FriendlyName
		{
			get { return "Oracle 12c"; }
		}

		public override string MajorVersion
		{
			get { return "12"; }
		}
	}
}
