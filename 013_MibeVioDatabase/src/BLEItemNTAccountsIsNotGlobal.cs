/*
 * This is the opposite of BLEItemNTAccountsIsGlobal: it is true when a data links group is set.
 * Items of any other type throw InvalidCastException.
 */
using System.Windows.Forms;
using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for BLEItemNTAccountsIsNotGlobal.
	/// </summary>
	public class BLEItemNTAccountsIsNotGlobal : IBLEActionCondition
	{
		public BLEItemNTAccountsIsNotGlobal()
		{
		}

		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			return ((BLEItemNTAccounts)item).DataLinksGroup != null;
		}
		#endregion
	}
}
