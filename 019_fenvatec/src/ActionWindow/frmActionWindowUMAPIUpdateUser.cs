/*
 * A Windows Forms action window that loads one UMAPI user into editable controls and writes the
 * changes back. OnSelectItem fills the authentication, security-level, miscellaneous and role/site
 * controls from the selected BLEItemUMAPIUser, and on its first call stores the shared BLEUMAPI
 * instance in m_BLE. OnAction reads the same controls, calls the user's Update, then adds or
 * removes profile and site links, writing an audit entry for each change. OnAction uses m_BLE, so
 * a selection must happen before the action. Event handlers keep the validity number/unit pair and
 * its date picker in step, gate the confirmation field and OK link on the password policy, and
 * refuse check changes on locked or default profiles.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.Log;
using log4net;
using GarteRia;
using MibeVio.UMAPI;
using System.Collections.Generic;
using System.Data;
using fenvatec.Controls;
using UMAPILib;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Overrides the OnSelectItem and OnAction hooks of frmActionWindow. The fields m_BLE and
	/// UserCode are set during selection and read later by the action and the password handlers.
	/// </summary>
	public class frmActionWindowUMAPIUpdateUser : fenvatec.ActionWindow.frmActionWindow
	{
		private GroupBox groupBoxSecurityLevel;
		private GroupBox groupBoxMisc;
		private fenvatec.Controls.ComboBoxLang comboBoxLang;
		private TextBox textBoxDescription;
		private Label labelDescription;
		private Label labelEmail;
		private TextBox textBoxEmail;
		private Label labelLang;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CheckBox checkBoxTwoFactorAuth;

		#region Construction et Destruction

		public frmActionWindowUMAPIUpdateUser() : base()
		{
			// Requis pour la prise en charge du Concepteur Windows Forms
			InitializeComponent();

			// The designer text is kept as a format string because OnSelectItem overwrites the
			// label; each new selection formats the original template again instead of an already
			// filled one.
			m_ConfirmationFormat = labelConfirmation.Text;

			textBoxPassword.PasswordChar = '*';
			textBoxPasswordConfirmation.PasswordChar = '*';

			// Joins the short date and long time patterns so a lock time shows down to the second.
			// This only has an effect because InitializeComponent sets the picker's Format to
			// Custom.
			dateTimePickerLockedUntil.CustomFormat = string.Format("{0} {1}", System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern, System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern);

			// Restores the saved language choice into the combo box; OnAction saves it again
			// through the same UserPreferences type.
			UserPreferences loUserPreferences = new UserPreferences();
			loUserPreferences.Load(comboBoxLang);

			thisHeight = this.Height;
		}
		#endregion

		#region Overload methods
		protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
		{
			// The item must be a BLEItemUMAPIUser; any other type throws InvalidCastException
			// here. UserCode is later passed to the password policy check.
			MibeVio.UMAPI.BLEItemUMAPIUser loUser = (MibeVio.UMAPI.BLEItemUMAPIUser)item;
			UserCode = (string)loUser.Name;

			#region UI initialisation
			System.Text.StringBuilder loStringBuilder = new System.Text.StringBuilder();
			// Fills the {0} placeholder of the cached template with the user's name.
			loStringBuilder.AppendFormat(m_ConfirmationFormat, loUser.Name);
			labelConfirmation.Text = loStringBuilder.ToString();

			textBoxDescription.Text = (string)loUser.Description;
			textBoxEmail.Text = loUser.Email;
			// Only the exact string "1" turns the box on; null or any other value leaves it
			// unchecked. OnAction writes it back as "1" or "0".
			if (string.Compare(loUser.TwoFactorAuth, "1") == 0)
			{
				checkBoxTwoFactorAuth.Checked = true;
			}
			else
			{
				checkBoxTwoFactorAuth.Checked = false;
			}

			// DateTime.MinValue stands for no validity limit, so the picker and check box are only
			// set when a real date exists.
			if (DateTime.MinValue < loUser.ValidTillDate)
			{
				dateTimePickerValidityPeriod.Value = loUser.ValidTillDate;
				checkBoxValidityPeriod.Checked = true;
			}

			// Lock dates use the same encoding that OnAction writes: MinValue means not locked,
			// MaxValue means locked permanently, and any other value means locked until that
			// moment.
			DateTime loValue = loUser.LockedTillDate;
			if (DateTime.MinValue < loValue)
			{
				checkBoxLockedUntil.Checked = true;
				if (DateTime.MaxValue == loValue)
				{
					checkBoxLockedPermanently.Checked = true;
				}
				else
				{
					dateTimePickerLockedUntil.Value = loUser.LockedTillDate;
				}
			}
			else
			{
				// When the user is not locked, the picker starts at the current time, so ticking
				// the lock box proposes now.
				dateTimePickerLockedUntil.Value = DateTime.Now;
			}

			// The list is cleared first so that repeated selections do not add the same languages
			// again.
			comboBoxLang.Items.Clear();
			comboBoxLang.LoadLangs(BLEItemUMAPIUser.AvailableLangs);

			// If the user's language is not one of the defined ones, LoadVirtualLang adds an entry
			// for it and the combo is then set to 0x0.
			if (loUser.IsLanguageDefined)
			{
				comboBoxLang.Lang = loUser.Lang;
			}
			else
			{
				comboBoxLang.LoadVirtualLang(loUser.Lang);
				comboBoxLang.Lang = 0x0;
			}

			// An undefined level clears all three radios, which OnAction maps to eUNDEFINED. A
			// defined level matching none of the three leaves the radios as they were.
			if (loUser.IsSecurityLevelDefined)
			{
				if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR == loUser.SecurityLevel)
				{
					radioButtonSecurityLevelAdmin1.Checked = true;
				}
				else if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == loUser.SecurityLevel)
				{
					radioButtonSecurityLevelAdmin2.Checked = true;
				}
				else if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.eUSER == loUser.SecurityLevel)
				{
					radioButtonSecurityLevelUser.Checked = true;
				}
			}
			else
			{
				radioButtonSecurityLevelAdmin1.Checked = false;
				radioButtonSecurityLevelAdmin2.Checked = false;
				radioButtonSecurityLevelUser.Checked = false;
			}

			// Employee and LDAP accounts hide the password fields. OnAction compares the password
			// with its confirmation only for eSTANDARD accounts.
			if (UMAPILib.UmapiEnums.UmapiUserAuthenticationType.eEMPLOYEE_BLE == loUser.AuthenticationType ||
				UMAPILib.UmapiEnums.UmapiUserAuthenticationType.eLDAP == loUser.AuthenticationType)
			{
				textBoxPasswordConfirmation.Visible = false;
				textBoxPassword.Visible = false;
				label1.Visible = false;
				labelPassword.Visible = false;
			}
			else
			{
				textBoxPasswordConfirmation.Visible = true;
				textBoxPassword.Visible = true;
				label1.Visible = true;
				labelPassword.Visible = true;
			}

			// The colour shows whether the two-factor secret is valid: "1" gives dark green, and
			// any other value gives dark orange.
			if (string.Compare(loUser.TFASecretCodeValid, "1") == 0)
			{
				checkBoxTwoFactorAuth.ForeColor = System.Drawing.Color.DarkGreen;
			}
			else
			{
				checkBoxTwoFactorAuth.ForeColor = System.Drawing.Color.DarkOrange;
			}
			#endregion

			#region UMAPI initialisation
			// m_BLE is fetched once per form instance. Because the layout shrink below sits inside
			// this block, it cannot be applied twice when several users are selected in turn.
			if (null == m_BLE)
			{
				m_BLE = BLEUMAPI.GetInstance();
				// With a count of eADMINISTRATOR there is no restricted-admin tier. That radio is
				// hidden, the user radio takes its place, and the group box, the misc group and
				// the form all lose its height.
				if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR == m_BLE.CountSecurityLevel)
				{
					radioButtonSecurityLevelAdmin2.Visible = false;
					radioButtonSecurityLevelUser.Top = radioButtonSecurityLevelAdmin2.Top;
					groupBoxSecurityLevel.Height -= radioButtonSecurityLevelAdmin2.Height;
					groupBoxMisc.Top -= radioButtonSecurityLevelAdmin2.Height;
					this.Height -= radioButtonSecurityLevelAdmin2.Height;
				}
			}

			// A logged-in restricted administrator cannot change anyone's security level, so all
			// three radios are disabled.
			if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.User.SecurityLevel)
			{
				radioButtonSecurityLevelUser.Enabled = false;
				radioButtonSecurityLevelAdmin1.Enabled = false;
				radioButtonSecurityLevelAdmin2.Enabled = false;
			}

			// Only non-virtual users get role and site lists. Virtual users lose the tab control
			// and the validity-period controls in the else branch.
			if (!loUser.Virtual)
			{
				this.listViewProfiles.Items.Clear();
				this.listViewSites.Items.Clear();

				BLEItemUMAPIProfiles profiles = m_BLE.Profiles;
				BLEItemUMAPIProfiles sites = m_BLE.Sites;

				foreach (BLEItemUMAPIProfile profile in profiles)
				{
					// Locked and default profiles are greyed out and tagged true.
					// listViewProfiles_ItemCheck and listViewSites_ItemCheck read that tag to
					// reject check changes.
					ListViewItem lvi = listViewProfiles.Items.Add((string)profile.Name);
					if (UmapiEnums.UmapiUserProfileTypeEnum.eLOCKED == profile.ProfileType ||
						UmapiEnums.UmapiUserProfileTypeEnum.eDEFAULT == profile.ProfileType)
					{
						lvi.ForeColor = System.Drawing.SystemColors.GrayText;
						lvi.Tag = true;
					}
				}
				foreach (BLEItemUMAPIProfile site in sites)
				{
					ListViewItem lvi = listViewSites.Items.Add((string)site.Name);
					if (UmapiEnums.UmapiUserProfileTypeEnum.eLOCKED == site.ProfileType ||
						UmapiEnums.UmapiUserProfileTypeEnum.eDEFAULT == site.ProfileType)
					{
						lvi.ForeColor = System.Drawing.SystemColors.GrayText;
						lvi.Tag = true;
					}
				}
				// These branches apply only when the count of security levels is
				// eADMINISTRATOR_RESTRICTED. Otherwise every item is checked simply by membership
				// in the user's collections.
				if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.CountSecurityLevel)
				{
					if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.User.SecurityLevel)
					{
						// A restricted administrator only sees links that concern the user.
						// eLINKED items stay unchecked, eLINKED_ALL items are checked, and every
						// other status removes the item from the list.
						foreach (ListViewItem lvItem in listViewProfiles.Items)
						{
							UmapiEnums.UmapiUserProfileLinkStatusEnum lxLinkStatus = loUser.GetProfileLinkStatus(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.ePROFILE);
							switch (lxLinkStatus)
							{
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED:
									{
										break;
									}
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED_ALL:
									{
										lvItem.Checked = true;
										break;
									}
								default:
									{
										lvItem.Remove();
										break;
									}
							}
						}
						foreach (ListViewItem lvItem in listViewSites.Items)
						{
							UmapiEnums.UmapiUserProfileLinkStatusEnum lxLinkStatus = loUser.GetProfileLinkStatus(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.eSITE);
							switch (lxLinkStatus)
							{
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED:
									{
										break;
									}
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED_ALL:
									{
										lvItem.Checked = true;
										break;
									}
								default:
									{
										lvItem.Remove();
										break;
									}
							}
						}
					}
					else if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR == m_BLE.User.SecurityLevel)
					{
						// A full administrator sees every profile. eLINKED items are checked and
						// shown in red, eLINKED_ALL items are checked, and all other statuses stay
						// unchecked.
						foreach (ListViewItem lvItem in listViewProfiles.Items)
						{
							UmapiEnums.UmapiUserProfileLinkStatusEnum lxLinkStatus = loUser.GetProfileLinkStatus(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.ePROFILE);
							switch (lxLinkStatus)
							{
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED:
									{
										lvItem.Checked = true;
										lvItem.ForeColor = System.Drawing.Color.Red;
										break;
									}
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED_ALL:
									{
										lvItem.Checked = true;
										break;
									}
							}
						}
						foreach (ListViewItem lvItem in listViewSites.Items)
						{
							UmapiEnums.UmapiUserProfileLinkStatusEnum lxLinkStatus = loUser.GetProfileLinkStatus(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.eSITE);
							switch (lxLinkStatus)
							{
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED:
									{
										lvItem.Checked = true;
										lvItem.ForeColor = System.Drawing.Color.Red;
										break;
									}
								case UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED_ALL:
									{
										lvItem.Checked = true;
										break;
									}
							}
						}
					}
				}
				else
				{
					foreach (ListViewItem lvItem in listViewProfiles.Items)
					{
						// The key is built from the displayed name and the profile kind, which is
						// the same key OnAction uses to find the profile.
						string lsKey = (string)BLEItemUMAPIProfile.GetKey(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.ePROFILE);
						if (loUser.Profiles.Contains(new BLEItemKey(lsKey)))
						{
							lvItem.Checked = true;
						}
					}
					foreach (ListViewItem lvItem in listViewSites.Items)
					{
						string lsKey = (string)BLEItemUMAPIProfile.GetKey(lvItem.Text, UmapiEnums.UmapiProfileKindEnum.eSITE);
						if (loUser.Sites.Contains(new BLEItemKey(lsKey)))
						{
							lvItem.Checked = true;
						}
					}
				}
			}
			else
			{
				// For a virtual user the tab control is hidden and the groups below move up over
				// its space. For example, with the authentication group's top at 200 and the
				// label's bottom at 40, the offset is 160, so all three groups rise by 160 and the
				// form becomes 160 shorter.
				tabControlRolesSites.Visible = false;

				int liOffset = groupBoxAuthentication.Top - labelConfirmation.Bottom;

				groupBoxAuthentication.Top -= liOffset;
				groupBoxSecurityLevel.Top -= liOffset;
				groupBoxMisc.Top -= liOffset;
				this.Height -= liOffset;

				// Validity-period controls are disabled for virtual users; OnAction still passes
				// MinValue or the picker date depending on the check box.
				this.checkBoxValidityPeriod.Enabled = false;
				this.labelValidityPeriod.Enabled = false;
				this.labelValidityPeriodUntil.Enabled = false;
				this.dateTimePickerValidityPeriod.Enabled = false;
				this.numericUpDownValidityPeriod.Enabled = false;
				this.comboBoxValidityPeriod.Enabled = false;

			}
			#endregion
		}
		#endregion

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateUser));
			this.groupBoxSecurityLevel = new System.Windows.Forms.GroupBox();
			this.radioButtonSecurityLevelUser = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin2 = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin1 = new System.Windows.Forms.RadioButton();
			this.groupBoxMisc = new System.Windows.Forms.GroupBox();
			this.dateTimePickerLockedUntil = new System.Windows.Forms.DateTimePicker();
			this.checkBoxLockedUntil = new System.Windows.Forms.CheckBox();
			this.checkBoxLockedPermanently = new System.Windows.Forms.CheckBox();
			this.checkBoxValidityPeriod = new System.Windows.Forms.CheckBox();
			this.labelValidityPeriodUntil = new System.Windows.Forms.Label();
			this.dateTimePickerValidityPeriod = new System.Windows.Forms.DateTimePicker();
			this.comboBoxValidityPeriod = new System.Windows.Forms.ComboBox();
			this.numericUpDownValidityPeriod = new System.Windows.Forms.NumericUpDown();
			this.labelValidityPeriod = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.comboBoxLang = new fenvatec.Controls.ComboBoxLang();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelEmail = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelLang = new System.Windows.Forms.Label();
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.groupBoxAuthentication = new System.Windows.Forms.GroupBox();
			this.textBoxPasswordConfirmation = new System.Windows.Forms.TextBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.listViewProfiles = new System.Windows.Forms.ListView();
			this.columnCode = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabControlRolesSites = new System.Windows.Forms.TabControl();
			this.tabPageRoles = new System.Windows.Forms.TabPage();
			this.tabPageSites = new System.Windows.Forms.TabPage();
			this.listViewSites = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.checkBoxTwoFactorAuth = new System.Windows.Forms.CheckBox();
			this.clientSpace.SuspendLayout();
			this.groupBoxSecurityLevel.SuspendLayout();
			this.groupBoxMisc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidityPeriod)).BeginInit();
			this.groupBoxAuthentication.SuspendLayout();
			this.tabControlRolesSites.SuspendLayout();
			this.tabPageRoles.SuspendLayout();
			this.tabPageSites.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
			// 
			// linkLabelCancel
			// 
			resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
			// 
			// linkLabelApply
			// 
			resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
			// 
			// linkLabelOK
			// 
			resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.tabControlRolesSites);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// groupBoxSecurityLevel
			// 
			this.groupBoxSecurityLevel.Controls.Add(this.radioButtonSecurityLevelUser);
			this.groupBoxSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin2);
			this.groupBoxSecurityLevel.Controls.Add(this.radioButtonSecurityLevelAdmin1);
			resources.ApplyResources(this.groupBoxSecurityLevel, "groupBoxSecurityLevel");
			this.groupBoxSecurityLevel.Name = "groupBoxSecurityLevel";
			this.groupBoxSecurityLevel.TabStop = false;
			// 
			// radioButtonSecurityLevelUser
			// 
			this.radioButtonSecurityLevelUser.Checked = true;
			resources.ApplyResources(this.radioButtonSecurityLevelUser, "radioButtonSecurityLevelUser");
			this.radioButtonSecurityLevelUser.Name = "radioButtonSecurityLevelUser";
			this.radioButtonSecurityLevelUser.TabStop = true;
			// 
			// radioButtonSecurityLevelAdmin2
			// 
			resources.ApplyResources(this.radioButtonSecurityLevelAdmin2, "radioButtonSecurityLevelAdmin2");
			this.radioButtonSecurityLevelAdmin2.Name = "radioButtonSecurityLevelAdmin2";
			// 
			// radioButtonSecurityLevelAdmin1
			// 
			resources.ApplyResources(this.radioButtonSecurityLevelAdmin1, "radioButtonSecurityLevelAdmin1");
			this.radioButtonSecurityLevelAdmin1.Name = "radioButtonSecurityLevelAdmin1";
			// 
			// groupBoxMisc
			// 
			this.groupBoxMisc.Controls.Add(this.dateTimePickerLockedUntil);
			this.groupBoxMisc.Controls.Add(this.checkBoxLockedUntil);
			this.groupBoxMisc.Controls.Add(this.checkBoxLockedPermanently);
			this.groupBoxMisc.Controls.Add(this.checkBoxValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.labelValidityPeriodUntil);
			this.groupBoxMisc.Controls.Add(this.dateTimePickerValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.comboBoxValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.numericUpDownValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.labelValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.textBoxDescription);
			this.groupBoxMisc.Controls.Add(this.comboBoxLang);
			this.groupBoxMisc.Controls.Add(this.labelDescription);
			this.groupBoxMisc.Controls.Add(this.labelEmail);
			this.groupBoxMisc.Controls.Add(this.textBoxEmail);
			this.groupBoxMisc.Controls.Add(this.labelLang);
			resources.ApplyResources(this.groupBoxMisc, "groupBoxMisc");
			this.groupBoxMisc.Name = "groupBoxMisc";
			this.groupBoxMisc.TabStop = false;
			// 
			// dateTimePickerLockedUntil
			// 
			resources.ApplyResources(this.dateTimePickerLockedUntil, "dateTimePickerLockedUntil");
			this.dateTimePickerLockedUntil.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerLockedUntil.Name = "dateTimePickerLockedUntil";
			// 
			// checkBoxLockedUntil
			// 
			resources.ApplyResources(this.checkBoxLockedUntil, "checkBoxLockedUntil");
			this.checkBoxLockedUntil.Name = "checkBoxLockedUntil";
			this.checkBoxLockedUntil.CheckedChanged += new System.EventHandler(this.checkBoxLockedUntil_CheckedChanged);
			// 
			// checkBoxLockedPermanently
			// 
			resources.ApplyResources(this.checkBoxLockedPermanently, "checkBoxLockedPermanently");
			this.checkBoxLockedPermanently.Name = "checkBoxLockedPermanently";
			this.checkBoxLockedPermanently.CheckedChanged += new System.EventHandler(this.checkBoxLockedUntil_CheckedChanged);
			// 
			// checkBoxValidityPeriod
			// 
			resources.ApplyResources(this.checkBoxValidityPeriod, "checkBoxValidityPeriod");
			this.checkBoxValidityPeriod.Name = "checkBoxValidityPeriod";
			this.checkBoxValidityPeriod.CheckedChanged += new System.EventHandler(this.checkBoxValidityPeriod_CheckedChanged);
			// 
			// labelValidityPeriodUntil
			// 
			resources.ApplyResources(this.labelValidityPeriodUntil, "labelValidityPeriodUntil");
			this.labelValidityPeriodUntil.Name = "labelValidityPeriodUntil";
			// 
			// dateTimePickerValidityPeriod
			// 
			resources.ApplyResources(this.dateTimePickerValidityPeriod, "dateTimePickerValidityPeriod");
			this.dateTimePickerValidityPeriod.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerValidityPeriod.Name = "dateTimePickerValidityPeriod";
			this.dateTimePickerValidityPeriod.Value = new System.DateTime(2006, 9, 21, 17, 46, 0, 0);
			this.dateTimePickerValidityPeriod.ValueChanged += new System.EventHandler(this.dateTimePickerValidityPeriod_ValueChanged);
			// 
			// comboBoxValidityPeriod
			// 
			resources.ApplyResources(this.comboBoxValidityPeriod, "comboBoxValidityPeriod");
			this.comboBoxValidityPeriod.Items.AddRange(new object[] {
            resources.GetString("comboBoxValidityPeriod.Items"),
            resources.GetString("comboBoxValidityPeriod.Items1"),
            resources.GetString("comboBoxValidityPeriod.Items2"),
            resources.GetString("comboBoxValidityPeriod.Items3"),
            resources.GetString("comboBoxValidityPeriod.Items4"),
            resources.GetString("comboBoxValidityPeriod.Items5")});
			this.comboBoxValidityPeriod.Name = "comboBoxValidityPeriod";
			this.comboBoxValidityPeriod.SelectedIndexChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			// 
			// numericUpDownValidityPeriod
			// 
			resources.ApplyResources(this.numericUpDownValidityPeriod, "numericUpDownValidityPeriod");
			this.numericUpDownValidityPeriod.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
			this.numericUpDownValidityPeriod.Name = "numericUpDownValidityPeriod";
			this.numericUpDownValidityPeriod.ValueChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			// 
			// labelValidityPeriod
			// 
			resources.ApplyResources(this.labelValidityPeriod, "labelValidityPeriod");
			this.labelValidityPeriod.Name = "labelValidityPeriod";
			// 
			// textBoxDescription
			// 
			resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
			this.textBoxDescription.Name = "textBoxDescription";
			// 
			// comboBoxLang
			// 
			resources.ApplyResources(this.comboBoxLang, "comboBoxLang");
			this.comboBoxLang.Lang = 0;
			this.comboBoxLang.Langs = null;
			this.comboBoxLang.Name = "comboBoxLang";
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			// 
			// labelEmail
			// 
			resources.ApplyResources(this.labelEmail, "labelEmail");
			this.labelEmail.Name = "labelEmail";
			// 
			// textBoxEmail
			// 
			resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
			this.textBoxEmail.Name = "textBoxEmail";
			// 
			// labelLang
			// 
			resources.ApplyResources(this.labelLang, "labelLang");
			this.labelLang.Name = "labelLang";
			// 
			// labelConfirmation
			// 
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.Name = "labelConfirmation";
			// 
			// groupBoxAuthentication
			// 
			this.groupBoxAuthentication.Controls.Add(this.checkBoxTwoFactorAuth);
			this.groupBoxAuthentication.Controls.Add(this.textBoxPasswordConfirmation);
			this.groupBoxAuthentication.Controls.Add(this.textBoxPassword);
			this.groupBoxAuthentication.Controls.Add(this.label1);
			this.groupBoxAuthentication.Controls.Add(this.labelPassword);
			resources.ApplyResources(this.groupBoxAuthentication, "groupBoxAuthentication");
			this.groupBoxAuthentication.Name = "groupBoxAuthentication";
			this.groupBoxAuthentication.TabStop = false;
			// 
			// textBoxPasswordConfirmation
			// 
			resources.ApplyResources(this.textBoxPasswordConfirmation, "textBoxPasswordConfirmation");
			this.textBoxPasswordConfirmation.Name = "textBoxPasswordConfirmation";
			this.textBoxPasswordConfirmation.Enter += new System.EventHandler(this.textBoxPasswordConfirmation_Enter);
			// 
			// textBoxPassword
			// 
			resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// listViewProfiles
			// 
			this.listViewProfiles.BackColor = System.Drawing.Color.White;
			this.listViewProfiles.CheckBoxes = true;
			this.listViewProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnCode});
			resources.ApplyResources(this.listViewProfiles, "listViewProfiles");
			this.listViewProfiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewProfiles.Name = "listViewProfiles";
			this.listViewProfiles.UseCompatibleStateImageBehavior = false;
			this.listViewProfiles.View = System.Windows.Forms.View.Details;
			// 
			// columnCode
			// 
			resources.ApplyResources(this.columnCode, "columnCode");
			// 
			// tabControlRolesSites
			// 
			this.tabControlRolesSites.Controls.Add(this.tabPageRoles);
			this.tabControlRolesSites.Controls.Add(this.tabPageSites);
			resources.ApplyResources(this.tabControlRolesSites, "tabControlRolesSites");
			this.tabControlRolesSites.Name = "tabControlRolesSites";
			this.tabControlRolesSites.SelectedIndex = 0;
			// 
			// tabPageRoles
			// 
			this.tabPageRoles.Controls.Add(this.listViewProfiles);
			resources.ApplyResources(this.tabPageRoles, "tabPageRoles");
			this.tabPageRoles.Name = "tabPageRoles";
			this.tabPageRoles.UseVisualStyleBackColor = true;
			// 
			// tabPageSites
			// 
			this.tabPageSites.Controls.Add(this.listViewSites);
			resources.ApplyResources(this.tabPageSites, "tabPageSites");
			this.tabPageSites.Name = "tabPageSites";
			this.tabPageSites.UseVisualStyleBackColor = true;
			// 
			// listViewSites
			// 
			this.listViewSites.BackColor = System.Drawing.Color.White;
			this.listViewSites.CheckBoxes = true;
			this.listViewSites.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			resources.ApplyResources(this.listViewSites, "listViewSites");
			this.listViewSites.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewSites.Name = "listViewSites";
			this.listViewSites.UseCompatibleStateImageBehavior = false;
			this.listViewSites.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// checkBoxTwoFactorAuth
			// 
			resources.ApplyResources(this.checkBoxTwoFactorAuth, "checkBoxTwoFactorAuth");
			this.checkBoxTwoFactorAuth.Name = "checkBoxTwoFactorAuth";
			this.checkBoxTwoFactorAuth.UseVisualStyleBackColor = true;
			// 
			// frmActionWindowUMAPIUpdateUser
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBoxAuthentication);
			this.Controls.Add(this.labelConfirmation);
			this.Controls.Add(this.groupBoxMisc);
			this.Controls.Add(this.groupBoxSecurityLevel);
			this.Name = "frmActionWindowUMAPIUpdateUser";
			this.Load += new System.EventHandler(this.frmActionWindowUMAPIUpdateUser_Load);
			this.Controls.SetChildIndex(this.clientSpace, 0);
			this.Controls.SetChildIndex(this.panelLeftMargin, 0);
			this.Controls.SetChildIndex(this.linkLabelCancel, 0);
			this.Controls.SetChildIndex(this.linkLabelApply, 0);
			this.Controls.SetChildIndex(this.linkLabelOK, 0);
			this.Controls.SetChildIndex(this.groupBoxSecurityLevel, 0);
			this.Controls.SetChildIndex(this.groupBoxMisc, 0);
			this.Controls.SetChildIndex(this.labelConfirmation, 0);
			this.Controls.SetChildIndex(this.groupBoxAuthentication, 0);
			this.clientSpace.ResumeLayout(false);
			this.groupBoxSecurityLevel.ResumeLayout(false);
			this.groupBoxMisc.ResumeLayout(false);
			this.groupBoxMisc.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidityPeriod)).EndInit();
			this.groupBoxAuthentication.ResumeLayout(false);
			this.groupBoxAuthentication.PerformLayout();
			this.tabControlRolesSites.ResumeLayout(false);
			this.tabPageRoles.ResumeLayout(false);
			this.tabPageSites.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmActionWindowUMAPIUpdateUser_Load(object sender, EventArgs e)
		{
			// The ItemCheck handlers are attached here on Load rather than in InitializeComponent.
			listViewProfiles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewProfiles_ItemCheck);
			listViewSites.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listViewSites_ItemCheck);
		}

		private void listViewProfiles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the check state changes. Setting NewValue back to
			// CurrentValue cancels the change for items tagged true, and items with a null tag
			// change normally.
			ListViewItem item = listViewProfiles.Items[e.Index];
			Boolean lbItemReferencedTag = false;
			if (null != item.Tag)
			{
				lbItemReferencedTag = (Boolean)item.Tag;
			}
			if (lbItemReferencedTag)
			{
				e.NewValue = e.CurrentValue;
			}
		}

		private void listViewSites_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Same rule as for profiles: a site tagged true keeps its current check state.
			ListViewItem item = listViewSites.Items[e.Index];
			Boolean lbItemReferencedTag = false;
			if (null != item.Tag)
			{
				lbItemReferencedTag = (Boolean)item.Tag;
			}
			if (lbItemReferencedTag)
			{
				e.NewValue = e.CurrentValue;
			}
		}


		#region Overload methods
		/// <summary>
		/// Returns false, with nothing written, when a standard account's password and confirmation
		/// differ. Exceptions from Update or from link changes are logged with the audit message in
		/// progress and thrown again, so the language and preference steps after the try block do
		/// not run.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			ResourceManager loResourceManager = new ResourceManager();
			MibeVio.UMAPI.BLEItemUMAPIUser loUser = (BLEItemUMAPIUser)item;
			// Check password and its confirmation is same
			if (loUser.AuthenticationType == UMAPILib.UmapiEnums.UmapiUserAuthenticationType.eSTANDARD)
			{
				// Two empty fields compare equal, so leaving both blank passes this check.
				if (textBoxPassword.Text != textBoxPasswordConfirmation.Text)
				{
					String lsTitle = loResourceManager.GetString("error");
					String lsMsg = loResourceManager.GetString("msg_wrong_password");
					MessageBox.Show(this, lsMsg, lsTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}

			UmapiEnums.UmapiSecurityLevelEnum lxSecurityLevel;
			// The checked radio gives the level; with none checked the level is eUNDEFINED.
			if (radioButtonSecurityLevelAdmin1.Checked)
			{
				lxSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR;
			}
			else if (radioButtonSecurityLevelAdmin2.Checked)
			{
				lxSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED;
			}
			else if (radioButtonSecurityLevelUser.Checked)
			{
				lxSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.eUSER;
			}
			else
			{
				lxSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED;
			}

			// The language value is written as at least two uppercase hex digits, for example 9
			// becomes "09" and 0x0C becomes "0C".
			string lsLang = string.Format("{0:X2}", comboBoxLang.Lang);
			// The security-level text is looked up under a key such as "SecurityLevel.eUSER",
			// built from the enum's name.
			string lsAuditMessage = string.Format("{0} '{1}' ({2})", loResourceManager.GetString("UMAPIUpdateUser"), loUser.Name, loResourceManager.GetString(string.Format("{0}.{1}","SecurityLevel", lxSecurityLevel.ToString())));
			try
			{
				#region Update user
				// Validity: the picker's date without its time, or MinValue when unticked. Lock:
				// MinValue when unticked, MaxValue when permanent, and otherwise the picker value
				// including its time. Two-factor authentication is sent as "1" or "0".
				loUser.Update(
					checkBoxValidityPeriod.Checked ? dateTimePickerValidityPeriod.Value.Date : DateTime.MinValue,
					checkBoxLockedUntil.Checked ? checkBoxLockedPermanently.Checked ? DateTime.MaxValue : dateTimePickerLockedUntil.Value : DateTime.MinValue,
					lxSecurityLevel,
					textBoxPassword.Text,
					textBoxDescription.Text,
					textBoxEmail.Text,
					lsLang,
					checkBoxTwoFactorAuth.Checked ? "1" : "0");

				// The update is logged only after Update returns without throwing.
				LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(lsAuditMessage);
				#endregion

				#region Update profiles
				// If it's not a virtual user
				if (!loUser.Virtual)
				{
					BLEItemUMAPIProfiles profiles = m_BLE.Profiles;
					BLEItemUMAPIProfiles loUserProfiles = loUser.Profiles;
					UmapiEnums.UmapiProfileKindEnum lxProfileKind = UmapiEnums.UmapiProfileKindEnum.ePROFILE;
					ListView lvProfiles = this.listViewProfiles;
					// The loop makes two passes: first over profiles, then, after the variables
					// are swapped at the bottom, over sites. The check on eSITE stops it after the
					// second pass.
					for (; ; )
					{
						foreach (ListViewItem lvi in lvProfiles.Items)
						{
							string lsKey = (string)BLEItemUMAPIProfile.GetKey(lvi.Text, lxProfileKind);
							// The profile is found in the full collection from m_BLE by the same
							// key built in OnSelectItem.
							BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)profiles[new BLEItemKey(lsKey)];
							if (lvProfiles.CheckedItems.Contains(lvi))
							{
								// In restricted mode a restricted administrator only validates
								// links: checked items whose status is eLINKED are added, and
								// checked eLINKED_ALL items are left alone.
								if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.CountSecurityLevel && UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.User.SecurityLevel)
								{

									UmapiEnums.UmapiUserProfileLinkStatusEnum lxLinkStatus = loUser.GetProfileLinkStatus((string)profile.Name, lxProfileKind);
									if (UmapiEnums.UmapiUserProfileLinkStatusEnum.eLINKED == lxLinkStatus)
									{
										lsAuditMessage = string.Format(loResourceManager.GetString("Audit.UMAPIValidateUserToProfile"), loUser.Name, (string)profile.Name + " -> " + profile.ProfileKind.ToString());
										profile.AddUser(loUser);
										LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(lsAuditMessage);
									}
								}
								else
								{
									// In other modes a checked item is added only when the user
									// does not already hold it, so unchanged links are not added
									// or logged twice.
									if (!loUserProfiles.Contains(new BLEItemKey(lsKey)))
									{
										lsAuditMessage = string.Format(loResourceManager.GetString("Audit.UMAPIAddUserToProfile"), loUser.Name, (string)profile.Name + " -> " + profile.ProfileKind.ToString());
										profile.AddUser(loUser);
										LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(lsAuditMessage);
									}
								}
							}
							else
							{
								// An unchecked item the user currently holds is removed. The audit
								// text says revoke for a restricted administrator and delete
								// otherwise.
								if (loUserProfiles.Contains(new BLEItemKey(lsKey)))
								{
									if (UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.CountSecurityLevel && UmapiEnums.UmapiSecurityLevelEnum.eADMINISTRATOR_RESTRICTED == m_BLE.User.SecurityLevel)
									{
										lsAuditMessage = string.Format(loResourceManager.GetString("Audit.UMAPIRevokeUserFromProfile"), loUser.Name, (string)profile.Name + " -> " + profile.ProfileKind.ToString());
									}
									else
									{
										lsAuditMessage = string.Format(loResourceManager.GetString("Audit.UMAPIDeleteUserFromProfile"), loUser.Name, (string)profile.Name + " -> " + profile.ProfileKind.ToString());
									}
									profile.RemoveUser(loUser);
									LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(lsAuditMessage);
								}

							}
						}
						if (UmapiEnums.UmapiProfileKindEnum.eSITE == lxProfileKind)
						{
							break;
						}
						profiles = m_BLE.Sites;
						loUserProfiles = loUser.Sites;
						lxProfileKind = UmapiEnums.UmapiProfileKindEnum.eSITE;
						lvProfiles = this.listViewSites;
					}
				}
				#endregion
			}
			catch (Exception e)
			{
				// lsAuditMessage still holds the message for the step that failed, so the error
				// entry names the operation that was in progress.
				LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", lsAuditMessage, e.Message));
				throw e;
			}
			LoggedUser loLoggedUser = LoggedUser.GetInstance();
			// When the edited user is the logged-in user, the session language changes to the new
			// hex code at once.
			if ((string)loUser.Name == loLoggedUser.UserName)
			{
				loLoggedUser.Lang = lsLang;
			}

			// Saves the combo selection so the constructor's Load call offers it next time.
			UserPreferences loUserPreferences = new UserPreferences();
			loUserPreferences.Save(comboBoxLang);

			return true;
		}
		#endregion

		#region Event handling
		/// <summary>
		/// Any edit to the password clears the confirmation and removes the policy tooltip. The
		/// confirmation field is enabled only when the password is not empty, and OK stays disabled
		/// until textBoxPasswordConfirmation_Enter accepts the password.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, EventArgs e)
		{
			toolTip.Hide(textBoxPasswordConfirmation);
			toolTip.RemoveAll();
			textBoxPasswordConfirmation.Text = "";
			textBoxPasswordConfirmation.Enabled = (0 < textBoxPassword.Text.Length);
			linkLabelOK.Enabled = false;
		}

		private void textBoxPasswordConfirmation_Enter(object sender, EventArgs e)
		{
			String lsMessage = "";
			// The policy receives the password and UserCode and fills lsMessage on failure. The
			// balloon then appears just below the password box with a very long display time, and
			// focus returns there.
			if (!UMAPILib.PasswordPolicy.ValidatePassword(textBoxPassword.Text, UserCode, ref lsMessage))
			{
				linkLabelOK.Enabled = false;
				textBoxPasswordConfirmation.Enabled = false;
				toolTip.ToolTipIcon = ToolTipIcon.Warning;
				toolTip.IsBalloon = true;
				toolTip.ToolTipTitle = UMAPILib.PasswordPolicy.MESSAGE_WARNING_PASSWORD_POLICY_FAILED;
				toolTip.Show(lsMessage, textBoxPassword, 0, textBoxPassword.Size.Height, 1000000000);
				toolTip.Show(lsMessage, textBoxPassword, 0, textBoxPassword.Size.Height, 1000000000);
				textBoxPassword.Focus();
				return;
			}
			// On success the balloon is removed and both OK and the confirmation field are enabled
			// again.
			toolTip.Hide(textBoxPassword);
			toolTip.RemoveAll();

			linkLabelOK.Enabled = true;
			textBoxPasswordConfirmation.Enabled = true;

		}

		private void checkBoxValidityPeriod_CheckedChanged(object sender, EventArgs e)
		{
			// Ticking the box enables the number, unit, date and labels together; OnAction ignores
			// the date while the box is unticked.
			numericUpDownValidityPeriod.Enabled = checkBoxValidityPeriod.Checked;
			comboBoxValidityPeriod.Enabled = checkBoxValidityPeriod.Checked;
			dateTimePickerValidityPeriod.Enabled = checkBoxValidityPeriod.Checked;
			labelValidityPeriodUntil.Enabled = checkBoxValidityPeriod.Checked;
			labelValidityPeriod.Enabled = checkBoxValidityPeriod.Checked;
		}

		private void numericUpDownValidityPeriod_ValueChanged(object sender, EventArgs e)
		{
			// This handler serves both the number and the unit combo. The date picker's handler is
			// detached while the date is set, otherwise it would recompute the number and unit
			// from the date it just received.
			dateTimePickerValidityPeriod.ValueChanged -= new System.EventHandler(this.dateTimePickerValidityPeriod_ValueChanged);
			// For example, unit index 1 (week) with value 2 gives today plus 14 days, and index 3
			// (month) with value 1 uses AddMonths, which ends on the last valid day of the month.
			// With no unit selected (index -1) the date is not changed.
			switch (comboBoxValidityPeriod.SelectedIndex)
			{
				case 0x0: // Day
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)numericUpDownValidityPeriod.Value);
						break;
					}
				case 0x1: // Week
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)numericUpDownValidityPeriod.Value * 7.0);
						break;
					}
				case 0x2: // 10 days
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)numericUpDownValidityPeriod.Value * 10.0);
						break;
					}
				case 0x3: // Month
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddMonths((int)numericUpDownValidityPeriod.Value);
						break;
					}
				case 0x4: // Quarter
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddMonths((int)numericUpDownValidityPeriod.Value * 3);
						break;
					}
				case 0x5: // Year
					{
						dateTimePickerValidityPeriod.Value = DateTime.Today.AddYears((int)numericUpDownValidityPeriod.Value);
						break;
					}
			}
			dateTimePickerValidityPeriod.ValueChanged += new System.EventHandler(this.dateTimePickerValidityPeriod_ValueChanged);
		}

		private void dateTimePickerValidityPeriod_ValueChanged(object sender, EventArgs e)
		{
			// The reverse mapping runs with both forward handlers detached so that setting the
			// number and unit does not rewrite the date.
			numericUpDownValidityPeriod.ValueChanged -= new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			comboBoxValidityPeriod.SelectedIndexChanged -= new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			try
			{
				// The largest unit that fits exactly is chosen. The same day and month as today
				// gives years. A month gap divisible by 3 gives quarters: for example, today 15
				// March and a picker date of 15 September next year gives 1*4 + 6/3 = 6 quarters.
				// Otherwise the result is in months.
				if (dateTimePickerValidityPeriod.Value.Day == DateTime.Today.Day)
				{
					if (dateTimePickerValidityPeriod.Value.Month == DateTime.Today.Month)
					{
						numericUpDownValidityPeriod.Value = dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year;
						comboBoxValidityPeriod.SelectedIndex = 0x5; // Year
					}
					else if ((dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month) % 3 == 0)
					{
						numericUpDownValidityPeriod.Value = ((dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year) * 4) + ((dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month) / 3);
						comboBoxValidityPeriod.SelectedIndex = 0x4; // quarter
					}
					else
					{
						numericUpDownValidityPeriod.Value = ((dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year) * 12) + (dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month);
						comboBoxValidityPeriod.SelectedIndex = 0x3; // month
					}
				}
				else
				{
					// For a different day of the month, whole days are counted. Multiples of 10
					// are tested before multiples of 7, so 70 days gives 7 ten-day units, 14 gives
					// 2 weeks, and 20 gives 2 ten-day units.
					TimeSpan span = new TimeSpan(dateTimePickerValidityPeriod.Value.Date.Ticks - DateTime.Today.Date.Ticks);
					if (span.TotalDays % 10.0 == 0.0)
					{
						numericUpDownValidityPeriod.Value = (decimal)span.TotalDays / 10;
						comboBoxValidityPeriod.SelectedIndex = 0x2; // 10 days
					}
					else if (span.TotalDays % 7.0 == 0.0)
					{
						numericUpDownValidityPeriod.Value = (decimal)span.TotalDays / 7;
						comboBoxValidityPeriod.SelectedIndex = 0x1; // week
					}
					else
					{
						numericUpDownValidityPeriod.Value = (decimal)span.TotalDays;
						comboBoxValidityPeriod.SelectedIndex = 0x0; // day
					}
				}

			}
			catch
			{
			}
			// The handlers are reattached after the try/catch, so they are restored even when
			// setting a value threw.
			numericUpDownValidityPeriod.ValueChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			comboBoxValidityPeriod.SelectedIndexChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
		}

		/// <summary>
		/// Both lock check boxes share this handler. The permanent box is usable only while a lock
		/// is ticked, and the date picker only while a lock is ticked and it is not permanent.
		/// </summary>
		private void checkBoxLockedUntil_CheckedChanged(object sender, EventArgs e)
		{
			checkBoxLockedPermanently.Enabled = checkBoxLockedUntil.Checked;
			dateTimePickerLockedUntil.Enabled = (checkBoxLockedUntil.Checked && !checkBoxLockedPermanently.Checked);
		}
		#endregion

		#region Constant variable
		/// <summary>
		/// The shared BLEUMAPI instance. It is null until the first OnSelectItem call, and OnAction
		/// reads its Profiles, Sites and security levels.
		/// </summary>
		private BLEUMAPI m_BLE;
		/// <summary>
		/// The label's original text, used as a format string with the user name as {0}.
		/// </summary>
		private String m_ConfirmationFormat;
		/// <summary>
		/// The selected user's name, passed to PasswordPolicy.ValidatePassword.
		/// </summary>
		private String UserCode = "";
		[fenvatec.Controls.RestrictedAccessControl(10010)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin1;
		[fenvatec.Controls.RestrictedAccessControl(10011)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin2;
		[fenvatec.Controls.RestrictedAccessControl(10012)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelUser;
		private System.Windows.Forms.Label labelConfirmation;
		private System.Windows.Forms.GroupBox groupBoxAuthentication;
		private System.Windows.Forms.TextBox textBoxPasswordConfirmation;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.ListView listViewProfiles;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.CheckBox checkBoxValidityPeriod;
		private System.Windows.Forms.Label labelValidityPeriodUntil;
		private System.Windows.Forms.DateTimePicker dateTimePickerValidityPeriod;
		private System.Windows.Forms.ComboBox comboBoxValidityPeriod;
		private System.Windows.Forms.NumericUpDown numericUpDownValidityPeriod;
		private System.Windows.Forms.Label labelValidityPeriod;
		private System.Windows.Forms.DateTimePicker dateTimePickerLockedUntil;
		private System.Windows.Forms.CheckBox checkBoxLockedUntil;
		private System.Windows.Forms.CheckBox checkBoxLockedPermanently;
		private System.Windows.Forms.ColumnHeader columnCode;
		private System.Windows.Forms.TabControl tabControlRolesSites;
		private System.Windows.Forms.TabPage tabPageRoles;
		private System.Windows.Forms.TabPage tabPageSites;
		private System.Windows.Forms.ListView listViewSites;
		private System.Windows.Forms.ColumnHeader columnHeader1;

		/// <summary>
		/// The form's height, taken in the constructor after the designer layout and before
		/// OnSelectItem shrinks the form.
		/// </summary>
		private int thisHeight;

		#endregion
	}
}
