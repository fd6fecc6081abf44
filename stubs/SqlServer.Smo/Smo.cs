// Stand-in for SQL Server Management Objects (Microsoft.SqlServer.Smo / ConnectionInfo): only the members
// that the database factories call. It works on the local MariaDB that stands for SQL Server here, through
// UMAPILib.UMAPIConnection (which maps the data link's connection string to it). MariaDB keeps its files
// itself: file groups and data/log files are kept on the objects and not sent to the server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using UMAPILib;

namespace Microsoft.SqlServer.Management.Common
{
	[Flags]
	public enum FixedServerRoles { None = 0, SysAdmin = 1, ServerAdmin = 2, SetupAdmin = 4, SecurityAdmin = 8, ProcessAdmin = 16, DBCreator = 32, DiskAdmin = 64, BulkAdmin = 128 }

	public class ServerConnection
	{
		private DbConnection connection;

		public bool LoginSecure { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string ServerInstance { get; set; }
		public string DatabaseName { get; set; }

		public bool IsOpen { get { return connection != null && connection.State == ConnectionState.Open; } }

		public void Connect()
		{
			string credentials = LoginSecure ? "Integrated Security=SSPI;" : String.Format("user id={0};password={1};", Login, Password);
			connection = UMAPIConnection.CreateAndOpenDbConnection(String.Format("Provider=SQLNCLI;Data Source={0};{1}", ServerInstance, credentials), DatabaseName ?? "", !String.IsNullOrEmpty(DatabaseName));
		}

		public void Disconnect()
		{
			if (connection != null)
				connection.Close();
			connection = null;
		}

		/// <summary>
		/// Only SysAdmin and DBCreator can be set here, read from the login's grants on every
		/// database; SMO reports the login's membership in each fixed server role.
		/// </summary>
		public FixedServerRoles FixedServerRoles
		{
			get
			{
				FixedServerRoles roles = FixedServerRoles.None;
				foreach (DataRow grant in ExecuteWithResults("SHOW GRANTS").Rows)
				{
					string text = grant[0].ToString().ToUpper();
					if (text.Contains(" ON *.*") && text.StartsWith("GRANT ALL PRIVILEGES"))
						roles |= FixedServerRoles.SysAdmin | FixedServerRoles.DBCreator;
					else if (text.Contains(" ON *.*") && text.Contains("CREATE,") )
						roles |= FixedServerRoles.DBCreator;
				}
				return roles;
			}
		}

		public DataTable ExecuteWithResults(string sql, params object[] values)
		{
			DataTable table = new DataTable();
			using (DbDataReader reader = Command(sql, values).ExecuteReader())
				table.Load(reader);
			return table;
		}

		public void ExecuteNonQuery(string sql, params object[] values)
		{
			Command(sql, values).ExecuteNonQuery();
		}

		private DbCommand Command(string sql, object[] values)
		{
			DbCommand command = connection.CreateCommand();
			command.CommandText = sql;
			foreach (object value in values)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
			return command;
		}
	}
}

namespace Microsoft.SqlServer.Management.Smo
{
	using Microsoft.SqlServer.Management.Common;

	public enum ServerLoginMode { Normal = 0, Integrated = 1, Mixed = 2, Unknown = 9 }
	public enum AuthenticationType { Instance = 1, Windows = 2, None = 4, Database = 5 }
	public enum ContainmentType { None = 0, Partial = 1 }
	public enum FileGrowthType { KB = 0, Percent = 1, None = 99 }

	public static class SmoApplication
	{
		/// <summary>No network browsing here: no server is listed</summary>
		public static DataTable EnumAvailableSqlServers()
		{
			DataTable table = new DataTable();
			// The table has only Name and Version columns and no rows; SMO's table also carries
			// the server, instance, cluster and local flags of each instance it finds.
			table.Columns.Add("Name");
			table.Columns.Add("Version");
			return table;
		}
	}

	public class Server
	{
		public ServerConnection ConnectionContext { get; private set; }
		public ServerSettings Settings { get; private set; }
		public ServerInformation Information { get; private set; }
		public ServerConfiguration Configuration { get; private set; }

		public Server()
		{
			ConnectionContext = new ServerConnection();
			Settings = new ServerSettings();
			Information = new ServerInformation(this);
			Configuration = new ServerConfiguration();
		}

		/// <summary>
		/// A new collection is queried on each read in this stub, unlike SMO, which keeps one
		/// collection on the Server until it is refreshed.
		/// </summary>
		public DatabaseCollection Databases
		{
			get
			{
				DatabaseCollection databases = new DatabaseCollection();
				foreach (DataRow row in ConnectionContext.ExecuteWithResults("SELECT SCHEMA_NAME, DEFAULT_COLLATION_NAME FROM information_schema.SCHEMATA").Rows)
					databases.Add(new Database(this, row[0].ToString(), row[1].ToString()));
				return databases;
			}
		}

		public LoginCollection Logins { get { return new LoginCollection(this); } }

		/// <summary>
		/// Only a Name column comes back in this stub; SMO's table also describes each collation.
		/// </summary>
		public DataTable EnumCollations()
		{
			DataTable table = ConnectionContext.ExecuteWithResults("SELECT COLLATION_NAME AS Name FROM information_schema.COLLATIONS");
			return table;
		}

		public class ServerSettings
		{
			/// <summary>
			/// Always Normal in this stub, whatever the server allows; SMO reads the instance's
			/// actual authentication mode.
			/// </summary>
			public ServerLoginMode LoginMode { get { return ServerLoginMode.Normal; } }
		}

		public class ServerInformation
		{
			private Server server;
			public ServerInformation(Server server) { this.server = server; }
			public string Collation { get { return server.ConnectionContext.ExecuteWithResults("SELECT @@collation_server").Rows[0][0].ToString(); } }
			public string MasterDBPath { get { return server.ConnectionContext.ExecuteWithResults("SELECT @@datadir").Rows[0][0].ToString().TrimEnd('/'); } }
		}

