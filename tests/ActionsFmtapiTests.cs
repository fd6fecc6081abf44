using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using MibeVio.FMTAPI;
using MibeVio.Types;
using Microsoft.Win32;
using Xunit;
using static Tests.WizardsTests;

namespace Tests
{
	public partial class ActionsTests
	{
		// FMTAPI execute windows: each opened by its key and the extension its work's name gives, as both action
		// paths do, on a work whose task the clint stand-in runs; an empty input file is refused without a run, then
		// the arguments the work got are read back from the trace the window keeps under the user's settings.
		[Fact]
		public void FmtapiExecuteWindows()
		{
			const string NotepadKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\notepad.exe";
			string dir = FmtapiStore("actions-fmtexec-", out object saved);
			// No editor is started: the key names, for this run, a script that writes down the files it is given, and the
			// machine's value is put back.
			object notepad = Registry.LocalMachine.CreateSubKey(NotepadKey).GetValue("");
			string editor = Path.Combine(dir, "editor"), edited = Path.Combine(dir, "edited.txt");
			File.WriteAllText(editor, "#!/bin/sh\necho \"$1\" >> \"" + edited + "\"\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + editor + "\"").WaitForExit();
			Registry.LocalMachine.CreateSubKey(NotepadKey).SetValue("", editor);
			string input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt"), tmp = Path.GetTempPath();
			File.WriteAllLines(input, new[] { "HDR;20260101", "DTL;100.00;EUR" });
			string visu = "\"" + input + "\" \"Y\" \"{0}\" \"ref:" + DateTime.Now.ToLongDateString() + "\"";
			Action<frmActionWindow> none = f => { };
			// A double-click on the rejection box opens its file, the input here, in the editor.
			Action<frmActionWindow> reject = f => { Set(f, "textBoxRejectionFile", input); LoginTests.Raise((Control)Field(f, "textBoxRejectionFile"), "OnDoubleClick"); Set(f, "textBoxRejectionFile", ""); };
			string cs = new remoteclient.CCSCacheClass().GetEx("", "CS", remoteclient.enRetValueType.ConnStr);
			// key of the window, product, work, work type, what else is filled, arguments the work gets
			object[][] table =
			{
				new object[] { "FMTAPIExecuteWorkVisualization", "ACTPRD", "VISU", 32, none, string.Format(visu, "V") },
				new object[] { "FMTAPIExecuteWorkPrint", "ACTPRD", "VISU", 32, none, string.Format(visu, "I") },
				new object[] { "FMTAPIExecuteWorkRemittanceSlip", "ACTPRD", "REMITTANCESLIP", 0, none, "" },
				new object[] { "FMTAPIExecuteWorkPrepa", "ACTPRD", "Prepa", 0, none, "\"" + input + "\" \"" + tmp + "file*\" \"Y\"" },
				new object[] { "FMTAPIExecuteWorkDelRejet", "ACTPRD", "DelRejet", 0, reject, "\"" + input + "\" \"" + tmp + "file.out\" \"" + tmp + "norejection.txt\" \"Y\"" },
				new object[] { "FMTAPIExecuteWorkDelSigne", "ACTPRD", "DelSigne", 0, reject, "\"" + input + "\" \"" + tmp + "file.out\" \"" + tmp + "norejection.txt\" \"Y\"" },
				new object[] { "FMTAPIExecuteWorkBcpGenCerg", "ACTPRD", "BCP_GEN_CERG", 0, none, "\"" + input + "\" \"" + tmp + "file.out\"" },
				new object[] { "FMTAPIExecuteWorkUpdateFile", "ACTPRD", "UPDATEFILE", 0, none, "\"" + input + "\" \"" + tmp + "file.out\"" },
				new object[] { "FMTAPIExecuteWorkBfiMQ", "ACTPRD", "BFI_MQ", 0, (Action<frmActionWindow>)(f => Set(f, "textBoxMandatoryQueue", "Q1")), "\"" + input + "\" \"Q1\" \"BANK\"" },
				new object[] { "FMTAPIExecuteWorkPayment", "U2", "PAYW", 0, none, "\"" + tmp + "in.txt\" \"" + tmp.TrimEnd('/') + "\" \"-outputfile:" + tmp + "payment.txt\"" },
				new object[] { "FMTAPIExecuteWorkConversion", "ACTPRD", "PAY_RB7", 128, (Action<frmActionWindow>)(f => Set(f, "textBoxFileOut", output)), "\"" + input + "\" \"" + output + "\" \"/BIC=0\"" },
				new object[] { "FMTAPIExecuteWorkConversion", "CS", "PAY_VIA_X", 128, (Action<frmActionWindow>)(f => Set(f, "textBoxFileOut", output)), "\"" + input + "\" \"\" \"\" \"" + cs + "\" \"" + output + "\"" },
				new object[] { "FMTAPIExecuteWorkConversion", "CS", "PAY_SCT_VIASBE", 128, (Action<frmActionWindow>)(f => { Set(f, "textBoxFileOut", output); Set(f, "comboBoxMandatorySBEService", "SRV1"); Set(f, "comboBoxMandatoryFinality", "SALARY"); }), "\"" + input + "\" \"SRV1\" \"SALARY\" \"" + cs + "\" \"" + output + "\"" },
				new object[] { "FMTAPIExecuteWorkConversion", "CS", "P160_2_SDD_VIA_FRPPAIEMENT", 128, (Action<frmActionWindow>)(f => { Set(f, "textBoxFileOut", output); Set(f, "textBoxMandatoryTransactionCode", "0123"); }), "\"" + input + "\" \"0123\" \"1\" \"" + cs + "\" \"" + output + "\"" },
				new object[] { "FMTAPIExecuteWorkVisualization", "ACTPRD", "HAA_VISU", 32, (Action<frmActionWindow>)(f => Set(f, "comboBoxMandatoryPartner", "PART1")), string.Format(visu, "V") + " \"PARTNER:PART1\"" },
				new object[] { "FMTAPIExecuteWorkPrint", "ACTPRD", "HAA_VISU", 32, (Action<frmActionWindow>)(f => Set(f, "comboBoxMandatoryPartner", "PART1")), string.Format(visu, "I") + " \"PARTNER:PART1\"" },
			};
			try
			{
				BLEFMTAPI.DeleteInstance();
				BLEFMTAPI ble = BLEFMTAPI.GetInstance();
				ble.Families.AddFamily("FAM1", "first");
				int family = Named<BLEItemFMTAPIFamily>(ble.Families, "FAM1").Id;
				foreach (object[] row in table)
				{
					string key = (string)row[0], product = (string)row[1], name = (string)row[2];
					BLEItemFMTAPIProduct prd = Named<BLEItemFMTAPIProduct>(ble.Products, product);
					if (prd == null)
					{
						ble.Products.AddProduct(product, "");
						prd = Named<BLEItemFMTAPIProduct>(ble.Products, product);
						prd.AddProject("PRJ", "", family, 1, 0);
					}
					BLEItemFMTAPIProject project = Named<BLEItemFMTAPIProject>(prd, "PRJ");
					BLEItemFMTAPIWork work = Named<BLEItemFMTAPIWork>(project, name);
					if (work == null)
					{
						work = project.AddWork(name, "", "clint.exe", (int)row[3]);
						work.AddTask(name + ".cli");
					}
					MibeVio.Types.BLEAction action = work.Actions.Cast<MibeVio.Types.BLEAction>().Single(a => a.Key == key);
					key = action.Key + action.KeyExt;
					string settings = @"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\" + product + @"\PRJ\" + name;
					Registry.CurrentUser.DeleteSubKeyTree(settings, false);
					Action<frmActionWindow> fill = (Action<frmActionWindow>)row[4];
					Assert.Empty(Ok(key, work, fill));
					Assert.Null(Registry.CurrentUser.OpenSubKey(settings));
					Ok(key, work, f => { fill(f); Set(f, "textBoxFile", input); });
					string trace = (string)Registry.CurrentUser.OpenSubKey(settings).GetValue("textBoxTrace");
					if ((string)row[5] != "")
						Assert.Matches("arguments " + Regex.Escape((string)row[5]).Replace(@"\*", "[0-9a-f]{32}"), trace);
				}
				Assert.True(File.Exists(tmp + "csv.H00"));
				Assert.Contains(input, File.ReadAllLines(edited));
				Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(output));
				Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(tmp + "payment.txt"));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				if (notepad == null)
					Registry.LocalMachine.DeleteSubKeyTree(NotepadKey, false);
				else
					Registry.LocalMachine.CreateSubKey(NotepadKey).SetValue("", notepad);
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\ACTPRD", false);
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\U2", false);
				Directory.Delete(dir, true);
			}
		}

		// The shipped CS product data merged into a store by the call of the product-data import (ProductDataCS), then
		// a project added under its product CS through the add-project window and read back from the store.
		[Fact]
		public void FmtapiProjectAddedUnderTheShippedProduct()
		{
			string dir = FmtapiStore("actions-fmtcs-", out object saved);
			try
			{
				new CFFMTMODLib.CFFmtRunClass().FMTImportEx(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../013_MibeVioDatabase/dbms/import/en/apifmt.xml"), 1, "CS");
				BLEFMTAPI.DeleteInstance();
				Assert.Empty(Ok("FMTAPIAddProject", Named<BLEItemFMTAPIProduct>(BLEFMTAPI.GetInstance().Products, "CS"), f =>
				{
					Set(f, "textBoxMandatoryName", "PAY");
					ComboBox formats = (ComboBox)Field(f, "comboBoxFormats");
					formats.SelectedIndex = formats.FindStringExact("SEPA");
				}));
				BLEFMTAPI.DeleteInstance();
				Assert.NotNull(Named<BLEItemFMTAPIProject>(Named<BLEItemFMTAPIProduct>(BLEFMTAPI.GetInstance().Products, "CS"), "PAY"));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				Directory.Delete(dir, true);
			}
		}

		// Opens the helper window that the link of the action window shows beside it, lets tick set its boxes and
		// validates it, as its validate picture does.
		static void Helper<T>(frmActionWindow form, string link, Action<T> tick) where T : fenvatec.UserAssistanceWindows.UserAssistanceWindow
		{
			form.GetType().GetMethod(link, Any).Invoke(form, new object[] { null, null });
			T helper = ((Control)Field(form, "userAssistanceWindow")).Controls.OfType<T>().Single();
			tick(helper);
			typeof(fenvatec.UserAssistanceWindows.UserAssistanceWindow).GetMethod("pictureBoxValidate_MouseDown", Any).Invoke(helper, new object[] { null, null });
		}

		// FMTAPI update project and update work: the type of each chosen in its helper window, the project moved to
		// another family, the work's tasks replaced; an empty work type is refused; both read back from the store.
		[Fact]
		public void FmtapiUpdateProjectAndWork()
		{
			string dir = FmtapiStore("actions-fmtupd-", out object saved);
			try
			{
				BLEFMTAPI.DeleteInstance();
				BLEFMTAPI ble = BLEFMTAPI.GetInstance();
				ble.Products.AddProduct("PRD", "");
				ble.Families.AddFamily("FAM1", "first");
				ble.Families.AddFamily("FAM2", "second");
				BLEItemFMTAPIProduct product = Named<BLEItemFMTAPIProduct>(ble.Products, "PRD");
				product.AddProject("PAY", "", Named<BLEItemFMTAPIFamily>(ble.Families, "FAM1").Id, 1, 3);
				BLEItemFMTAPIProject project = Named<BLEItemFMTAPIProject>(product, "PAY");
				BLEItemFMTAPIWork work = project.AddWork("CONV", "", "clint.exe", 128);
				work.AddTask("conv1.cli");

				// A type that is no number is refused on OK, the project keeps its own.
				Assert.NotEmpty(Ok("FMTAPIUpdateProject", project, f => Set(f, "textBoxType", "x")));
				Assert.Equal(3, project.Type.Value);
				// It gives the helper no box ticked.
				Ok("FMTAPIUpdateProject", project, f =>
				{
					Set(f, "textBoxDescription", "payments");
					Set(f, "textBoxType", "x");
					ComboBox family = (ComboBox)Field(f, "comboBoxFamily");
					family.SelectedIndex = family.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "second");
					Helper<fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIProjectType>(f, "linkLabelProjectType_LinkClicked", h =>
					{
						Assert.False(((CheckBox)Field(h, "checkBoxTreasurytransfer")).Checked);
						((CheckBox)Field(h, "checkBoxDomestictransfer")).Checked = true;
						((CheckBox)Field(h, "checkBoxCheque")).Checked = true;
					});
				});

				Action<frmActionWindow> tasks = f => ((ListView)Field(f, "listViewTasks")).Items.Add("conv2.cli");
				Assert.Empty(Ok("FMTAPIUpdateWork", work, f => { tasks(f); Set(f, "textBoxMandatoryType", ""); }));
				Assert.Single(work);
				// The helper keeps the Clint bit and the work's conversion bit, and adds the visualization bit.
				Ok("FMTAPIUpdateWork", work, f =>
				{
					tasks(f);
					Set(f, "textBoxDescription", "convert");
					Helper<fenvatec.UserAssistanceWindows.frmUserAssistanceWindowFMTAPIWorkType>(f, "linkUAWWorkType_LinkClicked",
						h => ((CheckBox)Field(h, "checkBoxVisualization")).Checked = true);
				});

				BLEFMTAPI.DeleteInstance();
				ble = BLEFMTAPI.GetInstance();
				project = Named<BLEItemFMTAPIProject>(Named<BLEItemFMTAPIProduct>(ble.Products, "PRD"), "PAY");
				Assert.Equal("payments", (string)project.Description);
				Assert.Equal(1 + 256, project.Type.Value);
				Assert.Equal("FAM2", (string)project.Family.Name);
				work = Named<BLEItemFMTAPIWork>(project, "CONV");
				Assert.Equal("convert", (string)work.Description);
				Assert.Equal(1 + 32 + 128, work.WorkType.Value);
				Assert.Equal(new[] { "conv1.cli", "conv2.cli" }, work.Cast<BLEItemFMTAPITask>().Select(t => t.Parameters));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				Directory.Delete(dir, true);
			}
		}

		// FMTAPI settings: the Clint script folders (both mandatory) and the FMT settings saved by their windows,
		// then read back by the windows from a fresh setting item.
		[Fact]
		public void FmtapiClintAndFmtSettings()
		{
			string[][] values =
			{
				new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PRODUCT" }, new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PATH" },
				new[] { ApiFmtKey, "DisabledExtensions" }, new[] { ApiFmtKey, "Debug" },
				new[] { ApiFmtKey, "DebugClint" },
				new[] { @"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text", "Format" },
			};
			using (new MachineSettings(values))
			try
			{
				BLEFMTAPI.DeleteInstance();
				Action<frmActionWindow> product = f => Set(f, "textBoxSCRIPT_PRODUCT", "/opt/scripts");
				Assert.Empty(Ok("FMTAPIUpdateClintSetting", BLEItemFMTAPISetting.GetInstance(), f => { product(f); Set(f, "textBoxSCRIPT_PATH", ""); }));
				Assert.NotEqual("/opt/scripts", Registry.LocalMachine.OpenSubKey(values[0][0]).GetValue("SCRIPT_PRODUCT"));
				Ok("FMTAPIUpdateClintSetting", BLEItemFMTAPISetting.GetInstance(), f => { product(f); Set(f, "textBoxSCRIPT_PATH", "/opt/a;/opt/b"); });
				Ok("FMTAPIUpdateSetting", BLEItemFMTAPISetting.GetInstance(), f =>
				{
					Set(f, "textBoxDisabledExtensions", "Ebics");
					((CheckBox)Field(f, "checkBoxDebugCFFMTMod")).Checked = true;
					((CheckBox)Field(f, "checkBoxDebugClint")).Checked = false;
					Set(f, "textBoxODBCSeparator", "Delimited(;)");
				});

				BLEFMTAPI.DeleteInstance();
				Ok("FMTAPIUpdateClintSetting", BLEItemFMTAPISetting.GetInstance(), f =>
					Assert.Equal(new[] { "/opt/scripts", "/opt/a;/opt/b" }, new[] { "textBoxSCRIPT_PRODUCT", "textBoxSCRIPT_PATH" }.Select(c => ((Control)Field(f, c)).Text)));
				Ok("FMTAPIUpdateSetting", BLEItemFMTAPISetting.GetInstance(), f =>
				{
					Assert.Equal("Ebics", ((Control)Field(f, "textBoxDisabledExtensions")).Text);
					Assert.True(((CheckBox)Field(f, "checkBoxDebugCFFMTMod")).Checked);
					Assert.False(((CheckBox)Field(f, "checkBoxDebugClint")).Checked);
					Assert.Equal("Delimited(;)", ((Control)Field(f, "textBoxODBCSeparator")).Text);
				});
				Assert.Equal("y", Registry.LocalMachine.OpenSubKey(values[3][0]).GetValue("Debug"));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
			}
		}

		// FMTAPI products and families: one added (an empty name refused), its description updated (an empty one
		// refused) and deleted through their windows, each read back from the store.
		[Fact]
		public void FmtapiAddUpdateDeleteProduct()
		{
			AddUpdateDelete<BLEItemFMTAPIProduct>("Product", ble => ble.Products, product => product.Description);
		}

		[Fact]
		public void FmtapiAddUpdateDeleteFamily()
		{
			AddUpdateDelete<BLEItemFMTAPIFamily>("Family", ble => ble.Families, family => family.Description);
		}

		static void AddUpdateDelete<T>(string kind, Func<BLEFMTAPI, IBLEItem> items, Func<T, BLEItemProperty> descriptionOf) where T : class, IBLEItem
		{
			string dir = FmtapiStore("actions-fmt" + kind + "-", out object saved);
			try
			{
				BLEFMTAPI.DeleteInstance();
				Func<T> stored = () => { BLEFMTAPI.DeleteInstance(); return Named<T>((IEnumerable)items(BLEFMTAPI.GetInstance()), "NEW"); };
				Action<frmActionWindow> description = f => Set(f, "textBoxDescription", "payments");
				Assert.Empty(Ok("FMTAPIAdd" + kind, items(BLEFMTAPI.GetInstance()), description));
				Assert.Null(stored());
				Ok("FMTAPIAdd" + kind, items(BLEFMTAPI.GetInstance()), f => { description(f); Set(f, "textBoxMandatoryName", "NEW"); });
				Assert.Equal("payments", (string)descriptionOf(stored()));

				Assert.Empty(Ok("FMTAPIUpdate" + kind, stored(), f => Set(f, "textBoxMandatoryDescription", "")));
				Ok("FMTAPIUpdate" + kind, stored(), f => Set(f, "textBoxMandatoryDescription", "cards"));
				Assert.Equal("cards", (string)descriptionOf(stored()));

				Ok("FMTAPIDelete" + kind, stored(), f => { });
				Assert.Null(stored());
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				Directory.Delete(dir, true);
			}
		}

		// FMTAPI projects and works: a work, then its project with the other work, deleted through their windows as
		// the Add work window leaves them (their tasks not read back); each leaves its owner and the store.
		[Fact]
		public void FmtapiDeleteProjectAndWork()
		{
			string dir = FmtapiStore("actions-fmtdel-", out object saved);
			string store = Path.Combine(dir, "store.xml");
			try
			{
				BLEFMTAPI.DeleteInstance();
				BLEFMTAPI ble = BLEFMTAPI.GetInstance();
				ble.Products.AddProduct("PRD", "");
				ble.Families.AddFamily("FAM1", "first");
				BLEItemFMTAPIProduct product = Named<BLEItemFMTAPIProduct>(ble.Products, "PRD");
				product.AddProject("PAY", "", Named<BLEItemFMTAPIFamily>(ble.Families, "FAM1").Id, 1, 0);
				BLEItemFMTAPIProject project = Named<BLEItemFMTAPIProject>(product, "PAY");
				project.AddWork("CONV", "", "clint.exe", 128).AddTask("conv1.cli");
				project.AddWork("VISU", "", "clint.exe", 32).AddTask("visu1.cli");

				Ok("FMTAPIDeleteWork", Named<BLEItemFMTAPIWork>(project, "CONV"), f => { });
				Assert.Null(Named<BLEItemFMTAPIWork>(project, "CONV"));
				Assert.DoesNotContain("\"CONV\"", File.ReadAllText(store));
				Assert.Contains("\"VISU\"", File.ReadAllText(store));

				Ok("FMTAPIDeleteProject", project, f => { });
				Assert.Null(Named<BLEItemFMTAPIProject>(product, "PAY"));
				Assert.DoesNotContain("\"PAY\"", File.ReadAllText(store));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				Directory.Delete(dir, true);
			}
		}

		// FMTAPI DTS settings: the workgroup (mandatory) saved by its window and read back by it from a fresh setting
		// item; the setting put back.
		[Fact]
		public void FmtapiDtsSetting()
		{
			const string DtsKey = @"Software\RALDEVIO\DTS";
			object saved = Registry.LocalMachine.CreateSubKey(DtsKey).GetValue("WebServerWorkGroup");
			try
			{
				BLEFMTAPI.DeleteInstance();
				Assert.Empty(Ok("FMTAPIUpdateDTSSetting", BLEItemFMTAPISetting.GetInstance(), f => Set(f, "textBoxMandatoryWorkGroup", "")));
				Assert.Equal(saved, Registry.LocalMachine.OpenSubKey(DtsKey).GetValue("WebServerWorkGroup"));
				Ok("FMTAPIUpdateDTSSetting", BLEItemFMTAPISetting.GetInstance(), f => Set(f, "textBoxMandatoryWorkGroup", "ACTDTS"));

				BLEFMTAPI.DeleteInstance();
				Ok("FMTAPIUpdateDTSSetting", BLEItemFMTAPISetting.GetInstance(), f =>
					Assert.Equal("ACTDTS", ((Control)Field(f, "textBoxMandatoryWorkGroup")).Text));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				RegistryKey key = Registry.LocalMachine.CreateSubKey(DtsKey);
				if (saved == null)
					key.DeleteValue("WebServerWorkGroup", false);
				else
					key.SetValue("WebServerWorkGroup", saved);
			}
		}
	}
}
