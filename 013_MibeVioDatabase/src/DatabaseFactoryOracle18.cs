/*
 * Builds an Oracle 18c factory on the Oracle 9 factory, passing 18 to its constructor and
 * reporting its own display name and major version "18"; nothing else is overridden.
 */
using System.Data.OleDb;

using Microsoft.Win32;
using System.Windows.Forms;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryOracle18.
	/// </summary>
	public class DatabaseFactoryOracle18 : DatabaseFactoryOracle9
	{
		public DatabaseFactoryOracle18(Product product) 
			: base(product, 18)
		{}

		public override string FriendlyName
		{
			get { return "Oracle 18c"; }
		}

		public override string MajorVersion
		{
			get { return "18"; }
		}
	}
}
