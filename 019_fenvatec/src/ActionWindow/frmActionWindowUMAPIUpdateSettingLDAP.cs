/*
 * Settings window for choosing between the UseAD option and a custom LDAP server, with an optional
 * secondary LDAP server, stored through the properties of UMAPILib.CNTSecurity. OnSelectItem
 * copies each stored setting into a private field and into its control. SaveChanges then compares
 * every control with its field and writes only the values that differ. For each write it updates
 * the field and adds an audit entry, and at the end it calls BLEUMAPISettingLDAP's Update.
 * OnAction and both connection-test links go through SaveChanges, so a test commits the current
 * edits before it runs. Which controls are enabled depends on the UseAD/UseLDAP choice, the
 * secondary-server check box and the credential radio buttons, which the handlers keep mutually
 * exclusive themselves using two reentrancy flags.
 */
using System;
using System.Windows.Forms;

using MibeVio.UMAPI;
using MibeVio.Types;
using GarteRia;

namespace fenvatec.ActionWindow
{
    /// <summary>
    /// frmActionWindowUMAPIUpdateSettingLDAP에 대한 요약 설명입니다.
    /// </summary>
    public class frmActionWindowUMAPIUpdateSettingLDAP : frmActionWindow
	{
        // 이 값은 서버 설정파일에서 읽어와야 한다.
        private bool UseCustomLDAPServer;
        /// <summary>
        /// Together with UseCustomLDAPServer above, these fields hold each setting as it was last
        /// read in OnSelectItem or last written by SaveChanges. SaveChanges compares every control
        /// against its field, so a second save with no edits writes and audits nothing.
        /// </summary>
        private bool UseSecondaryLDAPServer;
        private string CustomLDAPServerHost;
        private string SecondaryLDAPServerHost;
        private int CustomLDAPServerPort;
        private int SecondaryLDAPServerPort;
        private bool CustomLDAPServerUseSSL;
        private bool SecondaryLDAPServerUseSSL;
        private string CustomLDAPServerBaseDN;
        /// <summary>
        /// Both servers use the same enum type for their credential kind. SaveChanges turns each
        /// server's three radio buttons back into Anonymous, NTLogonUserNameAndPassword or
        /// BindDNAndPassword.
        /// </summary>
        private UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum CustomLDAPServerCredentialsType;
        private UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum SecondaryLDAPServerCredentialsType;
        /// <summary>
        /// Bind DNs are compared upper-cased in SaveChanges, so a change of letter case alone is
        /// neither written nor audited.
        /// </summary>
        private string CustomLDAPServerBindDN;
        private string SecondaryLDAPServerBindDN;
        /// <summary>
        /// Bind passwords, unlike the DNs, are compared exactly, so a change of case alone counts
        /// as a change.
        /// </summary>
        private string CustomLDAPServerBindPassword;
        private string SecondaryLDAPServerBindPassword;
        /// <summary>
        /// User ID name, object classes and group member attribute exist only for the primary
        /// server. The form has no secondary fields for them, and SaveChanges compares them
        /// case-insensitively.
        /// </summary>
        private string CustomLDAPServerUserIDName;
        private string CustomLDAPServerUserObjectClass;
        private string CustomLDAPServerGroupObjectClass;
        private string CustomLDAPServerGroupMemberAttribute;

		/// <summary>
		/// Controls without a suffix belong to the primary custom LDAP server. Those ending in 2
		/// repeat host, port, SSL, credential kind, bind DN and password for the secondary server.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxLDAPSettings;
		/// <summary>
		/// radioButtonUseLDAP and radioButtonUseAD keep the default AutoCheck, so the framework
		/// unchecks one when the other is checked. radioButtonUseAD starts checked, which leaves
		/// every LDAP field disabled until settings are loaded.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonUseLDAP;
		private System.Windows.Forms.RadioButton radioButtonUseAD;
		private System.Windows.Forms.CheckBox checkBoxSSL;
		private System.Windows.Forms.Label labelHost;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.NumericUpDown numericUpDownPort;
		private System.Windows.Forms.Label labelBaseDN;
		private System.Windows.Forms.Label labelExampleBaseDN;
		private System.Windows.Forms.Label labelExampleUserIDName;
		private System.Windows.Forms.Label labelUserIDName;
		private System.Windows.Forms.Label labelBindPassword;
		private System.Windows.Forms.Label labelBindDN;
		private System.Windows.Forms.TextBox textBoxBindPassword;
		private System.Windows.Forms.TextBox textBoxBindDN;
		private System.Windows.Forms.Label labelExampleBindDN;
		private fenvatec.Controls.LinkButton linkButtonTestConnection;
        /// <summary>
        /// All six credential buttons have AutoCheck turned off. WinForms only unchecks a sibling
        /// whose own AutoCheck is on, so these buttons are never cleared by the framework, even
        /// though they share groupBoxLDAPSettings with each other and with the UseAD/UseLDAP pair.
        /// The Click and CheckedChanged handlers further down do the exclusion instead.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonUsingNTUser;
        private System.Windows.Forms.RadioButton radioButtonAnonymous;
        private System.Windows.Forms.RadioButton radioButtonUsingBindDN;
		private System.Windows.Forms.Label labelExampleUserObjectClassName;
        private System.Windows.Forms.TextBox textBoxUserObjectClassName;
        private System.Windows.Forms.Label labelUserObjectClassName;
        private System.Windows.Forms.Label labelExampleGroupMembersAttribute;
        private System.Windows.Forms.TextBox textBoxGroupMembersAttribute;
        private System.Windows.Forms.Label labelGroupMembersAttribute;
        private System.Windows.Forms.Label labelExampleGroupObjectClassName;
        private System.Windows.Forms.TextBox textBoxGroupObjectClassName;
        /// <summary>
        /// The primary host, user ID name and base DN, and the secondary host, use the
        /// TextBoxMandatory control, with Regex left null in the designer.
        /// </summary>
        private fenvatec.Controls.TextBoxMandatory textBoxHost;
        private fenvatec.Controls.TextBoxMandatory textBoxUserIDName;
        private fenvatec.Controls.TextBoxMandatory textBoxBaseDN;
		private fenvatec.Controls.TextBoxMandatory textBoxHost2;
        private System.Windows.Forms.RadioButton radioButtonUsingBindDN2;
        private fenvatec.Controls.LinkButton linkButtonTestConnection2;
        private System.Windows.Forms.Label labelExampleBindDN2;
        private System.Windows.Forms.Label labelBindPassword2;
        private System.Windows.Forms.Label labelBindDN2;
        private System.Windows.Forms.TextBox textBoxBindPassword2;
        private System.Windows.Forms.TextBox textBoxBindDN2;
        /// <summary>
        /// Both port spinners are limited by the designer to 0–65535 and start at 389. OnSelectItem
        /// falls back to 389 when a stored port is outside that range.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownPort2;
        private System.Windows.Forms.Label labelPort2;
        private System.Windows.Forms.Label labelHost2;
        /// <summary>
        /// Both this box and radioButtonUseLDAP must be checked before EnableControls2 enables any
        /// secondary-server control.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxUseSecondaryLDAPServer;
        private System.Windows.Forms.CheckBox checkBoxSSL2;
        private System.Windows.Forms.RadioButton radioButtonUsingNTUser2;
        private System.Windows.Forms.RadioButton radioButtonAnonymous2;
        private System.Windows.Forms.Label labelGroupObjectClassName;

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Reentrancy guard for the primary credential buttons. Each CheckedChanged handler sets
        /// the other two buttons, which raises their CheckedChanged events. While this flag is true
        /// those nested calls return at once instead of cascading back.
        /// </summary>
        bool CheckedChangedProcessing = false;
        /// <summary>
        /// Separate guard for the secondary credential buttons, so work in one trio never
        /// suppresses the handlers of the other.
        /// </summary>
        bool CheckedChangedProcessing2 = false;
		
