/*
 * The condition is true when the BLEItemNTAccounts item has no data links group. Items of any
 * other type throw InvalidCastException.
 */
using System.Windows.Forms;
using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for BLEItemNTAccountsIsGlobal.
	/// </summary>
	public class BLEItemNTAccountsIsGlobal : IBLEActionCondition
	{
		public BLEItemNTAccountsIsGlobal()
		{
		}

		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			return ((BLEItemNTAccounts)item).DataLinksGroup == null;
		}

		#endregion
	}
}
