/*
 * A wizard step for choosing a database account on a data link and how it authenticates: NT, or
 * DBMS with a user and password. The owner sets NTAccount and DataLink before the step is entered.
 * OnEnter then fills the label and the account list and picks a starting entry. The
 * SelectedValueChanged handler locks the authentication controls to a known account's stored
 * settings, or unlocks them when the name is not found. The caller reads the outcome through
 * IsUserAuthorized, DBAccessName and DBAccount.
 */
namespace fenvatec.Wizards
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using remoteclient;
	using fenvatec.Controls;
	using MibeVio.Types;
	using MibeVio.Database;

	/// <summary>
	/// Summary description for StepDatabaseAccess.
	/// </summary>
	public class StepDatabaseAccess : Step
	{
		private System.ComponentModel.IContainer components = null;

		private BLEItemDataLink dataLink = null;

		private string ntAccount = null;
		private System.Windows.Forms.Label labelDatabaseAccess;
		private System.Windows.Forms.CheckBox checkBoxAuthorized;
		private System.Windows.Forms.Panel panelDBCredentials;
		protected ComboBoxMandatory comboBoxMandatoryName;
		protected System.Windows.Forms.Label labelDBAccountName;
		protected System.Windows.Forms.Label labelAuthentication;
		protected System.Windows.Forms.Panel panelDBMSAuthentication;
		protected System.Windows.Forms.RadioButton radioButtonDBMSAuthentication;
		protected System.Windows.Forms.RadioButton radioButtonAuthentication;
		private System.Windows.Forms.Panel panelDBCredentialsMargin;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panelDBMSAuthenticationLeft;
		private System.Windows.Forms.Panel panelDBMSAuthenticationInner;
		protected TextBoxMandatory textBoxMandatoryUser;
		protected System.Windows.Forms.Label labelPassword;
		protected System.Windows.Forms.Label labelUser;
		protected TextBoxMandatory textBoxMandatoryPassword;
		private System.Windows.Forms.CheckBox checkBoxEmptyPassword;
		private string labelDatabaseAccessFormat = null;

		public StepDatabaseAccess()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The designer text is kept as a format string because OnEnter overwrites the label on
			// each entry. Without this copy, the second entry would have no placeholders left to
			// fill.
			labelDatabaseAccessFormat = labelDatabaseAccess.Text;
			checkBoxAuthorized.Checked = true;
			textBoxMandatoryPassword.PasswordChar = '*';

			// This handler dereferences dataLink, so DataLink must be set before the combo
			// selection changes.
			this.comboBoxMandatoryName.SelectedValueChanged += new System.EventHandler(this.comboBoxMandatoryName_SelectedValueChanged);

			// NT is the default mode, so the DBMS user and password panel starts disabled.
			radioButtonAuthentication.Checked = true;
			panelDBMSAuthentication.Enabled = false;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepDatabaseAccess));
			this.labelDatabaseAccess = new System.Windows.Forms.Label();
			this.checkBoxAuthorized = new System.Windows.Forms.CheckBox();
			this.panelDBCredentials = new System.Windows.Forms.Panel();
			this.panelDBMSAuthentication = new System.Windows.Forms.Panel();
			this.panelDBMSAuthenticationInner = new System.Windows.Forms.Panel();
			this.checkBoxEmptyPassword = new System.Windows.Forms.CheckBox();
			this.textBoxMandatoryPassword = new fenvatec.Controls.TextBoxMandatory();
			this.textBoxMandatoryUser = new fenvatec.Controls.TextBoxMandatory();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelUser = new System.Windows.Forms.Label();
			this.panelDBMSAuthenticationLeft = new System.Windows.Forms.Panel();
			this.radioButtonDBMSAuthentication = new System.Windows.Forms.RadioButton();
			this.radioButtonAuthentication = new System.Windows.Forms.RadioButton();
			this.labelAuthentication = new System.Windows.Forms.Label();
			this.comboBoxMandatoryName = new fenvatec.Controls.ComboBoxMandatory();
			this.labelDBAccountName = new System.Windows.Forms.Label();
			this.panelDBCredentialsMargin = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelDBCredentials.SuspendLayout();
			this.panelDBMSAuthentication.SuspendLayout();
			this.panelDBMSAuthenticationInner.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelDatabaseAccess
			// 
			this.labelDatabaseAccess.AccessibleDescription = resources.GetString("labelDatabaseAccess.AccessibleDescription");
			this.labelDatabaseAccess.AccessibleName = resources.GetString("labelDatabaseAccess.AccessibleName");
			this.labelDatabaseAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDatabaseAccess.Anchor")));
			this.labelDatabaseAccess.AutoSize = ((bool)(resources.GetObject("labelDatabaseAccess.AutoSize")));
			this.labelDatabaseAccess.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDatabaseAccess.Dock")));
			this.labelDatabaseAccess.Enabled = ((bool)(resources.GetObject("labelDatabaseAccess.Enabled")));
			this.labelDatabaseAccess.Font = ((System.Drawing.Font)(resources.GetObject("labelDatabaseAccess.Font")));
			this.labelDatabaseAccess.Image = ((System.Drawing.Image)(resources.GetObject("labelDatabaseAccess.Image")));
			this.labelDatabaseAccess.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDatabaseAccess.ImageAlign")));
			this.labelDatabaseAccess.ImageIndex = ((int)(resources.GetObject("labelDatabaseAccess.ImageIndex")));
			this.labelDatabaseAccess.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDatabaseAccess.ImeMode")));
			this.labelDatabaseAccess.Location = ((System.Drawing.Point)(resources.GetObject("labelDatabaseAccess.Location")));
			this.labelDatabaseAccess.Name = "labelDatabaseAccess";
			this.labelDatabaseAccess.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDatabaseAccess.RightToLeft")));
			this.labelDatabaseAccess.Size = ((System.Drawing.Size)(resources.GetObject("labelDatabaseAccess.Size")));
			this.labelDatabaseAccess.TabIndex = ((int)(resources.GetObject("labelDatabaseAccess.TabIndex")));
			this.labelDatabaseAccess.Text = resources.GetString("labelDatabaseAccess.Text");
			this.labelDatabaseAccess.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDatabaseAccess.TextAlign")));
			this.labelDatabaseAccess.Visible = ((bool)(resources.GetObject("labelDatabaseAccess.Visible")));
			// 
			// checkBoxAuthorized
			// 
			this.checkBoxAuthorized.AccessibleDescription = resources.GetString("checkBoxAuthorized.AccessibleDescription");
			this.checkBoxAuthorized.AccessibleName = resources.GetString("checkBoxAuthorized.AccessibleName");
			this.checkBoxAuthorized.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxAuthorized.Anchor")));
			this.checkBoxAuthorized.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxAuthorized.Appearance")));
			this.checkBoxAuthorized.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxAuthorized.BackgroundImage")));
			this.checkBoxAuthorized.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxAuthorized.CheckAlign")));
			this.checkBoxAuthorized.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxAuthorized.Dock")));
			this.checkBoxAuthorized.Enabled = ((bool)(resources.GetObject("checkBoxAuthorized.Enabled")));
			this.checkBoxAuthorized.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxAuthorized.FlatStyle")));
			this.checkBoxAuthorized.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxAuthorized.Font")));
			this.checkBoxAuthorized.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxAuthorized.Image")));
			this.checkBoxAuthorized.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxAuthorized.ImageAlign")));
			this.checkBoxAuthorized.ImageIndex = ((int)(resources.GetObject("checkBoxAuthorized.ImageIndex")));
			this.checkBoxAuthorized.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxAuthorized.ImeMode")));
			this.checkBoxAuthorized.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxAuthorized.Location")));
			this.checkBoxAuthorized.Name = "checkBoxAuthorized";
			this.checkBoxAuthorized.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxAuthorized.RightToLeft")));
			this.checkBoxAuthorized.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxAuthorized.Size")));
			this.checkBoxAuthorized.TabIndex = ((int)(resources.GetObject("checkBoxAuthorized.TabIndex")));
			this.checkBoxAuthorized.Text = resources.GetString("checkBoxAuthorized.Text");
			this.checkBoxAuthorized.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxAuthorized.TextAlign")));
			this.checkBoxAuthorized.Visible = ((bool)(resources.GetObject("checkBoxAuthorized.Visible")));
			this.checkBoxAuthorized.CheckedChanged += new System.EventHandler(this.checkBoxAuthorized_CheckedChanged);
			// 
			// panelDBCredentials
			// 
			this.panelDBCredentials.AccessibleDescription = resources.GetString("panelDBCredentials.AccessibleDescription");
			this.panelDBCredentials.AccessibleName = resources.GetString("panelDBCredentials.AccessibleName");
			this.panelDBCredentials.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBCredentials.Anchor")));
			this.panelDBCredentials.AutoScroll = ((bool)(resources.GetObject("panelDBCredentials.AutoScroll")));
			this.panelDBCredentials.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBCredentials.AutoScrollMargin")));
			this.panelDBCredentials.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBCredentials.AutoScrollMinSize")));
			this.panelDBCredentials.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBCredentials.BackgroundImage")));
			this.panelDBCredentials.Controls.Add(this.panelDBMSAuthentication);
			this.panelDBCredentials.Controls.Add(this.radioButtonDBMSAuthentication);
			this.panelDBCredentials.Controls.Add(this.radioButtonAuthentication);
			this.panelDBCredentials.Controls.Add(this.labelAuthentication);
			this.panelDBCredentials.Controls.Add(this.comboBoxMandatoryName);
			this.panelDBCredentials.Controls.Add(this.labelDBAccountName);
			this.panelDBCredentials.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDBCredentials.Dock")));
			this.panelDBCredentials.Enabled = ((bool)(resources.GetObject("panelDBCredentials.Enabled")));
			this.panelDBCredentials.Font = ((System.Drawing.Font)(resources.GetObject("panelDBCredentials.Font")));
			this.panelDBCredentials.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDBCredentials.ImeMode")));
			this.panelDBCredentials.Location = ((System.Drawing.Point)(resources.GetObject("panelDBCredentials.Location")));
			this.panelDBCredentials.Name = "panelDBCredentials";
			this.panelDBCredentials.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDBCredentials.RightToLeft")));
			this.panelDBCredentials.Size = ((System.Drawing.Size)(resources.GetObject("panelDBCredentials.Size")));
			this.panelDBCredentials.TabIndex = ((int)(resources.GetObject("panelDBCredentials.TabIndex")));
			this.panelDBCredentials.Text = resources.GetString("panelDBCredentials.Text");
			this.panelDBCredentials.Visible = ((bool)(resources.GetObject("panelDBCredentials.Visible")));
			// 
			// panelDBMSAuthentication
			// 
			this.panelDBMSAuthentication.AccessibleDescription = resources.GetString("panelDBMSAuthentication.AccessibleDescription");
			this.panelDBMSAuthentication.AccessibleName = resources.GetString("panelDBMSAuthentication.AccessibleName");
			this.panelDBMSAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBMSAuthentication.Anchor")));
			this.panelDBMSAuthentication.AutoScroll = ((bool)(resources.GetObject("panelDBMSAuthentication.AutoScroll")));
			this.panelDBMSAuthentication.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthentication.AutoScrollMargin")));
			this.panelDBMSAuthentication.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthentication.AutoScrollMinSize")));
			this.panelDBMSAuthentication.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBMSAuthentication.BackgroundImage")));
			this.panelDBMSAuthentication.Controls.Add(this.panelDBMSAuthenticationInner);
			this.panelDBMSAuthentication.Controls.Add(this.panelDBMSAuthenticationLeft);
			this.panelDBMSAuthentication.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDBMSAuthentication.Dock")));
			this.panelDBMSAuthentication.Enabled = ((bool)(resources.GetObject("panelDBMSAuthentication.Enabled")));
			this.panelDBMSAuthentication.Font = ((System.Drawing.Font)(resources.GetObject("panelDBMSAuthentication.Font")));
			this.panelDBMSAuthentication.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDBMSAuthentication.ImeMode")));
			this.panelDBMSAuthentication.Location = ((System.Drawing.Point)(resources.GetObject("panelDBMSAuthentication.Location")));
			this.panelDBMSAuthentication.Name = "panelDBMSAuthentication";
			this.panelDBMSAuthentication.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDBMSAuthentication.RightToLeft")));
			this.panelDBMSAuthentication.Size = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthentication.Size")));
			this.panelDBMSAuthentication.TabIndex = ((int)(resources.GetObject("panelDBMSAuthentication.TabIndex")));
			this.panelDBMSAuthentication.Text = resources.GetString("panelDBMSAuthentication.Text");
			this.panelDBMSAuthentication.Visible = ((bool)(resources.GetObject("panelDBMSAuthentication.Visible")));
			// 
			// panelDBMSAuthenticationInner
			// 
			this.panelDBMSAuthenticationInner.AccessibleDescription = resources.GetString("panelDBMSAuthenticationInner.AccessibleDescription");
			this.panelDBMSAuthenticationInner.AccessibleName = resources.GetString("panelDBMSAuthenticationInner.AccessibleName");
			this.panelDBMSAuthenticationInner.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBMSAuthenticationInner.Anchor")));
			this.panelDBMSAuthenticationInner.AutoScroll = ((bool)(resources.GetObject("panelDBMSAuthenticationInner.AutoScroll")));
			this.panelDBMSAuthenticationInner.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationInner.AutoScrollMargin")));
			this.panelDBMSAuthenticationInner.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationInner.AutoScrollMinSize")));
			this.panelDBMSAuthenticationInner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBMSAuthenticationInner.BackgroundImage")));
			this.panelDBMSAuthenticationInner.Controls.Add(this.checkBoxEmptyPassword);
			this.panelDBMSAuthenticationInner.Controls.Add(this.textBoxMandatoryPassword);
			this.panelDBMSAuthenticationInner.Controls.Add(this.textBoxMandatoryUser);
			this.panelDBMSAuthenticationInner.Controls.Add(this.labelPassword);
			this.panelDBMSAuthenticationInner.Controls.Add(this.labelUser);
			this.panelDBMSAuthenticationInner.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDBMSAuthenticationInner.Dock")));
			this.panelDBMSAuthenticationInner.Enabled = ((bool)(resources.GetObject("panelDBMSAuthenticationInner.Enabled")));
			this.panelDBMSAuthenticationInner.Font = ((System.Drawing.Font)(resources.GetObject("panelDBMSAuthenticationInner.Font")));
			this.panelDBMSAuthenticationInner.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDBMSAuthenticationInner.ImeMode")));
			this.panelDBMSAuthenticationInner.Location = ((System.Drawing.Point)(resources.GetObject("panelDBMSAuthenticationInner.Location")));
			this.panelDBMSAuthenticationInner.Name = "panelDBMSAuthenticationInner";
			this.panelDBMSAuthenticationInner.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDBMSAuthenticationInner.RightToLeft")));
			this.panelDBMSAuthenticationInner.Size = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationInner.Size")));
			this.panelDBMSAuthenticationInner.TabIndex = ((int)(resources.GetObject("panelDBMSAuthenticationInner.TabIndex")));
			this.panelDBMSAuthenticationInner.Text = resources.GetString("panelDBMSAuthenticationInner.Text");
			this.panelDBMSAuthenticationInner.Visible = ((bool)(resources.GetObject("panelDBMSAuthenticationInner.Visible")));
			// 
			// checkBoxEmptyPassword
			// 
			this.checkBoxEmptyPassword.AccessibleDescription = resources.GetString("checkBoxEmptyPassword.AccessibleDescription");
			this.checkBoxEmptyPassword.AccessibleName = resources.GetString("checkBoxEmptyPassword.AccessibleName");
			this.checkBoxEmptyPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxEmptyPassword.Anchor")));
			this.checkBoxEmptyPassword.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxEmptyPassword.Appearance")));
			this.checkBoxEmptyPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxEmptyPassword.BackgroundImage")));
			this.checkBoxEmptyPassword.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEmptyPassword.CheckAlign")));
			this.checkBoxEmptyPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxEmptyPassword.Dock")));
			this.checkBoxEmptyPassword.Enabled = ((bool)(resources.GetObject("checkBoxEmptyPassword.Enabled")));
			this.checkBoxEmptyPassword.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxEmptyPassword.FlatStyle")));
			this.checkBoxEmptyPassword.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxEmptyPassword.Font")));
			this.checkBoxEmptyPassword.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxEmptyPassword.Image")));
			this.checkBoxEmptyPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEmptyPassword.ImageAlign")));
			this.checkBoxEmptyPassword.ImageIndex = ((int)(resources.GetObject("checkBoxEmptyPassword.ImageIndex")));
			this.checkBoxEmptyPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxEmptyPassword.ImeMode")));
			this.checkBoxEmptyPassword.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxEmptyPassword.Location")));
			this.checkBoxEmptyPassword.Name = "checkBoxEmptyPassword";
			this.checkBoxEmptyPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxEmptyPassword.RightToLeft")));
			this.checkBoxEmptyPassword.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxEmptyPassword.Size")));
			this.checkBoxEmptyPassword.TabIndex = ((int)(resources.GetObject("checkBoxEmptyPassword.TabIndex")));
			this.checkBoxEmptyPassword.Text = resources.GetString("checkBoxEmptyPassword.Text");
			this.checkBoxEmptyPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxEmptyPassword.TextAlign")));
			this.checkBoxEmptyPassword.Visible = ((bool)(resources.GetObject("checkBoxEmptyPassword.Visible")));
			this.checkBoxEmptyPassword.CheckedChanged += new System.EventHandler(this.checkBoxEmptyPassword_CheckedChanged);
			// 
			// textBoxMandatoryPassword
			// 
			this.textBoxMandatoryPassword.AccessibleDescription = resources.GetString("textBoxMandatoryPassword.AccessibleDescription");
			this.textBoxMandatoryPassword.AccessibleName = resources.GetString("textBoxMandatoryPassword.AccessibleName");
			this.textBoxMandatoryPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryPassword.Anchor")));
			this.textBoxMandatoryPassword.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryPassword.AutoScroll")));
			this.textBoxMandatoryPassword.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryPassword.AutoScrollMargin")));
			this.textBoxMandatoryPassword.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryPassword.AutoScrollMinSize")));
			this.textBoxMandatoryPassword.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryPassword.BackgroundImage")));
			this.textBoxMandatoryPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryPassword.Dock")));
			this.textBoxMandatoryPassword.Enabled = ((bool)(resources.GetObject("textBoxMandatoryPassword.Enabled")));
			this.textBoxMandatoryPassword.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryPassword.Font")));
			this.textBoxMandatoryPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryPassword.ImeMode")));
			this.textBoxMandatoryPassword.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryPassword.Location")));
			this.textBoxMandatoryPassword.MaxLength = 0;
			this.textBoxMandatoryPassword.Name = "textBoxMandatoryPassword";
			this.textBoxMandatoryPassword.Regex = null;
			this.textBoxMandatoryPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryPassword.RightToLeft")));
			this.textBoxMandatoryPassword.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryPassword.Size")));
			this.textBoxMandatoryPassword.TabIndex = ((int)(resources.GetObject("textBoxMandatoryPassword.TabIndex")));
			this.textBoxMandatoryPassword.Visible = ((bool)(resources.GetObject("textBoxMandatoryPassword.Visible")));
			// 
			// textBoxMandatoryUser
			// 
			this.textBoxMandatoryUser.AccessibleDescription = resources.GetString("textBoxMandatoryUser.AccessibleDescription");
			this.textBoxMandatoryUser.AccessibleName = resources.GetString("textBoxMandatoryUser.AccessibleName");
			this.textBoxMandatoryUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryUser.Anchor")));
			this.textBoxMandatoryUser.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryUser.AutoScroll")));
			this.textBoxMandatoryUser.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.AutoScrollMargin")));
			this.textBoxMandatoryUser.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.AutoScrollMinSize")));
			this.textBoxMandatoryUser.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryUser.BackgroundImage")));
			this.textBoxMandatoryUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryUser.Dock")));
			this.textBoxMandatoryUser.Enabled = ((bool)(resources.GetObject("textBoxMandatoryUser.Enabled")));
			this.textBoxMandatoryUser.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryUser.Font")));
			this.textBoxMandatoryUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryUser.ImeMode")));
			this.textBoxMandatoryUser.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryUser.Location")));
			this.textBoxMandatoryUser.MaxLength = 0;
			this.textBoxMandatoryUser.Name = "textBoxMandatoryUser";
			this.textBoxMandatoryUser.Regex = null;
			this.textBoxMandatoryUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryUser.RightToLeft")));
			this.textBoxMandatoryUser.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.Size")));
			this.textBoxMandatoryUser.TabIndex = ((int)(resources.GetObject("textBoxMandatoryUser.TabIndex")));
			this.textBoxMandatoryUser.Visible = ((bool)(resources.GetObject("textBoxMandatoryUser.Visible")));
			// 
			// labelPassword
			// 
			this.labelPassword.AccessibleDescription = resources.GetString("labelPassword.AccessibleDescription");
			this.labelPassword.AccessibleName = resources.GetString("labelPassword.AccessibleName");
			this.labelPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPassword.Anchor")));
			this.labelPassword.AutoSize = ((bool)(resources.GetObject("labelPassword.AutoSize")));
			this.labelPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPassword.Dock")));
			this.labelPassword.Enabled = ((bool)(resources.GetObject("labelPassword.Enabled")));
			this.labelPassword.Font = ((System.Drawing.Font)(resources.GetObject("labelPassword.Font")));
			this.labelPassword.Image = ((System.Drawing.Image)(resources.GetObject("labelPassword.Image")));
			this.labelPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassword.ImageAlign")));
			this.labelPassword.ImageIndex = ((int)(resources.GetObject("labelPassword.ImageIndex")));
			this.labelPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPassword.ImeMode")));
			this.labelPassword.Location = ((System.Drawing.Point)(resources.GetObject("labelPassword.Location")));
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPassword.RightToLeft")));
			this.labelPassword.Size = ((System.Drawing.Size)(resources.GetObject("labelPassword.Size")));
			this.labelPassword.TabIndex = ((int)(resources.GetObject("labelPassword.TabIndex")));
			this.labelPassword.Text = resources.GetString("labelPassword.Text");
			this.labelPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassword.TextAlign")));
			this.labelPassword.Visible = ((bool)(resources.GetObject("labelPassword.Visible")));
			// 
			// labelUser
			// 
			this.labelUser.AccessibleDescription = resources.GetString("labelUser.AccessibleDescription");
			this.labelUser.AccessibleName = resources.GetString("labelUser.AccessibleName");
			this.labelUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUser.Anchor")));
			this.labelUser.AutoSize = ((bool)(resources.GetObject("labelUser.AutoSize")));
			this.labelUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUser.Dock")));
			this.labelUser.Enabled = ((bool)(resources.GetObject("labelUser.Enabled")));
			this.labelUser.Font = ((System.Drawing.Font)(resources.GetObject("labelUser.Font")));
			this.labelUser.Image = ((System.Drawing.Image)(resources.GetObject("labelUser.Image")));
			this.labelUser.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUser.ImageAlign")));
			this.labelUser.ImageIndex = ((int)(resources.GetObject("labelUser.ImageIndex")));
			this.labelUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUser.ImeMode")));
			this.labelUser.Location = ((System.Drawing.Point)(resources.GetObject("labelUser.Location")));
			this.labelUser.Name = "labelUser";
			this.labelUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUser.RightToLeft")));
			this.labelUser.Size = ((System.Drawing.Size)(resources.GetObject("labelUser.Size")));
			this.labelUser.TabIndex = ((int)(resources.GetObject("labelUser.TabIndex")));
			this.labelUser.Text = resources.GetString("labelUser.Text");
			this.labelUser.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUser.TextAlign")));
			this.labelUser.Visible = ((bool)(resources.GetObject("labelUser.Visible")));
			// 
			// panelDBMSAuthenticationLeft
			// 
			this.panelDBMSAuthenticationLeft.AccessibleDescription = resources.GetString("panelDBMSAuthenticationLeft.AccessibleDescription");
			this.panelDBMSAuthenticationLeft.AccessibleName = resources.GetString("panelDBMSAuthenticationLeft.AccessibleName");
			this.panelDBMSAuthenticationLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBMSAuthenticationLeft.Anchor")));
			this.panelDBMSAuthenticationLeft.AutoScroll = ((bool)(resources.GetObject("panelDBMSAuthenticationLeft.AutoScroll")));
			this.panelDBMSAuthenticationLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationLeft.AutoScrollMargin")));
			this.panelDBMSAuthenticationLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationLeft.AutoScrollMinSize")));
			this.panelDBMSAuthenticationLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBMSAuthenticationLeft.BackgroundImage")));
			this.panelDBMSAuthenticationLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDBMSAuthenticationLeft.Dock")));
			this.panelDBMSAuthenticationLeft.Enabled = ((bool)(resources.GetObject("panelDBMSAuthenticationLeft.Enabled")));
			this.panelDBMSAuthenticationLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelDBMSAuthenticationLeft.Font")));
			this.panelDBMSAuthenticationLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDBMSAuthenticationLeft.ImeMode")));
			this.panelDBMSAuthenticationLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelDBMSAuthenticationLeft.Location")));
			this.panelDBMSAuthenticationLeft.Name = "panelDBMSAuthenticationLeft";
			this.panelDBMSAuthenticationLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDBMSAuthenticationLeft.RightToLeft")));
			this.panelDBMSAuthenticationLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthenticationLeft.Size")));
			this.panelDBMSAuthenticationLeft.TabIndex = ((int)(resources.GetObject("panelDBMSAuthenticationLeft.TabIndex")));
			this.panelDBMSAuthenticationLeft.Text = resources.GetString("panelDBMSAuthenticationLeft.Text");
			this.panelDBMSAuthenticationLeft.Visible = ((bool)(resources.GetObject("panelDBMSAuthenticationLeft.Visible")));
			// 
			// radioButtonDBMSAuthentication
			// 
			this.radioButtonDBMSAuthentication.AccessibleDescription = resources.GetString("radioButtonDBMSAuthentication.AccessibleDescription");
			this.radioButtonDBMSAuthentication.AccessibleName = resources.GetString("radioButtonDBMSAuthentication.AccessibleName");
			this.radioButtonDBMSAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonDBMSAuthentication.Anchor")));
			this.radioButtonDBMSAuthentication.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonDBMSAuthentication.Appearance")));
			this.radioButtonDBMSAuthentication.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonDBMSAuthentication.BackgroundImage")));
			this.radioButtonDBMSAuthentication.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonDBMSAuthentication.CheckAlign")));
			this.radioButtonDBMSAuthentication.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonDBMSAuthentication.Dock")));
			this.radioButtonDBMSAuthentication.Enabled = ((bool)(resources.GetObject("radioButtonDBMSAuthentication.Enabled")));
			this.radioButtonDBMSAuthentication.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonDBMSAuthentication.FlatStyle")));
			this.radioButtonDBMSAuthentication.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonDBMSAuthentication.Font")));
			this.radioButtonDBMSAuthentication.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonDBMSAuthentication.Image")));
			this.radioButtonDBMSAuthentication.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonDBMSAuthentication.ImageAlign")));
			this.radioButtonDBMSAuthentication.ImageIndex = ((int)(resources.GetObject("radioButtonDBMSAuthentication.ImageIndex")));
			this.radioButtonDBMSAuthentication.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonDBMSAuthentication.ImeMode")));
			this.radioButtonDBMSAuthentication.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonDBMSAuthentication.Location")));
			this.radioButtonDBMSAuthentication.Name = "radioButtonDBMSAuthentication";
			this.radioButtonDBMSAuthentication.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonDBMSAuthentication.RightToLeft")));
			this.radioButtonDBMSAuthentication.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonDBMSAuthentication.Size")));
			this.radioButtonDBMSAuthentication.TabIndex = ((int)(resources.GetObject("radioButtonDBMSAuthentication.TabIndex")));
			this.radioButtonDBMSAuthentication.Text = resources.GetString("radioButtonDBMSAuthentication.Text");
			this.radioButtonDBMSAuthentication.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonDBMSAuthentication.TextAlign")));
			this.radioButtonDBMSAuthentication.Visible = ((bool)(resources.GetObject("radioButtonDBMSAuthentication.Visible")));
			this.radioButtonDBMSAuthentication.CheckedChanged += new System.EventHandler(this.radioButtonDBMSAuthentication_CheckedChanged);
			// 
			// radioButtonAuthentication
			// 
			this.radioButtonAuthentication.AccessibleDescription = resources.GetString("radioButtonAuthentication.AccessibleDescription");
			this.radioButtonAuthentication.AccessibleName = resources.GetString("radioButtonAuthentication.AccessibleName");
			this.radioButtonAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonAuthentication.Anchor")));
			this.radioButtonAuthentication.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonAuthentication.Appearance")));
			this.radioButtonAuthentication.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonAuthentication.BackgroundImage")));
			this.radioButtonAuthentication.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAuthentication.CheckAlign")));
			this.radioButtonAuthentication.Checked = true;
			this.radioButtonAuthentication.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonAuthentication.Dock")));
			this.radioButtonAuthentication.Enabled = ((bool)(resources.GetObject("radioButtonAuthentication.Enabled")));
			this.radioButtonAuthentication.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonAuthentication.FlatStyle")));
			this.radioButtonAuthentication.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonAuthentication.Font")));
			this.radioButtonAuthentication.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonAuthentication.Image")));
			this.radioButtonAuthentication.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAuthentication.ImageAlign")));
			this.radioButtonAuthentication.ImageIndex = ((int)(resources.GetObject("radioButtonAuthentication.ImageIndex")));
			this.radioButtonAuthentication.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonAuthentication.ImeMode")));
			this.radioButtonAuthentication.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonAuthentication.Location")));
			this.radioButtonAuthentication.Name = "radioButtonAuthentication";
			this.radioButtonAuthentication.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonAuthentication.RightToLeft")));
			this.radioButtonAuthentication.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonAuthentication.Size")));
			this.radioButtonAuthentication.TabIndex = ((int)(resources.GetObject("radioButtonAuthentication.TabIndex")));
			this.radioButtonAuthentication.TabStop = true;
			this.radioButtonAuthentication.Text = resources.GetString("radioButtonAuthentication.Text");
			this.radioButtonAuthentication.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonAuthentication.TextAlign")));
			this.radioButtonAuthentication.Visible = ((bool)(resources.GetObject("radioButtonAuthentication.Visible")));
			// 
			// labelAuthentication
			// 
			this.labelAuthentication.AccessibleDescription = resources.GetString("labelAuthentication.AccessibleDescription");
			this.labelAuthentication.AccessibleName = resources.GetString("labelAuthentication.AccessibleName");
			this.labelAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelAuthentication.Anchor")));
			this.labelAuthentication.AutoSize = ((bool)(resources.GetObject("labelAuthentication.AutoSize")));
			this.labelAuthentication.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelAuthentication.Dock")));
			this.labelAuthentication.Enabled = ((bool)(resources.GetObject("labelAuthentication.Enabled")));
			this.labelAuthentication.Font = ((System.Drawing.Font)(resources.GetObject("labelAuthentication.Font")));
			this.labelAuthentication.Image = ((System.Drawing.Image)(resources.GetObject("labelAuthentication.Image")));
			this.labelAuthentication.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAuthentication.ImageAlign")));
			this.labelAuthentication.ImageIndex = ((int)(resources.GetObject("labelAuthentication.ImageIndex")));
			this.labelAuthentication.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelAuthentication.ImeMode")));
			this.labelAuthentication.Location = ((System.Drawing.Point)(resources.GetObject("labelAuthentication.Location")));
			this.labelAuthentication.Name = "labelAuthentication";
			this.labelAuthentication.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelAuthentication.RightToLeft")));
			this.labelAuthentication.Size = ((System.Drawing.Size)(resources.GetObject("labelAuthentication.Size")));
			this.labelAuthentication.TabIndex = ((int)(resources.GetObject("labelAuthentication.TabIndex")));
			this.labelAuthentication.Text = resources.GetString("labelAuthentication.Text");
			this.labelAuthentication.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAuthentication.TextAlign")));
			this.labelAuthentication.Visible = ((bool)(resources.GetObject("labelAuthentication.Visible")));
			// 
			// comboBoxMandatoryName
			// 
			this.comboBoxMandatoryName.AccessibleDescription = resources.GetString("comboBoxMandatoryName.AccessibleDescription");
			this.comboBoxMandatoryName.AccessibleName = resources.GetString("comboBoxMandatoryName.AccessibleName");
			this.comboBoxMandatoryName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMandatoryName.Anchor")));
			this.comboBoxMandatoryName.AutoScroll = ((bool)(resources.GetObject("comboBoxMandatoryName.AutoScroll")));
			this.comboBoxMandatoryName.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryName.AutoScrollMargin")));
			this.comboBoxMandatoryName.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryName.AutoScrollMinSize")));
			this.comboBoxMandatoryName.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMandatoryName.BackgroundImage")));
			this.comboBoxMandatoryName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMandatoryName.Dock")));
			this.comboBoxMandatoryName.Enabled = ((bool)(resources.GetObject("comboBoxMandatoryName.Enabled")));
			this.comboBoxMandatoryName.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxMandatoryName.Font")));
			this.comboBoxMandatoryName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMandatoryName.ImeMode")));
			this.comboBoxMandatoryName.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMandatoryName.Location")));
			this.comboBoxMandatoryName.MaxLength = 0;
			this.comboBoxMandatoryName.Name = "comboBoxMandatoryName";
			this.comboBoxMandatoryName.Regex = null;
			this.comboBoxMandatoryName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMandatoryName.RightToLeft")));
			this.comboBoxMandatoryName.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryName.Size")));
			this.comboBoxMandatoryName.TabIndex = ((int)(resources.GetObject("comboBoxMandatoryName.TabIndex")));
			this.comboBoxMandatoryName.Visible = ((bool)(resources.GetObject("comboBoxMandatoryName.Visible")));
			this.comboBoxMandatoryName.SelectedValueChanged += new System.EventHandler(this.comboBoxMandatoryName_SelectedValueChanged_1);
			// 
			// labelDBAccountName
			// 
			this.labelDBAccountName.AccessibleDescription = resources.GetString("labelDBAccountName.AccessibleDescription");
			this.labelDBAccountName.AccessibleName = resources.GetString("labelDBAccountName.AccessibleName");
			this.labelDBAccountName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDBAccountName.Anchor")));
			this.labelDBAccountName.AutoSize = ((bool)(resources.GetObject("labelDBAccountName.AutoSize")));
			this.labelDBAccountName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDBAccountName.Dock")));
			this.labelDBAccountName.Enabled = ((bool)(resources.GetObject("labelDBAccountName.Enabled")));
			this.labelDBAccountName.Font = ((System.Drawing.Font)(resources.GetObject("labelDBAccountName.Font")));
			this.labelDBAccountName.Image = ((System.Drawing.Image)(resources.GetObject("labelDBAccountName.Image")));
			this.labelDBAccountName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDBAccountName.ImageAlign")));
			this.labelDBAccountName.ImageIndex = ((int)(resources.GetObject("labelDBAccountName.ImageIndex")));
			this.labelDBAccountName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDBAccountName.ImeMode")));
			this.labelDBAccountName.Location = ((System.Drawing.Point)(resources.GetObject("labelDBAccountName.Location")));
			this.labelDBAccountName.Name = "labelDBAccountName";
			this.labelDBAccountName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDBAccountName.RightToLeft")));
			this.labelDBAccountName.Size = ((System.Drawing.Size)(resources.GetObject("labelDBAccountName.Size")));
			this.labelDBAccountName.TabIndex = ((int)(resources.GetObject("labelDBAccountName.TabIndex")));
			this.labelDBAccountName.Text = resources.GetString("labelDBAccountName.Text");
			this.labelDBAccountName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDBAccountName.TextAlign")));
			this.labelDBAccountName.Visible = ((bool)(resources.GetObject("labelDBAccountName.Visible")));
			// 
			// panelDBCredentialsMargin
			// 
			this.panelDBCredentialsMargin.AccessibleDescription = resources.GetString("panelDBCredentialsMargin.AccessibleDescription");
			this.panelDBCredentialsMargin.AccessibleName = resources.GetString("panelDBCredentialsMargin.AccessibleName");
			this.panelDBCredentialsMargin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBCredentialsMargin.Anchor")));
			this.panelDBCredentialsMargin.AutoScroll = ((bool)(resources.GetObject("panelDBCredentialsMargin.AutoScroll")));
			this.panelDBCredentialsMargin.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBCredentialsMargin.AutoScrollMargin")));
			this.panelDBCredentialsMargin.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBCredentialsMargin.AutoScrollMinSize")));
			this.panelDBCredentialsMargin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBCredentialsMargin.BackgroundImage")));
			this.panelDBCredentialsMargin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDBCredentialsMargin.Dock")));
			this.panelDBCredentialsMargin.Enabled = ((bool)(resources.GetObject("panelDBCredentialsMargin.Enabled")));
			this.panelDBCredentialsMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelDBCredentialsMargin.Font")));
			this.panelDBCredentialsMargin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDBCredentialsMargin.ImeMode")));
			this.panelDBCredentialsMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelDBCredentialsMargin.Location")));
			this.panelDBCredentialsMargin.Name = "panelDBCredentialsMargin";
			this.panelDBCredentialsMargin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDBCredentialsMargin.RightToLeft")));
			this.panelDBCredentialsMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelDBCredentialsMargin.Size")));
			this.panelDBCredentialsMargin.TabIndex = ((int)(resources.GetObject("panelDBCredentialsMargin.TabIndex")));
			this.panelDBCredentialsMargin.Text = resources.GetString("panelDBCredentialsMargin.Text");
			this.panelDBCredentialsMargin.Visible = ((bool)(resources.GetObject("panelDBCredentialsMargin.Visible")));
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// StepDatabaseAccess
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Caption = resources.GetString("$this.Caption");
			this.Controls.Add(this.panelDBCredentials);
			this.Controls.Add(this.checkBoxAuthorized);
			this.Controls.Add(this.labelDatabaseAccess);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StepDatabaseAccess";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelDBCredentials.ResumeLayout(false);
			this.panelDBMSAuthentication.ResumeLayout(false);
			this.panelDBMSAuthenticationInner.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public string NTAccount
		{
			get { return ntAccount; }
			set { ntAccount = value; }
		}

		public BLEItemDataLink DataLink
		{
			get { return dataLink; }
			set { dataLink = value; }
		}

		protected override void OnEnter()
		{
			// dataLink must already be set; a null link throws here.
			labelDatabaseAccess.Text = string.Format(labelDatabaseAccessFormat, ntAccount, dataLink.Product.FriendlyName);

			if (!dataLink.IsNTAuthenticationSupported) 
			{
				radioButtonAuthentication.Enabled = false;
				radioButtonAuthentication.Checked = false;
			}
			else
			{
				radioButtonAuthentication.Enabled = true;
			}

			if (!dataLink.IsDBMSAuthenticationSupported) 
			{
				radioButtonDBMSAuthentication.Enabled = false;
				radioButtonDBMSAuthentication.Checked = false;
			}
			else
			{
				radioButtonDBMSAuthentication.Enabled = true;
			}

			// The checkbox is hidden but was checked in the constructor, so IsUserAuthorized stays
			// true unless other code clears it.
			checkBoxAuthorized.Visible = false;

			BLEItemDBAccount selectedDBA = null;
			
			// A failing lookup is swallowed and leaves selectedDBA null, so the previous name is
			// simply not reselected.
			try 
			{
				selectedDBA = dataLink.Find(comboBoxMandatoryName.Text);
			}
			catch
			{
			}

			int selectIndex = 0;
			int moveIndex = 0;

			BLEItemReference item = null;

			comboBoxMandatoryName.Items.Clear();

			// The entry named "dba" is skipped, and moveIndex counts only added entries so it
			// matches combo positions. The first account that finds ntAccount wins; until one
			// does, the account matching the previous text is chosen. Example: accounts [dba, A,
			// B, C], previous text "B", ntAccount found in C. The loop skips dba, then sets
			// selectIndex to 1 at B and to 2 at C, so the result is 2.
			for (int i = 0; i < dataLink.Count; i++)
			{
				BLEItemDBAccount dba = (BLEItemDBAccount)dataLink[i];

				if (((BLEItemProperty)dba.Name).Equals("dba"))
					continue;

				if (item == null)
				{
					item = dba.Find(ntAccount);
					
					if (item != null) 
					{
						selectIndex = moveIndex;
					}
				}
				if (item == null) 
				{
					if (dba == selectedDBA)
					{
						selectIndex = moveIndex;
					}
				}

				comboBoxMandatoryName.Items.Add(dba.Name);
				++moveIndex;
			}

			// With no match the first listed account is selected.
			comboBoxMandatoryName.SelectedIndex = selectIndex;
			return;
		}

		private void checkBoxAuthorized_CheckedChanged(object sender, System.EventArgs e)
		{
			panelDBCredentials.Enabled = checkBoxAuthorized.Checked;
		}

		private void checkBoxEmptyPassword_CheckedChanged(object sender, System.EventArgs e)
		{
			textBoxMandatoryPassword.Enabled = !checkBoxEmptyPassword.Checked;
		}

		private void comboBoxMandatoryName_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// A name found on the link is an existing account, so its stored mode is shown and
			// cannot be edited. An unknown name lets the user choose.
			BLEItemDBAccount findDBA = dataLink.Find(comboBoxMandatoryName.Text);

			if (findDBA != null)
			{
				if (findDBA.AuthorizationType == enAuthorizationType.NT)
				{
					radioButtonAuthentication.Checked = true;
					radioButtonDBMSAuthentication.Checked = false;
				}
				else
				{
					// For a non-NT account, the stored user and password are copied into the DBMS
					// fields.
					radioButtonAuthentication.Checked = false;
					radioButtonDBMSAuthentication.Checked = true;
					textBoxMandatoryUser.Text = (string)(BLEItemProperty)findDBA.User;
					textBoxMandatoryPassword.Text = (string)(BLEItemProperty)findDBA.Password;
				}

				radioButtonAuthentication.Enabled = false;
				radioButtonDBMSAuthentication.Enabled = false;
				panelDBMSAuthentication.Enabled = false;
			}
			else
			{
				if (!dataLink.IsNTAuthenticationSupported)
				{
					radioButtonAuthentication.Enabled = false;
					radioButtonAuthentication.Checked = false;
				}
				else
				{
					radioButtonAuthentication.Enabled = true;
				}

				radioButtonDBMSAuthentication.Enabled = true;
				// For an unknown name, the credential fields become editable only while DBMS mode
				// is checked.
				panelDBMSAuthentication.Enabled = radioButtonDBMSAuthentication.Checked;
			}
		}

		private void radioButtonDBMSAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			panelDBMSAuthentication.Enabled = radioButtonDBMSAuthentication.Checked;
		}

		private void comboBoxMandatoryName_SelectedValueChanged_1(object sender, System.EventArgs e)
		{
		
		}

		public bool IsUserAuthorized
		{
			get
			{
				return checkBoxAuthorized.Checked;
			}
		}

		public string DBAccessName
		{
			get
			{
				return comboBoxMandatoryName.Text;
			}
		}

		private enAuthorizationType AuthorizationType
		{ 
			get
			{
				if (radioButtonAuthentication.Checked)
				{
					return enAuthorizationType.NT;
				}
				else
				{
					return enAuthorizationType.DBMS;
				}
			}
		}

		private string DBAccountName
		{ 
			get 
			{ 
				// NT mode sends an empty user name.
				if (radioButtonAuthentication.Checked)
				{
					return "";
				}
				else
				{
					return textBoxMandatoryUser.Text;
				}
			}
		}
		
		private string DBAccountPassword
		{ 
			get 
			{ 
				if (radioButtonAuthentication.Checked)
				{
					return "";
				}
				else
				{
					// The empty-password checkbox overrides any text typed into the password
					// field.
					return checkBoxEmptyPassword.Checked ? "" : textBoxMandatoryPassword.Text;
				}
			}
		}
		
		public DBAccount DBAccount
		{ 
			get 
			{ 
				// A new DBAccount is built from the current controls on every read, and it is
				// always marked as DBA.
				DBAccount newDBAccount = new DBAccount(DBAccountName, DBAccountPassword, AuthorizationType);
				newDBAccount.IsDBA = true;
				return newDBAccount;
			}
		}
	}
}
