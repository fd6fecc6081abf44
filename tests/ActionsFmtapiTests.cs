using System;
using System.IO;
using System.Linq;
using fenvatec.ActionWindow;
using MibeVio.FMTAPI;
using Microsoft.Win32;
using Xunit;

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
			const string ApiFmtKey = @"Software\RALDEVIO\Common\apifmt", NotepadKey = @"Software\Microsoft\Windows\CurrentVersion\App Paths\notepad.exe";
			string dir = Path.Combine(Path.GetTempPath(), "actions-fmtexec-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			object saved = Registry.LocalMachine.CreateSubKey(ApiFmtKey).GetValue("Store");
			Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", Path.Combine(dir, "store.xml"));
			File.WriteAllText(Path.Combine(dir, "store.xml"), "<apifmt><format id='1' licence='1' name='SEPA' description='SEPA'/></apifmt>");
			bool notepad = Registry.LocalMachine.OpenSubKey(NotepadKey) != null;
			if (!notepad)
				Registry.LocalMachine.CreateSubKey(NotepadKey).SetValue("", "/bin/true");
			string input = Path.Combine(dir, "in.txt"), output = Path.Combine(dir, "out.txt"), tmp = Path.GetTempPath();
			File.WriteAllLines(input, new[] { "HDR;20260101", "DTL;100.00;EUR" });
			string visu = "\"" + input + "\" \"Y\" \"{0}\" \"ref:" + DateTime.Now.ToLongDateString() + "\"";
			Action<frmActionWindow> none = f => { };
			string cs = new remoteclient.CCSCacheClass().GetEx("", "CS", remoteclient.enRetValueType.ConnStr);
			// key of the window, product, work, work type, what else is filled, arguments the work gets
			object[][] table =
			{
				new object[] { "FMTAPIExecuteWorkVisualization", "ACTPRD", "VISU", 32, none, string.Format(visu, "V") },
				new object[] { "FMTAPIExecuteWorkPrint", "ACTPRD", "VISU", 32, none, string.Format(visu, "I") },
				new object[] { "FMTAPIExecuteWorkRemittanceSlip", "ACTPRD", "REMITTANCESLIP", 0, none, "" },
				new object[] { "FMTAPIExecuteWorkPrepa", "ACTPRD", "Prepa", 0, none, "\"" + input + "\" \"" + tmp + "file\" \"Y\"" },
				new object[] { "FMTAPIExecuteWorkDelRejet", "ACTPRD", "DelRejet", 0, none, "\"" + input + "\" \"" + tmp + "file.out\" \"" + tmp + "norejection.txt\" \"Y\"" },
				new object[] { "FMTAPIExecuteWorkDelSigne", "ACTPRD", "DelSigne", 0, none, "\"" + input + "\" \"" + tmp + "file.out\" \"" + tmp + "norejection.txt\" \"Y\"" },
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
						Assert.True(trace.Contains("arguments " + row[5]), key + ": " + trace);
				}
				Assert.True(File.Exists(tmp + "csv.H00"));
				Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(output));
				Assert.Equal(File.ReadAllLines(input), File.ReadAllLines(tmp + "payment.txt"));
			}
			finally
			{
				BLEFMTAPI.DeleteInstance();
				Registry.LocalMachine.CreateSubKey(ApiFmtKey).SetValue("Store", saved ?? "");
				if (!notepad)
					Registry.LocalMachine.DeleteSubKeyTree(NotepadKey, false);
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\ACTPRD", false);
				Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\RALDEVIO\fenvatec\FMTAPI\U2", false);
				Directory.Delete(dir, true);
			}
		}
	}
}
