/*
 * Attaches a product to an existing database instead of creating one. Execute registers a data
 * link with the DBA and a DBO-backed account. Along the way it connects as the DBO to test
 * ownership and create logical units, ignoring any failure there.
 * PrivateGetModelOperationToBeExecuted checks RDBMS compatibility, asks the factory which model
 * operation the existing schema needs, and rejects it if the DBO is not authorized.
 */
using System;
using System.Data.Common;
using System.Reflection;

using MibeVio.Types;

using log4net;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for OperationAttachement.
	/// </summary>
	public class DatabaseOperationAttachement: DatabaseOperation
	{
		#region Logger
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region Constructor
		public DatabaseOperationAttachement(DatabaseFactory databaseFactory, Product product) : base(databaseFactory, product)
		{}
		#endregion

		#region Properties
		/// <summary>
		/// The model operations come straight from the factory.
		/// </summary>
		public override ModelOperationCreation ModelCreation
		{
			get
			{
				return databaseFactory.ModelCreation;
			}
		}

		public override ModelOperationUpdate ModelUpdate
		{
			get
			{
				return databaseFactory.ModelUpdate;
			}
		}

		public override ModelOperationNone ModelNoOperation
		{
			get
			{
				return databaseFactory.ModelNoOperation;
			}
		}
		#endregion
		
		#region Execute
		public override BLEItemDataLink Execute(BLEItemDataLinksGroup dataLinksGroup, DatabaseProperties databaseProperties)
		{
      BLEDatabase.history.InfoFormat("Execute product:{0} Datasource:{1} InitialCatalog:{2}", product.Name,
        databaseProperties.Datasource, databaseProperties.InitialCatalog);

      // The data link is added to the group before any check runs, so it stays there even if later
      // steps fail.
      BLEItemDataLink dataLink = dataLinksGroup.DataLinks.Add(product, databaseFactory.Provider, databaseProperties);

			bool loginType = databaseProperties.DBA.LoginSecure;

			BLEDatabase.history.DebugFormat("DBA:{0}", databaseProperties.DBA.Name);

			dataLink.Add("dba", databaseProperties.DBA);

      bool IsDbOwner = false;

      // Connect, IsDbOwner and CreateLogicalUnits share one connection that finally closes. Any
      // exception, including one from Connect, is swallowed and leaves IsDbOwner false.
      try
      {
        databaseFactory.Connect(databaseProperties, databaseProperties.DBO);
        try
        {
          IsDbOwner = databaseFactory.IsDbOwner(databaseProperties.InitialCatalog, databaseProperties.DBO.Name);

          databaseFactory.CreateLogicalUnits(databaseProperties);
        }
        finally
        {
          databaseFactory.Close();
        }
      }
      catch
      { 
        // do nothing silently
      }

      BLEDatabase.history.DebugFormat("The user {0} is {1}dbo of the initial catalog {2}", databaseProperties.DBO.Name, 
        (IsDbOwner?"":"not "), databaseProperties.InitialCatalog);

			try 
			{
        BLEItemDBAccount itemDBAccount = null;

        // The account entry is keyed 'dbo' for an owner and by the logged-in Windows account
        // otherwise. An existing entry with that key is reused rather than added again.
        string userKey = IsDbOwner ? "dbo" : BLEDatabase.LoggedUserNTAccount;
				itemDBAccount = dataLink.Find(userKey);
				if (itemDBAccount == null)
        {
          itemDBAccount = dataLink.Add(userKey, databaseProperties.DBO);
				}
				if (itemDBAccount != null)
				{
					// Links the logged-in user's item to the account when that item exists; any
					// failure in this block is ignored.
					BLEItemNTAccount loggedUser = (BLEItemNTAccount)BLEDatabase.GetInstance().GetItem(BLEItem.GetKey(typeof(BLEItemNTAccount), BLEDatabase.LoggedUserNTAccount));
					if (loggedUser != null)
						itemDBAccount.AddReference(loggedUser);
				}
			}
			catch
			{
			}

			return dataLink;
		}
		#endregion

		#region PrivateGetModelOperationToBeExecuted
		protected override ModelOperation PrivateGetModelOperationToBeExecuted(DatabaseProperties databaseProperties)
		{
			// Throws before any model check when the server is incompatible.
			databaseFactory.CheckRDBMSCompatibility(databaseProperties);

			ModelOperation modelOperation = ModelCreation;

			// retrieve connection for DBO
        string strCnx = databaseFactory.Provider.BuildConnectionString(
          databaseProperties, databaseProperties.DBO);
        
			try
			{
          // Only DbException is wrapped as a BLEDatabaseException; other exceptions propagate
          // unchanged.
          modelOperation = databaseFactory.CheckModel(strCnx, this.Product.ModelPrefix, databaseProperties.InitialCatalog);
			}
			catch(DbException ex)
			{
        log.ErrorFormat("Exception in PrivateGetModelOperationToBeExecuted source:'{0}' message:'{1}'" + History.GetExceptionLocation(ex), ex.Source, ex.Message);
				throw new BLEDatabaseException(ex);
			}

			// check that the DBO account is authorized
			if(!modelOperation.IsUserAuthorized(databaseProperties, databaseProperties.DBO))
			{
				// The message joins the operation's full type name to the not-authorized key.
				throw new BLEDatabaseException(modelOperation.GetType().FullName + "." + __BLEDatabaseExceptions._NotAuthorized);
			}

			return modelOperation;
		}
		#endregion

		#region CheckConnection
		public override void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			// Only ScriptInterpreterException is turned into a login-failed error that names the
			// account; other exceptions pass through.
			try
			{
				databaseFactory.CheckConnection(databaseProperties, dbAccount);
			}
			catch (ScriptInterpreterException ex)
			{
				log.ErrorFormat("Exception in CheckConnection {0}-{1} source:'{2}' message:'{3}'" + History.GetExceptionLocation(ex), 
          databaseProperties.Datasource, databaseProperties.InitialCatalog, ex.Source, ex.Message);
				throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { dbAccount.Name }, ex.Message);
			}
		}
		#endregion

	}
}
