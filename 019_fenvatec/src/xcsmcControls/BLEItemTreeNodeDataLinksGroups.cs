/*
 * A tree node for an account's data links groups. It subscribes to the shared groups instance's
 * DataLinksGroupChanged event and raises it again as DataLinksGroupStateChanged, with this node as
 * the sender.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.Database;

namespace fenvatec.xcsmcControls
{
	/// <summary>
	/// Summary description for BLEItemTreeNodeDataLinksGroups.
	/// </summary>
	public class BLEItemTreeNodeDataLinksGroups : BLEItemTreeNode
	{
		public event ItemStateChangedHandler DataLinksGroupStateChanged;

		public BLEItemTreeNodeDataLinksGroups(BLEItemNTAccount parentNTAccount) : base(parentNTAccount) 
		{
			BLEItemDataLinksGroups groups = BLEItemDataLinksGroups.GetInstance();
			groups.DataLinksGroupChanged += new StateChangedHandler(BLEItemTreeNodeDataLinksGroups_DataLinksGroupChanged);
		}

		/// <summary>
		/// Listeners get this node along with the changed item, rather than the shared groups
		/// object.
		/// </summary>
		private void BLEItemTreeNodeDataLinksGroups_DataLinksGroupChanged(IBLEItem item)
		{
			if (DataLinksGroupStateChanged != null)
			{
				DataLinksGroupStateChanged(this, item);
			}
		}

		/// <summary>
		/// Removes the subscription to the shared groups instance.
		/// </summary>
		public override void Delete()
		{
			base.Delete();
			BLEItemDataLinksGroups groups = BLEItemDataLinksGroups.GetInstance();
			groups.DataLinksGroupChanged -= new StateChangedHandler(BLEItemTreeNodeDataLinksGroups_DataLinksGroupChanged);
		}
	}
}
