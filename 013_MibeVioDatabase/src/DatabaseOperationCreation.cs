/*
 * Creates a new database and records it as a data link. Before execution,
 * PrivateGetModelOperationToBeExecuted checks RDBMS compatibility and that the database does not
 * exist yet, then hands back the factory's creation model operation. Execute registers the data
 * link with its DBA, DBO and user accounts, links the logged-on NT account to the DBO, then asks
 * the factory to create the database. If any step throws, the half-registered data link is removed
 * before the exception propagates. CheckConnection turns script interpreter failures into a
 * login-failed database exception.
 */
using System;
using System.Collections.Generic;
using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Affect the execute method by creating the database
	/// </summary>
	public class DatabaseOperationCreation : DatabaseOperation
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public DatabaseOperationCreation ( DatabaseFactory databaseFactory, Product product )
		:base(databaseFactory, product)
		{
		}

		public override ModelOperationCreation ModelCreation
		{
			get
			{
				return databaseFactory.ModelCreation;
			}
		}

		public override BLEItemDataLink Execute(BLEItemDataLinksGroup dataLinksGroup, DatabaseProperties databaseProperties)
		{
            BLEItemDataLink dl = null;
			try
			{
                // dl is assigned first so the catch block can undo the registration; if Add itself
                // throws, dl stays null and nothing is removed.
                dl = dataLinksGroup.DataLinks.Add(this.product, this.databaseFactory.Provider, databaseProperties);

                log.DebugFormat("DBA:{0}", databaseProperties.DBA.Name);
                dl.Add(DBAccount.DBA, databaseProperties.DBA);

                log.DebugFormat("DBO:{0}", databaseProperties.DBO.Name);
                BLEItemDBAccount dbo = dl.Add(DBAccount.DBO, databaseProperties.DBO);
                
                log.DebugFormat("User:{0}", databaseProperties.User.Name);
                dl.Add(DBAccount.User, databaseProperties.User);

                // The logged-on account is optional: when it is not found, the DBO simply gets no
                // reference.
                BLEItemNTAccount loggedUser = (BLEItemNTAccount)BLEDatabase.GetInstance().GetItem(BLEItem.GetKey(typeof(BLEItemNTAccount), BLEDatabase.LoggedUserNTAccount));
                if (loggedUser != null)
                {
                    // The factory is set on the DBO's data link before the reference is added.
                    dbo.DataLink.DatabaseFactory = this.databaseFactory;
                    dbo.AddReference(loggedUser);
                }

                BLEDatabase.history.InfoFormat("Create {0} database:{1}. ", databaseFactory.FriendlyName, databaseProperties.InitialCatalog);

                // Database creation runs last, after all bookkeeping, so a failure here still
                // leads to removal of the link.
                databaseFactory.CreateDatabase(dl, databaseProperties);

			}
			catch
			{
                if (dl != null)
                {
                    dl.Remove();
                }
				throw;
			}
            return dl;
		}
        protected override ModelOperation PrivateGetModelOperationToBeExecuted(DatabaseProperties databaseProperties)
        {
            this.databaseFactory.CheckRDBMSCompatibility(databaseProperties);
            this.databaseFactory.CheckDatabaseDoesNotExist(databaseProperties);
            return this.ModelCreation;
        }
        public override void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            try
            {
                this.databaseFactory.CheckConnection(databaseProperties, dbAccount);
            }
            catch (ScriptInterpreterException eSQL)
            {
                log.ErrorFormat("Exception in CheckConnection {0}-{1} source:'{2}' message:'{3}'" + History.GetExceptionLocation(eSQL), databaseProperties.Datasource, databaseProperties.InitialCatalog, eSQL.Source, eSQL.Message);
                // The interpreter's message is kept as detail and the account name fills the
                // login-failed message; the original exception object is not attached.
                throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { dbAccount.Name }, eSQL.Message);
            }
        }
	}
}
