/*
 * Opens administration views in the main window and checks what each one shows and which links its
 * Actions bar offers. The Session fixture sets up one shared state for the whole class. It builds
 * a user database with imported functions, points the format run-time at a new store and at script
 * folders, and logs in an administrator. It then builds a fresh frmMain, loads its modules, and
 * adds a product, family and project. Each test opens a view with Open, reads the view's private
 * controls through Field and Node, checks tree nodes where actions depend on a selection, and
 * reads the visible links with Actions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fenvatec;
using fenvatec.WorkingWindow;
using fenvatec.xcsmcControls;
using GarteRia;
using MibeVio.Types;
using MibeVio.UMAPI;
using UMAPILib;
using Xunit;

namespace Tests
{
	// The working windows of part 019, opened from Home as frmMain opens them once the signature check
	// and the login have passed: the workgroup of UmapiDatabase, an administrator logged in through
	// LoggedUser, the MibeVio of a workgroup login registered by frmMain.LoadMibeVio.
	[Collection("XDLO store")]
	public class ViewsTests : IClassFixture<ViewsTests.Session>
	{
		/// <summary>
		/// xUnit builds this object once for the class. The order of its steps matters: functions,
		/// role and user must exist before Login, and the cached services and windows are cleared
		/// before frmMain.GetInstance, so everything the window reads comes from this setup.
		/// </summary>
		public class Session
		{
			public readonly frmMain Main;

			public Session()
			{
				UmapiDatabase.Create();
				// the data-link service read afresh from this store, whatever workgroups an earlier class loaded
				typeof(MibeVio.Database.BLEDatabase).GetField("ble", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
				string functions = Path.GetTempFileName();
				// Builds the function tree for product CS. Root 10000 has codes 10001 to 10022
				// under it, since Range takes a start and a count. The one exception is 10018,
				// which sits under 10017, the only extra node. A second root, 600, has 601 to 620
				// under it.
				File.WriteAllText(functions, "<functions product=\"CS\"><function code=\"10000\" description=\"Security\" order=\"1\" node=\"1\"/>"
					+ string.Concat(Enumerable.Range(10001, 22).Select(code => "<function code=\"" + code + "\" parent=\"" + (code == 10018 ? 10017 : 10000)
						+ "\" description=\"F" + code + "\" order=\"" + code + "\"" + (code == 10017 ? " node=\"1\"" : "") + "/>"))
					+ "<function code=\"600\" description=\"Administration\" order=\"2\" node=\"1\"/>"
					+ string.Concat(Enumerable.Range(601, 20).Select(code => "<function code=\"" + code + "\" parent=\"600\" description=\"F" + code + "\" order=\"" + code + "\"/>")) + "</functions>");
				new UMAPIFunctions().Import(functions);

				// The format run-time's store: one format, then a product, a family and a project made through 001.
				string store = Path.Combine(Path.GetTempPath(), "views-fmtapi-" + Guid.NewGuid().ToString("N") + ".xml");
				// A GUID names the store file so each run starts from one format and nothing else.
				File.WriteAllText(store, "<apifmt><format id='1' licence='1' name='SEPA' description='SEPA'/></apifmt>");
				Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\RALDEVIO\Common\apifmt").SetValue("Store", store);
				using (Microsoft.Win32.RegistryKey clint = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\RALDEVIO\Clint\setting"))
				{
					clint.SetValue("SCRIPT_PRODUCT", Path.GetTempPath());
					// Two folders joined by a semicolon. FmtapiSettingLinksEachScriptFolder
					// expects one link per folder, so two in all.
					clint.SetValue("SCRIPT_PATH", Path.GetTempPath() + ";/var/lib/fenvatec");
				}
				// Drops any format service built earlier, so the GetInstance call further down
				// reads the store and script settings just written.
				MibeVio.FMTAPI.BLEFMTAPI.DeleteInstance();

				BLEUMAPI ble = BLEUMAPI.GetInstance();
				BLEItemUMAPIProfile role = ble.Profiles.AddProfile("VIEWS_ADMIN", "administrators", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.Admin1);
				// Grants every permission the role lists, so the views' actions checked by the
				// tests are open to the user in that role.
				foreach (BLEItemUMAPIPermission permission in role.Permissions)
					permission.Grant();
				// The name and password given here are the ones Login uses below.
				BLEItemUMAPIUser admin = ble.Users.AddUser("VIEWS", DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.Admin1, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD,
					false, "Views1", false, "", "", "09", false, "0");
				role.AddUser(admin);

				LoggedUser logged = LoggedUser.GetInstance();
				((UMAPIUser)logged.User).Workgroup = "WG";
				logged.Product = "CS";
				logged.Component = "Tests";
				logged.Login("VIEWS", "Views1");
				// The program starts on this database: its users are not read yet.
				BLEUMAPI.DeleteInstance();
				// The new user service gets the logged-in user, so the views built from it run as
				// that administrator.
				BLEUMAPI.GetInstance().User = logged.User;

				// A new main window and new views, whatever an earlier test left behind.
				foreach (Type type in typeof(frmMain).Assembly.GetTypes())
				{
					// Clears the private static instance field of every Control type in the
					// program's assembly, so the GetInstance calls that read these fields build
					// new controls instead of returning ones left by another class.
					FieldInfo instance = type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
					if (instance != null && typeof(Control).IsAssignableFrom(instance.FieldType))
						instance.SetValue(null, null);
				}
				Main = frmMain.GetInstance();
				// Sets the login type before LoadMibeVio runs, as the login would have set it, so
				// the workgroup administration modules are the ones loaded.
				typeof(frmMain).GetField("loginType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Main, enumLoginType.WorkgroupAdministration);
				typeof(frmMain).GetMethod("LoadMibeVio", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Main, null);

				MibeVio.FMTAPI.BLEFMTAPI fmtapi = MibeVio.FMTAPI.BLEFMTAPI.GetInstance();
				fmtapi.Products.AddProduct("PRD", "");
				fmtapi.Families.AddFamily("FAM1", "first");
				// Single throws when the list holds no PRD or more than one, so the fixture fails
				// rather than picking a product at random.
				MibeVio.FMTAPI.BLEItemFMTAPIProduct product = fmtapi.Products.Cast<MibeVio.FMTAPI.BLEItemFMTAPIProduct>().Single(p => (string)p.Name == "PRD");
				product.AddProject("PAY", "payments", fmtapi.Families.Cast<MibeVio.FMTAPI.BLEItemFMTAPIFamily>().Single(f => (string)f.Name == "FAM1").Id, 1, 3);

			}
		}

		readonly frmMain main;

		public ViewsTests(Session session)
		{
			main = session.Main;
		}

		// The view of a Home link, its tab selected.
		WorkingWindow Open(string view)
		{
			main.OpenWorkingWindow(new BLEShortcut(view));
			// Lets queued window messages run, so the view's tab and the Actions bar are filled in
			// before the view is looked up and read.
			Application.DoEvents();
			return main.GetWorkingWindow(new BLEShortcut(view));
		}

		// The links the Actions bar shows.
		string[] Actions()
		{
			// The Actions bar is a private field of frmMain. Links whose item is hidden are
			// dropped, so callers see only what a user could click.
			DevExpress.XtraNavBar.NavBarGroup group = (DevExpress.XtraNavBar.NavBarGroup)typeof(frmMain).GetField("navBarGroupActions", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
			return group.ItemLinks.Cast<DevExpress.XtraNavBar.NavBarItemLink>().Where(link => link.Item.Visible).Select(link => link.Item.Name).ToArray();
		}

		static T Field<T>(object owner, string name)
		{
			// Finds private instance fields only on the owner's own class, not on its base
			// classes. For a name that is not found, GetField returns null and GetValue then
			// throws.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		static BLEItemTreeNode Node(BLEItemTreeView tree, string name)
		{
			// Fails the test when no node, or more than one node, carries that name.
			return tree.Nodes.Cast<BLEItemTreeNode>().Single(node => node.Item.Name == name);
		}

		[Fact]
		public void UmapiProfilesListsTheRolesAndCheckingOneOffersItsActions()
		{
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPIProfiles");

			Assert.IsType<WorkingWindowUMAPI>(view);
			Assert.Contains("UMAPIAddProfile", Actions());
			// Checking the node is what brings up the profile's actions, so the two asserts below
			// must come after it.
			Node(Field<BLEItemTreeView>(view, "profilesTreeView"), "VIEWS_ADMIN").Checked = true;
			Assert.Contains("UMAPIUpdatePermissions", Actions());
			Assert.Contains("UMAPIDeleteProfile", Actions());
		}

		[Fact]
		public void UmapiUsersListsEachUserOnce()
		{
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPIUsers");

			// Comparing against the whole sequence fails when VIEWS is listed twice, or when any
			// other user is present.
			Assert.Equal(new[] { "VIEWS" }, Field<BLEItemTreeView>(view, "usersTreeView").Nodes.Cast<BLEItemTreeNode>().Select(node => (string)node.Item.Name));
		}

		[Fact]
		public void UmapiSystemAuditListsTheEventsAndItsRefreshReadsNewOnes()
		{
			// The event is logged before the view opens, so it must be among the rows the view
			// reads on opening.
			LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog("first views event");
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPISystemAudit");
			DevExpress.XtraGrid.GridControl grid = Field<DevExpress.XtraGrid.GridControl>(view, "gridControlSystemAudit");

			Assert.Contains("first views event", Descriptions(grid));
			Assert.Contains("SystemAuditRefresh", Actions());
			LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog("second views event");
			// The grid keeps the rows it read when it opened, so the second event only shows up
			// after the refresh action runs.
			Assert.DoesNotContain("second views event", Descriptions(grid));
			view.ExecuteAction(new BLEShortcut("SystemAuditRefresh"));
			Assert.Contains("second views event", Descriptions(grid));
		}

		[Fact]
		public void UmapiDatabaseAuditShowsTheScriptOfTheEventWithoutItsPasswords()
		{
			using (System.Data.Common.DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection("Provider=SQLOLEDB;Data Source=localhost;Integrated Security=SSPI;", "umapi_test", true))
			{
				// The audit row goes in first. The event data then takes MAX(ID), which links it
				// to the row just inserted.
				connection.CreateCommand("INSERT INTO UM_AUDIT (DATETIME, CATEGORY, EVENTSTATUS, WORKGROUP, DESCRIPTION) VALUES (NOW(), 'Database', 0, 'WG', 'views script')").ExecuteNonQuery();
				connection.CreateCommand("INSERT INTO UM_AUDIT_EVENT_DATA (AUDIT_ID, SCRIPT_NAME, SCRIPT_SOURCE, SCRIPT_LOG, SCRIPT_INTERPRETER, SERVER_INFO) SELECT MAX(ID), 'views.sql',"
					+ " 'CREATE LOGIN views WITH PASSWORD=Secret9', 'done', 'MibeVio.Database.ScriptInterpreterSqlCmd', '' FROM UM_AUDIT").ExecuteNonQuery();
			}
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPIDatabaseAudit");
			string script = Field<RichTextBox>(view, "shtb").Text;

			Assert.Contains("CREATE LOGIN views", script);
			// The password from the script source must not appear in the text the view shows.
			Assert.DoesNotContain("Secret9", script);
			Assert.Contains("DatabaseAuditRefresh", Actions());
		}

		static string[] Descriptions(DevExpress.XtraGrid.GridControl grid)
		{
			// Reads the DESCRIPTION column of each row of the DataTable bound to the grid.
			return ((System.Data.DataTable)grid.DataSource).Rows.Cast<System.Data.DataRow>().Select(row => row["DESCRIPTION"].ToString()).ToArray();
		}

		[Fact]
		public void UmapiYourAccountShowsTheLoggedUser()
		{
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPIYourAccount");

			Assert.Equal("VIEWS", Field<Label>(view, "labelNameValue").Text);
			Assert.Contains("UMAPIChangePassword", Actions());
		}

		[Fact]
		public void DatabaseListsTheWorkgroupAndCheckingItOffersItsActions()
		{
			WorkingWindow view = Open("MibeVio.Database.BLEViewDatabaseDataLinksGroups");

			Assert.IsType<WorkingWindowDatabase>(view);
			Node(Field<BLEItemTreeView>(view, "treeViewDataLinksGroups"), "WG").Checked = true;
			Assert.Contains("CheckDatabases", Actions());
		}

		[Fact]
		public void DatabaseNTAccountsListsTheAccountOfTheWorkgroup()
		{
			WorkingWindow view = Open("MibeVio.Database.BLEViewDatabaseNTAccounts");

			// Exactly one account node must end with the current Windows user's name, compared
			// without regard to case.
			Assert.Single(Field<BLEItemTreeView>(view, "treeViewNTAccounts").Nodes.Cast<BLEItemTreeNode>(), node => ((string)node.Item.Name).EndsWith(Environment.UserName, StringComparison.OrdinalIgnoreCase));
		}

		[Fact]
		public void DatabaseInstallLogIsRefreshedByItsAction()
		{
			WorkingWindow view = Open("MibeVio.Database.BLEViewDatabaseLog");

			Assert.Contains("LogRefresh", Actions());
			// Nothing is asserted after the action: the test passes as long as running the refresh
			// does not throw.
			view.ExecuteAction(new BLEShortcut("LogRefresh"));
		}

		[Fact]
		public void UmapiSetupShowsThePasswordPolicy()
		{
			WorkingWindow view = Open("MibeVio.UMAPI.BLEViewUMAPISetting");

			// The label must end with a space followed by the minimum length the password policy
			// holds.
			Assert.EndsWith(" " + PasswordPolicy.AccountsMinPasswordLength, Field<Label>(view, "labelPassMinLength").Text);
			Assert.Contains("UMAPIUpdateSetting", Actions());
		}

		[Fact]
		public void EnvironmentLicencesListsWhatTheRefusingEngineReports()
		{
			WorkingWindow view = Open("MibeVio.Environment.BLEViewEnvironmentLicenses");

			Assert.IsType<WorkingWindowEnvironment>(view);
			// One tree node per licence the environment service reports.
			Assert.Equal(MibeVio.Environment.BLEEnvironment.GetInstance().Licenses.Count, Field<BLEItemTreeView>(view, "treeViewLicenses").Nodes.Count);
			Assert.Contains("EnvironmentAddLicense", Actions());
		}

		[Fact]
		public void FmtapiProductsListsTheProductsAndCheckingOneOffersItsActions()
		{
			WorkingWindow view = Open("MibeVio.FMTAPI.BLEViewFMTAPIProducts");

			Assert.IsType<WorkingWindowFMTAPI>(view);
			Assert.Contains("FMTAPIExport", Actions());
			Node(Field<BLEItemTreeView>(view, "productsTreeView"), "PRD").Checked = true;
			Assert.Contains("FMTAPIAddProject", Actions());
		}

		[Fact]
		public void FmtapiSettingLinksEachScriptFolder()
		{
			WorkingWindow view = Open("MibeVio.FMTAPI.BLEViewFMTAPISetting");

			// One link per folder in the SCRIPT_PATH value written by the fixture, so two.
			Assert.Equal(2, Field<LinkLabel>(view, "linkLabelSCRIPT_PATH").Links.Count);
			Assert.Contains("FMTAPIUpdateClintSetting", Actions());
		}

		[Fact]
		public void FentelinDesignListsTheTablesAndCheckingOneOffersItsActions()
		{
			MibeVio.Fentelin.BLEFentelin.GetInstance().TableInfoCollection.AddTable("VIEWS_TABLE", "views").AddColumn("AMOUNT", MibeVio.Fentelin.ColumnType.Output);
			WorkingWindow view = Open("MibeVio.Fentelin.BLEViewFentelinDesign");

			Assert.IsType<WorkingWindowFentelin>(view);
			Node(Field<BLEItemTreeView>(view, "tableInfoCollectionTreeView"), "VIEWS_TABLE").Checked = true;
			Assert.Contains("FentelinAddColumn", Actions());
		}

		[Fact]
		public void EachViewIsTitledWithTheNameOfItsMibeVio()
		{
			// One view from each of four modules.
			foreach (string key in new[] { "MibeVio.FMTAPI.BLEViewFMTAPIFormats", "MibeVio.UMAPI.BLEViewUMAPISites", "MibeVio.Fentelin.BLEViewFentelinOpen", "MibeVio.Log.BLEViewFENVATECLog" })
			{
				WorkingWindowTitle title = Field<WorkingWindowTitle>(Open(key), "workingWindowTitle");
				// The title must match the resource string stored under the key of the view's
				// module.
				Assert.Equal(new fenvatec.ResourceManager().GetString(title.BLE.Key), title.Title);
			}
		}

		[Fact]
		public void LogViewOfTheLicenceEngineOpensItsTab()
		{
			WorkingWindow view = Open("MibeVio.Log.BLEViewRALDEVIOProtLog");

			// Opening this log view must select its own tab, not the first one.
			Assert.Equal("tabPageXRTProtLog", Field<fenvatec.Controls.TabControl>(view, "tabControl").CurrentPage.Name);
			Assert.Contains("LogRefresh", Actions());
		}
	}
}
