namespace fenvatec.ActionWindow
{
	partial class frmActionWindowUMAPIUpdateSetting
	{
		private System.Windows.Forms.GroupBox groupBoxNTAuthenticationOperatingMode;
		private System.Windows.Forms.RadioButton radioButtonTrustedConnection;
		private System.Windows.Forms.RadioButton radioButtonPasswordRequired;
		private System.Windows.Forms.GroupBox groupBoxPasswordPolicy;
		private System.Windows.Forms.TextBox textBoxDefaultPassword;
		private System.Windows.Forms.NumericUpDown numericUpDownPassMinDigitsCount;
		private System.Windows.Forms.NumericUpDown numericUpDownPassMinCapsCount;
		private System.Windows.Forms.NumericUpDown numericUpDownPassMinLength;
		private System.Windows.Forms.NumericUpDown numericUpDownPassHistoryLength;
		private System.Windows.Forms.ComboBox comboBoxPasswordValidityPeriod;
		private System.Windows.Forms.NumericUpDown numericUpDownPasswordValidityPeriod;
		private System.Windows.Forms.TextBox textBoxDefaultPasswordConfirmation;
		private System.Windows.Forms.Label labelDefaultPassword;
		private System.Windows.Forms.NumericUpDown numericUpDownLockAccountAfterNTries;
		private System.Windows.Forms.CheckBox checkBoxPassMinDigitsCount;
		private System.Windows.Forms.CheckBox checkBoxPassMinCapsCount;
		private System.Windows.Forms.CheckBox checkBoxPassMinLength;
		private System.Windows.Forms.CheckBox checkBoxPassHistoryLength;
		private System.Windows.Forms.CheckBox checkBoxDefaultPassword;
		private System.Windows.Forms.CheckBox checkBoxPasswordValidityPeriod;
		private System.Windows.Forms.CheckBox checkBoxLockAccountAfterNTries;
		private System.Windows.Forms.Label labelLockAccountPeriod;
		private System.Windows.Forms.ComboBox comboBoxLockAccountPeriod;
		private System.Windows.Forms.NumericUpDown numericUpDownLockAccountPeriod;
		private System.Windows.Forms.NumericUpDown numericUpDownDefaultPasswordValidityPeriod;
		private System.Windows.Forms.ComboBox comboBoxDefaultPasswordValidityPeriod;
		private System.Windows.Forms.CheckBox checkBoxDefaultPasswordValidityPeriod;
		private System.Windows.Forms.CheckBox checkBoxPasswordNotEqualUserName;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIUpdateSetting));
			this.groupBoxNTAuthenticationOperatingMode = new System.Windows.Forms.GroupBox();
			this.radioButtonPasswordRequired = new System.Windows.Forms.RadioButton();
			this.radioButtonTrustedConnection = new System.Windows.Forms.RadioButton();
			this.groupBoxPasswordPolicy = new System.Windows.Forms.GroupBox();
			this.checkBoxPasswordNotEqualUserName = new System.Windows.Forms.CheckBox();
			this.numericUpDownDefaultPasswordValidityPeriod = new System.Windows.Forms.NumericUpDown();
			this.comboBoxDefaultPasswordValidityPeriod = new System.Windows.Forms.ComboBox();
			this.checkBoxDefaultPasswordValidityPeriod = new System.Windows.Forms.CheckBox();
			this.numericUpDownLockAccountPeriod = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownPasswordValidityPeriod = new System.Windows.Forms.NumericUpDown();
			this.comboBoxLockAccountPeriod = new System.Windows.Forms.ComboBox();
			this.labelLockAccountPeriod = new System.Windows.Forms.Label();
			this.numericUpDownLockAccountAfterNTries = new System.Windows.Forms.NumericUpDown();
			this.checkBoxLockAccountAfterNTries = new System.Windows.Forms.CheckBox();
			this.labelDefaultPassword = new System.Windows.Forms.Label();
			this.textBoxDefaultPasswordConfirmation = new System.Windows.Forms.TextBox();
			this.comboBoxPasswordValidityPeriod = new System.Windows.Forms.ComboBox();
			this.checkBoxPasswordValidityPeriod = new System.Windows.Forms.CheckBox();
			this.textBoxDefaultPassword = new System.Windows.Forms.TextBox();
			this.checkBoxDefaultPassword = new System.Windows.Forms.CheckBox();
			this.numericUpDownPassHistoryLength = new System.Windows.Forms.NumericUpDown();
			this.checkBoxPassHistoryLength = new System.Windows.Forms.CheckBox();
			this.numericUpDownPassMinLength = new System.Windows.Forms.NumericUpDown();
			this.checkBoxPassMinLength = new System.Windows.Forms.CheckBox();
			this.numericUpDownPassMinCapsCount = new System.Windows.Forms.NumericUpDown();
			this.checkBoxPassMinCapsCount = new System.Windows.Forms.CheckBox();
			this.numericUpDownPassMinDigitsCount = new System.Windows.Forms.NumericUpDown();
			this.checkBoxPassMinDigitsCount = new System.Windows.Forms.CheckBox();
			this.clientSpace.SuspendLayout();
			this.groupBoxNTAuthenticationOperatingMode.SuspendLayout();
			this.groupBoxPasswordPolicy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDefaultPasswordValidityPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLockAccountPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPasswordValidityPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLockAccountAfterNTries)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassHistoryLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinCapsCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinDigitsCount)).BeginInit();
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
			this.clientSpace.Controls.Add(this.groupBoxPasswordPolicy);
			this.clientSpace.Controls.Add(this.groupBoxNTAuthenticationOperatingMode);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			// 
			// groupBoxNTAuthenticationOperatingMode
			// 
			resources.ApplyResources(this.groupBoxNTAuthenticationOperatingMode, "groupBoxNTAuthenticationOperatingMode");
			this.groupBoxNTAuthenticationOperatingMode.Controls.Add(this.radioButtonPasswordRequired);
			this.groupBoxNTAuthenticationOperatingMode.Controls.Add(this.radioButtonTrustedConnection);
			this.groupBoxNTAuthenticationOperatingMode.Name = "groupBoxNTAuthenticationOperatingMode";
			this.groupBoxNTAuthenticationOperatingMode.TabStop = false;
			// 
			// radioButtonPasswordRequired
			// 
			resources.ApplyResources(this.radioButtonPasswordRequired, "radioButtonPasswordRequired");
			this.radioButtonPasswordRequired.Name = "radioButtonPasswordRequired";
			// 
			// radioButtonTrustedConnection
			// 
			this.radioButtonTrustedConnection.Checked = true;
			resources.ApplyResources(this.radioButtonTrustedConnection, "radioButtonTrustedConnection");
			this.radioButtonTrustedConnection.Name = "radioButtonTrustedConnection";
			this.radioButtonTrustedConnection.TabStop = true;
			// 
			// groupBoxPasswordPolicy
			// 
			resources.ApplyResources(this.groupBoxPasswordPolicy, "groupBoxPasswordPolicy");
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPasswordNotEqualUserName);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownDefaultPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.comboBoxDefaultPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxDefaultPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownLockAccountPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.comboBoxLockAccountPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.labelLockAccountPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownLockAccountAfterNTries);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxLockAccountAfterNTries);
			this.groupBoxPasswordPolicy.Controls.Add(this.labelDefaultPassword);
			this.groupBoxPasswordPolicy.Controls.Add(this.textBoxDefaultPasswordConfirmation);
			this.groupBoxPasswordPolicy.Controls.Add(this.comboBoxPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPasswordValidityPeriod);
			this.groupBoxPasswordPolicy.Controls.Add(this.textBoxDefaultPassword);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxDefaultPassword);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownPassHistoryLength);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPassHistoryLength);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownPassMinLength);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPassMinLength);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownPassMinCapsCount);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPassMinCapsCount);
			this.groupBoxPasswordPolicy.Controls.Add(this.numericUpDownPassMinDigitsCount);
			this.groupBoxPasswordPolicy.Controls.Add(this.checkBoxPassMinDigitsCount);
			this.groupBoxPasswordPolicy.Name = "groupBoxPasswordPolicy";
			this.groupBoxPasswordPolicy.TabStop = false;
			// 
			// checkBoxPasswordNotEqualUserName
			// 
			resources.ApplyResources(this.checkBoxPasswordNotEqualUserName, "checkBoxPasswordNotEqualUserName");
			this.checkBoxPasswordNotEqualUserName.Name = "checkBoxPasswordNotEqualUserName";
			// 
			// numericUpDownDefaultPasswordValidityPeriod
			// 
			resources.ApplyResources(this.numericUpDownDefaultPasswordValidityPeriod, "numericUpDownDefaultPasswordValidityPeriod");
			this.numericUpDownDefaultPasswordValidityPeriod.Maximum = new decimal(new int[] {99999, 0, 0, 0});
			this.numericUpDownDefaultPasswordValidityPeriod.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownDefaultPasswordValidityPeriod.Name = "numericUpDownDefaultPasswordValidityPeriod";
			this.numericUpDownDefaultPasswordValidityPeriod.Value = new decimal(new int[] {6, 0, 0, 0});
			// 
			// comboBoxDefaultPasswordValidityPeriod
			// 
			this.comboBoxDefaultPasswordValidityPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxDefaultPasswordValidityPeriod, "comboBoxDefaultPasswordValidityPeriod");
			this.comboBoxDefaultPasswordValidityPeriod.Items.AddRange(new object[] {
				resources.GetString("comboBoxDefaultPasswordValidityPeriod.Items"),
				resources.GetString("comboBoxDefaultPasswordValidityPeriod.Items1")});
			this.comboBoxDefaultPasswordValidityPeriod.Name = "comboBoxDefaultPasswordValidityPeriod";
			// 
			// checkBoxDefaultPasswordValidityPeriod
			// 
			resources.ApplyResources(this.checkBoxDefaultPasswordValidityPeriod, "checkBoxDefaultPasswordValidityPeriod");
			this.checkBoxDefaultPasswordValidityPeriod.Name = "checkBoxDefaultPasswordValidityPeriod";
			this.checkBoxDefaultPasswordValidityPeriod.CheckedChanged += new System.EventHandler(this.checkBoxDefaultPasswordValidityPeriod_CheckedChanged);
			// 
			// numericUpDownLockAccountPeriod
			// 
			resources.ApplyResources(this.numericUpDownLockAccountPeriod, "numericUpDownLockAccountPeriod");
			this.numericUpDownLockAccountPeriod.Maximum = new decimal(new int[] {99999, 0, 0, 0});
			this.numericUpDownLockAccountPeriod.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownLockAccountPeriod.Name = "numericUpDownLockAccountPeriod";
			this.numericUpDownLockAccountPeriod.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownLockAccountPeriod.ValueChanged += new System.EventHandler(this.numericUpDownPasswordValidityPeriod_ValueChanged);
			// 
			// numericUpDownPasswordValidityPeriod
			// 
			resources.ApplyResources(this.numericUpDownPasswordValidityPeriod, "numericUpDownPasswordValidityPeriod");
			this.numericUpDownPasswordValidityPeriod.Maximum = new decimal(new int[] {99999, 0, 0, 0});
			this.numericUpDownPasswordValidityPeriod.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPasswordValidityPeriod.Name = "numericUpDownPasswordValidityPeriod";
			this.numericUpDownPasswordValidityPeriod.Value = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPasswordValidityPeriod.ValueChanged += new System.EventHandler(this.numericUpDownPasswordValidityPeriod_ValueChanged);
			// 
			// comboBoxLockAccountPeriod
			// 
			this.comboBoxLockAccountPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxLockAccountPeriod, "comboBoxLockAccountPeriod");
			this.comboBoxLockAccountPeriod.Items.AddRange(new object[] {
				resources.GetString("comboBoxLockAccountPeriod.Items"),
				resources.GetString("comboBoxLockAccountPeriod.Items1"),
				resources.GetString("comboBoxLockAccountPeriod.Items2"),
				resources.GetString("comboBoxLockAccountPeriod.Items3"),
				resources.GetString("comboBoxLockAccountPeriod.Items4")});
			this.comboBoxLockAccountPeriod.Name = "comboBoxLockAccountPeriod";
			this.comboBoxLockAccountPeriod.SelectedIndexChanged += new System.EventHandler(this.comboBoxLockAccountPeriod_SelectedIndexChanged);
			// 
			// labelLockAccountPeriod
			// 
			resources.ApplyResources(this.labelLockAccountPeriod, "labelLockAccountPeriod");
			this.labelLockAccountPeriod.Name = "labelLockAccountPeriod";
			// 
			// numericUpDownLockAccountAfterNTries
			// 
			resources.ApplyResources(this.numericUpDownLockAccountAfterNTries, "numericUpDownLockAccountAfterNTries");
			this.numericUpDownLockAccountAfterNTries.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownLockAccountAfterNTries.Name = "numericUpDownLockAccountAfterNTries";
			this.numericUpDownLockAccountAfterNTries.Value = new decimal(new int[] {3, 0, 0, 0});
			// 
			// checkBoxLockAccountAfterNTries
			// 
			resources.ApplyResources(this.checkBoxLockAccountAfterNTries, "checkBoxLockAccountAfterNTries");
			this.checkBoxLockAccountAfterNTries.Name = "checkBoxLockAccountAfterNTries";
			this.checkBoxLockAccountAfterNTries.CheckedChanged += new System.EventHandler(this.checkBoxLockAccountAfterNTries_CheckedChanged);
			// 
			// labelDefaultPassword
			// 
			resources.ApplyResources(this.labelDefaultPassword, "labelDefaultPassword");
			this.labelDefaultPassword.Name = "labelDefaultPassword";
			// 
			// textBoxDefaultPasswordConfirmation
			// 
			resources.ApplyResources(this.textBoxDefaultPasswordConfirmation, "textBoxDefaultPasswordConfirmation");
			this.textBoxDefaultPasswordConfirmation.Name = "textBoxDefaultPasswordConfirmation";
			// 
			// comboBoxPasswordValidityPeriod
			// 
			this.comboBoxPasswordValidityPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxPasswordValidityPeriod, "comboBoxPasswordValidityPeriod");
			this.comboBoxPasswordValidityPeriod.Items.AddRange(new object[] {
				resources.GetString("comboBoxPasswordValidityPeriod.Items"),
				resources.GetString("comboBoxPasswordValidityPeriod.Items1")});
			this.comboBoxPasswordValidityPeriod.Name = "comboBoxPasswordValidityPeriod";
			// 
			// checkBoxPasswordValidityPeriod
			// 
			resources.ApplyResources(this.checkBoxPasswordValidityPeriod, "checkBoxPasswordValidityPeriod");
			this.checkBoxPasswordValidityPeriod.Name = "checkBoxPasswordValidityPeriod";
			this.checkBoxPasswordValidityPeriod.CheckedChanged += new System.EventHandler(this.checkBoxPasswordValidityPeriod_CheckedChanged);
			// 
			// textBoxDefaultPassword
			// 
			resources.ApplyResources(this.textBoxDefaultPassword, "textBoxDefaultPassword");
			this.textBoxDefaultPassword.Name = "textBoxDefaultPassword";
			this.textBoxDefaultPassword.TextChanged += new System.EventHandler(this.textBoxDefaultPassword_TextChanged);
			// 
			// checkBoxDefaultPassword
			// 
			resources.ApplyResources(this.checkBoxDefaultPassword, "checkBoxDefaultPassword");
			this.checkBoxDefaultPassword.Name = "checkBoxDefaultPassword";
			this.checkBoxDefaultPassword.CheckedChanged += new System.EventHandler(this.checkBoxDefaultPassword_CheckedChanged);
			// 
			// numericUpDownPassHistoryLength
			// 
			resources.ApplyResources(this.numericUpDownPassHistoryLength, "numericUpDownPassHistoryLength");
			this.numericUpDownPassHistoryLength.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPassHistoryLength.Name = "numericUpDownPassHistoryLength";
			this.numericUpDownPassHistoryLength.Value = new decimal(new int[] {4, 0, 0, 0});
			// 
			// checkBoxPassHistoryLength
			// 
			resources.ApplyResources(this.checkBoxPassHistoryLength, "checkBoxPassHistoryLength");
			this.checkBoxPassHistoryLength.Name = "checkBoxPassHistoryLength";
			this.checkBoxPassHistoryLength.CheckedChanged += new System.EventHandler(this.checkBoxPassHistoryLength_CheckedChanged);
			// 
			// numericUpDownPassMinLength
			// 
			resources.ApplyResources(this.numericUpDownPassMinLength, "numericUpDownPassMinLength");
			this.numericUpDownPassMinLength.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPassMinLength.Name = "numericUpDownPassMinLength";
			this.numericUpDownPassMinLength.Value = new decimal(new int[] {6, 0, 0, 0});
			// 
			// checkBoxPassMinLength
			// 
			resources.ApplyResources(this.checkBoxPassMinLength, "checkBoxPassMinLength");
			this.checkBoxPassMinLength.Name = "checkBoxPassMinLength";
			this.checkBoxPassMinLength.CheckedChanged += new System.EventHandler(this.checkBoxPassMinLength_CheckedChanged);
			// 
			// numericUpDownPassMinCapsCount
			// 
			resources.ApplyResources(this.numericUpDownPassMinCapsCount, "numericUpDownPassMinCapsCount");
			this.numericUpDownPassMinCapsCount.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPassMinCapsCount.Name = "numericUpDownPassMinCapsCount";
			this.numericUpDownPassMinCapsCount.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// checkBoxPassMinCapsCount
			// 
			resources.ApplyResources(this.checkBoxPassMinCapsCount, "checkBoxPassMinCapsCount");
			this.checkBoxPassMinCapsCount.Name = "checkBoxPassMinCapsCount";
			this.checkBoxPassMinCapsCount.CheckedChanged += new System.EventHandler(this.checkBoxPassMinCapsCount_CheckedChanged);
			// 
			// numericUpDownPassMinDigitsCount
			// 
			resources.ApplyResources(this.numericUpDownPassMinDigitsCount, "numericUpDownPassMinDigitsCount");
			this.numericUpDownPassMinDigitsCount.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDownPassMinDigitsCount.Name = "numericUpDownPassMinDigitsCount";
			this.numericUpDownPassMinDigitsCount.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// checkBoxPassMinDigitsCount
			// 
			resources.ApplyResources(this.checkBoxPassMinDigitsCount, "checkBoxPassMinDigitsCount");
			this.checkBoxPassMinDigitsCount.Name = "checkBoxPassMinDigitsCount";
			this.checkBoxPassMinDigitsCount.CheckedChanged += new System.EventHandler(this.checkBoxPassMinDigitsCount_CheckedChanged);
			// 
			// frmActionWindowUMAPIUpdateSetting
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowUMAPIUpdateSetting";
			this.clientSpace.ResumeLayout(false);
			this.groupBoxNTAuthenticationOperatingMode.ResumeLayout(false);
			this.groupBoxPasswordPolicy.ResumeLayout(false);
			this.groupBoxPasswordPolicy.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDefaultPasswordValidityPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLockAccountPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPasswordValidityPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLockAccountAfterNTries)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassHistoryLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinCapsCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPassMinDigitsCount)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
