/*
 * Drives SQL Server administration through SQLDMO COM automation: it detects the client tools from
 * the registry, lists servers, databases and collations, creates a database with its data and log
 * files, and reads logins, roles and authentication modes. Most work follows one order: Connect
 * creates an SQLDMO server object in the shared sqlServer field and logs in, the operation reads
 * that field, and Close releases it and sets it back to null. Members that read sqlServer
 * directly, such as IsSysadmin, Collation or GetRoleMembers, rely on the caller having connected
 * first. ListAvailableDatabases, CheckConnection, GetScriptInterpreter and
 * GetLogicalUnitDefaultLocation open and close the connection themselves. CheckRDBMSCompatibility
 * instead opens a plain DbConnection built from the provider's connection string.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Data;
using Util;
using MibeVio.Types;
using MibeVio.Fentelin;
using UMAPILib;

namespace MibeVio.Database
{
    ///<summary>
    /// Class DatabaseFactoryMSSQL2000 derived from DatabaseFactory
    /// Represents the DatabaseFactory of MSSQL 2000 DBMS 
    ///</summary>
    public class DatabaseFactoryMSSQL2000 : DatabaseFactory
    {
        /// <summary>
        /// Class logger for COM and unexpected errors; progress and diagnostic messages go to
        /// BLEDatabase.history instead.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region SQLDMO Member attributes

        //Main Object of SQLDMO
        private SQLDMOObject sqlServer = null;

        #endregion

        /// <summary>
        /// Computed once in the constructor and exposed through IsFactoryAvailable; it is never
        /// recomputed afterwards.
        /// </summary>
        protected bool isFactoryAvailable;

        /// <summary>
        /// Account name remembered by Connect; IsSysadmin and IsDbOwner only use it in their log
        /// messages.
        /// </summary>
        protected string dbgUser = "";

        /// <summary>
        /// The constructor of MSSQL 2000 Database Factory
        /// </summary>
        public DatabaseFactoryMSSQL2000(Product product, Provider provider) :
            base(product, "SQLServer", (provider == null) ? new ProviderMSSQLServer() : provider)
        {
            // Casts the base class's new properties object, so an instance that is not a
            // DatabasePropertiesMSSQL raises InvalidCastException here.
            databasePropertiesMSSQL = (DatabasePropertiesMSSQL)NewDatabaseProperties;
            // This virtual call runs before a subclass constructor body, so an override must not
            // depend on fields that the subclass initializes in its own constructor.
            isFactoryAvailable = CheckIsFactoryAvailable();
            // The extra SQLDMO probe runs only for this exact class and only when the registry
            // check passed; subclasses keep whatever their own CheckIsFactoryAvailable returned.
            if ((this.GetType() == typeof(DatabaseFactoryMSSQL2000)) && isFactoryAvailable)
            {
                // Creating the application object is only a presence test for the SQLDMO COM
                // library; a null result means it cannot be instantiated.
                SQLDMOObject SQLDMO = SQLDMOObject.CreateObject("SQLDMO.Application");
                if (SQLDMO != null)
                {
                    // The probe object is not kept; Connect and ListAvailableServices create their
                    // own objects when they need them.
                    SQLDMO = null;
                    isFactoryAvailable = true;
                }
                else
                {
                    BLEDatabase.history.WarnFormat("SQLDMO is not installed on this machine");
                    isFactoryAvailable = false;
                }
            }
            // Whatever the outcome, the availability is logged using this object's ToString, so
            // subclasses report under their own name.
            if (isFactoryAvailable == true)
                BLEDatabase.history.InfoFormat("{0} client tools are installed on this machine", this.ToString());
            else
                BLEDatabase.history.WarnFormat("{0} client tools are not installed on this machine", this.ToString());
        }

        /// <summary>
        /// CheckIsFactoryAvailable
        /// retuns true is Client tools SQL2000 are installed on this machine 
        /// </summary>
        /// <returns>returns true is Client tools SQL2000 are installed on this machine</returns>
        protected override Boolean CheckIsFactoryAvailable()
        {
            // Stays false when the client setup key is absent, so a missing installation yields
            // false rather than an exception.
            bool result = false;
            //SOFTWARE\Microsoft\Microsoft SQL Server\80\Tools\ClientSetup\CurrentVersion
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(@"SOFTWARE\Microsoft\Microsoft SQL Server\{0}\Tools\ClientSetup\CurrentVersion", RegistryPathDBMSVersion));

            if (key != null)
            {
                // The value is read as a string; availability is decided only by whether it is
                // non-empty, and the version text itself is just logged.
                string CurrentVersion = (string)key.GetValue("CurrentVersion");
                result = CurrentVersion.Length > 0;
                key.Close();
                BLEDatabase.history.DebugFormat("{0} version:{1}", this.ToString(), CurrentVersion);
            }
            return result;
        }

        /// <summary>
        /// RegistryPathDBMSVersion - version used by CheckIsFactoryAvailable
        /// </summary>
        protected virtual String RegistryPathDBMSVersion
        {
            // Version segment inserted into the client setup registry path by
            // CheckIsFactoryAvailable; subclasses override it to probe a different key.
            get { return ("80"); }
        }

        /// <summary>
        /// FriendlyName
        /// returns "Microsoft SQL Server 2000"
        /// </summary>
        public override string FriendlyName
        {
            get
            {
                // Display name, also used in the incompatibility error raised by
                // CheckRDBMSCompatibility.
                return "Microsoft SQL Server 2000";
            }
        }


        /// <summary>
        /// IsFactoryAvailable
        /// returns true if MSSQL 2000 database factory is available
        /// </summary>
        public override bool IsFactoryAvailable
        {
            // Returns the value cached by the constructor; it does not query the machine again.
            get { return (isFactoryAvailable); }
        }

        /// <summary>
        /// ListAvailableServices
        /// Get List Available servers in MSSQL
        /// </summary>
        /// <returns>List of available database services in MSSQL 2000</returns>
        public override String[] ListAvailableServices()
        {
            // Collects server names while enumerating; if SQLDMO is missing or the enumeration
            // fails, the list stays empty and the fallback below applies.
            ArrayList list = new ArrayList();
            SQLDMOObject SQLDMO = SQLDMOObject.CreateObject("SQLDMO.Application");
            if (SQLDMO != null)
            {
                try
                {
                    // Network enumeration of SQL Servers can fail at the COM level; both handlers
                    // below only log, so a partial list is still returned.
                    SQLDMOObject Servers = SQLDMO.ListAvailableSQLServers();

                    // SQLDMO collections are indexed from 1 to Count inclusive, which is why the
                    // loop starts at 1 and uses <=.
                    for (int i = 1; i <= Servers.Count; i++)
                    {
                        String oName = (String)Servers.Item(i).ToString();
                        if (oName != null) list.Add(oName);
                    }
                }
                catch (COMException ex)
                {
                    log.Error("System.Runtime.InteropServices.COMException in ListAvailableServices" + History.GetExceptionLocation(ex));
                }
                catch (System.Exception ex)
                {
                    log.Error("enexpected exception in ListAvailableServices" + History.GetExceptionLocation(ex));
                }
            }
            // The caller always gets at least one entry: when nothing was found, "(local)" is
            // offered, for example when SQLDMO could not be created at all.
            if (list.Count == 0)
            {
                list.Add("(local)");
            }

            // Copies the untyped ArrayList into a string array of exactly the collected size.
            String[] result = new String[list.Count];
            list.CopyTo(result);
            return (result);
        }

        /// <summary>
        /// Connect 
        /// Opens a connection to the MSSQL2000 database using the authentication (Connection string) 
        /// or the properties given as parameters
        /// </summary>
        /// <param name="databaseProperties"></param>
        /// <param name="dbAccount">
        /// </param>
        /// <param name="toDatabase"></param>
        public override void Connect(DatabaseProperties databaseProperties, DBAccount dbAccount, bool toDatabase = false)
        {
            // Only COMException is converted to a login failure below; the BLEDatabaseException
            // for a missing SQLDMO passes through unchanged.
            try
            {
                // Stored before connecting, so it names the attempted account even when the login
                // fails.
                dbgUser = dbAccount.Name;

                // A fresh server object replaces any previous one in sqlServer without closing it;
                // callers pair each Connect with Close.
                sqlServer = SQLDMOObject.CreateObject("SQLDMO.SQLServer2");
                if (sqlServer == null)
                {
                    throw new BLEDatabaseException(__BLEDatabaseExceptions._SQLDMO);
                }

                // Secure login passes empty user and password and lets the LoginSecure flag select
                // Windows authentication; otherwise the account's own credentials are sent.
                if (dbAccount.LoginSecure == true)
                {
                    sqlServer.LoginSecure = dbAccount.LoginSecure;
                    sqlServer.Connect(databaseProperties.Datasource, "", "");
                }
                else
                {
                    sqlServer.Connect(databaseProperties.Datasource, dbAccount.Name, dbAccount.Password);
                }
                try
                {
                    // Reading ConnectionID acts as a login check: if it throws, the connection is
                    // not usable and the failure is reported as a login error for this account.
                    Object o = sqlServer.ConnectionID;
                }
                catch
                {
                    throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, dbAccount.Name);
                }
            }
            catch (COMException)
            {
                throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, dbAccount.Name);
            }
        }

        /// <summary>
        /// Close 
        /// Closes the connection to the MSSQL2000 database
        /// </summary>
        public override void Close()
        {
            // Safe to call repeatedly or without a prior Connect; after closing, the field is
            // null, which IsNTAuthenticationSupported and IsDBMSAuthenticationSupported treat as
            // no connection.
            if (sqlServer != null)
            {
                sqlServer.Close();
                sqlServer = null;
            }
        }

        /// <summary>
        /// IsSystemAdministratorConnection
        /// </summary>
        /// <returns>true if active connection with system administration database rights</returns>
        public override Boolean IsSysadmin
        {
            get
            {
                // Needs an open connection from Connect; with sqlServer null this throws
                // NullReferenceException.
                bool result = (bool)sqlServer.Issysadmin;
                BLEDatabase.history.InfoFormat("Is {0} sysadmin:{1}", dbgUser, result.ToString());
                return (result);
            }
        }

        /// <summary>
        /// IsDbOwner
        /// Verify if an Id has a db_owner profile.
        /// </summary>
        /// <param name="initialCatalog">Database name</param>
        /// <param name="user">User name</param>
        /// <returns>True or false is dbowner or not.</returns>
        public override bool IsDbOwner(String initialCatalog, String user)
        {
            // Verify if the profile corresponds to a db_owner.
            Boolean result = false;
            try
            {
                // The database is looked up by name with the user passed as a second argument; any
                // failure, such as an unknown database, leaves the result false instead of
                // throwing.
                result = (Boolean)sqlServer.Databases.Item(initialCatalog, user).Isdb_owner;
            }
            catch { }
            // The log names the connected account held in dbgUser, not the user parameter.
            BLEDatabase.history.InfoFormat("Is {0} dbowner of {1}:{2}", dbgUser, initialCatalog, result.ToString());
            return (result);
        }

        /// <summary>
        /// List of databases for a user/password connection
        /// </summary>
        /// <returns>List of databases for a user/password connection</returns>
        protected virtual String[] Databases
        {
            get
            {
                // System databases are filtered out; names are lower-cased before the lookup, so
                // "Master" and "TEMPDB" are excluded as well.
                ArrayList systemDatabases = new ArrayList();
                systemDatabases.AddRange(new object[] { "master", "model", "msdb", "tempdb" });

                ArrayList availableDatabases = new ArrayList();
                // Any COM failure while enumerating is swallowed, so the result holds the
                // databases read up to that point, possibly none.
                try
                {
                    SQLDMOObject Dbs = sqlServer.Databases;
                    if (Dbs != null)
                    {
                        // SQLDMO collections run from 1 to Count inclusive.
                        for (int i = 1; i <= Dbs.Count; i++)
                        {
                            //if user is not existing the exception is catched
                            SQLDMOObject sqlDBItem = Dbs.Item(i);
                            if (sqlDBItem != null)
                            {
                                String name = (String)sqlDBItem.Name;
                                if (name != null && !systemDatabases.Contains(name.ToLower()))
                                    availableDatabases.Add(name);
                            }
                        }
                    }
                }
                catch { }
                // Returns an empty array rather than null when nothing is found or the connection
                // is not open.
                String[] result = new String[availableDatabases.Count];
                availableDatabases.CopyTo(result);
                return result;
            }
        }

        /// <summary>
        /// ListAvailableDatabases
        /// Get List Available databases on a MSSQL server
        /// </summary>
        /// <returns>List of available databases on a MSSQL server</returns>
        public override String[] ListAvailableDatabases(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            // Connect, read and Close in sequence; if Connect throws, no list is returned and
            // Close is not reached here.
            Connect(databaseProperties, dbAccount, false);
            String[] result = Databases;
            Close();
            return (result);
        }

        /// <summary>
        /// ListCollations
        /// Get List Collations on a MSSQL server
        /// </summary>
        /// <returns>List Collations on a MSSQL server</returns>
        public virtual String[] ListCollations
        {
            get
            {
                // Requires an open connection; the collation names are read from a 1-based SQLDMO
                // list and kept in server order.
                ArrayList list = new ArrayList();
                SQLDMOObject Collations = sqlServer.ListCollations();
                for (int i = 1; i <= Collations.Count; i++)
                {
                    Object o = (String)Collations.Item(i).ToString();
                    if (o != null) list.Add(o);
                }
                String[] result = new String[list.Count];
                list.CopyTo(result);
                return (result);
            }
        }

        /// <summary>
        /// Collation
        /// return Colaltion name to use
        /// </summary>
        /// <returns>Collation to use</returns>
        public virtual String Collation
        {
            // Server default collation; needs an open connection and is the fallback used by
            // GetDatabaseCollation.
            get { return (String)sqlServer.Collation; }
        }

        /// <summary>
        /// Typed backing field shared by the DatabaseProperties property; the setter casts, so
        /// assigning another properties type throws InvalidCastException.
        /// </summary>
        protected DatabasePropertiesMSSQL databasePropertiesMSSQL;
        /// <summary>
        /// Property
        /// Connection database properties
        /// </summary>
        public override DatabaseProperties DatabaseProperties { get { return (this.databasePropertiesMSSQL); } set { this.databasePropertiesMSSQL = (DatabasePropertiesMSSQL)value; } }

        /// <summary>
        /// ConvertSizeToInt32
        /// Converts the leading digits of a size to an integer
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected int ConvertSizeToInt32(String value)
        {
            // Keeps only the leading run of digits and stops at the first other character, so
            // "100MB" gives 100 and "25 %" gives 25.
            char[] chars = value.ToCharArray();
            value = "";
            foreach (char c in chars)
            {
                if (!char.IsDigit(c))
                    break;
                value += c.ToString();
            }
            // With no leading digit, such as "MB100" or an empty string, value is empty and
            // Convert.ToInt32 throws FormatException.
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// CheckDatabaseNewLogicalUnits
        /// </summary>
        /// <param name="databaseProperties"></param>
        public override void CheckDatabaseNewLogicalUnits(DatabaseProperties databaseProperties)
        {
            // Only logs; no logical unit validation is performed for this server version.
            log.Debug("Check new logical units for SQL2000");
        }

        /// <summary>
        /// AddLogicalUnit
        /// Number Of Initial Files changes
        /// </summary>
        /// <param name="oDatabase"></param>
        /// <param name="logicalUnit"></param>
        private void AddLogicalUnit(SQLDMOObject oDatabase, DatabaseProperties.LogicalUnit logicalUnit)
        {
            // Builds one data file description and attaches it to a filegroup of the database
            // being assembled; nothing is created on the server until the database is added.
            SQLDMOObject sqlDBFile = SQLDMOObject.CreateObject("SQLDMO.DBFile");

            // The file's logical name is the physical file name without its extension, for example
            // "Sales_Data.mdf" gives "Sales_Data".
            String Name = Path.GetFileNameWithoutExtension(logicalUnit.Physical_Name);
            sqlDBFile.Name = Name;

            Object registry = sqlServer.Registry;
            // A trailing backslash is appended to the caller's logical unit Location itself, so
            // the change remains visible after this call; "D:\db" becomes "D:\db\" and the
            // physical name "D:\db\Sales_Data.mdf".
            if (logicalUnit.Location.EndsWith("\\") == false) logicalUnit.Location = logicalUnit.Location + "\\";
            String physicalName = logicalUnit.Location + logicalUnit.Physical_Name;
            BLEDatabase.history.DebugFormat("DBFile physical name:{0}", physicalName);
            sqlDBFile.PhysicalName = physicalName;

            sqlDBFile.PrimaryFile = true;
            // Initial size and growth come from text settings through ConvertSizeToInt32, so only
            // their leading digits count, and a value without leading digits throws.
            int initialSize = ConvertSizeToInt32(logicalUnit.Initial_Size);
            sqlDBFile.Size = initialSize;
            sqlDBFile.FileGrowthType = 0;
            int growthSize = ConvertSizeToInt32(logicalUnit.File_Growth);
            sqlDBFile.FileGrowth = growthSize;

            SQLDMOObject oFileGroups = oDatabase.FileGroups;
            // The filegroup is named after the logical unit; when the database has no group by
            // that name, a new one is created and added before the file is attached.
            SQLDMOObject oFileGroup = oFileGroups.Item(logicalUnit.Name);
            if (oFileGroup == null)
            {
                oFileGroup = SQLDMOObject.CreateObject("SQLDMO.FileGroup");
                oFileGroup.Name = logicalUnit.Name;
                oFileGroups.Add(oFileGroup);
            }
            if (oFileGroup != null)
                oFileGroup.DBFiles.Add(sqlDBFile);
        }

        /// <summary>
        /// Create the database
        /// </summary>
        /// <param name="dataLink"></param>
        /// <param name="databaseProperties"></param>
        public override void CreateDatabase(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
        {

            // Connects as the DBA account from the properties; the connection is closed on each
            // exit shown here, before the duplicate check throws and before the follow-up steps
            // run.
            Connect(databaseProperties, databaseProperties.DBA, false);

            DatabasePropertiesMSSQL dbp = (DatabasePropertiesMSSQL)databaseProperties;

            // ArrayList.Contains uses ordinary string equality, so this check is case-sensitive,
            // unlike CheckDatabaseDoesNotExist.
            ArrayList databases = new ArrayList(Databases);
            if (databases.Contains(databaseProperties.InitialCatalog) == true)
            {
                Close();
                throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseAlreadyExists);
            }
            try
            {
                SQLDMOObject oDatabase = SQLDMOObject.CreateObject("SQLDMO.Database2");
                oDatabase.Name = databaseProperties.InitialCatalog;

                // Default data directory under the server's data root, used for the log file when
                // no DATA logical unit gives a location.
                String Path = sqlServer.Registry.SQLDataRoot + "\\DATA\\";

                // Only the DATA logical unit's file is added here; other logical units are left to
                // CreateLogicalUnits after the database exists.
                DatabaseProperties.LogicalUnit logicalUnit = databaseProperties.GetLogicalUnitByType("DATA", null);
                if (logicalUnit != null)
                    AddLogicalUnit(oDatabase, logicalUnit);

                SQLDMOObject oLogFile = SQLDMOObject.CreateObject("SQLDMO.LogFile");

                // The log file takes the catalog name plus "Log"; for catalog "Sales" with a DATA
                // location "D:\db", the path becomes "D:\db\SalesLog.ldf".
                String fileName = databaseProperties.InitialCatalog + "Log";
                oLogFile.Name = fileName;
                String path = Path;
                logicalUnit = databaseProperties.GetLogicalUnitByType("DATA", null);
                // The empty branch keeps the server default path when there is no DATA unit or its
                // location is blank; otherwise the DATA unit's trimmed location is used, with a
                // trailing backslash added.
                if ((logicalUnit == null) || (logicalUnit.Location.Trim().Length == 0))
                {
                }
                else
                {
                    path = logicalUnit.Location.Trim();
                    if (!path.EndsWith("\\"))
                        path = path + "\\";
                }
                String ldfPath = path + fileName + ".ldf";
                BLEDatabase.history.DebugFormat("LogFile physical name:{0}", ldfPath);
                oLogFile.PhysicalName = ldfPath;
                // Initial log size passed to SQLDMO as the number 2; it is not taken from any
                // setting.
                oLogFile.Size = 2;

                oDatabase.TransactionLog.LogFiles.Add(oLogFile);

                // The collation is set only when the properties give one; otherwise the server
                // applies its default.
                if (dbp.Collation != "")
                {
                    BLEDatabase.history.DebugFormat("Collation:{0}", dbp.Collation);
                    oDatabase.Collation = dbp.Collation;
                }

                SQLDMOObject oDatabases = sqlServer.Databases;
                BLEDatabase.history.DebugFormat("Add database");
                // Adding the assembled object to the server's Databases collection is the step
                // that makes SQLDMO create the database with the files and log configured above.
                oDatabases.Add(oDatabase);

                // The SQLDMO connection is released before the follow-up creation steps, which run
                // in this order: logical units, DBO, then user.
                Close();

                CreateLogicalUnits(databaseProperties);
                CreateDBO(databaseProperties);
                CreateUser(databaseProperties);
            }
            catch (COMException ex)
            {
                // COM errors are logged, the connection is closed, and the error is rethrown as a
                // plain Exception carrying only the message.
                BLEDatabase.history.ErrorFormat(ex, "Exception in CreateDatabase:{0}", ex.Message);
                Close();
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// GetScriptInterpreter
        /// </summary>
        /// <param name="databaseProperties"></param>
        /// <param name="dbAccount"></param>
        /// <param name="scriptType"></param>
        /// <returns>the ScriptInterpreter to use</returns>
        public override ScriptInterpreter GetScriptInterpreter(DatabaseProperties databaseProperties, DBAccount dbAccount, Type scriptType)
        {
            // Types are compared by simple name only; the custom tool interpreter is returned
            // without connecting to the server.
            if (typeof(ScriptModelCustomTool).Name == scriptType.Name)
            {
                return new ScriptInterpreterCustomTool();
            }
            int nPackage = 0;
            Connect(databaseProperties, dbAccount, false);
            // The package value decides the interpreter: 4 selects the osql interpreter and any
            // other value the isqlw one; the connection is closed before returning.
            nPackage = (int)sqlServer.IsPackage();
            Close();
            if (4 != nPackage)
            {
                return new ScriptInterpreterIsqlw();
            }
            return new ScriptInterpreterOsql();
        }

        /// <summary>
        /// majorVersion
        /// </summary>
        public override String MajorVersion
        {
            get
            {
                // Fixed major version string of this server generation, returned without querying
                // the server.
                return "08";
            }
        }

        /// <summary>
        /// GetDatabaseCollation
        /// </summary>
        /// <param name="initialCatalog"></param>
        /// <returns></returns>
        public virtual String GetDatabaseCollation(String initialCatalog)
        {
            // Requires an open connection; when the database is not found, the server's default
            // collation from Collation is returned.
            SQLDMOObject oDatabase = sqlServer.Databases.Item(initialCatalog);
            if (oDatabase != null)
                return (String)oDatabase.Collation;
            return Collation;
        }


        /// <summary>
        /// UserExists
        /// True if the user exists
        /// </summary>
        /// <param name="dbOperation"></param>
        /// <param name="dbProperties"></param>
        /// <param name="user"></param>
        public override bool UserExists(DatabaseOperation dbOperation, DatabaseProperties dbProperties, string user)
        {
            try
            {
                // Checks the server-level Logins collection, not the users of a particular
                // database; a lookup that throws counts as no such login.
                return sqlServer.Logins.Item(user) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// GetRoleMembers 
        /// Returns the logins of the users that are members of a role in a specified database
        /// </summary>
        /// <param name="initialCatalog">Database name</param>
        /// <param name="role">Role name</param>
        /// <returns>Logins of the role members, or null if there are none</returns>
        public virtual String[] GetRoleMembers(String initialCatalog, String role)
        {
            // Stays null when the role has no members or the database or role is not found, so
            // callers must check for null rather than an empty array.
            string[] roleMembers = null;
            // Keys are database user names and values their logins; a user found in the role but
            // not matched in Users keeps the empty string as its value.
            Hashtable htDBUsers = new Hashtable();

            SQLDMOObject oDatabase = sqlServer.Databases.Item(initialCatalog);
            if (oDatabase != null)
            {
                SQLDMOObject oDatabaseRoles = oDatabase.DatabaseRoles;
                if (oDatabaseRoles != null)
                {
                    SQLDMOObject oDatabaseRole = oDatabaseRoles.Item(role);
                    if (oDatabaseRole != null)
                    {
                        SQLDMOObject orecRole = oDatabaseRole.EnumDatabaseRoleMember();
                        if (orecRole != null)
                        {
                            // Role members come back as a result set with rows numbered from 1;
                            // column 1 holds the database user name.
                            int nbRow = (int)orecRole.Rows;

                            for (int i = 1; i <= nbRow; i++)
                            {
                                String DBName = (String)orecRole.GetColumnString((int)i, 1);
                                // add each DBUser in hastable
                                htDBUsers[DBName] = "";
                            }
                        }
                    }
                }
                // Second pass over all database users fills in the login of each user already
                // collected as a role member, so the result holds logins, not user names.
                SQLDMOObject oOwners = oDatabase.Users;
                if (oOwners != null)
                {
                    for (int i = 1; i <= oOwners.Count; i++)
                    {
                        SQLDMOObject owner = oOwners.Item(i);
                        if (owner != null)
                        {
                            String DBName = owner.Name;
                            if (htDBUsers.Contains(DBName))
                            {
                                String login = (string)owner.Login;
                                htDBUsers[DBName] = login;
                            }
                        }
                    }
                }
            }
            // all DBUsers are contained in hashtable, no more sqldmo objects
            if (htDBUsers.Count > 0)
            {
                roleMembers = new String[htDBUsers.Count];
                int i = 0;
                foreach (DictionaryEntry item in htDBUsers)
                {
                    roleMembers[i++] = item.Value.ToString();
                }
            }
            return roleMembers;
        }

        /// <summary>
        /// GetDatabaseOwners 
        /// </summary>
        /// <param name="initialCatalog">Database name</param>
        public virtual String[] GetDatabaseOwners(String initialCatalog)
        {
            // Shortcut for the built-in db_owner role; needs an open connection like
            // GetRoleMembers.
            return GetRoleMembers(initialCatalog, "db_owner");
        }

        /// <summary>
        /// GetDatabaseUsers 
        /// Loads all users that are able to connect to a specified database
        /// </summary>
        /// <param name="initialCatalog">Database name</param>
        public virtual String[] GetDatabaseUsers(String initialCatalog)
        {
            // Members of the XRT_USERS role are treated as the users allowed to connect; returns
            // null when the role is missing or empty.
            return GetRoleMembers(initialCatalog, "XRT_USERS");
        }

        /// <summary>
        /// CheckConnection
        /// </summary>
        /// <param name="databaseProperties"></param>
        /// <param name="dbAccount"></param>
        public override void CheckConnection(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            // Validates the credentials by connecting and closing; a failed login surfaces as the
            // exception thrown by Connect.
            Connect(databaseProperties, dbAccount, false);
            Close();
        }

        /// <summary>
        /// IsTransactionModeAvailable
        /// </summary>
        public override Boolean IsTransactionModeAvailable { get { return true; } }

        /// <summary>
        /// IsUserAuthorizedToCreateAModel 
        /// </summary>
        /// <param name="databaseProperties"></param>
        /// <param name="dbAccount"></param>    
        /// <returns></returns>
        public override Boolean IsUserAuthorizedToCreateAModel(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            // Authorization here means db_owner membership on the target catalog, checked through
            // IsDbOwner, which returns false instead of throwing on lookup failures.
            Boolean userAuthorized = false;

            Connect(databaseProperties, dbAccount, false);
            {
                userAuthorized = this.IsDbOwner(databaseProperties.InitialCatalog, dbAccount.Name);
            }
            BLEDatabase.history.InfoFormat("The user {0} is {1} authorized to create a model", dbAccount.Name, (userAuthorized ? "" : "not"));
            Close();

            return userAuthorized;
        }

        /// <summary>
        /// CheckRDBMSCompatibility
        /// </summary>
        /// <param name="databaseProperties"></param>
        public override void CheckRDBMSCompatibility(DatabaseProperties databaseProperties)
        {
            // Copies only the data source and connection flags into a temporary properties object
            // pointed at master, so the version check works even before the target catalog exists.
            DatabasePropertiesMSSQL dp = (databaseProperties as DatabasePropertiesMSSQL);
            DatabasePropertiesMSSQL tempDatabaseProperties = new DatabasePropertiesMSSQL();
            tempDatabaseProperties.Datasource = databaseProperties.Datasource;
            tempDatabaseProperties.InitialCatalog = "master";
            if (dp != null)
            {
                tempDatabaseProperties.IsODBCConnection = dp.IsODBCConnection;
                tempDatabaseProperties.IsAvailabilityGroup = dp.IsAvailabilityGroup;
            }
            // A DbConnection opened with the DBA credentials is used instead of SQLDMO; it is
            // closed before the version is compared, so an incompatible server leaves no open
            // connection.
            DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection(Provider.BuildConnectionString(tempDatabaseProperties, databaseProperties.DBA), "", false);
            String server_version = connection.ServerVersion;

            connection.Close();
            // MatchDBMSVersion decides compatibility from the server's version string; a mismatch
            // throws with this factory's FriendlyName.
            if (MatchDBMSVersion(server_version) == false)
                throw new BLEDatabaseException(__BLEDatabaseExceptions._DBMSNotCompatibleMSSQL, FriendlyName);
        }

        /// <summary>
        /// CheckDatabaseDoesNotExist
        /// </summary>
        /// <param name="databaseProperties"></param>  
        /// <returns></returns>
        public override void CheckDatabaseDoesNotExist(DatabaseProperties databaseProperties)
        {
            // Lists the user databases with the DBA account; system databases are excluded, so
            // their names are never reported as existing here.
            String[] Databases = ListAvailableDatabases(databaseProperties, databaseProperties.DBA);
            CaseInsensitiveComparer caseInsensitiveComparer = new CaseInsensitiveComparer();
            foreach (String database in Databases)
            {
                // CaseInsensitiveComparer makes "SALES" match an existing "Sales", so the check is
                // stricter than the one in CreateDatabase.
                if (caseInsensitiveComparer.Compare(database, databaseProperties.InitialCatalog) == 0)
                {
                    throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseAlreadyExists);
                }
            }
        }

        /// <summary>
        /// CreateDatabaseInstallPackage
        /// </summary>
        /// <param name="dataLink"></param>
        /// <param name="databaseProperties"></param>
        public override void CreateDatabaseInstallPackage(BLEItemDataLink dataLink, DatabaseProperties databaseProperties)
        {
            // Nothing
        }

        /// <summary>
        /// GetLogicalUnitDefaultLocation
        /// </summary>
        /// <param name="databaseProperties"></param>
        /// <param name="dbAccount"></param>
        /// <returns></returns>
        public override string GetLogicalUnitDefaultLocation(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            // Returns an empty string when connecting or reading the data root fails; otherwise
            // the data root followed by "\DATA\".
            String path = "";

            try
            {
                Connect(databaseProperties, dbAccount, false);
                path = sqlServer.Registry.SQLDataRoot;
                path += "\\DATA\\";
                Close();
            }
            catch
            {
            }

            return path;
        }

        /// <summary>
        /// IsNTAuthenticationSupported
        /// </summary>
        public override bool IsNTAuthenticationSupported
        {
            get
            {
                // Without an open connection, both authentication kinds are reported as supported.
                if (sqlServer == null) return true;

                // The server's login mode is obtained as a number by invoking ServerLoginMode with
                // the server name; values 1 and 2 count as Windows authentication support.
                int loginMode = int.Parse(sqlServer.Invoke("ServerLoginMode", new object[] { sqlServer.Name }).ToString());
                if ((1 == loginMode) || (2 == loginMode))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// IsDBMSAuthenticationSupported
        /// </summary>
        public override bool IsDBMSAuthenticationSupported
        {
            get
            {
                if (sqlServer == null) return true;
                // Values 0, 2 and 9 count as support for SQL Server authentication; mode 2 is
                // accepted by both properties.
                int loginMode = int.Parse(sqlServer.Invoke("ServerLoginMode", new object[] { sqlServer.Name }).ToString());
                if ((0 == loginMode) || (2 == loginMode) || (9 == loginMode))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// CheckDefaultDatabaseProperties
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="databaseProperties"></param>
        /// <returns></returns>
        public override DatabaseProperties CheckDefaultDatabaseProperties(String connectionString, DatabaseProperties databaseProperties)
        {
            // A blank catalog returns the properties unchanged without connecting.
            if (databaseProperties.InitialCatalog.Trim().Length == 0)
                return databaseProperties;
            // Any exception, including a failed connect or a logical unit lookup that returns
            // null, ends the loop at that point; units already marked stay non-updatable and Close
            // still runs.
            try
            {
                Connect(databaseProperties, databaseProperties.DBA, false);
                SQLDMOObject oDatabase = sqlServer.Databases.Item(databaseProperties.InitialCatalog);
                if (oDatabase != null)
                {
                    SQLDMOObject oFileGroups = oDatabase.FileGroups;
                    for (int i = 1; i <= oFileGroups.Count; i++)
                    {
                        SQLDMOObject oFileGroup = oFileGroups.Item(i);
                        if (oFileGroup != null)
                        {
                            string name = oFileGroup.Name;
                            //non updatable LU
                            name = name.ToUpper();
                            // Filegroup names are upper-cased and mapped to logical units: PRIMARY
                            // to type DATA, INDEX to type INDEX, DATA to type DATA2, and any other
                            // name to the unit with that name.
                            if (name == "PRIMARY")
                            {
                                databaseProperties.GetLogicalUnitByType("DATA", name).Updatable = false;
                            }
                            else if (name == "INDEX")
                                databaseProperties.GetLogicalUnitByType("INDEX", name).Updatable = false;
                            else if (name == "DATA")
                                databaseProperties.GetLogicalUnitByType("DATA2", name).Updatable = false;
                            else
                                databaseProperties.GetLogicalUnitByName(name, null).Updatable = false;
                        }
                    }
                }
            }
            catch
            {
            }
            Close();
            return databaseProperties;
        }

        /// <summary>
        /// CreateDBOScriptName
        /// </summary>
        public override string CreateDBOScriptName
        {
            // Script file names for the DBO and user steps; each of the four script-name
            // properties returns a fixed file name.
            get { return "CreateDBO2000.sql"; }
        }

        /// <summary>
        /// CreateUserScriptName
        /// </summary>
        public override string CreateUserScriptName
        {
            get { return "CreateUser2000.sql"; }
        }

        /// <summary>
        /// UpdateDBOScriptName
        /// </summary>
        public override string UpdateDBOScriptName
        {
            get { return "UpdateDBO2000.sql"; }
        }

        /// <summary>
        /// UpdateUserScriptName
        /// </summary>
        public override string UpdateUserScriptName
        {
            get { return "UpdateUser2000.sql"; }
        }
    }
}
