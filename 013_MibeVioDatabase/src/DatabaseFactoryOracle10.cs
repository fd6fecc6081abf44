/*
 * Defines the Oracle 10g factory. It passes 10 to the DatabaseFactoryOracle9 constructor and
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
	/// Summary description for DatabaseFactoryOracle10.
	/// </summary>
	public class DatabaseFactoryOracle10 : DatabaseFactoryOracle9
	{
		public DatabaseFactoryOracle10(Product product) 
			: base(product, 10)
		{}

		public override string FriendlyName
		{
			get { return "Oracle 10g"; }
		}

		public override string MajorVersion
		{
			get { return "10"; }
		}
	}
}
