/*
 * Abstract base for DBMS-specific factories: derived classes supply connection, availability and
 * privilege checks plus script interpreters, while this class holds the shared workflow for
 * deciding and running model operations. The constructor builds one instance of each model and
 * database operation object, bound to this factory and its product. These instances are reused, so
 * state set on them, such as ModelNoOperation.Version, is seen by every later caller. CheckModel
 * reads the installed model version and picks creation, update or no operation, and the
 * GetScriptsToExecute methods assemble script lists that ExecuteScripts hands to one interpreter
 * per script type. GetScenarii and CheckDatabaseProperties fill logical unit settings from a
 * per-product XML file and from the XL configuration table, and SetModelVersion writes the version
 * back.
 */
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using remoteclient;
using UMAPILib;

namespace MibeVio.Database {
	public abstract class DatabaseFactory {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
		
		// Implement here all operations allowed according DBMS	
		//
		// Databases and Models operations are differents
		private string scriptsFolder;
		/// <summary>
		/// Match reads this field directly, so an override of the virtual Provider property does
		/// not change which provider names are accepted.
		/// </summary>
		private	Provider		provider;
		/// <summary>
		/// Also exposed through the Product property; it supplies the model prefix used in script
		/// lookups, the scenario file name and configuration keys, and it reads the installed model
		/// version.
		/// </summary>
		public	Product			product;

		/// <summary>
		/// IsFactoryAvailable is abstract as well, so whether it calls CheckIsFactoryAvailable is
		/// decided by each derived factory.
		/// </summary>
		protected abstract bool				  CheckIsFactoryAvailable();
		public abstract bool				  IsFactoryAvailable	{ get; }
		public abstract string				  FriendlyName			{ get; }
		public abstract string[]		      ListAvailableServices();
		public abstract string[]			  ListAvailableDatabases(DatabaseProperties databaseProperties, DBAccount dbAccount);
		public abstract void		          Connect				(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase=false);
		public abstract void			      Close					();
		public abstract void			      CreateDatabase		(BLEItemDataLink dataLink, DatabaseProperties databaseProperties);
		public abstract void				  CreateDatabaseInstallPackage(BLEItemDataLink dataLink, DatabaseProperties databaseProperties);
		public abstract bool			      UserExists			(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user);
		public abstract bool			      IsSysadmin						{ get; }
		/// <summary>
		/// Unlike the other privilege checks this one has a body, so a derived factory that does
		/// not override it reports no database-creator right.
		/// </summary>
		public virtual  bool			      IsDbcreator						{ get { return false; } }
		public abstract bool			      IsDbOwner				(string initialCatalog, string user);
		public abstract DatabaseProperties    DatabaseProperties			{ get; set; }

		/// <summary>
		/// Called with the script's runtime type, so each script class can get its own interpreter;
		/// every caller in this class treats a null result as a reason to skip the script, not as
		/// an error.
		/// </summary>
		public abstract ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType);
		public abstract string			  MajorVersion			{ get; }
        public abstract bool              IsUserAuthorizedToCreateAModel(DatabaseProperties databaseProperties, DBAccount dbAccount);

		/// <summary>
		/// Returns the protected homePath field, which nothing in this class assigns; a derived
		/// factory sets the field or overrides this property.
		/// </summary>
		public virtual string HomePath { get { return homePath; } }
        public abstract bool IsTransactionModeAvailable { get; }

        // DatabaseProperties checks
        public abstract void   CheckConnection               (DatabaseProperties databaseProperties, DBAccount dbAccount);
        public abstract void   CheckDatabaseDoesNotExist     (DatabaseProperties databaseProperties);
        public abstract void   CheckDatabaseNewLogicalUnits  (DatabaseProperties databaseProperties);
        public abstract void   CheckRDBMSCompatibility       (DatabaseProperties databaseProperties);

