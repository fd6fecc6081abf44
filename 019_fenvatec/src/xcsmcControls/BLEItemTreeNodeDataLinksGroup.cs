/*
 * A tree node for a data links group shown under one account. Besides the base item events, it
 * listens to the group's removed references, removed accounts and added or removed data links, and
 * raises one StateChanged event for each that concerns this node. Account and reference events
 * count only when they match the parent account. Delete detaches all four handlers.
 */
using MibeVio.Types;
using System.Collections;
using MibeVio.Database;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodeDataLinksGroup.
	/// </summary>
	public class BLEItemTreeNodeDataLinksGroup : BLEItemTreeNode
	{
		/// <summary>
		/// The account this group node sits under; the account and reference filters compare
		/// against it.
		/// </summary>
		private BLEItemNTAccount ntAccount;
		public event ItemStateChangedHandler StateChanged;

		public BLEItemTreeNodeDataLinksGroup(BLEItemDataLinksGroup workgroup, BLEItemNTAccount parentNTAccount) : base(workgroup)
		{
			ntAccount = parentNTAccount;
			workgroup.ReferenceRemoved += new ReferenceRemovedHandler(workgroup_ReferenceRemoved);
			((BLEItemCollection)workgroup.NTAccounts).ItemRemoved += new ItemRemovedHandler(NTAccounts_ItemRemoved);
			((BLEItemCollection)workgroup.DataLinks).ItemAdded += new ItemAddedHandler(DataLinks_ItemAddedRemoved);
			((BLEItemCollection)workgroup.DataLinks).ItemRemoved += new ItemRemovedHandler(DataLinks_ItemAddedRemoved);
		}

		/// <summary>
		/// Any addition or removal of data links counts, whatever the account.
		/// </summary>
		private void DataLinks_ItemAddedRemoved(IBLEItem owner, IBLEItem item)
		{
			if (StateChanged != null)
			{
				StateChanged(this, item);
			}
		}

		private void NTAccounts_ItemRemoved(IBLEItem owner, IBLEItem item)
		{
			BLEItemNTAccount itemNT = item as BLEItemNTAccount;
			if ((object)itemNT == null)
			{
				return;
			}
			// Compares by reference through object casts, so only the same account instance
			// passes, and any overloaded == operator is bypassed.
			if ((object)this.ntAccount != (object)itemNT)
			{
				return;
			}
			if (StateChanged != null)
			{
				StateChanged(this, item);
			}
		}

		private void workgroup_ReferenceRemoved(BLEItemReference refer)
		{
			// Compares names without regard to case, so "Admin" and "ADMIN" match. ntAccount must
			// not be null here.
			if (new CaseInsensitiveComparer().Compare(refer.Name.ToString(), this.ntAccount.Name.ToString()) != 0)
			{
				return;
			}
			if (StateChanged != null)
			{
				StateChanged(this, refer);
			}
		}

		/// <summary>
		/// Runs the base cleanup first, then removes the same four handlers the constructor added.
		/// </summary>
		public override void Delete()
		{
			base.Delete();
			BLEItemDataLinksGroup workgroup = Item as BLEItemDataLinksGroup;
			if ((object)workgroup != null)
			{
				workgroup.ReferenceRemoved -= new ReferenceRemovedHandler(workgroup_ReferenceRemoved);
				((BLEItemCollection)workgroup.NTAccounts).ItemRemoved -= new ItemRemovedHandler(NTAccounts_ItemRemoved);
				((BLEItemCollection)workgroup.DataLinks).ItemAdded -= new ItemAddedHandler(DataLinks_ItemAddedRemoved);
				((BLEItemCollection)workgroup.DataLinks).ItemRemoved -= new ItemRemovedHandler(DataLinks_ItemAddedRemoved);
			}
		}

		public BLEItemNTAccount NTAccount
		{
			get {return ntAccount;}
		}

	}
}
