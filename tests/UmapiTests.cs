using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using MibeVio.Types;
using MibeVio.UMAPI;
using Microsoft.Win32;
using OtpNet;
using remoteclient;
using UMAPILib;
using Xunit;

namespace Tests
{
	// User management (009 over the UMAPILib stand-in) against a fresh database made by the model script.
	public class UmapiTests
	{
		static UmapiTests()
		{
			UmapiDatabase.Create();
		}

		static UMAPIUser Login(string user, string password)
		{
			UMAPIUser session = new UMAPIUser();
			session.Workgroup = "WG";
			session.LoginEx3(user, password, true, "CS", "Tests");
			return session;
		}

		static int Refused(Action login)
		{
			return (int)Assert.Throws<UMAPIException>(login).Data["ErrorMessageCode"];
		}

		// A role and a site with a user in both; the role grants one function.
		static BLEItemUMAPIUser AddUser(string code, string password, string twoFactorAuth)
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			BLEItemUMAPIProfile role = ble.Profiles.AddProfile(code + "_ROLE", "role", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
			BLEItemUMAPIProfile site = ble.Sites.AddProfile(code + "_SITE", "site", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "", UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED);
			Users(role.Permissions).Grant();
			BLEItemUMAPIUser user = ble.Users.AddUser(code, DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.eUSER, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD,
				false, password, false, "", "", "09", false, twoFactorAuth);
			role.AddUser(user);
			site.AddUser(user);
			return user;
		}

		// The "Users" node of the function tree.
		static BLEItemUMAPIPermission Users(BLEItemUMAPIPermissions permissions)
		{
			return permissions.GetBLEItemUMAPIPermission(10000).Cast<BLEItemUMAPIPermission>().Single(p => p.FunctionCode == 10017);
		}

		[Fact]
		public void UsersProfilesAndPermissions()
		{
			BLEItemUMAPIUser user = AddUser("ALICE", "Secret1", "0");
			BLEItemUMAPIProfile role = (BLEItemUMAPIProfile)BLEUMAPI.GetInstance().Profiles[BLEItemUMAPIProfile.GetKey("ALICE_ROLE", UmapiEnums.UmapiProfileKindEnum.upkRole)];

			Assert.Contains(user, role.Users.Cast<IBLEItem>());
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_OBJECT_EXISTS, Refused(() => BLEUMAPI.GetInstance().Users.AddUser("ALICE", DateTime.MinValue,
				UmapiEnums.UmapiSecurityLevelEnum.eUSER, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD, false, "Other1", false, "", "", "09", false, "0")));
			Assert.True(user.Profiles.Contains(role.Key));
			Assert.Equal(1, user.Sites.Count);
			Assert.Equal(UmapiEnums.UmapiUserProfileLinkStatusEnum.Attached, user.GetProfileLinkStatus("ALICE_ROLE", UmapiEnums.UmapiProfileKindEnum.upkRole));
			Assert.Equal((int)UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow, Users(role.Permissions).State);
			Assert.Equal((int)UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow, Users(user.Permissions).State);

