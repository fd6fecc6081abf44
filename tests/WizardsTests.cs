using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fenvatec.Wizards;
using GarteRia;
using MibeVio.Database;
using remoteclient;
using UMAPILib;
using Xunit;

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

		static object Field(object o, string name)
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

		// Next: the step shown after it (the same one when a check of the step stops it).
		static Step Next(Wizard wizard)
		{
			Click(wizard, "linkButtonNext", "linkStepNext_LinkClicked");
			return (Step)typeof(Wizard).GetProperty("Step", Any).GetValue(wizard);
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

		static object Query(string catalog, string sql)
		{
			DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection("Provider=SQLNCLI10;Data Source=(local);Integrated Security=SSPI;", catalog, catalog != "");
			try { return connection.CreateCommand(sql).ExecuteScalar(); }
			finally { connection.Close(); }
		}

		// Product CS, the SQL Server 2008 factory, a new database with its DBO and user logins, its model.
		static void AddDatabaseSteps(Wizard wizard, string name)
		{
			Step step = (Step)typeof(Wizard).GetProperty("Step", Any).GetValue(wizard);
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
				Step step = (Step)typeof(Wizard).GetProperty("Step", Any).GetValue(wizard);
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
	}
}