        /// <summary>
        /// CheckLogicalUnitsDefaultLocation uses this value to fill units that have no location,
        /// and a blank result leaves them unchanged.
        /// </summary>
        public abstract string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount);
        public abstract bool IsNTAuthenticationSupported { get; }
        public abstract bool IsDBMSAuthenticationSupported { get; }

		/// <summary>
		/// Every operation object receives this factory and the product; they are created once
		/// here, and the getters below always return these same instances.
		/// </summary>
		public DatabaseFactory(Product product, string scriptsFolder, Provider provider) {
			this.provider       = provider;
			this.scriptsFolder	= scriptsFolder;
			this.product		= product;
	
			this.modelOperationCreation       = new ModelOperationCreation(this, product);
			this.modelOperationUpdate         = new ModelOperationUpdate(this, product);
            this.modelNoOperation             = new ModelOperationNone(this, product);
			this.modelOperationManualCreation = new ModelOperationManualCreation(this, product);

			this.databaseOperationCreation       = new DatabaseOperationCreation(this, product);
			this.databaseOperationAttachement    = new DatabaseOperationAttachement(this, product);
            this.databaseOperationManualCreation = new DatabaseOperationManualCreation(this, product);
		}

		#region Scripts
		// One script can't be executed directly
		// execution is processed through a scripter
		// so we have: 
		//   - script file name (path included)
		//	 - and scripter (associated for parsing and executing the file) 

		public virtual string CreateUserScriptName         { get { return "CreateUser.sql";   } }
		/// <summary>
		/// The script file names are virtual so a derived factory can point at other files; the
		/// script list methods resolve them against ScriptsFolder with "dba" as the third argument
		/// to ScriptTool.GetScript.
		/// </summary>
		public virtual string CreateDBOScriptName          { get { return "CreateDBO.sql";    } }
		public virtual string UpdateDBOScriptName          { get { return "UpdateDBO.sql";    } }
		public virtual string UpdateUserScriptName         { get { return "UpdateUser.sql";   } }
		public virtual string SetModelVersionScriptName    { get { return "SetModelVersion.sql"; } }

        /// <summary>
        /// Returns whatever the provider hands out on each read; GetScenarii reads it once per
        /// scenario from the XML file and stores each result under its own key.
        /// </summary>
        public DatabaseProperties NewDatabaseProperties { get { return Provider.NewDatabaseProperties; } }
        /// <summary>
        /// These three names are constants, not virtual properties: SetModelVersion and the logical
        /// unit script lists use them as they are for every DBMS.
        /// </summary>
        public const string csCreateXLConfiguration    = "CreateXL_Configuration.sql";
		public const string csCreateLogicalUnits       = "CreateLogicalUnits.sql";
		public const string csRegisterLogicalUnits     = "RegisterLogicalUnits.sql";
		#endregion

		// one can create a model
		private ModelOperationCreation	 modelOperationCreation;
		public    ModelOperationCreation	 ModelCreation			{ get { return this.modelOperationCreation;		   } }
		private ModelOperationManualCreation modelOperationManualCreation;
		public    ModelOperationManualCreation ModelManualCreation	{ get { return this.modelOperationManualCreation;  } }
		// one can update a model to a later one
		private ModelOperationUpdate	     modelOperationUpdate;
		public    ModelOperationUpdate	     ModelUpdate			{ get { return this.modelOperationUpdate;		   } }
		// one can check the model but there is nothing to do
		private ModelOperationNone	     modelNoOperation;
		public    ModelOperationNone	     ModelNoOperation		{ get { return this.modelNoOperation;			   } }
	
		// one can create a database outside of any model
		private DatabaseOperationCreation    databaseOperationCreation;
		private DatabaseOperationManualCreation databaseOperationManualCreation;
		private DatabaseOperationAttachement databaseOperationAttachement;
		public    DatabaseOperationCreation    DatabaseCreation   { get { return this.databaseOperationCreation;    } }
		public    DatabaseOperationManualCreation DatabaseManualCreation { get { return this.databaseOperationManualCreation; } }
		public    DatabaseOperationAttachement DatabaseAttachement { get { return this.databaseOperationAttachement; } }

		// Provider interface
		public virtual  Provider Provider						{ get { return provider; } }
		/// <summary>
		/// Holds the interpreter fetched by CreateUser(DatabaseProperties, DBAccount, string);
		/// ExecuteScripts and SetModelVersion use local interpreters and leave this field
		/// untouched.
		/// </summary>
		protected ScriptInterpreter scriptInterpreter;

		/// <summary>
		/// Besides naming the folder scripts are loaded from, this value is compared
		/// case-insensitively with the DBMS Name attribute in the scenario file, so it also selects
		/// which scenarios apply.
		/// </summary>
		public string ScriptsFolder { [System.Diagnostics.DebuggerStepThrough] get { return scriptsFolder; } }
		public override string ToString() { return this.FriendlyName; }
		// security
		// option for managing logins/users/roles
		protected string homePath;

		// panel owners (BLEItemDataLink ) are there also 
		// for finding login/user/roles
		public BLEItemDataLink Execute(BLEItemDataLinksGroup	  dataLinksGroup,
									   DatabaseOperation		  databaseOperation,
									   DatabaseProperties         databaseProperties) {
            BLEDatabase.history.InfoFormat("Workgroup:{0}. Execute database operation {1}", dataLinksGroup.Name, databaseOperation.GetType().Name);
			// The operation builds the data link from the workgroup and properties; this factory
			// is stored on the link before the account references are added.
			BLEItemDataLink dataLink = databaseOperation.Execute(dataLinksGroup, databaseProperties);
			dataLink.DatabaseFactory = this;
			// Add DBO and Admin references
			BLEItemDBAccount dba = dataLink.Find("dbo");
            // When the link has a "dbo" account, the administrators NT account and the
            // "XRTDBAdministrators" account are both attached to it; either one missing from the
            // NT account list is skipped without error.
            if (dba != null) {
                BLEItemNTAccount admins = BLEItemNTAccounts.GetInstance().Find(BLEItemNTAccount.ADMINS);
                if (admins != null) dba.AddReference(admins);
                admins = null;
                admins  =  BLEItemNTAccounts.GetInstance().Find("XRTDBAdministrators");
                if (admins  != null) dba.AddReference(admins);
            }
            dba = null;
            // Same pattern for the "users" account, which gets the "XRTUsers" NT account; a link
            // with neither account is returned with only the factory set.
            dba = dataLink.Find("users");
            if (dba != null) {
                BLEItemNTAccount users  = BLEItemNTAccounts.GetInstance().Find("XRTUsers");
                if (users   != null) dba.AddReference(users);
            }

			return dataLink;
		}

        /// <summary>
        /// Plain prefix test: with MajorVersion "12", the version string "12.0.5000" matches and
        /// "11.0.2100" does not; derived factories can override it for other version formats.
        /// </summary>
        virtual protected bool MatchDBMSVersion(string version) { return version.StartsWith(MajorVersion); }

		public bool Match(string providerName, string version) {
			// Both the provider name and the DBMS version must agree, and the version test is only
			// reached when the provider accepts the name.
			return this.provider.IsCompatibleWith(providerName) && MatchDBMSVersion(version);
		}

		/// <summary>
		/// Decides what to do with the model in the given catalog. An empty version string means
		/// nothing is installed, so creation is chosen; a version lower than ModelUpdate.Version
		/// chooses update; anything else, including an unavailable update operation, chooses no
		/// operation. A DbException while reading the version also leads to creation.
		/// </summary>
		public ModelOperation CheckModel(string connectionString, string model, string initialCatalog) {
			ModelOperation modelOperation = ModelNoOperation;

			try {
				string modelVersion				 = this.product.GetModelVersion(connectionString, initialCatalog);
	
				if (modelVersion.Length > 0) {
					// The installed version is stored on the shared no-operation object before any
					// comparison, so the warnings below and later callers can read it from
					// ModelNoOperation.
					ModelNoOperation.Version = modelVersion;
					if (!ModelUpdate.IsOperationAvailable) {
                        BLEDatabase.history.Warn("The 'update model' operation is not available");
						modelOperation = ModelNoOperation;
					} else {
						// can be something else than digits
						int[] installedModelVers = Array.ConvertAll(modelVersion.Split('.'), Convert.ToInt32);
						int[] modelVers			 = Array.ConvertAll(ModelUpdate.Version.Split('.'), Convert.ToInt32);
						
						int deltaVersion = 0;
						if ((modelVers[0] > installedModelVers[0])
							||(modelVers[0] == installedModelVers[0] && modelVers[1] > installedModelVers[1]) 
							||(modelVers[0] == installedModelVers[0]  && modelVers[1] == installedModelVers[1] 
							&&(modelVers[2] > installedModelVers[2]))
							||(modelVers[0] == installedModelVers[0]  && modelVers[1] == installedModelVers[1] 
							&& modelVers[2] == installedModelVers[2]
							&& modelVers[3] > installedModelVers[3])) 
						{
							deltaVersion = -1;
						}

						// Zero covers both equal versions and an installed model newer than the
						// update, so a newer database is left as it is rather than downgraded.
						if (deltaVersion >= 0) {
							// the model is up to date
                            BLEDatabase.history.WarnFormat("The model is up to date");
							modelOperation = ModelNoOperation;
						} else {
							// the model must be updated
                            BLEDatabase.history.WarnFormat("The model has to be updated to version:{0}", ModelUpdate.Version);
							modelOperation = ModelUpdate;
							ModelUpdate.SetScriptsToExecute(modelVersion);
						}
					}
				} else {
                    BLEDatabase.history.InfoFormat("The model {0} isn't installed", model);
					modelOperation = this.modelOperationCreation;
				}
			}
            catch (System.Data.Common.DbException dbEx) {
                // Any DbException while reading the version is logged and answered with creation,
                // the same result as an empty version string; other exception types propagate to
                // the caller.
                BLEDatabase.history.ErrorFormat(dbEx, "{0} in CheckModel: {1}", dbEx.GetType().FullName, dbEx.Message);
                return this.modelOperationCreation;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
                // the installed version isn't four dotted numbers: it is shown, nothing is run
                BLEDatabase.history.WarnFormat("The model version {0} can't be compared to version:{1}", ModelNoOperation.Version, ModelUpdate.Version);
                return ModelNoOperation;
            }
			return modelOperation;
		}
	
		#region Script
		// CreateUser
		// CreateDataType <ma2t000/xrt>/Datatypeusage.sql
		// CreateUser <ma2t000/xrt>/UsrGranPriv.sql 
		// CreateUser <ma2t000/xrt>/PowerUserGrantPriv.sql
		// CreateUser RegisterDefaultLogicalUnits

		// there is no onCommit defiend with CreateUser
		public  void CreateUser(DatabaseProperties databaseProperties, DBAccount dbAccount, string NTAccount) {
			// Scripter (for parsing scripts)
			scriptInterpreter = this.GetScriptInterpreter(databaseProperties, databaseProperties.DBA, typeof(ScriptTool));

			// The interpreter is fetched with the DBA account from the properties and kept in the
			// scriptInterpreter field; with no interpreter the call does nothing.
			if (this.scriptInterpreter != null) {
				// SQL Server syslogin must be added before any CreateUser operation
				// Oracle has the same constraint, but it's managed by Oracle6 script does it
				ScriptTool scrTool = ScriptTool.GetScript(ScriptsFolder, CreateUserScriptName, "dba");
                // No operation object is passed here, whereas ExecuteScripts passes the shared
                // no-operation instance.
                scriptInterpreter.PrepareAndExecute(scrTool, null, databaseProperties, databaseProperties.DBA, false);
			}
		}

		public Product Product { get { return product; } }
		#endregion

		/// <summary>
		/// Builds the full script list for a model operation. The type test is exact, so only
		/// ModelOperationCreation and ModelOperationUpdate themselves match; subclasses, manual
		/// creation and the no-operation case get null, which ExecuteScripts accepts as nothing to
		/// run.
		/// </summary>
		public virtual Script[] GetScriptsToExecuteByFactory(ModelOperation operation) {
            List<Script> scriptsToExec = new List<Script>();
			if (operation.GetType() == typeof(ModelOperationCreation)) {
				// Creation order is logical units first, then DBO and user creation, then the DBO
				// and user update scripts, so a fresh model also gets the two update scripts that
				// the update branch runs.
				scriptsToExec.AddRange(GetScriptsToExecuteForCreatingLogicalUnits(this.DatabaseProperties));
				scriptsToExec.AddRange(GetScriptsToExecuteForCreatingDBO(this.DatabaseProperties));
				scriptsToExec.AddRange(GetScriptsToExecuteForCreatingUser(this.DatabaseProperties));
				scriptsToExec.AddRange(GetScriptsToExecuteForUpdatingDBO(this.DatabaseProperties));
                scriptsToExec.AddRange(GetScriptsToExecuteForUpdatingUser(this.DatabaseProperties));

                return scriptsToExec.ToArray();
			} else if (operation.GetType() == typeof(ModelOperationUpdate)) {
				scriptsToExec.AddRange(GetScriptsToExecuteForUpdatingDBO(this.DatabaseProperties));
                scriptsToExec.AddRange(GetScriptsToExecuteForUpdatingUser(this.DatabaseProperties));

                return scriptsToExec.ToArray();
			}
			return null;
		}

        public Script[] GetScriptsToExecuteForCreatingDBO(DatabaseProperties databaseProperties) {

			ScriptTool    dboScript 	   = ScriptTool.GetScript(ScriptsFolder, this.CreateDBOScriptName, "dba");
            Script        latestDboUpdate = Script.GetLatestScript(ScriptsFolder, "new", this.Product.ModelPrefix, typeof(ScriptUser));

            // The array holds the DBO creation script and, when GetLatestScript finds one, the
            // latest "new" script for the product's model prefix as a second entry; the length
            // test decides whether the second slot is filled. Example: a found latest script gives
            // length 2, otherwise the length is 1.
            Script[] scriptsToExec         = new Script[1+(latestDboUpdate != null ? 1 : 0)];
			int idx                        = 0;
			scriptsToExec[idx++]           = dboScript;
			if (scriptsToExec.Length == 2) { 
				scriptsToExec[idx++]  = latestDboUpdate; 
			}
			return scriptsToExec;
		}

		public Script[] GetScriptsToExecuteForCreatingUser(DatabaseProperties databaseProperties) {

            ScriptTool    userScript      = ScriptTool.GetScript(ScriptsFolder, this.CreateUserScriptName, "dba");
            // Looks up the latest script with the same arguments as the DBO list and appends it
            // after the user creation script when one is found.
            Script        latestUserUpdate = Script.GetLatestScript(ScriptsFolder, "new", this.Product.ModelPrefix, typeof(ScriptUser));

            Script[]      scriptsToExec   = new Script[1 + (latestUserUpdate != null ? 1 : 0)];
			int idx                       = 0;
			scriptsToExec[idx++]          = userScript;
			if (scriptsToExec.Length == 2) { 
				scriptsToExec[idx++]        = latestUserUpdate; 
			}

			return scriptsToExec;
		}

        public Script[] GetScriptsToExecuteForUpdatingDBO(DatabaseProperties databaseProperties) {
			ScriptTool    dboUpdateScript = ScriptTool.GetScript(ScriptsFolder, this.UpdateDBOScriptName, "dba");

			// A missing update script yields an empty array instead of a null entry, so the
			// creation and update lists simply leave it out when their ranges are added.
			if (dboUpdateScript == null) return new Script[0];
			Script[]      scriptsToExec   = new Script[1];
			int idx                       = 0;
			scriptsToExec[idx++]          = dboUpdateScript;

			return scriptsToExec;
		}

        public Script[] GetScriptsToExecuteForUpdatingUser(DatabaseProperties databaseProperties) {
			ScriptTool    userUpdateScript = ScriptTool.GetScript(ScriptsFolder, this.UpdateUserScriptName, "dba");

			// Same rule as the DBO update: with no script file the result is an empty array.
			if (userUpdateScript == null) return new Script[0];
			Script[]      scriptsToExec    = new Script[1];
			int idx                        = 0;
			scriptsToExec[idx++]           = userUpdateScript;

			return scriptsToExec;
		}

		/// <summary>
		/// Returns the logical unit creation script named by csCreateLogicalUnits;
		/// CreateLogicalUnits only runs it when at least one unit is updatable.
		/// </summary>
		public Script[] GetScriptsToExecuteForCreatingLogicalUnits(DatabaseProperties databaseProperties) {
			ScriptTool    libCreateScript  = ScriptTool.GetScript(ScriptsFolder, DatabaseFactory.csCreateLogicalUnits, "dba");

			Script[]      scriptsToExec    = new Script[1];
			int idx                        = 0;
			scriptsToExec[idx++]           = libCreateScript;

			return scriptsToExec;
		}

		/// <summary>
		/// Registration is not part of GetScriptsToExecuteByFactory; in this class it is reached
		/// through RegisterLogicalUnits, which runs it with DBO credentials.
		/// </summary>
		public Script[] GetScriptsToExecuteForRegisteringLogicalUnits(DatabaseProperties databaseProperties) {
			ScriptTool    libRegisterScript = ScriptTool.GetScript(ScriptsFolder, DatabaseFactory.csRegisterLogicalUnits, "dba");

			Script[]      scriptsToExec      = new Script[1];
			int idx                          = 0;
			scriptsToExec[idx++]             = libRegisterScript;

			return scriptsToExec;
		}

		/// <summary>
		/// This wrapper and the three that follow run their list with DBA credentials; scripts
		/// already marked as executed are skipped by ExecuteScripts.
		/// </summary>
		public void CreateDBO(DatabaseProperties databaseProperties) {
            ExecuteScripts(databaseProperties, GetScriptsToExecuteForCreatingDBO(databaseProperties), false);
        }

		public void CreateUser(DatabaseProperties databaseProperties) {
			ExecuteScripts(databaseProperties, GetScriptsToExecuteForCreatingUser(databaseProperties), false);
		}

		public void UpdateDBO(DatabaseProperties databaseProperties) {
            ExecuteScripts(databaseProperties, GetScriptsToExecuteForUpdatingDBO(databaseProperties), false);
		}

		public void UpdateUser(DatabaseProperties databaseProperties) {
			ExecuteScripts(databaseProperties, GetScriptsToExecuteForUpdatingUser(databaseProperties), false);
		}

        /// <summary>
        /// Creation runs before registration, so registration, executed as DBO, comes after any
        /// logical units created under the DBA account.
        /// </summary>
        public void CreateAndRegisterLogicalUnits(DatabaseProperties databaseProperties) {
            CreateLogicalUnits(databaseProperties);
            RegisterLogicalUnits(databaseProperties);
        }

        public void CreateLogicalUnits(DatabaseProperties databaseProperties) {
            // Looks for any updatable logical unit; if none is updatable, no creation script runs
            // at all. Example: units flagged false, false, true stop the loop at the third and the
            // script runs.
            bool atLeastUpdatable = false;
            foreach (DatabaseProperties.LogicalUnit lu in databaseProperties.LogicalUnits) {
                if (lu.Updatable) { atLeastUpdatable = true; break; }
            }
            if (atLeastUpdatable) { ExecuteScripts(databaseProperties, GetScriptsToExecuteForCreatingLogicalUnits(databaseProperties), false); }
        }

		public void RegisterLogicalUnits(DatabaseProperties databaseProperties) {
            ExecuteScripts(databaseProperties, GetScriptsToExecuteForRegisteringLogicalUnits(databaseProperties), true);
		}

        /// <summary>
        /// Runs each script in order through an interpreter chosen by the script's runtime type.
        /// credentialsDBO selects the DBO account instead of the DBA account, both for fetching the
        /// interpreter and for executing. A null array does nothing.
        /// </summary>
        private void ExecuteScripts(DatabaseProperties databaseProperties, Script[] scripts, bool credentialsDBO){
            if (scripts != null) {
                foreach (Script script in scripts) {
                    // Scripts already flagged as executed are skipped, so a script object
                    // appearing in several lists runs once, provided the interpreter sets that
                    // flag.
                    if (!script.WasExecuted) {
                        Script _script = script;
                        ScriptInterpreter scripter = this.GetScriptInterpreter(databaseProperties, (credentialsDBO ? databaseProperties.DBO : databaseProperties.DBA), _script.GetType());
                        if (scripter != null) {
                            // The shared no-operation object is passed as the operation, together
                            // with this factory; a null interpreter leaves the script unexecuted
                            // without an error.
                            scripter.PrepareAndExecute(_script, modelNoOperation, databaseProperties, this, (credentialsDBO ? databaseProperties.DBO : databaseProperties.DBA), false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an install batch instead of touching the database: a header ending in pause, then
        /// each DBO creation script prepared by its interpreter and added to the batch. The batch
        /// is closed in the finally block even when a step throws.
        /// </summary>
        public void CreateDBOInstallPackage(BLEItemDataLink dataLink, DatabaseProperties databaseProperties) {
            InstallBatch installBatch = new InstallBatch(BLEDatabase.PackagePath);
            try
            {
            installBatch.WriteLine("echo This batch file has been automatically generated by fenvatec.exe");
            installBatch.WriteLine("echo ");
            installBatch.WriteLine("echo SQL Scripts may contain macros enclosed by '<' and '>' characters");
            installBatch.WriteLine("echo such as <XRT_LOGIN> or <XRT_PASSWORD>.");
            installBatch.WriteLine("echo Be careful to update them before executing this bach file.");
            installBatch.WriteLine("pause");
            installBatch.WriteLine("echo Creation of the '{0}' schema", dataLink.Product.Name);
            Script[] scripts = this.GetScriptsToExecuteForCreatingDBO(databaseProperties);
            foreach (Script script in scripts) {
                ScriptInterpreter scripter = GetScriptInterpreter(databaseProperties, databaseProperties.DBA, script.GetType());
                if (scripter != null) {
                    BLEItemDBAccount dba = dataLink.Find("dbo");
                    BLEDatabase.history.DebugFormat("DBO:{0}", dba.Name);
                    // Prepare gets no operation and no factory and nothing is executed; the
                    // prepared script's path is what goes into the batch, listed under its file
                    // name.
                    Script sqlScript = scripter.Prepare(script, null, databaseProperties, null, false);
                    // The account passed here carries the literal names DBA_LOGIN and DBA_PASSWORD
                    // with SQL Server authentication instead of real credentials.
                    installBatch.AddScript(scripter, Path.GetFileName(sqlScript.Path),
                                                     sqlScript.Path,
                                                     databaseProperties,
                                                     new DBAccount("DBA_LOGIN", "DBA_PASSWORD", remoteclient.enAuthorizationType.AUTH_SQLSERVER));
                }
            }
            }
            finally
            {
                installBatch.Close();
            }
        }

        /// <summary>
        /// Returns the model's own properties plus every scenario defined for this DBMS in the
        /// product's scenario file, in first-seen order. Names are compared in lower case: a
        /// scenario from the file with the same name replaces the entry already stored but keeps
        /// its position.
        /// </summary>
        public DatabaseProperties[] GetScenarii(DatabaseProperties modelDatabaseProperties) {
            // dbProps maps the lower-cased scenario name to its properties and dbKeys maps the
            // same name to the order it was first seen, because Hashtable enumeration order is not
            // defined and the result array is filled by those indexes.
            Hashtable dbProps = new Hashtable();
            Hashtable dbKeys = new Hashtable();
            int       dbKeyCount = 0;

			string scenario = modelDatabaseProperties.Scenario.ToLower();
			dbProps[scenario] = modelDatabaseProperties;
            // The model's own scenario always takes index 0.
            dbKeys[scenario] = dbKeyCount++;
			string location = "";
			// Only the first logical unit's location is kept; it is copied later to every unit of
			// every scenario returned.
			if (modelDatabaseProperties.LogicalUnits[0] != null) {
				location = modelDatabaseProperties.LogicalUnits[0].Location;
			}
            try {
                XmlTextReader xmlReader = null;

                // The file is named after the product's model prefix inside BLEDatabase.DBMSPath;
                // when it does not exist only the model's own entry is returned.
                string file = String.Format(@"{0}\{1}Scenarii.xml", BLEDatabase.DBMSPath, product.ModelPrefix);
                if (File.Exists(file)) {
                    xmlReader = new XmlTextReader(file);

                    XmlDocument scenariiDoc = new XmlDocument();
                    scenariiDoc.XmlResolver = null;                            // Disable access to external DTD
                    scenariiDoc.Load(xmlReader);
                    XmlNodeList    scenarioNodes = scenariiDoc.SelectNodes("//DBMS");
                    foreach (XmlNode scenarioNode in scenarioNodes) {
                        string targetDBMS = scenarioNode.Attributes["Name"].Value;
                        // Only DBMS elements whose Name equals ScriptsFolder, ignoring case,
                        // contribute scenarios.
                        if (new System.Collections.CaseInsensitiveComparer().Compare(targetDBMS, scriptsFolder) == 0) {
                            XmlNodeList scenarios = scenarioNode.SelectNodes("scenario");
                            foreach (XmlNode scenario_c in scenarios) {
                                scenario = scenario_c.Attributes["Name"].Value;
                                // Each file scenario starts from fresh provider properties with
                                // only the catalog copied from the model; its logical units are
                                // then set from the XML below.
                                DatabaseProperties databaseProperties_c = this.NewDatabaseProperties; 
                                databaseProperties_c.InitialCatalog = modelDatabaseProperties.InitialCatalog;
                                if (databaseProperties_c != null) {
                                    databaseProperties_c.Scenario = scenario;
                                    dbProps[scenario.ToLower()] = databaseProperties_c;
                                    // Example: model scenario "Default" takes key 0; a file
                                    // listing "Small" then "default" gives Small key 1, while
                                    // "default" replaces the model entry in dbProps and keeps key
                                    // 0.
                                    if (!dbKeys.Contains(scenario.ToLower())) dbKeys[scenario.ToLower()] = dbKeyCount++;
                                    XmlNodeList logicalunitNodes = scenario_c.SelectNodes("logicalunits/logicalunit");
                                    foreach (XmlNode logicalunitNode in logicalunitNodes) {
                                        DatabaseProperties.LogicalUnit logicalUnitToSet = databaseProperties_c.GetLogicalUnitByType(logicalunitNode.Attributes["type"].Value, logicalunitNode.Attributes["Name"].Value);
                                        if (logicalUnitToSet != null) {
                                            try {
                                                // Name and then every file attribute except
                                                // Physical_Name are set through reflection as
                                                // properties of the same name; an attribute with no
                                                // matching settable property, or a value that cannot
                                                // be set, is silently skipped.
                                                logicalUnitToSet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, logicalUnitToSet, new object[] { logicalunitNode.Attributes["Name"].Value });
                                            } catch { }
                                            XmlNode fileNode = logicalunitNode.SelectSingleNode("file");
                                            if (fileNode != null) {
                                                foreach (XmlAttribute attrib in fileNode.Attributes) {
                                                    try {
                                                        if (new System.Collections.CaseInsensitiveComparer().Compare(attrib.Name, "Physical_Name") != 0) {
                                                            logicalUnitToSet.GetType().InvokeMember(attrib.Name, BindingFlags.SetProperty, null, logicalUnitToSet, new object[] { attrib.Value });
                                                        }
                                                    } catch { }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (xmlReader != null) xmlReader.Close();
                }
            }
			// if the file is not present or not valid there is no exception that way
            catch { }

			// Any exception while reading the file ends parsing but keeps the scenarios collected
			// so far. The array size equals the number of names, and since dbKeys hands out one
			// index per distinct name, each slot gets filled.
			DatabaseProperties[] scenarii = new DatabaseProperties[dbProps.Count];
            foreach (DictionaryEntry dbEntry in dbProps) {
				DatabaseProperties databaseProperties = (DatabaseProperties) dbEntry.Value;
				foreach (DatabaseProperties.LogicalUnit logicalUnit in databaseProperties.LogicalUnits) {
					// Every scenario, including those from the file, gets the location taken from
					// the model's first logical unit.
					logicalUnit.Location = location;
                }
                // This test compares Scenario strings exactly, unlike the lower-cased keys; for
                // the matching entry the model's Updatable flags are copied onto the units of the
                // same type and name.
                if (modelDatabaseProperties.Scenario == databaseProperties.Scenario) {
                    foreach (DatabaseProperties.LogicalUnit modelLogicalUnit in modelDatabaseProperties.LogicalUnits) {
                        databaseProperties.GetLogicalUnitByType(modelLogicalUnit.Type, modelLogicalUnit.Name).Updatable = modelLogicalUnit.Updatable;
                    }
                }
				scenario = dbEntry.Key.ToString().ToLower();
                int entrykey = (int)dbKeys[scenario];
                scenarii[entrykey] = databaseProperties;
            }
			return scenarii;
		}

		public void CheckDatabaseProperties(DatabaseProperties databaseProperties, DBAccount dbAccount) {
			string            connectionString;
			connectionString = this.Provider.BuildConnectionString(databaseProperties, dbAccount);
            CheckDatabaseProperties(connectionString, databaseProperties);
		}

        /// <summary>
        /// provided for overload and dbms adaptation
        /// </summary>
        public virtual DatabaseProperties CheckDefaultDatabaseProperties(string connectionString, DatabaseProperties databaseProperties) {
            return databaseProperties;
        }

		/// <summary>
		/// Fills logical unit names from the XL configuration table of the catalog and marks those
		/// units as not updatable. When no row is read, including when a failure happens before the
		/// first row, CheckDefaultDatabaseProperties is called instead; the same properties object
		/// is returned, changed in place.
		/// </summary>
		public DatabaseProperties CheckDatabaseProperties(string connectionString, DatabaseProperties databaseProperties) {
			bool xlConfigExists = false;
			try {
				DbConnection    dbConn  = UMAPIConnection.CreateAndOpenDbConnection(connectionString, databaseProperties.InitialCatalog, true);

                // Default for prefixes not listed below; the second switch skips the cleanup for
                // those prefixes anyway.
                string checkVersion = "00.00.00.00";
                switch (product.ModelPrefix.ToLower()) {
                    case "un2":
                        checkVersion = Schema.PRODUCT_SPECIFIC.XL_CONFIGURATION_TRASH.U2_VERSION_TO_CHECK;
                        break;
                    case "smp":
                        checkVersion = Schema.PRODUCT_SPECIFIC.XL_CONFIGURATION_TRASH.P5_VERSION_TO_CHECK;
                        break;
                    case "bcp":
                        checkVersion = Schema.PRODUCT_SPECIFIC.XL_CONFIGURATION_TRASH.BCP_VERSION_TO_CHECK;
                        break;
                    case "pds":
                        checkVersion = Schema.PRODUCT_SPECIFIC.XL_CONFIGURATION_TRASH.PDS_VERSION_TO_CHECK;
                        break;
                    case "xrt":
                        checkVersion = Schema.PRODUCT_SPECIFIC.XL_CONFIGURATION_TRASH.CS_VERSION_TO_CHECK;
                        break;
                    default:
                        break;
                }
                switch(product.ModelPrefix.ToLower()){
                    case "un2":
                    case "smp":
                    case "bcp":
                    case "pds":
                    case "xrt":
                        // The installed version is compared to the product's threshold as a
                        // case-insensitive string, character by character, not as numbers; when it
                        // sorts lower, the extra logical unit rows are deleted before the read.
                        if (new System.Collections.CaseInsensitiveComparer().Compare(product.GetModelVersion(connectionString, databaseProperties.InitialCatalog), checkVersion) < 0) {
                            // remove logical units every time prior to AppC6.75
                            string removeLogicalUnits = String.Format("DELETE FROM {0} WHERE {1} LIKE '{3}_{2}_DATA%_NAME' AND {1} NOT IN ('{3}_{2}_DATA_NAME','{3}_{2}_DATA2_NAME'); ",
                                Schema.TBL_XL_CONFIGURATION.Name,
                                Schema.TBL_XL_CONFIGURATION.COL_APPLICATION,
                                product.ModelPrefix.ToUpper(),
                                Schema.TBL_XL_CONFIGURATION.COL_APPLICATION_VALUES.LOGICAL_UNIT);
                            // The DELETE keeps only the DATA and DATA2 name rows for this prefix;
                            // its failure is ignored so the read below still runs.
                            DbCommand queryLU = dbConn.CreateCommand(removeLogicalUnits);
                            try {
                                queryLU.ExecuteNonQuery();
                            } catch { }
                        }
                        break;
                    default:
                        break;
                }
                // Selects every configuration row whose application key starts with the logical
                // unit marker followed by the upper-case model prefix.
                string sqlSelect = String.Format(
                "SELECT * FROM " + Schema.TBL_XL_CONFIGURATION.Name
                + " WHERE " + Schema.TBL_XL_CONFIGURATION.COL_APPLICATION
                + " LIKE '" + Schema.TBL_XL_CONFIGURATION.COL_APPLICATION_VALUES.LOGICAL_UNIT + "_{0}_%'",
                product.ModelPrefix.ToUpper());
                
                DbCommand query  = dbConn.CreateCommand(sqlSelect);
                // CloseConnection makes closing the reader close dbConn as well, so the later
                // dbConn.Close has nothing left to close.
                DbDataReader rdr = query.ExecuteReader(CommandBehavior.CloseConnection);
                while (rdr.Read()) {
                    xlConfigExists = true;
                    string application_c = rdr.GetString(  (int) xl_configuration.column.APPLICATION);
		            string targetDBMS = Schema.TBL_XL_CONFIGURATION.COL_APPLICATION_VALUES.LOGICAL_UNIT + "_" + product.ModelPrefix + "_";
                    string suffix     = "_NAME";
                    // The unit type is cut from the middle of the key by removing the marker and
                    // prefix in front and "_NAME" at the end. Example: with prefix XRT, a key made
                    // of the marker, "_XRT_", "DATA2" and "_NAME" yields DATA2. A key too short
                    // for both parts throws, and the outer catch swallows it.
                    string searchedTargetDBMS = application_c.Substring(targetDBMS.Length, application_c.Length - targetDBMS.Length - suffix.Length);
                    string luName     = rdr.GetString((int) xl_configuration.column.APPVALUE); 
                    // The unit found by type and name gets the stored name and is marked not
                    // updatable, so it no longer counts in the updatable check of
                    // CreateLogicalUnits.
                    databaseProperties.GetLogicalUnitByType(searchedTargetDBMS,luName).Name = luName;
                    databaseProperties.GetLogicalUnitByType(searchedTargetDBMS,luName).Updatable = false;
                }
				rdr.Close();
				dbConn.Close();
			} catch {
			}
			// no model from 2.1.6 -> version 0.0.0.0
			// are there configured LogicalUnits (register library)
			if (!xlConfigExists) CheckDefaultDatabaseProperties(connectionString, databaseProperties);
			// The base CheckDefaultDatabaseProperties returns its input unchanged and its return
			// value is ignored above, so an override must change the passed object to have any
			// effect.
			return databaseProperties;
		}

		public void CheckLogicalUnitsDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount) {

			string location = GetLogicalUnitDefaultLocation(databaseProperties, dbAccount);

			// A blank or whitespace-only default changes nothing; otherwise only units with an
			// empty location receive it, and locations already set are kept.
			if(location.Trim().Length > 0 && databaseProperties.LogicalUnits != null) {
				foreach (DatabaseProperties.LogicalUnit l in databaseProperties.LogicalUnits) {
					if (l.Location.Length == 0) {
						l.Location = location;
					}
				}
			}
		}

		public string GetModelVersion(DatabaseProperties databaseProperties, DBAccount dbAccount) {
			string            connectionString;
			connectionString = this.Provider.BuildConnectionString(databaseProperties, dbAccount);
			return product.GetModelVersion(connectionString, databaseProperties.InitialCatalog);
		}

		/// <summary>
		/// Runs the XL configuration creation script and then the version script, both with DBO
		/// credentials and in that fixed order; a script without an interpreter is skipped.
		/// </summary>
		public void SetModelVersion(DatabaseProperties databaseProperties, DBAccount dbAccount, string version) {
            ScriptTool xlConfigurationScript = ScriptTool.GetScript(ScriptsFolder, csCreateXLConfiguration, "dbo");
			ScriptTool setModelVersionScript = ScriptTool.GetScript(ScriptsFolder, SetModelVersionScriptName, "dbo");
			Script[]   scripts = new Script[] { xlConfigurationScript, setModelVersionScript };
			
			// This is the shared no-operation instance, not a copy: setting Version here also
			// changes what ModelNoOperation reports afterwards.
			ModelOperationNone oper = modelNoOperation;
			oper.Version    = version;

			foreach (Script script in scripts) {
                ScriptInterpreter scripter = this.GetScriptInterpreter(databaseProperties, databaseProperties.DBO, script.GetType());
                if (scripter != null) {
					scripter.PrepareAndExecute(script, oper, databaseProperties, databaseProperties.DBO, false);
				}
			}
		}

		/// <summary>
		/// Writes the version row for a model directly: an INSERT is tried first and, on any
		/// failure, an UPDATE of the row with the same application key runs instead.
		/// </summary>
		public void SetModelVersion(string connectionString, string model, string version) {
            BLEDatabase.history.DebugFormat("Set version of:{0}", model);
			// The key is the upper-case model name plus "_Modele"; for model "xrt" that is
			// "XRT_Modele".
			string application   = model.ToUpper() + "_Modele";

			DbConnection dbConn  = UMAPIConnection.CreateAndOpenDbConnection(connectionString, "", false);

			try {
				string sqlInsert = String.Format(
						"INSERT INTO " + Schema.TBL_XL_CONFIGURATION.Name
						+ " ( " + Schema.TBL_XL_CONFIGURATION.COL_APPLICATION + ", " + Schema.TBL_XL_CONFIGURATION.COL_PROPERTIES
						+ " ) values ('{0}', '{1}' )", 
						EscapeLiteral(application), EscapeLiteral(version));
				dbConn.CreateCommand(sqlInsert).ExecuteNonQuery();
			} catch { 
				// A failing UPDATE is not caught here and propagates to the caller.
				string sqlVersion = String.Format(
							"UPDATE " + Schema.TBL_XL_CONFIGURATION.Name
							+ " SET " + Schema.TBL_XL_CONFIGURATION.COL_PROPERTIES + " = '{0}' WHERE "
							+ Schema.TBL_XL_CONFIGURATION.COL_APPLICATION + " = '{1}'", 
							EscapeLiteral(version), EscapeLiteral(application));
				dbConn.CreateCommand(sqlVersion).ExecuteNonQuery();
			}
            dbConn.Close();
		}

		/// <summary>
		/// Doubles single quotes so values fit inside the quoted SQL literals above; for example
		/// it's becomes it''s, and null stays null.
		/// </summary>
		private static string EscapeLiteral(string value) {
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Resets the properties, then copies onto them the values of the scenario named "default",
		/// in any case, returned by GetScenarii.
		/// </summary>
		public void SetDefaultScenario(DatabaseProperties databaseProperties) {

			databaseProperties.Reset();
			DatabaseProperties[] dbProps = this.GetScenarii(databaseProperties);
			if (dbProps != null) {
				foreach (DatabaseProperties defaultDatabaseProperties in dbProps) {
                    if (defaultDatabaseProperties.Scenario.ToLower() == "default") {
                        foreach (DatabaseProperties.LogicalUnit logicalUnit in defaultDatabaseProperties.LogicalUnits) {
                            DatabaseProperties.LogicalUnit logicalUnitToSet = databaseProperties.GetLogicalUnitByType(logicalUnit.Type, logicalUnit.Name);
                            // Every member listed by LogicalUnitAttributes is read by reflection
                            // from the default unit and written to the unit of the same type and
                            // name; null values are skipped so settings already present are not
                            // cleared.
                            foreach (System.Reflection.MemberInfo memberInfo in DatabaseProperties.LogicalUnit.LogicalUnitAttributes(logicalUnit)) {
                                object value = logicalUnit.GetType().InvokeMember(memberInfo.Name, BindingFlags.GetProperty, null, logicalUnit, null);
                                if (value != null) { logicalUnitToSet.GetType().InvokeMember(memberInfo.Name, BindingFlags.SetProperty, null, logicalUnitToSet, new object[] { value }); }
                            }
                        }
                    }
                }
			}
		}
	}
}
