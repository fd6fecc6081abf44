using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using fenvatec;
using fenvatec.Wizards;
using GarteRia;
using MibeVio.Database;
using remoteclient;
using Xunit;
using static Tests.DatabaseTests;

namespace Tests
{
	// The wizards of the main program (019), each shown as the views show it (Item, ShowWizard), its steps
	// filled by code and passed with Next and Finish as the user would, on a data-link store of this class.
	[Collection("XDLO store")]
	public class WizardsTests : IClassFixture<DatabaseTests.Store>, IDisposable
	{
		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		// The signed-in user and the data-link service read afresh before and after each test, as in a new process.
		public WizardsTests()
		{
			Dispose();
		}

		public void Dispose()
		{
			typeof(LoggedUser).GetField("instance", Any).SetValue(null, null);
			typeof(BLEDatabase).GetField("ble", Any).SetValue(null, null);
		}

		// A field of the object's class or of a class it derives from (the action window tests' too).
		internal static object Field(object o, string name)
		{
			for (Type type = o.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (field != null)
					return field.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		static void Click(Wizard wizard, string button, string handler)
		{
			typeof(Wizard).GetMethod(handler, Any).Invoke(wizard, new object[] { Field(wizard, button), null });
			Application.DoEvents();
		}

		// The step the wizard shows.
		static Step Shown(Wizard wizard)
		{
			return (Step)typeof(Wizard).GetProperty("Step", Any).GetValue(wizard);
		}

		// Next: the step shown after it (the same one when a check of the step stops it).
		static Step Next(Wizard wizard)
		{
			Click(wizard, "linkButtonNext", "linkStepNext_LinkClicked");
			return Shown(wizard);
		}

		internal static void Finish(Wizard wizard)
		{
			Click(wizard, "linkButtonValidate", "linkButtonValidate_LinkClicked");
		}

		static void Set(object step, string control, string text)
		{
			((Control)Field(step, control)).Text = text;
		}

		static void Check(object step, string control, bool value)
		{
			object box = Field(step, control);
			box.GetType().GetProperty("Checked").SetValue(box, value);
		}

		// Shows the wizard on the item and lets drive pass its steps; gives the texts of the message boxes
		// and of the wizard's error windows shown meanwhile (each answered with its first button).
		static List<string> Run(Wizard wizard, object item, Action<Wizard> drive)
		{
			bool driven = false;
			List<string> shown = new List<string>();
			ShellTests.Forms forms = new ShellTests.Forms(form =>
			{
				if (form is WizardError)
				{
					shown.Add(String.Join(" | ", new[] { "labelStep", "labelSource", "labelMessage" }.Select(l => ((Control)Field(form, l)).Text)));
					form.Close();
				}
				else if (form == wizard && !driven)
				{
					driven = true;
					try { drive(wizard); }
					finally { wizard.Close(); }
				}
			});
			try
			{
				wizard.Item = (MibeVio.Types.IBLEItem)item;
				wizard.ShowWizard();
			}
			finally
			{
				forms.Stop();
				wizard.Dispose();
			}
			shown.AddRange(forms.Shown);
			return shown;
		}

		// Product CS, the SQL Server 2008 factory, then the database step on this server, the administrator
		// signed in as the Windows user.
		static Step DatabaseStep(Wizard wizard)
		{
			Step step = Shown(wizard);
			Assert.IsType<StepProduct>(step);
			ListBox products = (ListBox)Field(step, "listBoxProducts");
			products.SelectedItem = products.Items.Cast<object>().First(p => p is ProductCS);
			step = Next(wizard);
			ListBox factories = (ListBox)Field(step, "listBoxProviders");
			factories.SelectedItem = factories.Items.Cast<object>().First(f => f.GetType() == typeof(DatabaseFactoryMSSQL2008));
			step = Next(wizard);
			Assert.IsType<StepDatabase>(step);
			Set(step, "comboBoxMandatorySQLServerName", "(local)");
			Check(step, "radioButtonMSSQLTrustedConnection", true);
			return step;
		}

		// A new database with its DBO and user logins, its model.
		static void AddDatabaseSteps(Wizard wizard, string name)
		{
			Step step = DatabaseStep(wizard);
			Check(step, "radioButtonMSSQLCreateDatabase", true);
			Set(step, "textBoxMandatoryMSSQLDatabaseName", name);
			Check(step, "checkBoxMSSQLDBOTrustedConnection", false);
			Set(step, "comboBoxMandatoryMSSQLDBOName", name + "_dbo");
			Check(step, "checkBoxMSSQLUserTrustedConnection", false);
			Set(step, "comboBoxMandatoryMSSQLUserName", name + "_usr");
			Set(step, "textBoxMandatoryMSSQLUserPassword", "usr-" + name);
			// the DBO password left empty: the step stays
			Set(step, "textBoxMandatoryMSSQLDBOPassword", "");
			Assert.Same(step, Next(wizard));
			Set(step, "textBoxMandatoryMSSQLDBOPassword", "dbo-" + name);
			Assert.IsType<StepCheckDatabases>(step = Next(wizard));
			Assert.IsType<StepModels>(Next(wizard));
			Finish(wizard);
		}

		static void AssertDatabase(BLEItemDataLinksGroup group, string name)
		{
			Assert.Equal("04.02.00.00", Query(name, "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
			Assert.Null(Query(name, "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'DBINSTTRANSAC'"));
			BLEItemDataLink link = group.DataLinks.Cast<BLEItemDataLink>().Single();
			Assert.Equal("CS", link.Product.Name);
			IDBAccounts accounts = new CDComXDLOClass().GetRemoteXDLO().GetDLGroups().Find((string)group.Name).GetDataLinks().Find("CS").GetDBAccounts();
			Assert.NotNull(accounts.Find("dba"));
			Assert.NotNull(accounts.Find("dbo"));
		}

		[Fact]
		public void WorkgroupCreationMakesTheWorkgroupWithTheUserAndItsFirstDatabase()
		{
			Query("", "DROP DATABASE IF EXISTS fvt_wiznew");
			BLEItemDataLinksGroups groups = BLEDatabase.GetInstance().DataLinksGroups;

			List<string> shown = Run(new WizardWorkgroupCreation(), groups, wizard =>
			{
				Step step = Shown(wizard);
				// no name: the step stays
				Set(step, "textBoxMandatoryWorkgroupName", "");
				Assert.Same(step, Next(wizard));
				Set(step, "textBoxMandatoryWorkgroupName", "FVT_WIZNEW");
				Assert.IsType<StepUser>(Next(wizard));
				Assert.IsType<StepProduct>(Next(wizard));
				AddDatabaseSteps(wizard, "fvt_wiznew");
			});

			Assert.Empty(shown);
			BLEItemDataLinksGroup group = groups.Find("FVT_WIZNEW");
			Assert.Same(group, groups.GetLoggedUserDataLinksGroup());
			AssertDatabase(group, "fvt_wiznew");
		}

		[Fact]
		public void AddDatabaseCreatesTheDatabaseItsModelAndItsDataLink()
		{
			Query("", "DROP DATABASE IF EXISTS fvt_wizadd");
			BLEItemDataLinksGroup group = BLEDatabase.GetInstance().DataLinksGroups.Add("FVT_WIZADD");

			List<string> shown = Run(new WizardAddDatabase(), group, wizard => AddDatabaseSteps(wizard, "fvt_wizadd"));

			Assert.Empty(shown);
			Assert.NotNull(group.NTAccounts.Find(LoggedUser.GetInstance().NTAccount));
			AssertDatabase(group, "fvt_wizadd");
		}

		// A local account of this machine given as the local-system account (the directory picker of the
		// network user is Windows only), then the DB account of the group's data link it will use.
		[Fact]
		public void AddUserAddsTheAccountWithItsDatabaseAccess()
		{
			BLEItemDataLinksGroup group = DatabaseTests.CreateCSDatabase("fvt_wizuser").DataLinksGroup;
			string account = Environment.MachineName + @"\daemon";

			List<string> shown = Run(new WizardAddUser(), group, wizard =>
			{
				Step step = Shown(wizard);
				Check(step, "radioButtonLocalSystem", true);
				// no account: the step stays
				Set(step, "textBoxMandatoryLocalSystem", "");
				Assert.Same(step, Next(wizard));
				Set(step, "textBoxMandatoryLocalSystem", account);
				step = Next(wizard);
				Assert.IsType<StepDatabaseAccess>(step);
				Set(step, "comboBoxMandatoryName", "users");
				Finish(wizard);
			});

			Assert.Empty(shown);
			Dispose();
			group = BLEDatabase.GetInstance().DataLinksGroups.Find("FVT_WIZUSER");
			Assert.NotNull(group.NTAccounts.Find(account));
			Assert.NotNull(group.DataLinks.Cast<BLEItemDataLink>().Single().Find("users").Find(account));
		}

		// A database at an older model (04.01.00.00, without its product's functions) brought to 04.02.00.00.
		[Fact]
		public void CheckDatabaseUpdatesAnOlderModelAndImportsTheProductData()
		{
			BLEItemDataLink link = DatabaseTests.CreateCSDatabase("fvt_wizcheck");
			Query("fvt_wizcheck", "UPDATE XL_CONFIGURATION SET PROPERTIES = '04.01.00.00' WHERE APPLICATION = 'XRT_Modele'");
			Query("fvt_wizcheck", "DELETE FROM UM_PROD_FUNCTION");

			List<string> shown = Run(new WizardCheckDatabase(), link, wizard =>
			{
				Step step = Next(wizard);
				Assert.IsType<StepModels>(step);
				Check(step, "checkBoxImportProductData", true);
				// the update not confirmed with the word asked for: nothing runs
				Set(step, "textBoxMandatoryUpdateWarningAnswer", "y");
				Finish(wizard);
				Assert.Equal("04.01.00.00", Query("fvt_wizcheck", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
				Set(step, "textBoxMandatoryUpdateWarningAnswer", "yes");
				Finish(wizard);
			});

			Assert.Empty(shown);
			Assert.Equal("04.02.00.00", Query("fvt_wizcheck", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
			Assert.Equal("Administration", Query("fvt_wizcheck", "SELECT DESCRIPTION FROM UM_PROD_FUNCTION WHERE PRODUCT = 'CS' AND FUNCTION_CODE = 600"));
			// checked again at a later model than its scripts, up to date: the models step names the installed version
			Query("fvt_wizcheck", "UPDATE XL_CONFIGURATION SET PROPERTIES = '04.02.00.01' WHERE APPLICATION = 'XRT_Modele'");
			Run(new WizardCheckDatabase(), link, wizard => Assert.Contains("version 04.02.00.01", ((Label)Field(Next(wizard), "labelNoOperation")).Text));
			// its first users: the signed-in account and SUPPORT, administrators
			Assert.Equal(2L, Convert.ToInt64(Query("fvt_wizcheck", "SELECT COUNT(*) FROM UM_USER_PROFILES WHERE PROFILE_CODE = 'Administrators'")));

			// that account signed in to the workgroup: Home lists the views of FMTAPI, Fentelin and UMAPI
			Dispose();
			LoggedUser.GetInstance().Login(LoggedUser.GetInstance().NTAccount, "");
			typeof(frmMain).GetField("instance", Any).SetValue(null, null);
			frmMain main = frmMain.GetInstance();
			typeof(frmMain).GetField("loginType", Any).SetValue(main, enumLoginType.WorkgroupAdministration);
			typeof(frmMain).GetMethod("LoadMibeVio", Any).Invoke(main, null);
			fenvatec.WorkingWindow.WorkingWindow home = (fenvatec.WorkingWindow.WorkingWindow)Field(main, "workingWindowHome");
			home.LoadWorkingWindow();
			List<string> links = new List<string>();
			foreach (string bar in new[] { "navBarControl1", "navBarControl2" })
				foreach (DevExpress.XtraNavBar.NavBarGroup group in ((DevExpress.XtraNavBar.NavBarControl)Field(home, bar)).Groups)
					links.AddRange(group.ItemLinks.Cast<DevExpress.XtraNavBar.NavBarItemLink>().Select(l => l.Item.Name));
			foreach (MibeVio.Types.IBLE ble in new MibeVio.Types.IBLE[] { MibeVio.FMTAPI.BLEFMTAPI.GetInstance(), MibeVio.Fentelin.BLEFentelin.GetInstance(), MibeVio.UMAPI.BLEUMAPI.GetInstance() })
				foreach (MibeVio.Types.BLEView view in ble.Views)
					Assert.Contains(view.Name, links);
		}

		// The same for each data link of a workgroup.
		[Fact]
		public void CheckDatabasesUpdatesTheOlderModelsOfTheWorkgroup()
		{
			BLEItemDataLink link = DatabaseTests.CreateCSDatabase("fvt_wizchecks");
			Query("fvt_wizchecks", "UPDATE XL_CONFIGURATION SET PROPERTIES = '04.01.00.00' WHERE APPLICATION = 'XRT_Modele'");
			Query("fvt_wizchecks", "DELETE FROM UM_PROD_FUNCTION");

			List<string> shown = Run(new WizardCheckDatabases(), link.DataLinksGroup, wizard =>
			{
				Step step = Next(wizard);
				Assert.IsType<StepModels>(step);
				Check(step, "checkBoxImportProductData", true);
				// no answer to the update's warning: the step stays
				Set(step, "textBoxMandatoryUpdateWarningAnswer", "");
				Assert.Same(step, Next(wizard));
				Set(step, "textBoxMandatoryUpdateWarningAnswer", "yes");
				Finish(wizard);
			});

			Assert.Empty(shown);
			Assert.Equal("04.02.00.00", Query("fvt_wizchecks", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
			Assert.Equal("Administration", Query("fvt_wizchecks", "SELECT DESCRIPTION FROM UM_PROD_FUNCTION WHERE PRODUCT = 'CS' AND FUNCTION_CODE = 600"));
		}

		// The settings file of a former setup in a profile folder under the profile root the main program
		// computes at start: the folder common to the profiles of all users and of this one (under Mono
		// /usr/share and XDG_CONFIG_HOME, which is put under it while the root is read).
		[Fact]
		public void SettingsMigrationMakesAWorkgroupWithTheDataLinksOfTheFile()
		{
			DatabaseTests.CreateCSDatabase("fvt_wizini");
			string profile = "/usr/share/FVT WIZINI", saved = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			Directory.CreateDirectory(profile);
			try
			{
				File.WriteAllLines(Path.Combine(profile, XrtDsIni.FileName), new[] { "[CS]", "Provider=SQLNCLI10", "ServerVersion=10.50",
					"Data Source=(local)", "Initial Catalog=fvt_wizini", "User ID=fvt_wizini_dbo", "Password=dbo-fvt_wizini" });
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(profile, ".config"));
				string root = (string)typeof(frmMain).GetProperty("DocumentsAndSettingsPath", Any).GetValue(FormatterServices.GetUninitializedObject(typeof(frmMain)));
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
				WizardXrtDsIniMigration migration = new WizardXrtDsIniMigration();
				migration.XrtDsInis = XrtDsIni.Enum(root);

				List<string> shown = Run(migration, null, wizard =>
				{
					Assert.IsType<StepXrtDsMigrationWorkgroup>(Next(wizard));
					Step step = Shown(wizard);
					Assert.Equal("FVTWIZINI", ((Control)Field(step, "comboBoxMandatoryWorkgroup")).Text);
					// no workgroup: the step stays
					Set(step, "comboBoxMandatoryWorkgroup", "");
					Assert.Same(step, Next(wizard));
					Set(step, "comboBoxMandatoryWorkgroup", "FVTWIZINI");
					step = Next(wizard);
					Assert.IsType<StepDatabase>(step);
					Check(step, "radioButtonMSSQLTrustedConnection", true);
					Check(step, "checkBoxMSSQLDBOTrustedConnection", false);
					Set(step, "comboBoxMandatoryMSSQLDBOName", "fvt_wizini_dbo");
					Set(step, "textBoxMandatoryMSSQLDBOPassword", "dbo-fvt_wizini");
					Check(step, "checkBoxMSSQLUserTrustedConnection", false);
					Set(step, "comboBoxMandatoryMSSQLUserName", "fvt_wizini_usr");
					Set(step, "textBoxMandatoryMSSQLUserPassword", "usr-fvt_wizini");
					Assert.IsType<StepModels>(Next(wizard));
					Finish(wizard);
				});

				Assert.Empty(shown);
				Assert.False(File.Exists(Path.Combine(profile, XrtDsIni.FileName)));
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", saved);
				Directory.Delete(profile, true);
			}
			Dispose();
			BLEItemDataLinksGroup group = BLEDatabase.GetInstance().DataLinksGroups.Find("FVTWIZINI");
			Assert.NotNull(group.NTAccounts.Find(LoggedUser.GetInstance().NTAccount));
			Assert.Equal("fvt_wizini", group.DataLinks.Cast<BLEItemDataLink>().Single().DBProperties.InitialCatalog);
		}

		// The database step's action on an existing database: its model version read, then the one the user
		// gives written (an empty DBO password refused first).
		[Fact]
		public void SetModelVersionWritesTheVersionGiven()
		{
			DatabaseTests.CreateCSDatabase("fvt_wizver");
			string read = null, cleared = null;
			int clicks = 0;
			// the window is modal: one timer fills it and clicks OK, another answers the message box OK shows
			ShellTests.Forms answers = new ShellTests.Forms(form => { });
			ShellTests.Forms fill = new ShellTests.Forms(form =>
			{
				if (!(form is frmActionWindowSetModelVersion) || clicks == 2)
					return;
				if (clicks++ == 0)
				{
					read = ((Control)Field(form, "textBoxMandatoryModelVersion")).Text;
					Set(form, "textBoxMandatoryDBOPassword", "");
					cleared = ((Control)Field(form, "textBoxMandatoryModelVersion")).Text;
				}
				else
				{
					Set(form, "textBoxMandatoryDBOPassword", "dbo-fvt_wizver");
					Set(form, "textBoxMandatoryModelVersion", "04.01.00.00");
				}
				typeof(fenvatec.ActionWindow.frmActionWindow).GetMethod("linkLabelOK_LinkClicked", Any).Invoke(form, new object[] { null, null });
			});
			List<string> shown;
			try
			{
				shown = Run(new WizardAddDatabase(), BLEDatabase.GetInstance().DataLinksGroups.Add("FVT_WIZVERSION"), wizard =>
				{
					Step step = DatabaseStep(wizard);
					Check(step, "radioButtonMSSQLSelectDatabase", true);
					Set(step, "comboBoxMandatorySQLDatabase", "fvt_wizver");
					Check(step, "checkBoxMSSQLDBOTrustedConnection", false);
					Set(step, "comboBoxMandatoryMSSQLDBOName", "fvt_wizver_dbo");
					Set(step, "textBoxMandatoryMSSQLDBOPassword", "dbo-fvt_wizver");
					Control link = ((Control)Field(wizard, "panelStepActions")).Controls["StepActionSetModelVersion"];
					typeof(Wizard).GetMethod("linkStepAction_LinkClicked", Any).Invoke(wizard, new object[] { link, null });
				});
			}
			finally
			{
				fill.Stop();
				answers.Stop();
			}

			Assert.Empty(shown);
			Assert.Equal(2, clicks);
			Assert.Equal("04.02.00.00", read);
			// read again with the password typed: none reads none
			Assert.Equal("", cleared);
			Assert.Equal(1, answers.Shown.Count + fill.Shown.Count);
			Assert.Equal("04.01.00.00", Query("fvt_wizver", "SELECT PROPERTIES FROM XL_CONFIGURATION WHERE APPLICATION = 'XRT_Modele'"));
		}
	}
}
