/*
 * Base strategy for applying a set of SQL scripts to a database model. Execute first updates the
 * DBO and user accounts, then runs each script not yet executed, using the account named by its
 * ToBeExecutedBy. Interpreter messages are relayed through the Message event, and the model
 * version is recorded in the database after the last script of each version. Subclasses supply the
 * scripts and override the authorization, availability and product data answers, which default
 * here to false, false and null.
 */
using System;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// Base strategy of an operation on a database model.
	/// </summary>
	public abstract class ModelOperation
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region constructors
		public ModelOperation(DatabaseFactory databaseFactory, Product product)
		{
			this.product = product;
			this.databaseFactory = databaseFactory;
		}
		#endregion
		#region members
		protected DatabaseFactory databaseFactory;
		/// <summary>
		/// A reference on the product
		/// </summary>
		protected Product product;

        private string version = "";
        protected string currentVersion = "";

		/// <summary>
		/// Filled by subclasses; ScriptsToExecute returns this field directly, not the Scripts
		/// property.
		/// </summary>
		protected Script[] scripts;
		/// <summary>
		/// Get the scripts to be executed
		/// </summary>
		public virtual Script[] Scripts
		{
			get
			{
                return this.scripts;
			}
		}
		/// <summary>
		/// Get the scripts to be executed
		/// </summary>
		public virtual Script[] ScriptsToExecute
		{
			// Because this reads the field, a subclass that fills scripts lazily in Scripts, as
			// ModelOperationCreation does, needs Scripts to be read before Execute.
			get
			{
				return this.scripts;
			}
		}

		/// <summary>
		/// Verify if the current user
		/// </summary>
		/// <param name="databaseProperties"></param>
		/// <returns></returns>
		public virtual bool IsUserAuthorized(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			return false;
		}

		/// <summary>
		/// Verify if the creation is available
		/// i.e. scripts and version are available
		/// </summary>
		public virtual bool IsOperationAvailable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Get product data when the model is created
		/// </summary>
		/// <returns></returns>
		public virtual ProductData[] AvailableProductData
		{
			get
			{
				return null;
			}
		}


		#endregion
		#region accessors



		/// <summary>
		/// Get a reference of the database factory
		/// </summary>
		public DatabaseFactory DatabaseFactory
		{
			get
			{
				return this.databaseFactory;
			}
		}

		/// <summary>
		/// Get the product
		/// </summary>
		public Product Product
		{
			get
			{
				return this.product;
			}
		}
		
		public string Version
		{
			get{return this.version;}
			set{this.version = value;}
		}

		#region events
		public event MessageHandler Message;
		#endregion

        public string ModelTag
        {
            get
            {
                // Example: a model prefix of "abc" gives "ABC_Modele".
                return this.Product.ModelPrefix.ToUpper() + "_Modele";
            }
        }

        public string CurrentVersion
        {
            get { return this.currentVersion; }
        }

		#endregion

		#region accessors
		public virtual void Execute(bool transaction, DatabaseProperties databaseProperties)
		{
            log.Debug("Execute");
            this.DatabaseFactory.UpdateDBO(databaseProperties);
            this.DatabaseFactory.UpdateUser(databaseProperties);
            
			// Interpreters are looked up for both DBA and DBO, and a script runs only if both
			// exist.
			DBAccount[] dbAccounts = new DBAccount[] {databaseProperties.DBA, databaseProperties.DBO};
            int i = 0;
			foreach(Script script in this.ScriptsToExecute)
			{
				if (script.WasExecuted == false)
				{
					ScriptInterpreter scriptInterpreter = null;
					foreach(DBAccount dbAccount in dbAccounts)
					{
						scriptInterpreter = this.DatabaseFactory.GetScriptInterpreter(databaseProperties, dbAccount, script.GetType());
						// The loop stops at the first account without an interpreter. When both
						// lookups succeed, the interpreter kept is the DBO's, and it runs the
						// script even when the script is executed as another account.
						if (scriptInterpreter==null)
						{
							break;
						}
					}
					if (scriptInterpreter!=null)
					{
                        log.DebugFormat("The script {0} has to be executed by the {1}", script.FileName, script.ToBeExecutedBy);

                        // ToBeExecutedBy must be one of the role keys "dba", "dbo" or "users" in
                        // exact case; any other value throws.
                        DBAccount dbAccount = databaseProperties.GetUser(script.ToBeExecutedBy);
                        if (dbAccount == null)
                            throw new BLEDatabaseException(__BLEDatabaseExceptions._DBAccountUndefined + script.ToBeExecutedBy.ToUpper());

                        try
                        {
					        // The handler is attached only for this script and detached in
					        // finally, so the interpreter keeps no reference to this operation
					        // afterwards.
					        scriptInterpreter.Message += new MessageHandler(scriptInterpreter_Message);
					        scriptInterpreter.PrepareAndExecute(script, this, databaseProperties, this.DatabaseFactory, dbAccount, transaction);
                            if (string.IsNullOrEmpty(script.ModelPrefix) == false)
                            {
                                // The version is stamped once per version group, after the group's
                                // last script. Example with versions 1.0, 1.0, 1.1: nothing is
                                // stamped after the first, 1.0 after the second (the next version
                                // differs), and 1.1 after the third (the last).
                                if (i + 1 < this.ScriptsToExecute.Length && string.Compare(script.Version, ScriptsToExecute[i + 1].Version) != 0) {
                                    this.databaseFactory.SetModelVersion(databaseProperties, databaseProperties.DBO, script.Version);
                                } else if (i + 1 == this.ScriptsToExecute.Length) {
                                    this.databaseFactory.SetModelVersion(databaseProperties, databaseProperties.DBO, script.Version);
                                }
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        finally
                        {
                            scriptInterpreter.Message -= new MessageHandler(scriptInterpreter_Message);
                        }
					}
				}
                // i counts every script, executed or skipped, so it stays aligned with the
                // ScriptsToExecute index used above.
                i++;
			}
		}

		/// <summary>
		/// Forwards an interpreter message to this operation's subscribers; when there are none,
		/// nothing happens.
		/// </summary>
		protected void scriptInterpreter_Message(string message)
		{
			if(this.Message!=null)
			{
				this.Message(message);
			}
		}

		public Script[] GetScriptsToRegisterLogicalUnits()
		{
			// Two DBO tool scripts from the factory's scripts folder, configuration first and
			// registration second; the creation strategy puts them ahead of the model scripts.
			ScriptTool scriptTool1 = ScriptTool.GetScript(this.databaseFactory.ScriptsFolder, "CreateXL_Configuration.sql", DBAccount.DBO);
			ScriptTool scriptTool2 = ScriptTool.GetScript(this.databaseFactory.ScriptsFolder, "RegisterLogicalUnits.sql", DBAccount.DBO);

			return new Script[]{scriptTool1, scriptTool2};
		}

		#endregion

	}
}
