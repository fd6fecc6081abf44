/*
 * Integration tests that create and check real databases on the local server, and that read the
 * data-link service's persisted store. The Store fixture points two machine-wide registry settings
 * at a fresh store file and at the scripts folder before the first test, and puts the old values
 * back after the last. Query runs single-value SQL for the assertions. CreateCSDatabase builds a
 * complete database with its workgroup and accounts. CheckDatabase runs the console checker
 * in-process and captures what it prints. Database names are fixed, so each creation starts by
 * dropping the previous run's database.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;
using MibeVio.Database;
using MibeVio.Types;
using Microsoft.Win32;
using remoteclient;
using UMAPILib;
using Xunit;

namespace Tests
{
	// Part 013 against the local MariaDB: database creation through the factory, model check and update,
	// DB accounts and references. The data-link service keeps its store in a file of this test.
	[Collection("XDLO store")]
	public class DatabaseTests : IClassFixture<DatabaseTests.Store>
	{
		// One store for the tests of the class, as the BLE items that 013 keeps for the process see one service;
		// the scripts root of this checkout, as setup.sh writes it.
		public class Store : IDisposable
		{
			/// <summary>
			/// Values the two settings held before the fixture changed them; null when the value
			/// did not exist.
			/// </summary>
			readonly object saved, savedDBMS;

			public Store()
			{
				// CreateSubKey opens the key or creates it, so the fixture also works on a machine
				// that has never had the key.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
				{
					saved = key.GetValue("Store");
					// A new GUID in the file name gives each test run an empty store, so
					// workgroups and links left by an earlier run cannot collide with the Add
					// calls of these tests.
					key.SetValue("Store", Path.Combine(Path.GetTempPath(), "xdlo-" + Guid.NewGuid().ToString("N") + ".xml"));
				}
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\Common"))
				{
					savedDBMS = key.GetValue("DBMS");
					// The path goes three parent steps up from the test output folder to the
					// checkout, and a trailing slash is appended to the stored value.
					key.SetValue("DBMS", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../013_MibeVioDatabase/dbms")) + "/");
				}
			}

			public void Dispose()
			{
				// Writes the earlier values back; a value that did not exist before comes back as
				// an empty string rather than being removed.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
					key.SetValue("Store", saved ?? "");
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\Common"))
					key.SetValue("DBMS", savedDBMS ?? "");
			}
		}

		// The server's administration account: the Windows login of the settings.
		internal static object Query(string catalog, string sql)
		{
			// The third argument is true only when a catalog is named, so server-level statements
			// such as DROP DATABASE and queries on mysql.db pass an empty catalog.
			DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection("Provider=SQLNCLI10;Data Source=(local);Integrated Security=SSPI;", catalog, catalog != "");
			// ExecuteScalar yields the first column of the first row; the finally closes the
			// connection even when the SQL fails.
			try { return connection.CreateCommand(sql).ExecuteScalar(); }
			finally { connection.Close(); }
		}

		// A workgroup of the logged user and its new CS data link, as the add-database wizard makes them:
		// DatabaseFactory.Execute with the creation operation, then the model creation on the link.
		internal static BLEItemDataLink CreateCSDatabase(string name)
		{
			// Dropping first lets the test be rerun, since the fixed name would otherwise already
			// exist on the server.
			Query("", "DROP DATABASE IF EXISTS " + name);
			// The workgroup is the database name upper-cased, which is why the check tests pass
			// FVT_UPDATE for the database fvt_update.
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add(name.ToUpper());
			group.AddNTAccount(BLEDatabase.LoggedUserNTAccount, true);
			ProductCS product = new ProductCS();
			// Picks, among the CS product's factories, the one matching the native provider and
			// the string "10"; the cast expects that match to be a DatabaseFactory.
			DatabaseFactory factory = (DatabaseFactory)BLEItemCollection.Find(product.AvailableDatabaseFactories, new FindDatabaseFactory(new ProviderSQLServer2008Native(), "10"));
			DatabaseProperties properties = factory.NewDatabaseProperties;
			properties.Datasource = "(local)";
			properties.InitialCatalog = name;
			// Accounts derive from the name: for fvt_create they are fvt_create_dbo with password
			// dbo-fvt_create and fvt_create_usr with usr-fvt_create, the names that the privilege
			// queries of the first test look up.
			properties.DBO.Name = name + "_dbo";
			properties.DBO.Password = "dbo-" + name;
			properties.User.Name = name + "_usr";
			properties.User.Password = "usr-" + name;
			factory.DatabaseProperties = properties;
			// The model operation is taken from the properties before the database exists, then
			// run on the link that Execute returns.
			ModelOperation modelOperation = factory.DatabaseCreation.GetModelOperationToBeExecuted(properties);
			BLEItemDataLink link = factory.Execute(group, factory.DatabaseCreation, properties);
			link.Execute(modelOperation, false);
			return link;
		}

		[Fact]
		public void CreationMakesDatabaseAccountsModelAndVersion()
		{
			BLEItemDataLink link = CreateCSDatabase("fvt_create");

			Assert.Equal("04.02.00.00", Query("fvt_create", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
			// Counts go through Convert.ToInt64 because ExecuteScalar returns an object whose
			// integer type depends on the provider, while the expected values are longs; the dbo
			// row must grant DROP, the usr row SELECT without DROP.
			Assert.Equal(1L, Convert.ToInt64(Query("", "SELECT COUNT(*) FROM mysql.db WHERE Db = 'fvt_create' AND User = 'fvt_create_dbo' AND Drop_priv = 'Y'")));
			Assert.Equal(1L, Convert.ToInt64(Query("", "SELECT COUNT(*) FROM mysql.db WHERE Db = 'fvt_create' AND User = 'fvt_create_usr' AND Select_priv = 'Y' AND Drop_priv = 'N'")));
			Assert.Equal("04.02.00.00", link.ModelVersion);
			// Exactly one successful audit entry (EVENTSTATUS 0) must record the new-model script
			// together with the interpreter class that ran it.
			Assert.Equal(1L, Convert.ToInt64(Query("fvt_create", "SELECT COUNT(*) FROM UM_AUDIT A JOIN UM_AUDIT_EVENT_DATA D ON D.AUDIT_ID = A.ID WHERE A.EVENTSTATUS = 0 AND D.SCRIPT_NAME = 'xrt_new_04_02_00_00_model.sql' AND D.SCRIPT_INTERPRETER = 'MibeVio.Database.ScriptInterpreterSqlCmd'")));
		}

		// What CheckDatabase.exe does after its signature check (Program.checkDatabase), for the CS product.
		static string CheckDatabase(string workgroup)
		{
			// Type.GetType returns null when the CheckDatabase assembly cannot be loaded, and the
			// GetMethod call on this line then throws a NullReferenceException.
			MethodInfo check = Type.GetType("CheckDatabase.Program, CheckDatabase").GetMethod("checkDatabase", BindingFlags.NonPublic | BindingFlags.Static);
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			// Output is redirected into a StringWriter for the call, and the finally restores the
			// previous writer even when Invoke throws; exceptions from the checker arrive wrapped
			// in a TargetInvocationException.
			Console.SetOut(output);
			try { check.Invoke(null, new object[] { new ProductCS(), workgroup, "en" }); }
			finally { Console.SetOut(console); }
			return output.ToString();
		}

		[Fact]
		public void CheckUpdatesAnOlderModelAndImportsTheProductData()
		{
			CreateCSDatabase("fvt_update");
			Query("fvt_update", "UPDATE XL_CONFIGURATION SET PROPERTIES = '04.01.00.00' WHERE APPLICATION = 'XRT_Modele'");
			Query("fvt_update", "DELETE FROM UM_PROD_FUNCTION");

			string output = CheckDatabase("FVT_UPDATE");

			Assert.DoesNotContain("Update not needed", output);
			// The printed trace names each executed script after "> "; the audit query below
			// checks the same run from the database side.
			Assert.Contains("> xrt_update_04_02_00_00_model.sql", output);
			Assert.Equal("04.02.00.00", Query("fvt_update", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
			Assert.Equal(1L, Convert.ToInt64(Query("fvt_update", "SELECT COUNT(*) FROM UM_AUDIT WHERE EVENTSTATUS = 0 AND DESCRIPTION LIKE 'xrt_update_04_02_00_00_model.sql%'")));
			// Function 600 of product CS coming back with its description shows that the deleted
			// rows were imported again.
			Assert.Equal("Administration", Query("fvt_update", "SELECT DESCRIPTION FROM UM_PROD_FUNCTION WHERE PRODUCT = 'CS' AND FUNCTION_CODE = 600"));
		}

		[Fact]
		public void CheckOfAnUpToDateModelSaysNoUpdateIsNeeded()
		{
			CreateCSDatabase("fvt_uptodate");

			string output = CheckDatabase("FVT_UPTODATE");

			Assert.Contains("> CheckDatabase Communication Server : Update not needed.", output);
			// No audit row starting with xrt_update shows that no update script ran, beyond the
			// message being printed.
			Assert.Equal(0L, Convert.ToInt64(Query("fvt_uptodate", "SELECT COUNT(*) FROM UM_AUDIT WHERE DESCRIPTION LIKE 'xrt_update%'")));
		}

		[Fact]
		public void DBAccountsAndReferencesArePersistedInTheDataLinkService()
		{
			// No database is created on the server here: the link and its accounts are only
			// checked in the data-link service's store.
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("FVT_ACCOUNTS");
			BLEItemNTAccount ntAccount = group.AddNTAccount("fvt_nt", false);
			Provider provider = new ProviderSQLServer2008Native();
			DatabaseProperties properties = provider.NewDatabaseProperties;
			properties.Datasource = "(local)";
			properties.InitialCatalog = "fvt_accounts";
			BLEItemDataLink link = group.DataLinks.Add(new ProductCS(), provider, properties);
			// A second link for the same product, provider and properties is refused with the
			// exact message checked below.
			BLEDatabaseException again = Assert.Throws<BLEDatabaseException>(() => group.DataLinks.Add(new ProductCS(), provider, properties));
			Assert.Equal("This data link already exists.", again.Message);

			BLEItemDBAccount account = link.Add("custom", new DBAccount("fvt_custom", "pwd", enAuthorizationType.DBMS));
			account.AddReference(ntAccount);
			account.Update("fvt_custom2", "pwd2", enAuthorizationType.DBMS);
			// A new CDComXDLOClass reads through the service rather than the in-memory items, so
			// these asserts show that the update, which replaced both user and password, and the
			// reference reached the store.
			IDBAccount stored = new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().Find("FVT_ACCOUNTS").GetDataLinks().Find("CS").GetDBAccounts().Find("custom");
			Assert.Equal("fvt_custom2", stored.User);
			Assert.Equal("pwd2", stored.Password);
			Assert.Equal("fvt_nt", stored.GetReferences()[1].Name);
			// Account names are unique per link: a second custom is refused even with other
			// credentials.
			BLEDatabaseException twice = Assert.Throws<BLEDatabaseException>(() => link.Add("custom", new DBAccount("x", "y", enAuthorizationType.DBMS)));
			Assert.Equal("This DB account already exists.", twice.Message);

			// Removing the reference and then the account is each checked through a fresh service
			// object, and finally on the link itself.
			account.Find("fvt_nt").Remove();
			Assert.Equal(0, new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().Find("FVT_ACCOUNTS").GetDataLinks().Find("CS").GetDBAccounts().Find("custom").GetReferences().Count);
			account.Remove();
			Assert.Null(new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().Find("FVT_ACCOUNTS").GetDataLinks().Find("CS").GetDBAccounts().Find("custom"));
			Assert.Null(link.Find("custom"));
		}

		[Fact]
		public void AFailedBatchStopsTheScriptAndTheInterpreterThrows()
		{
			// The database is recreated empty so that the table counts below depend only on the
			// scripts of this test.
			Query("", "DROP DATABASE IF EXISTS fvt_errors");
			Query("", "CREATE DATABASE fvt_errors");
			string path = Path.Combine(Path.GetTempPath(), "fvt_errors.sql");
			// Three batches separated by GO lines; the second selects from a table that does not
			// exist, so it fails on the server.
			File.WriteAllText(path, "CREATE TABLE BEFORE_ERROR (X INT);\nGO\nSELECT NOPE FROM NOWHERE;\nGO\nCREATE TABLE AFTER_ERROR (X INT);\nGO\n");
			ScriptTool script = new ScriptTool(path, DBAccount.DBA);
			DatabaseProperties properties = new ProviderSQLServer2008Native().NewDatabaseProperties;
			properties.Datasource = "(local)";
			properties.InitialCatalog = "fvt_errors";
			// A model script passes a line that ends in GO as it is: only a GO line ends a batch.
			string model = Path.Combine(Path.GetTempPath(), "FVT_new_01_00_00_00_model.sql");
			// FLAMINGO ends in the letters GO, so the count of 1 below shows that the statement
			// was not cut at that line.
			File.WriteAllText(model, "CREATE TABLE FLAMINGO\n(X INT);\nGO\n");
			new ScriptInterpreterSqlCmd().PrepareAndExecute(new ScriptModel(model), null, properties, properties.DBA, false);
			Assert.Equal(1L, Convert.ToInt64(Query("", "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = 'fvt_errors' AND TABLE_NAME = 'FLAMINGO'")));

			// The script runs with the DBA account of the properties; the failure surfaces as a
			// ScriptInterpreterException whose message starts with the server's Msg prefix.
			ScriptInterpreterException error = Assert.Throws<ScriptInterpreterException>(() => new ScriptInterpreterSqlCmd().PrepareAndExecute(script, null, properties, properties.DBA, false));

			Assert.StartsWith("Msg ", error.Message);
			// After the failure the script is not marked as executed, the first batch's table
			// stays in place and the third batch never ran.
			Assert.False(script.WasExecuted);
			Assert.Equal(1L, Convert.ToInt64(Query("", "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = 'fvt_errors' AND TABLE_NAME = 'BEFORE_ERROR'")));
			Assert.Equal(0L, Convert.ToInt64(Query("", "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = 'fvt_errors' AND TABLE_NAME = 'AFTER_ERROR'")));
		}
	}
}
