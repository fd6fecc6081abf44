/*
 * Pop-up offering a checkbox list of users to pick from. Assigning BLE reloads the list from the
 * given object's users and indexes each row by user name. SelectedUsers reads back the ticked
 * users, or ticks given ones through that index.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using UMAPILib;
using MibeVio.UMAPI;

namespace fenvatec.UserAssistanceWindows {
	public class frmUserAssistanceWindowUMAPIAvailableUsers : UserAssistanceWindow {
		private System.ComponentModel.IContainer components;
		private Label labelUsers;
		private ListView listViewUsers;
		private ColumnHeader listColumnHeaderName;
		/// <summary>
		/// Maps a user name to its ListViewItem, kept in step with listViewUsers by the BLE setter.
		/// </summary>
		private Hashtable m_users;

		public frmUserAssistanceWindowUMAPIAvailableUsers() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_users = new Hashtable();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmUserAssistanceWindowUMAPIAvailableUsers));
			this.labelUsers = new System.Windows.Forms.Label();
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.listColumnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.panelTitle.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTitle
			// 
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = ((System.Drawing.Size)(resources.GetObject("panelTitle.Size")));
			// 
			// pictureBoxValidate
			// 
			this.pictureBoxValidate.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxValidate.Location")));
			this.pictureBoxValidate.Name = "pictureBoxValidate";
			// 
			// panelTitleSep2
			// 
			this.panelTitleSep2.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep2.Location")));
			this.panelTitleSep2.Name = "panelTitleSep2";
			// 
			// pictureBoxCancel
			// 
			this.pictureBoxCancel.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxCancel.Location")));
			this.pictureBoxCancel.Name = "pictureBoxCancel";
			// 
			// panelTitleSep1
			// 
			this.panelTitleSep1.Location = ((System.Drawing.Point)(resources.GetObject("panelTitleSep1.Location")));
			this.panelTitleSep1.Name = "panelTitleSep1";
			// 
			// labelUsers
			// 
			this.labelUsers.AccessibleDescription = resources.GetString("labelUsers.AccessibleDescription");
			this.labelUsers.AccessibleName = resources.GetString("labelUsers.AccessibleName");
			this.labelUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUsers.Anchor")));
			this.labelUsers.AutoSize = ((bool)(resources.GetObject("labelUsers.AutoSize")));
			this.labelUsers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUsers.Dock")));
			this.labelUsers.Enabled = ((bool)(resources.GetObject("labelUsers.Enabled")));
			this.labelUsers.Font = ((System.Drawing.Font)(resources.GetObject("labelUsers.Font")));
			this.labelUsers.Image = ((System.Drawing.Image)(resources.GetObject("labelUsers.Image")));
			this.labelUsers.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsers.ImageAlign")));
			this.labelUsers.ImageIndex = ((int)(resources.GetObject("labelUsers.ImageIndex")));
			this.labelUsers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUsers.ImeMode")));
			this.labelUsers.Location = ((System.Drawing.Point)(resources.GetObject("labelUsers.Location")));
			this.labelUsers.Name = "labelUsers";
			this.labelUsers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUsers.RightToLeft")));
			this.labelUsers.Size = ((System.Drawing.Size)(resources.GetObject("labelUsers.Size")));
			this.labelUsers.TabIndex = ((int)(resources.GetObject("labelUsers.TabIndex")));
			this.labelUsers.Text = resources.GetString("labelUsers.Text");
			this.labelUsers.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUsers.TextAlign")));
			this.labelUsers.Visible = ((bool)(resources.GetObject("labelUsers.Visible")));
			// 
			// listViewUsers
			// 
			this.listViewUsers.AccessibleDescription = resources.GetString("listViewUsers.AccessibleDescription");
			this.listViewUsers.AccessibleName = resources.GetString("listViewUsers.AccessibleName");
			this.listViewUsers.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewUsers.Alignment")));
			this.listViewUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewUsers.Anchor")));
			this.listViewUsers.BackColor = System.Drawing.SystemColors.Window;
			this.listViewUsers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewUsers.BackgroundImage")));
			this.listViewUsers.CheckBoxes = true;
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.listColumnHeaderName});
			this.listViewUsers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewUsers.Dock")));
			this.listViewUsers.Enabled = ((bool)(resources.GetObject("listViewUsers.Enabled")));
			this.listViewUsers.Font = ((System.Drawing.Font)(resources.GetObject("listViewUsers.Font")));
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewUsers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewUsers.ImeMode")));
			this.listViewUsers.LabelWrap = ((bool)(resources.GetObject("listViewUsers.LabelWrap")));
			this.listViewUsers.Location = ((System.Drawing.Point)(resources.GetObject("listViewUsers.Location")));
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewUsers.RightToLeft")));
			this.listViewUsers.Size = ((System.Drawing.Size)(resources.GetObject("listViewUsers.Size")));
			this.listViewUsers.TabIndex = ((int)(resources.GetObject("listViewUsers.TabIndex")));
			this.listViewUsers.Text = resources.GetString("listViewUsers.Text");
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			this.listViewUsers.Visible = ((bool)(resources.GetObject("listViewUsers.Visible")));
			// 
			// listColumnHeaderName
			// 
			this.listColumnHeaderName.Text = resources.GetString("listColumnHeaderName.Text");
			this.listColumnHeaderName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("listColumnHeaderName.TextAlign")));
			this.listColumnHeaderName.Width = ((int)(resources.GetObject("listColumnHeaderName.Width")));
			// 
			// frmUserAssistanceWindowUMAPIAvailableUsers
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listViewUsers);
			this.Controls.Add(this.labelUsers);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "frmUserAssistanceWindowUMAPIAvailableUsers";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.panelTitle, 0);
			this.Controls.SetChildIndex(this.labelUsers, 0);
			this.Controls.SetChildIndex(this.listViewUsers, 0);
			this.panelTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public BLEUMAPI BLE {
			set {
				m_users.Clear();
				this.listViewUsers.Items.Clear();
				if ( value.Users != null ) {
					foreach ( BLEItemUMAPIUser user in value.Users ) {
						ListViewItem item = new ListViewItem((string) user.Name, 0);
						item.Font = new Font(@"Verdana",8.25F,FontStyle.Regular, GraphicsUnit.Point, (System.Byte)(0));
						item.Tag = user;
						this.listViewUsers.Items.Add(item);
						// With duplicate names the later row replaces the earlier one here, so
						// only the later row can be ticked through SelectedUsers.
						m_users[user.Name] = item;
					}
				}
			}
		}

		public ICollection SelectedUsers {
			get {
				ArrayList usersAL = new ArrayList();
				foreach ( ListViewItem item in listViewUsers.Items ) {
					if ( item.Checked ) {
						usersAL.Add(item.Tag);
					}
				}
				// Returns a typed array in list order; with nothing ticked it is empty.
				BLEItemUMAPIUser[] users = new BLEItemUMAPIUser[usersAL.Count];
				usersAL.CopyTo(users);
				return users;
			}
			set {
				// Only ticks, so rows already ticked stay ticked, and every given user's name must
				// be one loaded through BLE.
				if ( value != null ) {
					foreach ( BLEItemUMAPIUser user in value ) {
						((ListViewItem) m_users[user.Name]).Checked = true;
					}
				}
			}
		}
	}
}
