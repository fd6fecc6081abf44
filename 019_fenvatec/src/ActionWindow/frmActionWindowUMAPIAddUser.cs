/*
 * Collects the data for one new user account and creates it through the user collection held in
 * ble. OnSelectItem runs first: it fetches the UMAPI object, adapts the security-level choices to
 * the existing users, and fills the role and site check lists or pre-checks the single profile the
 * window was opened on. While the form is edited, event handlers keep the password, confirmation
 * box and OK link in step with the password policy, and keep the validity date, number and unit in
 * sync. Check resolves the typed user code for the chosen authentication type. OnAction then
 * creates the user, links a Windows account into the logged user's data links, adds the user to
 * each checked role and site, writes audit entries and saves the chosen preferences.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Action window creating a new user.
	/// </summary>
	public class frmActionWindowUMAPIAddUser : frmActionWindow
	{
		/// <summary>
		/// Owns the toolTip component, so Dispose releases it together with the form.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxAuthentication;
		private System.Windows.Forms.RadioButton radioButtonAuthenticationWindows;
		private System.Windows.Forms.RadioButton radioButtonAuthenticationStandard;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textBoxPassword;
		private System.Windows.Forms.TextBox textBoxPasswordConfirmation;
		private System.Windows.Forms.GroupBox groupBoxSecurityLevel;
		private System.Windows.Forms.GroupBox groupBoxMisc;
		private System.Windows.Forms.Label labelLang;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Label labelEmail;
		private System.Windows.Forms.TextBox textBoxEmail;
		/// <summary>
		/// Both admin radio buttons and the user radio button carry RestrictedAccessControl
		/// attributes, and OnSelectItem may also hide some of them depending on the existing users.
		/// </summary>
		[fenvatec.Controls.RestrictedAccessControl(10010)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin1;
		[fenvatec.Controls.RestrictedAccessControl(10011)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelAdmin2;
		[fenvatec.Controls.RestrictedAccessControl(10012)]
		private System.Windows.Forms.RadioButton radioButtonSecurityLevelUser;
		/// <summary>
		/// Assigned in OnSelectItem and read again in OnAction, so OnSelectItem must run before
		/// OnAction.
		/// </summary>
		private MibeVio.UMAPI.BLEUMAPI ble;
		private System.Windows.Forms.Panel panelUser;
		private System.Windows.Forms.Label labelUser;
		private fenvatec.Controls.ComboBoxMandatory comboBoxCode;
		private System.Windows.Forms.CheckBox checkBoxDefaultPassword;
		private System.Windows.Forms.CheckBox checkBoxValidityPeriod;
		private System.Windows.Forms.Label labelValidityPeriodUntil;
		private System.Windows.Forms.DateTimePicker dateTimePickerValidityPeriod;
		private System.Windows.Forms.ComboBox comboBoxValidityPeriod;
		private System.Windows.Forms.NumericUpDown numericUpDownValidityPeriod;
		private System.Windows.Forms.Label labelValidityPeriod;
		private System.Windows.Forms.Label labelConfirmPassword;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.LinkLabel linkLabelWarningPassword;
		private System.Windows.Forms.LinkLabel linkLabelWarningConfirmation;
		private System.Windows.Forms.RadioButton radioButtonAuthenticationLDAP;
		private System.Windows.Forms.LinkLabel linkLabelSearchLDAPUser;
		/// <summary>
		/// ListViews with CheckBoxes enabled. Each item's ForeColor marks its state: grey for
		/// privileged or LOCADMIN profiles, red when the grant status is not allowed.
		/// </summary>
		private System.Windows.Forms.ListView checkedListBoxProfiles;
		private System.Windows.Forms.ListView checkedListBoxSites;
		private System.Windows.Forms.TabControl tabControlRolesSites;
		private System.Windows.Forms.TabPage tabPageRoles;
		private System.Windows.Forms.TabPage tabPageSites;
		private System.Windows.Forms.CheckBox checkBoxX509;
		private System.Windows.Forms.ColumnHeader columnCode;
		private System.Windows.Forms.ColumnHeader columnCodeS;
		private System.Windows.Forms.CheckBox checkBoxTwoFactorAuth;
		private System.Windows.Forms.RadioButton radioButtonAuthenticationSageId;
		private fenvatec.Controls.ComboBoxLang comboBoxLang;

		public frmActionWindowUMAPIAddUser()
		{
			InitializeComponent();

			// Keeps the expiry picker from going back before today, so a new account cannot start
			// out already expired.
			this.dateTimePickerValidityPeriod.MinDate = DateTime.Today;
			// The language list is filled here, before the saved language preference below is
			// applied to it.
			this.comboBoxLang.LoadLangs(MibeVio.UMAPI.BLEItemUMAPIUser.AvailableLangs);
			this.textBoxPassword.PasswordChar = '*';
			this.textBoxPasswordConfirmation.PasswordChar = '*';

			// Restores the language and authentication choices saved by OnAction. OnAction saves
			// them only after a user has been created without error.
			UserPreferences userPreferences = new UserPreferences();
			userPreferences.Load(this.comboBoxLang);
			userPreferences.Load(this.radioButtonAuthenticationWindows);
			userPreferences.Load(this.radioButtonAuthenticationStandard);
			userPreferences.Load(this.radioButtonAuthenticationLDAP);
			userPreferences.Load(this.radioButtonAuthenticationSageId);

			if (GarteRia.LoggedUser.GetInstance().SOXCompliant)
			{
				// Remove Authentication GroupBox for SOX compliant environment
				this.groupBoxAuthentication.Visible = false;
				this.groupBoxAuthentication.Enabled = false;
				// The hidden group box leaves a gap, so the form shrinks by its height.
				// Authentication then stays on the designer default (Windows) or on the restored
				// preference.
				this.Height -= this.groupBoxAuthentication.Height;
			}
			// Brings the password controls and the user code list in line with whichever
			// authentication button ended up checked.
			this.EnableAuthenticationButtons();
            this.InitializeComboBoxCode();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIAddUser));
			this.groupBoxAuthentication = new System.Windows.Forms.GroupBox();
			this.radioButtonAuthenticationSageId = new System.Windows.Forms.RadioButton();
			this.checkBoxX509 = new System.Windows.Forms.CheckBox();
			this.checkBoxTwoFactorAuth = new System.Windows.Forms.CheckBox();
			this.radioButtonAuthenticationLDAP = new System.Windows.Forms.RadioButton();
			this.linkLabelWarningConfirmation = new System.Windows.Forms.LinkLabel();
			this.linkLabelWarningPassword = new System.Windows.Forms.LinkLabel();
			this.checkBoxDefaultPassword = new System.Windows.Forms.CheckBox();
			this.textBoxPasswordConfirmation = new System.Windows.Forms.TextBox();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.labelConfirmPassword = new System.Windows.Forms.Label();
			this.labelPassword = new System.Windows.Forms.Label();
			this.radioButtonAuthenticationStandard = new System.Windows.Forms.RadioButton();
			this.radioButtonAuthenticationWindows = new System.Windows.Forms.RadioButton();
			this.groupBoxSecurityLevel = new System.Windows.Forms.GroupBox();
			this.radioButtonSecurityLevelUser = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin2 = new System.Windows.Forms.RadioButton();
			this.radioButtonSecurityLevelAdmin1 = new System.Windows.Forms.RadioButton();
			this.groupBoxMisc = new System.Windows.Forms.GroupBox();
			this.checkBoxValidityPeriod = new System.Windows.Forms.CheckBox();
			this.labelValidityPeriodUntil = new System.Windows.Forms.Label();
			this.dateTimePickerValidityPeriod = new System.Windows.Forms.DateTimePicker();
			this.comboBoxValidityPeriod = new System.Windows.Forms.ComboBox();
			this.numericUpDownValidityPeriod = new System.Windows.Forms.NumericUpDown();
			this.comboBoxLang = new fenvatec.Controls.ComboBoxLang();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelEmail = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelLang = new System.Windows.Forms.Label();
			this.labelValidityPeriod = new System.Windows.Forms.Label();
			this.panelUser = new System.Windows.Forms.Panel();
			this.tabControlRolesSites = new System.Windows.Forms.TabControl();
			this.tabPageRoles = new System.Windows.Forms.TabPage();
			this.checkedListBoxProfiles = new System.Windows.Forms.ListView();
			this.columnCode = new System.Windows.Forms.ColumnHeader();
			this.tabPageSites = new System.Windows.Forms.TabPage();
			this.checkedListBoxSites = new System.Windows.Forms.ListView();
			this.columnCodeS = new System.Windows.Forms.ColumnHeader();
			this.linkLabelSearchLDAPUser = new System.Windows.Forms.LinkLabel();
			this.comboBoxCode = new fenvatec.Controls.ComboBoxMandatory();
			this.labelUser = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.clientSpace.SuspendLayout();
			this.groupBoxAuthentication.SuspendLayout();
			this.groupBoxSecurityLevel.SuspendLayout();
			this.groupBoxMisc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidityPeriod)).BeginInit();
			this.panelUser.SuspendLayout();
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
			this.clientSpace.BackColor = System.Drawing.Color.White;
			this.clientSpace.Controls.Add(this.groupBoxMisc);
			this.clientSpace.Controls.Add(this.groupBoxSecurityLevel);
			this.clientSpace.Controls.Add(this.groupBoxAuthentication);
			this.clientSpace.Controls.Add(this.panelUser);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// groupBoxAuthentication
			// 
			this.groupBoxAuthentication.Controls.Add(this.radioButtonAuthenticationSageId);
			this.groupBoxAuthentication.Controls.Add(this.checkBoxX509);
			this.groupBoxAuthentication.Controls.Add(this.checkBoxTwoFactorAuth);
			this.groupBoxAuthentication.Controls.Add(this.radioButtonAuthenticationLDAP);
			this.groupBoxAuthentication.Controls.Add(this.linkLabelWarningConfirmation);
			this.groupBoxAuthentication.Controls.Add(this.linkLabelWarningPassword);
			this.groupBoxAuthentication.Controls.Add(this.checkBoxDefaultPassword);
			this.groupBoxAuthentication.Controls.Add(this.textBoxPasswordConfirmation);
			this.groupBoxAuthentication.Controls.Add(this.textBoxPassword);
			this.groupBoxAuthentication.Controls.Add(this.labelConfirmPassword);
			this.groupBoxAuthentication.Controls.Add(this.labelPassword);
			this.groupBoxAuthentication.Controls.Add(this.radioButtonAuthenticationStandard);
			this.groupBoxAuthentication.Controls.Add(this.radioButtonAuthenticationWindows);
			resources.ApplyResources(this.groupBoxAuthentication, "groupBoxAuthentication");
			this.groupBoxAuthentication.Name = "groupBoxAuthentication";
			this.groupBoxAuthentication.TabStop = false;
			// 
			// radioButtonAuthenticationSageId
			// 
			resources.ApplyResources(this.radioButtonAuthenticationSageId, "radioButtonAuthenticationSageId");
			this.radioButtonAuthenticationSageId.Name = "radioButtonAuthenticationSageId";
			this.radioButtonAuthenticationSageId.CheckedChanged += new System.EventHandler(this.radioButtonAuthenticationSageId_CheckedChanged);
			// 
			// checkBoxX509
			// 
			resources.ApplyResources(this.checkBoxX509, "checkBoxX509");
			this.checkBoxX509.Name = "checkBoxX509";
			this.checkBoxX509.UseVisualStyleBackColor = true;
			// 
			// checkBoxTwoFactorAuth
			// 
			resources.ApplyResources(this.checkBoxTwoFactorAuth, "checkBoxTwoFactorAuth");
			this.checkBoxTwoFactorAuth.Name = "checkBoxTwoFactorAuth";
			this.checkBoxTwoFactorAuth.UseVisualStyleBackColor = true;
			// 
			// radioButtonAuthenticationLDAP
			// 
			resources.ApplyResources(this.radioButtonAuthenticationLDAP, "radioButtonAuthenticationLDAP");
			this.radioButtonAuthenticationLDAP.Name = "radioButtonAuthenticationLDAP";
			this.radioButtonAuthenticationLDAP.CheckedChanged += new System.EventHandler(this.radioButtonAuthenticationLDAP_CheckedChanged);
			// 
			// linkLabelWarningConfirmation
			// 
			resources.ApplyResources(this.linkLabelWarningConfirmation, "linkLabelWarningConfirmation");
			this.linkLabelWarningConfirmation.LinkColor = System.Drawing.Color.Orange;
			this.linkLabelWarningConfirmation.Name = "linkLabelWarningConfirmation";
			this.linkLabelWarningConfirmation.TabStop = true;
			this.linkLabelWarningConfirmation.VisitedLinkColor = System.Drawing.Color.Orange;
			// 
			// linkLabelWarningPassword
			// 
			resources.ApplyResources(this.linkLabelWarningPassword, "linkLabelWarningPassword");
			this.linkLabelWarningPassword.LinkColor = System.Drawing.Color.Orange;
			this.linkLabelWarningPassword.Name = "linkLabelWarningPassword";
			this.linkLabelWarningPassword.TabStop = true;
			this.linkLabelWarningPassword.VisitedLinkColor = System.Drawing.Color.Orange;
			// 
			// checkBoxDefaultPassword
			// 
			resources.ApplyResources(this.checkBoxDefaultPassword, "checkBoxDefaultPassword");
			this.checkBoxDefaultPassword.Name = "checkBoxDefaultPassword";
			this.checkBoxDefaultPassword.CheckedChanged += new System.EventHandler(this.checkBoxDefaultPassword_CheckedChanged);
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
			// labelConfirmPassword
			// 
			resources.ApplyResources(this.labelConfirmPassword, "labelConfirmPassword");
			this.labelConfirmPassword.Name = "labelConfirmPassword";
			// 
			// labelPassword
			// 
			resources.ApplyResources(this.labelPassword, "labelPassword");
			this.labelPassword.Name = "labelPassword";
			// 
			// radioButtonAuthenticationStandard
			// 
			resources.ApplyResources(this.radioButtonAuthenticationStandard, "radioButtonAuthenticationStandard");
			this.radioButtonAuthenticationStandard.Name = "radioButtonAuthenticationStandard";
			this.radioButtonAuthenticationStandard.CheckedChanged += new System.EventHandler(this.radioButtonAuthenticationStandard_CheckedChanged);
			// 
			// radioButtonAuthenticationWindows
			// 
			this.radioButtonAuthenticationWindows.Checked = true;
			resources.ApplyResources(this.radioButtonAuthenticationWindows, "radioButtonAuthenticationWindows");
			this.radioButtonAuthenticationWindows.Name = "radioButtonAuthenticationWindows";
			this.radioButtonAuthenticationWindows.TabStop = true;
			this.radioButtonAuthenticationWindows.CheckedChanged += new System.EventHandler(this.radioButtonAuthenticationWindows_CheckedChanged);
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
			this.groupBoxMisc.Controls.Add(this.checkBoxValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.labelValidityPeriodUntil);
			this.groupBoxMisc.Controls.Add(this.dateTimePickerValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.comboBoxValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.numericUpDownValidityPeriod);
			this.groupBoxMisc.Controls.Add(this.comboBoxLang);
			this.groupBoxMisc.Controls.Add(this.textBoxDescription);
			this.groupBoxMisc.Controls.Add(this.labelDescription);
			this.groupBoxMisc.Controls.Add(this.labelEmail);
			this.groupBoxMisc.Controls.Add(this.textBoxEmail);
			this.groupBoxMisc.Controls.Add(this.labelLang);
			this.groupBoxMisc.Controls.Add(this.labelValidityPeriod);
			resources.ApplyResources(this.groupBoxMisc, "groupBoxMisc");
			this.groupBoxMisc.Name = "groupBoxMisc";
			this.groupBoxMisc.TabStop = false;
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
			// comboBoxLang
			// 
			resources.ApplyResources(this.comboBoxLang, "comboBoxLang");
			this.comboBoxLang.Lang = 0;
			this.comboBoxLang.Langs = null;
			this.comboBoxLang.Name = "comboBoxLang";
			// 
			// textBoxDescription
			// 
			resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
			this.textBoxDescription.Name = "textBoxDescription";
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
			// labelValidityPeriod
			// 
			resources.ApplyResources(this.labelValidityPeriod, "labelValidityPeriod");
			this.labelValidityPeriod.Name = "labelValidityPeriod";
			// 
			// panelUser
			// 
			this.panelUser.BackColor = System.Drawing.SystemColors.Window;
			this.panelUser.Controls.Add(this.tabControlRolesSites);
			this.panelUser.Controls.Add(this.linkLabelSearchLDAPUser);
			this.panelUser.Controls.Add(this.comboBoxCode);
			this.panelUser.Controls.Add(this.labelUser);
			resources.ApplyResources(this.panelUser, "panelUser");
			this.panelUser.Name = "panelUser";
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
			this.tabPageRoles.BackColor = System.Drawing.Color.Transparent;
			this.tabPageRoles.Controls.Add(this.checkedListBoxProfiles);
			resources.ApplyResources(this.tabPageRoles, "tabPageRoles");
			this.tabPageRoles.Name = "tabPageRoles";
			// 
			// checkedListBoxProfiles
			// 
			this.checkedListBoxProfiles.BackColor = System.Drawing.Color.White;
			this.checkedListBoxProfiles.CheckBoxes = true;
			this.checkedListBoxProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnCode});
			resources.ApplyResources(this.checkedListBoxProfiles, "checkedListBoxProfiles");
			this.checkedListBoxProfiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.checkedListBoxProfiles.Name = "checkedListBoxProfiles";
			this.checkedListBoxProfiles.UseCompatibleStateImageBehavior = false;
			this.checkedListBoxProfiles.View = System.Windows.Forms.View.Details;
			// 
			// columnCode
			// 
			resources.ApplyResources(this.columnCode, "columnCode");
			// 
			// tabPageSites
			// 
			this.tabPageSites.BackColor = System.Drawing.Color.Transparent;
			this.tabPageSites.Controls.Add(this.checkedListBoxSites);
			resources.ApplyResources(this.tabPageSites, "tabPageSites");
			this.tabPageSites.Name = "tabPageSites";
			// 
			// checkedListBoxSites
			// 
			this.checkedListBoxSites.BackColor = System.Drawing.Color.White;
			this.checkedListBoxSites.CheckBoxes = true;
			this.checkedListBoxSites.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnCodeS});
			resources.ApplyResources(this.checkedListBoxSites, "checkedListBoxSites");
			this.checkedListBoxSites.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.checkedListBoxSites.Name = "checkedListBoxSites";
			this.checkedListBoxSites.UseCompatibleStateImageBehavior = false;
			this.checkedListBoxSites.View = System.Windows.Forms.View.Details;
			// 
			// columnCodeS
			// 
			resources.ApplyResources(this.columnCodeS, "columnCode");
			// 
			// linkLabelSearchLDAPUser
			// 
			this.linkLabelSearchLDAPUser.ActiveLinkColor = System.Drawing.Color.Blue;
			resources.ApplyResources(this.linkLabelSearchLDAPUser, "linkLabelSearchLDAPUser");
			this.linkLabelSearchLDAPUser.Name = "linkLabelSearchLDAPUser";
			this.linkLabelSearchLDAPUser.TabStop = true;
			this.linkLabelSearchLDAPUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkUserUAW_LinkClicked);
			// 
			// comboBoxCode
			// 
			this.comboBoxCode.BackColor = System.Drawing.Color.White;
			this.comboBoxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			resources.ApplyResources(this.comboBoxCode, "comboBoxCode");
			this.comboBoxCode.MaxLength = 0;
			this.comboBoxCode.Name = "comboBoxCode";
			this.comboBoxCode.Regex = null;
			this.comboBoxCode.SelectedIndex = -1;
			this.comboBoxCode.Sorted = false;
			this.comboBoxCode.TextChanged += new System.EventHandler(this.comboBoxCode_TextChanged);
			// 
			// labelUser
			// 
			resources.ApplyResources(this.labelUser, "labelUser");
			this.labelUser.Name = "labelUser";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIAddUser";
			this.Load += new System.EventHandler(this.frmActionWindowUMAPIAddUser_Load);
			this.clientSpace.ResumeLayout(false);
			this.groupBoxAuthentication.ResumeLayout(false);
			this.groupBoxAuthentication.PerformLayout();
			this.groupBoxSecurityLevel.ResumeLayout(false);
			this.groupBoxMisc.ResumeLayout(false);
			this.groupBoxMisc.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownValidityPeriod)).EndInit();
			this.panelUser.ResumeLayout(false);
			this.panelUser.PerformLayout();
			this.tabControlRolesSites.ResumeLayout(false);
			this.tabPageRoles.ResumeLayout(false);
			this.tabPageSites.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Prepares the form for the item the window was opened on. It fixes the allowed security
		/// levels, refuses to continue when no roles exist, and fills or pre-checks the role and
		/// site lists.
		/// </summary>
		protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
		{
			// Cached in the field for OnAction.
			ble = MibeVio.UMAPI.BLEUMAPI.GetInstance();

			// item is a profile to add the new user to, otherwise (any user) it is null
			MibeVio.UMAPI.BLEItemUMAPIProfile profile = null;
			MibeVio.UMAPI.BLEItemUMAPIUsers users = ble.Users;
			// Uses an exact type comparison, so only an item whose runtime type is exactly
			// BLEItemUMAPIProfile sets profile. Any other item leaves both lists open for free
			// choice.
			if (item.GetType().Equals(typeof(MibeVio.UMAPI.BLEItemUMAPIProfile)))
				profile = (MibeVio.UMAPI.BLEItemUMAPIProfile)item;

			// Enable checkbox controls for allowed (or unknown) permission status
			checkedListBoxProfiles.Enabled = true;
			checkedListBoxSites.Enabled = true;

			// When CountSecurityLevel and the logged user's own level are both ADMIN_2, the role
			// and site lists and their tab control are disabled, so no memberships can be picked
			// here.
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN_2 == ble.CountSecurityLevel &&
				UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN_2 == ble.User.SecurityLevel)
			{
				checkedListBoxProfiles.Enabled = false;
				checkedListBoxSites.Enabled = false;
				this.tabControlRolesSites.Enabled = false;
			}

			// The Admin2 option is removed and the User button moves into its slot. The security
			// group box and the form each shrink by one button height, and the misc group box
			// moves up by the same amount, so no gap is left.
			if (UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN_1 == ble.CountSecurityLevel)
			{
				// Remove this option as no Master admin (LOCADMIN) in the database
				this.radioButtonSecurityLevelAdmin2.Visible = false;
				this.radioButtonSecurityLevelUser.Top = this.radioButtonSecurityLevelAdmin2.Top;
				this.groupBoxSecurityLevel.Height -= this.radioButtonSecurityLevelAdmin2.Height;
				this.groupBoxMisc.Top -= this.radioButtonSecurityLevelAdmin2.Height;
				this.Height -= this.radioButtonSecurityLevelAdmin2.Height;
				// With no users at all, the first account has to be an Admin1, so that option is
				// checked and the User option is hidden.
				if (ble.Users.Count == 0)
				{
					// force choice as administrator 1
					this.radioButtonSecurityLevelAdmin1.Checked = true;
					this.radioButtonSecurityLevelUser.Visible = false;
				}
			}
			else if (ble.Users.Count == 0)
			{
				// force choice as administrator 1
				this.radioButtonSecurityLevelAdmin1.Checked = true;
				// In this branch no users exist and CountSecurityLevel is not ADMIN_1, so only
				// Admin1 stays visible and checked.
				this.radioButtonSecurityLevelAdmin2.Visible = false;
				this.radioButtonSecurityLevelUser.Visible = false;
			}

			// Throws before any list is filled, using the localized msg_no_roles text, so the
			// window cannot add a user while zero roles exist.
			if (0 == ble.Profiles.Count)
			{
				ResourceManager resources = new ResourceManager();
				string message = resources.GetString("msg_no_roles");

				throw new Exception(resources.GetString("fenvatec"), message);
			}

			// CheckedListBoxRoles
			if (null == profile)
			{
				// Lists every role by name. Privileged and LOCADMIN roles are drawn grey with Tag
				// set to true. A role whose grant status is not allowed is drawn red, and that
				// colour overrides the grey.
				foreach (MibeVio.UMAPI.BLEItemUMAPIProfile profileItem in ble.Profiles)
				{
					System.Windows.Forms.ListViewItem lvItem = this.checkedListBoxProfiles.Items.Add(profileItem.Name);
					if (profileItem.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.USER_PROFILE_TYPE_PRIVILEGED ||
						profileItem.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.USER_PROFILE_TYPE_LOCADMIN)
					{
						lvItem.ForeColor = System.Drawing.SystemColors.GrayText;
						lvItem.Tag = true;
					}

					// The ItemChecked handlers compare against Color.Red exactly, so this colour
					// is what blocks checking the item.
					if (profileItem.GrantStatusC != UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.PERMISSION_ALLOWED)
					{
						lvItem.ForeColor = System.Drawing.Color.Red;
					}
				}

				// Sites
				foreach (MibeVio.UMAPI.BLEItemUMAPIProfile profileItem in ble.Sites)
				{
					// Sites go through the same grey and red rules as roles, and they are read as
					// BLEItemUMAPIProfile too.
					System.Windows.Forms.ListViewItem lvItem = this.checkedListBoxSites.Items.Add(profileItem.Name);
					if (profileItem.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.USER_PROFILE_TYPE_PRIVILEGED ||
						profileItem.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.USER_PROFILE_TYPE_LOCADMIN)
					{
						lvItem.ForeColor = System.Drawing.SystemColors.GrayText;
						lvItem.Tag = true;
					}

					if (profileItem.GrantStatusC != UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.PERMISSION_ALLOWED)
					{
						lvItem.ForeColor = System.Drawing.Color.Red;
					}
				}
			}
			else if (profile.ProfileKind == UMAPILib.UmapiEnums.UmapiProfileKindEnum.PROFILEKIND_SINGLE)
			{
				// A role item goes in checked and locked, and the sites tab is removed, so the new
				// user joins exactly this role. Profiles of any other kind leave both lists empty.
				this.checkedListBoxProfiles.Items.Add((string)profile);
				this.checkedListBoxProfiles.Items[0].Checked = true;
				this.checkedListBoxProfiles.Enabled = false; // the checked RADIO buttons and can't be unchecked anyway
				this.tabControlRolesSites.TabPages.Remove(this.tabPageSites);
			}
			else if (UMAPILib.UmapiEnums.UmapiProfileKindEnum.PROFILEKIND_SITE == profile.ProfileKind)
			{
				// Same pattern for a site item: it goes in checked and locked, and the roles tab
				// is removed.
				this.checkedListBoxSites.Items.Add((string)profile);
				this.checkedListBoxSites.Items[0].Checked = true;
				this.checkedListBoxSites.Enabled = false; // the checked RADIO buttons and can't be unchecked anyway
				this.tabControlRolesSites.TabPages.Remove(this.tabPageRoles);
			}

			// LDAP authentication can be chosen only when a custom LDAP server is configured.
			this.radioButtonAuthenticationLDAP.Enabled = UMAPILib.CNTSecurity.UseCustomLDAPServer;
		}

		/// <summary>
		/// Builds the account from the form and returns true once everything has been stored. It
		/// returns false, creating nothing, only when a standard password and its confirmation
		/// differ. Any exception raised later is logged and thrown again.
		/// </summary>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			ResourceManager resources = new ResourceManager();

			if (this.radioButtonAuthenticationStandard.Checked)
			{
				if (this.textBoxPassword.Text != this.textBoxPasswordConfirmation.Text)
				{
					string title = resources.GetString("error");
					string msg = resources.GetString("msg_wrong_password");
					MessageBox.Show(this, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return false;
				}
			}
			// Normalizes the code before it is used as the account name, the audit text and the
			// lookup key. For example " abc " becomes "ABC".
			this.comboBoxCode.Text = this.comboBoxCode.Text.Trim().ToUpper();

			// Authentication type
			UMAPILib.UmapiEnums.UmapiUserAuthenticationType auth;
			bool isAuxiliary = false;
			// Maps the radio buttons to an authentication type. Only the Windows choice reads the
			// X509 checkbox. When none of the first three buttons is checked, the last branch
			// picks the remaining type.
			if (this.radioButtonAuthenticationWindows.Checked)
			{
				auth = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_SSO;
				isAuxiliary = this.checkBoxX509.Checked;
			}
			else if (this.radioButtonAuthenticationLDAP.Checked)
			{
				auth = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_LDAP;
			}
			else if (this.radioButtonAuthenticationStandard.Checked)
			{
				auth = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_UMADMIN;
			}
			else
			{
				auth = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_SAGE_ID;
			}

			// Security level
			UMAPILib.UmapiEnums.UmapiSecurityLevelEnum securityLevel;
			// Falls back to the user level when neither admin button is checked.
			if (this.radioButtonSecurityLevelAdmin1.Checked)
			{
				securityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN_1;
			}
			else if (this.radioButtonSecurityLevelAdmin2.Checked)
			{
				securityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_ADMIN_2;
			}
			else
			{
				securityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.SECURITY_LEVEL_USER;
			}

			// Audit log message
			string strAuditMsg = String.Format("{0} '{1}' ({2}, {3})",
				resources.GetString("UMAPIAddUser"),
				this.comboBoxCode.Text,
				resources.GetString(String.Format("{0}.{1}", "SecurityLevel", securityLevel.ToString())),
				auth.ToString());

			try
			{
				// Create the new user

				MibeVio.UMAPI.BLEItemUMAPIUsers users = ble.Users;

                // Without a validity period the expiry is passed as DateTime.MinValue. The
                // language goes as two uppercase hex digits, so Lang 12 becomes "0C". Two-factor
                // is passed as "1" or "0".
                users.AddUser(this.comboBoxCode.Text,
					this.checkBoxValidityPeriod.Checked ? dateTimePickerValidityPeriod.Value.Date : DateTime.MinValue,
					securityLevel, auth, isAuxiliary,
					this.textBoxPassword.Text,
					this.checkBoxDefaultPassword.Checked,
					this.textBoxDescription.Text,
					this.textBoxEmail.Text,
					String.Format("{0:X2}", this.comboBoxLang.Lang),
					false,
                    checkBoxTwoFactorAuth.Checked? "1": "0");

                // The audit entry is written only after AddUser returns without throwing.
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(strAuditMsg);

				#region NT accounts
				// Single sign-on users also need an NT account that the logged user's data links
				// can reference.
				if (UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_SSO == auth)
				{
					MibeVio.Database.BLEItemDBAccount users_db = null;
					MibeVio.Database.BLEItemNTAccount ntUser = null;
					MibeVio.Database.BLEDatabase database = MibeVio.Database.BLEDatabase.GetInstance();
					MibeVio.Database.BLEItemDataLinksGroup currentGroup = GarteRia.LoggedUser.GetInstance().DataLinksGroup;
					CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();

					// The existing NT account is found by a case-insensitive name comparison, so
					// "ABC" matches "abc".
					foreach (MibeVio.Database.BLEItemNTAccount nt in database.NTAccounts)
					{
						if (comparer.Compare(nt.Name.ToString(), this.comboBoxCode.Text) == 0)
						{
							ntUser = nt;
							break;
						}
					}
					if (null == ntUser)
					{
						try
						{
							// If AddNTAccount throws, ntUser stays null and the data-link step
							// below is skipped, while the user created above remains.
							ntUser = currentGroup.AddNTAccount(this.comboBoxCode.Text, false, false);
						}
						catch
						{ }
					}

					if (null != ntUser)
					{
						#region Add NT user to existing data links for this group

						// For each data link in the group, all references of all its DB accounts
						// are searched for the NT name. Only when none matches is the account
						// added, and then only to the link's "users" account, if it has one.
						foreach (MibeVio.Database.BLEItemDataLink linksGroup in currentGroup.DataLinks)
						{
							bool found = false;
							foreach (MibeVio.Database.BLEItemDBAccount check in linksGroup)
							{
								foreach (MibeVio.Database.BLEItemReference userdb in check)
								{
									int status = comparer.Compare(userdb.Name.ToString(), ntUser.Name.ToString());
									if (0 == status)
									{
										found = true;
										break;
									}
								}
								if (found) break;
							}
							if (!found)
							{
								users_db = linksGroup.Find("users");
								if (null != users_db)
								{
									users_db.AddReference(ntUser);
								}
							}
						}
						#endregion
					}
				}
				#endregion

				// Add the new User to the desired profiles
				string keyUser = (string)MibeVio.Types.BLEItem.GetKey(typeof(MibeVio.UMAPI.BLEItemUMAPIUser), this.comboBoxCode.Text);
				// Looks up the user just created through the key built from the normalized code.
				// The profile loops below depend on this lookup succeeding.
				MibeVio.UMAPI.BLEItemUMAPIUser userNew = (MibeVio.UMAPI.BLEItemUMAPIUser)ble.Users[new MibeVio.Types.BLEItemKey(keyUser)];

				// For each checked role item, the first role with the same name gets the new user.
				// Each addition writes its own audit entry.
				foreach (System.Windows.Forms.ListViewItem lvItem in this.checkedListBoxProfiles.CheckedItems)
				{
					foreach (MibeVio.Types.IBLEItem roleItem in ble.Profiles)
					{
						// String.Compare here is case-sensitive and culture-aware, so the item
						// text must match the role name exactly. This holds because the items were
						// filled from the same names.
						if (String.Compare(roleItem.Name, lvItem.Text) == 0)
						{
							MibeVio.UMAPI.BLEItemUMAPIProfile profileNew = (MibeVio.UMAPI.BLEItemUMAPIProfile)roleItem;
							strAuditMsg = String.Format(resources.GetString("Audit.UMAPIAddUserToProfile"), userNew.Name, profileNew.Name + " -> " + profileNew.ProfileKind.ToString());
							profileNew.AddUser(userNew);
                            GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(strAuditMsg);

							break;
						}
					}
				}

				// Sites follow the same matching and auditing as roles.
				foreach (System.Windows.Forms.ListViewItem lvItem in this.checkedListBoxSites.CheckedItems)
				{
					foreach (MibeVio.Types.IBLEItem siteItem in ble.Sites)
					{
						if (String.Compare(siteItem.Name, lvItem.Text) == 0)
						{
							MibeVio.UMAPI.BLEItemUMAPIProfile profileNew = (MibeVio.UMAPI.BLEItemUMAPIProfile)siteItem;
							strAuditMsg = String.Format(resources.GetString("Audit.UMAPIAddUserToProfile"), userNew.Name, profileNew.Name + " -> " + profileNew.ProfileKind.ToString());
							profileNew.AddUser(userNew);
                            GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(strAuditMsg);

							break;
						}
					}
				}

				// Persist user chosen preferences
				UserPreferences userPreferences = new UserPreferences();
				// Saving only on success means a failed creation keeps the previously stored
				// defaults.
				userPreferences.Save(this.comboBoxLang);
				userPreferences.Save(this.radioButtonAuthenticationWindows);
				userPreferences.Save(this.radioButtonAuthenticationStandard);
				userPreferences.Save(this.radioButtonAuthenticationLDAP);
				userPreferences.Save(this.radioButtonAuthenticationSageId);
            }
			catch (System.Exception e)
			{
                // strAuditMsg is overwritten inside the profile loops, so the error entry names
                // the last step that was started: the user creation or a particular role or site
                // assignment.
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", strAuditMsg, e.Message));

				throw e;
			}

			return true;
		}

		/// <summary>
		/// Enables the password controls to match the selected authentication type. For any type
		/// other than standard, the password controls are turned off and OK is allowed straight
		/// away.
		/// </summary>
		private void EnableAuthenticationButtons()
		{
			if (this.radioButtonAuthenticationStandard.Checked)
			{
				// The default-password option is offered only when the password policy defines a
				// non-empty default password.
				this.checkBoxDefaultPassword.Enabled = (0 < UMAPILib.PasswordPolicy.AccountsDefaultPassword.Length);
				this.textBoxPassword.Enabled = !this.checkBoxDefaultPassword.Checked;
				// The confirmation box opens only once a password has been typed, so there is
				// something to confirm. For example, an empty password leaves it disabled.
				this.textBoxPasswordConfirmation.Enabled = textBoxPassword.Enabled && (0 < textBoxPassword.Text.Length);
			}
			else
			{
				this.checkBoxDefaultPassword.Enabled = false;
				this.textBoxPassword.Enabled = false;
				this.textBoxPasswordConfirmation.Enabled = false;
				this.linkLabelOK.Enabled = true;
			}
		}

		/// <summary>
		/// CheckedChanged fires both when the button becomes checked and when it becomes unchecked,
		/// so any stale policy balloon is cleared in both cases.
		/// </summary>
		private void radioButtonAuthenticationStandard_CheckedChanged(object sender, System.EventArgs e)
		{
			this.EnableAuthenticationButtons();

			this.toolTip.Hide(this.textBoxPasswordConfirmation);
			this.toolTip.RemoveAll();

			// Switching to standard without the default password reuses the text-changed reset:
			// the confirmation is cleared and OK stays disabled until the password has been
			// validated.
			if (radioButtonAuthenticationStandard.Checked && !this.checkBoxDefaultPassword.Checked)
			{
				textBoxPassword_TextChanged(sender, e);
			}
		}

		/// <summary>
		/// Rebuilds the code list for the new choice. The search link and the X509 option follow
		/// the Windows button.
		/// </summary>
		private void radioButtonAuthenticationWindows_CheckedChanged(object sender, System.EventArgs e)
		{
			this.InitializeComboBoxCode();
			this.linkLabelSearchLDAPUser.Enabled = this.checkBoxX509.Enabled = this.radioButtonAuthenticationWindows.Checked;
		}

		private void radioButtonAuthenticationLDAP_CheckedChanged(object sender, System.EventArgs e)
		{
			this.InitializeComboBoxCode();
			this.linkLabelSearchLDAPUser.Enabled = this.radioButtonAuthenticationLDAP.Checked;
		}

		private void radioButtonAuthenticationSageId_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The ItemChecked handlers are attached in Load, not in InitializeComponent.
		/// </summary>
		private void frmActionWindowUMAPIAddUser_Load(object sender, System.EventArgs e)
		{
			this.checkedListBoxProfiles.ItemChecked += new ItemCheckedEventHandler(this.checkedListBoxProfiles_ItemChecked);
			this.checkedListBoxSites.ItemChecked += new ItemCheckedEventHandler(this.checkedListBoxSites_ItemChecked);
		}

		private void checkedListBoxProfiles_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			// A red item, whose grant status is not allowed, is unchecked as soon as it gets
			// checked, so it cannot be selected.
			if (e.Item.ForeColor == Color.Red)
				e.Item.Checked = false;
		}

		private void checkedListBoxSites_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			if (e.Item.ForeColor == Color.Red)
				e.Item.Checked = false;
		}

		/// <summary>
		/// Fills comboBoxCode with the Windows accounts the logged user can pick from. For other
		/// authentication types the list stays empty.
		/// </summary>
		private void InitializeComboBoxCode()
		{
			// Text picked from the list is cleared, while typed text (SelectedIndex -1) is kept.
			// For example, switching away from Windows after picking an account empties the field,
			// but a typed name survives.
			if (-1 != this.comboBoxCode.SelectedIndex)
			{
				this.comboBoxCode.Text = "";
			}
			this.comboBoxCode.Items.Clear();
			if (this.radioButtonAuthenticationWindows.Checked)
			{
				if (this.comboBoxCode.Items.Count == 0)
				{
					ArrayList orderedList = new ArrayList();
					MibeVio.Database.BLEDatabase database = MibeVio.Database.BLEDatabase.GetInstance();
					MibeVio.Database.BLEItemDataLinksGroup loggedUserDataLinksGroup = database.DataLinksGroups.GetLoggedUserDataLinksGroup();

					// The first source is every non-group NT account of the logged user's data
					// links group.
					foreach (MibeVio.Database.BLEItemNTAccount ntUser in loggedUserDataLinksGroup.NTAccounts)
					{
						if (!ntUser.IsNtGroup)
						{
							orderedList.Add(ntUser);
						}
					}
					// The second source is every reference in the "CS" data link that resolves to
					// a non-group NT account not already collected. Contains keeps an account that
					// appears in both sources from being added twice.
					MibeVio.Database.BLEItemDataLink dl = loggedUserDataLinksGroup.DataLinks.Find("CS");
					if (null != dl)
					{
						MibeVio.Database.BLEItemNTAccounts.GetInstance().CheckIsCollectionInitialized();
						foreach (MibeVio.Database.BLEItemDBAccount users_db in dl)
						{
							foreach (MibeVio.Database.BLEItemReference userdb in users_db)
							{
								MibeVio.Types.BLEItemKey key = MibeVio.Types.BLEItem.GetKey(typeof(MibeVio.Database.BLEItemNTAccount), userdb.Name.ToString());
								MibeVio.Database.BLEItemNTAccount nt = (MibeVio.Database.BLEItemNTAccount)database.GetItem(key);
								if (null != nt && !nt.IsNtGroup && !orderedList.Contains(nt))
								{
									orderedList.Add(nt);
								}
							}
						}
					}

					// Sorting with BLEItemComparer puts the accounts from both sources into one
					// order.
					orderedList.Sort(new MibeVio.Types.BLEItemCollection.BLEItemComparer());

					foreach (MibeVio.Database.BLEItemNTAccount obj in orderedList)
					{
						this.comboBoxCode.Items.Add(obj);
					}
				}
				// Pre-selects the first account only when nothing has been typed.
				if (this.comboBoxCode.Text.Length == 0 && this.comboBoxCode.Items.Count > 0)
				{
					this.comboBoxCode.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Opens the NT user assistance window in LDAP mode when LDAP is checked and in single
		/// sign-on mode otherwise. It allows a single selection and writes the result into
		/// comboBoxCode.
		/// </summary>
		private void linkUserUAW_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The wait cursor covers only the construction of the assistance window.
			this.Cursor = Cursors.WaitCursor;
			UserAssistanceWindows.frmUserAssistanceWindowNTUsers uawUsers =
				new UserAssistanceWindows.frmUserAssistanceWindowNTUsers(
				this.radioButtonAuthenticationLDAP.Checked ?
				UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_LDAP :
				UMAPILib.UmapiEnums.UmapiUserAuthenticationType.USER_AUTHENTICATION_SSO, false);
			uawUsers.MultiSelect = false;
			this.Cursor = Cursors.Arrow;
			uawUsers.targetTextBox = this.comboBoxCode;
			this.ShowUserAssistanceWindow(uawUsers);
		}


		/// <summary>
		/// Turns the number and unit into an expiry date. Index 0 is days, 1 weeks (×7), 2 ten-day
		/// blocks (×10), 3 months, 4 quarters (×3 months) and 5 years. For example, 2 with index 4
		/// gives today plus 6 months. With no unit selected, the date stays unchanged.
		/// </summary>
		private void numericUpDownValidityPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			// The picker handler is detached while its value is set, so the date computed here is
			// not converted back into a number and unit and echoed back.
			this.dateTimePickerValidityPeriod.ValueChanged -= new System.EventHandler(this.dateTimePickerValidityPeriod_ValueChanged);

			switch (this.comboBoxValidityPeriod.SelectedIndex)
			{
				case 0:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)this.numericUpDownValidityPeriod.Value);
					break;
				case 1:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)this.numericUpDownValidityPeriod.Value * 7);
					break;
				case 2:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddDays((double)this.numericUpDownValidityPeriod.Value * 10);
					break;
				case 3:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddMonths((int)this.numericUpDownValidityPeriod.Value);
					break;
				case 4:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddMonths((int)this.numericUpDownValidityPeriod.Value * 3);
					break;
				case 5:
					this.dateTimePickerValidityPeriod.Value = DateTime.Today.AddYears((int)this.numericUpDownValidityPeriod.Value);
					break;
			}

			this.dateTimePickerValidityPeriod.ValueChanged += new System.EventHandler(this.dateTimePickerValidityPeriod_ValueChanged);
		}

		private void dateTimePickerValidityPeriod_ValueChanged(object sender, System.EventArgs e)
		{
			// Both reverse handlers are detached, so setting the number and unit below does not
			// recompute the picker's date.
			this.numericUpDownValidityPeriod.ValueChanged -= new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			this.comboBoxValidityPeriod.SelectedIndexChanged -= new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			try
			{
				// On the same day of the month, whole calendar units are used. In the same month
				// that means years: a date two years ahead gives 2 years, and picking today itself
				// gives 0 years.
				if (DateTime.Today.Day == this.dateTimePickerValidityPeriod.Value.Day)
				{
					if (DateTime.Today.Month == this.dateTimePickerValidityPeriod.Value.Month)
					{
						this.numericUpDownValidityPeriod.Value = this.dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year;
						this.comboBoxValidityPeriod.SelectedIndex = 5; // Years
					}
					else if ((this.dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month) % 3 == 0)
					{
						// The month difference may be negative. With today on 15 November and 15
						// February next year picked, the difference is -9, which is divisible by
						// 3, giving 1×4 + (-3) = 1 quarter.
						this.numericUpDownValidityPeriod.Value = (this.dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year) * 4 + ((this.dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month) / 3);
						this.comboBoxValidityPeriod.SelectedIndex = 4; // Quarter
					}
					else
					{
						// With today on 15 March and 15 May picked, the result is 0×12 + 2 = 2
						// months.
						this.numericUpDownValidityPeriod.Value = (this.dateTimePickerValidityPeriod.Value.Year - DateTime.Today.Year) * 12 + (this.dateTimePickerValidityPeriod.Value.Month - DateTime.Today.Month);
						this.comboBoxValidityPeriod.SelectedIndex = 3; // Months
					}
				}
				else
				{
					// On a different day of the month, the whole-day difference between the picked
					// date and today is used.
					TimeSpan days = new TimeSpan(this.dateTimePickerValidityPeriod.Value.Date.Ticks - DateTime.Today.Date.Ticks);

					// Ten-day blocks are tested before weeks, so 70 days becomes 7 ten-day blocks,
					// 14 days becomes 2 weeks and 5 days stays 5 days.
					if (days.TotalDays % 10 == 0)
					{
						this.numericUpDownValidityPeriod.Value = (decimal)days.TotalDays / 10;
						this.comboBoxValidityPeriod.SelectedIndex = 2; // Ten-Days
					}
					else if (days.TotalDays % 7 == 0)
					{
						this.numericUpDownValidityPeriod.Value = (decimal)days.TotalDays / 7;
						this.comboBoxValidityPeriod.SelectedIndex = 1; // weeks
					}
					else
					{
						this.numericUpDownValidityPeriod.Value = (decimal)days.TotalDays;
						this.comboBoxValidityPeriod.SelectedIndex = 0; // days
					}
				}
			}
			catch
			{ }

			// Reattached whether or not an assignment above threw, since the catch drops any
			// exception.
			this.numericUpDownValidityPeriod.ValueChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
			this.comboBoxValidityPeriod.SelectedIndexChanged += new System.EventHandler(this.numericUpDownValidityPeriod_ValueChanged);
		}

		/// <summary>
		/// All validity controls follow the checkbox. OnAction reads the picker date only while the
		/// checkbox is checked.
		/// </summary>
		private void checkBoxValidityPeriod_CheckedChanged(object sender, System.EventArgs e)
		{
			this.numericUpDownValidityPeriod.Enabled = this.checkBoxValidityPeriod.Checked;
			this.comboBoxValidityPeriod.Enabled = this.checkBoxValidityPeriod.Checked;
			this.dateTimePickerValidityPeriod.Enabled = this.checkBoxValidityPeriod.Checked;
			this.labelValidityPeriodUntil.Enabled = this.checkBoxValidityPeriod.Checked;
			this.labelValidityPeriod.Enabled = this.checkBoxValidityPeriod.Checked;
		}

		private void checkBoxDefaultPassword_CheckedChanged(object sender, System.EventArgs e)
		{
			// Tag works as a re-entry guard. Unchecking the box below raises this handler again,
			// and that nested call returns at once, so the password is not cleared a second time.
			if (checkBoxDefaultPassword.Tag != null)
			{
				return;
			}
			checkBoxDefaultPassword.Tag = "checkBoxDefaultPassword_CheckedChanged";

			try
			{
				if (this.checkBoxDefaultPassword.Checked)
				{
					//
					// Check the password composition for the default password
					//
					string password = UMAPILib.PasswordPolicy.AccountsDefaultPassword;
					string message = "";
					// The default password is also checked against the complexity rules. Choosing
					// Cancel on the warning unchecks the box, and the finally block still clears
					// the guard.
					if (!UMAPILib.PasswordPolicy.ValidatePasswordComplexity(password, ref message))
					{
						if (DialogResult.Cancel == MessageBox.Show(message,
							UMAPILib.PasswordPolicy.MESSAGE_WARNING_PASSWORD_POLICY_FAILED,
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1))
						{
							this.checkBoxDefaultPassword.Checked = false;
							return;
						}
					}

					// Setting the password text raises TextChanged, which empties the confirmation
					// and disables OK. That is why the confirmation is filled and OK re-enabled
					// afterwards.
					this.textBoxPassword.Enabled = false;
					this.textBoxPassword.Text = password;
					this.textBoxPasswordConfirmation.Enabled = false;
					this.textBoxPasswordConfirmation.Text = this.textBoxPassword.Text;
					this.linkLabelOK.Enabled = true;
				}
				else
				{
					// Clearing the text through TextChanged also empties and disables the
					// confirmation and disables OK.
					this.textBoxPassword.Enabled = true;
					this.textBoxPassword.Text = "";
				}
			}
			finally
			{
				checkBoxDefaultPassword.Tag = null;
			}
		}

		/// <summary>
		/// The password is checked against the policy when focus enters the confirmation box.
		/// </summary>
		private void textBoxPasswordConfirmation_Enter(object sender, System.EventArgs e)
		{
			ValidateNewPassword();
		}

		/// <summary>
		/// Any change to the password makes the earlier confirmation and validation void, so OK
		/// stays off until ValidateNewPassword enables it again.
		/// </summary>
		private void textBoxPassword_TextChanged(object sender, System.EventArgs e)
		{
			// Suppressed the warning balloon
			this.toolTip.Hide(textBoxPasswordConfirmation);
			this.toolTip.RemoveAll();

			this.textBoxPasswordConfirmation.Text = "";
			this.textBoxPasswordConfirmation.Enabled = ((0 < textBoxPassword.Text.Length) && textBoxPassword.Enabled);
			this.linkLabelOK.Enabled = false;
		}

		/// <summary>
		/// The policy check takes the user code into account, so changing the code while a typed
		/// password is present forces the confirmation to be entered again.
		/// </summary>
		private void comboBoxCode_TextChanged(object sender, EventArgs e)
		{
			if (this.textBoxPassword.Enabled && (0 < textBoxPassword.Text.Length))
			{
				// Suppressed the warning balloon
				this.toolTip.Hide(textBoxPasswordConfirmation);
				this.toolTip.RemoveAll();

				this.textBoxPasswordConfirmation.Text = "";
				this.textBoxPasswordConfirmation.Enabled = true;
				this.linkLabelOK.Enabled = false;
			}
		}

		/// <summary>
		/// Applies the password policy to the typed password and the normalized user code, and sets
		/// OK, the confirmation box and the warning balloon from the result. When either box is
		/// disabled, no check runs and OK is allowed.
		/// </summary>
		private void ValidateNewPassword()
		{
			if (this.textBoxPassword.Enabled && this.textBoxPasswordConfirmation.Enabled)
			{
				// Normalizing the code can raise comboBoxCode_TextChanged. The states set below
				// come afterwards, so they win.
				this.comboBoxCode.Text = UMAPILib.UMAPIUser.NTName(this.comboBoxCode.Text);

				string message = "";
				if (false == UMAPILib.PasswordPolicy.ValidatePassword(
					this.textBoxPassword.Text, this.comboBoxCode.Text, ref message))
				{
					this.linkLabelOK.Enabled = false;
					this.textBoxPasswordConfirmation.Enabled = false;

					this.toolTip.ToolTipIcon = ToolTipIcon.Warning;
					this.toolTip.IsBalloon = true;
					this.toolTip.ToolTipTitle = UMAPILib.PasswordPolicy.MESSAGE_WARNING_PASSWORD_POLICY_FAILED;
					// The balloon appears just below the password box, with a very long duration
					// so it stays until it is hidden, and focus goes back to the password.
					this.toolTip.Show(message, this.textBoxPassword, 0, this.textBoxPassword.Size.Height, 1000000000);
					this.toolTip.Show(message, this.textBoxPassword, 0, this.textBoxPassword.Size.Height, 1000000000);
					this.textBoxPassword.Focus();
				}
				else
				{
					// Suppressed the warning balloon
					this.toolTip.Hide(this.textBoxPassword);
					this.toolTip.RemoveAll();

					this.linkLabelOK.Enabled = true;
					this.textBoxPasswordConfirmation.Enabled = true;
				}
			}
			else
			{
				// Suppressed the warning balloon
				this.toolTip.Hide(this.textBoxPassword);
				this.toolTip.RemoveAll();

				this.linkLabelOK.Enabled = true;
				this.textBoxPasswordConfirmation.Enabled = false;
			}
		}

		/// <summary>
		/// Callback handed to CNTSecurity. When a name matches several directory entries, it asks
		/// the user to pick one and returns that choice.
		/// </summary>
		private string QueryForProfileChoice(String[,] users)
		{
			return fenvatec.ActionWindows.frmActionWindowSelectEntryFromMultiple.Execute(users);
		}

		/// <summary>
		/// Resolves the typed code for the current authentication type and marks the combo box
		/// valid or shows a localized warning. An empty code is left untouched.
		/// </summary>
		private void ProcessComboBoxCode()
		{
			if (this.comboBoxCode.Text.Length > 0)
			{
				UMAPILib.CNTSecurity.OnMultipleEntriesAvailable dl = new UMAPILib.CNTSecurity.OnMultipleEntriesAvailable(this.QueryForProfileChoice);

				// For the last authentication option the code is only uppercased, as an e-mail
				// address. For every other option it goes through NTName.
				string validatedLDAPEmail = this.radioButtonAuthenticationSageId.Checked ? this.comboBoxCode.Text.ToUpper() : UMAPILib.UMAPIUser.NTName(this.comboBoxCode.Text);
				bool result = false;

				if (this.radioButtonAuthenticationWindows.Checked)
				{
					// Windows and LDAP both go through ValidateEntryName, which may rewrite the
					// name through the ref argument and may call the choice callback.
					result = UMAPILib.CNTSecurity.ValidateEntryName(ref validatedLDAPEmail, false, true, dl);
				}
				else if (this.radioButtonAuthenticationLDAP.Checked)
				{
					result = UMAPILib.CNTSecurity.ValidateEntryName(ref validatedLDAPEmail, true, true, dl);
				}
				else if (this.radioButtonAuthenticationSageId.Checked)
				{
					result = UMAPILib.SageIDSecurity.IsValidEmailAddress(validatedLDAPEmail);
				}
				else
				{
					// Standard accounts are not looked up anywhere, so any non-empty code is
					// accepted.
					result = true;
				}

				// On success the resolved name replaces the typed text. Standard authentication
				// can never reach the warning branch.
				if (result)
				{
					this.comboBoxCode.Text = validatedLDAPEmail;
					this.comboBoxCode.Check();
				}
				else
				{
					ResourceManager resources = new ResourceManager();
					if (this.radioButtonAuthenticationWindows.Checked)
					{
						this.comboBoxCode.Warning(resources.GetString("UMAPIAddUser.Warning.IsNotValidNTUserAccount"));
					}
					else if (this.radioButtonAuthenticationLDAP.Checked)
					{
						this.comboBoxCode.Warning(resources.GetString("UMAPIAddUser.Warning.IsNotValidLDAPUserAccount"));
					}
					else if (this.radioButtonAuthenticationSageId.Checked)
					{
						this.comboBoxCode.Warning(resources.GetString("UMAPIAddUser.Warning.IsNotValidEmailAddress"));
					}
				}
			}
		}

		/// <summary>
		/// Resolves the user code first, so the base check sees the corrected text and any warning
		/// set on the combo box.
		/// </summary>
		protected override bool Check()
		{
			this.ProcessComboBoxCode();
			return base.Check();
		}
	}
}
