/*
 * Action conditions here decide whether NT account actions are enabled for a given item. The move
 * condition reuses the group-count condition. The remove condition reuses the special-group and
 * logged-user conditions. Remove is blocked for the three special groups in every mode. Outside
 * admin mode it is also blocked for the logged user's own account. All name comparisons ignore
 * case.
 */
using System.Windows.Forms;

using MibeVio.Types;

namespace MibeVio.Database
{
	public class IsMovingNTAccountAllowed : IBLEActionCondition
	{
		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			IsAnotherDataLinksGroupAvailable available = new IsAnotherDataLinksGroupAvailable();
			// The && short-circuits, so the group count is read only in admin mode.
			return (BLEDatabase.GetInstance().isDBAdminMode 
				&& available.Check(item));
		}

		#endregion
	}

	public class IsRemovingNTAccountAllowed : IBLEActionCondition
	{

		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			IsNotSpecialGroup test = new IsNotSpecialGroup();
			// This check runs before the admin-mode test, so special groups stay unremovable even
			// for administrators.
			if (! test.Check(item))
			{
				return false;
			}

			BLEDatabase db = BLEDatabase.GetInstance();
			IsNotTheLoggedUser userTypeTest = new IsNotTheLoggedUser();
			return (db.isDBAdminMode || userTypeTest.Check(item));
		}

		#endregion
	}

	public class IsAnotherDataLinksGroupAvailable : IBLEActionCondition
	{
		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			// With zero or one group this is false, so at least two groups must exist.
			return BLEItemDataLinksGroups.GetInstance().Count > 1;
		}

		#endregion
	}

	public class IsNotTheLoggedUser : IBLEActionCondition
	{
		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			// The cast throws InvalidCastException when the item is not a BLEItemNTAccount.
			BLEItemNTAccount itemNTAccount = (BLEItemNTAccount)item;
			// CaseInsensitiveComparer returns 0 when names differ only in case, for example
			// "USER1" against "user1".
			int returnValue = new System.Collections.CaseInsensitiveComparer().Compare(itemNTAccount.Name.ToString(), BLEDatabase.LoggedUserNTAccount);
			return (returnValue != 0);
		}

		#endregion
	}

	public class IsNotSpecialGroup : IBLEActionCondition
	{
		#region IBLEActionCondition Membres

		public bool Check(IBLEItem item)
		{
			BLEItemNTAccount itemNTAccount = (BLEItemNTAccount)item;

			System.Collections.CaseInsensitiveComparer cis = new System.Collections.CaseInsensitiveComparer();

            // ADMINS is read from the remote XDLO on first use and cached in a static field.
            int returnValue = cis.Compare(itemNTAccount.Name.ToString(), BLEItemNTAccount.ADMINS);
            if (returnValue == 0) return false;

			returnValue = cis.Compare(itemNTAccount.Name.ToString(), BLEItemNTAccount.XRTDBADMINS);
			if (returnValue == 0) return false;

			returnValue = cis.Compare(itemNTAccount.Name.ToString(), BLEItemNTAccount.XRTUSERS);
			if (returnValue == 0) return false;

			return true;
		}

		#endregion
	}
}
