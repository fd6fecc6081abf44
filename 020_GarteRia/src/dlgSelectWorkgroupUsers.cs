/*
 * Lets the user pick one workgroup from a drop-down and then one or more of that group's users
 * from a list. Initialize must run after construction and before display: it loads the groups,
 * preselects the one whose name matches, and only then hooks the selection handler, so that
 * setting the index fills the user list. The combo box carries the list view in its Tag, and the
 * handler reads it back from there. OK and Cancel set DialogResult, and the caller then reads
 * SelectedWorkgroup and SelectedUsers, which Cancel empties first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using fenvatec.Controls;

using MibeVio.Database;
using MibeVio.Types;

namespace GarteRia
{
	[ComVisible(false)]
	public class dlgSelectWorkgroupUsers : System.Windows.Forms.Form
	{
		/// <summary>
		/// Obtained through Log.GetLogger, so loading this type also runs the log file setup if it
		/// has not yet succeeded.
		/// </summary>
		private static readonly log4net.ILog log =
			Log.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelList;
		private System.Windows.Forms.Label labelWorkgroup;
		private System.Windows.Forms.ColumnHeader columnHeaderUMAPIUser;
		private fenvatec.Controls.LinkButton linkButtonOK;
		private fenvatec.Controls.LinkButton linkButtonCancel;
		private System.Windows.Forms.ListView listViewUsers;
		private System.Windows.Forms.ComboBox comboBoxWorkgroup;
		private System.Windows.Forms.Label labelUsers;

		public dlgSelectWorkgroupUsers()
		{
			InitializeComponent();
		}

		public void Initialize(BLEItemDataLinksGroup[] comboBoxWorkgroupsItems, string workGroupSelected, bool usersMultiselectionAllowed)
		{
			listViewUsers.MultiSelect = usersMultiselectionAllowed;
			comboBoxWorkgroup.Tag = listViewUsers;
			for (int i=0; i < comboBoxWorkgroupsItems.Length; i++)
			{
				comboBoxWorkgroup.Items.Add(comboBoxWorkgroupsItems[i]);
			}
			//On recherche l'indice de la donnée par défaut :
			int selectedIndex = -1;
			// Names are compared upper-cased, so "Sales" and "SALES" pick the same entry; with no
			// match the index stays -1 and no users are shown.
			for (int i=0; i<comboBoxWorkgroup.Items.Count; i++)
			{
				if (((BLEItemDataLinksGroup)comboBoxWorkgroup.Items[i]).Name.ToString().ToUpper() == workGroupSelected.ToUpper())
				{
					selectedIndex = i;
					break;
				}
			}
			// The handler is attached only here, so the assignment below raises it and fills the
			// users of the preselected group.
			comboBoxWorkgroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxWorkgroup_SelectedIndexChanged);
			comboBoxWorkgroup.SelectedIndex = selectedIndex;
		}

		private void listViewUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// OK is clickable only while a user is selected.
			linkButtonOK.Enabled = (listViewUsers.SelectedItems.Count > 0);
		}
		private void comboBoxWorkgroup_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
		{
			e.Value = ((BLEItemDataLinksGroup)e.Value).Name.ToString();
		}
		private void listViewUsers_Resize(object sender, System.EventArgs e)
		{
			// Also runs on VisibleChanged, keeping the single header-less column one pixel
			// narrower than the list's client area.
			listViewUsers.Columns[0].Width = listViewUsers.ClientSize.Width - 1;
		}

		private void linkButtonOK_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
			log.DebugFormat("SelectWorkgroupUsers. Selected workgroup: '{0}'. Selected user(s): '{1}'", SelectedWorkgroup, SelectedUsers);
		}

		private void linkButtonCancel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Clearing both controls makes both result properties return empty strings; the -1
			// index also re-runs the combo handler, which empties the list.
			this.listViewUsers.SelectedItems.Clear();
			this.comboBoxWorkgroup.SelectedIndex = -1;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		public string SelectedWorkgroup
		{
			get
			{
				return this.comboBoxWorkgroup.Text;
			}
		}

		public string SelectedUsers
		{
			get
			{
				string users="";
				if (listViewUsers.SelectedItems.Count > 0)
				{
					// With multiselection, "ANNE" and "BOB" give "ANNE;BOB;", each name followed
					// by a semicolon; in single selection the loop stops after the first name,
					// giving "ANNE".
					for (int i = 0; i < listViewUsers.SelectedItems.Count; i++)
					{
						users += listViewUsers.SelectedItems[i].Text;
						if (!listViewUsers.MultiSelect)
							break;
						users += ";";
					}
				}
				return users;
			}
		}

		private void comboBoxWorkgroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView ListViewUsers = (ListView)((ComboBox)sender).Tag;
			ListViewUsers.BeginUpdate();
			// The list is emptied before the lookup, so a failed lookup never leaves the previous
			// group's users.
			ListViewUsers.SelectedItems.Clear();
			ListViewUsers.Items.Clear();
			ListViewUsers.EndUpdate();
			try
			{
				// At SelectedIndex -1 this indexer throws, and the empty catch leaves the list
				// empty.
				string[] aryUsers = ((BLEItemDataLinksGroup)((System.Windows.Forms.ComboBox)sender).Items[((System.Windows.Forms.ComboBox)sender).SelectedIndex]).UMAPIUsers;
				ListViewUsers.BeginUpdate();
				for (int i = 0; i < aryUsers.Length; i ++) 
				{
					ListViewUsers.Items.Add(new ListViewItem(aryUsers[i]));
				}
				ListViewUsers.EndUpdate();
			}
			catch 
			{
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgSelectWorkgroupUsers));
			this.panelTop = new System.Windows.Forms.Panel();
			this.labelWorkgroup = new System.Windows.Forms.Label();
			this.comboBoxWorkgroup = new System.Windows.Forms.ComboBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.linkButtonCancel = new fenvatec.Controls.LinkButton();
			this.linkButtonOK = new fenvatec.Controls.LinkButton();
			this.panelList = new System.Windows.Forms.Panel();
			this.labelUsers = new System.Windows.Forms.Label();
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.columnHeaderUMAPIUser = new System.Windows.Forms.ColumnHeader();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelList.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Controls.Add(this.labelWorkgroup);
			this.panelTop.Controls.Add(this.comboBoxWorkgroup);
			this.panelTop.Name = "panelTop";
			// 
			// labelWorkgroup
			// 
			resources.ApplyResources(this.labelWorkgroup, "labelWorkgroup");
			this.labelWorkgroup.Name = "labelWorkgroup";
			// 
			// comboBoxWorkgroup
			// 
			resources.ApplyResources(this.comboBoxWorkgroup, "comboBoxWorkgroup");
			this.comboBoxWorkgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWorkgroup.FormattingEnabled = true;
			this.comboBoxWorkgroup.Name = "comboBoxWorkgroup";
			this.comboBoxWorkgroup.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBoxWorkgroup_Format);
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.linkButtonCancel);
			this.panelBottom.Controls.Add(this.linkButtonOK);
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Name = "panelBottom";
			// 
			// linkButtonCancel
			// 
			this.linkButtonCancel.BackColor = System.Drawing.SystemColors.Window;
			this.linkButtonCancel.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonCancel.Image")));
			resources.ApplyResources(this.linkButtonCancel, "linkButtonCancel");
			this.linkButtonCancel.Name = "linkButtonCancel";
			this.linkButtonCancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonCancel_LinkClicked);
			// 
			// linkButtonOK
			// 
			this.linkButtonOK.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.linkButtonOK, "linkButtonOK");
			this.linkButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonOK.Image")));
			this.linkButtonOK.Name = "linkButtonOK";
			this.linkButtonOK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonOK_LinkClicked);
			// 
			// panelList
			// 
			this.panelList.Controls.Add(this.labelUsers);
			this.panelList.Controls.Add(this.listViewUsers);
			resources.ApplyResources(this.panelList, "panelList");
			this.panelList.Name = "panelList";
			// 
			// labelUsers
			// 
			resources.ApplyResources(this.labelUsers, "labelUsers");
			this.labelUsers.Name = "labelUsers";
			// 
			// listViewUsers
			// 
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderUMAPIUser});
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.GridLines = true;
			this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.ShowGroups = false;
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			this.listViewUsers.VisibleChanged += new System.EventHandler(this.listViewUsers_Resize);
			this.listViewUsers.Resize += new System.EventHandler(this.listViewUsers_Resize);
			this.listViewUsers.SelectedIndexChanged += new System.EventHandler(this.listViewUsers_SelectedIndexChanged);
			// 
			// columnHeaderUMAPIUser
			// 
			resources.ApplyResources(this.columnHeaderUMAPIUser, "columnHeaderUMAPIUser");
			// 
			// dlgSelectWorkgroupUsers
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.panelList);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelTop);
			this.Name = "dlgSelectWorkgroupUsers";
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion		
	}
}
