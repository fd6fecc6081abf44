/*
 * Drives the sign-in dialog, the password-change and two-factor forms, and the checks on
 * permissions, all against a workgroup built once for the class. Every test points the data-link
 * service's registry Store value at this class's own file and puts the earlier value back on
 * dispose. Drive runs a blocking dialog call on its own STA thread, and a form timer there asks a
 * script what to do with the topmost form. DoLogin builds on Drive: it records and closes message
 * boxes, cancels the licence panel and hands the sign-in form and other forms to the test's
 * callbacks. Users and roles come from AddUser, and Exec runs SQL on the workgroup database
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GarteRia;
using MibeVio.Database;
using MibeVio.Environment;
using MibeVio.Types;
using MibeVio.UMAPI;
using Microsoft.Win32;
using OtpNet;
using remoteclient;
using UMAPILib;
using Xunit;

namespace Tests
{
	// Sign-in (020): the login dialog driven by code under Xvfb, over a workgroup of the data-link service whose
	// "CS" data link leads to a fresh database made by the model script; users made through UMAPILib and 009.
	[Collection("XDLO store")]
	public class LoginTests : IDisposable
	{
		/// <summary>
		/// Static, so every test of the class uses the same file even though xUnit makes a new
		/// instance for each test.
		/// </summary>
		static readonly string store = Path.Combine(Path.GetTempPath(), "xdlo-login-" + Guid.NewGuid().ToString("N") + ".xml");
		/// <summary>
		/// Null when the machine had no Store value; Dispose then writes an empty string.
		/// </summary>
		readonly object savedStore;

		// Each test uses this class's store of the data-link service, and puts the machine's back after.
		public LoginTests()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
			{
				savedStore = key.GetValue("Store");
				key.SetValue("Store", store);
			}
			// Must come after the Store value is set, so the workgroup is made in this class's
			// store.
			Setup();
			// Workgroups read from another store by tests before are read again from this one.
			BLEDatabase.GetInstance().DataLinksGroups.ClearCollection();
		}

		public void Dispose()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO"))
				key.SetValue("Store", savedStore ?? "");
		}

		static bool ready;

		static void Setup()
		{
			// The workgroup, functions and model row are made once per process; ready is set
			// before the work, so a Setup that fails partway is not tried again.
			if (ready)
				return;
			ready = true;
			UmapiDatabase.Workgroup("login_test", "LOGINWG", LoggedUser.GetInstance().NTAccount);

			string functions = Path.GetTempFileName();
			// Three functions for product CS; 600 and 10016 are the ones
			// PermissionsOfViewsAndActions grants.
			File.WriteAllText(functions, "<functions product=\"CS\"><function code=\"600\" description=\"Environment\" order=\"1\"/>"
				+ "<function code=\"10006\" description=\"Update profile\" order=\"2\"/><function code=\"10016\" description=\"Permissions\" order=\"3\"/></functions>");
			new UMAPIFunctions().Import(functions);
			// The model's version, as the model operation records it.
			ProductCS product = new ProductCS();
			// Fills the two placeholders in order: the upper-cased model prefix with "_Modele",
			// then the version the product expects.
			Exec("INSERT INTO XL_CONFIGURATION (APPLICATION, PROPERTIES) VALUES (?, ?)", product.ModelPrefix.ToUpper() + "_Modele", product.ExpectedModelVersion);
		}

		// SQL on the workgroup database, with parameters.
		static void Exec(string sql, params object[] values)
		{
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection())
			{
				DbCommand command = connection.CreateCommand(sql);
				// The placeholders are positional and the parameters unnamed, so values must be
				// passed in the order the placeholders appear.
				foreach (object value in values)
				{
					DbParameter parameter = command.CreateParameter();
					parameter.Value = value;
					command.Parameters.Add(parameter);
				}
				command.ExecuteNonQuery();
			}
		}

		// A user in a role that grants the given functions.
		static BLEItemUMAPIProfile AddUser(string code, string password, string twoFactorAuth, params int[] granted)
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			// One role per user, named after its code plus "_ROLE", so roles from different tests
			// never clash.
			BLEItemUMAPIProfile role = ble.Profiles.AddProfile(code + "_ROLE", "role", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
			foreach (int function in granted)
				role.Permissions.GetBLEItemUMAPIPermission(function).Grant();
			// twoFactorAuth is "1" to make the user enrol in two-factor sign-in and "0" to leave
			// it off.
			role.AddUser(ble.Users.AddUser(code, DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.eUSER, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD,
				false, password, false, "", "", "09", false, twoFactorAuth));
			// The role is returned rather than the user so a test can revoke a permission later.
			return role;
		}

		// Runs body (which shows a dialog) on a thread of its own; script is asked on each tick what to do with the
		// form on top, and its action runs from the message loop, so that it may open further dialogs.
		internal static void Drive(Action body, Func<Form, Action> script)
		{
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				// Made on the dialog thread, so its ticks run on the message loop that body's
				// modal dialog pumps.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 150 };
				// Sixty seconds for the whole drive; the deadline is also set back to the past
				// when an action fails, to close everything.
				DateTime end = DateTime.Now.AddSeconds(60);
				bool busy = false;
				timer.Tick += delegate
				{
					// InvokeRequired filters out forms made by other threads, which this thread
					// must not touch.
					List<Form> forms = Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible).ToList();
					if (DateTime.Now > end)
					{
						// Only the first error is kept, and the names of the forms still open show
						// where the drive got stuck.
						error = error ?? new TimeoutException("Left open: " + string.Join(", ", forms.Select(f => f.GetType().Name)));
						// Closing the forms lets body return, so the thread ends and the error is
						// reported.
						forms.ForEach(f => f.Close());
					}
					// While an action is queued but not yet run, no other is queued for the same
					// form.
					if (busy || forms.Count == 0)
						return;
					// The last open form is taken as the top one, the one most recently opened.
					Form top = forms.Last();
					// The security-level dialog is always confirmed with OK, so scripts never see
					// it.
					Action action = top is dlgSetSecurityLevel ? () => Click(top, "buttonOK") : script(top);
					if (action == null)
						return;
					busy = true;
					// The action runs later from the message loop instead of inside Tick, so it
					// can open a modal dialog that later ticks go on driving.
					top.BeginInvoke((Action)(() =>
					{
						// Cleared before the action runs, so dialogs it opens are driven while it
						// waits on them.
						busy = false;
						try { action(); }
						catch (Exception e) { error = error ?? e; end = DateTime.MinValue; }
					}));
				};
				timer.Start();
				try { body(); }
				catch (Exception e) { error = error ?? e; }
				timer.Stop();
			});
			// Windows Forms dialogs need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// Blocks the test until body returns; any error is then raised on the test's own
			// thread.
			thread.Join();
			if (error != null)
				throw new Exception("Driven dialog failed", error);
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// Single throws if the name is missing or matches more than one control, so a renamed
			// control fails the test at once.
			return (T)form.Controls.Find(name, true).Single();
		}

		static void Click(Form form, string name)
		{
			Control control = form.Controls.Find(name, true).Single();
			// PerformClick does nothing on a disabled button, so a disabled control fails the test
			// instead of being skipped silently.
			Assert.True(control.Enabled, name + " is enabled");
			if (control is Button)
				((Button)control).PerformClick();
			else	// a LinkButton: a click on its picture
				Raise(control.Controls["pictureBox"], "OnClick");
		}

		internal static void Raise(Control control, string method)
		{
			// Calls the protected Control.On… method, for example OnEnter, which raises the
			// matching event as user input would.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		static bool IsMessageBox(Form form)
		{
			return form.GetType().Name == "MessageBoxForm";
		}

		static string MessageOf(Form form)
		{
			// Reads the message box's non-public msgbox_text field.
			return (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// The sign-in form, its licence panel (the engine refuses every licence: the main program goes on when it
		// is cancelled) and the messages shown; signIn acts on the sign-in form while it returns an action.
		static bool DoLogin(Func<dlgGarteRia, Action> signIn, Func<Form, Action> other, List<string> messages, out Login login)
		{
			Login result = new Login();
			bool logged = false, licencePanel = false;
			// Blocks in Login.DoLogin until the dialog closes; its result becomes this method's
			// return value.
			Drive(() => logged = result.DoLogin(ProductID.fenvatec, "1.0", "Tests", LanguageID.English, null), top =>
			{
				if (IsMessageBox(top))
				{
					messages.Add(MessageOf(top));
					// Closing each message box lets the sign-in go on to its next step.
					return top.Close;
				}
				dlgGarteRia dialog = top as dlgGarteRia;
				if (dialog != null && Find<Panel>(dialog, "panelLicenseReg").Visible)
				{
					licencePanel = true;
					// Cancelling the licence panel is what lets the sign-in finish here.
					return () => Click(dialog, "btnCancel");
				}
				// A null action from either callback means the form is left as it is until a later
				// tick.
				return dialog != null ? signIn(dialog) : other(top);
			});
			Assert.True(licencePanel, "the licence panel is shown");
			login = result;
			return logged;
		}

		static Action SignIn(dlgGarteRia dialog, string user, string password)
		{
			return () =>
			{
				Find<TextBox>(dialog, "txtUser").Text = user;
				Find<TextBox>(dialog, "txtPassword").Text = password;
				Click(dialog, "buttonOK");
			};
		}

		[Fact]
		public void SignInWithWorkgroupUser()
		{
			AddUser("LOGIN1", "Secret1", "0");
			List<string> messages = new List<string>();
			string[] passwords = { "Wrong1", "Secret1" };
			int tries = 0;
			Login login;

			// tries picks "Wrong1" and then "Secret1", and after two tries the form is left alone;
			// a password-change offer is cancelled.
			Assert.True(DoLogin(dialog => tries < 2 ? SignIn(dialog, "LOGIN1", passwords[tries++]) : null,
				top => top is dlgUserChangePassword ? () => Click(top, "linkLabelCancel") : (Action)null, messages, out login));

			// Exactly one message is expected, the one for the wrong first password.
			Assert.Equal(new[] { new UMAPIException(UmapiEnums.ExceptionMessagesEnum.InvalidPassword).Message }, messages);
			Assert.Equal("LOGIN1", login.getUserName());
			Assert.Equal("LOGINWG", login.getWorkGroupName());
			Assert.Equal(enumLoginType.XcSuiteOnline, login.getLoginType());
			Assert.Equal(UmapiEnums.UmapiUserAuthenticationType.UMAPI_AUTHTYPE_reserved, login.AuthenticationType);
			Assert.Equal("LOGIN1", LoggedUser.GetInstance().UserName);
			Assert.Equal("LOGINWG", (string)LoggedUser.GetInstance().DataLinksGroup.Name);
			Assert.Equal("XCS", LoggedUser.GetInstance().Product);
		}

		[Fact]
		public void ExpiredPasswordIsChanged()
		{
			AddUser("LOGIN2", "Secret1", "0");
			// A 30-day validity period and a password dated 60 days back make the password expired
			// at sign-in.
			PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.FromDays(30);
			PasswordPolicy.AccountsMinPasswordLength = 8;
			// PasswordPolicy is static and shared, so the finally block below puts both values
			// back even if the test fails.
			Exec("UPDATE UM_USERS SET PASSWORD_DATE = ? WHERE USER_CODE = ?", DateTime.Now.AddDays(-60), "LOGIN2");
			List<string> messages = new List<string>();
			bool refused = false;
			int tries = 0;
			Login login;
			try
			{
				Assert.True(DoLogin(dialog => tries++ == 0 ? SignIn(dialog, "LOGIN2", "Secret1") : null, top =>
				{
					if (!(top is dlgUserChangePassword))
						return null;
					return () =>
					{
						TextBox old = Find<TextBox>(top, "textBoxMandatoryOldPassword");
						Control password = top.Controls.Find("textBoxMandatoryNewPassword", true).Single();
						Control confirmed = top.Controls.Find("textBoxMandatoryNewPasswordConfirmed", true).Single();
						old.Text = "Secret1";
						// Too short for the policy: the confirmation is refused and OK stays off.
						password.Text = "Short1";
						// Entering the confirmation box is what runs the check on the new
						// password.
						Raise(confirmed, "OnEnter");
						refused = !confirmed.Enabled && !Find<Control>(top, "linkLabelOK").Enabled;
						password.Text = "LongerSecret2";
						confirmed.Text = "LongerSecret2";
						Raise(confirmed, "OnEnter");
						Click(top, "linkLabelOK");
					};
				}, messages, out login));
			}
			finally
			{
				PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.MinValue;
				PasswordPolicy.AccountsMinPasswordLength = 0;
			}

			Assert.True(refused);
			Assert.Equal(new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_EXPIRED).Message, messages.First());
			Assert.Equal("LOGIN2", LoggedUser.GetInstance().UserName);
			UMAPIUser check = new UMAPIUser();
			// The new password is accepted and the old one is refused, so the change reached the
			// user store.
			check.LoginEx3("LOGIN2", "LongerSecret2", true, "XCS", "Tests");
			Assert.Throws<UMAPIException>(() => new UMAPIUser().LoginEx3("LOGIN2", "Secret1", true, "XCS", "Tests"));
		}

		[Fact]
		public void TwoFactorEnrolmentAndVerification()
		{
			AddUser("LOGIN3", "Secret1", "1");
			string secret = null;
			bool enrolment = false;
			// Two sign-ins: the first enrols and shows the secret, the second reuses the secret
			// read on the first.
			for (int login = 0; login < 2; login++)
			{
				List<string> messages = new List<string>();
				bool wrongTried = false;
				int tries = 0;
				Login result;
				Assert.True(DoLogin(dialog => tries++ == 0 ? SignIn(dialog, "LOGIN3", "Secret1") : null, top =>
				{
					if (!(top is FormTwoFactorAuth))
						return null;
					return () =>
					{
						Control[] secretLabel = top.Controls.Find("labelTwoFactorSecretCode", true);
						// The secret label exists only at enrolment; on the second sign-in secret
						// still holds the first sign-in's value.
						if (secretLabel.Length > 0)
						{
							enrolment = true;
							secret = secretLabel[0].Text;
						}
						string code = new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp();
						// A wrong code first: the form warns and stays open.
						Find<TextBox>(top, "txtTwoFactorCode").Text = wrongTried ? code : ((int.Parse(code) + 500000) % 1000000).ToString("D6");
						wrongTried = true;
						Click(top, "buttonOK");
					};
				}, messages, out result));
				Assert.True(wrongTried);
				Assert.Equal(new[] { UMAPIException.resourceManager.GetString("MSG_BAD_TWOFACTORCODE") }, messages);
				// The secret is shown at enrolment (first login) only.
				Assert.Equal(login == 0, enrolment);
				// Reset so the second sign-in must show the label again to count as an enrolment.
				enrolment = false;
			}
		}

		[Fact]
		public void PermissionsOfViewsAndActions()
		{
			// LOGIN4's role grants functions 600 and 10016; LOGIN5 gets none.
			BLEItemUMAPIProfile role = AddUser("LOGIN4", "Secret1", "0", 600, 10016);
			AddUser("LOGIN5", "Secret1", "0");
			LoggedUser user = LoggedUser.GetInstance();
			BLEView licences = BLEEnvironment.GetInstance().Views.Single(v => v.MemberInfo.Name == "Licenses");
			BLEAction[] actions = BLEAction.GetActions(role);
			BLEAction permissions = actions.Single(a => a.MemberInfo.Name == "UpdatePermissions");
			BLEAction update = actions.Single(a => a.MemberInfo.Name == "Update");

			user.Login("LOGIN4", "Secret1");
			Assert.True(user.IsAllowedTo(licences));
			Assert.Equal(new[] { licences }, user.GetAllowedViews(BLEEnvironment.GetInstance()));
			Assert.True(user.IsAllowedTo(permissions));
			Assert.False(user.IsAllowedTo(update));

			// Under user-defined security an action on an item reads the permissions again.
			role.Permissions.GetBLEItemUMAPIPermission(10016).Revoke();
			// Without user-defined security the permission read at sign-in is still used, so the
			// revoke does not show yet.
			Assert.True(user.IsAllowedTo(permissions));
			user.CountSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.SECURITY_USER_DEFINED;
			Assert.False(user.IsAllowedTo(permissions, role));
			// Set back to the system level, since the user instance is shared with other tests.
			user.CountSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_SYSTEM;

			user.Login("LOGIN5", "Secret1");
			Assert.False(user.IsAllowedTo(licences));
			// A user with no allowed views gets null, not an empty list.
			Assert.Null(user.GetAllowedViews(BLEEnvironment.GetInstance()));
		}
	}
}
