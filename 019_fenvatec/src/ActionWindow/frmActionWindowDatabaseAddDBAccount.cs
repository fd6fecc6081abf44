/*
 * Adds a database account to the data link chosen in the action window and attaches Windows
 * accounts to it. OnSelectItem stores the data link, fills the heading from a format string and
 * loads the account list, so it must run before OnAction or the test link, which both read
 * dataLink. OnAction picks SQL Server or Windows authorization from the panel state, creates the
 * account, then moves each checked Windows account from the link's other accounts onto the new
 * one. The test link tries the typed credentials and reports the result in a message box.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

using MibeVio.Types;
using MibeVio.Database;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowDatabaseAddDBAccount.
	/// </summary>
	public class frmActionWindowDatabaseAddDBAccount : fenvatec.ActionWindow.frmActionWindow
	{
		protected System.Windows.Forms.Label labelDBAccountName;
		protected fenvatec.Controls.ComboBoxMandatory comboBoxMandatoryName;
		protected System.Windows.Forms.RadioButton radioButtonAuthentication;
		protected System.Windows.Forms.RadioButton radioButtonDBMSAuthentication;
		protected System.Windows.Forms.Panel panelDBMSAuthentication;
		protected System.Windows.Forms.Label labelPassword;
		protected System.Windows.Forms.Label labelUser;
		protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryUser;
		protected System.Windows.Forms.TextBox textBoxPassword;
		protected System.Windows.Forms.Label labelNTAccounts;
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ListView listViewNTAccounts;
		/// <summary>
		/// Holds the label's designer text as a format string, with {0} for the group name and {1}
		/// for the product name; it is captured in the constructor because OnSelectItem overwrites
		/// the label text.
		/// </summary>
		protected String labelNTAccountsFormat;

		/// <summary>
		/// True until the first LoadListNTAccounts call, so the list is filled only once; later
		/// selections only clear the checks.
		/// </summary>
		private bool IsFirsItem = true;
		protected System.Windows.Forms.Label labelAuthentication;
		/// <summary>
		/// Null until OnSelectItem runs.
		/// </summary>
		protected BLEItemDataLink dataLink;
		private System.Windows.Forms.LinkLabel linkLabelTestConnection;
		public frmActionWindowDatabaseAddDBAccount()
		{
			InitializeComponent();

			comboBoxMandatoryName.Items.Add("dba");
			comboBoxMandatoryName.Items.Add("dbo");
			comboBoxMandatoryName.Items.Add("Users");

			// The designer checks radioButtonAuthentication, so the panel starts disabled; the
			// CheckedChanged handler keeps it in step after this.
			panelDBMSAuthentication.Enabled = radioButtonDBMSAuthentication.Checked;

			labelNTAccountsFormat = labelNTAccounts.Text;
		}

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

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		#region " Designer generated code "
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowDatabaseAddDBAccount));
			this.listViewNTAccounts = new System.Windows.Forms.ListView();
			this.labelNTAccounts = new System.Windows.Forms.Label();
			this.panelDBMSAuthentication = new System.Windows.Forms.Panel();
			this.linkLabelTestConnection = new System.Windows.Forms.LinkLabel();
			this.textBoxPassword = new System.Windows.Forms.TextBox();
			this.textBoxMandatoryUser = new fenvatec.Controls.TextBoxMandatory();
			this.labelPassword = new System.Windows.Forms.Label();
			this.labelUser = new System.Windows.Forms.Label();
			this.radioButtonDBMSAuthentication = new System.Windows.Forms.RadioButton();
			this.radioButtonAuthentication = new System.Windows.Forms.RadioButton();
			this.labelAuthentication = new System.Windows.Forms.Label();
			this.comboBoxMandatoryName = new fenvatec.Controls.ComboBoxMandatory();
			this.labelDBAccountName = new System.Windows.Forms.Label();
			this.clientSpace.SuspendLayout();
			this.panelDBMSAuthentication.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.listViewNTAccounts);
			this.clientSpace.Controls.Add(this.labelNTAccounts);
			this.clientSpace.Controls.Add(this.panelDBMSAuthentication);
			this.clientSpace.Controls.Add(this.radioButtonDBMSAuthentication);
			this.clientSpace.Controls.Add(this.radioButtonAuthentication);
			this.clientSpace.Controls.Add(this.labelAuthentication);
			this.clientSpace.Controls.Add(this.comboBoxMandatoryName);
			this.clientSpace.Controls.Add(this.labelDBAccountName);
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// listViewNTAccounts
			// 
			this.listViewNTAccounts.AccessibleDescription = ((string)(resources.GetObject("listViewNTAccounts.AccessibleDescription")));
			this.listViewNTAccounts.AccessibleName = ((string)(resources.GetObject("listViewNTAccounts.AccessibleName")));
			this.listViewNTAccounts.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewNTAccounts.Alignment")));
			this.listViewNTAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewNTAccounts.Anchor")));
			this.listViewNTAccounts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewNTAccounts.BackgroundImage")));
			this.listViewNTAccounts.CheckBoxes = true;
			this.listViewNTAccounts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewNTAccounts.Dock")));
			this.listViewNTAccounts.Enabled = ((bool)(resources.GetObject("listViewNTAccounts.Enabled")));
			this.listViewNTAccounts.Font = ((System.Drawing.Font)(resources.GetObject("listViewNTAccounts.Font")));
			this.listViewNTAccounts.FullRowSelect = true;
			this.listViewNTAccounts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewNTAccounts.ImeMode")));
			this.listViewNTAccounts.LabelWrap = ((bool)(resources.GetObject("listViewNTAccounts.LabelWrap")));
			this.listViewNTAccounts.Location = ((System.Drawing.Point)(resources.GetObject("listViewNTAccounts.Location")));
			this.listViewNTAccounts.Name = "listViewNTAccounts";
			this.listViewNTAccounts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewNTAccounts.RightToLeft")));
			this.listViewNTAccounts.Size = ((System.Drawing.Size)(resources.GetObject("listViewNTAccounts.Size")));
			this.listViewNTAccounts.TabIndex = ((int)(resources.GetObject("listViewNTAccounts.TabIndex")));
			this.listViewNTAccounts.Text = resources.GetString("listViewNTAccounts.Text");
			this.listViewNTAccounts.View = System.Windows.Forms.View.List;
			this.listViewNTAccounts.Visible = ((bool)(resources.GetObject("listViewNTAccounts.Visible")));
			// 
			// labelNTAccounts
			// 
			this.labelNTAccounts.AccessibleDescription = ((string)(resources.GetObject("labelNTAccounts.AccessibleDescription")));
			this.labelNTAccounts.AccessibleName = ((string)(resources.GetObject("labelNTAccounts.AccessibleName")));
			this.labelNTAccounts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNTAccounts.Anchor")));
			this.labelNTAccounts.AutoSize = ((bool)(resources.GetObject("labelNTAccounts.AutoSize")));
			this.labelNTAccounts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNTAccounts.Dock")));
			this.labelNTAccounts.Enabled = ((bool)(resources.GetObject("labelNTAccounts.Enabled")));
			this.labelNTAccounts.Font = ((System.Drawing.Font)(resources.GetObject("labelNTAccounts.Font")));
			this.labelNTAccounts.Image = ((System.Drawing.Image)(resources.GetObject("labelNTAccounts.Image")));
			this.labelNTAccounts.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNTAccounts.ImageAlign")));
			this.labelNTAccounts.ImageIndex = ((int)(resources.GetObject("labelNTAccounts.ImageIndex")));
			this.labelNTAccounts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNTAccounts.ImeMode")));
			this.labelNTAccounts.Location = ((System.Drawing.Point)(resources.GetObject("labelNTAccounts.Location")));
			this.labelNTAccounts.Name = "labelNTAccounts";
			this.labelNTAccounts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNTAccounts.RightToLeft")));
			this.labelNTAccounts.Size = ((System.Drawing.Size)(resources.GetObject("labelNTAccounts.Size")));
			this.labelNTAccounts.TabIndex = ((int)(resources.GetObject("labelNTAccounts.TabIndex")));
			this.labelNTAccounts.Text = resources.GetString("labelNTAccounts.Text");
			this.labelNTAccounts.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNTAccounts.TextAlign")));
			this.labelNTAccounts.Visible = ((bool)(resources.GetObject("labelNTAccounts.Visible")));
			// 
			// panelDBMSAuthentication
			// 
			this.panelDBMSAuthentication.AccessibleDescription = ((string)(resources.GetObject("panelDBMSAuthentication.AccessibleDescription")));
			this.panelDBMSAuthentication.AccessibleName = ((string)(resources.GetObject("panelDBMSAuthentication.AccessibleName")));
			this.panelDBMSAuthentication.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDBMSAuthentication.Anchor")));
			this.panelDBMSAuthentication.AutoScroll = ((bool)(resources.GetObject("panelDBMSAuthentication.AutoScroll")));
			this.panelDBMSAuthentication.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthentication.AutoScrollMargin")));
			this.panelDBMSAuthentication.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDBMSAuthentication.AutoScrollMinSize")));
			this.panelDBMSAuthentication.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDBMSAuthentication.BackgroundImage")));
			this.panelDBMSAuthentication.Controls.Add(this.linkLabelTestConnection);
			this.panelDBMSAuthentication.Controls.Add(this.textBoxPassword);
			this.panelDBMSAuthentication.Controls.Add(this.textBoxMandatoryUser);
			this.panelDBMSAuthentication.Controls.Add(this.labelPassword);
			this.panelDBMSAuthentication.Controls.Add(this.labelUser);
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
			// linkLabelTestConnection
			// 
			this.linkLabelTestConnection.AccessibleDescription = ((string)(resources.GetObject("linkLabelTestConnection.AccessibleDescription")));
			this.linkLabelTestConnection.AccessibleName = ((string)(resources.GetObject("linkLabelTestConnection.AccessibleName")));
			this.linkLabelTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelTestConnection.Anchor")));
			this.linkLabelTestConnection.AutoSize = ((bool)(resources.GetObject("linkLabelTestConnection.AutoSize")));
			this.linkLabelTestConnection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelTestConnection.Dock")));
			this.linkLabelTestConnection.Enabled = ((bool)(resources.GetObject("linkLabelTestConnection.Enabled")));
			this.linkLabelTestConnection.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelTestConnection.Font")));
			this.linkLabelTestConnection.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelTestConnection.Image")));
			this.linkLabelTestConnection.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelTestConnection.ImageAlign")));
			this.linkLabelTestConnection.ImageIndex = ((int)(resources.GetObject("linkLabelTestConnection.ImageIndex")));
			this.linkLabelTestConnection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelTestConnection.ImeMode")));
			this.linkLabelTestConnection.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelTestConnection.LinkArea")));
			this.linkLabelTestConnection.LinkColor = System.Drawing.Color.Black;
			this.linkLabelTestConnection.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelTestConnection.Location")));
			this.linkLabelTestConnection.Name = "linkLabelTestConnection";
			this.linkLabelTestConnection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelTestConnection.RightToLeft")));
			this.linkLabelTestConnection.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelTestConnection.Size")));
			this.linkLabelTestConnection.TabIndex = ((int)(resources.GetObject("linkLabelTestConnection.TabIndex")));
			this.linkLabelTestConnection.TabStop = true;
			this.linkLabelTestConnection.Text = resources.GetString("linkLabelTestConnection.Text");
			this.linkLabelTestConnection.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelTestConnection.TextAlign")));
			this.linkLabelTestConnection.Visible = ((bool)(resources.GetObject("linkLabelTestConnection.Visible")));
			this.linkLabelTestConnection.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTestConnection_LinkClicked);
			// 
			// textBoxPassword
			// 
			this.textBoxPassword.AccessibleDescription = ((string)(resources.GetObject("textBoxPassword.AccessibleDescription")));
			this.textBoxPassword.AccessibleName = ((string)(resources.GetObject("textBoxPassword.AccessibleName")));
			this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxPassword.Anchor")));
			this.textBoxPassword.AutoSize = ((bool)(resources.GetObject("textBoxPassword.AutoSize")));
			this.textBoxPassword.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxPassword.BackgroundImage")));
			this.textBoxPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxPassword.Dock")));
			this.textBoxPassword.Enabled = ((bool)(resources.GetObject("textBoxPassword.Enabled")));
			this.textBoxPassword.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPassword.Font")));
			this.textBoxPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxPassword.ImeMode")));
			this.textBoxPassword.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPassword.Location")));
			this.textBoxPassword.MaxLength = ((int)(resources.GetObject("textBoxPassword.MaxLength")));
			this.textBoxPassword.Multiline = ((bool)(resources.GetObject("textBoxPassword.Multiline")));
			this.textBoxPassword.Name = "textBoxPassword";
			this.textBoxPassword.PasswordChar = ((char)(resources.GetObject("textBoxPassword.PasswordChar")));
			this.textBoxPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxPassword.RightToLeft")));
			this.textBoxPassword.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPassword.ScrollBars")));
			this.textBoxPassword.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPassword.Size")));
			this.textBoxPassword.TabIndex = ((int)(resources.GetObject("textBoxPassword.TabIndex")));
			this.textBoxPassword.Text = resources.GetString("textBoxPassword.Text");
			this.textBoxPassword.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPassword.TextAlign")));
			this.textBoxPassword.Visible = ((bool)(resources.GetObject("textBoxPassword.Visible")));
			this.textBoxPassword.WordWrap = ((bool)(resources.GetObject("textBoxPassword.WordWrap")));
			// 
			// textBoxMandatoryUser
			// 
			this.textBoxMandatoryUser.AccessibleDescription = ((string)(resources.GetObject("textBoxMandatoryUser.AccessibleDescription")));
			this.textBoxMandatoryUser.AccessibleName = ((string)(resources.GetObject("textBoxMandatoryUser.AccessibleName")));
			this.textBoxMandatoryUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryUser.Anchor")));
			this.textBoxMandatoryUser.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryUser.AutoScroll")));
			this.textBoxMandatoryUser.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.AutoScrollMargin")));
			this.textBoxMandatoryUser.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.AutoScrollMinSize")));
			this.textBoxMandatoryUser.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryUser.BackgroundImage")));
			this.textBoxMandatoryUser.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryUser.Dock")));
			this.textBoxMandatoryUser.Enabled = ((bool)(resources.GetObject("textBoxMandatoryUser.Enabled")));
			this.textBoxMandatoryUser.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryUser.Font")));
			this.textBoxMandatoryUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryUser.ImeMode")));
			this.textBoxMandatoryUser.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryUser.Location")));
			this.textBoxMandatoryUser.MaxLength = 0;
			this.textBoxMandatoryUser.Name = "textBoxMandatoryUser";
			this.textBoxMandatoryUser.PasswordChar = '\0';
			this.textBoxMandatoryUser.Regex = null;
			this.textBoxMandatoryUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryUser.RightToLeft")));
			this.textBoxMandatoryUser.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryUser.Size")));
			this.textBoxMandatoryUser.TabIndex = ((int)(resources.GetObject("textBoxMandatoryUser.TabIndex")));
			this.textBoxMandatoryUser.Visible = ((bool)(resources.GetObject("textBoxMandatoryUser.Visible")));
			// 
			// labelPassword
			// 
			this.labelPassword.AccessibleDescription = ((string)(resources.GetObject("labelPassword.AccessibleDescription")));
			this.labelPassword.AccessibleName = ((string)(resources.GetObject("labelPassword.AccessibleName")));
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
			this.labelUser.AccessibleDescription = ((string)(resources.GetObject("labelUser.AccessibleDescription")));
			this.labelUser.AccessibleName = ((string)(resources.GetObject("labelUser.AccessibleName")));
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
			// radioButtonDBMSAuthentication
			// 
			this.radioButtonDBMSAuthentication.AccessibleDescription = ((string)(resources.GetObject("radioButtonDBMSAuthentication.AccessibleDescription")));
			this.radioButtonDBMSAuthentication.AccessibleName = ((string)(resources.GetObject("radioButtonDBMSAuthentication.AccessibleName")));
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
			this.radioButtonAuthentication.AccessibleDescription = ((string)(resources.GetObject("radioButtonAuthentication.AccessibleDescription")));
			this.radioButtonAuthentication.AccessibleName = ((string)(resources.GetObject("radioButtonAuthentication.AccessibleName")));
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
			this.labelAuthentication.AccessibleDescription = ((string)(resources.GetObject("labelAuthentication.AccessibleDescription")));
			this.labelAuthentication.AccessibleName = ((string)(resources.GetObject("labelAuthentication.AccessibleName")));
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
			this.comboBoxMandatoryName.AccessibleDescription = ((string)(resources.GetObject("comboBoxMandatoryName.AccessibleDescription")));
			this.comboBoxMandatoryName.AccessibleName = ((string)(resources.GetObject("comboBoxMandatoryName.AccessibleName")));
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
			// 
			// labelDBAccountName
			// 
			this.labelDBAccountName.AccessibleDescription = ((string)(resources.GetObject("labelDBAccountName.AccessibleDescription")));
			this.labelDBAccountName.AccessibleName = ((string)(resources.GetObject("labelDBAccountName.AccessibleName")));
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
			// frmActionWindowDatabaseAddDBAccount
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowDatabaseAddDBAccount";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);
			this.panelDBMSAuthentication.ResumeLayout(false);

		}
		#endregion
		#endregion

		protected void LoadListNTAccounts( BLEItemDataLink dataLink )
		{
			if(IsFirsItem)
			{
				// Load
				BLEItemNTAccounts ntAccounts;
				BLEDatabase db = BLEDatabase.GetInstance();
				// In admin mode the list shows every NT account of the database; otherwise only
				// those of the data link's group.
				if(db.isDBAdminMode)
				{
					ntAccounts = db.NTAccounts;
				}
				else
				{
					ntAccounts = dataLink.DataLinksGroup.NTAccounts;
				}
				foreach(BLEItemNTAccount ntAccount in ntAccounts)
				{
					ListViewItem listViewItem = new ListViewItem((String)ntAccount.Name);
					listViewItem.Tag = ntAccount;

					listViewNTAccounts.Items.Add(listViewItem);
				}
			}

			// Check
			foreach(ListViewItem listViewItem in listViewNTAccounts.Items)
			{
				// Every selection clears all checks, so no choice carries over from an earlier
				// item.
				listViewItem.Checked = false;
			}
			IsFirsItem = false;
		}

		protected override void OnSelectItem(MibeVio.Types.IBLEItem item)
		{
			// Throws InvalidCastException if the selected item is not a BLEItemDataLink.
			dataLink = (BLEItemDataLink)item;

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat(labelNTAccountsFormat, dataLink.DataLinksGroup.Name, dataLink.Product.FriendlyName);

			labelNTAccounts.Text = sb.ToString();

			LoadListNTAccounts(dataLink);
		}

		private void radioButtonDBMSAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			panelDBMSAuthentication.Enabled = radioButtonDBMSAuthentication.Checked;
		}

		/// <summary>
		/// 자식창에서 OK, Update 버튼이 눌러졌을 때의 호출되어집니다.
		/// 각 class 에서 함수를 override해서 필요한 처리를 수행합니다.
		/// 처리에 문제가 발생했을 때에는 false를, 정상처리되었을 때는 true를 return
		/// </summary>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			remoteclient.enAuthorizationType dbAuthorizationType;

			String userName = "";
			String password = "";
			// The panel's Enabled state mirrors the DBMS radio button, so it decides the
			// authorization type; Windows authorization leaves user and password empty.
			if(panelDBMSAuthentication.Enabled)
			{
				dbAuthorizationType = remoteclient.enAuthorizationType.ddb_athr_SqlServer;
				userName = textBoxMandatoryUser.Text;
				password = textBoxPassword.Text;// 보안을 이유로 대문자로 match 시키면 안됨.
			}
			else
			{
				dbAuthorizationType = remoteclient.enAuthorizationType.ddb_athr_Windows;
			}

			BLEItemDBAccount item2 = dataLink.Add(comboBoxMandatoryName.Text, new DBAccount(userName, password , dbAuthorizationType));

			// Move All to New one
			foreach(ListViewItem listViewItem in listViewNTAccounts.Items)
			{
				if(listViewItem.Checked)
				{
					// A checked NT account is first removed from every other account of this data
					// link, so only the new account references it. Names are compared without
					// regard to case, and the break removes at most one reference per account.
					foreach(BLEItemDBAccount item1 in dataLink)
					{
						if((object)item1==(object)item2) continue;

						foreach(BLEItemReference reference_NTAccount in item1)
						{
							int compareResult = new CaseInsensitiveComparer().Compare(((object)reference_NTAccount.Name).ToString(), listViewItem.Text);

							if(compareResult == 0)
							{
								reference_NTAccount.Remove();
								break;
							}
						}
					}
					// Tag holds the BLEItemNTAccount stored by LoadListNTAccounts.
					item2.AddReference((BLEItemNTAccount)listViewItem.Tag);
				}
			}

			// There is no false path; the method returns true whenever it reaches the end.
			return true;
		}

		private void linkLabelTestConnection_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// This instance only supplies the name for the message; CheckConnection gets a
			// separate account whose IsDBA is true when the name is "dba" in any case.
			DBAccount dbAccount = new DBAccount(textBoxMandatoryUser.Text , textBoxPassword.Text, remoteclient.enAuthorizationType.ddb_athr_SqlServer);
			MessageBoxIcon messageBoxIcon = MessageBoxIcon.Asterisk;
			String message_ID = "wizard.database.login.succeeded";
			try
			{
				dataLink.CheckConnection(new DBAccount(textBoxMandatoryUser.Text, textBoxPassword.Text, remoteclient.enAuthorizationType.ddb_athr_SqlServer) { IsDBA = comboBoxMandatoryName.Text.Equals("dba", StringComparison.OrdinalIgnoreCase) });
			}
			catch
			{
				// Any exception from CheckConnection switches the message to the failure text.
				messageBoxIcon = MessageBoxIcon.Error;
				message_ID = "wizard.database.login.failed";
			}

			ResourceManager resourceManager = new ResourceManager();
			String message = resourceManager.GetString(message_ID);
			StringBuilder sb = new StringBuilder();
			// The placeholder gets the logged-in user's NT account when LoginSecure is set,
			// otherwise the typed user name.
			sb.AppendFormat(message, dbAccount.LoginSecure ? GarteRia.LoggedUser.GetInstance().NTAccount : dbAccount.Name);
			String caption = null;
			// Without a database factory the caption stays null.
			if((object)dataLink.DatabaseFactory != null)
			{
				caption = dataLink.DatabaseFactory.ToString();
			}
			MessageBox.Show(this, sb.ToString(), caption, MessageBoxButtons.OK, messageBoxIcon);
		}
	}
}
