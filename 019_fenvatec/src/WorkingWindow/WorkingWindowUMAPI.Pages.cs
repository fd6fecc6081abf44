/*
 * Pages of the UMAPI window: the setup, audit and account pages, the access check run by
 * GetInstance, the node handlers of the profile and user trees, and the refresh of the audits.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GarteRia;
using MibeVio.Types;
using MibeVio.UMAPI;
using fenvatec.Controls;
using fenvatec.xcsmcControls;
using fenvatec.UserAssistanceWindows;

namespace fenvatec.WorkingWindow
{
	public partial class WorkingWindowUMAPI : WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// Messages of the validate actions, read from the resources when the window is built and
		/// read by the shell and the node menus without an instance.
		/// </summary>
		public static string MsgValidateProfile;
		public static string MsgValidateSite;
		public static string MsgValidateProfAudit;
		public static string MsgValidateSiteAudit;

		/// <summary>
		/// Shows the link of each page only when the logged user may open one of its views.
		/// </summary>
		private void CheckUserAccesses()
		{
			// Every link is hidden first, so a page left visible by an earlier call is hidden
			// again unless one of the views allowed now maps to it.
			foreach (TabControlPage page in tabControl.TabPages)
				page.Link.Visible = false;
			// A null result from GetAllowedViews is read as an empty array, so every link stays
			// hidden instead of the loop throwing.
			BLEView[] views = loggedUser.GetAllowedViews(ble);
			foreach (BLEView view in views == null ? new BLEView[0] : views)
			{
				// Each allowed view is matched against every page by the page name that htViews
				// holds for the view's name. Several views may show the same page, and the inner
				// loop does not stop at the first match.
				foreach (TabControlPage page in tabControl.TabPages)
					if (page.Name == (string)htViews[view.Name])
						page.Link.Visible = true;
			}
		}

		/// <summary>
		/// On a culture change, each page caption is read again from this window's resources under
		/// the key "&lt;page name&gt;.Caption". The setting labels are then rebuilt, because their
		/// captions and yes/no words come from resources too.
		/// </summary>
		private void loggedUser_CultureInfoChanged()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowUMAPI));
			foreach (TabControlPage page in tabControl.TabPages)
				page.Caption = resources.GetString(page.Name + ".Caption");
			SetUMAPISettings();
		}

		/// <summary>
		/// A resize is passed on to the title's size handler, so the title is laid out again with
		/// the window.
		/// </summary>
		private void WorkingWindowUMAPI_Resize(object sender, EventArgs e)
		{
			workingWindowTitle_SizeChanged(sender, e);
		}

		#region Setup
		/// <summary>
		/// Runs once, before the page is first shown. It fills the labels, then subscribes to the
		/// four setting items. Because it runs only once, each handler is added a single time;
		/// adding them in the Selected handler would add one more handler on every selection.
		/// </summary>
		private void tabPageSetup_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			SetUMAPISettings();
			ble.Setting.StateChanged += new StateChangedHandler(Setting_StateChanged);
			ble.SettingLDAP.StateChanged += new StateChangedHandler(Setting_StateChanged);
			ble.SettingSA.StateChanged += new StateChangedHandler(Setting_StateChanged);
			ble.SettingSageID.StateChanged += new StateChangedHandler(Setting_StateChanged);
		}

		/// <summary>
		/// Called on every selection. It calls Refresh with a new WorkingWindowUMAPISetting object,
		/// then passes the four setting items to AddSelectedItem.
		/// </summary>
		private void tabPageSetup_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowUMAPISetting());
			AddSelectedItem(ble.Setting);
			AddSelectedItem(ble.SettingLDAP);
			AddSelectedItem(ble.SettingSA);
			AddSelectedItem(ble.SettingSageID);
		}

		/// <summary>
		/// One handler serves all four settings: whichever one changed, every label is rebuilt.
		/// </summary>
		private void Setting_StateChanged(IBLEItem item)
		{
			SetUMAPISettings();
		}

		/// <summary>
		/// Each label shows its caption followed by the current value of the setting it names.
		/// </summary>
		private void SetUMAPISettings()
		{
			// Booleans go through YesNo so the label shows the localized word. Other policy values
			// are appended through their string conversion in SetSetting.
			SetSetting(labelNTAuthenticationMode, YesNo(ble.Setting.TrustedConnection));
			SetSetting(labelPassMinDigitsCount, UMAPILib.PasswordPolicy.AccountsMinDigitsInPassword);
			SetSetting(labelPassMinCapsCount, UMAPILib.PasswordPolicy.AccountsMinCapLettersInPassword);
			SetSetting(labelPassMinLength, UMAPILib.PasswordPolicy.AccountsMinPasswordLength);
			SetSetting(labelPassHistoryLength, UMAPILib.PasswordPolicy.AccountsCheckPasswordsHistoryLength);
			SetSetting(labelPasswordNotEqUserName, YesNo(UMAPILib.PasswordPolicy.AccountsCheckPasswordsDifferFromUserName));
			// Only whether a default password is set is shown, as yes when its length is above
			// zero; the password itself never reaches the label.
			SetSetting(labelDefaultPassword, YesNo(UMAPILib.PasswordPolicy.AccountsDefaultPassword.Length > 0));
			SetSetting(labelDefaultPasswordValidityPeriod, UMAPILib.PasswordPolicy.AccountsDefaultPasswordValidityPeriod);
			SetSetting(labelPasswordValidityPeriod, UMAPILib.PasswordPolicy.AccountsPasswordValidityPeriod);
			SetSetting(labelLockAccountAfterNTries, UMAPILib.PasswordPolicy.AccountsLockoutAfterAttemtsCount);
			SetSetting(labelLockAccountPeriod, UMAPILib.PasswordPolicy.AccountsLockoutPeriod);
			SetSetting(labelCustomLDAPServerSettings, YesNo(UMAPILib.CNTSecurity.UseCustomLDAPServer));
			SetSetting(labelSASettingsCheckCRLMode, UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLMode);
			SetSetting(labelSASettingsCheckCRLFlag, UMAPILib.PasswordPolicy.SecureAuthenticationCheckCRLFlag);
			SetSetting(labelSASettingsCheckCertificateSignature, YesNo(UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateSignature));
			SetSetting(labelSASettingsCheckCertificateDates, YesNo(UMAPILib.PasswordPolicy.SecureAuthenticationCheckCertificateDates));
			SetSetting(labelSageIDSettingsSageIDEnabled, YesNo(UMAPILib.SageIDSecurity.SageIDEnabled));
			SetSetting(labelSageIDSettingsProductionEnvironment, YesNo(UMAPILib.SageIDSecurity.SageIDProductionEnvironment));
		}

		/// <summary>
		/// The caption comes from the resource key "&lt;label name&gt;.Text" and is joined to the
		/// value with one space. For example, labelPassMinLength with value 8 shows its caption, a
		/// space and "8". A null value or a missing caption adds nothing, but the space remains.
		/// </summary>
		private void SetSetting(Label label, object value)
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowUMAPI));
			label.Text = resources.GetString(label.Name + ".Text") + " " + value;
		}

		/// <summary>
		/// The words come from the ResourceManager built with no arguments, under the keys "yes"
		/// and "no", not from this window's resources.
		/// </summary>
		private string YesNo(bool value)
		{
			return new ResourceManager().GetString(value ? "yes" : "no");
		}
		#endregion

		#region Audits
		/// <summary>
		/// The grid is bound and the handler added once. Later refreshes of the audit reach the
		/// grid through Audit_StateChanged.
		/// </summary>
		private void tabPageSystemAudit_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			gridControlSystemAudit.DataSource = ble.SystemAudit.Events;
			ble.SystemAudit.StateChanged += new StateChangedHandler(Audit_StateChanged);
		}

		private void tabPageSystemAudit_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowUMAPISystemAudit());
			AddSelectedItem(ble.SystemAudit);
		}

		private void tabPageUsersAudit_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			gridControlUsersAudit.DataSource = ble.UsersAudit.Events;
			ble.UsersAudit.StateChanged += new StateChangedHandler(Audit_StateChanged);
		}

		private void tabPageUsersAudit_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowUMAPIUsersAudit());
			AddSelectedItem(ble.UsersAudit);
		}

		/// <summary>
		/// Unlike the other two audits, this one also calls UpdateAuditEvent on first selection.
		/// Audit_StateChanged repeats that call whenever the database audit changes.
		/// </summary>
		private void tabPageDatabaseAudit_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			gridControlDatabaseAudit.DataSource = ble.DatabaseAudit.Events;
			ble.DatabaseAudit.StateChanged += new StateChangedHandler(Audit_StateChanged);
			UpdateAuditEvent();
		}

		private void tabPageDatabaseAudit_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowUMAPIDatabaseAudit());
			AddSelectedItem(ble.DatabaseAudit);
		}

		/// <summary>
		/// A refreshed or erased audit is read again into its grid.
		/// </summary>
		private void Audit_StateChanged(IBLEItem item)
		{
			// This handler is added to the StateChanged events of the three audits in this file.
			// Any item that is neither the system nor the users audit lands in the last branch as
			// the database audit.
			if (item == ble.SystemAudit)
				gridControlSystemAudit.DataSource = ble.SystemAudit.Events;
			else if (item == ble.UsersAudit)
				gridControlUsersAudit.DataSource = ble.UsersAudit.Events;
			else
			{
				gridControlDatabaseAudit.DataSource = ble.DatabaseAudit.Events;
				UpdateAuditEvent();
			}
		}

		/// <summary>
		/// The audit refreshes have neither action window nor wizard.
		/// </summary>
		protected override void OnAction(BLEShortcut shortcut)
		{
			// The shortcut key is compared with the refresh action of each audit in turn. A key
			// that matches none of them does nothing here.
			if (BLEItemUMAPISystemAudit.ActionRefresh == shortcut.Key)
				ble.SystemAudit.Refresh();
			else if (BLEItemUMAPIUsersAudit.ActionRefresh == shortcut.Key)
				ble.UsersAudit.Refresh();
			else if (BLEItemUMAPIDatabaseAudit.ActionRefresh == shortcut.Key)
				ble.DatabaseAudit.Refresh();
		}
		#endregion

		#region Your account
		/// <summary>
		/// The values are read from the logged user once, before the page is first shown. The
		/// authentication type is shown by its enum name.
		/// </summary>
		private void tabYourAccount_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			labelNameValue.Text = loggedUser.UserName;
			labelUserTypeValue.Text = loggedUser.User.AuthenticationType.ToString();
			labelLangValue.Text = loggedUser.Lang;
		}

		private void tabYourAccount_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowUMAPIYourAccount());
			AddSelectedItem(ble.YourAccount);
		}
		#endregion

		#region Profiles, sites and users
		/// <summary>
		/// A profile's state change is shown again in its row.
		/// </summary>
		private void ProfileChanged(IBLEItem item)
		{
			// The profile's kind chooses the tree: the Profile kind uses profilesTreeView, and
			// every other kind uses sitesTreeView.
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;
			BLEItemTreeView treeView = profile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.Profile ? profilesTreeView : sitesTreeView;
			// Only the top-level nodes are searched, by item name. The first match gets the
			// description in its column at index 1; with no match, the tree is left unchanged.
			foreach (BLEItemTreeNode node in treeView.Nodes)
			{
				if (node.Item.Name == profile.Name)
				{
					node.Properties[1].Text = profile.Description;
					break;
				}
			}
		}

		/// <summary>
		/// The users of an expanded profile or site are acted on within it: removing one of them
		/// removes it from that profile.
		/// </summary>
		private void nodeProfile_BeforeExpand(BLEItemTreeNode nodeProfile)
		{
			// Each user under the node gets this profile's name and kind as its filter before the
			// node expands. The filter is set again on every expand, so it follows the profile
			// most recently expanded.
			BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)nodeProfile.Item;
			foreach (BLEItemUMAPIUser user in profile)
				user.SetProfileFilter(profile.Name, profile.ProfileKind);
		}

		private void UsersCollection_UserAdded(IBLEItem owner, IBLEItem item)
		{
			AddUser((BLEItemUMAPIUser)item);
		}

		/// <summary>
		/// Every user stays listed; the seek text of the list is the only filter.
		/// </summary>
		private void UsersTreeView_FilterNode(BLEItemTreeNode node, ref bool matchesFilter)
		{
		}

		private void nodeUser_ItemStateChanged(BLEItemTreeNode node, IBLEItem item)
		{
			// Column 1 shows the description. Column 2 shows the security level text, then the
			// inherited suffix when the level is not defined on the user, then ", " and the
			// virtual word for a virtual user. A defined, non-virtual level shows only the level
			// text.
			BLEItemUMAPIUser user = (BLEItemUMAPIUser)item;
			ResourceManager rm = new ResourceManager();
			node.Properties[1].Text = user.Description;
			node.Properties[2].Text = GetText(user.SecurityLevel) + (user.IsSecurityLevelDefined ? "" : this.GetString("SecurityLevel.Inherited")) + ((user.Virtual) ? ", " + rm.GetString(cszUserIsVirtual) : "");
		}

		/// <summary>
		/// The menu item that raised the click carries the profile, which is handed to the
		/// permissions window as its Profile.
		/// </summary>
		private void OnUAWProfilePermissions_Clicked(object sender, EventArgs e)
		{
			frmUserAssistanceWindowUMAPIPermissions uaw = new frmUserAssistanceWindowUMAPIPermissions();
			uaw.Profile = (BLEItemUMAPIProfile)((MenuItemBLEItem)sender).Item;
			ShowUserAssistanceWindow(uaw);
		}

		/// <summary>
		/// Same as the profile menu, but the item is handed over as the window's User.
		/// </summary>
		private void OnUAWUserPermissions_Clicked(object sender, EventArgs e)
		{
			frmUserAssistanceWindowUMAPIPermissions uaw = new frmUserAssistanceWindowUMAPIPermissions();
			uaw.User = (BLEItemUMAPIUser)((MenuItemBLEItem)sender).Item;
			ShowUserAssistanceWindow(uaw);
		}

		/// <summary>
		/// The key is built from the enum's numeric value, so a member with value 2 is looked up as
		/// "SecurityLevel.2".
		/// </summary>
		private string GetText(UMAPILib.UmapiEnums.UmapiSecurityLevelEnum securityLevel)
		{
			return GetString("SecurityLevel." + (int)securityLevel);
		}
		#endregion
	}

	/// <summary>
	/// Both calls are forwarded to WorkingWindowUMAPI. The page Selected handlers pass new
	/// instances of these classes to Refresh.
	/// </summary>
	public class WorkingWindowUMAPISystemAudit
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	/// <summary>
	/// Same forwarding as WorkingWindowUMAPISystemAudit, under the users audit's name.
	/// </summary>
	public class WorkingWindowUMAPIUsersAudit
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	/// <summary>
	/// Same forwarding, under the database audit's name.
	/// </summary>
	public class WorkingWindowUMAPIDatabaseAudit
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	/// <summary>
	/// Same forwarding, under the account page's name.
	/// </summary>
	public class WorkingWindowUMAPIYourAccount
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}
}
