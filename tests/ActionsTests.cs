using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using GarteRia;
using MibeVio.Database;
using MibeVio.Types;
using MibeVio.UMAPI;
using Microsoft.Win32;
using remoteclient;
using UMAPILib;
using Xunit;
using static Tests.WizardsTests;

namespace Tests
{
	// The action windows of the main program (019), each opened as the views open it (CreateActionForm, Items,
	// shown), filled by code and confirmed with OK, behind the sign-in of a workgroup user.
	[Collection("XDLO store")]
	public partial class ActionsTests : IDisposable
	{
		static string store = Path.Combine(Path.GetTempPath(), "xdlo-actions-" + Guid.NewGuid().ToString("N") + ".xml");
		readonly object savedStore = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").GetValue("Store");

		// Each test on this class's store and signed in; the store setting of the other classes put back after.
		public ActionsTests()
		{
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", store);
			LoggedUser.GetInstance().Login("ACTADMIN", "Secret1");
			// the first-run question of the security level, where the configuration store has none, answered
			UmapiEnums.UmapiSecurityLevelEnum level = 0;
			LoginTests.Drive(() => level = new UMAPIOperatingMode().GetSecurityLevel(), top => null);
			LoggedUser.GetInstance().CountSecurityLevel = level;
			BLEUMAPI.GetInstance().SetLoggedInUser(LoggedUser.GetInstance().User, LoggedUser.GetInstance().CountSecurityLevel);
		}

		public void Dispose()
		{
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", savedStore ?? "");
			LoggedUser.GetInstance().Logoff();
			typeof(LoggedUser).GetField("instance", Any).SetValue(null, null);
			typeof(BLEDatabase).GetField("ble", Any).SetValue(null, null);
			BLEUMAPI.DeleteInstance();
		}

		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		// The workgroup ACTWG, its "CS" data link to a fresh model database, and an administrator signed in.
		static ActionsTests()
		{
			object saved = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").GetValue("Store");
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", store);
			UmapiDatabase.Workgroup("actions_test", "ACTWG", LoggedUser.GetInstance().NTAccount);

			BLEUMAPI ble = BLEUMAPI.GetInstance();
			BLEItemUMAPIProfile role = ble.Profiles.AddProfile("ACTADMIN_ROLE", "role", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
			role.AddUser(ble.Users.AddUser("ACTADMIN", DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD,
				false, "Secret1", false, "", "", "09", false, "0"));
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", saved ?? "");
		}

		// Opens the window of the action key on the item, lets fill set its boxes, clicks OK and gives the
		// texts of the message boxes it showed (each answered with its first button); the window is closed after.
		static List<string> Ok(string key, IBLEItem item, Action<frmActionWindow> fill)
		{
			frmActionWindow form = frmActionWindow.CreateActionForm(key);
			Assert.NotNull(form);
			ShellTests.Forms.Drain();
			List<string> shown = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form open in new ArrayList(Application.OpenForms))
				{
					if (open.GetType().Name == "MessageBoxForm" && open.Visible)
					{
						shown.Add((string)Field(open, "msgbox_text"));
						Array.Find((Button[])Field(open, "buttons"), b => b != null).PerformClick();
					}
				}
			};
			timer.Start();
			try
			{
				form.Items = item == null ? null : new IBLEItem[] { item };
				form.Show();
				Application.DoEvents();
				fill(form);
				typeof(frmActionWindow).GetMethod("linkLabelOK_LinkClicked", Any).Invoke(form, new object[] { null, null });
				Application.DoEvents();
			}
			finally
			{
				timer.Stop();
				form.Dispose();
			}
			return shown;
		}

		static void Set(frmActionWindow form, string control, string text)
		{
			((Control)Field(form, control)).Text = text;
		}

