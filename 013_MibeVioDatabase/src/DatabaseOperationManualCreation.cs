/*
 * Registers a database whose creation is packaged rather than performed. Execute records the data
 * link with only the DBO account, links the logged-on NT account to it and asks the factory to
 * build an install package; on failure, the data link is removed and the exception rethrown. The
 * model operation handed back is the factory's manual creation operation, without the
 * compatibility and existence checks of direct creation, and CheckConnection does nothing.
 */
using System.Collections.Generic;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Affect the execute method by creating the database
	/// </summary>
	public class DatabaseOperationManualCreation : DatabaseOperation
	{
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public DatabaseOperationManualCreation ( DatabaseFactory databaseFactory, Product product )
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

		public virtual ModelOperationManualCreation ModelManualCreation
		{
			get
			{
				return databaseFactory.ModelManualCreation;
			}
		}

		public override BLEItemDataLink Execute(BLEItemDataLinksGroup dataLinksGroup, DatabaseProperties databaseProperties)
		{
            BLEItemDataLink dl = null;
			try
			{
				dl = dataLinksGroup.DataLinks.Add(this.product, this.databaseFactory.Provider, databaseProperties);

                log.DebugFormat("DBO:{0}", databaseProperties.DBO.Name);
                BLEItemDBAccount dbo = dl.Add(DBAccount.DBO, databaseProperties.DBO);
				// The logged-on account is looked up in this group's NT accounts rather than in
				// the global BLEDatabase instance.
				BLEItemNTAccount loggedUser = dataLinksGroup.NTAccounts.Find(BLEDatabase.LoggedUserNTAccount);
				dbo.AddReference(loggedUser);

				databaseFactory.CreateDatabaseInstallPackage(dl, databaseProperties);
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
            return this.ModelManualCreation;
        }
        /// <summary>
        /// Empty: a manual creation tests no connection here.
        /// </summary>
        public override void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
        }
	}
}
