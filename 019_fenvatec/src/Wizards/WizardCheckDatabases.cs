/*
 * Wizard that checks every database link of one workgroup and updates their models. LoadSteps
 * tests all DBA and DBO connections of the workgroup and shows no steps if any test fails. It
 * moves the logged user's account into the workgroup and then adds one models step for each DBO
 * link that has a factory. Each models step recomputes its link's properties before running its
 * operation. OnQuit moves the account back to its original workgroup.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using GarteRia;
using fenvatec;
using MibeVio.Database;
using MibeVio.Types;
using MibeVio.UMAPI;
using MibeVio.Fentelin;
using MibeVio.Environment;

namespace fenvatec.Wizards
{
	public class WizardCheckDatabases : Wizard
	{
		private System.ComponentModel.IContainer components;	// Required designer variable

		private StepCheckDatabases stepCheckDatabases;
		private BLEItemDataLinksGroup currentWorkgroup;

		public WizardCheckDatabases()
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
			// 
			// labelWizardTitle
			// 
			this.labelWizardTitle.Name = "labelWizardTitle";
			this.labelWizardTitle.Size = new System.Drawing.Size(224, 43);
			this.labelWizardTitle.Text = "Databases Check";
			// 
			// panelWizardExecution
			// 
			this.panelWizardExecution.Name = "panelWizardExecution";
			this.panelWizardExecution.Size = new System.Drawing.Size(606, 382);
			// 
			// labelWait
			// 
			this.labelWait.Location = new System.Drawing.Point(0, 17);
			this.labelWait.Name = "labelWait";
			this.labelWait.Size = new System.Drawing.Size(558, 35);
			// 
			// panelCompleted
			// 
			this.panelCompleted.Name = "panelCompleted";
			this.panelCompleted.Size = new System.Drawing.Size(606, 382);
			// 
			// labelCompleted
			// 
			this.labelCompleted.Name = "labelCompleted";
			this.labelCompleted.Size = new System.Drawing.Size(606, 60);
			// 
			// userAssistanceWindow
			// 
			this.userAssistanceWindow.Location = new System.Drawing.Point(816, 0);
			this.userAssistanceWindow.Name = "userAssistanceWindow";
			this.userAssistanceWindow.Size = new System.Drawing.Size(0, 557);
			// 
			// splitterUserAssistanceWindow
			// 
			this.splitterUserAssistanceWindow.Location = new System.Drawing.Point(808, 0);
			this.splitterUserAssistanceWindow.Visible = true;
			// 
			// panelRight
			// 
			this.panelRight.Location = new System.Drawing.Point(816, 0);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(19, 557);
			// 
			// helpButton
			// 
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(19, 17);
			// 
			// panelRightTop
			// 
			this.panelRightTop.Name = "panelRightTop";
			// 
			// WizardCheckDatabases
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(835, 557);
			this.Name = "WizardCheckDatabases";
			this.Text = "Databases Check Wizard";
		}
		#endregion

		/// <summary>
		/// Item must be the workgroup; every cast below throws otherwise.
		/// </summary>
		protected override void LoadSteps()
		{
			BLEDatabase instance = BLEDatabase.GetInstance();
			LoggedUser loggedUser = LoggedUser.GetInstance();
			this.currentWorkgroup = BLEDatabase.GetInstance().DataLinksGroups.GetLoggedUserDataLinksGroup();


			// CheckDatabases
			this.stepCheckDatabases = new StepCheckDatabases();
			// The DBO tests run only if the DBA tests pass; either failure leaves the wizard with
			// no steps.
			if (!stepCheckDatabases.TestConnectionsDBAs(false, true, null, (BLEItemDataLinksGroup)Item) 
				|| !stepCheckDatabases.TestConnectionsDBOs(false, true, null, (BLEItemDataLinksGroup)Item))
			{
				ClearSteps();
				return ;
			}
			// Assignment failures clear the steps. This happens before the account move, so a
			// failure here leaves the workgroup untouched.
			try
			{
				this.stepCheckDatabases.Workgroup = (BLEItemDataLinksGroup)Item;
			}
			catch
			{
				ClearSteps();
				return ;
			}

			
			// The Workgroup property is compared rather than Item, so OnQuit can use the same
			// value to undo the move.
			if (this.currentWorkgroup != this.stepCheckDatabases.Workgroup)
			{
				instance.DataLinksGroups.MoveNTAccount(loggedUser.NTAccount, currentWorkgroup, this.stepCheckDatabases.Workgroup);
			}


			ArrayList steps = new ArrayList();
			steps.Add(stepCheckDatabases);


			// One models step per qualifying link, after the single check step. Example: a
			// workgroup of three links of which two are DBO with a factory yields three steps in
			// link order.
			for (int i = 0; i < stepCheckDatabases.Workgroup.DataLinks.Count; i++)
			{
				BLEItemDataLink datalink = (BLEItemDataLink)stepCheckDatabases.Workgroup.DataLinks[i];

				// On vérifie si le modèle courant correspond au modèle à déployer
				if (datalink.IsDBO() && datalink.DatabaseFactory != null)
				{
					// Check the scenario
					datalink.DatabaseFactory.SetDefaultScenario(datalink.DBProperties);

					//	Check the new logical unit if exists
					datalink.DatabaseFactory.CheckLogicalUnitsDefaultLocation(datalink.DBProperties, datalink.DBProperties.DBA);

					StepModels stepModels = new StepModels();
					stepModels.DataLink = datalink;
					stepModels.Caption = datalink.Product.FriendlyName;
					stepModels.ModelOperation = datalink.GetModelOperationToBeExecuted();
					stepModels.OnExecution += new OnExecutionHandler(stepModels_OnExecution);
					stepModels.OnValidate += new OnValidateHandler(stepModels_OnValidate);

					steps.Add(stepModels);
				}
			}


			Step[] myAlignment = new Step[steps.Count];
			steps.CopyTo(myAlignment);
			LoadSteps(myAlignment, null);
		}

		private bool stepModels_OnValidate(Step step)
		{
			return ((StepModels)step).IsUserAuthorizedToProceed;
		}

		/// <summary>
		/// Properties are recomputed from the link and given its data source before new logical
		/// units are checked. The models step then runs the pending operation and imports any
		/// product data in the step's transaction.
		/// </summary>
		protected void stepModels_OnExecution(Step step)
		{
			StepModels stepModels = (StepModels)step;
			BLEItemDataLink dataLink = stepModels.DataLink;
			ShowProgressMessage(stepModels.ModelOperation);
			try
			{
				dataLink.Message += new MessageHandler(Database_Message);
				DatabaseProperties databaseProperties = dataLink.CheckDatabaseProperties();
				databaseProperties.Datasource = dataLink.DataSource;
				dataLink.DatabaseFactory.CheckDatabaseNewLogicalUnits(databaseProperties);
				dataLink.Execute(stepModels.ModelOperation, stepModels.Transaction);
				if (stepModels.ProductData != null)
				{
					ShowProgressMessage(stepModels.ProductData);
					dataLink.ImportProductData(stepModels.ProductData, stepModels.Transaction);
				}
			}
			catch(System.Exception e)
			{
				// Refreshing lets the step reflect the database state after the failure before the
				// error propagates to the base wizard.
				stepModels.Refresh();
                throw e;
			}
			finally
			{
				dataLink.Message -= new MessageHandler(Database_Message);
			}
		}

		private void Database_Message(string message)
		{
			ShowProgressMessage(message);
		}

		/// <summary>
		/// If LoadSteps returned before the check step's workgroup was set, this comparison
		/// involves an unset Workgroup; when the groups differ, the account returns to its original
		/// group.
		/// </summary>
		protected override void OnQuit()
		{
			if (currentWorkgroup != stepCheckDatabases.Workgroup)
			{
				// On remet le compte de l'utilisateur dans le groupe d'origine
				BLEDatabase.GetInstance().DataLinksGroups.MoveNTAccount(GarteRia.LoggedUser.GetInstance().NTAccount, stepCheckDatabases.Workgroup, currentWorkgroup);
			}
		}
	}
}
