/*****************************************************************

CLASS:	DataBaseFactoryMSSQL2005.cs

*****************************************************************/

using System;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Security;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;

using MibeVio.Types;

using log4net;

namespace MibeVio.Database
{
	/// <summary>
	/// DatabaseFactoryMSSQL2005
	/// </summary>
	public class DatabaseFactoryMSSQL2005 : DatabaseFactoryMSSQL2000
	{
		// MEMBERS

		protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		/// <summary>
		/// Live SMO server connection shared with the derived factories: Connect sets it, Close
		/// clears it, and null means "not connected". Most members below then return a fixed
		/// default (true, false, null or "") rather than querying the server.
		/// </summary>
		protected Server sqlServer2005;
				
		/// <summary>
		/// A null provider is replaced by a ProviderSQLServer2005Native before it reaches the base
		/// constructor. The 2008, 2012 and 2014 factories use the same pattern with their own
		/// provider.
		/// </summary>
		public DatabaseFactoryMSSQL2005(Product product, Provider provider)
			: base(product, (provider == null) ? new ProviderSQLServer2005Native() : provider)
        {
        }

		// PROPERTIES
		
		protected override string RegistryPathDBMSVersion
		{
			// The 2008, 2012 and 2014 factories override this value with "100", "110" and "120".
			get { return "90"; }
		}

