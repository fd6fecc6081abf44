/*
 * Builds an Oracle 19c factory on the Oracle 9 factory, passing 19 to its constructor and
 * reporting its own display name and major version "19"; nothing else is overridden.
 */
using System.Data.OleDb;

using Microsoft.Win32;
using System.Windows.Forms;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryOracle19.
	/// </summary>
	public class DatabaseFactoryOracle19 : DatabaseFactoryOracle9
	{
		public DatabaseFactoryOracle19(Product product) 
			: base(product, 19)
		{}

		public override string FriendlyName
		{
			get { return "Oracle 19c"; }
		}

		public override string MajorVersion
		{
			get { return "19"; }
		}
	}
}
