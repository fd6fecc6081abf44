/*
 * Tests of the format business layer, which reads and writes products, families, formats, projects
 * and works in an XML store whose path comes from a registry setting. xunit creates a class
 * instance per test, so the constructor gives each test its own temporary folder and a store
 * holding two formats. Dispose drops the singleton, restores the setting and deletes the folder.
 * UseStore and Reread drop the singleton so that the next GetInstance reads the store anew, and
 * Named and the small finders look items up by name in the current instance.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using MibeVio.FMTAPI;
using MibeVio.Types;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
	// Part 001 over the format run-time stand-in; each test points the run-time's store setting at a file of its own.
	public class FmtapiTests : IDisposable
	{
		const string ApiFmtKey = @"Software\RALDEVIO\Common\apifmt";
		/// <summary>
		/// A GUID folder keeps the stores of separate test instances apart.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "fmtapi-" + Guid.NewGuid().ToString("N"));
		readonly object savedStore;
		BLEFMTAPI ble;

		public FmtapiTests()
		{
			Directory.CreateDirectory(dir);
			// The previous Store setting, null when absent, which Dispose puts back.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ApiFmtKey))
				savedStore = key.GetValue("Store");
			UseStore("store.xml");
			// The store is written after UseStore dropped the instance and before GetInstance, so
			// the new instance reads the two formats SEPA and CFONB.
			File.WriteAllText(Path.Combine(dir, "store.xml"), "<apifmt><format id='1' licence='1' name='SEPA' description='SEPA'/>"
				+ "<format id='2' licence='1' name='CFONB' description='CFONB'/></apifmt>");
			ble = BLEFMTAPI.GetInstance();
		}

		public void Dispose()
		{
			// The instance goes first, so the next test's GetInstance cannot reuse one bound to a
			// deleted folder.
			BLEFMTAPI.DeleteInstance();
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ApiFmtKey))
				key.SetValue("Store", savedStore ?? "");
			Directory.Delete(dir, true);
		}

		void UseStore(string name)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ApiFmtKey))
				key.SetValue("Store", Path.Combine(dir, name));
			// Dropping the instance makes the new path take effect at the next GetInstance.
			BLEFMTAPI.DeleteInstance();
		}

		// a new business layer, that reads everything back from the store
		void Reread()
		{
			BLEFMTAPI.DeleteInstance();
			ble = BLEFMTAPI.GetInstance();
		}

		static T Named<T>(IEnumerable items, string name) where T : class
		{
			// Items are cast to IBLEItem, and the first with the name is returned as T; a missing
			// name or an item of another type gives null.
			return items.Cast<IBLEItem>().FirstOrDefault(item => (string)item.Name == name) as T;
		}

		BLEItemFMTAPIProduct Product(string name) { return Named<BLEItemFMTAPIProduct>(ble.Products, name); }
		BLEItemFMTAPIFamily Family(string name) { return Named<BLEItemFMTAPIFamily>(ble.Families, name); }
		BLEItemFMTAPIFormat Format(string name) { return Named<BLEItemFMTAPIFormat>(ble.Formats, name); }
		BLEItemFMTAPIProject Project() { return Named<BLEItemFMTAPIProject>(Product("PRD"), "PAY"); }

		// product PRD, families FAM1 and FAM2, project PAY of PRD in FAM1 with format SEPA
		void AddProject()
		{
			ble.Products.AddProduct("PRD", "");
			ble.Families.AddFamily("FAM1", "first");
			ble.Families.AddFamily("FAM2", "");
			// The project is added to PRD with FAM1's Id, SEPA's Id as int and type 3.
			Product("PRD").AddProject("PAY", "payments", Family("FAM1").Id, (int)Format("SEPA").Id, 3);
		}

		static string[] Tasks(BLEItemFMTAPIWork work)
		{
			// Task parameters, in the order the work enumerates its tasks.
			return work.Cast<BLEItemFMTAPITask>().Select(task => task.Parameters).ToArray();
		}

		[Fact]
		public void ProjectsAndFamiliesAreAddedUpdatedMovedAndDeleted()
		{
			AddProject();
			Assert.Throws<BLEFMTAPIException>(() => ble.Products.AddProduct("PRD", ""));
			Assert.Throws<BLEFMTAPIException>(() => ble.Families.AddFamily("FAM1", ""));
			// Project names are unique per product.
			BLEFMTAPIException e = Assert.Throws<BLEFMTAPIException>(() => Product("PRD").AddProject("PAY", "", Family("FAM1").Id, (int)Format("SEPA").Id, 0));
			Assert.Equal("A project with this name already exists in this product.", e.Message);

			Reread();
			BLEItemFMTAPIProject project = Project();
			// AddProduct was given an empty description; after rereading, the description equals
			// the name PRD.
			Assert.Equal("PRD", (string)Product("PRD").Description);
			Assert.Equal("payments", (string)project.Description);
			Assert.Equal("FAM1", (string)project.Family.Name);
			Assert.Equal("SEPA", (string)project.Format.Name);
			Assert.Equal(3, project.Type.Value);
			// The same object is reached both through its product and through its family.
			Assert.Same(project, Named<BLEItemFMTAPIProject>(Family("FAM1"), "PAY"));

			string seen = null;
			// The handler reads the description when the event fires; seeing payments 2 shows the
			// event is raised after the new values are set.
			project.StateChanged += item => seen = (string)project.Description;
			project.Update("payments 2", Family("FAM2").Id, (int)Format("CFONB").Id, 5);
			Assert.Equal("payments 2", seen);
			// Changing the family moves the project from FAM1 to FAM2.
			Assert.Null(Named<BLEItemFMTAPIProject>(Family("FAM1"), "PAY"));
			Assert.Same(project, Named<BLEItemFMTAPIProject>(Family("FAM2"), "PAY"));
			Product("PRD").Update("product");
			Family("FAM2").Update("second");

			Reread();
			project = Project();
			Assert.Equal("payments 2", (string)project.Description);
			Assert.Equal("FAM2", (string)project.Family.Name);
			Assert.Equal("CFONB", (string)project.Format.Name);
			Assert.Equal(5, project.Type.Value);
			Assert.Equal(0, Family("FAM1").Count);
			Assert.Equal("product", (string)Product("PRD").Description);
			Assert.Equal("second", (string)Family("FAM2").Description);

			// The project is removed before FAM1; after rereading, neither exists and FAM2 is
			// empty.
			project.Remove();
			Family("FAM1").Remove();
			Reread();
			Assert.Null(Project());
			Assert.Equal(0, Family("FAM2").Count);
			Assert.Null(Family("FAM1"));
		}

		[Fact]
		public void WorksAndTheirTasksAreAddedUpdatedAndDeleted()
		{
			AddProject();
			// The format's count is 0 until a work is added; the work is then reachable through
			// the project's format as the same object.
			Assert.Equal(0, Project().Format.Count);
			BLEItemFMTAPIWork work = Project().AddWork("CONV", "conversion", "clint.exe", 128);
			work.AddTask("a.cli");
			work.AddTask("b.cli");
			Assert.Throws<BLEFMTAPIException>(() => Project().AddWork("CONV", "", "clint.exe", 0));
			Assert.Same(work, Named<BLEItemFMTAPIWork>(Project().Format, "CONV"));

			Reread();
			work = Named<BLEItemFMTAPIWork>(Project(), "CONV");
			Assert.Equal("conversion", (string)work.Description);
			Assert.Equal("clint.exe", (string)work.Executable);
			Assert.Equal(128, work.WorkType.Value);
			Assert.Equal(new[] { "a.cli", "b.cli" }, Tasks(work));

			// The type goes from 128 to 160, and ClearTaskList followed by AddTask leaves only
			// c.cli after rereading.
			work.Update("conversion 2", "clint.exe", 160);
			work.ClearTaskList();
			work.AddTask("c.cli");
			Reread();
			work = Named<BLEItemFMTAPIWork>(Project(), "CONV");
			Assert.Equal("conversion 2", (string)work.Description);
			Assert.Equal(160, work.WorkType.Value);
			Assert.Equal(new[] { "c.cli" }, Tasks(work));

			work.Remove();
			Reread();
			Assert.Equal(0, Project().Count);
		}

		[Fact]
		public void ExportedSetImportsIntoAnEmptyStore()
		{
			AddProject();
			Project().Update("payments", Family("FAM2").Id, (int)Format("CFONB").Id, 3);
			BLEItemFMTAPIWork work = Project().AddWork("CONV", "conversion", "clint.exe", 128);
			work.AddTask("a.cli");
			work.AddTask("b.cli");
			string file = Path.Combine(dir, "apifmt.xml");
			// The export holds the families, formats and the project's work with its tasks, as the
			// assertions after the import show.
			ble.Products.Export(file);

			// empty.xml is a new path in the test folder, and the instance built on it starts with
			// no products.
			UseStore("empty.xml");
			ble = BLEFMTAPI.GetInstance();
			Assert.Empty(ble.Products);
			ble.Products.Import(file);

			Reread();
			Assert.Equal(new[] { "PRD" }, ble.Products.Cast<IBLEItem>().Select(item => (string)item.Name));
			Assert.Equal(new[] { "FAM1", "FAM2" }, ble.Families.Cast<IBLEItem>().Select(item => (string)item.Name));
			// After the import both families are present, FAM1 though empty, and the formats are
			// listed CFONB before SEPA.
			Assert.Equal(new[] { "CFONB", "SEPA" }, ble.Formats.Cast<IBLEItem>().Select(item => (string)item.Name));
			Assert.Equal("FAM2", (string)Project().Family.Name);
			Assert.Equal("CFONB", (string)Project().Format.Name);
			work = Named<BLEItemFMTAPIWork>(Project(), "CONV");
			Assert.Equal("conversion", (string)work.Description);
			Assert.Equal(new[] { "a.cli", "b.cli" }, Tasks(work));
		}

		[Fact]
		public void ConversionWorkRunsItsTasksOnTheInputFile()
		{
			AddProject();
			BLEItemFMTAPIWork work = Project().AddWork("CONV", "conversion", "clint.exe", 128);
			work.AddTask("conv1.cli");
			work.AddTask("conv2.cli");
			string input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt");
			File.WriteAllLines(input, new[] { "HDR;20260101", "DTL;100.00;EUR" });

			// The argument string holds the quoted input and output paths; 0 means success, and
			// the output repeats the input's two lines.
			Assert.Equal(0L, work.ExecuteConvertToFormat("\"" + input + "\" \"" + output + "\""));
			Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(output));
			// The trace holds conv2.cli's line with the record count, 2 for the two input lines.
			Assert.Contains("conv2.cli: 2 record(s) written to " + output, work.Trace);
			Assert.Equal("", work.Error);

			string missing = Path.Combine(dir, "missing.txt");
			// With an input that does not exist, the run returns non-zero, names the path in Error
			// and writes no output file; the 2 suffix keeps the first output file from counting.
			Assert.NotEqual(0, work.ExecuteConvertToFormat("\"" + missing + "\" \"" + output + "2\""));
			Assert.Contains("'" + missing + "' not found", work.Error);
			Assert.False(File.Exists(output + "2"));
		}

		[Fact]
		public void WorkConditionsChooseTheExecuteWindow()
		{
			ble.Products.AddProduct("U2", "");
			ble.Families.AddFamily("FAM", "");
			Product("U2").AddProject("PAY", "", Family("FAM").Id, (int)Format("SEPA").Id, 0);
			BLEItemFMTAPIProject project = Named<BLEItemFMTAPIProject>(Product("U2"), "PAY");
			Func<string, int, BLEItemFMTAPIWork> add = (name, type) => project.AddWork(name, "", "clint.exe", type);
			WorkIsAConversion conversion = new WorkIsAConversion();
			// The extension follows from the work name, all with type 128: P1_VIA_SEPA_VIASBE
			// gives ViaSBE, P160_2_SDD_VIA_FRPPAIEMENT gives ViaFRPPaiement, P2_RB9 gives Rb7 and
			// P3_VIA_CFONB gives Ext.
			Assert.Equal("ViaSBE", conversion.GetActionKeyExtension(add("P1_VIA_SEPA_VIASBE", 128)));
			Assert.Equal("ViaFRPPaiement", conversion.GetActionKeyExtension(add("P160_2_SDD_VIA_FRPPAIEMENT", 128)));
			Assert.Equal("Rb7", conversion.GetActionKeyExtension(add("P2_RB9", 128)));
			Assert.Equal("Ext", conversion.GetActionKeyExtension(add("P3_VIA_CFONB", 128)));
			// Type 160 (128 + 32) gives no conversion extension, yet the same work passes the
			// visualization and payment checks; type 32 alone is not a conversion and gets Ebics
			// as its visualization extension.
			Assert.Equal("", conversion.GetActionKeyExtension(add("P4", 128 + 32)));
			Assert.False(conversion.Check(add("HKD_VISU", 32)));
			Assert.True(new WorkIsAVisualization().Check(Named<BLEItemFMTAPIWork>(project, "P4")));
			Assert.Equal("Ebics", new WorkIsAVisualization().GetActionKeyExtension(Named<BLEItemFMTAPIWork>(project, "HKD_VISU")));
			Assert.True(new WorkIsAPayment().Check(Named<BLEItemFMTAPIWork>(project, "P4")));
		}

		[Fact]
		public void SettingsAreWrittenAndReadBackThroughTheRegistry()
		{
			using (new MachineSettings(new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PRODUCT" }, new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PATH" },
				new[] { @"Software\RALDEVIO\Common\apifmt", "DisabledExtensions" }, new[] { @"Software\RALDEVIO\Common\apifmt", "Debug" },
				new[] { @"Software\RALDEVIO\Common\apifmt", "DebugClint" }, new[] { @"Software\RALDEVIO\DTS", "WebServerWorkGroup" },
				new[] { @"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text", "Format" }))
			{
				BLEItemFMTAPISetting setting = ble.Setting;
				// Three updates write the Clint, format API and web-server settings; after Reread,
				// each one is read back through a new Setting object.
				setting.UpdateClintSetting("/opt/clint/scripts", "/opt/a;/opt/b");
				// The flags true and false come back as IsApiFmtOnDebug and IsClintOnDebug, and
				// Delimited(;) comes back as ODBCSeparator.
				setting.UpdateFmtApiSetting("Ebics;Rb7", true, false, "Delimited(;)");
				setting.UpdateDTSSetting("WG1");

				Reread();
				setting = ble.Setting;
				Assert.Equal("/opt/clint/scripts", setting.SCRIPT_PRODUCT);
				Assert.Equal("/opt/a;/opt/b", setting.SCRIPT_PATH);
				Assert.Equal("Ebics;Rb7", setting.DisabledExtensions);
				Assert.True(setting.IsApiFmtOnDebug);
				Assert.False(setting.IsClintOnDebug);
				Assert.Equal("Delimited(;)", setting.ODBCSeparator);
				Assert.Equal("WG1", setting.WebServerWorkGroup);
			}
		}
	}
}
