/*
 * Lets the user search for accounts or groups by name and put the chosen names into a text box.
 * The constructor fills the location combo with either the single LDAP base DN node (domain-group
 * authentication) or the domains from a shared static XlDomains object, and selects the first one.
 * A verify link runs a wildcard search against the selected location and fills the list view.
 * Activating list items writes their names, joined by semicolons, into the text box. On validation
 * the text is split into Users and copied to targetTextBox when that is set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;

using MibeVio.Fentelin;
using XRTLIBLib;
using UMAPILib;

namespace fenvatec.UserAssistanceWindows
{
	public class frmUserAssistanceWindowNTUsers : UserAssistanceWindow
	{
		private System.Windows.Forms.LinkLabel linkLabelVerifyNameUser;

		private System.Windows.Forms.TextBox textBoxNTUser;
		private System.Windows.Forms.Label labelSelectUser;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.Label labelSeachUser;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageListLocation;
		private System.Windows.Forms.ImageList imageListUser;
		/// <summary>
		/// Shared by every instance: it is created by the first constructor call and reused by
		/// later dialogs.
		/// </summary>
		static XlDomains domains;
		private System.Windows.Forms.ListView listViewUsers;
		/// <summary>
		/// Stays null until OnValidation runs; in domain-group mode its entries stay null because
		/// only the other mode fills them.
		/// </summary>
		string[] users;
		private System.Windows.Forms.ColumnHeader listColumnHeaderName;
		private fenvatec.Controls.ComboBoxTreeView comboBoxTreeViewLocation;
		/// <summary>
		/// Set and cleared by the GotFocus/LostFocus handlers attached in the constructor.
		/// </summary>
		private bool m_comboHasFocus;
        /// <summary>
        /// Pixel gap kept on both sides by Resize; for example, ClientSize.Width 300 gives controls
        /// 292 wide at Left 4.
        /// </summary>
        private int m_UAWMargin = 4;
        private UmapiEnums.UmapiUserAuthenticationType AuthenticationType;
        private bool SearchGroup;
        private System.Windows.Forms.Label labelSeachGroup;
        private System.Windows.Forms.Label labelSelectGroup;
        private System.Windows.Forms.LinkLabel linkLabelVerifyNameGroup;
        /// <summary>
        /// When set, receives the raw text box contents on validation, but only if that text is
        /// non-empty.
        /// </summary>
        public Control targetTextBox;
        private bool multiSelect = true;
        
		/// <summary>
		/// The focus handlers and the ImageList are attached here, after InitializeComponent,
		/// because the designer code leaves the combo's ImageList null.
		/// </summary>
		public frmUserAssistanceWindowNTUsers(UmapiEnums.UmapiUserAuthenticationType authenticationType, bool searchGroup)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Mettre les bonnes images
            comboBoxTreeViewLocation.ImageList = imageListLocation;

            // Abonnement aux évènements de focus de la combo
            comboBoxTreeViewLocation.GotFocus +=new EventHandler(comboBoxTreeViewLocation_GotFocus);
            comboBoxTreeViewLocation.LostFocus +=new EventHandler(comboBoxTreeViewLocation_LostFocus);

            // Shows either the group or the user labels and link; both links share one click
            // handler, which reads SearchGroup to decide what to look for.
            this.labelSeachGroup.Visible = searchGroup;
            this.labelSeachUser.Visible = !searchGroup;
            this.labelSelectGroup.Visible = searchGroup;
            this.labelSelectUser.Visible = !searchGroup;
            this.linkLabelVerifyNameGroup.Visible = searchGroup;
            this.linkLabelVerifyNameUser.Visible = !searchGroup;
            AuthenticationType = authenticationType;
            SearchGroup = searchGroup;
            // In domain-group mode the location list holds exactly one node, the custom LDAP base
            // DN, drawn with image 1.
            if (UmapiEnums.UmapiUserAuthenticationType.UMAPI_Secu_Domain_Group == this.AuthenticationType)
            {
                TreeNode node = new TreeNode(CNTSecurity.CustomLDAPServerBaseDN, 1, 1);
                this.comboBoxTreeViewLocation.Nodes.Add(node);
                this.comboBoxTreeViewLocation.SelectedNode = node;
            }
            else
            {
                if (frmUserAssistanceWindowNTUsers.domains == null)
                {
                    frmUserAssistanceWindowNTUsers.domains = new XRTLIBLib.XlDomainsClass();
                }
                // Marks the first domain so that it becomes the default selection; if no domain is
                // enumerated, nothing is selected and the combo text stays empty.
                bool b = true;
                foreach (XlDomain domain in frmUserAssistanceWindowNTUsers.domains)
                {
                    // Image 0 when IsLocalComputer equals -1, otherwise image 1.
                    int i = domain.IsLocalComputer == -1 ? 0 : 1;

                    TreeNode node = new TreeNode(domain.Name, i, i);
                    this.comboBoxTreeViewLocation.Nodes.Add(node);
                    if (b)
                    {
                        this.comboBoxTreeViewLocation.SelectedNode = node;
                        b = false;
                    }
                }
            }
            // Applies the default (true); the MultiSelect setter can change it later.
            this.listViewUsers.MultiSelect = this.multiSelect;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAssistanceWindowNTUsers));
            this.linkLabelVerifyNameUser = new System.Windows.Forms.LinkLabel();
            this.textBoxNTUser = new System.Windows.Forms.TextBox();
            this.labelSelectUser = new System.Windows.Forms.Label();
            this.labelLocation = new System.Windows.Forms.Label();
            this.labelSeachUser = new System.Windows.Forms.Label();
            this.imageListLocation = new System.Windows.Forms.ImageList(this.components);
            this.imageListUser = new System.Windows.Forms.ImageList(this.components);
            this.listViewUsers = new System.Windows.Forms.ListView();
            this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.comboBoxTreeViewLocation = new fenvatec.Controls.ComboBoxTreeView();
            this.labelSeachGroup = new System.Windows.Forms.Label();
            this.labelSelectGroup = new System.Windows.Forms.Label();
            this.linkLabelVerifyNameGroup = new System.Windows.Forms.LinkLabel();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            resources.ApplyResources(this.panelTitle, "panelTitle");
            // 
            // pictureBoxValidate
            // 
            resources.ApplyResources(this.pictureBoxValidate, "pictureBoxValidate");
            // 
            // panelTitleSep2
            // 
            resources.ApplyResources(this.panelTitleSep2, "panelTitleSep2");
            // 
            // pictureBoxCancel
            // 
            resources.ApplyResources(this.pictureBoxCancel, "pictureBoxCancel");
            // 
            // panelTitleSep1
            // 
            resources.ApplyResources(this.panelTitleSep1, "panelTitleSep1");
            // 
            // linkLabelVerifyNameUser
            // 
            this.linkLabelVerifyNameUser.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelVerifyNameUser.DisabledLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelVerifyNameUser, "linkLabelVerifyNameUser");
            this.linkLabelVerifyNameUser.LinkColor = System.Drawing.Color.Black;
            this.linkLabelVerifyNameUser.Name = "linkLabelVerifyNameUser";
            this.linkLabelVerifyNameUser.TabStop = true;
            this.linkLabelVerifyNameUser.UseCompatibleTextRendering = true;
            this.linkLabelVerifyNameUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVerifyName_LinkClicked);
            // 
            // textBoxNTUser
            // 
            resources.ApplyResources(this.textBoxNTUser, "textBoxNTUser");
            this.textBoxNTUser.Name = "textBoxNTUser";
            // 
            // labelSelectUser
            // 
            resources.ApplyResources(this.labelSelectUser, "labelSelectUser");
            this.labelSelectUser.Name = "labelSelectUser";
            // 
            // labelLocation
            // 
            resources.ApplyResources(this.labelLocation, "labelLocation");
            this.labelLocation.Name = "labelLocation";
            // 
            // labelSeachUser
            // 
            resources.ApplyResources(this.labelSeachUser, "labelSeachUser");
            this.labelSeachUser.Name = "labelSeachUser";
            // 
            // imageListLocation
            // 
            this.imageListLocation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLocation.ImageStream")));
            this.imageListLocation.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLocation.Images.SetKeyName(0, "");
            this.imageListLocation.Images.SetKeyName(1, "");
            // 
            // imageListUser
            // 
            this.imageListUser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUser.ImageStream")));
            this.imageListUser.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListUser.Images.SetKeyName(0, "");
            // 
            // listViewUsers
            // 
            this.listViewUsers.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.listColumnHeaderName});
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            resources.ApplyResources(this.listViewUsers, "listViewUsers");
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.SmallImageList = this.imageListUser;
            this.listViewUsers.UseCompatibleStateImageBehavior = false;
            this.listViewUsers.View = System.Windows.Forms.View.Details;
            this.listViewUsers.ItemActivate += new System.EventHandler(this.listViewUsers_ItemActivate);
            // 
            // listColumnHeaderName
            // 
            resources.ApplyResources(this.listColumnHeaderName, "listColumnHeaderName");
            // 
            // comboBoxTreeViewLocation
            // 
            this.comboBoxTreeViewLocation.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxTreeViewLocation.ImageList = null;
            resources.ApplyResources(this.comboBoxTreeViewLocation, "comboBoxTreeViewLocation");
            this.comboBoxTreeViewLocation.Name = "comboBoxTreeViewLocation";
            this.comboBoxTreeViewLocation.SelectedNode = null;
            // 
            // labelSeachGroup
            // 
            resources.ApplyResources(this.labelSeachGroup, "labelSeachGroup");
            this.labelSeachGroup.Name = "labelSeachGroup";
            // 
            // labelSelectGroup
            // 
            resources.ApplyResources(this.labelSelectGroup, "labelSelectGroup");
            this.labelSelectGroup.Name = "labelSelectGroup";
            // 
            // linkLabelVerifyNameGroup
            // 
            this.linkLabelVerifyNameGroup.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelVerifyNameGroup.DisabledLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelVerifyNameGroup, "linkLabelVerifyNameGroup");
            this.linkLabelVerifyNameGroup.LinkColor = System.Drawing.Color.Black;
            this.linkLabelVerifyNameGroup.Name = "linkLabelVerifyNameGroup";
            this.linkLabelVerifyNameGroup.TabStop = true;
            this.linkLabelVerifyNameGroup.UseCompatibleTextRendering = true;
            this.linkLabelVerifyNameGroup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVerifyName_LinkClicked);
            // 
            // frmUserAssistanceWindowNTUsers
            // 
            this.Controls.Add(this.linkLabelVerifyNameGroup);
            this.Controls.Add(this.labelSelectGroup);
            this.Controls.Add(this.labelSeachGroup);
            this.Controls.Add(this.comboBoxTreeViewLocation);
            this.Controls.Add(this.listViewUsers);
            this.Controls.Add(this.linkLabelVerifyNameUser);
            this.Controls.Add(this.textBoxNTUser);
            this.Controls.Add(this.labelSelectUser);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.labelSeachUser);
            resources.ApplyResources(this, "$this");
            this.Name = "frmUserAssistanceWindowNTUsers";
            this.Resize += new System.EventHandler(this.frmUserAssistanceWindowNTUsers_Resize);
            this.Controls.SetChildIndex(this.panelTitle, 0);
            this.Controls.SetChildIndex(this.labelSeachUser, 0);
            this.Controls.SetChildIndex(this.labelLocation, 0);
            this.Controls.SetChildIndex(this.labelSelectUser, 0);
            this.Controls.SetChildIndex(this.textBoxNTUser, 0);
            this.Controls.SetChildIndex(this.linkLabelVerifyNameUser, 0);
            this.Controls.SetChildIndex(this.listViewUsers, 0);
            this.Controls.SetChildIndex(this.comboBoxTreeViewLocation, 0);
            this.Controls.SetChildIndex(this.labelSeachGroup, 0);
            this.Controls.SetChildIndex(this.labelSelectGroup, 0);
            this.Controls.SetChildIndex(this.linkLabelVerifyNameGroup, 0);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        private void comboBoxTreeViewLocation_GotFocus(object sender, EventArgs e)
        {
            m_comboHasFocus = true;
        }

        private void comboBoxTreeViewLocation_LostFocus(object sender, EventArgs e)
        {
            m_comboHasFocus = false;
        }

        // appelé lors de redimensionnement de la boite d'aide
        private void frmUserAssistanceWindowNTUsers_Resize(object sender, System.EventArgs e)
        {
            int width = ClientSize.Width - 2 * m_UAWMargin;
            labelSeachUser.Width = width;
            labelSeachUser.Left = m_UAWMargin;
            labelSeachGroup.Width = width;
            labelSeachGroup.Left = m_UAWMargin;
            labelLocation.Width = width;
            labelLocation.Left = m_UAWMargin;
            labelSelectUser.Width = width;
            labelSelectUser.Left = m_UAWMargin;
            labelSelectGroup.Width = width;
            labelSelectGroup.Left = m_UAWMargin;
            comboBoxTreeViewLocation.Width = width;
            comboBoxTreeViewLocation.Left = m_UAWMargin;
            textBoxNTUser.Left = m_UAWMargin;
            textBoxNTUser.Width = width;
            this.linkLabelVerifyNameUser.Left = m_UAWMargin;
            this.linkLabelVerifyNameUser.Width = width;
            this.linkLabelVerifyNameGroup.Left = m_UAWMargin;
            this.linkLabelVerifyNameGroup.Width = width;
            this.listViewUsers.Left = m_UAWMargin;
            this.listViewUsers.Width = width;
            
            // Compares against the form's outer Height: with Height 400 and a list Top of 150 the
            // list gets 246. If not even the margin fits, the list is hidden rather than given a
            // non-positive height.
            if (Height > m_UAWMargin + this.listViewUsers.Top)
            {
                this.listViewUsers.Height = Height - m_UAWMargin - this.listViewUsers.Top;
                this.listViewUsers.Visible = true;
            }
            else
            {
                this.listViewUsers.Visible = false;
            }
        }

		private void linkLabelVerifyName_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			
			// Re-shows a list that Resize hid, because a search is about to fill it.
			if (!listViewUsers.Visible)
			{
				listViewUsers.Visible=true;
			}
			
			if (listViewUsers.Items.Count>0)
			{
				listViewUsers.Items.Clear();
			}
			this.Cursor = Cursors.WaitCursor;
            string filter = textBoxNTUser.Text;

            // Always ends the pattern with '*', so a typed name acts as a prefix ("jo" becomes
            // "jo*") and an empty box becomes "*".
            if (!filter.EndsWith("*"))
            {
                filter += "*";
            }
            if (UmapiEnums.UmapiUserAuthenticationType.UMAPI_Secu_Domain_Group == this.AuthenticationType)
            {
                List<string> userGroupList;
                if (this.SearchGroup)
                {
                    userGroupList = CNTSecurity.FindLDAPObjects(filter, CNTSecurity.CustomLDAPServerGroupObjectClass);
                }
                else
                {
                    userGroupList = CNTSecurity.FindLDAPObjects(filter, CNTSecurity.CustomLDAPServerUserObjectClass);
                }
                // A null result leaves the list empty.
                if (userGroupList != null)
                {
                    foreach (string userGroup in userGroupList)
                    {
                        ListViewItem item = new ListViewItem(userGroup, 0);
                        item.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        item.Tag = userGroup;
                        listViewUsers.Items.Add(item);
                    }
                }
            }
            else
            {
                // Each '*' becomes ".*" for the account filter, so "jo*" becomes "jo.*".
                filter = filter.Replace("*", ".*");
                XRTLIBLib.XlUserAccounts accounts = new XRTLIBLib.XlUserAccountsClass();

                accounts.Filter = filter;
                // Enumerates the accounts of whatever location the combo currently shows.
                accounts.EnumUsersAccount(comboBoxTreeViewLocation.Text);

                foreach (XRTLIBLib.XlUserAccount account in accounts)
                {
                    string name = account.Name;
                    // Shows "name (Full Name)" when a full name exists, but Tag keeps the bare
                    // account name, so only that name is copied on selection.
                    if (account.FullName.Length > 0)
                    {
                        name += " (" + account.FullName + ")";
                    }
                    ListViewItem item = new ListViewItem(name, 0);
                    item.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                    item.Tag = account.Name;
                    listViewUsers.Items.Add(item);
                }
            }
			this.Cursor = Cursors.Arrow;

		}

        protected override void OnValidation()
        {
            // Splits on ';', so "a;b" gives two entries and empty text gives one empty entry;
            // Users always has as many slots as there are entries.
            string[] list = this.textBoxNTUser.Text.Split(';');
            this.users = new string[list.GetLength(0)];
            if (UmapiEnums.UmapiUserAuthenticationType.UMAPI_Secu_Domain_Group != this.AuthenticationType)
            {
                for (int i = 0; i < list.GetLength(0); i++)
                {
                    string user = list[i];
                    // Names without a backslash are qualified with the selected location: under
                    // DOM, "bob" becomes "DOM\bob", while "X\bob" is kept as it is.
                    if (user.IndexOf("\\") == -1)
                    {
                        user = comboBoxTreeViewLocation.Text + "\\" + user;
                    }
                    this.users[i] = user;
                }
            }
            // The target gets the unqualified text box contents, not the qualified Users array.
            if (targetTextBox != null && this.textBoxNTUser.Text.Length > 0)
            {
                this.targetTextBox.Text = this.textBoxNTUser.Text;
            }
        }
		private void listViewUsers_ItemActivate(object sender, System.EventArgs e)
		{

            // Rebuilds the text from every selected item, joined by ';'; in account mode each item
            // is prefixed with the location, giving for example "DOM\jo;DOM\ann".
            string domainName = comboBoxTreeViewLocation.Text;
            textBoxNTUser.Text = "";
            foreach (ListViewItem s in listViewUsers.SelectedItems)
            {
                textBoxNTUser.Text += textBoxNTUser.Text.Length > 0 ? ";" : "";
                if (UmapiEnums.UmapiUserAuthenticationType.UMAPI_Secu_Domain_Group == this.AuthenticationType)
                {
                    textBoxNTUser.Text += s.Tag;
                }
                else
                {
                    textBoxNTUser.Text += domainName + "\\" + s.Tag;
                }
            }
		}
		public string[] Users
		{
			get
			{
				return this.users;
			}
		}
        /// <summary>
        /// Updates both the field and the list view, so the value stays consistent whenever it is
        /// set.
        /// </summary>
        public bool MultiSelect
        {
            set
            {
                this.multiSelect = value;
                this.listViewUsers.MultiSelect = value;
            }
        }
        /// <summary>
        /// Selects the node whose text matches the value exactly; if several match, the last one
        /// wins, and if none matches, the selection is unchanged.
        /// </summary>
        public string Domain
        {
            set
            {
                // positionner le curseur sur la valeur courante
                foreach (TreeNode domain in comboBoxTreeViewLocation.Nodes)
                {
                    if (domain.Text == value)
                    {
                        this.comboBoxTreeViewLocation.SelectedNode = domain;
                    }
                }
            }
        }
	}
}
