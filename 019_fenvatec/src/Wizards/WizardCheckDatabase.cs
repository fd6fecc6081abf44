/*
 * Wizard that checks a single database link and brings its model up to date. LoadSteps first tests
 * the DBA and DBO connections and shows no steps if either fails. It then moves the logged user's
 * account into the link's workgroup and prepares a models step for DBO links that have a factory.
 * Running that step applies the pending model operation and imports product data. For one product
 * data type, it also seeds an administrators profile and two administrator accounts when the user
 * table is empty. OnQuit moves the account back to its original workgroup.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using MibeVio.Database;
using MibeVio.Types;
using MibeVio.Environment;
using GarteRia;
using fenvatec;
using UMAPILib;

namespace fenvatec.Wizards
{
	public class WizardCheckDatabase : Wizard
	{
		private System.ComponentModel.IContainer components;	// Required designer variable

		/// <summary>
		/// Built in LoadSteps; its connection tests gate whether any steps are shown.
		/// </summary>
		private StepCheckDatabases stepCheckDatabases;
		/// <summary>
		/// The logged user's workgroup when the wizard opened, which OnQuit restores; it may differ
		/// from the link's workgroup.
		/// </summary>
		private BLEItemDataLinksGroup currentWorkgroup;
		private BLEItemDataLink datalink;

		public WizardCheckDatabase()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardCheckDatabase));
			this.panelWizardExecution.SuspendLayout();
			this.panelCompleted.SuspendLayout();
			this.panelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
			this.SuspendLayout();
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
			// WizardCheckDatabase
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "WizardCheckDatabase";
			this.panelWizardExecution.ResumeLayout(false);
			this.panelCompleted.ResumeLayout(false);
			this.panelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override void LoadSteps()
		{
			// Item must be a data link; any other type makes this cast throw.
			this.datalink = (BLEItemDataLink)Item; 
			BLEDatabase instance = BLEDatabase.GetInstance();
			LoggedUser loggedUser = LoggedUser.GetInstance();


			this.currentWorkgroup = BLEDatabase.GetInstance().DataLinksGroups.GetLoggedUserDataLinksGroup();


			// CheckDatabases
			this.stepCheckDatabases = new StepCheckDatabases();
			// The conditions short-circuit, so the DBO test runs only if the DBA test passed.
			// Either failure clears the steps and the wizard has nothing to show.
			if (!stepCheckDatabases.TestConnectionsDBAs(false, true, datalink, null) 
				|| !stepCheckDatabases.TestConnectionsDBOs(false, true, datalink, null))
			{
				ClearSteps();
				return ;
			}


			// This move is undone by OnQuit, which compares the same two workgroups.
			if (currentWorkgroup != datalink.DataLinksGroup)
			{
				instance.DataLinksGroups.MoveNTAccount(loggedUser.NTAccount, currentWorkgroup, datalink.DataLinksGroup);
			}


			// On vérifie si le modèle courant correspond au modèle à déployer
			StepModels stepModels = null;
			// Only DBO links with a factory get a models step. Before the step is built, the
			// factory resets the default scenario and checks logical unit locations on the link's
			// properties.
			if (datalink.IsDBO() && datalink.DatabaseFactory != null)
			{
				stepModels = new StepModels();

				// Check the scenario
				datalink.DatabaseFactory.SetDefaultScenario(datalink.DBProperties);

				//	Check the new logical unit if exists
				datalink.DatabaseFactory.CheckLogicalUnitsDefaultLocation(datalink.DBProperties, datalink.DBProperties.DBA);

				stepModels.DataLink = datalink;
				stepModels.Caption = datalink.Product.FriendlyName;
				// The pending operation is computed once here, when steps load, and is the one
				// executed later.
				stepModels.ModelOperation = datalink.GetModelOperationToBeExecuted();
				stepModels.OnValidate += new OnValidateHandler(stepModels_OnValidate);
				stepModels.OnExecution += new OnExecutionHandler(stepModels_OnExecution);
			}


			// Assigning the link may throw. Any failure clears the steps, even though the account
			// may already have been moved into the link's workgroup.
			try
			{
				this.stepCheckDatabases.Datalink = datalink;
			}
			catch
			{
				ClearSteps();
				return ;
			}


			// Les étapes à afficher
			ArrayList steps = new ArrayList();
			steps.Add(stepCheckDatabases);
			if (stepModels != null)
				steps.Add(stepModels);

			// The ArrayList holds one step, or two when a models step exists, and is copied into
			// the typed array that the base LoadSteps expects.
			Step[] myAlignment = new Step[steps.Count];
			steps.CopyTo(myAlignment);
			LoadSteps(myAlignment , null);
		}

		/// <summary>
		/// Blocks moving past the models step until the step reports the user is authorized.
		/// </summary>
		private bool stepModels_OnValidate(Step step)
		{
			return ((StepModels)step).IsUserAuthorizedToProceed;
		}

		/// <summary>
		/// Runs the models step. New logical units are checked, the model operation and product
		/// data run in the step's transaction, and for one product data type default users are
		/// seeded afterwards. Progress messages from the link are relayed to the wizard while this
		/// runs.
		/// </summary>
		protected void stepModels_OnExecution(Step step)
		{
			StepModels stepModels = (StepModels)step;
			BLEItemDataLink dataLink = stepModels.DataLink;
			ShowProgressMessage(stepModels.ModelOperation);
			try
			{
				// Subscribed here and removed in finally, so repeated runs do not stack handlers.
				dataLink.Message += new MessageHandler(Database_Message);

				dataLink.DatabaseFactory.CheckDatabaseNewLogicalUnits(dataLink.databaseProperties);

				dataLink.Execute(stepModels.ModelOperation, stepModels.Transaction);
				if (stepModels.ProductData != null)
				{
					ShowProgressMessage(stepModels.ProductData);
					dataLink.ImportProductData(stepModels.ProductData, stepModels.Transaction);

					// Compared by full type name, so only that exact type triggers seeding; a
					// subclass would not.
					if (stepModels.ProductData.GetType().FullName.Equals("MibeVio.Database.ProductDataCS"))
					{
                        MibeVio.Environment.ResourceManager resource = new MibeVio.Environment.ResourceManager();
                        // Add all profile & user if needed
                        string administrators = resource.GetString("UMAPI.Administrators") ;
                        string users = resource.GetString("UMAPI.Users") ;
						int rowcount = 0 ;

						ADODB.Connection cnn = new ADODB.Connection();
							ADODB.Command cmd = new ADODB.Command();
							ADODB.Recordset rs = null ;
							Object cn = Type.Missing ;

						try
						{
							// A separate ADO connection opened with the DBO connection string only
							// counts rows in the UMAPI users table.
							cnn.Open(dataLink.ConnectionStringDBO, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified) ;

								cmd.ActiveConnection = cnn ;
								string sql = "SELECT count(*) AS CNT FROM " + UMAPILib.Schema.TBL_UMAPI_USERS.Name ;
								cmd.CommandText = sql ;

								object parameters = Type.Missing ;
								rs = (ADODB.Recordset)cmd.Execute(out cn, ref parameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified) ;

							// Example: a freshly created model has no users, so CNT is 0 and the
							// seeding block below runs; any existing user skips seeding entirely.
							rowcount = (int)rs["CNT"];

							rs.Close() ;
							cnn.Close() ;
						}
						catch(System.Runtime.InteropServices.COMException e)
						{
							// On either exception type the connection is closed if still open, and
							// the error is rethrown with only its message.
							if (cnn != null)
								if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
									cnn.Close() ;
							throw new Exception(e.Source, e.Message);
						}
						catch(System.Exception e)
						{
							if (cnn != null)
								if (cnn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
									cnn.Close() ;
							throw new Exception(e.Source, e.Message);
						}

						if (rowcount == 0)
						{
							UMAPIUser userObj = new UMAPIUser() ;
							// Opens the UMAPI session that dbObj.Open and the user objects created
							// below use.
							userObj.Login("login", "");

							UMAPIDatabase dbObj = new UMAPIDatabase() ;
							dbObj.Open(userObj) ;

							UMAPIProfiles profs = (UMAPIProfiles)dbObj.Profiles ;
							UMAPIProfile profile = new UMAPIProfile() ;
							profile.Description = "" ;
							profile.Code = administrators;
							profile.Active = "1" ;
							profile.DefaultLang = GarteRia.LoggedUser.GetInstance().GetLang() ;
							profile.GrantStatusC = UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusEnable ;

							bool profileExists = false;

							// Profiles are matched on Code. An existing administrators profile is
							// reused as is, so the new profile's settings and the grant below
							// apply only when it is created.
							for(int i = 0; i < profs.Count; i++)
							{
								UMAPIProfile p = (UMAPIProfile) profs[i];
								if (p.Code == profile.Code)
								{
									profileExists = true;
									profile = p;
									break;
								}
							}

							if (!profileExists)
							{
								profs.Add(profile) ;
								profile.Grant(600, UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusEnable) ;
							}

							// Création du compte utilisateur appelant XCS Authentify
							UMAPIUsers users2 = (UMAPIUsers)profile.Users ;
							// The account running the wizard becomes an administrator under the
							// profile, with enterprise authentication and the logged user's
							// language.
							var user = new UMAPIUser()
							{
								Code               = GarteRia.LoggedUser.GetInstance().NTAccount,
								User               = userObj,
								SecurityLevel      = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator,
								AuthenticationType = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.UmapiUserAuthenticationEnterprise,
								Lang               = GarteRia.LoggedUser.GetInstance().GetLang(),
								Description        = "",
								Active             = "1",
								EMail              = "",
							};
							users2.Add(user);




							// Création du compte utilisateur de support
							var userXRT = new UMAPIUser()
							{
								Code                  = "SUPPORT",
								User                  = userObj,
								SecurityLevel         = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator,
								AuthenticationType    = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.UmapiUserAuthenticationDatabase,
								Lang                  = GarteRia.LoggedUser.GetInstance().GetLang(),
								Description           = "",
								Active                = "1",
								EMail                 = "",
							};
							userXRT.ValidTillDate  = DateTime.Now.AddDays(1);
							((UMAPIUserDesc)userXRT).m_Password = new UMAPILib.CPassword("<PASSWORD_PLACEHOLDER>", true);
							users2.Add(userXRT);

							// Only reached on the seeding path; the UMAPI database is closed after
							// both accounts are added.
							dbObj.Close() ;
						}
					}
				}
			}
			catch(System.Exception e)
			{
				// The step is refreshed before the error is rethrown so it shows the database's
				// current state; the base wizard handles the rethrown error.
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
		/// Restores the original workgroup. It mirrors the move made in LoadSteps, using the same
		/// comparison.
		/// </summary>
		protected override void OnQuit()
		{
			if (currentWorkgroup != datalink.DataLinksGroup)
			{
				// On remet le compte de l'utilisateur dans le groupe d'origine
				BLEDatabase.GetInstance().DataLinksGroups.MoveNTAccount(GarteRia.LoggedUser.GetInstance().NTAccount, datalink.DataLinksGroup, currentWorkgroup);
			}
		}
	}
}
