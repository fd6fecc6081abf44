/*
 * Wizard that registers a new database in a workgroup. LoadSteps resolves the workgroup from the
 * selected item and first moves the logged user's account into it, or adds it if the user has no
 * workgroup. It then chains the product, database factory, database, database check and models
 * steps. The handlers wired to those steps come from the base class. When the steps complete,
 * OnWizardCompleted queues the add-database action, which the base wizard executes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GarteRia;
using fenvatec;
using MibeVio.Database;
using MibeVio.Types; // exceptions
using MibeVio.UMAPI;
using MibeVio.Fentelin;

namespace fenvatec.Wizards
{
	// WizardAddDatabase
	public class WizardAddDatabase : WizardWorkgroupCreation
	{
		private System.ComponentModel.IContainer components;	// Required designer variable

		public WizardAddDatabase()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardAddDatabase));
			this.panelWizardExecution.SuspendLayout();
			this.panelCompleted.SuspendLayout();
			this.panelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
			this.SuspendLayout();
			// 
			// labelAddDatabase
			// 
			resources.ApplyResources(this.labelAddDatabase, "labelAddDatabase");
			// 
			// labelAddUser
			// 
			resources.ApplyResources(this.labelAddUser, "labelAddUser");
			// 
			// labelWizardTitle
			// 
			resources.ApplyResources(this.labelWizardTitle, "labelWizardTitle");
			// 
			// panelWizardExecution
			// 
			resources.ApplyResources(this.panelWizardExecution, "panelWizardExecution");
			// 
			// labelWait
			// 
			resources.ApplyResources(this.labelWait, "labelWait");
			// 
			// panelCompleted
			// 
			resources.ApplyResources(this.panelCompleted, "panelCompleted");
			// 
			// labelCompleted
			// 
			resources.ApplyResources(this.labelCompleted, "labelCompleted");
			// 
			// userAssistanceWindow
			// 
			resources.ApplyResources(this.userAssistanceWindow, "userAssistanceWindow");
			// 
			// splitterUserAssistanceWindow
			// 
			resources.ApplyResources(this.splitterUserAssistanceWindow, "splitterUserAssistanceWindow");
			// 
			// panelRight
			// 
			resources.ApplyResources(this.panelRight, "panelRight");
			// 
			// helpButton
			// 
			resources.ApplyResources(this.helpButton, "helpButton");
			// 
			// WizardAddDatabase
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "WizardAddDatabase";
			this.panelWizardExecution.ResumeLayout(false);
			this.panelCompleted.ResumeLayout(false);
			this.panelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Item may be the workgroup itself or one of its data links. Both cases resolve to the
		/// same bleItemDataLinksGroup. The type tests are exact, so a subclass of either type
		/// matches neither branch and leaves the field unchanged.
		/// </summary>
		protected override void LoadSteps()
		{
			BLEDatabase instance = BLEDatabase.GetInstance();

			if (Item.GetType().Equals(typeof(BLEItemDataLinksGroup)))
			{
				this.bleItemDataLinksGroup = (BLEItemDataLinksGroup)Item;
			}
			else if (Item.GetType().Equals(typeof(BLEItemDataLinks)))
			{
				BLEItemDataLinks links = (BLEItemDataLinks)Item;
				this.bleItemDataLinksGroup = links.DataLinksGroup;
			}

			// We always need a new database
			GarteRia.LoggedUser loggedUser = GarteRia.LoggedUser.GetInstance();
			// The account is placed in the target workgroup before any step runs, so later steps
			// act in that workgroup's context. With no current workgroup the account is added;
			// otherwise it is moved out of its old group, which is kept in oldDataLinksGroup.
			oldDataLinksGroup = BLEDatabase.GetInstance().DataLinksGroups.GetLoggedUserDataLinksGroup();
			if (oldDataLinksGroup == null)
			{
				// The user is not registered ; add it !
				this.bleItemDataLinksGroup.AddNTAccount(GarteRia.LoggedUser.GetInstance().NTAccount, true);
			} 
			else
			{
				instance.DataLinksGroups.MoveNTAccount(loggedUser.NTAccount, oldDataLinksGroup, this.bleItemDataLinksGroup);
			}

			// Create the step 'Product' (list of available products)
			stepProduct = new StepProduct();
			stepProduct.OnValidate += new OnValidateHandler(stepProduct_OnValidate);
			// The product step offers only the products this workgroup's data links report as
			// available.
			stepProduct.AvailableProducts = this.bleItemDataLinksGroup.DataLinks.AvailableProducts;

			// Create the step 'DatabaseFactory' (choose the database factory)
			stepDatabaseFactory = new StepDatabaseFactory();
			stepDatabaseFactory.OnValidate += new OnValidateHandler(stepDatabaseFactory_OnValidate);

			// Create the step 'Database' (login and password)
			stepDatabase = new StepDatabase();
			stepDatabase.OnValidate += new OnValidateHandler(stepDatabase_OnValidate);
			stepDatabase.OnExecution += new OnExecutionHandler(stepDatabase_OnExecution);

			// Create the step 'CheckDatabases' (display the databases properties and save them if needed)
			stepCheckDatabases = new StepCheckDatabases();

			// Create the step 'Models'
			stepModels = new StepModels();
			stepModels.OnExecution += new OnExecutionHandler(stepModels_OnExecution);

			// The product is created after the steps are registered and is handed to the factory
			// step so that step can build a factory for it.
			LoadSteps(new Step[] {stepProduct, stepDatabaseFactory, stepDatabase, stepCheckDatabases, stepModels}, new OnWizardCompletedHandler(OnWizardCompleted));
			product = new ProductCS();
			stepDatabaseFactory.Product = product;
		}

		/// <summary>
		/// When the workgroup reports no available products, no action is queued and the completion
		/// label keeps its unformatted text.
		/// </summary>
		private void OnWizardCompleted()
		{
			if (this.bleItemDataLinksGroup.DataLinks.AvailableProducts != null)
			{
				StepActionAddDatabase stepActionAddDatabase = new StepActionAddDatabase(this);
				AddStepAction(stepActionAddDatabase);
				// labelAddDatabaseFormat is a format string; the action's Text fills its
				// placeholder.
				this.labelAddDatabase.Text = string.Format(this.labelAddDatabaseFormat, stepActionAddDatabase.Text);
			}
		}
	}
}
