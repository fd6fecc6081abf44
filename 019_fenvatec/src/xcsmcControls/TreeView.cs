/*
 * Tree of a BLE item and the items it holds (the permissions of a profile or a user): each node
 * shows the image that MapStateImage gives for its item's State, raises SelectItem when chosen and
 * offers the item's allowed actions in its context menu.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MibeVio.Types;
using GarteRia;

namespace fenvatec.xcsmcControls
{
	public delegate void SelectItemHandler(IBLEItem item);
	public delegate void OnBLEItemActionHandler(TreeView treeview, IBLEItem item, BLEAction action);

	public class TreeView : System.Windows.Forms.TreeView
	{
		public event SelectItemHandler SelectItem;
		public event OnBLEItemActionHandler OnBLEItemAction;

		public Hashtable MapStateImage = new Hashtable();
		public bool ContextMenuEnabled = true;

		public void AddRootItems(IBLEItem item)
		{
			this.Nodes.Add(this.CreateNode(item));
		}

		public void Clear()
		{
			this.Nodes.Clear();
		}

		private TreeNode CreateNode(IBLEItem item)
		{
			TreeNode node = new TreeNode(item.Name.ToString());
			node.Tag = item;
			this.SetImage(node);
			item.StateChanged += delegate(IBLEItem changed) { this.SetImage(node); };
			if (item is IEnumerable)
			{
				foreach (object child in (IEnumerable)item)
				{
					if (child is IBLEItem)
					{
						node.Nodes.Add(this.CreateNode((IBLEItem)child));
					}
				}
			}
			return node;
		}

		private void SetImage(TreeNode node)
		{
			int state = ((IBLEItem)node.Tag).State;
			foreach (DictionaryEntry entry in this.MapStateImage)
			{
				if (Convert.ToInt32(entry.Key) == state)
				{
					node.ImageIndex = node.SelectedImageIndex = (int)entry.Value;
				}
			}
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (this.SelectItem != null && e.Node != null)
			{
				this.SelectItem((IBLEItem)e.Node.Tag);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			TreeNode node = this.GetNodeAt(e.X, e.Y);
			if (e.Button != MouseButtons.Right || node == null || !this.ContextMenuEnabled)
			{
				return;
			}
			IBLEItem item = (IBLEItem)node.Tag;
			ContextMenu menu = new ContextMenu();
			foreach (BLEAction action in item.Actions)
			{
				if (LoggedUser.GetInstance().IsAllowedTo(action))
				{
					BLEAction chosen = action;
					menu.MenuItems.Add(action.Key, delegate(object sender, EventArgs args)
					{
						if (this.OnBLEItemAction != null)
						{
							this.OnBLEItemAction(this, item, chosen);
						}
					});
				}
			}
			menu.Show(this, e.Location);
		}
	}
}