		// One value of the workgroup database.
		static object Scalar(string sql, params object[] values)
		{
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection())
			{
				DbCommand command = connection.CreateCommand(sql);
				foreach (object value in values)
				{
					DbParameter parameter = command.CreateParameter();
					parameter.Value = value;
					command.Parameters.Add(parameter);
				}
				return command.ExecuteScalar();
			}
		}

		static T Find<T>(IEnumerable items, string name)
		{
			return items.OfType<T>().Single(i => (string)((IBLEItem)i).Name == name);
		}

		// Licences: the window hands the key to the engine, whose refusal is shown; an empty key is not sent.
		[Fact]
		public void AddLicenceIsRefusedByTheEngine()
		{
			MibeVio.Environment.BLEEnvironmentLicenses licences = MibeVio.Environment.BLEEnvironment.GetInstance().Licenses;
			Action<frmActionWindow> fill = f =>
			{
				((fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxMandatoryProduct")).SelectedIndex = 1;
				Set(f, "textBoxMandatoryCustomer", "Test customer");
			};
			Assert.Empty(Ok("EnvironmentAddLicense", licences, fill));
			List<string> shown = Ok("EnvironmentAddLicense", licences, f => { fill(f); Set(f, "textBoxMandatoryKey", "AAAA-BBBB-CCCC"); });
			Assert.Contains("refused", Assert.Single(shown));
			Assert.Empty(licences);
		}

		// Fentelin design: a table added, exported, deleted and imported back.
		[Fact]
		public void FentelinTableExportDeleteImport()
		{
			MibeVio.Fentelin.BLEFentelin fentelin = MibeVio.Fentelin.BLEFentelin.GetInstance();
			Action<frmActionWindow> table = f => Set(f, "textBoxDescription", "accounts");
			Assert.Empty(Ok("FentelinAddTable", fentelin.Design, table));
			Assert.Null(Scalar("SELECT ID_TABLE FROM XC_TABLES WHERE NOM = ?", "ACTTAB"));
			Ok("FentelinAddTable", fentelin.Design, f => { table(f); Set(f, "textBoxMandatoryName", "ACTTAB"); });
			Assert.Equal("accounts", Scalar("SELECT DESCRIPTION FROM XC_TABLES WHERE NOM = ?", "ACTTAB"));

			string file = Path.GetTempFileName();
			Assert.Empty(Ok("FentelinExport", fentelin.Open, f => { }));
			Ok("FentelinExport", fentelin.Open, f => Set(f, "textBoxMandatoryFile", file));
			Assert.Contains("name=\"ACTTAB\"", File.ReadAllText(file));

			Ok("FentelinDeleteTable", Find<MibeVio.Fentelin.BLEItemFentelinTableInfo>(fentelin.Design, "ACTTAB"), f => { });
			Assert.Null(Scalar("SELECT ID_TABLE FROM XC_TABLES WHERE NOM = ?", "ACTTAB"));

			Ok("FentelinImport", fentelin.Open, f => Set(f, "textBoxMandatoryFile", file));
			Assert.Equal("accounts", Scalar("SELECT DESCRIPTION FROM XC_TABLES WHERE NOM = ?", "ACTTAB"));
		}

		// Logs: setup switches the product's debug setting; open reads a log4net file into the view's events.
		[Fact]
		public void LogSetupAndOpen()
		{
			MibeVio.Log.BLEItemLog log = MibeVio.Log.BLELog.GetInstance().UMAPILog;
			Ok("LogSetup", log, f => ((CheckBox)Field(f, "checkBoxEnableLog")).Checked = true);
			Assert.Equal("Y", Registry.LocalMachine.OpenSubKey(@"Software\RALDEVIO\Common\UMAPI").GetValue("Debug"));
			Assert.True(log.IsLoggingEnabled);
			Ok("LogSetup", log, f => ((CheckBox)Field(f, "checkBoxEnableLog")).Checked = false);
			Assert.False(log.IsLoggingEnabled);

			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<log4net:event logger=\"UMAPILib.Tracer\" timestamp=\"2026-01-02T03:04:05\" level=\"INFO\" thread=\"1\" domain=\"t\" username=\"u\">"
				+ "<log4net:message>user signed in</log4net:message></log4net:event>\r\n");
			System.Data.DataTable shown = log.Events;
			Assert.Empty(Ok("LogOpen", log, f => { }));
			Ok("LogOpen", log, f => Set(f, "textBoxMandatoryFile", file));
			Assert.Equal("user signed in", Assert.Single(log.Events.Rows.Cast<System.Data.DataRow>())["message"]);
			MibeVio.Log.BLELog.DeleteInstance();
		}

		// The group's CS data link to the database act_db of this server.
		static BLEItemDataLink CSLink(BLEItemDataLinksGroup group)
		{
			Provider provider = new ProviderSQLServer2008Native();
			DatabaseProperties properties = provider.NewDatabaseProperties;
			properties.Datasource = "(local)";
			properties.InitialCatalog = "act_db";
			return group.DataLinks.Add(new ProductCS(), provider, properties);
		}

		static IDataLinksGroup Stored(string group)
		{
			return new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().Find(group);
		}

		// Databases: a DB account added with references to two NT accounts, a reference, an NT account with its
		// reference, the account, the data link and the workgroup deleted, each seen in the data-link service.
		[Fact]
		public void DatabaseAccountsLinksAndWorkgroup()
		{
			BLEItemDataLinksGroup group = BLEItemDataLinksGroups.GetInstance().Add("ACTDB");
			group.AddNTAccount("act_nt", false);
			BLEItemNTAccount other = group.AddNTAccount("act_other", false);
			BLEItemDataLink link = CSLink(group);

			Action<frmActionWindow> account = f => { foreach (ListViewItem item in ((ListView)Field(f, "listViewNTAccounts")).Items) item.Checked = true; };
			Assert.Empty(Ok("DatabaseAddDBAccount", link, account));
			Assert.Null(link.Find("custom"));
			Ok("DatabaseAddDBAccount", link, f => { account(f); ((fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxMandatoryName")).Text = "custom"; });
			IDBAccount stored = Stored("ACTDB").GetDataLinks().Find("CS").GetDBAccounts().Find("custom");
			Assert.Equal(new[] { "act_nt", "act_other" }, stored.GetReferences().Cast<INTAccount>().Select(r => r.Name).OrderBy(n => n));

			BLEItemDBAccount dbAccount = (BLEItemDBAccount)link.Find("custom");
			Ok("DatabaseDeleteReference", dbAccount.Find("act_nt"), f => { });
			Assert.Equal(1, Stored("ACTDB").GetDataLinks().Find("CS").GetDBAccounts().Find("custom").GetReferences().Count);
			Ok("DatabaseDeleteNTAccount", other, f => { });
			Assert.Equal(1, Stored("ACTDB").GetNTAccounts().Count);
			Assert.Equal(0, Stored("ACTDB").GetDataLinks().Find("CS").GetDBAccounts().Find("custom").GetReferences().Count);
			Ok("DatabaseDeleteDBAccount", dbAccount, f => { });
			Assert.Null(Stored("ACTDB").GetDataLinks().Find("CS").GetDBAccounts().Find("custom"));
			Ok("DatabaseDeleteDataLink", link, f => { });
			Assert.Null(Stored("ACTDB").GetDataLinks().Find("CS"));
			Ok("DatabaseDeleteDataLinksGroup", group, f => { });
			Assert.Null(Stored("ACTDB"));
		}

		static T Named<T>(IEnumerable items, string name) where T : class
		{
			return items.Cast<IBLEItem>().FirstOrDefault(item => (string)item.Name == name) as T;
		}

		const string ApiFmtKey = @"Software\RALDEVIO\Common\apifmt";

		// A new folder whose store.xml, holding the SEPA format, the apifmt Store setting names; saved is the setting
		// it had, which the test puts back.
		static string FmtapiStore(string prefix, out object saved)
		{
			string dir = Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			saved = Registry.LocalMachine.CreateSubKey(ApiFmtKey).GetValue("Store");
			Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", Path.Combine(dir, "store.xml"));
			File.WriteAllText(Path.Combine(dir, "store.xml"), "<apifmt><format id='1' licence='1' name='SEPA' description='SEPA'/></apifmt>");
			return dir;
		}

		// FMTAPI: a project and a work with its task added through their windows, the work run by the conversion
		// window on an input file, then the configuration exported and imported into an empty store.
		[Fact]
		public void FmtapiProjectWorkConversionExportImport()
		{
			string dir = FmtapiStore("actions-fmtapi-", out object saved);
			try
			{
				MibeVio.FMTAPI.BLEFMTAPI.DeleteInstance();
				MibeVio.FMTAPI.BLEFMTAPI ble = MibeVio.FMTAPI.BLEFMTAPI.GetInstance();
				ble.Products.AddProduct("PRD", "");
				ble.Families.AddFamily("FAM1", "first");
				MibeVio.FMTAPI.BLEItemFMTAPIProduct product = Named<MibeVio.FMTAPI.BLEItemFMTAPIProduct>(ble.Products, "PRD");

				Action<frmActionWindow> project = f =>
				{
					((ComboBox)Field(f, "comboBoxFamily")).SelectedIndex = 0;
					((ComboBox)Field(f, "comboBoxFormats")).SelectedIndex = 0;
					Set(f, "textBoxType", "3");
				};
				Assert.Empty(Ok("FMTAPIAddProject", product, project));
				Assert.Null(Named<MibeVio.FMTAPI.BLEItemFMTAPIProject>(product, "PAY"));
				Ok("FMTAPIAddProject", product, f => { project(f); Set(f, "textBoxMandatoryName", "PAY"); });
				MibeVio.FMTAPI.BLEItemFMTAPIProject pay = Named<MibeVio.FMTAPI.BLEItemFMTAPIProject>(product, "PAY");
				Assert.Equal("FAM1", (string)pay.Family.Name);

				Ok("FMTAPIAddWork", pay, f =>
				{
					((fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxMandatoryName")).Text = "CONV";
					Set(f, "textBoxMandatoryType", "128");
					ListView tasks = (ListView)Field(f, "listViewTasks");
					tasks.Items.Clear();
					tasks.Items.Add("conv1.cli");
				});
				MibeVio.FMTAPI.BLEItemFMTAPIWork work = Named<MibeVio.FMTAPI.BLEItemFMTAPIWork>(pay, "CONV");
				Assert.Equal(new[] { "conv1.cli" }, work.Cast<MibeVio.FMTAPI.BLEItemFMTAPITask>().Select(t => t.Parameters));

				string input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt");
				File.WriteAllLines(input, new[] { "HDR;20260101", "DTL;100.00;EUR" });
				Assert.Empty(Ok("FMTAPIExecuteWorkConversion", work, f => Set(f, "textBoxFile", input)));
				Assert.False(File.Exists(output));
				Ok("FMTAPIExecuteWorkConversion", work, f => { Set(f, "textBoxFile", input); Set(f, "textBoxFileOut", output); });
				Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(output));

				string exported = Path.Combine(dir, "export.xml");
				Ok("FMTAPIExport", ble.Products, f => Set(f, "textBoxMandatoryFile", exported));
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", Path.Combine(dir, "empty.xml"));
				MibeVio.FMTAPI.BLEFMTAPI.DeleteInstance();
				ble = MibeVio.FMTAPI.BLEFMTAPI.GetInstance();
				Ok("FMTAPIImport", ble.Products, f => Set(f, "textBoxMandatoryFile", exported));
				pay = Named<MibeVio.FMTAPI.BLEItemFMTAPIProject>(Named<MibeVio.FMTAPI.BLEItemFMTAPIProduct>(ble.Products, "PRD"), "PAY");
				Assert.NotNull(Named<MibeVio.FMTAPI.BLEItemFMTAPIWork>(pay, "CONV"));
			}
			finally
			{
				MibeVio.FMTAPI.BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				Directory.Delete(dir, true);
			}
		}

		// Prepa's output links show a file in dlgViewCsvFile: the first line names the columns, the third gives the
		// titles and the lines from the fifth on are listed.
		[Fact]
		public void PrepaOutputFileIsListed()
		{
			string file = Path.Combine(Path.GetTempPath(), "actions-prepa-" + Guid.NewGuid().ToString("N") + ".BP");
			File.WriteAllLines(file, new[] { "A;B", "H;20260101", "CODE;AMOUNT", "X;", "EUR;100.00" });
			try
			{
				using (fenvatec.utils.dlgViewCsvFile view = new fenvatec.utils.dlgViewCsvFile())
				{
					view.Show(file);
					ListView list = (ListView)Field(view, "listViewCsv");
					Assert.Equal(new[] { "CODE", "AMOUNT" }, list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
					Assert.Equal(new[] { "EUR", "100.00" }, list.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text));
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		// UMAPI: a role and a standard user in it added through their windows, then the user and the role deleted.
		[Fact]
		public void UmapiProfileAndUser()
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			Action<frmActionWindow> role = f => Set(f, "textBoxDescription", "clerks");
			Assert.Empty(Ok("UMAPIAddProfile", ble.Profiles, role));
			Ok("UMAPIAddProfile", ble.Profiles, f => { role(f); Set(f, "textBoxCode", "actrole"); });
			BLEItemUMAPIProfile profile = Named<BLEItemUMAPIProfile>(ble.Profiles, "ACTROLE");
			Assert.Equal("clerks", profile.Description.ToString());

			Action<frmActionWindow> user = f =>
			{
				((RadioButton)Field(f, "radioButtonAuthenticationStandard")).Checked = true;
				((fenvatec.Controls.ComboBoxMandatory)Field(f, "comboBoxCode")).Text = "ACTUSER";
				Set(f, "textBoxPassword", "Secret12");
				Set(f, "textBoxPasswordConfirmation", "Secret13");
			};
			Assert.Single(Ok("UMAPIAddUser", profile, user));
			Ok("UMAPIAddUser", profile, f => { user(f); Set(f, "textBoxPasswordConfirmation", "Secret12"); });
			BLEItemUMAPIUser added = Named<BLEItemUMAPIUser>(ble.Users, "ACTUSER");
			Assert.NotNull(Named<BLEItemUMAPIUser>(profile, "ACTUSER"));

			Ok("UMAPIDeleteUser", added, f => { });
			Assert.Null(Named<BLEItemUMAPIUser>(BLEUMAPI.GetInstance().Users, "ACTUSER"));
			Ok("UMAPIDeleteProfile", profile, f => { });
			Assert.Null(Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Profiles, "ACTROLE"));
		}
	}
}
