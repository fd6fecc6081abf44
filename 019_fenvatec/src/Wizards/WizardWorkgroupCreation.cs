/*
 * Wizard that creates a workgroup: its name and security level, the NT account that works in it
 * (the logged user by default, with write access), then the chain that adds its first database
 * (product, database factory, database, database check and models). It is also the base of
 * WizardAddDatabase, which reuses the database chain, and of WizardAddUser, which reuses
 * LoadStepsUser: the user step, then one database access step a data link of the workgroup.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using GarteRia;
using MibeVio.Database;
using MibeVio.Types;

namespace fenvatec.Wizards
{
	public class WizardWorkgroupCreation : Wizard
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		protected System.Windows.Forms.Label labelAddDatabase;
		protected System.Windows.Forms.Label labelAddUser;
		protected string labelAddDatabaseFormat;
		protected string labelAddUserFormat;
		protected BLEItemDataLinksGroup bleItemDataLinksGroup;
		protected BLEItemDataLinksGroup oldDataLinksGroup;
		protected StepWorkgroupName stepWorkgroupName;
		protected StepUser stepUser;
		protected StepProduct stepProduct;
		protected StepDatabaseFactory stepDatabaseFactory;
		protected StepDatabase stepDatabase;
		protected StepCheckDatabases stepCheckDatabases;
		protected StepModels stepModels;
		protected Product product;
		protected BLEItemNTAccount ntAccount;
		private BLEItemDataLink bleItemDataLink;
		private int countStepsUser;

		public WizardWorkgroupCreation()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardWorkgroupCreation));
			this.labelAddDatabase = new System.Windows.Forms.Label();
			this.labelAddUser = new System.Windows.Forms.Label();
			this.panelCompleted.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelAddDatabase
			// 
			resources.ApplyResources(this.labelAddDatabase, "labelAddDatabase");
			this.labelAddDatabase.Name = "labelAddDatabase";
			// 
			// labelAddUser
			// 
			resources.ApplyResources(this.labelAddUser, "labelAddUser");
			this.labelAddUser.Name = "labelAddUser";
			// 
			// panelCompleted
			// 
			this.panelCompleted.Controls.Add(this.labelAddUser);
			this.panelCompleted.Controls.Add(this.labelAddDatabase);
			// 
			// labelWizardTitle
			// 
			resources.ApplyResources(this.labelWizardTitle, "labelWizardTitle");
			// 
			// labelCompleted
			// 
			resources.ApplyResources(this.labelCompleted, "labelCompleted");
			// 
			// WizardWorkgroupCreation
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "WizardWorkgroupCreation";
			this.panelCompleted.ResumeLayout(false);
			this.ResumeLayout(false);
			this.labelAddDatabaseFormat = this.labelAddDatabase.Text;
			this.labelAddUserFormat = this.labelAddUser.Text;
		}
		#endregion

		/// <summary>
		/// The account handed in by the caller (a move into the workgroup); null to ask for one.
		/// </summary>
		public BLEItemNTAccount NTAccount
		{
			get { return ntAccount; }
			set { ntAccount = value; }
		}

		/// <summary>
		/// Number of steps LoadStepsUser loaded.
		/// </summary>
		public int CountStepsUser
		{
			get { return countStepsUser; }
		}

		/// <summary>
		/// Item is the list of workgroups: name, user, then the first database of the new workgroup.
		/// </summary>
		protected override void LoadSteps()
		{
			stepWorkgroupName = new StepWorkgroupName();
			stepWorkgroupName.OnValidate += new OnValidateHandler(stepWorkgroupName_OnValidate);
			stepWorkgroupName.OnExecution += new OnExecutionHandler(stepWorkgroupName_OnExecution);

			stepUser = new StepUser();
			stepUser.NTAccount = LoggedUser.GetInstance().NTAccount;
			stepUser.OnExecution += new OnExecutionHandler(stepUser_OnExecution);

			stepProduct = new StepProduct();
			stepProduct.OnValidate += new OnValidateHandler(stepProduct_OnValidate);
			stepProduct.AvailableProducts = BLEItemDataLinks.Products;

			stepDatabaseFactory = new StepDatabaseFactory();
			stepDatabaseFactory.OnValidate += new OnValidateHandler(stepDatabaseFactory_OnValidate);

			stepDatabase = new StepDatabase();
			stepDatabase.OnValidate += new OnValidateHandler(stepDatabase_OnValidate);
			stepDatabase.OnExecution += new OnExecutionHandler(stepDatabase_OnExecution);

			stepCheckDatabases = new StepCheckDatabases();

			stepModels = new StepModels();
			stepModels.OnExecution += new OnExecutionHandler(stepModels_OnExecution);

			LoadSteps(new Step[] {stepWorkgroupName, stepUser, stepProduct, stepDatabaseFactory, stepDatabase, stepCheckDatabases, stepModels}, new OnWizardCompletedHandler(OnWizardCompleted));
		}

		/// <summary>
		/// The user step (unless the account is handed in) and one database access step a data
		/// link of the workgroup.
		/// </summary>
		protected void LoadStepsUser()
		{
			ArrayList steps = new ArrayList();
			if (ntAccount == null)
			{
				stepUser = new StepUser();
				stepUser.WorkgroupName = (string)bleItemDataLinksGroup.Name;
				stepUser.OnValidate += new OnValidateHandler(stepUser_OnValidate);
				stepUser.OnExecution += new OnExecutionHandler(stepUser_OnExecution);
				steps.Add(stepUser);
			}
			foreach (BLEItemDataLink dataLink in bleItemDataLinksGroup.DataLinks)
			{
				StepDatabaseAccess stepDatabaseAccess = new StepDatabaseAccess();
				stepDatabaseAccess.DataLink = dataLink;
				stepDatabaseAccess.NTAccount = (ntAccount != null) ? (string)ntAccount.Name : null;
				stepDatabaseAccess.OnExecution += new OnExecutionHandler(stepDatabaseAccess_OnExecution);
				steps.Add(stepDatabaseAccess);
			}
			countStepsUser = steps.Count;
			LoadSteps(countStepsUser == 0 ? null : (Step[])steps.ToArray(typeof(Step)), new OnWizardCompletedHandler(OnWizardCompleted));
		}

		/// <summary>
		/// The new workgroup is offered the two next actions.
		/// </summary>
		protected virtual void OnWizardCompleted()
		{
			StepActionAddDatabase stepActionAddDatabase = new StepActionAddDatabase(this);
			AddStepAction(stepActionAddDatabase);
			this.labelAddDatabase.Text = string.Format(this.labelAddDatabaseFormat, stepActionAddDatabase.Text);
			StepActionAddUser stepActionAddUser = new StepActionAddUser(this);
			AddStepAction(stepActionAddUser);
			this.labelAddUser.Text = string.Format(this.labelAddUserFormat, stepActionAddUser.Text);
		}

		#region Behaviour
		protected bool stepWorkgroupName_OnValidate(Step step)
		{
			stepUser.WorkgroupName = stepWorkgroupName.WorkgroupName;
			return true;
		}

		/// <summary>
		/// The database access steps are for the account chosen.
		/// </summary>
		protected bool stepUser_OnValidate(Step step)
		{
			for (Step next = step.NextStep; next is StepDatabaseAccess; next = next.NextStep)
			{
				((StepDatabaseAccess)next).NTAccount = stepUser.NTAccount;
			}
			return true;
		}

		protected void stepWorkgroupName_OnExecution(Step step)
		{
			log.InfoFormat("Create workgroup '{0}'", stepWorkgroupName.WorkgroupName);
			bleItemDataLinksGroup = BLEDatabase.GetInstance().DataLinksGroups.Add(stepWorkgroupName.WorkgroupName);
			LoggedUser.GetInstance().CountSecurityLevel = stepWorkgroupName.CountSecurityLevel;
		}

		/// <summary>
		/// The account joins the workgroup with write access, leaving its former workgroup.
		/// </summary>
		protected void stepUser_OnExecution(Step step)
		{
			BLEItemDataLinksGroups dataLinksGroups = BLEDatabase.GetInstance().DataLinksGroups;
			oldDataLinksGroup = dataLinksGroups.GetLoggedUserDataLinksGroup(stepUser.NTAccount);
			if (oldDataLinksGroup == null)
			{
				bleItemDataLinksGroup.AddNTAccount(stepUser.NTAccount, true);
			}
			else if (oldDataLinksGroup != bleItemDataLinksGroup)
			{
				dataLinksGroups.MoveNTAccount(stepUser.NTAccount, oldDataLinksGroup, bleItemDataLinksGroup);
			}
			ntAccount = bleItemDataLinksGroup.NTAccounts.Find(stepUser.NTAccount);
		}

		/// <summary>
		/// The account is referenced by the DB account chosen, which is added if it is new.
		/// </summary>
		protected void stepDatabaseAccess_OnExecution(Step step)
		{
			StepDatabaseAccess stepDatabaseAccess = (StepDatabaseAccess)step;
			BLEItemNTAccount account = ntAccount ?? bleItemDataLinksGroup.NTAccounts.Find(stepDatabaseAccess.NTAccount);
			BLEItemDBAccount dbAccount = stepDatabaseAccess.DataLink.Find(stepDatabaseAccess.DBAccessName);
			if (dbAccount == null)
			{
				dbAccount = stepDatabaseAccess.DataLink.Add(stepDatabaseAccess.DBAccessName, stepDatabaseAccess.DBAccount);
			}
			dbAccount.AddReference(account);
		}

		protected bool stepProduct_OnValidate(Step step)
		{
			product = stepProduct.Product;
			stepDatabaseFactory.Product = product;
			return true;
		}

		protected bool stepDatabaseFactory_OnValidate(Step step)
		{
			stepDatabase.DatabaseFactory = stepDatabaseFactory.DatabaseFactory;
			stepDatabase.Caption = product.FriendlyName;
			stepModels.Product = product;
			return true;
		}

		/// <summary>
		/// As for a migrated database: the model operation that the database needs goes to the
		/// models step, and the database properties to the check step.
		/// </summary>
		protected bool stepDatabase_OnValidate(Step step)
		{
			DatabaseProperties databaseProperties = stepDatabase.DatabaseProperties;
			ModelOperation modelOperation = stepDatabase.DatabaseOperation.GetModelOperationToBeExecuted(databaseProperties);
			if (!modelOperation.IsOperationAvailable)
			{
				Wizard.ShowError(modelOperation.GetType().FullName + ".NotAvailable", this.GetType());
				return false;
			}
			stepModels.ModelOperation = modelOperation;
			stepCheckDatabases.Initialize(databaseProperties, stepDatabase.DatabaseFactory);
			return true;
		}

		protected void stepDatabase_OnExecution(Step step)
		{
			ShowProgressMessage(stepDatabase.DatabaseOperation);
			bleItemDataLink = stepDatabase.DatabaseFactory.Execute(bleItemDataLinksGroup, stepDatabase.DatabaseOperation, stepDatabase.DatabaseProperties);
		}

		protected void stepModels_OnExecution(Step step)
		{
			ShowProgressMessage(stepModels.ModelOperation);
			bleItemDataLink.Message += new MessageHandler(Database_Message);
			try
			{
				bleItemDataLink.Execute(stepModels.ModelOperation, stepModels.Transaction);
				if (stepModels.ProductData != null)
				{
					ShowProgressMessage(stepModels.ProductData);
					bleItemDataLink.ImportProductData(stepModels.ProductData, stepModels.Transaction);
				}
			}
			finally
			{
				bleItemDataLink.Message -= new MessageHandler(Database_Message);
			}
		}

		private void Database_Message(string message)
		{
			ShowProgressMessage(message);
		}
		#endregion

		#region StepActions
		/// <summary>
		/// Adds one more database to the workgroup.
		/// </summary>
		protected class StepActionAddDatabase : StepAction
		{
			private WizardWorkgroupCreation wizard;

			public StepActionAddDatabase(WizardWorkgroupCreation wizard)
				: base()
			{
				this.wizard = wizard;
			}

			public override void OnAction()
			{
				Wizard wizardAddDatabase = new WizardAddDatabase();
				wizardAddDatabase.Item = wizard.bleItemDataLinksGroup;
				wizardAddDatabase.ShowWizard();
			}
		}

		/// <summary>
		/// Adds one more user to the workgroup.
		/// </summary>
		protected class StepActionAddUser : StepAction
		{
			private WizardWorkgroupCreation wizard;

			public StepActionAddUser(WizardWorkgroupCreation wizard)
				: base()
			{
				this.wizard = wizard;
			}

			public override void OnAction()
			{
				Wizard wizardAddUser = new WizardAddUser();
				wizardAddUser.Item = wizard.bleItemDataLinksGroup;
				wizardAddUser.ShowWizard();
			}
		}
		#endregion
	}
}
