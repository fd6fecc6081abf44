/*
 * Drives the UMAPI action windows through helpers shared with the wizard tests. Ok runs the window
 * named by a key on a business object, with a lambda that fills its controls. The test then checks
 * the effect through the object model, a lookup by code or a direct SQL query. Refusals are
 * checked by first running the same window with one required input left out and asserting that
 * nothing changed. The tests share the database and singleton instances, so they work on objects
 * under their own codes, remove them afterwards, and restore changed settings, several inside
 * finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fenvatec.ActionWindow;
using MibeVio.Types;
using MibeVio.UMAPI;
using UMAPILib;
using Xunit;
using static Tests.WizardsTests;

namespace Tests
{
	// The UMAPI windows beyond adding and deleting profiles and users, each met once with a mistake it refuses.
	public partial class ActionsTests
	{
		/// <summary>
		/// Returns the profile with this code if the collection already holds one, otherwise adds
		/// it with an empty description, the given type and fixed remaining arguments. A rerun
		/// after a failed test therefore reuses the leftover instead of failing on a duplicate.
		/// </summary>
		static BLEItemUMAPIProfile Profile(BLEItemUMAPIProfiles profiles, string code, UmapiEnums.UmapiUserProfileTypeEnum type)
		{
			BLEItemUMAPIProfile profile = Named<BLEItemUMAPIProfile>(profiles, code);
			return profile ?? profiles.AddProfile(code, "", type, "09", UmapiEnums.UmapiSecurityLevelEnum.eUSER);
		}

		// Profiles: description updated; permissions granted on a product and revoked; copied to another role
		// (refused with no target chosen), then both roles deleted; a site added (refused without a code) and deleted.
		[Fact]
		public void UmapiProfilePermissionsAndSites()
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			string tree = Path.GetTempFileName();
			// Writes a function tree for product ACTP: node 9000 as the root with three children.
			// Importing it gives every profile a permission entry for function 9000, which the
			// permission and copy steps below look up.
			File.WriteAllText(tree, "<functions product='ACTP'><function code='9000' parent='0' description='act' order='9' node='1'/>"
				+ "<function code='10013' parent='9000'/><function code='10014' parent='9000'/><function code='10015' parent='9000'/></functions>");
			new UMAPIFunctions().Import(tree);
			// The admin role gets function 9000 and the signed-in user's permissions are reloaded,
			// so the session reads the grant before any window opens.
			BLEItemUMAPIProfile admin = Named<BLEItemUMAPIProfile>(ble.Profiles, "ACTADMIN_ROLE");
			admin.Permissions.Cast<BLEItemUMAPIPermission>().Single(p => p.FunctionCode == 9000).Grant();
			GarteRia.LoggedUser.GetInstance().ReloadPermissions();
			BLEItemUMAPIProfile source = Profile(ble.Profiles, "ACTSRC", UmapiEnums.UmapiUserProfileTypeEnum.uptUser);
			BLEItemUMAPIProfile target = Profile(ble.Profiles, "ACTDST", UmapiEnums.UmapiUserProfileTypeEnum.uptUser);
			Ok("UMAPIUpdateProfile", source, f => Set(f, "textBoxDescription", "sources"));
			// Looks the profile up again by code instead of trusting the object the window edited.
			Assert.Equal("sources", Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Profiles, "ACTSRC").Description.ToString());

			int index = source.Permissions.Cast<BLEItemUMAPIPermission>().ToList().FindIndex(p => p.FunctionCode == 9000);
			BLEItemUMAPIPermission product = (BLEItemUMAPIPermission)source.Permissions[index];
			// Builds a window action that finds the link named "product." plus the action key on
			// the chosen tab. It calls the window's LinkClicked handler through reflection, with
			// that link as sender and no event arguments, as a user click would.
			Func<string, Action<frmActionWindow>> click = key => f =>
			{
				Control tab = ((Array)Field(f, "tabPages")).Cast<Control>().ElementAt(index);
				LinkLabel link = tab.Controls.OfType<LinkLabel>().Single(l => l.Name == "product." + key);
				typeof(frmActionWindowUMAPIUpdatePermissions).GetMethod("LinkClicked", Any).Invoke(f, new object[] { link, null });
			};
			Ok("UMAPIUpdatePermissions", source, click(BLEItemUMAPIPermission.ActionUMAPIGrantPermission));
			// The state after a grant is the reference: a revoke must change it and a second grant
			// must bring back the same value, whatever numbers the states use.
			int granted = product.State;
			Ok("UMAPIUpdatePermissions", source, click(BLEItemUMAPIPermission.ActionUMAPIRevokePermission));
			Assert.NotEqual(granted, product.State);
			Ok("UMAPIUpdatePermissions", source, click(BLEItemUMAPIPermission.ActionUMAPIGrantPermission));
			Assert.Equal(granted, product.State);

			BLEItemUMAPIPermission copied = (BLEItemUMAPIPermission)target.Permissions[index];
			int before = copied.State;
			// With no target profile selected, the copy window leaves the target's state as it
			// was.
			Ok("UMAPICopyProfilePermissions", source, f => { });
			Assert.Equal(before, copied.State);
			Ok("UMAPICopyProfilePermissions", source, f =>
				((ListView)Field(f, "listViewProfiles")).Items.Cast<ListViewItem>().Single(i => i.Text == "ACTDST").Selected = true);
			copied.Refresh();
			Assert.Equal(granted, copied.State);

			// Only a description is given, so no site is added, and here the test expects Ok to
			// return nothing.
			Assert.Empty(Ok("UMAPIAddSite", ble.Sites, f => Set(f, "textBoxDescription", "north")));
			Ok("UMAPIAddSite", ble.Sites, f => { Set(f, "textBoxDescription", "north"); Set(f, "textBoxCode", "actsite"); });
			BLEItemUMAPIProfile site = Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Sites, "ACTSITE");
			Assert.Equal("north", site.Description.ToString());
			// The deletion is checked both in the UM_PROFILES table and in the site collection.
			Ok("UMAPIDeleteSite", site, f => { });
			Assert.Null(Scalar("SELECT PROFILE_CODE FROM UM_PROFILES WHERE PROFILE_CODE = ?", "ACTSITE"));
			Assert.Null(Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Sites, "ACTSITE"));
			foreach (BLEItemUMAPIProfile profile in new[] { source, target })
				Ok("UMAPIDeleteProfile", profile, f => { });
			// A null result means no row matched either code, so both profiles are gone from the
			// table.
			Assert.Null(Scalar("SELECT PROFILE_CODE FROM UM_PROFILES WHERE PROFILE_CODE IN (?, ?)", "ACTSRC", "ACTDST"));
			Assert.Null(Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Profiles, "ACTSRC") ?? Named<BLEItemUMAPIProfile>(BLEUMAPI.GetInstance().Profiles, "ACTDST"));
			File.Delete(tree);
		}

		// Users: updated (refused while the password's confirmation differs), two-factor enrolment reset, and the
		// signed-in administrator's own password changed (refused with a wrong old password) and put back.
		[Fact]
		public void UmapiUserUpdateTwoFactorAndPassword()
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			BLEItemUMAPIUser user = Named<BLEItemUMAPIUser>(ble.Users, "ACTUSER2") ?? ble.Users.AddUser("ACTUSER2", DateTime.MinValue,
				UmapiEnums.UmapiSecurityLevelEnum.eUSER, UmapiEnums.UmapiUserAuthenticationType.eSTANDARD, false, "Secret1", false, "", "", "09", false, "1");
			Action<frmActionWindow> update = f => { Set(f, "textBoxEmail", "act@example.org"); Set(f, "textBoxPassword", "Secret22"); };
			// The new password has no matching confirmation, so the update is refused with one
			// entry from Ok and the email stays as before.
			Assert.Single(Ok("UMAPIUpdateUser", user, update));
			Assert.NotEqual("act@example.org", Named<BLEItemUMAPIUser>(BLEUMAPI.GetInstance().Users, "ACTUSER2").Email);
			Ok("UMAPIUpdateUser", user, f => { update(f); Set(f, "textBoxPasswordConfirmation", "Secret22"); });
			// Fetched again so the assertions read the stored user rather than the object handed
			// to the window.
			user = Named<BLEItemUMAPIUser>(BLEUMAPI.GetInstance().Users, "ACTUSER2");
			Assert.Equal("act@example.org", user.Email);

			Assert.Equal("1", user.TwoFactorAuth);
			Ok("UMAPIReinitTwofactorauthUser", user, f => { });
			Assert.Equal("0", Named<BLEItemUMAPIUser>(BLEUMAPI.GetInstance().Users, "ACTUSER2").TFASecretCodeValid);
			// The user is removed before the password part, which works on the signed-in
			// administrator instead.
			user.Remove();

			BLEItemUMAPIYourAccount account = BLEItemUMAPIYourAccount.GetInstance();
			Action<frmActionWindow> password = f => { Set(f, "textBoxMandatoryNewPassword", "Secret9"); Set(f, "textBoxMandatoryNewPasswordConfirmed", "Secret9"); };
			// A wrong old password is refused with one entry from Ok.
			Assert.Single(Ok("UMAPIChangePassword", account, f => { password(f); Set(f, "textBoxMandatoryOldPassword", "Wrong1"); }));
			Ok("UMAPIChangePassword", account, f => { password(f); Set(f, "textBoxMandatoryOldPassword", "Secret1"); });
			// Logging off and signing in with the new password shows that the change took effect.
			// The password is then put back, so later tests can still sign in with the old one.
			GarteRia.LoggedUser.GetInstance().Logoff();
			GarteRia.LoggedUser.GetInstance().Login("ACTADMIN", "Secret9");
			BLEItemUMAPIYourAccount.GetInstance().ChangePassword("Secret9", "Secret1");
		}

		// Group sync: an NT profile named after a local group with a member gets that member, once a profile is chosen.
		[Fact]
		public void UmapiSyncProfilesAndSitesWithGroups()
		{
			// Takes the first line of /etc/group whose fourth, colon-separated field (the member
			// list) is not empty. The member is the first comma-separated name, upper-cased. First
			// throws if no group has members.
			string[] entry = System.IO.File.ReadAllLines("/etc/group").Select(l => l.Split(':')).First(g => g[3] != "");
			string group = entry[0], me = entry[3].Split(',')[0].ToUpper();
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			// The same steps run for profiles and for sites; only the window key differs.
			foreach (BLEItemUMAPIProfiles profiles in new[] { ble.Profiles, ble.Sites })
			{
				string key = profiles == ble.Profiles ? "UMAPISyncProfilesNTGroups" : "UMAPISyncSitesNTGroups";
				BLEItemUMAPIProfile profile = Profile(profiles, group.ToUpper(), UmapiEnums.UmapiUserProfileTypeEnum.UmapiUserProfileTypeNT);
				// With no profile selected in the list, the sync adds nobody.
				Ok(key, profiles, f => { });
				Assert.Null(Named<BLEItemUMAPIUser>(profile, me));
				// Selects the first list item, so the test relies on the group's profile being
				// listed first.
				Ok(key, profiles, f => ((ListView)Field(f, "listViewProfiles")).Items[0].Selected = true);
				Assert.NotNull(Named<BLEItemUMAPIUser>(profile, me));
				profile.Remove();
			}
			// The sync may have created a user for the group member; that user is removed if
			// present.
			BLEItemUMAPIUser user = Named<BLEItemUMAPIUser>(BLEUMAPI.GetInstance().Users, me);
			if (user != null)
				user.Remove();
		}

		// Settings: general (refused while the default password's confirmation differs), LDAP (refused without a
		// host) and secure authentication, each put back after.
		[Fact]
		public void UmapiSettingsGeneralLdapSa()
		{
			// Current values are kept so the finally block can restore them.
			int digits = PasswordPolicy.AccountsMinDigitsInPassword;
			string password = PasswordPolicy.AccountsDefaultPassword;
			Action<frmActionWindow> general = f =>
			{
				((CheckBox)Field(f, "checkBoxPassMinDigitsCount")).Checked = true;
				((NumericUpDown)Field(f, "numericUpDownPassMinDigitsCount")).Value = 3;
				((CheckBox)Field(f, "checkBoxDefaultPassword")).Checked = true;
				Set(f, "textBoxDefaultPassword", "Default1");
			};
			try
			{
				// The default password has no confirmation, so the settings window refuses with
				// one entry from Ok and the digit count stays unchanged.
				Assert.Single(Ok("UMAPIUpdateSetting", BLEUMAPISetting.GetInstance(), general));
				Assert.Equal(digits, PasswordPolicy.AccountsMinDigitsInPassword);
				Ok("UMAPIUpdateSetting", BLEUMAPISetting.GetInstance(), f => { general(f); Set(f, "textBoxDefaultPasswordConfirmation", "Default1"); });
				Assert.Equal(3, PasswordPolicy.AccountsMinDigitsInPassword);

				// A base DN without a host is refused, so the custom LDAP server stays off.
				Action<frmActionWindow> ldap = f => { ((RadioButton)Field(f, "radioButtonUseLDAP")).Checked = true; Set(f, "textBoxBaseDN", "dc=act"); };
				Ok("UMAPIUpdateSettingLDAP", BLEUMAPISettingLDAP.GetInstance(), ldap);
				Assert.False(CNTSecurity.UseCustomLDAPServer);
				Ok("UMAPIUpdateSettingLDAP", BLEUMAPISettingLDAP.GetInstance(), f => { ldap(f); Set(f, "textBoxHost", "ldap.act"); });
				Assert.True(CNTSecurity.UseCustomLDAPServer);
				Assert.Equal("ldap.act", CNTSecurity.CustomLDAPServerHost);

				// The certificate-date check is flipped and restored at once, outside the finally
				// block.
				bool dates = PasswordPolicy.SecureAuthenticationCheckCertificateDates;
				Ok("UMAPIUpdateSettingSA", BLEUMAPISettingSA.GetInstance(), f => ((CheckBox)Field(f, "checkBoxExpirationDate")).Checked = !dates);
				Assert.Equal(!dates, PasswordPolicy.SecureAuthenticationCheckCertificateDates);
				PasswordPolicy.SecureAuthenticationCheckCertificateDates = dates;
			}
			finally
			{
				// LDAP is reset to off with an empty host and base DN, not to the values it had
				// before the test.
				PasswordPolicy.AccountsMinDigitsInPassword = digits;
				PasswordPolicy.AccountsDefaultPassword = password;
				CNTSecurity.UseCustomLDAPServer = false;
				CNTSecurity.CustomLDAPServerHost = "";
				CNTSecurity.CustomLDAPServerBaseDN = "";
			}
		}

		// Sites: a site's description and members updated through its own window, read back from the database.
		[Fact]
		public void UmapiUpdateSite()
		{
			BLEItemUMAPIProfile site = Profile(BLEUMAPI.GetInstance().Sites, "ACTSITE2", UmapiEnums.UmapiUserProfileTypeEnum.uptUser);
			try
			{
				Ok("UMAPIUpdateSite", site, f =>
				{
					Set(f, "textBoxDescription", "south");
					((ListView)Field(f, "listViewUsers")).Items.Cast<ListViewItem>().Single(i => i.Text == "ACTADMIN").Checked = true;
				});
				Assert.Equal("south", Scalar("SELECT DESCRIPTION FROM UM_PROFILES WHERE PROFILE_CODE = ?", "ACTSITE2"));
				Assert.NotNull(Scalar("SELECT USER_CODE FROM UM_USER_PROFILES WHERE PROFILE_CODE = ?", "ACTSITE2"));
			}
			finally
			{
				// Runs even when an assertion fails, so the site does not outlive the test.
				site.Remove();
			}
		}

		// Sign-in service settings: both turned over, kept in the settings store, the Setup tab told; put back after.
		[Fact]
		public void UmapiUpdateSettingSageID()
		{
			// Both flags are saved and each is inverted below, so the test checks a change
			// whatever the starting values are.
			bool enabled = SageIDSecurity.SageIDEnabled, production = SageIDSecurity.SageIDProductionEnvironment;
			bool told = false;
			StateChangedHandler changed = item => told = true;
			// Subscribed on the singleton and unsubscribed in the finally block, so the test's
			// handler is not kept after it ends.
			BLEUMAPISettingSageID.GetInstance().StateChanged += changed;
			try
			{
				Ok("UMAPIUpdateSettingSageID", BLEUMAPISettingSageID.GetInstance(), f =>
				{
					((CheckBox)Field(f, "checkBoxSageIDEnabled")).Checked = !enabled;
					((CheckBox)Field(f, "checkBoxProductionEnvironment")).Checked = !production;
				});
				Assert.Equal(!enabled, SageIDSecurity.SageIDEnabled);
				Assert.Equal(!production, SageIDSecurity.SageIDProductionEnvironment);
				Assert.True(told);
			}
			finally
			{
				BLEUMAPISettingSageID.GetInstance().StateChanged -= changed;
				SageIDSecurity.SageIDEnabled = enabled;
				SageIDSecurity.SageIDProductionEnvironment = production;
			}
		}

		// Audits: an old line of each kind stays while the date is before it and goes once the date is after it.
		[Fact]
		public void UmapiEraseOldAudits()
		{
			BLEUMAPI ble = BLEUMAPI.GetInstance();
			foreach (BLEItemUMAPIAudit audit in new BLEItemUMAPIAudit[] { ble.UsersAudit, ble.SystemAudit, ble.DatabaseAudit })
			{
				// Audit rows of users use the LOGON category; the other audits use their type
				// upper-cased. The window key is built from the same type.
				string category = audit == ble.UsersAudit ? "LOGON" : audit.AuditType.ToUpper();
				string key = "UMAPIEraseOld" + audit.AuditType + "Audit";
				Scalar("INSERT INTO UM_AUDIT (DATETIME, CATEGORY, EVENTSTATUS, DESCRIPTION) VALUES (?, ?, 0, 'actold')", new DateTime(2001, 1, 1), category);
				// The row is dated 2001 and the cutoff is 2000, so nothing older than the cutoff
				// exists and the row stays. The second run keeps the picker's own date, which the
				// test relies on being later than 2001.
				Ok(key, audit, f => ((DateTimePicker)Field(f, "dateTimePickerDeleteOlderThan")).Value = new DateTime(2000, 1, 1));
				Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM UM_AUDIT WHERE DESCRIPTION = 'actold' AND CATEGORY = ?", category)));
				Ok(key, audit, f => { });
				Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM UM_AUDIT WHERE DESCRIPTION = 'actold' AND CATEGORY = ?", category)));
			}
		}
	}
}
