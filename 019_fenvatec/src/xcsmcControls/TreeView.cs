/*
 * Tree of BLE items (the permission trees of the UMAPI windows): one node per item, its children
 * being the items it enumerates. A node's image is MapStateImage[item state] and follows the
 * item's state; selecting a node raises SelectItem, and its context menu (when enabled) lists the
 * actions the logged user may run on the item, raised as OnBLEItemAction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MibeVio.Types;

namespace fenvatec.xcsmcControls
{
	public delegate void SelectItemHandler(IBLEItem item);
	public delegate void OnBLEItemActionHandler(TreeView treeView, IBLEItem item, BLEAction action);

	public class TreeView : System.Windows.Forms.TreeView
	{
		private Hashtable mapStateImage = new Hashtable();
		private bool contextMenuEnabled = true;

		public event SelectItemHandler SelectItem;
		public event OnBLEItemActionHandler OnBLEItemAction;

		public Hashtable MapStateImage
		{
			get { return mapStateImage; }
			set { mapStateImage = value; }
		}

		public bool ContextMenuEnabled
		{
			get { return contextMenuEnabled; }
			set { contextMenuEnabled = value; }
		}

		/// <summary>
		/// The items the given item enumerates become root nodes, each with its own sub-items.
		/// </summary>
		public void AddRootItems(IBLEItem item)
		{
			BeginUpdate();
			AddItems(Nodes, item);
			EndUpdate();
		}

		public void Clear()
		{
			Nodes.Clear();
		}

		private void AddItems(TreeNodeCollection nodes, IBLEItem parent)
		{
			if (!(parent is IEnumerable))
				return;
			foreach (object o in (IEnumerable)parent)
			{
				IBLEItem item = (o is DictionaryEntry) ? ((DictionaryEntry)o).Value as IBLEItem : o as IBLEItem;
				if (item == null)
					continue;
				TreeNode node = new TreeNode(item.Name.ToString());
				node.Tag = item;
				SetImage(node);
				item.StateChanged += new StateChangedHandler(delegate(IBLEItem changed) { SetImage(node); });
				nodes.Add(node);
				AddItems(node.Nodes, item);
			}
		}

		private void SetImage(TreeNode node)
		{
			object image = mapStateImage[((IBLEItem)node.Tag).State];
			node.ImageIndex = node.SelectedImageIndex = (image == null) ? -1 : (int)image;
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (SelectItem != null && e.Node != null)
				SelectItem((IBLEItem)e.Node.Tag);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			TreeNode node = GetNodeAt(e.X, e.Y);
			if (e.Button != MouseButtons.Right || !contextMenuEnabled || node == null)
				return;
			IBLEItem item = (IBLEItem)node.Tag;
			ArrayList menuItems = new ArrayList();
			ResourceManager rm = new ResourceManager();
			foreach (BLEAction action in item.Actions)
			{
				if (GarteRia.LoggedUser.GetInstance().IsAllowedTo(action, item))
				{
					BLEAction clicked = action;
					menuItems.Add(new MenuItem(rm.GetString(action.Key), delegate
					{
						if (OnBLEItemAction != null)
							OnBLEItemAction(this, item, clicked);
					}));
				}
			}
			if (menuItems.Count > 0)
				new ContextMenu((MenuItem[])menuItems.ToArray(typeof(MenuItem))).Show(this, e.Location);
		}
	}
}
