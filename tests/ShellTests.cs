using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using fenvatec;
using MibeVio.UMAPI;
using UMAPILib;
using Xunit;

namespace Tests
{
	// The main program (019): its start, behind the signature check as Main runs it, and its navigation.
	[Collection("XDLO store")]
	public class ShellTests
	{
		// The workgroup WG, this account in it.
		static ShellTests()
		{
			UmapiDatabase.Create();
		}

		const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		static object Field(object o, string name)
		{
			return (o as Type ?? o.GetType()).GetField(name, Any).GetValue(o is Type ? null : o);
		}

		static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, Any).Invoke(o, args);
		}

		// Answers each message box (OK) and keeps its text; every other open form goes to step,
		// which the test uses to drive the dialogs.
		internal class Forms
		{
			public List<string> Shown = new List<string>();
			Timer timer = new Timer();

			public Forms(Action<Form> step)
			{
				Drain();
				timer.Interval = 10;
				timer.Tick += delegate
				{
					foreach (Form form in new ArrayList(Application.OpenForms))
					{
						// fields read by WizardsTests.Field, not by ShellTests.Field, whose class set-up would switch the tests of other classes to its workgroup
						if (form.GetType().Name == "MessageBoxForm" && form.Visible)
						{
							Shown.Add((string)WizardsTests.Field(form, "msgbox_text"));
							Array.Find((Button[])WizardsTests.Field(form, "buttons"), b => b != null).PerformClick();
							return;
						}
						if (form.Visible)
							step(form);
					}
				};
				timer.Start();
			}

			public void Stop()
			{
				timer.Stop();
			}

			// A loop that ends in a moment, or at once on the quit an earlier Application.Exit
			// left in the queue (Mono), so that it does not end the loops (message boxes) of the test.
			public static void Drain()
			{
				Form drain = new Form();
				Timer close = new Timer();
				close.Interval = 10;
				close.Tick += delegate { close.Stop(); drain.Close(); };
				close.Start();
				Application.Run(drain);
			}
		}

		// A new main window, with the logged user and the data-link service read afresh, as in a new process.
		static frmMain Fresh()
		{
			typeof(frmMain).GetField("instance", Any).SetValue(null, null);
			typeof(GarteRia.LoggedUser).GetField("instance", Any).SetValue(null, null);
			typeof(MibeVio.Database.BLEDatabase).GetField("ble", Any).SetValue(null, null);
			return frmMain.GetInstance();
		}

		// A new main window, run as Main runs it once the signature check has passed.
		static frmMain Run(Forms forms)
		{
			frmMain main = Fresh();
			Application.Run(main);
			forms.Stop();
			Application.DoEvents();
			return main;
		}

		// Chooses the databases administration on the login dialog and signs in.
		static void SignInDatabases(Form dlg)
		{
			if (dlg.GetType().Name != "dlgGarteRia")
				return;
			((RadioButton)Field(dlg, "radioButtonDatabases")).Checked = true;
			Call(dlg, "buttonOK_Click", null, EventArgs.Empty);
		}

		[Fact]
		public void StartIsRefusedByTheSignatureCheck()
		{
			typeof(frmMain).GetField("instance", Any).SetValue(null, null);
			Forms forms = new Forms(f => { });
			typeof(frmMain).GetMethod("Main", Any).Invoke(null, null);
			forms.Stop();
			Assert.Contains("fenvatec.exe", Assert.Single(forms.Shown));
			Assert.Null(Field(typeof(frmMain), "instance"));
		}

		[Fact]
		public void LoginDialogComesForTheWorkgroup()
		{
			List<string> dialogs = new List<string>();
			Forms forms = new Forms(f =>
			{
				if (f.GetType().Name == "dlgGarteRia")
				{
					dialogs.Add(((ComboBox)Field(f, "comboBoxWorgroup")).Text);
					f.Close();
				}
			});
			frmMain main = Run(forms);
			Assert.Equal(new[] { "WG" }, dialogs);
			Assert.Empty(forms.Shown);
			Assert.Equal(0, main.MibeVio.Count);
		}

		[Fact]
		public void DatabasesAdministrationOpensTheWorkgroups()
		{
			frmMain main = null;
			Forms forms = new Forms(f =>
			{
				SignInDatabases(f);
				if (f is frmMain && Field(f, "currentWorkingWindow") != null)
					f.Close();
			});
			main = Run(forms);
			Assert.Empty(forms.Shown);
			Assert.Equal("WorkingWindowDatabase", Field(main, "currentWorkingWindow").GetType().Name);
			Assert.False(((DevExpress.XtraNavBar.NavBarGroup)Field(main, "navBarGroupLinkedTasks")).Visible);
			Assert.Equal(new[] { typeof(MibeVio.Database.BLEDatabase).FullName }, new List<string>(Keys(main)));
		}

		static IEnumerable<string> Keys(frmMain main)
		{
			foreach (DictionaryEntry e in main.MibeVio)
				yield return (string)e.Key;
		}

		static void AddUser(string name)
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			BLEItemUMAPIProfile role = ble.Profiles.AddProfile(name + "_ROLE", "role", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
			BLEItemUMAPIUser user = ble.Users.AddUser(name, DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD,
				false, "Secret1", false, "", "", "09", false, "0");
			role.AddUser(user);
		}

		// Behind the sign-in's own licence check (GarteRia), which a workgroup login meets first.
		[Fact]
		public void WorkgroupLoginMeetsTheProductKeyCheck()
		{
			Forms forms = new Forms(f => { });
			typeof(frmMain).GetField("instance", Any).SetValue(null, null);
			frmMain main = frmMain.GetInstance();
			Assert.False((bool)Call(main, "CheckFCSUmapiFeatures"));
			forms.Stop();
			string expected = string.Format(new System.Resources.ResourceManager("FENVATEC.UmapiFeatures", typeof(frmMain).Assembly).GetString("MSG_DESC_UMAPI_KEY_ERROR_1"), "UM_XCS_KEY");
			Assert.Equal(new[] { expected }, forms.Shown);
		}

		// Behind both checks: the MibeVio of a workgroup login, the Home view, a view link, About and Exit.
		[Fact]
		public void HomeListsTheViewsAndNavigates()
		{
			AddUser("SHELLHOME");
			List<string> about = new List<string>();
			List<string> groups = new List<string>();
			Forms forms = new Forms(f =>
			{
				if (f.GetType().Name == "dlgAbout")
				{
					List<Control> all = new List<Control>();
					Find(f, all);
					all.ForEach(c => about.Add(c.Text));
					f.Close();
				}
			});
			frmMain main = Fresh();
			GarteRia.LoggedUser.GetInstance().AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.eSTANDARD;
			GarteRia.LoggedUser.GetInstance().Login("SHELLHOME", "Secret1", false);
			typeof(frmMain).GetField("loginType", Any).SetValue(main, GarteRia.enumLoginType.WorkgroupAdministration);
			Call(main, "LoadMibeVio");
			fenvatec.WorkingWindow.WorkingWindow home = (fenvatec.WorkingWindow.WorkingWindow)Field(main, "workingWindowHome");
			home.LoadWorkingWindow();
			typeof(frmMain).GetField("currentWorkingWindow", Any).SetValue(main, home);
			List<Control> links = new List<Control>();
			foreach (string bar in new[] { "navBarControl1", "navBarControl2" })
			{
				DevExpress.XtraNavBar.NavBarControl navBar = (DevExpress.XtraNavBar.NavBarControl)Field(home, bar);
				foreach (DevExpress.XtraNavBar.NavBarGroup g in navBar.Groups)
					groups.Add(g.Caption);
				Find(navBar, links);
			}
			LinkLabel workgroups = (LinkLabel)links.Find(l => l is LinkLabel && l.Text.Trim() == new fenvatec.ResourceManager().GetString("MibeVio.Database.BLEViewDatabaseDataLinksGroups"));
			Call(workgroups, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(workgroups.Links[0]));
			Assert.Equal("WorkingWindowDatabase", Field(main, "currentWorkingWindow").GetType().Name);
			Call(main, "linkLabelAbout_LinkClicked", null, null);
			Call(main, "linkLabelExit_LinkClicked", null, null);
			forms.Stop();
			Assert.Equal(main.MibeVio.Count, groups.Count);
			fenvatec.ResourceManager rm = new fenvatec.ResourceManager();
			foreach (string key in Keys(main))
				Assert.Contains(rm.GetString(key), groups);
			Assert.Contains(about, t => t.Contains(System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion));
			Assert.NotNull(new UserPreferences().Load("frmMain.Bounds"));
			Assert.Equal("", Field(GarteRia.LoggedUser.GetInstance(), "login"));
		}

		static void Find(Control parent, List<Control> all)
		{
			foreach (Control c in parent.Controls)
			{
				all.Add(c);
				Find(c, all);
			}
		}
	}
}
