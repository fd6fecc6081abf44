/*
 * Adds contained database support to the SQL Server 2008 behaviour. For a non-DBA account, Connect
 * first asks whether the target catalog is contained and caches the answer in
 * DatabasePropertiesMSSQL.IsDatabaseContained. When the catalog is contained, the account connects
 * directly to it. UserExists and SetFactorySpecificDatabaseProperties read the same cached flag,
 * so they behave differently once Connect has run. Factory availability also depends on the native
 * client key in the registry.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using System.Security;
using System.Data.SqlClient;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

using log4net;

using MibeVio.Types;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for DatabaseFactoryMSSQL2012.
	/// </summary>
	public class DatabaseFactoryMSSQL2012 : DatabaseFactoryMSSQL2008
	{
		public DatabaseFactoryMSSQL2012(Product product, Provider provider)
			: base(product, (provider == null) ? new ProviderSQLServer2012Native() : provider)
		{
		}

		// PROPERTIES
		
		override public string FriendlyName
		{
			get { return "Microsoft SQL Server 2012"; }
		}

		public override bool IsFactoryAvailable
		{
			get
			{
				// A true result is kept, so the registry is read again only while the factory is
				// still unavailable.
				if (! isFactoryAvailable)
					isFactoryAvailable = CheckIsNativeClientAvailable();
				return isFactoryAvailable;
			}
		}

		protected bool CheckIsNativeClientAvailable()
		{
			bool isAvailable = false;

			// Any non-empty installedVersion value under this key counts as available, and a
			// missing key means unavailable.
			RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\SQLNCLI11");
			if (rk != null)
			{
				string version = (string)rk.GetValue("installedVersion");
				isAvailable = !string.IsNullOrEmpty(version);
				rk.Close();
				BLEDatabase.history.DebugFormat("{0} version:{1}", this.ToString(), version);
			}

			return isAvailable;
		}

		protected override string RegistryPathDBMSVersion
		{
			get { return "110"; }
		}

		public override string MajorVersion
		{
			get { return "11"; }
		}

		/// <summary>
		/// A request that already targets the database is passed straight through. A DBA account
		/// always gets a server-level connection.
		/// </summary>
		override public void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
		{
			if (toDatabase)
			{
				base.Connect(databaseProperties, dbAccount, toDatabase);
				return;
			}
			DatabasePropertiesMSSQL dpMSSQL = databaseProperties as DatabasePropertiesMSSQL;
			// Null means not yet determined, so the check runs once per properties object. For an
			// empty catalog it stays null and is retried on the next call.
			if((!dbAccount.IsDBA) && (dpMSSQL.IsDatabaseContained == null))//we obtain the get only once, if it is non-dba account
					dpMSSQL.IsDatabaseContained = IsDatabaseContained(databaseProperties);

			// A non-DBA account on a contained catalog connects to that database; when the catalog
			// is not contained or the answer is unknown, it connects at server level.
			base.Connect(databaseProperties, dbAccount, (!dbAccount.IsDBA) &&(true == dpMSSQL.IsDatabaseContained));
		}
		/// <summary>
		/// Connects as the DBA and reads the server's containment configuration, where a value of 1
		/// means enabled. The finally block always closes, including a connection the caller had
		/// already opened. Errors are logged and give false.
		/// </summary>
		public bool IsContainedDatabasesEnabled(DatabaseProperties databaseProperties)
		{
			bool isContained = false;
			try
			{
				// SQLSMO, we must login with an account that has access to all databases to check the containment
				base.Connect(databaseProperties, databaseProperties.DBA);
				isContained = (sqlServer2005.Configuration.ContainmentEnabled.ConfigValue == 1);
			}
			catch (Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "Exception in IsContainedDatabasesEnabled:{0}", e.Message);
			}
			finally
			{ 
				Close();
			}
			return isContained;
		}

		/// <summary>
		/// Returns null for a missing catalog name or on error, false for an absent or
		/// non-contained database, and true otherwise. It reuses an open connection and closes only
		/// a connection it opened itself.
		/// </summary>
		public bool? IsDatabaseContained(DatabaseProperties databaseProperties)
		{
			if (string.IsNullOrEmpty(databaseProperties.InitialCatalog))//no database, must be adding a user, just return null
				return null;
			bool? contained = null;
			bool opened = (sqlServer2005 != null) && sqlServer2005.ConnectionContext.IsOpen;
			try
			{
				if (!opened)
					base.Connect(databaseProperties, databaseProperties.DBA);
				contained = (sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog)
								&& (ContainmentType.None != sqlServer2005.Databases[databaseProperties.InitialCatalog].ContainmentType));
			}
			catch (Exception e)
			{
				BLEDatabase.history.ErrorFormat(e, "Exception in IsContainedDatabasesEnabled:{0}", e.Message);
			}
			finally
			{ 
				if (!opened)
					Close();
			}
			return contained;
		}

		/// <summary>
		/// Creation on a contained database always reports that the user is absent. Otherwise a
		/// contained database checks its own users, and every other case checks server logins.
		/// </summary>
		public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
		{
			if (sqlServer2005 == null)
				return false;
			DatabasePropertiesMSSQL dpMSSQL = dbProperties as DatabasePropertiesMSSQL;
			//if user doesn't exists, it must be a login user without contained db. 2008 handler must have returned earlier
			if ((dbOperation is DatabaseOperationCreation) && dpMSSQL.IsDatabaseContained == true)
				return false;
			//otherwise, check whether this is contained db, and if so check the user exists in the database
			if (dpMSSQL.IsDatabaseContained == true)
			{
				return sqlServer2005.Databases.Contains(dbProperties.InitialCatalog)
					&& sqlServer2005.Databases[dbProperties.InitialCatalog].Users.Contains(user); 
			}
			//if not (either null: not yet determined, or false: determined as not contained)-- check user.login
			return sqlServer2005.Logins.Contains(user); 
		}
		/// <summary>
		/// CreateDatabase calls this before Create(), so a cached true makes the new database
		/// partially contained.
		/// </summary>
		protected override void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
		{
			DatabasePropertiesMSSQL dpMSSQL = databaseProperties as DatabasePropertiesMSSQL;
			if (dpMSSQL != null && dpMSSQL.IsDatabaseContained == true)
			{
				database.ContainmentType = ContainmentType.Partial;
				BLEDatabase.history.Info ("DatabaseFactoryMSSQL2012: database ContainmentType set to Partial");
			}
		}

		/// <summary>
		/// All four script names are replaced with 2012 versions, and the 2014 factory inherits
		/// them.
		/// </summary>
		override public string UpdateDBOScriptName
		{
			get { return "UpdateDBO2012.sql"; }
		}
		
		override public string UpdateUserScriptName
		{
			get { return "UpdateUser2012.sql"; }
		}

		override public string CreateDBOScriptName
		{
			get { return "CreateDBO2012.sql"; }
		}
		
		override public string CreateUserScriptName
		{
			get { return "CreateUser2012.sql"; }
		}
	}
}
