/*
 * Migrates the first entry of an array of old data-source configuration entries, then repeats for
 * the rest. Each pass builds this step list: a welcome step (first pass only), a workgroup step,
 * then a database step and a models step for each connection string that has a database factory.
 * The workgroup step finds or creates the workgroup and stores it in a field that every database
 * step uses. Database validation picks a model operation and hands it to the following models
 * step. Database execution keeps the returned data link for that models step, and completion drops
 * the entry and reloads the steps for the next one.
 */
using System;
using System.Collections;
using System.Resources;
using System.Diagnostics;
using MibeVio;
using MibeVio.Types;
using MibeVio.UMAPI;
using MibeVio.Database;
using GarteRia;
using log4net; 

using fenvatec.Utils;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for WizardXrtDsIniMigration.
	/// </summary>
	public class WizardXrtDsIniMigration : Wizard
	{
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Pending entries; index 0 is always the one being migrated, and the array shrinks by one
        /// each time the wizard completes with more than one entry left.
        /// </summary>
        private XrtDsIni[] xrtDsInis;

        private StepXrtDsMigrationWelcome stepXrtDsMigrationWelcome;
        private StepXrtDsMigrationWorkgroup stepXrtDsMigrationWorkgroup;

        /// <summary>
        /// Set by the workgroup step's execution and passed to every database step's factory, so
        /// the workgroup step must be placed before all database steps.
        /// </summary>
        private BLEItemDataLinksGroup dataLinksGroup;
        /// <summary>
        /// Written by each database step's execution and read by the models step right after it;
        /// each database/models pair overwrites it.
        /// </summary>
        private BLEItemDataLink bleItemDataLink;

		public WizardXrtDsIniMigration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			ResourceManager resources = new ResourceManager(typeof(WizardXrtDsIniMigration));
			// 
			// labelWizardTitle
			// 
			this.labelWizardTitle.Name = "labelWizardTitle";
			this.labelWizardTitle.Text = resources.GetString("labelWizardTitle.Text");
			// 
			// panelWizardExecution
			// 
			this.panelWizardExecution.Name = "panelWizardExecution";
			this.panelWizardExecution.Size = ((System.Drawing.Size)(resources.GetObject("panelWizardExecution.Size")));
			// 
			// labelWait
			// 
			this.labelWait.Name = "labelWait";
			this.labelWait.Size = ((System.Drawing.Size)(resources.GetObject("labelWait.Size")));
			// 
			// panelCompleted
			// 
			this.panelCompleted.Name = "panelCompleted";
			this.panelCompleted.Size = ((System.Drawing.Size)(resources.GetObject("panelCompleted.Size")));
			// 
			// labelCompleted
			// 
			this.labelCompleted.Name = "labelCompleted";
			this.labelCompleted.Size = ((System.Drawing.Size)(resources.GetObject("labelCompleted.Size")));
			// 
			// userAssistanceWindow
			// 
			this.userAssistanceWindow.Location = ((System.Drawing.Point)(resources.GetObject("userAssistanceWindow.Location")));
			this.userAssistanceWindow.Name = "userAssistanceWindow";
			// 
			// splitterUserAssistanceWindow
			// 
			this.splitterUserAssistanceWindow.Location = ((System.Drawing.Point)(resources.GetObject("splitterUserAssistanceWindow.Location")));
			this.splitterUserAssistanceWindow.Visible = ((bool)(resources.GetObject("splitterUserAssistanceWindow.Visible")));
			// 
			// panelRight
			// 
			this.panelRight.Location = ((System.Drawing.Point)(resources.GetObject("panelRight.Location")));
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
			// WizardXrtDsIniMigration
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
			this.Name = "WizardXrtDsIniMigration";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
		}
		#endregion

        #region Properties
        public XrtDsIni[] XrtDsInis
        {
            set { this.xrtDsInis = value; }
        }

        public XrtDsIni SelectedXrtDsIni
        {
            // Throws if the array was never set or is empty.
            get { return (XrtDsIni)this.xrtDsInis[0]; }
        }

        /// <summary>
        /// The handlers cast step.NextStep and step.PreviousStep between StepDatabase and
        /// StepModels, so each StepModels must be added directly after its StepDatabase.
        /// </summary>
        private void LoadSteps(bool displayWelcome)
        {
            ArrayList lstSteps = new ArrayList();

            // Only the first load shows the welcome page; reloads from OnWizardCompleted pass
            // false.
            if (displayWelcome)
            {
                this.stepXrtDsMigrationWelcome = new StepXrtDsMigrationWelcome();
                this.stepXrtDsMigrationWelcome.OnValidate += new OnValidateHandler(this.stepXrtDsMigrationWelcome_OnValidate);
                this.stepXrtDsMigrationWelcome.OnExecution += new OnExecutionHandler(this.stepXrtDsMigrationWelcome_OnExecution);
                this.stepXrtDsMigrationWelcome.XrtDsInis = this.xrtDsInis;
                lstSteps.Add(this.stepXrtDsMigrationWelcome);
            }

            this.stepXrtDsMigrationWorkgroup = new StepXrtDsMigrationWorkgroup();
            this.stepXrtDsMigrationWorkgroup.XrtDsIni = this.SelectedXrtDsIni;
            this.stepXrtDsMigrationWorkgroup.OnValidate += new OnValidateHandler(this.stepXrtDsMigrationWorkgroup_OnValidate);
            this.stepXrtDsMigrationWorkgroup.OnExecution += new OnExecutionHandler(this.stepXrtDsMigrationWorkgroup_OnExecution);
            lstSteps.Add(this.stepXrtDsMigrationWorkgroup);

            // Connection strings without a database factory get no steps; e.g. three strings, two
            // with factories, give welcome, workgroup, database, models, database, models.
            foreach (XrtDsIniConnectionString connectionString in this.SelectedXrtDsIni.ConnectionStrings)
            {
                DatabaseFactory databaseFactory = connectionString.DatabaseFactory;
                
                if (databaseFactory != null)
                {
                    StepDatabase stepDatabase = new StepDatabase();
                    stepDatabase.Caption = connectionString.Product.FriendlyName;
                    stepDatabase.OnValidate += new OnValidateHandler(this.stepDatabase_OnValidate);
                    stepDatabase.OnExecution += new OnExecutionHandler(this.stepDatabase_OnExecution);
                    stepDatabase.DatabaseFactory = connectionString.DatabaseFactory;
                    stepDatabase.ConnectionString = connectionString;
                    lstSteps.Add(stepDatabase);

                    StepModels stepModels = new StepModels();
                    stepModels.Product = connectionString.Product;
                    stepModels.OnExecution += new OnExecutionHandler(this.stepModels_OnExecution);
                    lstSteps.Add(stepModels);
                }
            }

            Step[] availableSteps = new Step[lstSteps.Count];
            lstSteps.CopyTo(availableSteps);

            // The completion handler is what moves the wizard on to the next pending entry.
            base.LoadSteps(availableSteps, new OnWizardCompletedHandler(this.OnWizardCompleted));
        }

        protected override void LoadSteps()
        {
            this.LoadSteps(true);
        }
        #endregion

        #region Behaviour
        /// <summary>
        /// Always returns true; its only effect is the CheckXDLO call.
        /// </summary>
        protected bool stepXrtDsMigrationWelcome_OnValidate(Step step)
        {
            BLEDatabase.GetInstance().CheckXDLO();
            return true;
        }

        protected void stepXrtDsMigrationWelcome_OnExecution(Step step)
        {
        }

        protected bool stepXrtDsMigrationWorkgroup_OnValidate(Step step)
        {
            return true;
        }

        /// <summary>
        /// Chooses the model operation for the existing database and stores it on the paired models
        /// step. Returns false only when that operation reports it is not available.
        /// </summary>
        protected bool stepDatabase_OnValidate(Step step)
        {
            log.Debug("OnCheckStepDatabase");

            StepDatabase stepDatabase = (StepDatabase)step;
            StepModels stepModels = (StepModels)step.NextStep;
            bool bValidate = true;

            DatabaseProperties databaseProperties = stepDatabase.DatabaseProperties;
            string strDBALogin = databaseProperties.DBA.LoginSecure ? GarteRia.LoggedUser.GetInstance().NTAccount : databaseProperties.DBA.Name;
            
            // Check if something needs to do
            try
            {
                DatabaseOperation databaseOperation = stepDatabase.DatabaseOperation;
                log.DebugFormat("DatabaseOperation:{0}", databaseOperation.GetType().Name);
                
                ModelOperation modelsOperation = databaseOperation.GetModelOperationToBeExecuted(databaseProperties);
                log.DebugFormat("ModelOperation:{0}", modelsOperation.GetType().Name);

                if (!modelsOperation.IsOperationAvailable)
                {
                    // The error text is looked up by the operation's full type name plus
                    // ".NotAvailable", relative to this wizard's type.
                    Wizard.ShowError(modelsOperation.GetType().FullName + ".NotAvailable", this.GetType());
                    bValidate = false;
                }

                // Stored even when validation fails, so a retry overwrites it.
                stepModels.ModelOperation = modelsOperation;
            }
            catch (MibeVio.Database.BLEDatabaseException)
            {
                // A null operation lets the step pass, and both execution handlers then do nothing
                // for this product.
                stepModels.ModelOperation = null;
                bValidate = true;
            }

            return bValidate;
        }

        /// <summary>
        /// Finds the workgroup by the entered name or adds it. It then makes sure the logged-on NT
        /// account belongs to that workgroup, either by moving it from another workgroup or by
        /// adding it.
        /// </summary>
        protected void stepXrtDsMigrationWorkgroup_OnExecution(Step step)
        {
            BLEDatabase bleDatabase = BLEDatabase.GetInstance();

            // Search workgroup
            log.InfoFormat("Search workgroup '{0}'", this.stepXrtDsMigrationWorkgroup.WorkgroupName);
            this.dataLinksGroup = bleDatabase.DataLinksGroups.Find(this.stepXrtDsMigrationWorkgroup.WorkgroupName);
            
            // Create workgroup if missing
            if (this.dataLinksGroup == null)
            {
                log.InfoFormat("Create workgroup '{0}'", this.stepXrtDsMigrationWorkgroup.WorkgroupName);
                this.dataLinksGroup = bleDatabase.DataLinksGroups.Add(this.stepXrtDsMigrationWorkgroup.WorkgroupName);
            }

            // Move entry if needed
            if (this.dataLinksGroup != null)
            {
                string UserNTAccount = LoggedUser.GetInstance().NTAccount;
                BLEItemDataLinksGroup fromDataLinksGroup = bleDatabase.DataLinksGroups.GetLoggedUserDataLinksGroup(UserNTAccount);

                // Compares object references; a move happens only when the user already sits in a
                // different workgroup.
                if (fromDataLinksGroup != null
                &&  fromDataLinksGroup != this.dataLinksGroup)
                {
                    log.InfoFormat("Move NT Account {0} from {1} to {2}", UserNTAccount, fromDataLinksGroup.Name.ToString(), this.dataLinksGroup.Name.ToString());
                    bleDatabase.DataLinksGroups.MoveNTAccount(UserNTAccount, fromDataLinksGroup, this.dataLinksGroup);
                }
                else
                {
                    // Reached when the user is in no workgroup or already in this one; the Find
                    // prevents adding a duplicate entry.
                    BLEItemNTAccount bleItemNTAccount = this.dataLinksGroup.NTAccounts.Find(UserNTAccount);

                    if (bleItemNTAccount == null)
                    {
                        log.InfoFormat("Create NT Account {0} in {1}", UserNTAccount, this.dataLinksGroup.Name.ToString());
                        this.dataLinksGroup.NTAccounts.Add(UserNTAccount, true);
                    }
                }
            }
        }

        /// <summary>
        /// Creates or upgrades the product database, but only when validation produced a model
        /// operation; the returned data link feeds the next models step.
        /// </summary>
        protected void stepDatabase_OnExecution(Step step)
        {
            StepDatabase stepDatabase = (StepDatabase)step;
            StepModels stepModels = (StepModels)step.NextStep;

            if (stepModels.ModelOperation != null)
            {
                this.ShowProgressMessage(stepDatabase.DatabaseOperation);
                this.bleItemDataLink = stepDatabase.DatabaseFactory.Execute(this.dataLinksGroup, stepDatabase.DatabaseOperation, stepDatabase.DatabaseProperties);
            }
        }

        /// <summary>
        /// Runs the model operation and then any product data import, both using the models step's
        /// transaction. The data link's messages are forwarded to the progress display while it
        /// runs.
        /// </summary>
        protected void stepModels_OnExecution(Step step)
        {
            StepModels stepModels = (StepModels)step;
            StepDatabase stepDatabase = (StepDatabase)step.PreviousStep;

            if (stepModels.ModelOperation != null)
            {
                this.ShowProgressMessage(stepModels.ModelOperation);
                this.bleItemDataLink.Message += new MessageHandler(Database_Message);
                try
                {
                    this.bleItemDataLink.Execute(stepModels.ModelOperation, stepModels.Transaction);
                    if (stepModels.ProductData != null)
                    {
                        this.ShowProgressMessage(stepModels.ProductData);
                        this.bleItemDataLink.ImportProductData(stepModels.ProductData, stepModels.Transaction);
                    }
                }
                finally
                {
                    // A new delegate removes the earlier one because delegates compare equal by target
                    // and method.
                    this.bleItemDataLink.Message -= new MessageHandler(Database_Message);
                }
            }
        }

        private void Database_Message(string message)
        {
            this.ShowProgressMessage(message);
        }        

        /// <summary>
        /// Example with three entries: the first is dropped, entries 1 and 2 are copied into a new
        /// two-element array, and the steps are rebuilt without the welcome page. With one entry it
        /// is dropped, the array is left as is, and no steps are reloaded.
        /// </summary>
        private void OnWizardCompleted()
        {
            // Delete first item
            this.SelectedXrtDsIni.Drop();

            // If there is still others
            if (this.xrtDsInis.Length > 1)
            {
                // Delete first item
                int nLenght = this.xrtDsInis.Length - 1;
                XrtDsIni[] xrtDsInis = new XrtDsIni[nLenght];
                Array.Copy(this.xrtDsInis, 1, xrtDsInis, 0, nLenght);
                this.xrtDsInis = xrtDsInis;
                this.LoadSteps(false);
            }
        }
        #endregion
	}
}
