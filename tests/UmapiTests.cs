/*
 * Drives user management end to end against the WG workgroup that UmapiDatabase sets up: users,
 * roles and sites, password and lockout policy, two-factor codes, web sessions, certificate login
 * and the audit trail. Each test makes its own user through AddUser, signs in through Login and
 * reads refusals as message codes through Refused. PasswordPolicy settings are static, so a test
 * that changes one sets it back. MachineSettings, the collection fixture, restores the registry
 * values that UmapiDatabase.Create overwrites once the collection is done.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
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
	// The data-link store setting is the machine's: tests that set it share one collection and run in turn.
	[Collection("XDLO store")]
	public class UmapiTests
	{
		/// <summary>
		/// Runs once before the first test here, so all of them share one database, store and
		/// function tree.
		/// </summary>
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
			// Fails unless the action throws UMAPIException, and returns the code kept in its
			// Data, so callers compare codes rather than message text.
			return (int)Assert.Throws<UMAPIException>(login).Data["ErrorMessageCode"];
		}

		// A role and a site with a user in both; the role grants one function.
		static BLEItemUMAPIUser AddUser(string code, string password, string twoFactorAuth)
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			BLEItemUMAPIProfile role = ble.Profiles.AddProfile(code + "_ROLE", "role", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
			BLEItemUMAPIProfile site = ble.Sites.AddProfile(code + "_SITE", "site", UmapiEnums.UmapiUserProfileTypeEnum.uptUser, "", UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED);
			// Granted on the role before the user joins; the user's own permissions then show it
			// as Allow.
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
			// Picks code 10017 among the children of 10000 in the imported tree; Single throws if
			// it is absent or repeated.
			return permissions.GetBLEItemUMAPIPermission(10000).Cast<BLEItemUMAPIPermission>().Single(p => p.FunctionCode == 10017);
		}

		[Fact]
		public void UsersProfilesAndPermissions()
		{
			BLEItemUMAPIUser user = AddUser("ALICE", "Secret1", "0");
			BLEItemUMAPIProfile role = (BLEItemUMAPIProfile)BLEUMAPI.GetInstance().Profiles[BLEItemUMAPIProfile.GetKey("ALICE_ROLE", UmapiEnums.UmapiProfileKindEnum.upkRole)];

			Assert.Contains(user, role.Users.Cast<IBLEItem>());
			// A second user with the same code is refused with OBJECT_EXISTS, whatever its
			// password.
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
			// A new login after leaving the role no longer has function 10017.
			Assert.False(Login("ALICE", "Secret1").IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)10017));
			BLEItemUMAPIProfile site = (BLEItemUMAPIProfile)BLEUMAPI.GetInstance().Sites[BLEItemUMAPIProfile.GetKey("ALICE_SITE", UmapiEnums.UmapiProfileKindEnum.upkSite)];
			// Removing the site also drops it from the user's sites, so the count goes from 1 to
			// 0.
			site.Remove();
			Assert.Equal(0, user.Sites.Count);
			Assert.DoesNotContain(site, BLEUMAPI.GetInstance().Sites.Cast<IBLEItem>());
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
			Assert.Equal("The user name or the password is not valid.", Assert.Throws<UMAPIException>(() => Login("BOB", "Wrong1")).Message);
			// An unknown user gets the same code as a wrong password.
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword, Refused(() => Login("NOBODY", "Secret1")));
			UMAPIUser elsewhere = new UMAPIUser();
			elsewhere.Workgroup = "OTHER";
			// Valid credentials under another workgroup are refused with WORGROUP_NOT_ALLOWED.
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED, Refused(() => elsewhere.LoginEx3("BOB", "Secret1", true, "CS", "Tests")));

			// Makes bob the account the password changes below apply to, as bob.Password then
			// shows.
			BLEUMAPI.GetInstance().SetLoggedInUser(bob, UmapiEnums.UmapiSecurityLevelEnum.Admin1);
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.PASSWORD_MISMATCH, Refused(() => BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Wrong1", "Secret2")));
			BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret1", "Secret2");
			Assert.Equal("Secret2", bob.Password);
			Login("BOB", "Secret2");
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.InvalidPassword, Refused(() => Login("BOB", "Secret1")));
			// With two passwords remembered, returning from Secret2 to Secret1 breaks the policy;
			// the length goes back to 0 for the later steps.
			PasswordPolicy.AccountsCheckPasswordsHistoryLength = 2;
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_POLICY, Refused(() => BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret2", "Secret1")));
			PasswordPolicy.AccountsCheckPasswordsHistoryLength = 0;

			// An expired password and a locked account are refused with their own codes.
			PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.Zero;
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_EXPIRED, Refused(() => Login("BOB", "Secret2")));
			// Set back before the lockout steps, so the final login is refused for the lock and
			// not for expiry.
			PasswordPolicy.AccountsPasswordValidityPeriod = TimeSpan.MinValue;
			PasswordPolicy.AccountsLockoutAfterAttemtsCount = 2;
			PasswordPolicy.AccountsLockoutPeriod = TimeSpan.FromHours(1);
			Refused(() => Login("BOB", "Wrong1"));
			Refused(() => Login("BOB", "Wrong1"));
			PasswordPolicy.AccountsLockoutAfterAttemtsCount = 0;
			// The lock outlasts resetting the threshold: the right password still gets
			// ACCOUNT_LOCKED within the one-hour period.
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_ACCOUNT_LOCKED, Refused(() => Login("BOB", "Secret2")));
		}

		[Fact]
		public void TwoFactorEnrolment()
		{
			AddUser("CAROL", "Secret1", "1");
			UMAPIUser carol = Login("CAROL", "Secret1");
			// Created with "1", the user reports 1 before enrolment and 2 on a login after a
			// verified code.
			Assert.Equal("1", carol.m_TwoFactorAuth);

			string secret = null, qr = null, valid = null;
			// Returns the secret and a QR image through the ref arguments, tied to the web session
			// of carol's login.
			new UMAPIUser().TFCGenSecretCode("CAROL", carol.m_WebSession, ref secret, ref qr, "NO");
			Assert.StartsWith("data:image/png;base64,", qr);
			// Decodes the Base32 secret and computes the current time-based code.
			string code = new Totp(Base32Encoding.ToBytes(secret)).ComputeTotp();
			// Shifts the code by half the range modulo a million, keeping six digits: 123456 gives
			// 623456 and 700000 gives 200000, so it never equals the real code.
			string other = ((int.Parse(code) + 500000) % 1000000).ToString("D6");

			// Verification reports through valid rather than by throwing: 0 for the shifted code,
			// 1 for the real one.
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

			// Passes with the issued session; a random id is refused, and the real id under OTHER
			// gets WORGROUP_NOT_ALLOWED.
			new UMAPIUser().VerifyWebSessionConn("DAVE", "WG", web.m_WebSession, "CS", "FCS Web");
			Refused(() => new UMAPIUser().VerifyWebSessionConn("DAVE", "WG", Guid.NewGuid().ToString("N"), "CS", "FCS Web"));
			Assert.Equal((int)UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED,
				Refused(() => new UMAPIUser().VerifyWebSessionConn("DAVE", "OTHER", web.m_WebSession, "CS", "FCS Web")));
		}

		// A self-signed certificate of "FRANK" with its key (openssl, RSA 1024, 100 years).
		const string FrankPfx = "MIIF+QIBAzCCBb8GCSqGSIb3DQEHAaCCBbAEggWsMIIFqDCCAqcGCSqGSIb3DQEHBqCCApgwggKUAgEAMIICjQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMw"
			+ "DgQIVTXZzioZRRMCAggAgIICYAcR5RLMxE0c8mDmHOc2EU/ONiKIee6f3aCt05qaXx/iurHfZhKAShGIWkeZWtAs2JRpkAhh4SeTgLgYy6P7cHmH0FUrplJN"
			+ "MgZuAxM253VHZv+3jeGQDUqHqM7xQpjsBFv5pLwhvDKqXOvVFeRZv0fe0k191Uyi9WejXUuNOZeul9juaimgPMpSO+mScSSdNQhGKkp8ChWHUOyNgtRwF518"
			+ "+NWj+aE+yESQMZVd0zXx79g6K5R0JkXD0qL0Pq7M/t3Au5hbz0CRrDR+sOvG8Za1zlGv+C9bwlaeVgBXpD0go2zb5bCjN/ikWOZxLGI4Kzdw0c6/Q6+5KqYN"
			+ "qmLOtmwRXYOSlqxbsQ56xx3+tN6ebzWsT2rGzCjn4DJMwYTnIHs9EFKFpyr4u42IqW39tHMkcNj36XtFzxAXkgDflpI0OW/tBkpLH3g3Xxtd30P+PPqhi6st"
			+ "rS/yYmAqdx2NWMElu8JtRk5ygkZFXRtWqdF9tduWHuP7iBIpDozNh7oBv1ZEdecq8BaPWHsNOWrIhhfUKZmU3zfDYIj7Va0EeCHW96SRMtJxAYunTPoCaujD"
			+ "kM5vegVX0trAKE81Uh7WU0jtkXAbX7NMT9yl6LNQPmL/yTq0b9Gd13o9t+VV4yiSRBn0wg1vJYi3/IjYQ1dPeZlTQTkHd2/1eszYmbph1MB0ib1s0N2hmxiV"
			+ "JGZArpbQ6WAP2Qcpnm+Y0Zo+mhksctZ9G2O3BVqAiJVGJ7J/NH5iAgplpkztP7vLSKJOCZdb2QDkVKqNWN4HAedpKF4/M6aMSWShLz8Sbr6vb0Zj91o7MIIC"
			+ "+QYJKoZIhvcNAQcBoIIC6gSCAuYwggLiMIIC3gYLKoZIhvcNAQwKAQKgggKmMIICojAcBgoqhkiG9w0BDAEDMA4ECKxHyp7qTpGgAgIIAASCAoDs3b+2qXC8"
			+ "9rmncijI4cGm3VsXKPMXqkydPicUa/5CyqiFhuzIBjvLo5pfpHdkGLn9PQWteC0V823CUwwh/Dr77adrdU948VhJsek0gZFcgTVQR5P26kQoQnS204i5zebg"
			+ "7P/x7E4Pkf2/JA7AvKGPYKw/y9QQiquEry12oh8g7tXTyq3RgQcbLkBo6ogQj87e+eMGswVwCD59NzrVLAynE/vKwyvKgp+otST9Bfwxu6Zg5IhCZGlHkggI"
			+ "yQLOL6ptbUoLbPcCBEybGWIeLJFybxX9GQ+2wljG91DoyE3U/1A1QQkCW+Jx2cgKLIzckwjr9Z7qA9bhhFxvZXftolL4wZN7Ov19SVPuNg85iNkbvWy1gfs6"
			+ "lpCn5Bzrz4+szjUrwptEKHG+dTPH9gVPNt6i/Y21MA8a18ddVV7Yr5PWRQESiamMJxnsDxHPDnFtRvBDKs20AL5sITOnze9dRQcH/HK7/EBY484AbgJd2Dbp"
			+ "9HroPH/j1EXwiLIXswxsN3iztWfJEqYEdD6sFS4oKOnpD/64kmrvE1xHp8aijbGygbeG89zo4/TJiIzVmOgEyAgDaNH42scd2woLimOb102/V51pY3ozsSz6"
			+ "vcM4U6b/0bP2JpBxAdlOO/Nol+r91eyy98HkAOgQLPdtwAg2yk7jL26wfcmid6vOxrcEwspfj/IpOTppOxfX/K0uwxfDKuEC/GHKOiscg+ko444AObdkqwlw"
			+ "dGggtYRerUde/eH4fcuzEd9MwQu+gn7WBzmBSWj6ToyZASCXlWSnc5y6KRlh7yr4V1riT0DqxsqjIsiGuQzZpLA+zCqsVuHV8V6Zz/lh/2euM+9TeytBRr2y"
			+ "yTs/MSUwIwYJKoZIhvcNAQkVMRYEFHPJ7Wjnse2d266d0OYilvCr1T5EMDEwITAJBgUrDgMCGgUABBRE5xAvddpHbPlJIjYaVSsOpH1D4wQIQV0jQXWh4RgC"
			+ "AggA";

		[Fact]
		public void CertificateLogin()
		{
			BLEUMAPI.GetInstance().Users.AddUser("FRANK", DateTime.MinValue, UmapiEnums.UmapiSecurityLevelEnum.eUSER,
				UmapiEnums.UmapiUserAuthenticationType.eSTANDARD, true, "Secret1", false, "", "", "09", false, "0");
			X509Certificate2 pfx = new X509Certificate2(Convert.FromBase64String(FrankPfx), "", X509KeyStorageFlags.Exportable);
			// Only the public DER encoding is sent; each PreLoginX509 fills challenge.
			string certificate = Convert.ToBase64String(pfx.RawData), challenge = null;
			UMAPIUser session = new UMAPIUser();
			// Reads challenge when called, not when built, so it always signs the latest one:
			// SHA-256 with PKCS#1 v1.5 padding over its decoded bytes.
			Func<string> sign = () => Convert.ToBase64String(pfx.GetRSAPrivateKey().SignData(Convert.FromBase64String(challenge), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));

			// Without a trusted chain it is refused while signatures are checked; a challenge signs once.
			session.PreLoginX509("FRANK", certificate, out challenge);
			PasswordPolicy.SecureAuthenticationCheckCertificateSignature = true;
			Refused(() => session.LoginX509("FRANK", certificate, challenge, sign(), "CS", "FCS Web"));
			PasswordPolicy.SecureAuthenticationCheckCertificateSignature = false;
			// The first challenge was spent by the refused attempt, so even with checking off it
			// is refused.
			Refused(() => session.LoginX509("FRANK", certificate, challenge, sign(), "CS", "FCS Web"));
			session.PreLoginX509("FRANK", certificate, out challenge);
			// A fresh challenge with 128 zero bytes, an RSA 1024 signature's length, in place of a
			// signature is refused.
			Refused(() => session.LoginX509("FRANK", certificate, challenge, Convert.ToBase64String(new byte[128]), "CS", "FCS Web"));
			session.PreLoginX509("FRANK", certificate, out challenge);
			session.LoginX509("FRANK", certificate, challenge, sign(), "CS", "FCS Web");
			Assert.NotEmpty(session.m_WebSession);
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
			// The login writes a Logon ERIN row to the users audit; the system audit holds the
			// line added by hand.
			Assert.Contains(users.Events.Rows.Cast<System.Data.DataRow>(), r => r["DESCRIPTION"].ToString() == "Logon ERIN");
			Assert.Contains(system.Events.Rows.Cast<System.Data.DataRow>(), r => r["DESCRIPTION"].ToString() == "ERIN changed the password");

			// A minute ahead, so every event written above counts as older.
			DateTime later = DateTime.Now.AddMinutes(1);
			Assert.True(system.GetCountOlderThan(later) > 0);
			string backup = Path.GetTempFileName();
			// The export runs before the delete and must contain the added line.
			Assert.True(system.ExportOlderThan(backup, later));
			Assert.Contains("ERIN changed the password", File.ReadAllText(backup));
			Assert.True(system.DeleteOlderThan(later) > 0);
			Assert.Equal(0, system.GetCountOlderThan(later));
			// Deleting system events leaves the users audit's rows in place.
			Assert.True(users.GetCountOlderThan(later) > 0);
		}
	}

	// The tests that set the machine's data-link store share it in turn; the machine's settings that they point at
	// stores of their own (the data-link store, the format run-time's store, the Clint script folders) are put back
	// when the last of them is done, so that the programs started afterwards find the machine's workgroups again.
	[CollectionDefinition("XDLO store")]
	public class XdloStoreCollection : ICollectionFixture<MachineSettings>
	{
	}

	// Machine settings, each a key and a value name, read now and put back (or deleted, where unset) when disposed.
	public class MachineSettings : IDisposable
	{
		/// <summary>
		/// Each entry pairs a key path under LocalMachine with a value name; saved holds their
		/// values by position.
		/// </summary>
		readonly string[][] settings;
		readonly object[] saved;

		public MachineSettings() : this(new[] { @"SOFTWARE\RALDEVIO\XDLO", "Store" }, new[] { @"Software\RALDEVIO\Common\apifmt", "Store" },
			new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PRODUCT" }, new[] { @"Software\RALDEVIO\Clint\setting", "SCRIPT_PATH" })
		{
		}

		internal MachineSettings(params string[][] settings)
		{
			this.settings = settings;
			// CreateSubKey opens each key, creating it if missing, so an absent key or value reads
			// as null.
			saved = settings.Select(s => Registry.LocalMachine.CreateSubKey(s[0]).GetValue(s[1])).ToArray();
		}

		public void Dispose()
		{
			// A null saved value is deleted, with false making an already missing value no error;
			// any other is written back.
			for (int i = 0; i < settings.Length; i++)
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(settings[i][0]))
					if (saved[i] == null) key.DeleteValue(settings[i][1], false); else key.SetValue(settings[i][1], saved[i]);
		}
	}

	// The test workgroup "WG": its "CS" data link, the client's, leads to a fresh database made by the model
	// script; the data-link service keeps it in a store of its own. A small function tree is imported.
	static class UmapiDatabase
	{
		internal static void Create()
		{
			// Points the data-link store at a new temporary file named with a fresh GUID, so each
			// call starts a store of its own.
			Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RALDEVIO\XDLO").SetValue("Store", Path.Combine(Path.GetTempPath(), "xdlo-umapi-" + Guid.NewGuid().ToString("N") + ".xml"));
			Workgroup("umapi_test", "WG", Client);

			string functions = Path.GetTempFileName();
			// Four CS functions: 10000 Security holding 10007 View and 10017 Users, with 10018 Add
			// under Users; the tests grant and check these codes.
			File.WriteAllText(functions, "<functions product=\"CS\"><function code=\"10000\" description=\"Security\" order=\"1\" node=\"1\"/>"
				+ "<function code=\"10007\" parent=\"10000\" description=\"View\" order=\"1\"/><function code=\"10017\" parent=\"10000\" description=\"Users\" order=\"2\" node=\"1\"/>"
				+ "<function code=\"10018\" parent=\"10017\" description=\"Add\" order=\"1\"/></functions>");
			new UMAPIFunctions().Import(functions);
		}

		// This process's account as the data-link service names it.
		internal static string Client
		{
			// When the domain name equals the machine name, ignoring case, the bare user name,
			// otherwise domain and user joined by a backslash: user tester in domain CORP on
			// machine PC01 gives CORP\tester.
			get { return string.Compare(Environment.MachineName, Environment.UserDomainName, true) == 0 ? Environment.UserName : Environment.UserDomainName + "\\" + Environment.UserName; }
		}

		// A fresh database made by the model script and, in the data-link store set now, the workgroup holding the
		// NT account, with its "CS" data link to that database whose DB account "users" refers to the account.
		internal static void Workgroup(string database, string workgroup, string ntAccount)
		{
			// Reads the model script from the source tree found through Root.
			string script = File.ReadAllText(Path.Combine(Root, "013_MibeVioDatabase/dbms/SQLServer/newdatabase/Models/XRT_new_04_02_00_00_model.sql"));
			// Drops and re-creates the database on the local SQL Server and runs the whole model
			// script in the same command, so every call starts from an empty model.
			using (DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection("Provider=SQLOLEDB;Data Source=localhost;Integrated Security=SSPI;", "", false))
				connection.CreateCommand("DROP DATABASE IF EXISTS " + database + "; CREATE DATABASE " + database + "; USE " + database + "; " + script).ExecuteNonQuery();

			CDComXDLOClass service = new CDComXDLOClass();
			IXDLOCOM xdlo = service.GetRemoteXDLO();
			// Builds the group, its NT account, the CS link to the new database and a DB account
			// users that refers to that NT account, then Update hands it back to the service.
			IDataLinksGroup group = xdlo.GetDLGroups().AddNew(workgroup);
			INTAccount account = group.GetNTAccounts().AddNew(ntAccount, true);
			group.GetDataLinks().AddNew("CS", "SQLOLEDB", "localhost", database).GetDBAccounts().AddNew("users", "", "", enAuthorizationType.atSystem).AddNewRef(account);
			service.Update(xdlo);
		}

		static string Root
		{
			get
			{
				// Climbs from the test binary's folder until one holds fenvatec.sln; if none does,
				// GetDirectoryName returns null at the root and Path.Combine throws.
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "fenvatec.sln"))) dir = Path.GetDirectoryName(dir);
				return dir;
			}
		}
	}
}
