/*
 * Edits the permissions of a user profile as a set of tabs, one per top-level permission of the
 * profile, each holding a tree view of that permission and a column of action links. OnSelectItem
 * builds the tab control the first time it runs; later calls clear and refill the existing trees
 * and links. ResizeTabControl lays out the trees and links whenever the form or the tab control
 * changes size. Each tab holds two link groups: links prefixed "product" act on the tab's root
 * permission, and links prefixed "function" act on the node last selected in its tree. Clicking a
 * link, or firing an action from a tree, calls the action's method by reflection and writes an
 * audit entry.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using fenvatec;
using MibeVio.Types;
using MibeVio.UMAPI;
using System.Resources;
using fenvatec.Controls;
using fenvatec.xcsmcControls;
using System.Collections;
using GarteRia;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// The form's item is a BLEItemUMAPIProfile; apart from the confirmation label and the image
	/// list, its controls are created at run time in OnSelectItem.
	/// </summary>
	public class frmActionWindowUMAPIUpdatePermissions : fenvatec.ActionWindow.frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Keeps the designer text of labelConfirmation, so each selection puts the profile name
		/// into the original format and not into the previous result.
		/// </summary>
		private string confirmationFormat = null;
		/// <summary>
		/// Parallel to treeView: entry j holds the tab for the profile's permission j. It stays
		/// null until a first OnSelectItem succeeds, which is what the first-call test checks.
		/// </summary>
		private fenvatec.Controls.TabControlPage[] tabPages = null;
		private fenvatec.xcsmcControls.TreeView[] treeView;
		private fenvatec.Controls.TabControl tabControl;
		private System.Windows.Forms.ImageList imageListTreeView;
		/// <summary>
		/// Set once the tab control exists. ResizeTabControl does nothing before then, because the
		/// form's SizeChanged handler is wired in InitializeComponent and can fire while tabControl
		/// is still null.
		/// </summary>
		private bool isTabControlInitialized = false;
		private int tabControlMargin = 5;	// margem entre os componentes do tabcontrol 
		private int m_tabPageMargin = 5; // margem entre os componentes dentro de cada tabpage
		private int m_actionfrmMenuHeight = 20;	// altura do menu de opçoes no tabcontrol 
		/// <summary>
		/// Prefixes of link names and of the resource keys for their text and audit messages;
		/// ClearActionLinks removes one group at a time by this prefix.
		/// </summary>
		private const string cszFunction = "function";
		private const string cszProduct = "product";
		/// <summary>
		/// Maps each permission state value to an image index in imageListTreeView; every tree view
		/// receives this table through MapStateImage.
		/// </summary>
		public System.Collections.Hashtable mapPermissionStateImage;

		#region Construtor

		public frmActionWindowUMAPIUpdatePermissions()
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			//
			// Store label text format
			//
			this.confirmationFormat = this.labelConfirmation.Text;

			this.mapPermissionStateImage = new Hashtable();
			this.mapPermissionStateImage[(int)XRTLIBLib.PermissionStateConstants.psUndefined] = 2;
			this.mapPermissionStateImage[(int)XRTLIBLib.PermissionStateConstants.psDeny] = 0;
			this.mapPermissionStateImage[(int)XRTLIBLib.PermissionStateConstants.psGrant] = 1;
			this.mapPermissionStateImage[(int)XRTLIBLib.PermissionStateConstants.psFunction] = 3;
		}

		#endregion

		#region Métodos Públicos

		/// <summary>
		/// The first call builds one tab per permission of the profile; later calls keep those tabs
		/// and refill them.
		/// </summary>
		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

			//
			// Get profile description
			//
			StringBuilder message = new StringBuilder();
			message.AppendFormat(this.confirmationFormat, profile.Name);
			this.labelConfirmation.Text = message.ToString();

			// Only the first call reaches this branch, since the branch assigns tabPages.
			if (this.tabPages == null) 
			{
				if (profile.Permissions.Count != 0)
				{

				
					this.SuspendLayout();
					this.tabPages = new fenvatec.Controls.TabControlPage[profile.Permissions.Count];
					this.treeView = new fenvatec.xcsmcControls.TreeView[profile.Permissions.Count];
					this.tabControl = new fenvatec.Controls.TabControl();

					this.tabControl.BackColor = System.Drawing.Color.White;
					this.tabControl.Top = this.labelConfirmation.Top + this.labelConfirmation.Height + this.tabControlMargin;
					this.tabControl.Left = this.tabControlMargin;
					this.tabControl.Width = this.TabControlWidth;
					// The height is the gap between the bottom of the confirmation label and the
					// OK link, less two margins. Example: label top 10 and height 20, OK top 300,
					// margin 5 give 300 - 30 - 10 = 260.
					this.tabControl.Height = this.linkLabelOK.Top - (this.labelConfirmation.Top + this.labelConfirmation.Height) - this.tabControlMargin*2;
					this.tabControl.SizeChanged += new System.EventHandler(this.tabControl_SizeChanged);
					this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;

					this.SuspendLayout();
					this.clientSpace.Controls.Add(this.tabControl);
					this.ResumeLayout();

					for (int j = 0; j < profile.Permissions.Count; j++) // para cada produto
					{

						BLEItemUMAPIPermission permission = (BLEItemUMAPIPermission)profile.Permissions[j];

						// tabPage
						this.tabPages[j] = new fenvatec.Controls.TabControlPage();
						this.tabControl.TabPages.Add(this.tabPages[j]);
						this.tabPages[j].Caption = (string)permission.Name;
						this.tabPages[j].Dock = System.Windows.Forms.DockStyle.Fill;
						this.tabPages[j].Name = (string)permission.Name;
						this.tabPages[j].BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(this.tabPage_BeforeFirstSelection);
						this.tabPages[j].Selected += new fenvatec.Controls.SelectedHandler(this.tabPage_Selected);

						this.tabPages[j].SuspendLayout();


						// treeview
						this.treeView[j] = new fenvatec.xcsmcControls.TreeView();
						this.treeView[j].MapStateImage = this.mapPermissionStateImage;
						this.treeView[j].ImageList = this.imageListTreeView;
						this.treeView[j].SelectItem += new SelectItemHandler(this.TreeView_OnSelectItem);
						this.treeView[j].OnBLEItemAction += new fenvatec.xcsmcControls.OnBLEItemActionHandler(this.frmActionWindowUMAPIUpdatePermissions_OnBLEItemAction);
						this.treeView[j].BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
						this.treeView[j].Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
						this.treeView[j].ImageIndex = -1;
						this.treeView[j].Location = new System.Drawing.Point(this.m_tabPageMargin, this.m_tabPageMargin);
						this.treeView[j].Name = "treeView" + j.ToString();
						this.treeView[j].SelectedImageIndex = -1;
						// Placeholder size; ResizeTabControl later gives each tree half the page
						// width and the page height less margins.
						this.treeView[j].Size = new System.Drawing.Size(10, 10);
						this.treeView[j].TabIndex = j;
						this.treeView[j].AddRootItems(permission);
						this.tabPages[j].Controls.Add(this.treeView[j]);

						// link menus
						// Setup Action Menus
						this.AddActionLinks(permission, this.tabPages[j], frmActionWindowUMAPIUpdatePermissions.cszProduct);

						this.tabPages[j].ResumeLayout(false);

					}

					// Opens on the first tab, found by the name taken from its permission above.
					this.tabControl.SelectTabPage(this.tabPages[0].Name);


					this.ResumeLayout(false);


					this.isTabControlInitialized = true;
					// Lays out the new trees and links now, because they were created with
					// placeholder sizes and no size change has happened since.
					this.ResizeTabControl();
					return;
				}
				else
				{
					// A profile without permissions stops the first selection with an exception
					// whose texts come from the resources "fenvatec" and "msg_no_permissions". No
					// tab is built, so the next call tries the first-call branch again.
					ResourceManager resources = new ResourceManager();
					string reasonCode = resources.GetString("msg_no_permissions");
					throw new Exception(resources.GetString("fenvatec"), reasonCode);
				}
			}

			// On later selections both link groups are removed from every tab before the trees and
			// product links are rebuilt. Function links come back only when a tree node is
			// selected.
			foreach (TabControlPage page in this.tabPages)
			{
				this.ClearActionLinks(page, cszProduct);
				this.ClearActionLinks(page, cszFunction);
			}


			// Tree j is paired with permission j of the new profile, so that profile must have at
			// least as many permissions as there are trees. Permissions beyond that count get no
			// tab.
			for (int j = 0; j < this.treeView.GetLength(0); j++)
			{
				this.treeView[j].Clear();
				BLEItemUMAPIPermission permission = (BLEItemUMAPIPermission)(BLEItemUMAPIPermission)profile.Permissions[j];
				this.treeView[j].AddRootItems(permission);
				this.AddActionLinks(permission, this.tabPages[j], frmActionWindowUMAPIUpdatePermissions.cszProduct);
			}
		}

		private void tabPage_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
		}

		private void tabPage_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdatePermissions));
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
			// 
			// linkLabelCancel
			// 
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			// 
			// linkLabelApply
			// 
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			// 
			// linkLabelOK
			// 
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			// 
			// clientSpace
			// 
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// labelConfirmation
			// 
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.Name = "labelConfirmation";
			// 
			// imageListTreeView
			// 
			this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
			this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTreeView.Images.SetKeyName(0, "");
			this.imageListTreeView.Images.SetKeyName(1, "");
			this.imageListTreeView.Images.SetKeyName(2, "");
			this.imageListTreeView.Images.SetKeyName(3, "");
			// 
			// frmActionWindowUMAPIUpdatePermissions
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelConfirmation);
			this.Name = "frmActionWindowUMAPIUpdatePermissions";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmActionWindowUMAPIUpdatePermissions_Paint);
			this.SizeChanged += new System.EventHandler(this.frmActionWindowUMAPIUpdatePermissions_SizeChanged);
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.labelConfirmation, 0);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region TabControl
		private int TabControlWidth
		{
			get { return this.clientSpace.Width; }
		}

		/// <summary>
		/// Sets the tab control size, then splits each tab page into halves: the tree on the left
		/// and every link on the right. Example: a page 410 wide with margin 5 gives a tree and
		/// links (410 - 10) / 2 = 200 wide, with links starting at left 205.
		/// </summary>
		private void ResizeTabControl()
		{
			if(this.isTabControlInitialized)
			{
				// update tabcontrol size
				this.tabControl.Width = this.TabControlWidth; // width of parent control
				this.tabControl.Height = this.linkLabelOK.Top - (this.labelConfirmation.Top + this.labelConfirmation.Height) - this.tabControlMargin*2;

				// atualiza largura dos controles de cada tabpage
				if(this.tabPages != null)
				{
					for(int i=0;i<this.tabPages.GetLength(0);i++)
					{
						this.treeView[i].Width = (this.tabPages[i].Width - this.m_tabPageMargin*2)/2;
						foreach(Control control in this.tabPages[i].Controls)
							if(control.GetType().Equals(typeof(System.Windows.Forms.LinkLabel)))
							{
								control.Left = this.treeView[i].Width + this.m_tabPageMargin;
								control.Width = (this.tabPages[i].Width - this.m_tabPageMargin*2)/2;
							}
						this.treeView[i].Height = this.tabPages[i].Height - this.m_tabPageMargin*2;
					}
				}
			}
		}

		#endregion

		#region Events Handlers
		/// <summary>
		/// A size change of either the form or the tab control runs the same layout.
		/// </summary>
		private void tabControl_SizeChanged(object sender, System.EventArgs e)
		{
			this.ResizeTabControl();
		}

		private void frmActionWindowUMAPIUpdatePermissions_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			this.tabControl.Refresh();
		}

		/// <summary>
		/// Adds one link for each action of item that the logged user may perform, to the right of
		/// the tab's tree and below any links already on the page. Each link is named prefix.key so
		/// that LinkClicked and ClearActionLinks can tell its group and action.
		/// </summary>
		private void AddActionLinks(IBLEItem item, fenvatec.Controls.TabControlPage selectedTabPage, string permissionType)
		{
			int counter = 0;
			int control_left = 0;
			int control_top = this.m_tabPageMargin;
			// The tree fixes the left edge, and each link at or below the running top pushes the
			// next free row beneath it. Example: product links at tops 5 and 25 put the first new
			// link at 45.
			foreach (Control control in selectedTabPage.Controls)
			{
				if (control.GetType().Equals(typeof(fenvatec.xcsmcControls.TreeView)))
				{
					control_left = control.Width + this.m_tabPageMargin;
				}
				else if (control.GetType().Equals(typeof(System.Windows.Forms.LinkLabel)))
				{
					if (control.Top >= control_top)
					{
						control_top = control.Top + this.m_actionfrmMenuHeight;
					}
				}
			}
			// Half the page width less margins, the same width ResizeTabControl gives the links.
			int button_width = (selectedTabPage.Width - (this.m_tabPageMargin * 2)) / 2;

			LoggedUser user = LoggedUser.GetInstance();
			foreach (BLEAction action in item.Actions)
			{
				// Actions the user may not perform get no link; the tab index and top advance only
				// for added links.
				if (user.IsAllowedTo(action))
				{
					selectedTabPage.SuspendLayout();

					System.Windows.Forms.LinkLabel label = new System.Windows.Forms.LinkLabel();
					label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					label.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
					label.ActiveLinkColor = System.Drawing.Color.Blue;
					label.BackColor = System.Drawing.SystemColors.Window;
					label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
					label.ImageIndex = 0;
					label.LinkColor = System.Drawing.Color.Blue;
					label.Location = new System.Drawing.Point(control_left, control_top);
					control_top = control_top + this.m_actionfrmMenuHeight;
					label.Name = permissionType + "." + action.Key;
					label.Size = new System.Drawing.Size(button_width, this.m_actionfrmMenuHeight);
					// AutoSize lets the text decide the final size, in place of the size set
					// above.
					label.AutoSize = true;
					label.TabIndex = counter++;
					label.TabStop = true;
					
					// The text comes from the resource keyed like the link name, with the item's
					// name as argument 0. When no resource has that key, the link shows the bare
					// action key in brackets.
					string keyUmap = permissionType + "." + action.Key;
					ResourceManager resources = new ResourceManager();
					var langStr = resources.GetString(keyUmap);
					if (langStr != null ) {
						StringBuilder message = new StringBuilder();
						message.AppendFormat(langStr, item.Name);
						label.Text = message.ToString();					
					} else {
						label.Text = "[" + action.Key + "]";
					}


					// LinkClicked reads the target item back from Tag.
					label.Tag = item;

					label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
					selectedTabPage.Controls.Add(label);

					selectedTabPage.ResumeLayout();
				}

			}


		}

		/// <summary>
		/// Calls the public instance method named by action.MemberInfo with no arguments, then
		/// writes an info audit entry. An exception thrown inside that method arrives wrapped in
		/// TargetInvocationException and becomes an error audit entry and a message box instead;
		/// other exceptions are not caught here.
		/// </summary>
		private void InvokeAction(IBLEItem item, BLEAction action, string type)
		{
			BLEItemUMAPIPermission permission = item as BLEItemUMAPIPermission;
			string permissionName = "";
			if (permission != null)
			{
				permissionName = (string)permission.Name;
				// Builds a dotted path from the root: permission B whose parent A has no parent
				// gives "A.B". An item that is not a permission leaves the path empty.
				for (BLEItemUMAPIPermission parent = permission.Parent; parent != null; parent = parent.Parent)
				{
					permissionName = string.Format("{0}.{1}", parent.Name, permissionName);
				}
			}

			ResourceManager resources = new ResourceManager();
			// The audit text uses the same type.key resource as the link text, falling back to the
			// bracketed key, with the path as argument 0.
			string auditFormat = resources.GetString(string.Format("{0}.{1}", type, action.Key));
			string auditMessage = string.Format(auditFormat != null ? auditFormat : "[" + action.Key + "]", permissionName);
			try
			{
				this.Cursor = Cursors.WaitCursor;
				item.GetType().InvokeMember(action.MemberInfo.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod, null, item, new object[] { });
				this.Cursor = Cursors.Arrow;

				LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				this.Cursor = Cursors.Arrow;
				LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, e.Message));
				System.Windows.Forms.MessageBox.Show(this, e.Message, e.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			
		}

		/// <summary>
		/// Actions fired from inside a tree are audited under the function prefix.
		/// </summary>
		private void frmActionWindowUMAPIUpdatePermissions_OnBLEItemAction(fenvatec.xcsmcControls.TreeView treeview, MibeVio.Types.IBLEItem item, BLEAction action)
		{
			this.InvokeAction(item, action, frmActionWindowUMAPIUpdatePermissions.cszFunction);
		}

		/// <summary>
		/// Recovers the prefix and the action key from the link's name, then invokes every action
		/// of the Tag item whose key matches. A name the pattern does not match does nothing.
		/// </summary>
		private void LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel control = (LinkLabel)sender;

			// Moves focus to the control three parents above the link and scrolls the link's tab
			// page back to its origin before the action runs.
			control.Parent.Parent.Parent.Focus();
			((TabControlPage)control.Parent).AutoScrollPosition = Point.Empty;
					
			IBLEItem item = (IBLEItem)control.Tag;
			// Example: for "function.Edit" the greedy type group takes "function", the dot matches
			// ".", and the action group takes "Edit".
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("(?<type>\\w+).(?<action>.\\w+)");
			System.Text.RegularExpressions.Match match = regex.Match(control.Name);
			if (match.Success)
			{
				string type = match.Groups["type"].Value;
				string actionName = match.Groups["action"].Value;
				foreach (BLEAction action in item.Actions)
				{
					if (action.Key == actionName)
					{
						this.InvokeAction(item, action, type);
					}
				}				
			}
		}

		/// <summary>
		/// Removes every link on the page whose name starts with the prefix. After each removal the
		/// scan restarts from index 0, because RemoveAt shifts later controls down; the loop ends
		/// on a pass that removes nothing. Each removed link is disposed, along with the font
		/// AddActionLinks created for it.
		/// </summary>
		private void ClearActionLinks(fenvatec.Controls.TabControlPage tabPage, string permissionType)
		{
			bool finished = false;
			while (!finished)
			{
				finished = true;
				for (int j = 0; j < tabPage.Controls.Count; j++)
				{
					if (tabPage.Controls[j].GetType().Equals(typeof(LinkLabel)))
					{
						if (tabPage.Controls[j].Name.StartsWith(permissionType))
						{
							tabPage.SuspendLayout();
							Control removed = tabPage.Controls[j];
							tabPage.Controls.RemoveAt(j);
							tabPage.ResumeLayout();
							System.Drawing.Font removedFont = removed.Font;
							removed.Dispose();
							removedFont.Dispose();
							finished = false;
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Selecting a node replaces the current page's function links with links for that node's
		/// actions; product links stay.
		/// </summary>
		private void TreeView_OnSelectItem(IBLEItem permission)
		{
			this.ClearActionLinks(this.tabControl.CurrentPage, frmActionWindowUMAPIUpdatePermissions.cszFunction);
			this.AddActionLinks(permission, this.tabControl.CurrentPage, frmActionWindowUMAPIUpdatePermissions.cszFunction);
		}

		private void frmActionWindowUMAPIUpdatePermissions_SizeChanged(object sender, System.EventArgs e)
		{
			this.ResizeTabControl();		
		}

		/// <summary>
		/// Actions take effect as they are invoked, so OK only reloads the logged user's
		/// permissions. It does so only when the edited profile, matched by its name key, is one of
		/// that user's profiles.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;
			LoggedUser user = LoggedUser.GetInstance();
			if (user.Profiles.Contains(new BLEItemKey((string)profile.Name)))
			{
				user.ReloadPermissions();
			}
			return true;
		}
		
		#endregion
	}
}