		public class ServerConfiguration
		{
			public ConfigProperty ContainmentEnabled { get { return new ConfigProperty(); } }
		}

		public class ConfigProperty
		{
			/// <summary>
			/// Always 0 in this stub, so contained databases read as disabled; SMO gives the value
			/// configured on the server.
			/// </summary>
			public int ConfigValue { get { return 0; } }
		}
	}

	public class LoginCollection
	{
		private Server server;
		public LoginCollection(Server server) { this.server = server; }

		public bool Contains(string name)
		{
			return server.ConnectionContext.ExecuteWithResults("SELECT User FROM mysql.user WHERE User = ?", name).Rows.Count > 0;
		}
	}

	public class DatabaseCollection : IEnumerable
	{
		private List<Database> databases = new List<Database>();

		internal void Add(Database database) { databases.Add(database); }

		public bool Contains(string name) { return this[name] != null; }

		public Database this[string name]
		{
			get { return databases.Find(d => String.Compare(d.Name, name, StringComparison.OrdinalIgnoreCase) == 0); }
		}

		public IEnumerator GetEnumerator() { return databases.GetEnumerator(); }
	}

	public class Database
	{
		public Server Parent { get; set; }
		public string Name { get; set; }
		public string Collation { get; set; }
		public ContainmentType ContainmentType { get; set; }
		public FileGroupCollection FileGroups { get; private set; }
		public List<LogFile> LogFiles { get; private set; }

		public Database()
		{
			FileGroups = new FileGroupCollection();
			LogFiles = new List<LogFile>();
		}

		internal Database(Server parent, string name, string collation) : this()
		{
			Parent = parent;
			Name = name;
			Collation = collation;
			FileGroups.Add(new FileGroup { Name = "PRIMARY", Parent = this });
		}

		/// <summary>Owner: the connected login may do everything on the database</summary>
		public bool IsDbOwner
		{
			get
			{
				foreach (DataRow grant in Parent.ConnectionContext.ExecuteWithResults("SHOW GRANTS").Rows)
				{
					string text = grant[0].ToString();
					if (text.StartsWith("GRANT ALL PRIVILEGES") && (text.Contains(" ON *.*") || text.Contains(" ON `" + Name + "`.*")))
						return true;
				}
				return false;
			}
		}

		public UserCollection Users
		{
			get
			{
				UserCollection users = new UserCollection();
				foreach (DataRow row in Parent.ConnectionContext.ExecuteWithResults("SELECT DISTINCT User FROM mysql.db WHERE Db = ?", Name).Rows)
					users.Add(new User { Name = row[0].ToString(), Login = row[0].ToString(), Parent = this, AuthenticationType = AuthenticationType.Instance });
				return users;
			}
		}

		public RoleCollection Roles { get { return new RoleCollection(this); } }

		/// <summary>
		/// ContainmentType is not sent in this stub, unlike SMO, which puts partial containment
		/// into the statement it runs.
		/// </summary>
		public void Create()
		{
			string sql = "CREATE DATABASE `" + Name.Replace("`", "``") + "`";
			if (!String.IsNullOrEmpty(Collation))
				sql += " COLLATE " + Collation;
			Parent.ConnectionContext.ExecuteNonQuery(sql);
		}
	}

	public class RoleCollection
	{
		private Database database;
		public RoleCollection(Database database) { this.database = database; }
		/// <summary>
		/// Any name gives a role in this stub, whether it exists or not; SMO's indexer gives null
		/// for a role the database lacks.
		/// </summary>
		public DatabaseRole this[string name] { get { return new DatabaseRole(database, name); } }
	}

	/// <summary>db_owner: the accounts with every right on the database; other roles: the accounts that may read it</summary>
	public class DatabaseRole
	{
		private Database database;
		private string name;
		public DatabaseRole(Database database, string name) { this.database = database; this.name = name; }

		public StringCollection EnumMembers()
		{
			string column = String.Compare(name, "db_owner", StringComparison.OrdinalIgnoreCase) == 0 ? "Drop_priv" : "Select_priv";
			StringCollection members = new StringCollection();
			foreach (DataRow row in database.Parent.ConnectionContext.ExecuteWithResults("SELECT DISTINCT User FROM mysql.db WHERE Db = ? AND " + column + " = 'Y'", database.Name).Rows)
				members.Add(row[0].ToString());
			return members;
		}
	}

	public class User
	{
		public string Name { get; set; }
		public string Login { get; set; }
		public Database Parent { get; set; }
		public AuthenticationType AuthenticationType { get; set; }
	}

	public class UserCollection : List<User>
	{
		public bool Contains(string name) { return Exists(u => u.Name == name); }
	}

	public class FileGroup
	{
		public string Name { get; set; }
		public Database Parent { get; set; }
		public List<DataFile> Files { get; private set; }
		public FileGroup() { Files = new List<DataFile>(); }
	}

	public class FileGroupCollection : List<FileGroup>
	{
		public FileGroup this[string name] { get { return Find(f => f.Name == name); } }
	}

	public class DataFile
	{
		public string Name { get; set; }
		public FileGroup Parent { get; set; }
		public string FileName { get; set; }
		public bool IsPrimaryFile { get; set; }
		public double Size { get; set; }
		public FileGrowthType GrowthType { get; set; }
		public double Growth { get; set; }
	}

	public class LogFile
	{
		public string Name { get; set; }
		public Database Parent { get; set; }
		public string FileName { get; set; }
		public double Size { get; set; }
		public FileGrowthType GrowthType { get; set; }
		public double Growth { get; set; }
	}
}
