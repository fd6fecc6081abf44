/*
 * Pop-up listing the users of a profile as a tree. Each user gets one top node with its name and
 * child nodes for description, security level, language and email. The heading format is read from
 * the label once at construction and filled with the profile name when Profile is assigned.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using MibeVio.Types;
using MibeVio.UMAPI;

namespace fenvatec.UserAssistanceWindows {
	public class frmUserAssistanceWindowUMAPIUsers : UserAssistanceWindow {
		private Label labelProfile;
		private TreeView treeViewUsers;
		private System.ComponentModel.IContainer components;
		private string m_format;

		public frmUserAssistanceWindowUMAPIUsers() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_format = labelProfile.Text;

			labelProfile.Dock = DockStyle.Top;
			treeViewUsers.Dock = DockStyle.Fill;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmUserAssistanceWindowUMAPIUsers));
			this.labelProfile = new System.Windows.Forms.Label();
			this.treeViewUsers = new System.Windows.Forms.TreeView();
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
			// labelProfile
			// 
			this.labelProfile.AccessibleDescription = resources.GetString("labelProfile.AccessibleDescription");
			this.labelProfile.AccessibleName = resources.GetString("labelProfile.AccessibleName");
			this.labelProfile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelProfile.Anchor")));
			this.labelProfile.AutoSize = ((bool)(resources.GetObject("labelProfile.AutoSize")));
			this.labelProfile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelProfile.Dock")));
			this.labelProfile.Enabled = ((bool)(resources.GetObject("labelProfile.Enabled")));
			this.labelProfile.Font = ((System.Drawing.Font)(resources.GetObject("labelProfile.Font")));
			this.labelProfile.Image = ((System.Drawing.Image)(resources.GetObject("labelProfile.Image")));
			this.labelProfile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProfile.ImageAlign")));
			this.labelProfile.ImageIndex = ((int)(resources.GetObject("labelProfile.ImageIndex")));
			this.labelProfile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelProfile.ImeMode")));
			this.labelProfile.Location = ((System.Drawing.Point)(resources.GetObject("labelProfile.Location")));
			this.labelProfile.Name = "labelProfile";
			this.labelProfile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelProfile.RightToLeft")));
			this.labelProfile.Size = ((System.Drawing.Size)(resources.GetObject("labelProfile.Size")));
			this.labelProfile.TabIndex = ((int)(resources.GetObject("labelProfile.TabIndex")));
			this.labelProfile.Text = resources.GetString("labelProfile.Text");
			this.labelProfile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProfile.TextAlign")));
			this.labelProfile.Visible = ((bool)(resources.GetObject("labelProfile.Visible")));
			// 
			// treeViewUsers
			// 
			this.treeViewUsers.AccessibleDescription = resources.GetString("treeViewUsers.AccessibleDescription");
			this.treeViewUsers.AccessibleName = resources.GetString("treeViewUsers.AccessibleName");
			this.treeViewUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeViewUsers.Anchor")));
			this.treeViewUsers.BackColor = System.Drawing.SystemColors.Window;
			this.treeViewUsers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeViewUsers.BackgroundImage")));
			this.treeViewUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeViewUsers.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeViewUsers.Dock")));
			this.treeViewUsers.Enabled = ((bool)(resources.GetObject("treeViewUsers.Enabled")));
			this.treeViewUsers.Font = ((System.Drawing.Font)(resources.GetObject("treeViewUsers.Font")));
			this.treeViewUsers.ImageIndex = ((int)(resources.GetObject("treeViewUsers.ImageIndex")));
			this.treeViewUsers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeViewUsers.ImeMode")));
			this.treeViewUsers.Indent = ((int)(resources.GetObject("treeViewUsers.Indent")));
			this.treeViewUsers.ItemHeight = ((int)(resources.GetObject("treeViewUsers.ItemHeight")));
			this.treeViewUsers.Location = ((System.Drawing.Point)(resources.GetObject("treeViewUsers.Location")));
			this.treeViewUsers.Name = "treeViewUsers";
			this.treeViewUsers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeViewUsers.RightToLeft")));
			this.treeViewUsers.SelectedImageIndex = ((int)(resources.GetObject("treeViewUsers.SelectedImageIndex")));
			this.treeViewUsers.ShowLines = false;
			this.treeViewUsers.Size = ((System.Drawing.Size)(resources.GetObject("treeViewUsers.Size")));
			this.treeViewUsers.TabIndex = ((int)(resources.GetObject("treeViewUsers.TabIndex")));
			this.treeViewUsers.Text = resources.GetString("treeViewUsers.Text");
			this.treeViewUsers.Visible = ((bool)(resources.GetObject("treeViewUsers.Visible")));
			// 
			// frmUserAssistanceWindowUMAPIUsers
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.treeViewUsers);
			this.Controls.Add(this.labelProfile);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "frmUserAssistanceWindowUMAPIUsers";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.panelTitle, 0);
			this.Controls.SetChildIndex(this.labelProfile, 0);
			this.Controls.SetChildIndex(this.treeViewUsers, 0);
			this.panelTitle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void linkUABOK_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			Close();
		}

		private void linkUABClose_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			Close();
		}

		/// <summary>
		/// Skips empty details, so a user without, say, an email gets no blank child node.
		/// </summary>
		private void AddNodeDetail(TreeNode node, string detail) {
			if ( detail.Length > 0 ) {
				node.Nodes.Add(new TreeNode(detail));
			}
		}

		public BLEItemUMAPIProfile Profile {
			set {
				ResourceManager resources = new ResourceManager(typeof(frmUserAssistanceWindowUMAPIUsers));

				BLEItemUMAPIProfile profile = value;
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.AppendFormat(m_format, profile.Name);
				labelProfile.Text = builder.ToString();
				// Nodes are appended without clearing, so each assignment adds to the users
				// already shown.
				foreach ( BLEItemUMAPIUser user in profile ) {
					TreeNode node = new TreeNode((string) user.Name);
					treeViewUsers.Nodes.Add(node);
					AddNodeDetail(node, (string) user.Description);
					// Security level and language become display text through resource keys; for
					// example, level 3 gives "SecurityLevel.3".
					string key = "SecurityLevel." + user.SecurityLevel;
					string format = resources.GetString(key);
					AddNodeDetail(node, format);
					// Language is written as two uppercase hex digits, so a value of 12 gives the
					// key "Lang.0C".
					key = string.Format("Lang.{0:X2}", user.Lang);
					string lang = resources.GetString(key);
					AddNodeDetail(node, lang);
					AddNodeDetail(node, user.Email);
				}
				resources = null;
			}
		}
	}
}
