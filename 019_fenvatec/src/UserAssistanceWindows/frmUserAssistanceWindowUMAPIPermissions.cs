/*
 * Pop-up showing the permission tree of one user or one profile, on top of the base title bar. The
 * constructor builds a state-to-image map and hands it, with the image list, to the tree view.
 * Assigning either User or Profile fills the matching heading label from its resource text and
 * loads the root permission items into the tree. Validating simply closes the window.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using MibeVio.Types;
using MibeVio.UMAPI;
using fenvatec.xcsmcControls;

namespace fenvatec.UserAssistanceWindows {
	public class frmUserAssistanceWindowUMAPIPermissions : UserAssistanceWindow {
		private Label labelProfile;
		private ImageList imageListTreeView;
		private System.ComponentModel.IContainer components;
		public Hashtable m_MapPermissionStateImage;
		private Label labelUser;
		private fenvatec.xcsmcControls.TreeView treeViewPermissions;
		private string m_format;

		public frmUserAssistanceWindowUMAPIPermissions() {

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Keys are permission states and values are indices into imageListTreeView. State 0
			// shows image 2 and state 2 shows image 0, while states 1 and 3 keep their own index.
			m_MapPermissionStateImage = new Hashtable();
			int state = 0;
			int image = 2;
			m_MapPermissionStateImage[state] = image;
			state = 2;
			image = 0;
			m_MapPermissionStateImage[state] = image;
			state = 1;
			image = 1;
			m_MapPermissionStateImage[state] = image;
			state = 3;
			image = 3;
			m_MapPermissionStateImage[state] = image;
			this.treeViewPermissions.MapStateImage = this.m_MapPermissionStateImage;
			this.treeViewPermissions.ImageList = this.imageListTreeView;

			labelProfile.Dock = DockStyle.Top;
			treeViewPermissions.Dock = DockStyle.Fill;
			treeViewPermissions.ContextMenuEnabled = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if( disposing ) {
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmUserAssistanceWindowUMAPIPermissions));
			this.labelProfile = new System.Windows.Forms.Label();
			this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
			this.labelUser = new System.Windows.Forms.Label();
			this.treeViewPermissions = new fenvatec.xcsmcControls.TreeView();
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
			// labelProfile
			// 
			resources.ApplyResources(this.labelProfile, "labelProfile");
			this.labelProfile.Name = "labelProfile";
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
			// labelUser
			// 
			resources.ApplyResources(this.labelUser, "labelUser");
			this.labelUser.Name = "labelUser";
			// 
			// treeViewPermissions
			// 
			this.treeViewPermissions.BackColor = System.Drawing.SystemColors.Window;
			this.treeViewPermissions.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.treeViewPermissions, "treeViewPermissions");
			this.treeViewPermissions.ItemHeight = 16;
			this.treeViewPermissions.Name = "treeViewPermissions";
			// 
			// frmUserAssistanceWindowUMAPIPermissions
			// 
			this.Controls.Add(this.treeViewPermissions);
			this.Controls.Add(this.labelUser);
			this.Controls.Add(this.labelProfile);
			this.Name = "frmUserAssistanceWindowUMAPIPermissions";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.panelTitle, 0);
			this.Controls.SetChildIndex(this.labelProfile, 0);
			this.Controls.SetChildIndex(this.labelUser, 0);
			this.Controls.SetChildIndex(this.treeViewPermissions, 0);
			this.panelTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxValidate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxCancel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnValidation() {
			Close();
		}

		private void linkUABClose_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			Close();
		}

		public BLEItemUMAPIUser User {
			set {
				// The label's designer text is used as a composite format with the name at {0};
				// for example, text "User {0}" and name "op1" give "User op1".
				m_format = labelUser.Text;
				BLEItemUMAPIUser user = value;
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat(m_format, user.Name);
				labelUser.Text = builder.ToString();
				labelUser.Visible = true;
				labelProfile.Visible = false;
				// A user's permissions come from BLEItemUMAPIPermissions.GetInstance, while a
				// profile supplies its own Permissions collection.
				treeViewPermissions.AddRootItems(BLEItemUMAPIPermissions.GetInstance(user));
			}
		}

		public BLEItemUMAPIProfile Profile {
			set {
				m_format = labelProfile.Text;
				BLEItemUMAPIProfile profile = value;
				StringBuilder builder = new StringBuilder();
				builder.AppendFormat(m_format, profile.Name);
				labelProfile.Text = builder.ToString();
				labelUser.Visible = false;
				labelProfile.Visible = true;
				treeViewPermissions.AddRootItems(profile.Permissions);
			}
		}

	}
}
