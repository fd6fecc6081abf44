/*
 * Base class for database operations bound to one factory and one product. Subclasses choose which
 * model operation applies. When the chosen operation has scripts, GetModelOperationToBeExecuted
 * deletes this product's 'Database' audit records for the current workgroup in a single
 * transaction and then marks every script as not executed. The Model* properties return null
 * unless a subclass overrides them.
 */
using System;
using System.Data.Common;
using System.Reflection;

using remoteclient;
using UMAPILib;

using log4net;

namespace MibeVio.Database
{
    /// <summary>
    /// Summary description for Operation.
    /// </summary>
    public abstract class DatabaseOperation
    {
        #region Logger
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Protected variables
        protected DatabaseFactory databaseFactory;
        protected Product product;
        #endregion

        #region PrivateGetModelOperationToBeExecuted
        /// <summary>
        /// Subclass hook. Its result must not be null, because Scripts is read from it straight
        /// away.
        /// </summary>
        protected abstract ModelOperation PrivateGetModelOperationToBeExecuted(DatabaseProperties databaseProperties);
        #endregion

        #region Execute
        public abstract BLEItemDataLink Execute(BLEItemDataLinksGroup dataLinksGroup, DatabaseProperties databaseProperties);
        public abstract void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount);
        #endregion

        #region Constructor
        public DatabaseOperation(DatabaseFactory databaseFactory, Product product)
        {
            this.product = product;
            this.databaseFactory = databaseFactory;
        }
        #endregion

        #region Properties
        public DatabaseFactory DatabaseFactory
        {
            get
            {
                return databaseFactory;
            }
        }

        public Product Product
        {
            get
            {
                return product;
            }
        }

        public virtual ModelOperationCreation ModelCreation
        {
            get
            {
                return null;
            }
        }

        public virtual ModelOperationUpdate ModelUpdate
        {
            get
            {
                return null;
            }
        }

        public virtual ModelOperationNone ModelNoOperation
        {
            get
            {
                return null;
            }
        }

        public virtual ModelOperationManualCreation ModelManualCreation
        {
            get
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Converts the value with Convert.ToString, so Product enters the SQL as its ToString
        /// text, with single quotes doubled.
        /// </summary>
        private static string EscapeSqlLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        #region GetModelOperationToBeExecuted
        public ModelOperation GetModelOperationToBeExecuted(DatabaseProperties databaseProperties)
        {
            log.Debug("GetModelOperationToBeExecuted");

            ModelOperation modelOperation = PrivateGetModelOperationToBeExecuted(databaseProperties);

            // clear script execution management
            if (modelOperation.Scripts != null)
            {
                DbConnection localCnx = null;
                DbTransaction localTrans = null;
                DbCommand localCmd = null;

                try
                {
                    // Reads the same 'CS' entry twice with different return types. The
                    // external-path form is the WORKGROUP value to match, and the managed-path
                    // form is the connection string.
                    CCSCache ccscac = new CCSCache();
                    string Tier = ccscac.GetEx("", "CS", enRetValueType.RVT_EXTERNAL_PATH);

                    localCnx = UMAPIConnection.CreateAndOpenDbConnection(ccscac.GetEx("", "CS", enRetValueType.RVT_MANAGED_PATH), "");
                    localTrans = localCnx.BeginTransaction();

                    localCmd = localCnx.CreateCommand();

                    localCmd.Transaction = localTrans;

                    // Detail rows are deleted before their parent UM_AUDIT rows. Both deletions
                    // share one transaction, so they apply together or not at all.
                    localCmd.CommandText = "DELETE FROM UM_AUDIT_EVENT_DATA WHERE AUDIT_ID IN (SELECT ID FROM UM_AUDIT WHERE SOURCE = '" + EscapeSqlLiteral(Product) + "' AND WORKGROUP='" + EscapeSqlLiteral(Tier) + "' AND CATEGORY = 'Database')";
                    localCmd.ExecuteNonQuery();

                    localCmd.CommandText = "DELETE FROM UM_AUDIT WHERE SOURCE = '" + EscapeSqlLiteral(Product) + "' AND WORKGROUP='" + EscapeSqlLiteral(Tier) + "' AND CATEGORY = 'Database'";
                    localCmd.ExecuteNonQuery();

                    localTrans.Commit();
                }
                catch (Exception ex)
                {
                    // A failure rolls back and is logged at debug level only; a failure before the
                    // transaction exists is not logged. In every case the scripts are still reset
                    // and the operation returned.
                    if (localTrans != null)
                    {
                        localTrans.Rollback();
                        log.Debug("Script Execution Management :" + ex.Message);
                    }
                }
                finally
                {
                    if (localTrans != null)
                        localTrans.Dispose();

                    if (localCmd != null)
                        localCmd.Dispose();


                    if (localCnx != null)
                    {
                        localCnx.Close();
                        localCnx.Dispose();
                    }
                }

                // Runs whether or not the audit cleanup succeeded.
                foreach (Script script in modelOperation.Scripts)
                    script.WasExecuted = false;
            }

            return modelOperation;
        }
        #endregion
    }
}
