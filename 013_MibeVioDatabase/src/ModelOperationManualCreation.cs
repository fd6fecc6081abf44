/*
 * Manual creation strategy: instead of running the scripts, it writes them into an install package
 * under BLEDatabase.PackagePath and adds each script's command lines to install.bat. It reuses the
 * creation script list, ignores WasExecuted and does not stamp the model version.
 */
using System.IO;
using System.Reflection;

namespace MibeVio.Database
{
	/// <summary>
	/// Model operation that writes an install package instead of creating the model.
	/// </summary>
	public class ModelOperationManualCreation : ModelOperationCreation
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region constructors
		public ModelOperationManualCreation(DatabaseFactory databaseFactory, Product product)
		:base(databaseFactory, product)
		{
		}
		#endregion


        public override ProductData[] AvailableProductData
        {
            get
            {
                return this.product.GetAvailableProductData(this);
            }
        }

        #region accessors

        public override void  Execute(bool transaction, DatabaseProperties databaseProperties)
        {
        	log.Debug("Execute");
        	
        	InstallBatch installBatch = new InstallBatch(BLEDatabase.PackagePath);
			try
			{
			installBatch.WriteLine("rem");
		
        	foreach (Script script in this.ScriptsToExecute)
		    {
                // The interpreter is chosen for the DBO account only.
                ScriptInterpreter scriptInterpreter = this.DatabaseFactory.GetScriptInterpreter(databaseProperties, databaseProperties.DBO, script.GetType());
                if (scriptInterpreter != null)
                {
                    DBAccount dbAccount = databaseProperties.GetUser(script.ToBeExecutedBy);
                    // The script is prepared with the account named by ToBeExecutedBy, and the
                    // path of the prepared copy is what gets packaged.
                    Script checkedOutScript = scriptInterpreter.Prepare(script, this, databaseProperties, dbAccount, transaction);
                    // The command line is built for a fixed SQL Server-authenticated account, not
                    // for dbAccount.
                    installBatch.AddScript( scriptInterpreter, System.IO.Path.GetFileName( checkedOutScript.Path), checkedOutScript.Path, databaseProperties, new MibeVio.Database.DBAccount("DBA_LOGIN", "DBA_PASSWORD", remoteclient.enAuthorizationType.clSQLServer));
                }
        	}
			}
			finally
			{
				// Closing in finally flushes the batch lines written so far, even when preparing a
				// script throws.
				installBatch.Close();
			}

        }

        #endregion

    }
}