		/// <summary>
		/// Builds a new SMO Server and opens it at once, so a bad login fails here and not on first
		/// use. When toDatabase is true the connection targets InitialCatalog instead of the
		/// login's default database. Any exception inside the try, from construction or from
		/// Connect(), reaches the caller as _LoginFailed with the account name.
		/// </summary>
		override public void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
		{
			try
			{
				// Kept so that IsSysadmin and IsDbOwner can name the account in their history log
				// entries.
				dbgUser = dbAccount.Name;

				sqlServer2005 = new Server();
				if (sqlServer2005 == null)
					throw new BLEDatabaseException(__BLEDatabaseExceptions._SQLSMO);

				// A LoginSecure account uses Windows integrated security, so its name and password
				// are not passed to SMO.
				if (dbAccount.LoginSecure)
					sqlServer2005.ConnectionContext.LoginSecure = true;
				else
				{
					sqlServer2005.ConnectionContext.LoginSecure = false;
					sqlServer2005.ConnectionContext.Login = dbAccount.Name;
					sqlServer2005.ConnectionContext.Password = dbAccount.Password;
				}

				sqlServer2005.ConnectionContext.ServerInstance = databaseProperties.Datasource;
				if(toDatabase)
					sqlServer2005.ConnectionContext.DatabaseName = databaseProperties.InitialCatalog;
				sqlServer2005.ConnectionContext.Connect();				
			}
			catch 
			{
				throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] {dbAccount.Name});
			}
			if(sqlServer2005 != null)
				log.InfoFormat("Connected to {0}", FriendlyName);			
		}
		
		/// <summary>
		/// Does nothing when there is no connection. Setting the field to null makes every later
		/// query take its "not connected" branch until Connect is called again.
		/// </summary>
		override public void Close()
		{
			if (sqlServer2005 != null)
			{
				sqlServer2005.ConnectionContext.Disconnect();
				sqlServer2005 = null;
				log.InfoFormat("Disconnected from {0}", FriendlyName);
				GC.Collect();
			}
		}

		public override string FriendlyName
		{
			get { return "Microsoft SQL Server 2005"; }
		}

		/// <summary>
		/// Returns the inherited flag as it is; the 2012 factory overrides this to probe the
		/// registry.
		/// </summary>
		public override bool IsFactoryAvailable
		{
			get { return isFactoryAvailable; }
		}

		public override string MajorVersion
		{
			get { return "09"; }
		}

		/// <summary>
		/// Types are matched by simple Name rather than by Type identity, so any type named
		/// ScriptModelCustomTool in any namespace selects the custom tool interpreter. Every other
		/// script type gets the sqlcmd interpreter.
		/// </summary>
		public override ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
		{
			if(typeof(ScriptModelCustomTool).Name == scriptType.Name)
				return new ScriptInterpreterCustomTool();
			else
				return new ScriptInterpreterSqlCmd();
		}

		/// <summary>
		/// Asks SMO to enumerate SQL Server instances on the network. A row is kept when its
		/// Version is empty or starts with '9': "9.00.1399" is kept, "10.0.1600" is dropped. The
		/// result is never empty, because "(local)" is returned when nothing matches.
		/// </summary>
		public override string[] ListAvailableServices()
		{
			ArrayList servers = new ArrayList();

			DataTable table = SmoApplication.EnumAvailableSqlServers();
			if(table.Rows.Count > 0)
			{
				foreach(DataRow row in table.Rows)
				{
					if (row["Version"].ToString().Length == 0 || row["Version"].ToString()[0] == '9')
					{
						// SQL Server 2005 instance
						servers.Add(row["Name"]);
					}
				}
			}

			// fall back to the local server if none was found
			if(servers.Count == 0)
				servers.Add("(local)");

			string[] serverList = new string[servers.Count];
			servers.CopyTo(serverList);

			return serverList;
		}

		/// <summary>
		/// With no connection, NT authentication is assumed to be supported. Once connected, the
		/// server login mode decides: Integrated or Mixed gives true, and Normal gives false.
		/// </summary>
		public override bool IsNTAuthenticationSupported
		{
			get
			{
				if (sqlServer2005 == null)
					return true;

				ServerLoginMode serverLoginMode = sqlServer2005.Settings.LoginMode;
				if (serverLoginMode == ServerLoginMode.Integrated || serverLoginMode == ServerLoginMode.Mixed)
					return true;

				return false;
			}
		}

		/// <summary>
		/// The mirror of IsNTAuthenticationSupported: Normal or Mixed gives true, and Integrated
		/// gives false. With no connection it also returns true.
		/// </summary>
		public override bool IsDBMSAuthenticationSupported
		{
			get
			{
				if (sqlServer2005 == null)
					return true;

				ServerLoginMode serverLoginMode = sqlServer2005.Settings.LoginMode;
				if (serverLoginMode == ServerLoginMode.Normal || serverLoginMode == ServerLoginMode.Mixed)
					return true;
				return false;
			}
		}

		public override bool IsSysadmin
		{	
			get
			{
				if (sqlServer2005 == null)
					return false;

				// Only the lowest bit of the login's fixed server role flags is tested. The result
				// is logged to the history log with the account name.
				bool isSysadmin = (1 == (1 & (uint) sqlServer2005.ConnectionContext.FixedServerRoles));
				BLEDatabase.history.InfoFormat("Is {0} sysadmin:{1}", dbgUser, isSysadmin.ToString());
				return isSysadmin;
			}
		}

		public override bool IsDbcreator
		{
			// Any overlap between the connection's role flags and the DBCreator flag counts; with
			// no connection the result is false.
			get { return sqlServer2005 != null && (0 != ((uint)FixedServerRoles.DBCreator & (uint)sqlServer2005.ConnectionContext.FixedServerRoles)); }
		}

		/// <summary>
		/// Uses the SMO IsDbOwner of the named database on the current connection. A missing
		/// database or any exception leaves the result false, and every outcome is logged.
		/// </summary>
		public override bool IsDbOwner(string initialCatalog, string user)
		{
			if (sqlServer2005 == null)
				return false;

			bool isDbOwner = false;
			try
			{
				if(sqlServer2005.Databases.Contains(initialCatalog))
					isDbOwner = sqlServer2005.Databases[initialCatalog].IsDbOwner;
			}

			// Suppress certain exceptions, error cases leave isDbOwner to false
			catch{}

			BLEDatabase.history.InfoFormat("Is {0} dbowner of {1}:{2}", dbgUser, initialCatalog, isDbOwner.ToString());
			return isDbOwner;
		}

		public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
		{
			if (sqlServer2005 == null)
				return false;

			// Looks only at server-level logins; the 2012 factory overrides this to look up users
			// inside contained databases.
			return sqlServer2005.Logins.Contains(user); 
		}

		/// <summary>
		/// Maps a role's members to login names. Members start with an empty value, and only
		/// database users that match get a value. An instance-authenticated user in a non-contained
		/// database maps to its login, and a Windows user maps to its own name. Example: members
		/// app, dom\bob and r2, where app has login appLogin and r2 is not a user, give
		/// ["appLogin", "dom\bob"]. Returns null when not connected, when the catalog is missing or
		/// when the role has no members. It can return an empty array when no member resolves.
		/// </summary>
		public override string[] GetRoleMembers(string initialCatalog, string role)
		{
			//returns the list of logins that can login to server
			if (sqlServer2005 == null)
				return null;

			string[] roleMembers = null;
			if (sqlServer2005.Databases.Contains(initialCatalog))
			{
				// create a dictionary for role members
				System.Collections.Specialized.StringCollection members = sqlServer2005.Databases[initialCatalog].Roles[role].EnumMembers();
				// Keys are member names, so a name that appears twice collapses to a single entry.
				Dictionary<string, string> membersDict = new Dictionary<string, string>(members.Count);
				foreach (string member in members)
					// No value for unmatched user yet
					membersDict[member] = "";
				// Go through all users, setting value for matching key (role member) to login name or username
				foreach(Microsoft.SqlServer.Management.Smo.User user in sqlServer2005.Databases[initialCatalog].Users)
				{
					if (membersDict.ContainsKey(user.Name))
					{
						// a user with a login in a non-contained database: use the login name
						if (AuthenticationType.Instance == user.AuthenticationType && user.Parent.ContainmentType == ContainmentType.None)
							membersDict[user.Name] = user.Login;
						else if (AuthenticationType.Windows == user.AuthenticationType)
							// Use the user name for windows users
							membersDict[user.Name] = user.Name;
					}
				}
				// Populate roleMembers with login names for role members that are also users with logins
				if (membersDict.Count > 0)
				{
					List<string> members2 = new List<string>(membersDict.Count);
					// Entries that are still empty or whitespace are dropped, so a role member
					// that is not a user never appears in the result.
					foreach(KeyValuePair<string, string> kvp in membersDict)
						if(!string.IsNullOrWhiteSpace(kvp.Value))
							members2.Add(kvp.Value);
					roleMembers = members2.ToArray();
				}
			}
			return roleMembers;
		}

		/// <summary>
		/// Lists user database names. A name is lowercased before it is compared with the system
		/// list, so "Master" is excluded too. An exception during enumeration returns the names
		/// gathered so far instead of failing. Returns null when not connected.
		/// </summary>
		override protected string[] Databases
		{
			get
			{
				if (sqlServer2005 == null)
					return null;

				ArrayList dbs = new ArrayList();
				// never see system dbs
				dbs.AddRange(new object[] {"master", "model", "msdb", "tempdb"});
				
				ArrayList databases = new ArrayList();
				try
				{
					foreach(Microsoft.SqlServer.Management.Smo.Database db in sqlServer2005.Databases)
						if(!dbs.Contains(db.Name.ToLower()))
							databases.Add(db.Name);
				}
				
				// Suppress certain exceptions
				catch{}

				string[] databaseList = new string[databases.Count];
				databases.CopyTo(databaseList);

				return databaseList;
			}
		}

		public override string Collation
		{
			get
			{
				if(sqlServer2005 == null)
					return "";

				// This is the server's default collation, which CreateDatabase keeps when no
				// collation is specified.
				return sqlServer2005.Information.Collation;
			}
		}
		
		public override string[] ListCollations
		{
			get
			{
				if(sqlServer2005 == null)
					return null;

				ArrayList collations = new ArrayList();
				// Each row of the SMO collation table contributes its Name column, in table order.
				foreach(DataRow dr in sqlServer2005.EnumCollations().Rows)
					collations.Add(dr["Name"].ToString());

				string[] collationList = new string[collations.Count];
				collations.CopyTo(collationList);

				return collationList;
			}
		}

		/// <summary>
		/// Falls back to the server collation when the catalog does not exist, and to "" when not
		/// connected.
		/// </summary>
		override public string GetDatabaseCollation(string initialCatalog)
		{
			if(sqlServer2005 == null)
				return "";

			if(sqlServer2005.Databases.Contains(initialCatalog))
				return sqlServer2005.Databases[initialCatalog].Collation;
			else return Collation;
		}
		
		/// <summary>
		/// Returns the folder of the master database files with a trailing backslash. It connects
		/// only when there is no connection, and then closes again so an existing connection stays
		/// open. Any failure yields "". CreateDatabase passes nulls here and so depends on its
		/// connection already being open.
		/// </summary>
		override public string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount)
		{
			string defaultLocation = "";
			
			bool opened = false;
			try
			{ 
				if(sqlServer2005 == null)
				{
					Connect(databaseProperties, dbAccount);
					opened = true;
				}

				defaultLocation = sqlServer2005.Information.MasterDBPath + "\\";
			 }
			catch{}

			if (opened)
				Close();

			return defaultLocation;
		}

		/// <summary>
		/// For an existing database, marks each logical unit that matches one of its filegroups as
		/// not updatable. PRIMARY maps to the DATA unit, INDEX to INDEX, DATA to DATA2, and any
		/// other name is matched by unit name. A blank catalog returns the properties untouched,
		/// and errors leave them partly marked.
		/// </summary>
		override public DatabaseProperties CheckDefaultDatabaseProperties(string connectionString, DatabaseProperties databaseProperties)
		{ 
			// If database does not exists, then simply return
			if(databaseProperties.InitialCatalog.Trim().Length == 0)
				return databaseProperties;

			bool opened = false;
			try
			{
				// SQLSMO
				if(sqlServer2005 == null)
				{
					Connect(databaseProperties, databaseProperties.DBA);
					opened = true;
				}

				if (sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog))
				{
					foreach(FileGroup fg in sqlServer2005.Databases[databaseProperties.InitialCatalog].FileGroups)
					{
						if(fg != null)
						{
							// The upper() is for non-default UR
							string logicalUnitName = fg.Name;
							// Uppercasing lets a filegroup named "Primary" or "Data" match the
							// fixed names below.
							logicalUnitName = logicalUnitName.ToUpper();

							DatabaseProperties.LogicalUnit lu = null;
							if(logicalUnitName == "PRIMARY")
							{
								lu = databaseProperties.GetLogicalUnitByType("DATA", logicalUnitName);
								lu.Updatable = false;
							}
							else if(logicalUnitName == "INDEX")
							{
								lu = databaseProperties.GetLogicalUnitByType("INDEX", logicalUnitName);
								lu.Updatable = false;
							}
							else if(logicalUnitName == "DATA")
							{ 
								lu = databaseProperties.GetLogicalUnitByType("DATA2", logicalUnitName);
								lu.Updatable = false;
							}
							else
							{
								lu = databaseProperties.GetLogicalUnitByName(logicalUnitName);
								if(lu != null)
									lu.Updatable = false;
							}
						}
					}
				}
			}
			// Suppress certain exceptions
			catch{}

			if(opened)
				Close();

			return databaseProperties;
		}

		/// <summary>
		/// Steps in order: connect if needed, refuse an existing name, add the DATA file group and
		/// a log file, and apply the collation. Then the subclass hook runs, the database is
		/// created and the connection is closed. The logical units, DBO and user are created last.
		/// Only COM exceptions are caught, and they are rethrown as a plain Exception carrying the
		/// same message.
		/// </summary>
		override public void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
		{
			bool opened = false;
			if(sqlServer2005 == null)
			{
				Connect(databaseProperties, databaseProperties.DBA);
				opened = true;
			}

			// The cast throws InvalidCastException for properties that are not
			// DatabasePropertiesMSSQL.
			DatabasePropertiesMSSQL databasePropertiesMSSQL = (DatabasePropertiesMSSQL) databaseProperties;	// Has potential collation

			// The connection opened here is closed before throwing, so a rejected name leaves the
			// connection state as it was on entry.
			if (sqlServer2005.Databases.Contains(databaseProperties.InitialCatalog))
			{
				if(opened)
					Close();
				throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseAlreadyExists);
			}

			try
			{
				Microsoft.SqlServer.Management.Smo.Database database = new Microsoft.SqlServer.Management.Smo.Database();
				database.Parent = sqlServer2005;
				database.Name = databaseProperties.InitialCatalog;

				string defaultLocation = GetLogicalUnitDefaultLocation(null, null);

				DatabaseProperties.LogicalUnit luData = databaseProperties.GetLogicalUnitByType("DATA");
				if(luData != null)
					AddLogicalUnit(database, luData);

				LogFile logfile = new LogFile();
				
				// For catalog "Sales" the log is named "SalesLog", so with location D:\Data the
				// file becomes D:\Data\SalesLog.ldf.
				string logFileName   = databaseProperties.InitialCatalog + "Log";
				logfile.Name = logFileName;
				logfile.Parent = database;

				// sql and database server may be different sometimes. in that case, do not accept location user specified, 
				// since database files reside on the db machine and sql machine might have a different file system
				string logFileLocation = defaultLocation;
				// The log goes into the DATA unit's location when that location is not blank;
				// otherwise it goes into the master database folder.
				DatabaseProperties.LogicalUnit luLog = databaseProperties.GetLogicalUnitByType("DATA");
				if(luLog != null && luLog.Location.Trim().Length > 0)
				{
					logFileLocation = luLog.Location.Trim();
					if(!logFileLocation.EndsWith("\\"))
						logFileLocation += "\\";
				}

				string logFilePhysicalName = logFileLocation + logFileName + ".ldf";
				BLEDatabase.history.DebugFormat("LogFile physical name:{0}", logFilePhysicalName);

				logfile.FileName = logFilePhysicalName;
				// SMO sizes are in KB: 2 * 1024 = 2048 KB, which is a 2 MB log that grows in fixed
				// 2 MB steps.
				logfile.Size = 2 * 1024;	//2MB
				logfile.GrowthType = FileGrowthType.KB;
				logfile.Growth = 2 * 1024;
				database.LogFiles.Add(logfile);

				// Collation update
				if(databasePropertiesMSSQL.Collation != "")
				{
					BLEDatabase.history.DebugFormat("Collation:{0}", databasePropertiesMSSQL.Collation);
					database.Collation = databasePropertiesMSSQL.Collation;
				}

				BLEDatabase.history.DebugFormat("Add database");
				// Runs before Create() because properties such as containment must be set before
				// the database exists; the 2012 factory uses this hook.
				SetFactorySpecificDatabaseProperties(database, databaseProperties);
				database.Create();
				
				if(opened)
					Close();

				// These steps run only after Create() has succeeded.
				CreateLogicalUnits(databaseProperties);
				CreateDBO(databaseProperties);
				CreateUser(databaseProperties);
			}
			catch (System.Runtime.InteropServices.COMException comException)
			{
				BLEDatabase.history.ErrorFormat(comException, "Exception in CreateDatabase:{0}", comException.Message);
				if(opened)
					Close();
				throw new Exception(comException.Message);
			}
		}

		/// <summary>
		/// Does nothing here; the 2012 factory sets partial containment through this hook.
		/// </summary>
		protected virtual void SetFactorySpecificDatabaseProperties(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties databaseProperties)
		{
			// For overriding in derived factories
		}

		// Privates

		private void AddLogicalUnit(Microsoft.SqlServer.Management.Smo.Database database, DatabaseProperties.LogicalUnit logicalUnit)
		{	//should get called for data, data2 and index

			// first create filegroup
			FileGroup fg = database.FileGroups[logicalUnit.Name];
			// A file group that is not yet in the database is created and added, so a name already
			// present is reused.
			if(fg == null)
			{
				fg = new FileGroup();
				fg.Name = logicalUnit.Name;
				fg.Parent = database;
				database.FileGroups.Add(fg);
			}

			// Now create datafile
			Microsoft.SqlServer.Management.Smo.DataFile datafile = new Microsoft.SqlServer.Management.Smo.DataFile();
			// The logical file name is the physical name without its extension: "Sales_Data.mdf"
			// gives "Sales_Data".
			string datafileLogicalName = System.IO.Path.GetFileNameWithoutExtension(logicalUnit.Physical_Name);
			datafile.Name = datafileLogicalName;
			datafile.Parent = fg;

			// Make sure that location has a last '\'
			if(!logicalUnit.Location.EndsWith("\\"))
				logicalUnit.Location = logicalUnit.Location + "\\";

			// The trailing backslash has just been written back into the caller's logical unit, so
			// the caller's Location changes as well.
			string datafilePhysicalName = logicalUnit.Location + logicalUnit.Physical_Name;
			BLEDatabase.history.DebugFormat("DBFile physical name:{0}", datafilePhysicalName);

			datafile.FileName = datafilePhysicalName;
			datafile.IsPrimaryFile = true;
			int initialSizeInKbytes = ConvertSizeToInt32(logicalUnit.Initial_Size);	//CONVERT: in MB
			// A converted value of 10 gives Size 10240, which SMO reads as KB, or 10 MB;
			// File_Growth is scaled the same way.
			datafile.Size = initialSizeInKbytes * 1024;

			datafile.GrowthType = FileGrowthType.KB;
			int fileGrowthInKbytes = ConvertSizeToInt32(logicalUnit.File_Growth);
			datafile.Growth = fileGrowthInKbytes * 1024;
			if(fg != null)
				fg.Files.Add(datafile);
		}

		/// <summary>
		/// The 2008 factory keeps these 2005 script names, and the 2012 factory replaces all four.
		/// </summary>
		override public string UpdateDBOScriptName
		{
			get { return "UpdateDBO2005.sql"; }
		}
		
		override public string UpdateUserScriptName
		{
			get { return "UpdateUser2005.sql"; }
		}

		override public string CreateDBOScriptName
		{
			get { return "CreateDBO2005.sql"; }
		}
		
		override public string CreateUserScriptName
		{
			get { return "CreateUser2005.sql"; }
		}
	}
}