			// Leaving the role takes its rights away; removing the user deletes it.
			role.RemoveUser(user);
			Assert.False(user.Profiles.Contains(role.Key));
			Assert.False(Login("ALICE", "Secret1").IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)10017));
			user.Remove();
			Assert.Null(new UMAPIUsers()["ALICE"]);
		}

		[Fact]
		public void LoginAndPasswordChange()
		{
			AddUser("BOB", "Secret1", "0");

			UMAPIUser bob = Login("BOB", "Secret1");
			Assert.True(bob.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)10017));
			Assert.True(bob.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)10018)); // under the granted node
			Assert.False(bob.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)10007));
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword, Refused(() => Login("BOB", "Wrong1")));
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword, Refused(() => Login("NOBODY", "Secret1")));

			BLEUMAPI.GetInstance().SetLoggedInUser(bob, UmapiEnums.UmapiSecurityLevelEnum.Admin1);
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.PASSWORD_MISMATCH, Refused(() => BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Wrong1", "Secret2")));
			BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret1", "Secret2");
			Assert.Equal("Secret2", bob.Password);
			Login("BOB", "Secret2");
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword, Refused(() => Login("BOB", "Secret1")));
			PasswordPolicy.AccountsCheckPasswordsHistoryLength = 2;
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_POLICY, Refused(() => BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret2", "Secret1")));
			PasswordPolicy.AccountsCheckPasswordsHistoryLength = 0;

			// An expired password and a locked account are refused with their own codes.
			PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.Zero;
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_EXPIRED, Refused(() => Login("BOB", "Secret2")));
			PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.MinValue;
			PasswordPolicy.AccountsLockoutAfterAttemtsCount = 2;
			PasswordPolicy.AccountsLockoutPeriod = TimeSpan.FromHours(1);
			Refused(() => Login("BOB", "Wrong1"));
			Refused(() => Login("BOB", "Wrong1"));
			PasswordPolicy.AccountsLockoutAfterAttemtsCount = 0;
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_ACCOUNT_LOCKED, Refused(() => Login("BOB", "Secret2")));
		}

		[Fact]
		public void TwoFactorEnrolment()
		{
			AddUser("CAROL", "Secret1", "1");
			UMAPIUser carol = Login("CAROL", "Secret1");
			Assert.Equal("1", carol.m_TwoFactorAuth);

			string secret = null, qr = null, valid = null;
			new UMAPIUser().TFCGenSecretCode("CAROL", carol.m_WebSession, ref secret, ref qr, "NO");
			Assert.StartsWith("data:image/png;base64,", qr);
			string code = new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp();
			string other = ((int.Parse(code) + 500000) % 1000000).ToString("D6");

			new UMAPIUser().TFCVerifyCode("CAROL", carol.m_WebSession, other, ref valid, "CS", "Tests");
			Assert.Equal("0", valid);
			new UMAPIUser().TFCVerifyCode("CAROL", carol.m_WebSession, code, ref valid, "CS", "Tests");
			Assert.Equal("1", valid);
			Assert.Equal("2", Login("CAROL", "Secret1").m_TwoFactorAuth);
		}

		[Fact]
		public void WebSessions()
		{
			AddUser("DAVE", "Secret1", "0");
			UMAPIUser web = new UMAPIUser();
			web.Workgroup = "WG";
			web.LoginWeb("DAVE", "Secret1", true, "CS", "FCS Web");

			new UMAPIUser().VerifyWebSessionConn("DAVE", "WG", web.m_WebSession, "CS", "FCS Web");
			Refused(() => new UMAPIUser().VerifyWebSessionConn("DAVE", "WG", Guid.NewGuid().ToString("N"), "CS", "FCS Web"));
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED,
				Refused(() => new UMAPIUser().VerifyWebSessionConn("DAVE", "OTHER", web.m_WebSession, "CS", "FCS Web")));
		}

		[Fact]
		public void AuditLinesAndErasure()
		{
			AddUser("ERIN", "Secret1", "0");
			UMAPIUser erin = Login("ERIN", "Secret1");
			BLEUMAPI.GetInstance().SetLoggedInUser(erin, UmapiEnums.UmapiSecurityLevelEnum.Admin1);
			BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret1", "Secret2");
			erin.SystemAudit.AddSystemInfoLog("ERIN changed the password");

			BLEItemUMAPIUsersAudit users = BLEItemUMAPIUsersAudit.GetInstance();
			BLEItemUMAPISystemAudit system = BLEItemUMAPISystemAudit.GetInstance();
			Assert.Contains(users.Events.Rows.Cast<System.Data.DataRow>(), r => r["DESCRIPTION"].ToString() == "Logon ERIN");
			Assert.Contains(system.Events.Rows.Cast<System.Data.DataRow>(), r => r["DESCRIPTION"].ToString() == "ERIN changed the password");

			DateTime later = DateTime.Now.AddMinutes(1);
			Assert.True(system.GetCountOlderThan(later) > 0);
			Assert.True(system.DeleteOlderThan(later) > 0);
			Assert.Equal(0, system.GetCountOlderThan(later));
			Assert.True(users.GetCountOlderThan(later) > 0);
		}
	}

	// The test workgroup "WG": its "CS" data link, the client's, leads to a fresh database made by the model
	// script; the data-link service keeps it in a store of its own. A small function tree is imported.
	static class UmapiDatabase
	{
		internal static void Create()
		{
			string script = File.ReadAllText(Path.Combine(Root, "013_MibeVioDatabase/dbms/SQLServer/newdatabase/Models/XRT_new_04_02_00_00_model.sql"));
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection("Provider=SQLOLEDB;Data Source=localhost;Integrated Security=SSPI;", "", false))
				connection.CreateCommand("DROP DATABASE IF EXISTS umapi_test; CREATE DATABASE umapi_test; USE umapi_test; " + script).ExecuteNonQuery();

			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", Path.Combine(Path.GetTempPath(), "xdlo-umapi-" + Guid.NewGuid().ToString("N") + ".xml"));
			CDComXDLOClass service = new CDComXDLOClass();
			IXDLOCOM xdlo = service.GetRemoteXDLO();
			IDataLinksGroup group = xdlo.GetDLGroups().AddNew("WG");
			string client = string.Compare(Environment.MachineName, Environment.UserDomainName, true) == 0 ? Environment.UserName : Environment.UserDomainName + "\\" + Environment.UserName;
			INTAccount account = group.GetNTAccounts().AddNew(client, true);
			group.GetDataLinks().AddNew("CS", "SQLOLEDB", "localhost", "umapi_test").GetDBAccounts().AddNew("users", "", "", enAuthorizationType.atSystem).AddNewRef(account);
			service.Update(xdlo);

			string functions = Path.GetTempFileName();
			File.WriteAllText(functions, "<functions product=\"CS\"><function code=\"10000\" description=\"Security\" order=\"1\" node=\"1\"/>"
				+ "<function code=\"10007\" parent=\"10000\" description=\"View\" order=\"1\"/><function code=\"10017\" parent=\"10000\" description=\"Users\" order=\"2\" node=\"1\"/>"
				+ "<function code=\"10018\" parent=\"10017\" description=\"Add\" order=\"1\"/></functions>");
			new UMAPIFunctions().Import(functions);
		}

		static string Root
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "fenvatec.sln"))) dir = Path.GetDirectoryName(dir);
				return dir;
			}
		}
	}
}
