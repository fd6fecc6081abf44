/*
 * Wizard that adds a user to a workgroup, or finishes moving an existing account into one.
 * LoadSteps resolves the workgroup from the selected item, which is either the workgroup or its
 * accounts node. It records whether an NTAccount was supplied before delegating step creation to
 * LoadStepsUser. OnWizardCompleted uses that flag to choose between two paths: it either queues an
 * add-user action or moves the supplied account directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GarteRia;
using fenvatec;
using MibeVio.Database;
using MibeVio.Types; // exceptions
using MibeVio.Environment;
using MibeVio.FMTAPI;
using UMAPILib;
using MibeVio.Fentelin;


namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for WizardAddUser.
	/// </summary>
	public class WizardAddUser : WizardWorkgroupCreation
	{
		private System.ComponentModel.IContainer components;	// Required designer variable
		/// <summary>
		/// Set once in LoadSteps when an account was supplied; it switches OnWizardCompleted from
		/// creating a user to moving one.
		/// </summary>
		private bool isCalledFromMoveNTAccount = false;

		public WizardAddUser()
		{
			InitializeComponent();
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if (components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizardAddUser));
			this.panelWizardExecution.SuspendLayout();
			this.panelCompleted.SuspendLayout();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelAddDatabase
			// 
			this.labelAddDatabase.Name = "labelAddDatabase";
			this.labelAddDatabase.Size = ((System.Drawing.Size)(resources.GetObject("labelAddDatabase.Size")));
			this.labelAddDatabase.Visible = ((bool)(resources.GetObject("labelAddDatabase.Visible")));
			// 
			// labelAddUser
			// 
			this.labelAddUser.Name = "labelAddUser";
			this.labelAddUser.Size = ((System.Drawing.Size)(resources.GetObject("labelAddUser.Size")));
			// 
			// labelWizardTitle
			// 
			this.labelWizardTitle.Name = "labelWizardTitle";
			this.labelWizardTitle.Text = resources.GetString("labelWizardTitle.Text");
			// 
			// panelWizardExecution
			// 
			this.panelWizardExecution.Name = "panelWizardExecution";
			// 
			// labelWait
			// 
			this.labelWait.Name = "labelWait";
			// 
			// panelCompleted
			// 
			this.panelCompleted.Name = "panelCompleted";
			// 
			// labelCompleted
			// 
			this.labelCompleted.Name = "labelCompleted";
			// 
			// userAssistanceWindow
			// 
			this.userAssistanceWindow.Name = "userAssistanceWindow";
			// 
			// panelRight
			// 
			this.panelRight.Name = "panelRight";
			// 
			// helpButton
			// 
			this.helpButton.Name = "helpButton";
			// 
			// panelRightTop
			// 
			this.panelRightTop.Name = "panelRightTop";
			// 
			// WizardAddUser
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
			this.Name = "WizardAddUser";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.panelWizardExecution.ResumeLayout(false);
			this.panelCompleted.ResumeLayout(false);
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Exact type tests are used, so an item of any other type leaves bleItemDataLinksGroup as
		/// it was.
		/// </summary>
		protected override void LoadSteps()
		{
			// if this.Item is a database (BLEItemDataLinksGroup) OR if it is a NT account (BLEItemNTAccounts)
			if (Item.GetType().Equals(typeof(BLEItemDataLinksGroup)))
			{
				this.bleItemDataLinksGroup = (BLEItemDataLinksGroup)Item;
			}
			else if (Item.GetType().Equals(typeof(BLEItemNTAccounts)))
			{
				BLEItemNTAccounts bleItemNTAccounts = (BLEItemNTAccounts)Item; 
				this.bleItemDataLinksGroup = bleItemNTAccounts.DataLinksGroup;
			}

			if (NTAccount != null)
			{
				isCalledFromMoveNTAccount = true;
			}

			LoadStepsUser();
		}

		/// <summary>
		/// Move path: the supplied account is moved into this workgroup and the add-user label is
		/// hidden. Add path: the action is queued only when the workgroup reports available
		/// products.
		/// </summary>
		protected override void OnWizardCompleted()
		{
			if (!isCalledFromMoveNTAccount)
			{
				if (this.bleItemDataLinksGroup.DataLinks.AvailableProducts != null)
				{
					StepActionAddUser stepActionAddUser = new StepActionAddUser(this);
					AddStepAction(stepActionAddUser);
					this.labelAddUser.Text = string.Format(this.labelAddUserFormat, stepActionAddUser.Text);
					// Clearing the account makes the queued action create the NT account itself
					// instead of reusing one.
					this.ntAccount = null; // The wizard will have to create the NT account
				}
			}
			else
			{
				labelAddUser.Visible = false;
				NTAccount.MoveNTAccount(bleItemDataLinksGroup);
			}
		}

		protected override void OnQuit()
		{
		}
	}
}