		/// <summary>
		/// Only builds the controls. Neither the cached fields nor the control values reflect
		/// stored settings until OnSelectItem has run.
		/// </summary>
		public frmActionWindowUMAPIUpdateSettingLDAP()
		{
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is released only on an explicit Dispose call, where disposing is true;
			// the base class is disposed on both paths.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateSettingLDAP));
			this.groupBoxLDAPSettings = new System.Windows.Forms.GroupBox();
            this.radioButtonUsingNTUser2 = new System.Windows.Forms.RadioButton();
            this.radioButtonAnonymous2 = new System.Windows.Forms.RadioButton();
            this.checkBoxUseSecondaryLDAPServer = new System.Windows.Forms.CheckBox();
            this.checkBoxSSL2 = new System.Windows.Forms.CheckBox();
            this.textBoxHost2 = new fenvatec.Controls.TextBoxMandatory();
            this.radioButtonUsingBindDN2 = new System.Windows.Forms.RadioButton();
            this.linkButtonTestConnection2 = new fenvatec.Controls.LinkButton();
            this.labelExampleBindDN2 = new System.Windows.Forms.Label();
            this.labelBindPassword2 = new System.Windows.Forms.Label();
            this.labelBindDN2 = new System.Windows.Forms.Label();
            this.textBoxBindPassword2 = new System.Windows.Forms.TextBox();
            this.textBoxBindDN2 = new System.Windows.Forms.TextBox();
            this.numericUpDownPort2 = new System.Windows.Forms.NumericUpDown();
            this.labelPort2 = new System.Windows.Forms.Label();
            this.labelHost2 = new System.Windows.Forms.Label();
            this.textBoxUserIDName = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxBaseDN = new fenvatec.Controls.TextBoxMandatory();
            this.textBoxHost = new fenvatec.Controls.TextBoxMandatory();
            this.labelExampleUserObjectClassName = new System.Windows.Forms.Label();
            this.textBoxUserObjectClassName = new System.Windows.Forms.TextBox();
            this.labelUserObjectClassName = new System.Windows.Forms.Label();
            this.labelExampleGroupMembersAttribute = new System.Windows.Forms.Label();
            this.textBoxGroupMembersAttribute = new System.Windows.Forms.TextBox();
            this.labelGroupMembersAttribute = new System.Windows.Forms.Label();
            this.labelExampleGroupObjectClassName = new System.Windows.Forms.Label();
            this.textBoxGroupObjectClassName = new System.Windows.Forms.TextBox();
            this.labelGroupObjectClassName = new System.Windows.Forms.Label();
            this.radioButtonUsingBindDN = new System.Windows.Forms.RadioButton();
            this.radioButtonUsingNTUser = new System.Windows.Forms.RadioButton();
            this.radioButtonAnonymous = new System.Windows.Forms.RadioButton();
            this.linkButtonTestConnection = new fenvatec.Controls.LinkButton();
            this.labelExampleBindDN = new System.Windows.Forms.Label();
            this.labelBindPassword = new System.Windows.Forms.Label();
            this.labelBindDN = new System.Windows.Forms.Label();
            this.textBoxBindPassword = new System.Windows.Forms.TextBox();
            this.textBoxBindDN = new System.Windows.Forms.TextBox();
            this.checkBoxSSL = new System.Windows.Forms.CheckBox();
            this.labelExampleUserIDName = new System.Windows.Forms.Label();
            this.labelUserIDName = new System.Windows.Forms.Label();
            this.labelExampleBaseDN = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.labelBaseDN = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelHost = new System.Windows.Forms.Label();
            this.radioButtonUseLDAP = new System.Windows.Forms.RadioButton();
            this.radioButtonUseAD = new System.Windows.Forms.RadioButton();
            this.clientSpace.SuspendLayout();
            this.groupBoxLDAPSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.Size = new System.Drawing.Size(10, 590);
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Location = new System.Drawing.Point(10, 568);
            this.linkLabelCancel.Size = new System.Drawing.Size(876, 32);
            this.linkLabelCancel.TabIndex = 72;
            // 
            // linkLabelApply
            // 
            this.linkLabelApply.Location = new System.Drawing.Point(10, 536);
            this.linkLabelApply.Size = new System.Drawing.Size(876, 32);
            this.linkLabelApply.TabIndex = 71;
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Location = new System.Drawing.Point(10, 504);
            this.linkLabelOK.Size = new System.Drawing.Size(876, 32);
            this.linkLabelOK.TabIndex = 70;
            this.linkLabelOK.Click += new System.EventHandler(this.linkLabelOK_Click);
            this.linkLabelOK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOK_LinkClicked);
            // 
            // clientSpace
            // 
            this.clientSpace.Controls.Add(this.groupBoxLDAPSettings);
            this.clientSpace.Size = new System.Drawing.Size(876, 494);
            // 
            // groupBoxLDAPSettings
            // 
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUsingNTUser2);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonAnonymous2);
            this.groupBoxLDAPSettings.Controls.Add(this.checkBoxUseSecondaryLDAPServer);
            this.groupBoxLDAPSettings.Controls.Add(this.checkBoxSSL2);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxHost2);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUsingBindDN2);
            this.groupBoxLDAPSettings.Controls.Add(this.linkButtonTestConnection2);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleBindDN2);
            this.groupBoxLDAPSettings.Controls.Add(this.labelBindPassword2);
            this.groupBoxLDAPSettings.Controls.Add(this.labelBindDN2);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxBindPassword2);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxBindDN2);
            this.groupBoxLDAPSettings.Controls.Add(this.numericUpDownPort2);
            this.groupBoxLDAPSettings.Controls.Add(this.labelPort2);
            this.groupBoxLDAPSettings.Controls.Add(this.labelHost2);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxUserIDName);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxBaseDN);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxHost);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleUserObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxUserObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.labelUserObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleGroupMembersAttribute);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxGroupMembersAttribute);
            this.groupBoxLDAPSettings.Controls.Add(this.labelGroupMembersAttribute);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleGroupObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxGroupObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.labelGroupObjectClassName);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUsingBindDN);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUsingNTUser);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonAnonymous);
            this.groupBoxLDAPSettings.Controls.Add(this.linkButtonTestConnection);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleBindDN);
            this.groupBoxLDAPSettings.Controls.Add(this.labelBindPassword);
            this.groupBoxLDAPSettings.Controls.Add(this.labelBindDN);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxBindPassword);
            this.groupBoxLDAPSettings.Controls.Add(this.textBoxBindDN);
            this.groupBoxLDAPSettings.Controls.Add(this.checkBoxSSL);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleUserIDName);
            this.groupBoxLDAPSettings.Controls.Add(this.labelUserIDName);
            this.groupBoxLDAPSettings.Controls.Add(this.labelExampleBaseDN);
            this.groupBoxLDAPSettings.Controls.Add(this.numericUpDownPort);
            this.groupBoxLDAPSettings.Controls.Add(this.labelBaseDN);
            this.groupBoxLDAPSettings.Controls.Add(this.labelPort);
            this.groupBoxLDAPSettings.Controls.Add(this.labelHost);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUseLDAP);
            this.groupBoxLDAPSettings.Controls.Add(this.radioButtonUseAD);
            this.groupBoxLDAPSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxLDAPSettings.Location = new System.Drawing.Point(0, 0);
            this.groupBoxLDAPSettings.Margin = new System.Windows.Forms.Padding(3, 3, 15, 3);
            this.groupBoxLDAPSettings.Name = "groupBoxLDAPSettings";
            this.groupBoxLDAPSettings.Size = new System.Drawing.Size(876, 494);
            this.groupBoxLDAPSettings.TabIndex = 0;
            this.groupBoxLDAPSettings.TabStop = false;
            this.groupBoxLDAPSettings.Text = resources.GetString("$this.Text");
            // 
            // radioButtonUsingNTUser2
            // 
            this.radioButtonUsingNTUser2.AutoCheck = false;
            this.radioButtonUsingNTUser2.AutoSize = true;
            this.radioButtonUsingNTUser2.Enabled = false;
            this.radioButtonUsingNTUser2.Location = new System.Drawing.Point(474, 136);
            this.radioButtonUsingNTUser2.Name = "radioButtonUsingNTUser2";
            this.radioButtonUsingNTUser2.Size = new System.Drawing.Size(281, 17);
            this.radioButtonUsingNTUser2.TabIndex = 47;
            this.radioButtonUsingNTUser2.Text = resources.GetString("$radioButtonUsingNTUser2.Text");
            this.radioButtonUsingNTUser2.UseVisualStyleBackColor = true;
            this.radioButtonUsingNTUser2.Click += new System.EventHandler(this.radioButtonUsingNTUser2_Click);
            this.radioButtonUsingNTUser2.CheckedChanged += new System.EventHandler(this.radioButtonUsingNTUser2_CheckedChanged);
            // 
            // radioButtonAnonymous2
            // 
            this.radioButtonAnonymous2.AutoCheck = false;
            this.radioButtonAnonymous2.AutoSize = true;
            this.radioButtonAnonymous2.Enabled = false;
            this.radioButtonAnonymous2.Location = new System.Drawing.Point(474, 113);
            this.radioButtonAnonymous2.Name = "radioButtonAnonymous2";
            this.radioButtonAnonymous2.Size = new System.Drawing.Size(208, 17);
            this.radioButtonAnonymous2.TabIndex = 46;
            this.radioButtonAnonymous2.Text = resources.GetString("$radioButtonAnonymous2.Text");
            this.radioButtonAnonymous2.UseVisualStyleBackColor = true;
            this.radioButtonAnonymous2.Click += new System.EventHandler(this.radioButtonAnonymous2_Click);
            this.radioButtonAnonymous2.CheckedChanged += new System.EventHandler(this.radioButtonAnonymous2_CheckedChanged);
            // 
            // checkBoxUseSecondaryLDAPServer
            // 
            this.checkBoxUseSecondaryLDAPServer.AutoSize = true;
            this.checkBoxUseSecondaryLDAPServer.Location = new System.Drawing.Point(447, 54);
            this.checkBoxUseSecondaryLDAPServer.Name = "checkBoxUseSecondaryLDAPServer";
            this.checkBoxUseSecondaryLDAPServer.Size = new System.Drawing.Size(331, 17);
            this.checkBoxUseSecondaryLDAPServer.TabIndex = 40;
            this.checkBoxUseSecondaryLDAPServer.Text = resources.GetString("$checkBoxUseSecondaryLDAPServer.Text");
            this.checkBoxUseSecondaryLDAPServer.UseVisualStyleBackColor = true;
            this.checkBoxUseSecondaryLDAPServer.CheckedChanged += new System.EventHandler(this.checkBoxUseSecondaryLDAPServer_CheckedChanged);
            // 
            // checkBoxSSL2
            // 
            this.checkBoxSSL2.AutoSize = true;
            this.checkBoxSSL2.CheckAlign = System.Drawing.ContentAlignment.BottomRight;
            this.checkBoxSSL2.Enabled = false;
            this.checkBoxSSL2.Location = new System.Drawing.Point(757, 78);
            this.checkBoxSSL2.Name = "checkBoxSSL2";
            this.checkBoxSSL2.Size = new System.Drawing.Size(46, 17);
            this.checkBoxSSL2.TabIndex = 45;
            this.checkBoxSSL2.Text = resources.GetString("$checkBoxSSL2.Text");
            this.checkBoxSSL2.UseVisualStyleBackColor = true;
            // 
            // textBoxHost2
            // 
            this.textBoxHost2.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxHost2.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxHost2.Enabled = false;
            this.textBoxHost2.Location = new System.Drawing.Point(509, 78);
            this.textBoxHost2.MaxLength = 0;
            this.textBoxHost2.Name = "textBoxHost2";
            this.textBoxHost2.PasswordChar = '\0';
            this.textBoxHost2.Regex = null;
            this.textBoxHost2.Size = new System.Drawing.Size(134, 32);
            this.textBoxHost2.TabIndex = 42;
            // 
            // radioButtonUsingBindDN2
            // 
            this.radioButtonUsingBindDN2.AutoCheck = false;
            this.radioButtonUsingBindDN2.AutoSize = true;
            this.radioButtonUsingBindDN2.Enabled = false;
            this.radioButtonUsingBindDN2.Location = new System.Drawing.Point(474, 157);
            this.radioButtonUsingBindDN2.Name = "radioButtonUsingBindDN2";
            this.radioButtonUsingBindDN2.Size = new System.Drawing.Size(169, 17);
            this.radioButtonUsingBindDN2.TabIndex = 48;
            this.radioButtonUsingBindDN2.Text = resources.GetString("$radioButtonUsingBindDN2.Text");
            this.radioButtonUsingBindDN2.UseVisualStyleBackColor = true;
            this.radioButtonUsingBindDN2.Click += new System.EventHandler(this.radioButtonUsingBindDN2_Click);
            this.radioButtonUsingBindDN2.CheckedChanged += new System.EventHandler(this.radioButtonUsingBindDN2_CheckedChanged);
            // 
            // linkButtonTestConnection2
            // 
            this.linkButtonTestConnection2.BackColor = System.Drawing.SystemColors.Window;
            this.linkButtonTestConnection2.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonTestConnection2.Image")));
            this.linkButtonTestConnection2.LinkText = resources.GetString("$linkButtonTestConnection2.Text");
            this.linkButtonTestConnection2.Location = new System.Drawing.Point(530, 253);
            this.linkButtonTestConnection2.Name = "linkButtonTestConnection2";
            this.linkButtonTestConnection2.Size = new System.Drawing.Size(267, 32);
            this.linkButtonTestConnection2.TabIndex = 54;
            this.linkButtonTestConnection2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonTestConnection2_LinkClicked);
            // 
            // labelExampleBindDN2
            // 
            this.labelExampleBindDN2.AutoSize = true;
            this.labelExampleBindDN2.Enabled = false;
            this.labelExampleBindDN2.Location = new System.Drawing.Point(530, 207);
            this.labelExampleBindDN2.Name = "labelExampleBindDN2";
            this.labelExampleBindDN2.Size = new System.Drawing.Size(207, 13);
            this.labelExampleBindDN2.TabIndex = 51;
            this.labelExampleBindDN2.Text = resources.GetString("$labelExampleBindDN2.Text");
            // 
            // labelBindPassword2
            // 
            this.labelBindPassword2.AutoSize = true;
            this.labelBindPassword2.Enabled = false;
            this.labelBindPassword2.Location = new System.Drawing.Point(445, 230);
            this.labelBindPassword2.Name = "labelBindPassword2";
            this.labelBindPassword2.Size = new System.Drawing.Size(56, 13);
            this.labelBindPassword2.TabIndex = 52;
            this.labelBindPassword2.Text = resources.GetString("$labelBindPassword2.Text");
            // 
            // labelBindDN2
            // 
            this.labelBindDN2.AutoSize = true;
            this.labelBindDN2.Enabled = false;
            this.labelBindDN2.Location = new System.Drawing.Point(443, 187);
            this.labelBindDN2.Name = "labelBindDN2";
            this.labelBindDN2.Size = new System.Drawing.Size(50, 13);
            this.labelBindDN2.TabIndex = 49;
            this.labelBindDN2.Text = resources.GetString("$labelBindDN2.Text");
            // 
            // textBoxBindPassword2
            // 
            this.textBoxBindPassword2.Enabled = false;
            this.textBoxBindPassword2.Location = new System.Drawing.Point(530, 227);
            this.textBoxBindPassword2.Name = "textBoxBindPassword2";
            this.textBoxBindPassword2.PasswordChar = '*';
            this.textBoxBindPassword2.Size = new System.Drawing.Size(287, 20);
            this.textBoxBindPassword2.TabIndex = 53;
            this.textBoxBindPassword2.UseSystemPasswordChar = true;
            // 
            // textBoxBindDN2
            // 
            this.textBoxBindDN2.Enabled = false;
            this.textBoxBindDN2.Location = new System.Drawing.Point(530, 184);
            this.textBoxBindDN2.Name = "textBoxBindDN2";
            this.textBoxBindDN2.Size = new System.Drawing.Size(287, 20);
            this.textBoxBindDN2.TabIndex = 50;
            // 
            // numericUpDownPort2
            // 
            this.numericUpDownPort2.Enabled = false;
            this.numericUpDownPort2.Location = new System.Drawing.Point(694, 78);
            this.numericUpDownPort2.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort2.Name = "numericUpDownPort2";
            this.numericUpDownPort2.Size = new System.Drawing.Size(63, 20);
            this.numericUpDownPort2.TabIndex = 44;
            this.numericUpDownPort2.Value = new decimal(new int[] {
            389,
            0,
            0,
            0});
            // 
            // labelPort2
            // 
            this.labelPort2.AutoSize = true;
            this.labelPort2.Enabled = false;
            this.labelPort2.Location = new System.Drawing.Point(651, 80);
            this.labelPort2.Name = "labelPort2";
            this.labelPort2.Size = new System.Drawing.Size(29, 13);
            this.labelPort2.TabIndex = 43;
            this.labelPort2.Text = resources.GetString("$labelPort2.Text");
            // 
            // labelHost2
            // 
            this.labelHost2.AutoSize = true;
            this.labelHost2.Enabled = false;
            this.labelHost2.Location = new System.Drawing.Point(471, 80);
            this.labelHost2.Name = "labelHost2";
            this.labelHost2.Size = new System.Drawing.Size(32, 13);
            this.labelHost2.TabIndex = 41;
            this.labelHost2.Text = resources.GetString("$labelHost2.Text");
            // 
            // textBoxUserIDName
            // 
            this.textBoxUserIDName.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxUserIDName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxUserIDName.Enabled = false;
            this.textBoxUserIDName.Location = new System.Drawing.Point(201, 347);
            this.textBoxUserIDName.MaxLength = 0;
            this.textBoxUserIDName.Name = "textBoxUserIDName";
            this.textBoxUserIDName.PasswordChar = '\0';
            this.textBoxUserIDName.Regex = null;
            this.textBoxUserIDName.Size = new System.Drawing.Size(225, 32);
            this.textBoxUserIDName.TabIndex = 22;
            // 
            // textBoxBaseDN
            // 
            this.textBoxBaseDN.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxBaseDN.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxBaseDN.Enabled = false;
            this.textBoxBaseDN.Location = new System.Drawing.Point(120, 292);
            this.textBoxBaseDN.MaxLength = 0;
            this.textBoxBaseDN.Name = "textBoxBaseDN";
            this.textBoxBaseDN.PasswordChar = '\0';
            this.textBoxBaseDN.Regex = null;
            this.textBoxBaseDN.Size = new System.Drawing.Size(304, 32);
            this.textBoxBaseDN.TabIndex = 18;
            // 
            // textBoxHost
            // 
            this.textBoxHost.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxHost.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.textBoxHost.Enabled = false;
            this.textBoxHost.Location = new System.Drawing.Point(84, 78);
            this.textBoxHost.MaxLength = 0;
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.PasswordChar = '\0';
            this.textBoxHost.Regex = null;
            this.textBoxHost.Size = new System.Drawing.Size(134, 32);
            this.textBoxHost.TabIndex = 4;
            // 
            // labelExampleUserObjectClassName
            // 
            this.labelExampleUserObjectClassName.AutoSize = true;
            this.labelExampleUserObjectClassName.Enabled = false;
            this.labelExampleUserObjectClassName.Location = new System.Drawing.Point(201, 408);
            this.labelExampleUserObjectClassName.Name = "labelExampleUserObjectClassName";
            this.labelExampleUserObjectClassName.Size = new System.Drawing.Size(84, 13);
            this.labelExampleUserObjectClassName.TabIndex = 25;
            this.labelExampleUserObjectClassName.Text = resources.GetString("$labelExampleUserObjectClassName.Text");
            // 
            // textBoxUserObjectClassName
            // 
            this.textBoxUserObjectClassName.Enabled = false;
            this.textBoxUserObjectClassName.Location = new System.Drawing.Point(201, 385);
            this.textBoxUserObjectClassName.Name = "textBoxUserObjectClassName";
            this.textBoxUserObjectClassName.Size = new System.Drawing.Size(207, 20);
            this.textBoxUserObjectClassName.TabIndex = 24;
            // 
            // labelUserObjectClassName
            // 
            this.labelUserObjectClassName.AutoSize = true;
            this.labelUserObjectClassName.Enabled = false;
            this.labelUserObjectClassName.Location = new System.Drawing.Point(23, 388);
            this.labelUserObjectClassName.Name = "labelUserObjectClassName";
            this.labelUserObjectClassName.Size = new System.Drawing.Size(118, 13);
            this.labelUserObjectClassName.TabIndex = 23;
            this.labelUserObjectClassName.Text = resources.GetString("$labelUserObjectClassName.Text");
            // 
            // labelExampleGroupMembersAttribute
            // 
            this.labelExampleGroupMembersAttribute.AutoSize = true;
            this.labelExampleGroupMembersAttribute.Enabled = false;
            this.labelExampleGroupMembersAttribute.Location = new System.Drawing.Point(201, 487);
            this.labelExampleGroupMembersAttribute.Name = "labelExampleGroupMembersAttribute";
            this.labelExampleGroupMembersAttribute.Size = new System.Drawing.Size(122, 13);
            this.labelExampleGroupMembersAttribute.TabIndex = 31;
            this.labelExampleGroupMembersAttribute.Text = resources.GetString("$labelExampleGroupMembersAttribute.Text");
            // 
            // textBoxGroupMembersAttribute
            // 
            this.textBoxGroupMembersAttribute.Enabled = false;
            this.textBoxGroupMembersAttribute.Location = new System.Drawing.Point(201, 464);
            this.textBoxGroupMembersAttribute.Name = "textBoxGroupMembersAttribute";
            this.textBoxGroupMembersAttribute.Size = new System.Drawing.Size(207, 20);
            this.textBoxGroupMembersAttribute.TabIndex = 30;
            // 
            // labelGroupMembersAttribute
            // 
            this.labelGroupMembersAttribute.AutoSize = true;
            this.labelGroupMembersAttribute.Enabled = false;
            this.labelGroupMembersAttribute.Location = new System.Drawing.Point(23, 467);
            this.labelGroupMembersAttribute.Name = "labelGroupMembersAttribute";
            this.labelGroupMembersAttribute.Size = new System.Drawing.Size(125, 13);
            this.labelGroupMembersAttribute.TabIndex = 29;
            this.labelGroupMembersAttribute.Text = resources.GetString("$labelGroupMembersAttribute.Text");
            // 
            // labelExampleGroupObjectClassName
            // 
            this.labelExampleGroupObjectClassName.AutoSize = true;
            this.labelExampleGroupObjectClassName.Enabled = false;
            this.labelExampleGroupObjectClassName.Location = new System.Drawing.Point(201, 448);
            this.labelExampleGroupObjectClassName.Name = "labelExampleGroupObjectClassName";
            this.labelExampleGroupObjectClassName.Size = new System.Drawing.Size(157, 13);
            this.labelExampleGroupObjectClassName.TabIndex = 28;
            this.labelExampleGroupObjectClassName.Text = resources.GetString("$labelExampleGroupObjectClassName.Text");
            // 
            // textBoxGroupObjectClassName
            // 
            this.textBoxGroupObjectClassName.Enabled = false;
            this.textBoxGroupObjectClassName.Location = new System.Drawing.Point(201, 425);
            this.textBoxGroupObjectClassName.Name = "textBoxGroupObjectClassName";
            this.textBoxGroupObjectClassName.Size = new System.Drawing.Size(207, 20);
            this.textBoxGroupObjectClassName.TabIndex = 27;
            // 
            // labelGroupObjectClassName
            // 
            this.labelGroupObjectClassName.AutoSize = true;
            this.labelGroupObjectClassName.Enabled = false;
            this.labelGroupObjectClassName.Location = new System.Drawing.Point(23, 428);
            this.labelGroupObjectClassName.Name = "labelGroupObjectClassName";
            this.labelGroupObjectClassName.Size = new System.Drawing.Size(125, 13);
            this.labelGroupObjectClassName.TabIndex = 26;
            this.labelGroupObjectClassName.Text = resources.GetString("$labelGroupObjectClassName.Text");
            // 
            // radioButtonUsingBindDN
            // 
            this.radioButtonUsingBindDN.AutoCheck = false;
            this.radioButtonUsingBindDN.AutoSize = true;
            this.radioButtonUsingBindDN.Enabled = false;
            this.radioButtonUsingBindDN.Location = new System.Drawing.Point(49, 157);
            this.radioButtonUsingBindDN.Name = "radioButtonUsingBindDN";
            this.radioButtonUsingBindDN.Size = new System.Drawing.Size(169, 17);
            this.radioButtonUsingBindDN.TabIndex = 10;
            this.radioButtonUsingBindDN.Text = resources.GetString("$radioButtonUsingBindDN.Text");
            this.radioButtonUsingBindDN.UseVisualStyleBackColor = true;
            this.radioButtonUsingBindDN.Click += new System.EventHandler(this.radioButtonUsingBindDN_Click);
            this.radioButtonUsingBindDN.CheckedChanged += new System.EventHandler(this.radioButtonUsingBindDN_CheckedChanged);
            // 
            // radioButtonUsingNTUser
            // 
            this.radioButtonUsingNTUser.AutoCheck = false;
            this.radioButtonUsingNTUser.AutoSize = true;
            this.radioButtonUsingNTUser.Enabled = false;
            this.radioButtonUsingNTUser.Location = new System.Drawing.Point(49, 134);
            this.radioButtonUsingNTUser.Name = "radioButtonUsingNTUser";
            this.radioButtonUsingNTUser.Size = new System.Drawing.Size(281, 17);
            this.radioButtonUsingNTUser.TabIndex = 9;
            this.radioButtonUsingNTUser.Text = resources.GetString("$radioButtonUsingNTUser.Text");
            this.radioButtonUsingNTUser.UseVisualStyleBackColor = true;
            this.radioButtonUsingNTUser.Click += new System.EventHandler(this.radioButtonUsingNTUser_Click);
            this.radioButtonUsingNTUser.CheckedChanged += new System.EventHandler(this.radioButtonUsingNTUser_CheckedChanged);
            // 
            // radioButtonAnonymous
            // 
            this.radioButtonAnonymous.AutoCheck = false;
            this.radioButtonAnonymous.AutoSize = true;
            this.radioButtonAnonymous.Enabled = false;
            this.radioButtonAnonymous.Location = new System.Drawing.Point(49, 111);
            this.radioButtonAnonymous.Name = "radioButtonAnonymous";
            this.radioButtonAnonymous.Size = new System.Drawing.Size(208, 17);
            this.radioButtonAnonymous.TabIndex = 8;
            this.radioButtonAnonymous.Text = resources.GetString("$radioButtonAnonymous.Text");
            this.radioButtonAnonymous.UseVisualStyleBackColor = true;
            this.radioButtonAnonymous.Click += new System.EventHandler(this.radioButtonAnonymous_Click);
            this.radioButtonAnonymous.CheckedChanged += new System.EventHandler(this.radioButtonAnonymous_CheckedChanged);
            // 
            // linkButtonTestConnection
            // 
            this.linkButtonTestConnection.BackColor = System.Drawing.SystemColors.Window;
            this.linkButtonTestConnection.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonTestConnection.Image")));
            this.linkButtonTestConnection.LinkText = resources.GetString("$linkButtonTestConnection.Text");
            this.linkButtonTestConnection.Location = new System.Drawing.Point(118, 253);
            this.linkButtonTestConnection.Name = "linkButtonTestConnection";
            this.linkButtonTestConnection.Size = new System.Drawing.Size(267, 32);
            this.linkButtonTestConnection.TabIndex = 16;
            this.linkButtonTestConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonTestConnection_LinkClicked);
            // 
            // labelExampleBindDN
            // 
            this.labelExampleBindDN.AutoSize = true;
            this.labelExampleBindDN.Enabled = false;
            this.labelExampleBindDN.Location = new System.Drawing.Point(120, 207);
            this.labelExampleBindDN.Name = "labelExampleBindDN";
            this.labelExampleBindDN.Size = new System.Drawing.Size(207, 13);
            this.labelExampleBindDN.TabIndex = 13;
            this.labelExampleBindDN.Text = resources.GetString("$labelExampleBindDN.Text");
            // 
            // labelBindPassword
            // 
            this.labelBindPassword.AutoSize = true;
            this.labelBindPassword.Enabled = false;
            this.labelBindPassword.Location = new System.Drawing.Point(20, 230);
            this.labelBindPassword.Name = "labelBindPassword";
            this.labelBindPassword.Size = new System.Drawing.Size(56, 13);
            this.labelBindPassword.TabIndex = 14;
            this.labelBindPassword.Text = resources.GetString("$labelBindPassword.Text");
            // 
            // labelBindDN
            // 
            this.labelBindDN.AutoSize = true;
            this.labelBindDN.Enabled = false;
            this.labelBindDN.Location = new System.Drawing.Point(20, 187);
            this.labelBindDN.Name = "labelBindDN";
            this.labelBindDN.Size = new System.Drawing.Size(50, 13);
            this.labelBindDN.TabIndex = 11;
            this.labelBindDN.Text = resources.GetString("$labelBindDN.Text");
            // 
            // textBoxBindPassword
            // 
            this.textBoxBindPassword.Enabled = false;
            this.textBoxBindPassword.Location = new System.Drawing.Point(118, 227);
            this.textBoxBindPassword.Name = "textBoxBindPassword";
            this.textBoxBindPassword.PasswordChar = '*';
            this.textBoxBindPassword.Size = new System.Drawing.Size(287, 20);
            this.textBoxBindPassword.TabIndex = 15;
            this.textBoxBindPassword.UseSystemPasswordChar = true;
            // 
            // textBoxBindDN
            // 
            this.textBoxBindDN.Enabled = false;
            this.textBoxBindDN.Location = new System.Drawing.Point(118, 184);
            this.textBoxBindDN.Name = "textBoxBindDN";
            this.textBoxBindDN.Size = new System.Drawing.Size(287, 20);
            this.textBoxBindDN.TabIndex = 12;
            // 
            // checkBoxSSL
            // 
            this.checkBoxSSL.AutoSize = true;
            this.checkBoxSSL.CheckAlign = System.Drawing.ContentAlignment.BottomRight;
            this.checkBoxSSL.Enabled = false;
            this.checkBoxSSL.Location = new System.Drawing.Point(332, 79);
            this.checkBoxSSL.Name = "checkBoxSSL";
            this.checkBoxSSL.Size = new System.Drawing.Size(46, 17);
            this.checkBoxSSL.TabIndex = 7;
            this.checkBoxSSL.Text = resources.GetString("$checkBoxSSL.Text");
            this.checkBoxSSL.UseVisualStyleBackColor = true;
            // 
            // labelExampleUserIDName
            // 
            this.labelExampleUserIDName.AutoSize = true;
            this.labelExampleUserIDName.Enabled = false;
            this.labelExampleUserIDName.Location = new System.Drawing.Point(203, 368);
            this.labelExampleUserIDName.Name = "labelExampleUserIDName";
            this.labelExampleUserIDName.Size = new System.Drawing.Size(64, 13);
            this.labelExampleUserIDName.TabIndex = 21;
            this.labelExampleUserIDName.Text = resources.GetString("$labelExampleUserIDName.Text");
            this.labelExampleUserIDName.BringToFront();
            // 
            // labelUserIDName
            // 
            this.labelUserIDName.AutoSize = true;
            this.labelUserIDName.Enabled = false;
            this.labelUserIDName.Location = new System.Drawing.Point(23, 349);
            this.labelUserIDName.Name = "labelUserIDName";
            this.labelUserIDName.Size = new System.Drawing.Size(116, 13);
            this.labelUserIDName.TabIndex = 20;
            this.labelUserIDName.Text = resources.GetString("$labelUserIDName.Text");
            // 
            // labelExampleBaseDN
            // 
            this.labelExampleBaseDN.AutoSize = true;
            this.labelExampleBaseDN.Enabled = false;
            this.labelExampleBaseDN.Location = new System.Drawing.Point(120, 326);
            this.labelExampleBaseDN.Name = "labelExampleBaseDN";
            this.labelExampleBaseDN.Size = new System.Drawing.Size(145, 13);
            this.labelExampleBaseDN.TabIndex = 19;
            this.labelExampleBaseDN.Text = resources.GetString("$labelExampleBaseDN.Text");
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Enabled = false;
            this.numericUpDownPort.Location = new System.Drawing.Point(269, 78);
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(63, 20);
            this.numericUpDownPort.TabIndex = 6;
            this.numericUpDownPort.Value = new decimal(new int[] {
            389,
            0,
            0,
            0});
            // 
            // labelBaseDN
            // 
            this.labelBaseDN.AutoSize = true;
            this.labelBaseDN.Enabled = false;
            this.labelBaseDN.Location = new System.Drawing.Point(22, 295);
            this.labelBaseDN.Name = "labelBaseDN";
            this.labelBaseDN.Size = new System.Drawing.Size(53, 13);
            this.labelBaseDN.TabIndex = 17;
            this.labelBaseDN.Text = resources.GetString("$labelBaseDN.Text");
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Enabled = false;
            this.labelPort.Location = new System.Drawing.Point(226, 80);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(29, 13);
            this.labelPort.TabIndex = 5;
            this.labelPort.Text = resources.GetString("$labelPort.Text");
            // 
            // labelHost
            // 
            this.labelHost.AutoSize = true;
            this.labelHost.Enabled = false;
            this.labelHost.Location = new System.Drawing.Point(46, 80);
            this.labelHost.Name = "labelHost";
            this.labelHost.Size = new System.Drawing.Size(32, 13);
            this.labelHost.TabIndex = 3;
            this.labelHost.Text = resources.GetString("$labelHost.Text");
            // 
            // radioButtonUseLDAP
            // 
            this.radioButtonUseLDAP.AutoSize = true;
            this.radioButtonUseLDAP.Location = new System.Drawing.Point(23, 52);
            this.radioButtonUseLDAP.Name = "radioButtonUseLDAP";
            this.radioButtonUseLDAP.Size = new System.Drawing.Size(166, 17);
            this.radioButtonUseLDAP.TabIndex = 2;
            this.radioButtonUseLDAP.Text = resources.GetString("$radioButtonUseLDAP.Text");
            this.radioButtonUseLDAP.UseVisualStyleBackColor = true;
            this.radioButtonUseLDAP.CheckedChanged += new System.EventHandler(this.radioButtonUseLDAP_CheckedChanged);
            // 
            // radioButtonUseAD
            // 
            this.radioButtonUseAD.AutoSize = true;
            this.radioButtonUseAD.Checked = true;
            this.radioButtonUseAD.Location = new System.Drawing.Point(23, 29);
            this.radioButtonUseAD.Name = "radioButtonUseAD";
            this.radioButtonUseAD.Size = new System.Drawing.Size(191, 17);
            this.radioButtonUseAD.TabIndex = 1;
            this.radioButtonUseAD.TabStop = true;
            this.radioButtonUseAD.Text = resources.GetString("$radioButtonUseAD.Text");
            this.radioButtonUseAD.UseVisualStyleBackColor = true;
            this.radioButtonUseAD.CheckedChanged += new System.EventHandler(this.radioButtonUseAD_CheckedChanged);
            // 
            // frmActionWindowUMAPIUpdateSettingLDAP
            // 
            this.ClientSize = new System.Drawing.Size(1150, 600);
            this.Name = "frmActionWindowUMAPIUpdateSettingLDAP";
            this.Text = resources.GetString("$this.Text");
            this.clientSpace.ResumeLayout(false);
            this.groupBoxLDAPSettings.ResumeLayout(false);
            this.groupBoxLDAPSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// UseAD and UseLDAP are AutoCheck siblings, so switching between them raises
        /// CheckedChanged on both and the enable logic runs twice. The result is the same either
        /// way, because it depends only on the final state of radioButtonUseLDAP.
        /// </summary>
        private void radioButtonUseAD_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
            EnableControls2(radioButtonUseLDAP.Checked);
        }

        private void radioButtonUseLDAP_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls();
            EnableControls2(radioButtonUseLDAP.Checked);
        }

        /// <summary>
        /// Enables every primary-server control when radioButtonUseLDAP is checked and disables it
        /// otherwise, then passes the secondary panel to EnableControls2. The bind DN, bind
        /// password and their labels also need radioButtonUsingBindDN. So with LDAP on and
        /// Anonymous chosen, host, port and the rest are enabled while the bind fields stay
        /// disabled.
        /// </summary>
        void EnableControls()
        {
            textBoxHost.Enabled = radioButtonUseLDAP.Checked;
            numericUpDownPort.Enabled = radioButtonUseLDAP.Checked;
            textBoxBaseDN.Enabled = radioButtonUseLDAP.Checked;
            textBoxUserIDName.Enabled = radioButtonUseLDAP.Checked;
            textBoxUserObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            textBoxGroupMembersAttribute.Enabled = radioButtonUseLDAP.Checked;
            textBoxGroupObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            checkBoxSSL.Enabled = radioButtonUseLDAP.Checked;
            radioButtonAnonymous.Enabled = radioButtonUseLDAP.Checked;
            radioButtonUsingNTUser.Enabled = radioButtonUseLDAP.Checked;
            radioButtonUsingBindDN.Enabled = radioButtonUseLDAP.Checked;
            labelHost.Enabled = radioButtonUseLDAP.Checked;
            labelPort.Enabled = radioButtonUseLDAP.Checked;
            labelBaseDN.Enabled = radioButtonUseLDAP.Checked;
            labelUserIDName.Enabled = radioButtonUseLDAP.Checked;
            labelUserObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            labelExampleUserIDName.Enabled = radioButtonUseLDAP.Checked;
            labelGroupMembersAttribute.Enabled = radioButtonUseLDAP.Checked;
            labelGroupObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            labelExampleUserObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            labelExampleBaseDN.Enabled = radioButtonUseLDAP.Checked;
            labelExampleGroupMembersAttribute.Enabled = radioButtonUseLDAP.Checked;
            labelExampleGroupObjectClassName.Enabled = radioButtonUseLDAP.Checked;
            linkButtonTestConnection.Enabled = radioButtonUseLDAP.Checked;

            // The secondary-server check box itself follows only the LDAP choice. Its own Checked
            // value then decides, inside EnableControls2, whether the secondary fields open.
            checkBoxUseSecondaryLDAPServer.Enabled = radioButtonUseLDAP.Checked;

            // Called here so every caller of EnableControls, including the primary credential
            // handlers, also refreshes the secondary panel.
            EnableControls2(radioButtonUseLDAP.Checked);

            textBoxBindDN.Enabled = radioButtonUseLDAP.Checked && radioButtonUsingBindDN.Checked;
            textBoxBindPassword.Enabled = radioButtonUseLDAP.Checked && radioButtonUsingBindDN.Checked;
            labelBindDN.Enabled = radioButtonUseLDAP.Checked && radioButtonUsingBindDN.Checked;
            labelBindPassword.Enabled = radioButtonUseLDAP.Checked && radioButtonUsingBindDN.Checked;
            labelExampleBindDN.Enabled = radioButtonUseLDAP.Checked && radioButtonUsingBindDN.Checked;
        }

        private void linkLabelOK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void linkLabelOK_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads every setting from UMAPILib.CNTSecurity into its cached field and its control.
        /// Assigning Checked here raises the same CheckedChanged handlers as a user click, so the
        /// enable state follows the loaded values. radioButtonUseLDAP triggers EnableControls, the
        /// secondary check box triggers EnableControls2, and the credential switches below trigger
        /// the exclusion handlers, which also refresh the bind fields.
        /// </summary>
        protected override void OnSelectItem(IBLEItem item)
        {
            // 이 값은 서버 설정파일에서 읽어와야 한다.
            UseCustomLDAPServer = UMAPILib.CNTSecurity.UseCustomLDAPServer;
            // Checked raises CheckedChanged only when the value actually changes. With the
            // designer default (UseAD checked) and a stored false, no handler runs and the LDAP
            // fields simply stay disabled.
            radioButtonUseLDAP.Checked = UseCustomLDAPServer;

            UseSecondaryLDAPServer = UMAPILib.CNTSecurity.UseSecondaryLDAPServer;
            checkBoxUseSecondaryLDAPServer.Checked = UseSecondaryLDAPServer;

            CustomLDAPServerHost = UMAPILib.CNTSecurity.CustomLDAPServerHost;
            textBoxHost.Text = CustomLDAPServerHost;

            SecondaryLDAPServerHost = UMAPILib.CNTSecurity.SecondaryLDAPServerHost;
            textBoxHost2.Text = SecondaryLDAPServerHost;

            CustomLDAPServerPort = UMAPILib.CNTSecurity.CustomLDAPServerPort;
            // Out-of-range ports are replaced because NumericUpDown rejects a Value above its
            // Maximum of 65535 with an exception. Example: a stored 70000 shows as 389 while the
            // cached field keeps 70000, so a later SaveChanges sees 70000 != 389 and writes 389.
            if ((CustomLDAPServerPort >= 0 && CustomLDAPServerPort <= 65535))
            {
                numericUpDownPort.Value = CustomLDAPServerPort;
            }
            else
            {
                numericUpDownPort.Value = 389;
            }

            SecondaryLDAPServerPort = UMAPILib.CNTSecurity.SecondaryLDAPServerPort;
            // Same range check and the same 389 fallback for the secondary port.
            if ((SecondaryLDAPServerPort >= 0 && SecondaryLDAPServerPort <= 65535))
            {
                numericUpDownPort2.Value = SecondaryLDAPServerPort;
            }
            else
            {
                numericUpDownPort2.Value = 389;
            }

            CustomLDAPServerBaseDN = UMAPILib.CNTSecurity.CustomLDAPServerBaseDN;
            textBoxBaseDN.Text = CustomLDAPServerBaseDN;
            CustomLDAPServerUserIDName = UMAPILib.CNTSecurity.CustomLDAPServerUserIDName;
            textBoxUserIDName.Text = CustomLDAPServerUserIDName;

            CustomLDAPServerUserObjectClass = UMAPILib.CNTSecurity.CustomLDAPServerUserObjectClass;
            textBoxUserObjectClassName.Text = CustomLDAPServerUserObjectClass;
            CustomLDAPServerGroupMemberAttribute = UMAPILib.CNTSecurity.CustomLDAPServerGroupMemberAttribute;
            textBoxGroupMembersAttribute.Text = CustomLDAPServerGroupMemberAttribute;
            CustomLDAPServerGroupObjectClass = UMAPILib.CNTSecurity.CustomLDAPServerGroupObjectClass;
            textBoxGroupObjectClassName.Text = CustomLDAPServerGroupObjectClass;

            CustomLDAPServerUseSSL = UMAPILib.CNTSecurity.CustomLDAPServerUseSSL;
            checkBoxSSL.Checked = CustomLDAPServerUseSSL;

            SecondaryLDAPServerUseSSL = UMAPILib.CNTSecurity.SecondaryLDAPServerUseSSL;
            checkBoxSSL2.Checked = SecondaryLDAPServerUseSSL;

            CustomLDAPServerCredentialsType = UMAPILib.CNTSecurity.CustomLDAPServerCredentialsType;

            // Checking one button runs its CheckedChanged handler, which clears the other two and
            // calls EnableControls. A value matching none of the three cases falls to default and
            // leaves the buttons as they were.
            switch (CustomLDAPServerCredentialsType)
            {
                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.Anonymous:
                    radioButtonAnonymous.Checked = true;
                    break;

                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.NTLogonUserNameAndPassword:
                    radioButtonUsingNTUser.Checked = true;
                    break;

                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.BindDNAndPassword:
                    radioButtonUsingBindDN.Checked = true;
                    break;

                default:
                    break;
            }

            SecondaryLDAPServerCredentialsType = UMAPILib.CNTSecurity.SecondaryLDAPServerCredentialsType;

            // Same mapping for the secondary server. The handlers reached here use
            // CheckedChangedProcessing2 and refresh only the secondary panel.
            switch (SecondaryLDAPServerCredentialsType)
            {
                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.Anonymous:
                    radioButtonAnonymous2.Checked = true;
                    break;

                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.NTLogonUserNameAndPassword:
                    radioButtonUsingNTUser2.Checked = true;
                    break;

                case UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.BindDNAndPassword:
                    radioButtonUsingBindDN2.Checked = true;
                    break;

                default:
                    break;
            }

            // Bind DN and password are loaded after the credential kind, so the text boxes are
            // filled whether or not that choice leaves them enabled.
            CustomLDAPServerBindDN = UMAPILib.CNTSecurity.CustomLDAPServerBindDN;
            textBoxBindDN.Text = CustomLDAPServerBindDN;

            CustomLDAPServerBindPassword = UMAPILib.CNTSecurity.CustomLDAPServerBindPassword;
            textBoxBindPassword.Text = CustomLDAPServerBindPassword;

            SecondaryLDAPServerBindDN = UMAPILib.CNTSecurity.SecondaryLDAPServerBindDN;
            textBoxBindDN2.Text = SecondaryLDAPServerBindDN;

            SecondaryLDAPServerBindPassword = UMAPILib.CNTSecurity.SecondaryLDAPServerBindPassword;
            textBoxBindPassword2.Text = SecondaryLDAPServerBindPassword;
        }

        /// <summary>
        /// Writes each edited setting back to UMAPILib.CNTSecurity in a fixed sequence of
        /// independent blocks. Each block builds its audit message, compares the control with the
        /// cached field and, only on a difference, writes the value, updates the field and adds an
        /// info entry. If a block throws, its message is logged as an error and the exception
        /// passes on, so later blocks are skipped while earlier writes remain. Otherwise Update
        /// runs and true is returned.
        /// </summary>
        protected bool SaveChanges()
        {
            // One ResourceManager supplies every audit text. Each message nests a setting-specific
            // format, looked up under a UMAPISettingLDAP key, inside the shared
            // Audit.UMAPIChangeSettingsLDAP format.
            ResourceManager resourceManager = new ResourceManager();
            // Starts empty so a catch block still has a string to log if building the message is
            // what threw.
            string auditMessage = "";

            try
            {
                // The key suffix comes from bool.ToString, so it is UseCustomLDAPServer.True or
                // UseCustomLDAPServer.False. Host, port, user ID name and base DN are passed as
                // extra format arguments whether or not this setting changed.
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.UseCustomLDAPServer." + radioButtonUseLDAP.Checked.ToString()), textBoxHost.Text, numericUpDownPort.Value, textBoxUserIDName.Text, textBoxBaseDN.Text));
                // Only the LDAP radio button is compared, because UseAD is simply the other state
                // of this one boolean.
                if (UseCustomLDAPServer != radioButtonUseLDAP.Checked)
                {
                    UMAPILib.CNTSecurity.UseCustomLDAPServer = radioButtonUseLDAP.Checked;
                    UseCustomLDAPServer = radioButtonUseLDAP.Checked;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                // The secondary message also takes its True/False key suffix from the check box,
                // and receives the secondary host and port as arguments.
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.UseSecondaryLDAPServer." + checkBoxUseSecondaryLDAPServer.Checked.ToString()), textBoxHost2.Text, numericUpDownPort2.Value));
                if (UseSecondaryLDAPServer != checkBoxUseSecondaryLDAPServer.Checked)
                {
                    UMAPILib.CNTSecurity.UseSecondaryLDAPServer = checkBoxUseSecondaryLDAPServer.Checked;
                    UseSecondaryLDAPServer = checkBoxUseSecondaryLDAPServer.Checked;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }
            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerHost"), textBoxHost.Text));
                // Hosts are compared after lower-casing both sides. Editing only the case, e.g.
                // from LDAP01 to ldap01, writes and logs nothing, and the stored text keeps its
                // old case.
                if (CustomLDAPServerHost.ToLower() != textBoxHost.Text.ToLower())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerHost = textBoxHost.Text;
                    CustomLDAPServerHost = textBoxHost.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerHost"), textBoxHost2.Text));
                // Same case-insensitive host comparison for the secondary server.
                if (SecondaryLDAPServerHost.ToLower() != textBoxHost2.Text.ToLower())
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerHost = textBoxHost2.Text;
                    SecondaryLDAPServerHost = textBoxHost2.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerPort"), numericUpDownPort.Value.ToString()));
                // NumericUpDown.Value is a decimal and is cast to int for both the comparison and
                // the write. The designer range of 0–65535 keeps it well inside int.
                if (CustomLDAPServerPort != (int)numericUpDownPort.Value)
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerPort = (int)numericUpDownPort.Value;
                    CustomLDAPServerPort = (int)numericUpDownPort.Value;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }
            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerPort"), numericUpDownPort2.Value.ToString()));
                // Same cast and comparison for the secondary port.
                if (SecondaryLDAPServerPort != (int)numericUpDownPort2.Value)
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerPort = (int)numericUpDownPort2.Value;
                    SecondaryLDAPServerPort = (int)numericUpDownPort2.Value;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                // The SSL message has no extra argument: the whole text is the resource whose key
                // ends in True or False, taken from the check box.
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerUseSSL." + checkBoxSSL.Checked.ToString()));
                if (CustomLDAPServerUseSSL != checkBoxSSL.Checked)
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerUseSSL = checkBoxSSL.Checked;
                    CustomLDAPServerUseSSL = checkBoxSSL.Checked;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerUseSSL." + checkBoxSSL2.Checked.ToString()));
                // Same True/False key scheme for the secondary SSL flag.
                if (SecondaryLDAPServerUseSSL != checkBoxSSL2.Checked)
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerUseSSL = checkBoxSSL2.Checked;
                    SecondaryLDAPServerUseSSL = checkBoxSSL2.Checked;
                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerBaseDN"), textBoxBaseDN.Text));
                // Base DN and, in the blocks after it, the attribute and object class names are
                // compared upper-cased, so edits that only change case are ignored.
                if (CustomLDAPServerBaseDN.ToUpper() != textBoxBaseDN.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerBaseDN = textBoxBaseDN.Text;
                    CustomLDAPServerBaseDN = textBoxBaseDN.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerUserIDName"), textBoxUserIDName.Text));
                if (CustomLDAPServerUserIDName.ToUpper() != textBoxUserIDName.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerUserIDName = textBoxUserIDName.Text;
                    CustomLDAPServerUserIDName = textBoxUserIDName.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerGroupMemberAttribute"), textBoxGroupMembersAttribute.Text));
                if (CustomLDAPServerGroupMemberAttribute.ToUpper() != textBoxGroupMembersAttribute.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerGroupMemberAttribute = textBoxGroupMembersAttribute.Text;
                    CustomLDAPServerGroupMemberAttribute = textBoxGroupMembersAttribute.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerUserObjectClass"), textBoxUserObjectClassName.Text));
                if (CustomLDAPServerUserObjectClass.ToUpper() != textBoxUserObjectClassName.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerUserObjectClass = textBoxUserObjectClassName.Text;
                    CustomLDAPServerUserObjectClass = textBoxUserObjectClassName.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerGroupObjectClass"), textBoxGroupObjectClassName.Text));
                if (CustomLDAPServerGroupObjectClass.ToUpper() != textBoxGroupObjectClassName.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerGroupObjectClass = textBoxGroupObjectClassName.Text;
                    CustomLDAPServerGroupObjectClass = textBoxGroupObjectClassName.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                // Starts at the enum's zero value, which remains only if none of the three buttons
                // is checked. Otherwise the first checked button, in the order Anonymous, NT user,
                // bind DN, decides.
                UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum customLDAPServerCredentialsType = 0;
                if (radioButtonAnonymous.Checked)
                {
                    customLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.Anonymous;
                }
                else if (radioButtonUsingNTUser.Checked)
                {
                    customLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.NTLogonUserNameAndPassword;
                }
                else if (radioButtonUsingBindDN.Checked)
                {
                    customLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.BindDNAndPassword;
                }

                // The resource key ends in the enum's ToString, e.g.
                // CustomLDAPServerCredentialsType.BindDNAndPassword when the bind DN button is
                // checked.
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerCredentialsType." + customLDAPServerCredentialsType.ToString()));
                if (CustomLDAPServerCredentialsType != customLDAPServerCredentialsType)
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerCredentialsType = customLDAPServerCredentialsType;
                    CustomLDAPServerCredentialsType = customLDAPServerCredentialsType;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                // The secondary credential kind is derived from the second trio in the same order
                // and from the same zero starting value.
                UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum secondaryLDAPServerCredentialsType = 0;
                if (radioButtonAnonymous2.Checked)
                {
                    secondaryLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.Anonymous;
                }
                else if (radioButtonUsingNTUser2.Checked)
                {
                    secondaryLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.NTLogonUserNameAndPassword;
                }
                else if (radioButtonUsingBindDN2.Checked)
                {
                    secondaryLDAPServerCredentialsType = UMAPILib.UmapiEnums.CustomLDAPServerCredentialsTypeEnum.BindDNAndPassword;
                }

                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerCredentialsType." + secondaryLDAPServerCredentialsType.ToString()));
                if (SecondaryLDAPServerCredentialsType != secondaryLDAPServerCredentialsType)
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerCredentialsType = secondaryLDAPServerCredentialsType;
                    SecondaryLDAPServerCredentialsType = secondaryLDAPServerCredentialsType;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerBindDN"), textBoxBindDN.Text));
                // Bind DNs are compared upper-cased; the secondary block below follows the same
                // rule.
                if (CustomLDAPServerBindDN.ToUpper() != textBoxBindDN.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerBindDN = textBoxBindDN.Text;
                    CustomLDAPServerBindDN = textBoxBindDN.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), string.Format(resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerBindDN"), textBoxBindDN2.Text));
                if (SecondaryLDAPServerBindDN.ToUpper() != textBoxBindDN2.Text.ToUpper())
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerBindDN = textBoxBindDN2.Text;
                    SecondaryLDAPServerBindDN = textBoxBindDN2.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            try
            {
                // The password message takes no argument, so the password text never enters the
                // audit log. The comparison below is exact.
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.CustomLDAPServerBindPassword"));
                if (CustomLDAPServerBindPassword != textBoxBindPassword.Text)
                {
                    UMAPILib.CNTSecurity.CustomLDAPServerBindPassword = textBoxBindPassword.Text;
                    CustomLDAPServerBindPassword = textBoxBindPassword.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }
            try
            {
                auditMessage = string.Format(resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP"), resourceManager.GetString("UMAPISettingLDAP.SecondaryLDAPServerBindPassword"));
                if (SecondaryLDAPServerBindPassword != textBoxBindPassword2.Text)
                {
                    UMAPILib.CNTSecurity.SecondaryLDAPServerBindPassword = textBoxBindPassword2.Text;
                    SecondaryLDAPServerBindPassword = textBoxBindPassword2.Text;

                    LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(auditMessage);
                }
            }
            catch (System.Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(string.Format("{0}: {1}", auditMessage, ex.Message));

                throw ex;
            }

            // Reached only when every block above completed without an exception.
            BLEUMAPISettingLDAP.GetInstance().Update();
            
            return true;

        }


        //Action 전처리
        protected override bool OnAction(IBLEItem currentItem)
        {
            // The action result is whatever SaveChanges returns. Its exceptions are not caught
            // here and reach the caller.
            return SaveChanges();
        }

        /// <summary>
        /// Saves the current edits through SaveChanges and then asks UMAPILib.CNTSecurity to test
        /// the primary connection, so running a test also commits whatever was typed. Any exception
        /// from saving or testing becomes a failed result, with the exception message as the output
        /// text.
        /// </summary>
        private void linkButtonTestConnection_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            ResourceManager resourceManager = new ResourceManager();

            string output = "";
            bool result;
            try
            {
                SaveChanges();
                // TestLDAPConnection returns its detail text through the ref parameter. That text
                // starts empty and is appended to the failure message.
                result = UMAPILib.CNTSecurity.TestLDAPConnection(ref output);
            }
            catch (System.Exception ex)
            {
                result = false;
                output = ex.Message;
            }
            // The catch above handles every exception, so the cursor is always reset here before
            // the result box is shown.
            this.Cursor = Cursors.Arrow;

            if (result)
            {
                MessageBox.Show(resourceManager.GetString("UMAPISettingLDAP.TestCustomLDAPServerSucceeded"), linkButtonTestConnection.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // On failure the localized failure text and the output are joined with a single
                // space.
                MessageBox.Show(resourceManager.GetString("UMAPISettingLDAP.TestCustomLDAPServerFailed") + " " + output, linkButtonTestConnection.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Keeps the primary trio exclusive. Example: when Anonymous becomes checked, the flag is
        /// set and NT user and bind DN are set to false; their handlers see the flag and return.
        /// EnableControls then disables the bind fields, and the flag is cleared.
        /// </summary>
        private void radioButtonAnonymous_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing)
            {
                CheckedChangedProcessing = true;
                radioButtonUsingNTUser.Checked = !radioButtonAnonymous.Checked;
                radioButtonUsingBindDN.Checked = !radioButtonAnonymous.Checked;
                EnableControls();
                CheckedChangedProcessing = false;
            }
        }

        /// <summary>
        /// Same pattern driven by the NT user button: the bind DN button is cleared first, then
        /// Anonymous.
        /// </summary>
        private void radioButtonUsingNTUser_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing)
            {
                CheckedChangedProcessing = true;
                radioButtonUsingBindDN.Checked = !radioButtonUsingNTUser.Checked;
                radioButtonAnonymous.Checked = !radioButtonUsingNTUser.Checked;
                EnableControls();
                CheckedChangedProcessing = false;
            }
        }

        /// <summary>
        /// Same pattern driven by the bind DN button. Afterwards EnableControls enables the bind DN
        /// and password fields, because radioButtonUsingBindDN is now checked.
        /// </summary>
        private void radioButtonUsingBindDN_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing)
            {
                CheckedChangedProcessing = true;
                radioButtonUsingNTUser.Checked = !radioButtonUsingBindDN.Checked;
                radioButtonAnonymous.Checked = !radioButtonUsingBindDN.Checked;
                EnableControls();
                CheckedChangedProcessing = false;
            }
        }

        /// <summary>
        /// With AutoCheck off, a click does not change Checked, so this handler checks the button
        /// itself. Clicking an already checked button does nothing, which means a choice can only
        /// be replaced, not cleared.
        /// </summary>
        private void radioButtonAnonymous_Click(object sender, EventArgs e)
        {
            if (!radioButtonAnonymous.Checked)
            {
                radioButtonAnonymous.Checked = true;
            }
        }

        /// <summary>
        /// Same click-to-check behaviour for the NT user button.
        /// </summary>
        private void radioButtonUsingNTUser_Click(object sender, EventArgs e)
        {
            if (!radioButtonUsingNTUser.Checked)
            {
                radioButtonUsingNTUser.Checked = true;
            }
        }

        /// <summary>
        /// Same click-to-check behaviour for the bind DN button.
        /// </summary>
        private void radioButtonUsingBindDN_Click(object sender, EventArgs e)
        {
            if (!radioButtonUsingBindDN.Checked)
            {
                radioButtonUsingBindDN.Checked = true;
            }
        }

        /// <summary>
        /// Enables the secondary-server controls only when both the caller's flag (the LDAP choice)
        /// and checkBoxUseSecondaryLDAPServer are true. Example: with LDAP chosen but the box
        /// unchecked, enable becomes false, so host, port, SSL, credential buttons and test link
        /// are all disabled. The bind DN and password controls also need radioButtonUsingBindDN2
        /// checked.
        /// </summary>
        void EnableControls2(bool enable)
        {
            enable = checkBoxUseSecondaryLDAPServer.Checked && enable;

            textBoxHost2.Enabled = enable;
            numericUpDownPort2.Enabled = enable;
            checkBoxSSL2.Enabled = enable;
            radioButtonAnonymous2.Enabled = enable;
            radioButtonUsingNTUser2.Enabled = enable;
            radioButtonUsingBindDN2.Enabled = enable;
            labelHost2.Enabled = enable;
            labelPort2.Enabled = enable;
            linkButtonTestConnection2.Enabled = enable;

            textBoxBindDN2.Enabled = enable && radioButtonUsingBindDN2.Checked;
            textBoxBindPassword2.Enabled = enable && radioButtonUsingBindDN2.Checked;
            labelBindDN2.Enabled = enable && radioButtonUsingBindDN2.Checked;
            labelBindPassword2.Enabled = enable && radioButtonUsingBindDN2.Checked;
            labelExampleBindDN2.Enabled = enable && radioButtonUsingBindDN2.Checked;
        }


        /// <summary>
        /// Works like the primary test handler but calls TestSecondaryLDAPConnection after saving.
        /// The message texts and caption are the ones the primary test uses.
        /// </summary>
        private void linkButtonTestConnection2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            ResourceManager resourceManager = new ResourceManager();

            string output = "";
            bool result;
            try
            {
                SaveChanges();
                result = UMAPILib.CNTSecurity.TestSecondaryLDAPConnection(ref output);
            }
            catch (System.Exception ex)
            {
                result = false;
                output = ex.Message;
            }
            this.Cursor = Cursors.Arrow;

            if (result)
            {
                MessageBox.Show(resourceManager.GetString("UMAPISettingLDAP.TestCustomLDAPServerSucceeded"), linkButtonTestConnection.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(resourceManager.GetString("UMAPISettingLDAP.TestCustomLDAPServerFailed") + " " + output, linkButtonTestConnection.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Secondary counterpart of the primary exclusion handlers. It is guarded by
        /// CheckedChangedProcessing2 and refreshes only the secondary panel, through
        /// EnableControls2 with the current LDAP choice.
        /// </summary>
        private void radioButtonAnonymous2_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing2)
            {
                CheckedChangedProcessing2 = true;
                radioButtonUsingNTUser2.Checked = !radioButtonAnonymous2.Checked;
                radioButtonUsingBindDN2.Checked = !radioButtonAnonymous2.Checked;
                EnableControls2(radioButtonUseLDAP.Checked);
                CheckedChangedProcessing2 = false;
            }
        }

        /// <summary>
        /// Same pattern driven by the secondary NT user button.
        /// </summary>
        private void radioButtonUsingNTUser2_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing2)
            {
                CheckedChangedProcessing2 = true;
                radioButtonUsingBindDN2.Checked = !radioButtonUsingNTUser2.Checked;
                radioButtonAnonymous2.Checked = !radioButtonUsingNTUser2.Checked;
                EnableControls2(radioButtonUseLDAP.Checked);
                CheckedChangedProcessing2 = false;
            }
        }

        /// <summary>
        /// Same pattern driven by the secondary bind DN button, which lets EnableControls2 open the
        /// secondary bind fields.
        /// </summary>
        private void radioButtonUsingBindDN2_CheckedChanged(object sender, EventArgs e)
        {
            if (!CheckedChangedProcessing2)
            {
                CheckedChangedProcessing2 = true;
                radioButtonUsingNTUser2.Checked = !radioButtonUsingBindDN2.Checked;
                radioButtonAnonymous2.Checked = !radioButtonUsingBindDN2.Checked;
                EnableControls2(radioButtonUseLDAP.Checked);
                CheckedChangedProcessing2 = false;
            }
        }

        /// <summary>
        /// Same click-to-check behaviour as the primary buttons, for the secondary trio.
        /// </summary>
        private void radioButtonAnonymous2_Click(object sender, EventArgs e)
        {
            if (!radioButtonAnonymous2.Checked)
            {
                radioButtonAnonymous2.Checked = true;
            }
        }

        private void radioButtonUsingNTUser2_Click(object sender, EventArgs e)
        {
            if (!radioButtonUsingNTUser2.Checked)
            {
                radioButtonUsingNTUser2.Checked = true;
            }
        }

        private void radioButtonUsingBindDN2_Click(object sender, EventArgs e)
        {
            if (!radioButtonUsingBindDN2.Checked)
            {
                radioButtonUsingBindDN2.Checked = true;
            }
        }

        /// <summary>
        /// Re-evaluates only the secondary panel with the current LDAP choice; the primary controls
        /// are unaffected by this box.
        /// </summary>
        private void checkBoxUseSecondaryLDAPServer_CheckedChanged(object sender, EventArgs e)
        {
            EnableControls2(radioButtonUseLDAP.Checked);
        }
    }
}
