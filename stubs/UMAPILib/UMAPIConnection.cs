// Stand-in for UMAPILib's UMAPIConnection: opens the OLE DB connection string of a data link
// ("Provider=...;Data Source=...;Initial Catalog=...;" then "Integrated Security=SSPI;" or "user id=...;password=...;")
// as a MySqlConnector connection to the database server of this machine (MariaDB), the one server that stands
// for the links' SQL Server and Oracle servers: its host and port are the settings HKLM\SOFTWARE\RALDEVIO\DBServer
// Host and Port, and a Windows login is the account of its settings User and Password. An empty string opens
// the "CS" data link of the client's workgroup.
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Win32;
using MySqlConnector;
using remoteclient;

namespace UMAPILib
{
	public class UMAPIConnection : DbConnection
	{
		private readonly MySqlConnection connection;

		private UMAPIConnection(MySqlConnection connection)
		{
			this.connection = connection;
		}

		public static UMAPIConnection CreateAndOpenDbConnection()
		{
			return CreateAndOpenDbConnection("", "", true);
		}

		public static UMAPIConnection CreateAndOpenDbConnection(string connectionString, string catalog)
		{
			return CreateAndOpenDbConnection(connectionString, catalog, true);
		}

		// The catalog, when it is used and given, replaces the string's Initial Catalog.
		public static UMAPIConnection CreateAndOpenDbConnection(string connectionString, string catalog, bool useCatalog)
		{
			if (String.IsNullOrEmpty(connectionString))
			{
				ICSCache cache = new CCSCacheClass();
				connectionString = cache.GetEx("", "CS", enRetValueType.ConnStr);
				if (String.IsNullOrEmpty(catalog))
					catalog = cache.GetEx("", "CS", enRetValueType.DatabaseName);
			}
			DbConnectionStringBuilder oleDb = new DbConnectionStringBuilder();
			oleDb.ConnectionString = connectionString;
			bool windowsLogin = !oleDb.ContainsKey("user id") || oleDb.ContainsKey("Integrated Security");
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
			builder.Server = Setting("Host");
			builder.Port = UInt32.Parse(Setting("Port"));
			builder.UserID = windowsLogin ? Setting("User") : oleDb["user id"].ToString();
			builder.Password = windowsLogin ? Setting("Password") : oleDb.ContainsKey("password") ? oleDb["password"].ToString() : "";
			if (useCatalog && !String.IsNullOrEmpty(catalog))
				builder.Database = catalog;
			else if (oleDb.ContainsKey("Initial Catalog"))
				builder.Database = oleDb["Initial Catalog"].ToString();
			MySqlConnection connection = new MySqlConnection(builder.ConnectionString);
			connection.Open();
			return new UMAPIConnection(connection);
		}

		private static string Setting(string name)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\DBServer"))
			{
				object value = key == null ? null : key.GetValue(name);
				if (value == null)
					throw new InvalidOperationException("The database server setting HKLM\\SOFTWARE\\RALDEVIO\\DBServer " + name + " is not set.");
				return value.ToString();
			}
		}

		public override string ConnectionString
		{
			get { return connection.ConnectionString; }
			set { connection.ConnectionString = value; }
		}

		public override string Database
		{
			get { return connection.Database; }
		}

		public override string DataSource
		{
			get { return connection.DataSource; }
		}

		// MariaDB prefixes its version with "5.5.5-" for old replication clients: the server's own version follows.
		public override string ServerVersion
		{
			get { return connection.ServerVersion.StartsWith("5.5.5-") ? connection.ServerVersion.Substring(6) : connection.ServerVersion; }
		}

		public override ConnectionState State
		{
			get { return connection.State; }
		}

		public override void ChangeDatabase(string databaseName)
		{
			connection.ChangeDatabase(databaseName);
		}

		public override void Open()
		{
			connection.Open();
		}

		public override void Close()
		{
			connection.Close();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return connection.BeginTransaction(isolationLevel);
		}

		protected override DbCommand CreateDbCommand()
		{
			return connection.CreateCommand();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				connection.Dispose();
			base.Dispose(disposing);
		}
	}
}
