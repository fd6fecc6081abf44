/*
 * Tests the data-link service through its COM interop classes: workgroups and their NT accounts,
 * data links with database accounts and the connection strings built from them, reloading from the
 * store with a new service object, and a real round trip on SQL Server. The constructor points the
 * service's store setting in the local-machine registry at a new temporary file. Dispose restores
 * the previous value, or deletes the setting if there was none, and removes the file. Changes
 * reach the store only through Update on the service object.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using remoteclient;
using UMAPILib;
using Xunit;

namespace Tests
{
	[CollectionDefinition("DataLinks", DisableParallelization = true)]
	public class DataLinksCollection
	{
	}

	// Each test gets an empty store of the data-link service: a temporary file set through the service's
	// setting, restored afterwards; the collection runs alone, so no other test sees it.
	[Collection("DataLinks")]
	public class DataLinksTests : IDisposable
	{
		/// <summary>
		/// Expected prefixes: CS names the catalog for data-link strings; SERVER opens the server
		/// without a catalog for creating and dropping databases.
		/// </summary>
		const string CS = "Provider=SQLNCLI11;Data Source=SRV01;Initial Catalog=XRTCS;";
		const string SERVER = "Provider=SQLNCLI11;Data Source=SRV01;";
		readonly string store = Path.Combine(Path.GetTempPath(), "xdlo-test-" + Guid.NewGuid() + ".xml");
		/// <summary>
		/// Null when the setting did not exist, so that Dispose knows to delete it rather than
		/// restore it.
		/// </summary>
		readonly object previousStore;

		public DataLinksTests()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
			{
				previousStore = key.GetValue("Store");
				key.SetValue("Store", store);
			}
		}

		public void Dispose()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
				if (previousStore == null)
					key.DeleteValue("Store", false);
				else
					key.SetValue("Store", previousStore);
			File.Delete(store);
		}

		static string Client
		{
			get { return String.Compare(Environment.MachineName, Environment.UserDomainName, true) == 0 ? Environment.UserName : Environment.UserDomainName + "\\" + Environment.UserName; }
		}

		[Fact]
		public void WorkgroupsAndTheirNTAccounts()
		{
			IDataLinksGroups groups = new CDComXDLOClass().GetRemoteXDLO().GetDLGroups();
			groups.AddNew("SALES");
			groups.AddNew("STOCK");
			// Names differ only in case, so the duplicate is refused, and Find ignores case.
			Assert.Throws<COMException>(() => groups.AddNew("sales"));
			Assert.Equal("SALES", groups.Find("sales").Name);
			groups.Rename("STOCK", "DEPOT");
			Assert.Null(groups.Find("STOCK"));
			// Positions start at 1: SALES is 1 and DEPOT is 2. The same indexer accepts a name in
			// any case.
			Assert.Equal("DEPOT", groups[(object)2].Name);
			Assert.Equal("DEPOT", groups["depot"].Name);

			INTAccounts accounts = groups.Find("SALES").GetNTAccounts();
			accounts.AddNew("anne", false);
			accounts.AddNewGroup("XRTUsers", true);
			Assert.False(accounts[1].IsNTGroup);
			Assert.True(accounts.Find("XRTUSERS").IsNTGroup);
			Assert.Equal("", accounts[2].ParentNtGroup);

			// Moving the account takes it out of SALES, leaving only the group account there.
			groups.MoveNTAccount("ANNE", "DEPOT");
			Assert.Equal(1, accounts.Count);
			Assert.Equal("DEPOT", groups.GetByLoggedNTUser("anne").Name);
			IDataLinksGroups annesGroups = new CDComXDLOClass().GetRemoteXDLO().GetUserDLGroups("anne");
			// A new service object reads the store, and nothing has been committed with Update, so
			// no groups are found for the account.
			Assert.Equal(0, annesGroups.Count);
			Assert.Throws<COMException>(() => groups.MoveNTAccount("bob", "DEPOT"));

			// With SALES gone, its group account no longer resolves, and a second removal throws.
			groups.Remove("SALES");
			Assert.Equal(1, groups.Count);
			Assert.Null(groups.GetByLoggedNTUser("xrtusers"));
			Assert.Throws<COMException>(() => groups.Remove("SALES"));
		}

		[Fact]
		public void DataLinksTheirDBAccountsAndConnectionStrings()
		{
			CDComXDLO service = new CDComXDLOClass();
			IXDLOCOM xdlo = service.GetRemoteXDLO();
			IDataLinksGroup group = xdlo.GetDLGroups().AddNew("SALES");
			INTAccount anne = group.GetNTAccounts().AddNew("anne", false);
			IDataLink link = group.GetDataLinks().AddNew("CS", "SQLNCLI11", "SRV01", "XRTCS");
			link.DSN = "XRT_CS";
			IDBAccounts dbAccounts = link.GetDBAccounts();
			dbAccounts.AddNew("dbo", "XRTDBO", "secret", enAuthorizationType.clSQLServer).AddNewRef(anne);
			dbAccounts.AddNew("users", "", "", enAuthorizationType.TRUSTED);
			// References are numbered from 1, as groups and accounts are.
			Assert.Equal("anne", dbAccounts.Find("DBO").GetReferences()[1].Name);

			// The account lookup ignores case, so the referenced SQL account supplies its user id
			// and password for ANNE as for anne.
			Assert.Equal(CS + "user id=XRTDBO;password=secret;", link.GetConnStr("ANNE"));
			Assert.Equal(CS + "user id=XRTDBO;password=secret;", link.GetConnStrDBO());
			Assert.Equal("DSN=XRT_CS;UID=XRTDBO;PWD=secret;", link.GetDSNCS("anne"));
			// No DBA account exists on this link and bob has no reference, so both throw.
			Assert.Throws<COMException>(() => link.GetConnStrDBA());
			Assert.Throws<COMException>(() => link.GetConnStr("bob"));

			dbAccounts.Find("dbo").GetReferences().Remove("anne");
			dbAccounts.Find("users").AddNewRef(anne);
			link.ExtraParameters = "Encrypt=yes";
			link.IsAvailabilityGroup = true;
			// The referenced account is now trusted, so the string takes SSPI, then the extra
			// parameters, then MultiSubnetFailover for the availability group.
			Assert.Equal(CS + "Integrated Security=SSPI;Encrypt=yes;MultiSubnetFailover=Yes;", link.GetConnStr("anne"));
			Assert.Equal("DSN=XRT_CS;Trusted_Connection=Yes;", link.GetDSNCS("anne"));

			// The cache answers from the stored data links, for the workgroup of the NT account.
			service.Update(xdlo);
			ICSCache cache = new CCSCacheClass();
			Assert.Equal(link.GetConnStr("anne"), cache.GetEx("anne", "CS", enRetValueType.RVT_VALUE));
			Assert.Equal("XRTCS", cache.GetEx("anne", "CS", enRetValueType.DatabaseName));
			Assert.Equal("SALES", cache.GetEx("anne", "CS", enRetValueType.retvoCODE));
			// U2 is not a link in this store and bob is not an account, so both lookups throw.
			Assert.Throws<COMException>(() => cache.GetEx("anne", "U2", enRetValueType.ConnStr));
			Assert.Throws<COMException>(() => cache.GetEx("bob", "CS", enRetValueType.ConnStr));
		}

		[Fact]
		public void AllIsStillThereForANewServiceObject()
		{
			CDComXDLO service = new CDComXDLOClass();
			IXDLOCOM xdlo = service.GetRemoteXDLO();
			IDataLinksGroup group = xdlo.GetDLGroups().AddNew("SALES");
			INTAccount anne = group.GetNTAccounts().AddNew("anne", true);
			group.GetNTAccounts().AddNewGroup("XRTUsers", false);
			IDataLink link = group.GetDataLinks().AddNew("U2", "OraOLEDB.Oracle", "ORA01", "");
			link.ServerVersion = "11.2";
			link.IsODBC = true;
			link.GetDBAccounts().AddNew("dba", "system", "manager", enAuthorizationType.DBMS).AddNewRef(anne);
			service.Update(xdlo);
			// A change that is not committed with Update stays out of the store.
			new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().AddNew("STOCK");

			// Read through a new service object: only the committed SALES group is there.
			IDataLinksGroups groups = new CDComXDLOClass().GetRemoteXDLO().GetDLGroups();
			Assert.Equal(1, groups.Count);
			INTAccounts accounts = groups.Find("SALES").GetNTAccounts();
			Assert.True(accounts.Find("XRTUsers").IsNTGroup);
			Assert.Equal(0, groups.IsNTUserGrantedToWrite("anne"));
			Assert.Equal(1, groups.IsNTUserGrantedToWrite("xrtusers"));
			IDataLink stored = groups.Find("SALES").GetDataLinks()[1];
			Assert.Equal("OraOLEDB.Oracle", stored.Provider);
			Assert.Equal("11.2", stored.ServerVersion);
			Assert.True(stored.IsODBC);
			IDBAccount dba = stored.GetDBAccounts().Find("dba");
			// The type given as DBMS reads back as XRT_AUTH.
			Assert.Equal(enAuthorizationType.XRT_AUTH, dba.AuthorizationType);
			Assert.Equal("manager", dba.Password);
			Assert.Equal("anne", dba.GetReferences()[1].Name);
		}

		[Fact]
		public void DataLinkRunsTheSqlOfTheCodeOnTheDatabaseServer()
		{
			// A fresh catalog name per run (dl plus ten hex digits) keeps runs apart on the shared
			// server.
			string catalog = "dl" + Guid.NewGuid().ToString("N").Substring(0, 10);
			CDComXDLO service = new CDComXDLOClass();
			IXDLOCOM xdlo = service.GetRemoteXDLO();
			IDataLinksGroup group = xdlo.GetDLGroups().AddNew("SALES");
			IDataLink link = group.GetDataLinks().AddNew("CS", "SQLNCLI11", "SRV01", catalog);
			// A trusted NT account referenced by the current client lets the parameterless
			// connection below resolve to this link.
			link.GetDBAccounts().AddNew("users", "", "", enAuthorizationType.NT).AddNewRef(group.GetNTAccounts().AddNew(Client, false));
			service.Update(xdlo);
			// The database is created over integrated security without a catalog, after the link
			// is stored.
			using (DbConnection admin = UMAPIConnection.CreateAndOpenDbConnection(SERVER + "Integrated Security=SSPI;", "", false))
				admin.CreateCommand("CREATE DATABASE " + catalog).ExecuteNonQuery();
			try
			{
				// No connection string: the client's own CS data link.
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection();
				Assert.Equal(catalog, connection.Database);
				connection.CreateCommand("CREATE TABLE XC_ITEMS (ID INT, NAME VARCHAR(20))").ExecuteNonQuery();
				DbCommand insert = connection.CreateCommand();
				insert.ParametersAdd(new UMAPIDbParameter("ID", OleDbType.Integer, SqlDbType.Int, 0, "ID"));
				insert.ParametersAdd(new UMAPIDbParameter("NAME", OleDbType.VarWChar, SqlDbType.NVarChar, 20, "NAME"));
				// The question marks are positional, bound in the order the parameters were added.
				insert.SetCommandText("INSERT INTO XC_ITEMS (ID, NAME) VALUES (?, ?)");
				for (int id = 1; id <= 2; id++)
				{
					insert.Parameters[0].Value = id;
					insert.Parameters[1].Value = "item" + id;
					Assert.Equal(1, insert.ExecuteNonQuery());
				}

				DbDataAdapter select = UMAPIExtensions.CreateDataAdapter(connection, "SELECT NAME FROM XC_ITEMS WHERE ID = ?");
				select.SelectCommand.ParametersAdd(new UMAPIDbParameter("ID", OleDbType.Integer, SqlDbType.Int, 0, "ID"));
				select.SelectCommand.Parameters[0].Value = 2;
				DataTable table = new DataTable();
				select.Fill(table);
				Assert.Equal("item2", table.Rows[0]["NAME"]);

				DbCommand delete = connection.CreateCommand();
				delete.ParametersAdd(new UMAPIDbParameter("ID", OleDbType.Integer, SqlDbType.Int, 0, "ID"));
				delete.SetCommandText("DELETE XC_ITEMS WHERE ID=?");
				delete.Parameters[0].Value = 1;
				// One of the two rows is deleted, leaving a count of 1.
				Assert.Equal(1, delete.ExecuteNonQuery());
				Assert.Equal(1L, Convert.ToInt64(UMAPIExtensions.CreateCommand(connection, "SELECT COUNT(*) FROM XC_ITEMS").ExecuteScalar()));
				connection.Close();
			}
			finally
			{
				// The database is dropped even when an assertion above fails.
				using (DbConnection admin = UMAPIConnection.CreateAndOpenDbConnection(SERVER + "Integrated Security=SSPI;", "", false))
					admin.CreateCommand("DROP DATABASE " + catalog).ExecuteNonQuery();
			}
		}
	}
}
