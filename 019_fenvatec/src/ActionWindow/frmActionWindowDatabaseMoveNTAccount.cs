/*
 * Moves the selected Windows accounts to the connection group chosen in a combo box. Each time the
 * selection changes, the combo box is refilled from the shared database instance. For each
 * account, the action first checks that the chosen group has a data link under ProductCS.Key, then
 * opens the AddUser wizard with the account and the group. After the wizard returns,
 * CountStepsUser decides the outcome: zero moves the account and closes normally, and any other
 * value closes this window without moving it. Each failure shows a message from the assembly's
 * resources and keeps the window open.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using fenvatec.Controls;
using fenvatec.Wizards;

using MibeVio.Types;
using MibeVio.Log;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Fentelin;
using MibeVio.UMAPI;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDLLMoveNTAccount.
	/// </summary>
	public class frmActionWindowDatabaseMoveNTAccount : fenvatec.ActionWindow.frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Lists the connection groups; the selected entry is the move target for every item.
		/// </summary>
		private fenvatec.Controls.ComboBoxMandatory comboBoxMandatoryDataLinksGroup;

		/// <summary>
		/// Name under which Wizard.CreateWizard looks up the add-user wizard.
		/// </summary>
		private const string csAddUser = "AddUser";

		/// <summary>
		/// Initializes a new instance of <see cref="frmActionWindowDatabaseMoveNTAccount"/>
		/// </summary>
		public frmActionWindowDatabaseMoveNTAccount()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			SetOneActionForAllItems();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseMoveNTAccount));
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.comboBoxMandatoryDataLinksGroup = new fenvatec.Controls.ComboBoxMandatory();
			this.clientSpace.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.comboBoxMandatoryDataLinksGroup);
			this.clientSpace.Controls.Add(this.labelConfirmation);
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// labelConfirmation
			// 
			this.labelConfirmation.AccessibleDescription = resources.GetString("labelConfirmation.AccessibleDescription");
			this.labelConfirmation.AccessibleName = resources.GetString("labelConfirmation.AccessibleName");
			this.labelConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelConfirmation.Anchor")));
			this.labelConfirmation.AutoSize = ((bool)(resources.GetObject("labelConfirmation.AutoSize")));
			this.labelConfirmation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelConfirmation.Dock")));
			this.labelConfirmation.Enabled = ((bool)(resources.GetObject("labelConfirmation.Enabled")));
			this.labelConfirmation.Font = ((System.Drawing.Font)(resources.GetObject("labelConfirmation.Font")));
			this.labelConfirmation.Image = ((System.Drawing.Image)(resources.GetObject("labelConfirmation.Image")));
			this.labelConfirmation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.ImageAlign")));
			this.labelConfirmation.ImageIndex = ((int)(resources.GetObject("labelConfirmation.ImageIndex")));
			this.labelConfirmation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelConfirmation.ImeMode")));
			this.labelConfirmation.Location = ((System.Drawing.Point)(resources.GetObject("labelConfirmation.Location")));
			this.labelConfirmation.Name = "labelConfirmation";
			this.labelConfirmation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelConfirmation.RightToLeft")));
			this.labelConfirmation.Size = ((System.Drawing.Size)(resources.GetObject("labelConfirmation.Size")));
			this.labelConfirmation.TabIndex = ((int)(resources.GetObject("labelConfirmation.TabIndex")));
			this.labelConfirmation.Text = resources.GetString("labelConfirmation.Text");
			this.labelConfirmation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.TextAlign")));
			this.labelConfirmation.Visible = ((bool)(resources.GetObject("labelConfirmation.Visible")));
			// 
			// comboBoxMandatoryDataLinksGroup
			// 
			this.comboBoxMandatoryDataLinksGroup.AccessibleDescription = ((string)(resources.GetObject("comboBoxMandatoryDataLinksGroup.AccessibleDescription")));
			this.comboBoxMandatoryDataLinksGroup.AccessibleName = ((string)(resources.GetObject("comboBoxMandatoryDataLinksGroup.AccessibleName")));
			this.comboBoxMandatoryDataLinksGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Anchor")));
			this.comboBoxMandatoryDataLinksGroup.AutoScroll = ((bool)(resources.GetObject("comboBoxMandatoryDataLinksGroup.AutoScroll")));
			this.comboBoxMandatoryDataLinksGroup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryDataLinksGroup.AutoScrollMargin")));
			this.comboBoxMandatoryDataLinksGroup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryDataLinksGroup.AutoScrollMinSize")));
			this.comboBoxMandatoryDataLinksGroup.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryDataLinksGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMandatoryDataLinksGroup.BackgroundImage")));
			this.comboBoxMandatoryDataLinksGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Dock")));
			this.comboBoxMandatoryDataLinksGroup.Enabled = ((bool)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Enabled")));
			this.comboBoxMandatoryDataLinksGroup.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Font")));
			this.comboBoxMandatoryDataLinksGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMandatoryDataLinksGroup.ImeMode")));
			this.comboBoxMandatoryDataLinksGroup.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Location")));
			this.comboBoxMandatoryDataLinksGroup.MaxLength = 0;
			this.comboBoxMandatoryDataLinksGroup.Name = "comboBoxMandatoryDataLinksGroup";
			this.comboBoxMandatoryDataLinksGroup.Regex = null;
			this.comboBoxMandatoryDataLinksGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMandatoryDataLinksGroup.RightToLeft")));
			this.comboBoxMandatoryDataLinksGroup.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Size")));
			this.comboBoxMandatoryDataLinksGroup.TabIndex = ((int)(resources.GetObject("comboBoxMandatoryDataLinksGroup.TabIndex")));
			this.comboBoxMandatoryDataLinksGroup.Visible = ((bool)(resources.GetObject("comboBoxMandatoryDataLinksGroup.Visible")));
			// 
			// frmActionWindowDatabaseMoveNTAccount
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowDatabaseMoveNTAccount";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Initializes data in the window.
		/// </summary>
		/// <param name="items"><see cref="IBLEItem"/> selected to do the action.</param>
		protected override void OnSelectItems(IBLEItem[] items)
		{
			BLEDatabase blenv = BLEDatabase.GetInstance();

			// Clearing first keeps the groups from repeating when the selection changes again.
			this.comboBoxMandatoryDataLinksGroup.Items.Clear();
			foreach(BLEItemDataLinksGroup dataLinksGroup in blenv.DataLinksGroups)
			{
				this.comboBoxMandatoryDataLinksGroup.Items.Add(dataLinksGroup);
			}
			if(this.comboBoxMandatoryDataLinksGroup.Items.Count > 0)
			{
				// Preselects the first group, so SelectedItem is set whenever at least one group
				// exists.
				this.comboBoxMandatoryDataLinksGroup.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Do the action in the item
		/// </summary>
		/// <param name="item">Item where this action</param>
		/// <returns><B>true</B> true if all thing is right and the windows close without clear the
		/// informations selected; caso contrario, <B>false</B> for continue in this window.</returns>
		/// <exception cref="CancelActionException">this exception is canceled by the user.</exception>
		protected override bool OnAction(IBLEItem item)
		{
			BLEItemNTAccount ntaccount = (BLEItemNTAccount)item;
			fenvatec.Wizards.WizardAddUser wizardAddUser;
			BLEItemDataLinksGroup dataLinksGroup = (BLEItemDataLinksGroup)comboBoxMandatoryDataLinksGroup.SelectedItem;

			// The target group must hold a data link for ProductCS.Key; otherwise a warning is
			// shown and false keeps this window open.
			BLEItemDataLink dataLink = dataLinksGroup.DataLinks.Find(ProductCS.Key);
			if (dataLink == null)
			{
				ResourceManager resourceManager = new ResourceManager("fenvatec.Resource", this.GetType().Assembly);
				string message = resourceManager.GetString("DatalinkCSNotConfigured");
				MessageBox.Show(this, message, this.Text,  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			// Because of the "as" cast, a result that is missing or is not a WizardAddUser becomes
			// null and leads to the error branch below.
			wizardAddUser = 
				Wizard.CreateWizard(csAddUser) as fenvatec.Wizards.WizardAddUser;

			if(wizardAddUser != null)
			{
				wizardAddUser.NTAccount = ntaccount;
				wizardAddUser.Item = dataLinksGroup;

				wizardAddUser.ShowWizard();
				// When CountStepsUser is zero, the account is moved to the group directly and true
				// lets the window close.
				if(wizardAddUser.CountStepsUser == 0)
				{
					ntaccount.MoveNTAccount(dataLinksGroup);
					return true;
				}
				else
				{
					// Otherwise this window is closed here, and false keeps the base class from
					// treating the action as complete.
					this.Close();
					return false;
				}
			}
			else
			{
				ResourceManager resourceManager = new ResourceManager("fenvatec.Resource", this.GetType().Assembly);
				string message;
				message = resourceManager.GetString("ErrorInMoveNTAccount");
				MessageBox.Show(this, message, this.Text,  MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
	}
}
