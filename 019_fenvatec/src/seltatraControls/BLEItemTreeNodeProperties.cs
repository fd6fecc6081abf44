/*
 * Holds the cells of one tree node in column order and makes the first cell open an action menu.
 * Add ties each cell to its node and, for the first cell only, hooks the click that builds a
 * context menu of the actions the logged-in user may run, plus any extra items. Picking an entry
 * either confirms a profile or site validation, or opens the action window or wizard named by the
 * action's key.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Collections;
using MibeVio.Types;
using MibeVio.UMAPI;
using UMAPILib;
using GarteRia;
using fenvatec.xcsmcControls;

namespace fenvatec.seltatraControls
{
	public class BLEItemTreeNodeProperties:CollectionBase
	{
		#region Member Variables

		private BLEItemTreeNode nodeParent;

		#endregion

		#region Constructors and Destructor

		// Constructors
		public BLEItemTreeNodeProperties (BLEItemTreeNode nodeParent) : base ()
		{
			this.nodeParent = nodeParent;
		}

		#endregion

		#region Properties

		public int Count
		{
			get
			{
				return this.List.Count;
			} // get
		} // Count


		public BLEItemTreeNodeProperty this [int i]
		{
			get
			{
				return (BLEItemTreeNodeProperty) List[i];
			} // get
		} // this (int)

		public BLEItemTreeNodeProperty this [string column]
		{
			get
			{
				// Determine to what index this column is attached in our parent's column headers
				BLEItemTreeNodeColumnHeaderCollection headers = this.nodeParent.NodesParent.Columns;
				// A cell's position matches its column's position in the tree's headers, so the
				// name becomes an index. An unknown name gives null, and a known column with no
				// cell at that index makes the list indexer throw.
				for (int me = 0; me < headers.Count; me++)
				{
					if (headers [me].Name == column)
						return this [me];
				}
				return null;
			} // get
		} // this (string)

		#endregion

		#region Event Handlers

		// Handler for the menu items of ble items
		private void OnBLEItemAction (object sender, EventArgs e)
		{
			MenuItemBLEItem mItem = (MenuItemBLEItem) sender;
			// A collection item is made sure to be initialized before any action uses it.
			if (mItem.Item is IBLEItemCollection)
			{
				((IBLEItemCollection) mItem.Item).CheckIsCollectionInitialized ();
			}
			// The two validation keys are handled here directly; every other key goes to an action
			// window or a wizard.
			if (String.Compare (mItem.Action.Key, "UMAPIValidateProfile") == 0)
			{
				if (MessageBox.Show (null, WorkingWindow.WorkingWindowUMAPI.MsgValidateProfile, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile) mItem.Item;
					profile.Validate (UmapiEnums.UmapiPermissionStatusEnum.MemberRight);

					WorkingWindow.WorkingWindowUMAPI.GetInstance();
					// Only the top-level nodes of the profile tree are searched, and the first
					// node whose item has the same name is shown in black and unchecked.
					foreach (BLEItemTreeNode iNode in WorkingWindow.WorkingWindowUMAPI.GetInstance().GetProfileTreeView().Nodes)
					{
						if (iNode.Item.Name == mItem.Item.Name)
						{
							iNode.TextColor = System.Drawing.Color.Black;
							iNode.Checked = false;
							frmMain.GetInstance().ClearActions();
							break;
						}
					}
                    // The audit entry is written whenever the user confirmed, whether or not a
                    // matching node was found.
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(WorkingWindow.WorkingWindowUMAPI.MsgValidateProfAudit);
				}
			}
			else if (String.Compare(mItem.Action.Key, "UMAPIValidateSite") == 0)
			{
				if (MessageBox.Show(null, WorkingWindow.WorkingWindowUMAPI.MsgValidateSite, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)mItem.Item;
					profile.ValidateSite(UmapiEnums.UmapiPermissionStatusEnum.MemberRight);

					WorkingWindow.WorkingWindowUMAPI.GetInstance();
					// Same steps as the profile branch, but against the site tree and with site
					// validation.
					foreach (BLEItemTreeNode iNode in WorkingWindow.WorkingWindowUMAPI.GetInstance().GetSiteTreeView().Nodes)
					{
						if (iNode.Item.Name == mItem.Item.Name)
						{
							iNode.TextColor = System.Drawing.Color.Black;
							iNode.Checked = false;
							frmMain.GetInstance().ClearActions();
							break;
						}
					}
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(WorkingWindow.WorkingWindowUMAPI.MsgValidateSiteAudit);
				}
			}
			else
			{
                // The lookup name is the action key with its extension appended. An action window
                // is tried first and a wizard second; if neither exists, the click does nothing.
                ActionWindow.frmActionWindow aw = ActionWindow.frmActionWindow.CreateActionForm(mItem.Action.Key + mItem.Action.KeyExt);
                if (aw != null)
                {
                    try
                    {
                        aw.Items = new IBLEItem[] { mItem.Item };
                        aw.ShowActionForm();
                    }
                    catch (Exception ex)
                    {
                        // Errors while filling or showing the action window are shown in a message
                        // box and do not leave the menu handler.
                        MessageBox.Show(null, ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    Wizards.Wizard w = Wizards.Wizard.CreateWizard(mItem.Action.Key + mItem.Action.KeyExt);
                    if (w != null)
                    {
                        w.Item = mItem.Item;
                        w.ShowWizard();
                    }
                }
			}
		} // End of OnBLEItemAction

		private void Item_Clicked (BLEItemTreeNodeProperty property)
		{
			ResourceManager rm = new ResourceManager ();
			IBLEItem item = property.Node.Item;
			LoggedUser lUser = LoggedUser.GetInstance ();

            ArrayList objects = new ArrayList ();

			// Each action the user may run on the item becomes an entry with localized text and
			// the icon stored under the same key.
			foreach (BLEAction action in item.Actions)
			{
				if (lUser.IsAllowedTo (action, item))
				{
					String key = rm.GetString (action.Key);

					ImageDictionary iDictionary = ImageDictionary.GetInstance ();
					objects.Add (new MenuItemBLEItem (key, OnBLEItemAction, item, action, iDictionary [action.Key]));
				}
			}

			// The cell's extra items follow a separator; with no allowed actions and no extras,
			// the menu is empty.
			if (property.MenuItems != null)
			{
				objects.Add (new MenuItem ("-"));
				objects.AddRange (property.MenuItems);
			}

			ContextMenu cMenu = new ContextMenu ((MenuItem[])objects.ToArray (typeof(MenuItem)));
			cMenu.Show (property.Control, new System.Drawing.Point (0, property.Control.Height));
		} //End of Item_Clicked

		#endregion

		#region Standard Methods

		public void Add (BLEItemTreeNodeProperty propertyToAdd)
		{
			// Only the first cell added, the one in the first column, becomes clickable, and only
			// when the item has actions or the cell has extra menu items.
			if (this.Count == 0)
			{
				if (nodeParent.Item.Actions.Count > 0 || propertyToAdd.MenuItems != null)
				{
					propertyToAdd.NodePropertyClicked += Item_Clicked;
				}
			}
			propertyToAdd.Node = this.nodeParent;
			this.List.Add (propertyToAdd);
		} // Add(BLEItemTreeNodeProperty)

		public void Remove (string propertyName)
		{
			for (int i = 0; i < nodeParent.NodesParent.Columns.Count; i++)
			{
				// Removes the cell at the position of the column with that name.
				if (nodeParent.NodesParent.Columns [i].Name == propertyName)
				{
					RemoveAt (i);
				}
			}
		} // Remove (String)

		#endregion
	} // Class BLEItemTreeNodeProperties
} // Namespace
