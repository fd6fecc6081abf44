namespace fenvatec.WorkingWindow
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.ComponentModel;

	using Util;
	using XRTLIBLib;
	using MibeVio.Database;
	using MibeVio.Environment;
	using MibeVio.Log;
	using fenvatec.xcsmcControls;
	using fenvatec.Controls;
	using fenvatec.Controls.SyntaxHighlightingTextBox;
	using MibeVio.Fentelin;
	using MibeVio.UMAPI;
	using DevExpress.XtraGrid.Columns;

	/// <summary>
	/// WorkingWindow for UMAPI mode: maintains TreeViews of profiles, sites and users
	/// </summary>
	public partial class WorkingWindowUMAPI : WorkingWindow, IWorkingWindow
	{

		#region Initialization

		/// <summary>
		/// Initializes the UMAPI user interface
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowUMAPI));
			System.ComponentModel.ComponentResourceManager componentResources = new System.ComponentModel.ComponentResourceManager(typeof(WorkingWindowUMAPI));
      // Message for Validate utility should be localizable by customer
      MsgValidateProfile = resources.GetString("$UMAPIValidateProfileMsg.Text");
      MsgValidateSite = resources.GetString("$UMAPIValidateSiteMsg.Text");
      MsgValidateProfAudit = resources.GetString("$UMAPIValidateProfMsgAudit.Text");
      MsgValidateSiteAudit = resources.GetString("$UMAPIValidateSiteMsgAudit.Text");
			this.workingWindowTitle = new WorkingWindowTitle();
			this.tabControl = new Controls.TabControl();
			this.tabYourAccount = new Controls.TabControlPage();
			this.panelAccountInformation = new System.Windows.Forms.Panel();
			this.labelUserTypeValue = new System.Windows.Forms.Label();
			this.labelNameValue = new System.Windows.Forms.Label();
			this.panelAccountInformationCaption = new System.Windows.Forms.Panel();
			this.labelUserTypeCaption = new System.Windows.Forms.Label();
			this.labelNameCaption = new System.Windows.Forms.Label();
			this.labelAccountInformation = new System.Windows.Forms.Label();
			this.tabPageProfiles = new Controls.TabControlPage();
			this.profilesTreeView = new xcsmcControls.BLEItemTreeView();
			this.tabPageSites = new Controls.TabControlPage();
			this.sitesTreeView = new xcsmcControls.BLEItemTreeView();
			this.tabPageUsers = new Controls.TabControlPage();
			this.usersTreeView = new xcsmcControls.BLEItemTreeView();
			this.tabPageSetup = new Controls.TabControlPage();
			this.labelNTAuthenticationMode = new System.Windows.Forms.Label();
			this.labelPassMinDigitsCount = new System.Windows.Forms.Label();
			this.labelPassMinCapsCount = new System.Windows.Forms.Label();
			this.labelPassMinLength = new System.Windows.Forms.Label();
			this.labelPassHistoryLength = new System.Windows.Forms.Label();
			this.labelPasswordNotEqUserName = new System.Windows.Forms.Label();
			this.labelDefaultPassword = new System.Windows.Forms.Label();
			this.labelDefaultPasswordValidityPeriod = new System.Windows.Forms.Label();
			this.labelPasswordValidityPeriod = new System.Windows.Forms.Label();
			this.labelLockAccountAfterNTries = new System.Windows.Forms.Label();
			this.labelLockAccountPeriod = new System.Windows.Forms.Label();
			this.labelCustomLDAPServerSettings = new System.Windows.Forms.Label();
			this.labelSASettingsCheckCRLMode = new System.Windows.Forms.Label();
			this.labelSASettingsCheckCRLFlag = new System.Windows.Forms.Label();
			this.labelSASettingsCheckCertificateSignature = new System.Windows.Forms.Label();
			this.labelSASettingsCheckCertificateDates = new System.Windows.Forms.Label();
			this.labelSageIDSettingsProductionEnvironment = new System.Windows.Forms.Label();
			this.labelSageIDSettingsSageIDEnabled = new System.Windows.Forms.Label();
			this.tabPageSystemAudit = new Controls.TabControlPage();
			this.tabPageUsersAudit = new Controls.TabControlPage();
			this.tabPageDatabaseAudit = new Controls.TabControlPage();
			this.labelLangCaption = new System.Windows.Forms.Label();
			this.labelLangValue = new System.Windows.Forms.Label();
			this.panelDatabaseAuditGrid = new System.Windows.Forms.Panel();
			this.shtb = new SyntaxHighlightingTextBox();
			this.flowLayoutPanelServerInfo = new System.Windows.Forms.FlowLayoutPanel();
			this.panelSearch = new System.Windows.Forms.Panel();
			this.linkButtonSearch = new Controls.LinkButton();
			this.textBoxSearch = new System.Windows.Forms.TextBox();
			this.checkBoxRegEx = new System.Windows.Forms.CheckBox();
			this.listViewLog = new System.Windows.Forms.ListView();
			this.tabControlScript = new System.Windows.Forms.TabControl();
			this.tabPageScriptLog = new System.Windows.Forms.TabPage();
			this.tabPageScriptSource = new System.Windows.Forms.TabPage();
			this.splitContainerDBAudit = new System.Windows.Forms.SplitContainer();
			this.gridControlUsersAudit = new DevExpress.XtraGrid.GridControl();
			this.gridViewUsersAudit = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnUsersAuditDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditTIME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditCATEGORY = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditUSERSACCOUNT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditCOMPUTER = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditEVENTSTATUS = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditPRODUCT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditCOMPONENT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditUSER = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnUsersAuditDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridControlSystemAudit = new DevExpress.XtraGrid.GridControl();
			this.gridViewSystemAudit = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnSystemAuditDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditTIME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditUSERSACCOUNT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditCOMPUTER = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditEVENTSTATUS = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditUSER = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSystemAuditDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridControlDatabaseAudit = new DevExpress.XtraGrid.GridControl();
			this.gridViewDatabaseAudit = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnDatabaseAuditID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditTIME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditUSERACCOUNT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditCOMPUTER = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditEVENTSTATUS = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditPRODUCT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditWORKGROUP = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditUSERACCOUNT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnDatabaseAuditDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tabControlScript.SuspendLayout();
			this.tabYourAccount.SuspendLayout();
			this.panelAccountInformation.SuspendLayout();
			this.panelAccountInformationCaption.SuspendLayout();
			this.panelDatabaseAuditGrid.SuspendLayout();
			this.panelSearch.SuspendLayout();
			this.tabPageProfiles.SuspendLayout();
			this.tabPageSites.SuspendLayout();
			this.tabPageUsers.SuspendLayout();
			this.tabPageSetup.SuspendLayout();
			this.tabPageSystemAudit.SuspendLayout();
			this.tabPageUsersAudit.SuspendLayout();
			this.tabPageDatabaseAudit.SuspendLayout();
			this.splitContainerDBAudit.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabYourAccount
			// 
			this.tabYourAccount.AccessibleDescription = resources.GetString("tabYourAccount.AccessibleDescription");
			this.tabYourAccount.AccessibleName = resources.GetString("tabYourAccount.AccessibleName");
			this.tabYourAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabYourAccount.Anchor")));
			this.tabYourAccount.AutoScroll = ((bool)(resources.GetObject("tabYourAccount.AutoScroll")));
			this.tabYourAccount.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabYourAccount.AutoScrollMargin")));
			this.tabYourAccount.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabYourAccount.AutoScrollMinSize")));
			this.tabYourAccount.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabYourAccount.BackgroundImage")));
			this.tabYourAccount.Caption = resources.GetString("tabYourAccount.Caption");
			this.tabYourAccount.Controls.Add(this.panelAccountInformation);
			this.tabYourAccount.Controls.Add(this.labelAccountInformation);
			this.tabYourAccount.Enabled = ((bool)(resources.GetObject("tabYourAccount.Enabled")));
			this.tabYourAccount.Font = ((System.Drawing.Font)(resources.GetObject("tabYourAccount.Font")));
			this.tabYourAccount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabYourAccount.ImeMode")));
			this.tabYourAccount.Location = ((System.Drawing.Point)(resources.GetObject("tabYourAccount.Location")));
			this.tabYourAccount.Name = cszTabPageYourAccount;
			this.tabYourAccount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabYourAccount.RightToLeft")));
			this.tabYourAccount.Size = ((System.Drawing.Size)(resources.GetObject("tabYourAccount.Size")));
			this.tabYourAccount.TabIndex = ((int)(resources.GetObject("tabYourAccount.TabIndex")));
			this.tabYourAccount.Visible = ((bool)(resources.GetObject("tabYourAccount.Visible")));
			// 
			// panelAccountInformation
			// 
			this.panelAccountInformation.AccessibleDescription = resources.GetString("panelAccountInformation.AccessibleDescription");
			this.panelAccountInformation.AccessibleName = resources.GetString("panelAccountInformation.AccessibleName");
			this.panelAccountInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelAccountInformation.Anchor")));
			this.panelAccountInformation.AutoScroll = ((bool)(resources.GetObject("panelAccountInformation.AutoScroll")));
			this.panelAccountInformation.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelAccountInformation.AutoScrollMargin")));
			this.panelAccountInformation.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelAccountInformation.AutoScrollMinSize")));
			this.panelAccountInformation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelAccountInformation.BackgroundImage")));
			this.panelAccountInformation.Controls.Add(this.labelLangValue);
			this.panelAccountInformation.Controls.Add(this.labelUserTypeValue);
			this.panelAccountInformation.Controls.Add(this.labelNameValue);
			this.panelAccountInformation.Controls.Add(this.panelAccountInformationCaption);
			this.panelAccountInformation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelAccountInformation.Dock")));
			this.panelAccountInformation.Enabled = ((bool)(resources.GetObject("panelAccountInformation.Enabled")));
			this.panelAccountInformation.Font = ((System.Drawing.Font)(resources.GetObject("panelAccountInformation.Font")));
			this.panelAccountInformation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelAccountInformation.ImeMode")));
			this.panelAccountInformation.Location = ((System.Drawing.Point)(resources.GetObject("panelAccountInformation.Location")));
			this.panelAccountInformation.Name = "panelAccountInformation";
			this.panelAccountInformation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelAccountInformation.RightToLeft")));
			this.panelAccountInformation.Size = ((System.Drawing.Size)(resources.GetObject("panelAccountInformation.Size")));
			this.panelAccountInformation.TabIndex = ((int)(resources.GetObject("panelAccountInformation.TabIndex")));
			this.panelAccountInformation.Text = resources.GetString("panelAccountInformation.Text");
			this.panelAccountInformation.Visible = ((bool)(resources.GetObject("panelAccountInformation.Visible")));
			// 
			// labelUserTypeValue
			// 
			this.labelUserTypeValue.AccessibleDescription = resources.GetString("labelUserTypeValue.AccessibleDescription");
			this.labelUserTypeValue.AccessibleName = resources.GetString("labelUserTypeValue.AccessibleName");
			this.labelUserTypeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUserTypeValue.Anchor")));
			this.labelUserTypeValue.AutoSize = ((bool)(resources.GetObject("labelUserTypeValue.AutoSize")));
			this.labelUserTypeValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUserTypeValue.Dock")));
			this.labelUserTypeValue.Enabled = ((bool)(resources.GetObject("labelUserTypeValue.Enabled")));
			this.labelUserTypeValue.Font = ((System.Drawing.Font)(resources.GetObject("labelUserTypeValue.Font")));
			this.labelUserTypeValue.Image = ((System.Drawing.Image)(resources.GetObject("labelUserTypeValue.Image")));
			this.labelUserTypeValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUserTypeValue.ImageAlign")));
			this.labelUserTypeValue.ImageIndex = ((int)(resources.GetObject("labelUserTypeValue.ImageIndex")));
			this.labelUserTypeValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUserTypeValue.ImeMode")));
			this.labelUserTypeValue.Location = ((System.Drawing.Point)(resources.GetObject("labelUserTypeValue.Location")));
			this.labelUserTypeValue.Name = "labelUserTypeValue";
			this.labelUserTypeValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUserTypeValue.RightToLeft")));
			this.labelUserTypeValue.Size = ((System.Drawing.Size)(resources.GetObject("labelUserTypeValue.Size")));
			this.labelUserTypeValue.TabIndex = ((int)(resources.GetObject("labelUserTypeValue.TabIndex")));
			this.labelUserTypeValue.Text = resources.GetString("labelUserTypeValue.Text");
			this.labelUserTypeValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUserTypeValue.TextAlign")));
			this.labelUserTypeValue.Visible = ((bool)(resources.GetObject("labelUserTypeValue.Visible")));
			// 
			// labelNameValue
			// 
			this.labelNameValue.AccessibleDescription = resources.GetString("labelNameValue.AccessibleDescription");
			this.labelNameValue.AccessibleName = resources.GetString("labelNameValue.AccessibleName");
			this.labelNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNameValue.Anchor")));
			this.labelNameValue.AutoSize = ((bool)(resources.GetObject("labelNameValue.AutoSize")));
			this.labelNameValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNameValue.Dock")));
			this.labelNameValue.Enabled = ((bool)(resources.GetObject("labelNameValue.Enabled")));
			this.labelNameValue.Font = ((System.Drawing.Font)(resources.GetObject("labelNameValue.Font")));
			this.labelNameValue.Image = ((System.Drawing.Image)(resources.GetObject("labelNameValue.Image")));
			this.labelNameValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNameValue.ImageAlign")));
			this.labelNameValue.ImageIndex = ((int)(resources.GetObject("labelNameValue.ImageIndex")));
			this.labelNameValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNameValue.ImeMode")));
			this.labelNameValue.Location = ((System.Drawing.Point)(resources.GetObject("labelNameValue.Location")));
			this.labelNameValue.Name = "labelNameValue";
			this.labelNameValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNameValue.RightToLeft")));
			this.labelNameValue.Size = ((System.Drawing.Size)(resources.GetObject("labelNameValue.Size")));
			this.labelNameValue.TabIndex = ((int)(resources.GetObject("labelNameValue.TabIndex")));
			this.labelNameValue.Text = resources.GetString("labelNameValue.Text");
			this.labelNameValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNameValue.TextAlign")));
			this.labelNameValue.Visible = ((bool)(resources.GetObject("labelNameValue.Visible")));
			// 
			// labelLangCaption
			// 
			this.labelLangCaption.AccessibleDescription = resources.GetString("labelLangCaption.AccessibleDescription");
			this.labelLangCaption.AccessibleName = resources.GetString("labelLangCaption.AccessibleName");
			this.labelLangCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLangCaption.Anchor")));
			this.labelLangCaption.AutoSize = ((bool)(resources.GetObject("labelLangCaption.AutoSize")));
			this.labelLangCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLangCaption.Dock")));
			this.labelLangCaption.Enabled = ((bool)(resources.GetObject("labelLangCaption.Enabled")));
			this.labelLangCaption.Font = ((System.Drawing.Font)(resources.GetObject("labelLangCaption.Font")));
			this.labelLangCaption.Image = ((System.Drawing.Image)(resources.GetObject("labelLangCaption.Image")));
			this.labelLangCaption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLangCaption.ImageAlign")));
			this.labelLangCaption.ImageIndex = ((int)(resources.GetObject("labelLangCaption.ImageIndex")));
			this.labelLangCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLangCaption.ImeMode")));
			this.labelLangCaption.Location = ((System.Drawing.Point)(resources.GetObject("labelLangCaption.Location")));
			this.labelLangCaption.Name = "labelLangCaption";
			this.labelLangCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLangCaption.RightToLeft")));
			this.labelLangCaption.Size = ((System.Drawing.Size)(resources.GetObject("labelLangCaption.Size")));
			this.labelLangCaption.TabIndex = ((int)(resources.GetObject("labelLangCaption.TabIndex")));
			this.labelLangCaption.Text = resources.GetString("labelLangCaption.Text");
			this.labelLangCaption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLangCaption.TextAlign")));
			this.labelLangCaption.Visible = ((bool)(resources.GetObject("labelLangCaption.Visible")));
			// 
			// labelLangValue
			// 
			this.labelLangValue.AccessibleDescription = resources.GetString("labelLangValue.AccessibleDescription");
			this.labelLangValue.AccessibleName = resources.GetString("labelLangValue.AccessibleName");
			this.labelLangValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLangValue.Anchor")));
			this.labelLangValue.AutoSize = ((bool)(resources.GetObject("labelLangValue.AutoSize")));
			this.labelLangValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLangValue.Dock")));
			this.labelLangValue.Enabled = ((bool)(resources.GetObject("labelLangValue.Enabled")));
			this.labelLangValue.Font = ((System.Drawing.Font)(resources.GetObject("labelLangValue.Font")));
			this.labelLangValue.Image = ((System.Drawing.Image)(resources.GetObject("labelLangValue.Image")));
			this.labelLangValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLangValue.ImageAlign")));
			this.labelLangValue.ImageIndex = ((int)(resources.GetObject("labelLangValue.ImageIndex")));
			this.labelLangValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLangValue.ImeMode")));
			this.labelLangValue.Location = ((System.Drawing.Point)(resources.GetObject("labelLangValue.Location")));
			this.labelLangValue.Name = "labelLangValue";
			this.labelLangValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLangValue.RightToLeft")));
			this.labelLangValue.Size = ((System.Drawing.Size)(resources.GetObject("labelLangValue.Size")));
			this.labelLangValue.TabIndex = ((int)(resources.GetObject("labelLangValue.TabIndex")));
			this.labelLangValue.Text = resources.GetString("labelLangValue.Text");
			this.labelLangValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLangValue.TextAlign")));
			this.labelLangValue.Visible = ((bool)(resources.GetObject("labelLangValue.Visible")));
			// 
			// panelAccountInformationCaption
			// 
			this.panelAccountInformationCaption.AccessibleDescription = resources.GetString("panelAccountInformationCaption.AccessibleDescription");
			this.panelAccountInformationCaption.AccessibleName = resources.GetString("panelAccountInformationCaption.AccessibleName");
			this.panelAccountInformationCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelAccountInformationCaption.Anchor")));
			this.panelAccountInformationCaption.AutoScroll = ((bool)(resources.GetObject("panelAccountInformationCaption.AutoScroll")));
			this.panelAccountInformationCaption.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelAccountInformationCaption.AutoScrollMargin")));
			this.panelAccountInformationCaption.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelAccountInformationCaption.AutoScrollMinSize")));
			this.panelAccountInformationCaption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.panelAccountInformationCaption.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelAccountInformationCaption.BackgroundImage")));
			this.panelAccountInformationCaption.Controls.Add(this.labelLangCaption);
			this.panelAccountInformationCaption.Controls.Add(this.labelUserTypeCaption);
			this.panelAccountInformationCaption.Controls.Add(this.labelNameCaption);
			this.panelAccountInformationCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelAccountInformationCaption.Dock")));
			this.panelAccountInformationCaption.Enabled = ((bool)(resources.GetObject("panelAccountInformationCaption.Enabled")));
			this.panelAccountInformationCaption.Font = ((System.Drawing.Font)(resources.GetObject("panelAccountInformationCaption.Font")));
			this.panelAccountInformationCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelAccountInformationCaption.ImeMode")));
			this.panelAccountInformationCaption.Location = ((System.Drawing.Point)(resources.GetObject("panelAccountInformationCaption.Location")));
			this.panelAccountInformationCaption.Name = "panelAccountInformationCaption";
			this.panelAccountInformationCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelAccountInformationCaption.RightToLeft")));
			this.panelAccountInformationCaption.Size = ((System.Drawing.Size)(resources.GetObject("panelAccountInformationCaption.Size")));
			this.panelAccountInformationCaption.TabIndex = ((int)(resources.GetObject("panelAccountInformationCaption.TabIndex")));
			this.panelAccountInformationCaption.Text = resources.GetString("panelAccountInformationCaption.Text");
			this.panelAccountInformationCaption.Visible = ((bool)(resources.GetObject("panelAccountInformationCaption.Visible")));
			// 
			// labelUserTypeCaption
			// 
			this.labelUserTypeCaption.AccessibleDescription = resources.GetString("labelUserTypeCaption.AccessibleDescription");
			this.labelUserTypeCaption.AccessibleName = resources.GetString("labelUserTypeCaption.AccessibleName");
			this.labelUserTypeCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelUserTypeCaption.Anchor")));
			this.labelUserTypeCaption.AutoSize = ((bool)(resources.GetObject("labelUserTypeCaption.AutoSize")));
			this.labelUserTypeCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelUserTypeCaption.Dock")));
			this.labelUserTypeCaption.Enabled = ((bool)(resources.GetObject("labelUserTypeCaption.Enabled")));
			this.labelUserTypeCaption.Font = ((System.Drawing.Font)(resources.GetObject("labelUserTypeCaption.Font")));
			this.labelUserTypeCaption.Image = ((System.Drawing.Image)(resources.GetObject("labelUserTypeCaption.Image")));
			this.labelUserTypeCaption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUserTypeCaption.ImageAlign")));
			this.labelUserTypeCaption.ImageIndex = ((int)(resources.GetObject("labelUserTypeCaption.ImageIndex")));
			this.labelUserTypeCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelUserTypeCaption.ImeMode")));
			this.labelUserTypeCaption.Location = ((System.Drawing.Point)(resources.GetObject("labelUserTypeCaption.Location")));
			this.labelUserTypeCaption.Name = "labelUserTypeCaption";
			this.labelUserTypeCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelUserTypeCaption.RightToLeft")));
			this.labelUserTypeCaption.Size = ((System.Drawing.Size)(resources.GetObject("labelUserTypeCaption.Size")));
			this.labelUserTypeCaption.TabIndex = ((int)(resources.GetObject("labelUserTypeCaption.TabIndex")));
			this.labelUserTypeCaption.Text = resources.GetString("labelUserTypeCaption.Text");
			this.labelUserTypeCaption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelUserTypeCaption.TextAlign")));
			this.labelUserTypeCaption.Visible = ((bool)(resources.GetObject("labelUserTypeCaption.Visible")));
			// 
			// labelNameCaption
			// 
			this.labelNameCaption.AccessibleDescription = resources.GetString("labelNameCaption.AccessibleDescription");
			this.labelNameCaption.AccessibleName = resources.GetString("labelNameCaption.AccessibleName");
			this.labelNameCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNameCaption.Anchor")));
			this.labelNameCaption.AutoSize = ((bool)(resources.GetObject("labelNameCaption.AutoSize")));
			this.labelNameCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNameCaption.Dock")));
			this.labelNameCaption.Enabled = ((bool)(resources.GetObject("labelNameCaption.Enabled")));
			this.labelNameCaption.Font = ((System.Drawing.Font)(resources.GetObject("labelNameCaption.Font")));
			this.labelNameCaption.Image = ((System.Drawing.Image)(resources.GetObject("labelNameCaption.Image")));
			this.labelNameCaption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNameCaption.ImageAlign")));
			this.labelNameCaption.ImageIndex = ((int)(resources.GetObject("labelNameCaption.ImageIndex")));
			this.labelNameCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNameCaption.ImeMode")));
			this.labelNameCaption.Location = ((System.Drawing.Point)(resources.GetObject("labelNameCaption.Location")));
			this.labelNameCaption.Name = "labelNameCaption";
			this.labelNameCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNameCaption.RightToLeft")));
			this.labelNameCaption.Size = ((System.Drawing.Size)(resources.GetObject("labelNameCaption.Size")));
			this.labelNameCaption.TabIndex = ((int)(resources.GetObject("labelNameCaption.TabIndex")));
			this.labelNameCaption.Text = resources.GetString("labelNameCaption.Text");
			this.labelNameCaption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNameCaption.TextAlign")));
			this.labelNameCaption.Visible = ((bool)(resources.GetObject("labelNameCaption.Visible")));
			// 
			// labelAccountInformation
			// 
			this.labelAccountInformation.AccessibleDescription = resources.GetString("labelAccountInformation.AccessibleDescription");
			this.labelAccountInformation.AccessibleName = resources.GetString("labelAccountInformation.AccessibleName");
			this.labelAccountInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelAccountInformation.Anchor")));
			this.labelAccountInformation.AutoSize = ((bool)(resources.GetObject("labelAccountInformation.AutoSize")));
			this.labelAccountInformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(157)))), ((int)(((byte)(187)))));
			this.labelAccountInformation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelAccountInformation.Dock")));
			this.labelAccountInformation.Enabled = ((bool)(resources.GetObject("labelAccountInformation.Enabled")));
			this.labelAccountInformation.Font = ((System.Drawing.Font)(resources.GetObject("labelAccountInformation.Font")));
			this.labelAccountInformation.ForeColor = System.Drawing.Color.White;
			this.labelAccountInformation.Image = ((System.Drawing.Image)(resources.GetObject("labelAccountInformation.Image")));
			this.labelAccountInformation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAccountInformation.ImageAlign")));
			this.labelAccountInformation.ImageIndex = ((int)(resources.GetObject("labelAccountInformation.ImageIndex")));
			this.labelAccountInformation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelAccountInformation.ImeMode")));
			this.labelAccountInformation.Location = ((System.Drawing.Point)(resources.GetObject("labelAccountInformation.Location")));
			this.labelAccountInformation.Name = "labelAccountInformation";
			this.labelAccountInformation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelAccountInformation.RightToLeft")));
			this.labelAccountInformation.Size = ((System.Drawing.Size)(resources.GetObject("labelAccountInformation.Size")));
			this.labelAccountInformation.TabIndex = ((int)(resources.GetObject("labelAccountInformation.TabIndex")));
			this.labelAccountInformation.Text = resources.GetString("labelAccountInformation.Text");
			this.labelAccountInformation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAccountInformation.TextAlign")));
			this.labelAccountInformation.Visible = ((bool)(resources.GetObject("labelAccountInformation.Visible")));
			// 
			// tabPageProfiles
			// 
			this.tabPageProfiles.AccessibleDescription = resources.GetString("tabPageProfiles.AccessibleDescription");
			this.tabPageProfiles.AccessibleName = resources.GetString("tabPageProfiles.AccessibleName");
			this.tabPageProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageProfiles.Anchor")));
			this.tabPageProfiles.AutoScroll = ((bool)(resources.GetObject("tabPageProfiles.AutoScroll")));
			this.tabPageProfiles.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageProfiles.AutoScrollMargin")));
			this.tabPageProfiles.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageProfiles.AutoScrollMinSize")));
			this.tabPageProfiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageProfiles.BackgroundImage")));
			this.tabPageProfiles.Caption = resources.GetString("tabPageProfiles.Caption");
			this.tabPageProfiles.Controls.Add(this.profilesTreeView);
			this.tabPageProfiles.Enabled = ((bool)(resources.GetObject("tabPageProfiles.Enabled")));
			this.tabPageProfiles.Font = ((System.Drawing.Font)(resources.GetObject("tabPageProfiles.Font")));
			this.tabPageProfiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageProfiles.ImeMode")));
			this.tabPageProfiles.Location = ((System.Drawing.Point)(resources.GetObject("tabPageProfiles.Location")));
			this.tabPageProfiles.Name = cszTabPageProfiles;
			this.tabPageProfiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageProfiles.RightToLeft")));
			this.tabPageProfiles.Size = ((System.Drawing.Size)(resources.GetObject("tabPageProfiles.Size")));
			this.tabPageProfiles.TabIndex = ((int)(resources.GetObject("tabPageProfiles.TabIndex")));
			this.tabPageProfiles.Visible = ((bool)(resources.GetObject("tabPageProfiles.Visible")));
			// 
			// profilesTreeView
			// 
			this.profilesTreeView.AccessibleDescription = resources.GetString("profilesTreeView.AccessibleDescription");
			this.profilesTreeView.AccessibleName = resources.GetString("profilesTreeView.AccessibleName");
			this.profilesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("profilesTreeView.Anchor")));
			this.profilesTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("profilesTreeView.AutoScrollMargin")));
			this.profilesTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("profilesTreeView.AutoScrollMinSize")));
			this.profilesTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.profilesTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("profilesTreeView.BackgroundImage")));
			this.profilesTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("profilesTreeView.Dock")));
			this.profilesTreeView.Enabled = ((bool)(resources.GetObject("profilesTreeView.Enabled")));
			this.profilesTreeView.Font = ((System.Drawing.Font)(resources.GetObject("profilesTreeView.Font")));
			this.profilesTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("profilesTreeView.ImeMode")));
			this.profilesTreeView.ItemControlHeight = 0;
			this.profilesTreeView.ItemHeight = 0;
			this.profilesTreeView.Location = ((System.Drawing.Point)(resources.GetObject("profilesTreeView.Location")));
			this.profilesTreeView.Name = "profilesTreeView";
			this.profilesTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("profilesTreeView.RightToLeft")));
			this.profilesTreeView.Size = ((System.Drawing.Size)(resources.GetObject("profilesTreeView.Size")));
			this.profilesTreeView.TabIndex = ((int)(resources.GetObject("profilesTreeView.TabIndex")));
			this.profilesTreeView.Visible = ((bool)(resources.GetObject("profilesTreeView.Visible")));
			// 
			// tabPageSites
			// 
			this.tabPageSites.AccessibleDescription = resources.GetString("tabPageSites.AccessibleDescription");
			this.tabPageSites.AccessibleName = resources.GetString("tabPageSites.AccessibleName");
			this.tabPageSites.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageSites.Anchor")));
			this.tabPageSites.AutoScroll = ((bool)(resources.GetObject("tabPageSites.AutoScroll")));
			this.tabPageSites.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageSites.AutoScrollMargin")));
			this.tabPageSites.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageSites.AutoScrollMinSize")));
			this.tabPageSites.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageSites.BackgroundImage")));
			this.tabPageSites.Caption = resources.GetString("tabPageSites.Caption");
			this.tabPageSites.Controls.Add(this.sitesTreeView);
			this.tabPageSites.Enabled = ((bool)(resources.GetObject("tabPageSites.Enabled")));
			this.tabPageSites.Font = ((System.Drawing.Font)(resources.GetObject("tabPageSites.Font")));
			this.tabPageSites.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageSites.ImeMode")));
			this.tabPageSites.Location = ((System.Drawing.Point)(resources.GetObject("tabPageSites.Location")));
			this.tabPageSites.Name = cszTabPageSites;
			this.tabPageSites.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageSites.RightToLeft")));
			this.tabPageSites.Size = ((System.Drawing.Size)(resources.GetObject("tabPageSites.Size")));
			this.tabPageSites.TabIndex = ((int)(resources.GetObject("tabPageSites.TabIndex")));
			this.tabPageSites.Visible = ((bool)(resources.GetObject("tabPageSites.Visible")));
			// 
			// sitesTreeView
			// 
			this.sitesTreeView.AccessibleDescription = resources.GetString("sitesTreeView.AccessibleDescription");
			this.sitesTreeView.AccessibleName = resources.GetString("sitesTreeView.AccessibleName");
			this.sitesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("sitesTreeView.Anchor")));
			this.sitesTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("sitesTreeView.AutoScrollMargin")));
			this.sitesTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("sitesTreeView.AutoScrollMinSize")));
			this.sitesTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.sitesTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sitesTreeView.BackgroundImage")));
			this.sitesTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("sitesTreeView.Dock")));
			this.sitesTreeView.Enabled = ((bool)(resources.GetObject("sitesTreeView.Enabled")));
			this.sitesTreeView.Font = ((System.Drawing.Font)(resources.GetObject("sitesTreeView.Font")));
			this.sitesTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("sitesTreeView.ImeMode")));
			this.sitesTreeView.ItemControlHeight = 0;
			this.sitesTreeView.ItemHeight = 0;
			this.sitesTreeView.Location = ((System.Drawing.Point)(resources.GetObject("sitesTreeView.Location")));
			this.sitesTreeView.Name = "sitesTreeView";
			this.sitesTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("sitesTreeView.RightToLeft")));
			this.sitesTreeView.Size = ((System.Drawing.Size)(resources.GetObject("sitesTreeView.Size")));
			this.sitesTreeView.TabIndex = ((int)(resources.GetObject("sitesTreeView.TabIndex")));
			this.sitesTreeView.Visible = ((bool)(resources.GetObject("sitesTreeView.Visible")));
			// 
			// tabPageUsers
			// 
			this.tabPageUsers.AccessibleDescription = resources.GetString("tabPageUsers.AccessibleDescription");
			this.tabPageUsers.AccessibleName = resources.GetString("tabPageUsers.AccessibleName");
			this.tabPageUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageUsers.Anchor")));
			this.tabPageUsers.AutoScroll = ((bool)(resources.GetObject("tabPageUsers.AutoScroll")));
			this.tabPageUsers.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageUsers.AutoScrollMargin")));
			this.tabPageUsers.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageUsers.AutoScrollMinSize")));
			this.tabPageUsers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageUsers.BackgroundImage")));
			this.tabPageUsers.Caption = resources.GetString("tabPageUsers.Caption");
			this.tabPageUsers.Controls.Add(this.usersTreeView);
			this.tabPageUsers.Enabled = ((bool)(resources.GetObject("tabPageUsers.Enabled")));
			this.tabPageUsers.Font = ((System.Drawing.Font)(resources.GetObject("tabPageUsers.Font")));
			this.tabPageUsers.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageUsers.ImeMode")));
			this.tabPageUsers.Location = ((System.Drawing.Point)(resources.GetObject("tabPageUsers.Location")));
			this.tabPageUsers.Name = cszTabPageUsers;
			this.tabPageUsers.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageUsers.RightToLeft")));
			this.tabPageUsers.Size = ((System.Drawing.Size)(resources.GetObject("tabPageUsers.Size")));
			this.tabPageUsers.TabIndex = ((int)(resources.GetObject("tabPageUsers.TabIndex")));
			this.tabPageUsers.Visible = ((bool)(resources.GetObject("tabPageUsers.Visible")));
			// 
			// usersTreeView
			// 
			this.usersTreeView.AccessibleDescription = resources.GetString("usersTreeView.AccessibleDescription");
			this.usersTreeView.AccessibleName = resources.GetString("usersTreeView.AccessibleName");
			this.usersTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("usersTreeView.Anchor")));
			this.usersTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("usersTreeView.AutoScrollMargin")));
			this.usersTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("usersTreeView.AutoScrollMinSize")));
			this.usersTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.usersTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("usersTreeView.BackgroundImage")));
			this.usersTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("usersTreeView.Dock")));
			this.usersTreeView.Enabled = ((bool)(resources.GetObject("usersTreeView.Enabled")));
			this.usersTreeView.Font = ((System.Drawing.Font)(resources.GetObject("usersTreeView.Font")));
			this.usersTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("usersTreeView.ImeMode")));
			this.usersTreeView.ItemControlHeight = 0;
			this.usersTreeView.ItemHeight = 0;
			this.usersTreeView.Location = ((System.Drawing.Point)(resources.GetObject("usersTreeView.Location")));
			this.usersTreeView.Name = "usersTreeView";
			this.usersTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("usersTreeView.RightToLeft")));
			this.usersTreeView.Size = ((System.Drawing.Size)(resources.GetObject("usersTreeView.Size")));
			this.usersTreeView.TabIndex = ((int)(resources.GetObject("usersTreeView.TabIndex")));
			this.usersTreeView.Visible = ((bool)(resources.GetObject("usersTreeView.Visible")));
			this.usersTreeView.Nodes.FilterNode += new xcsmcControls.BLEItemTreeNodes.FilterNodeHandler(this.UsersTreeView_FilterNode);
			// 
			// tabPageSetup
			// 
			this.tabPageSetup.AccessibleDescription = resources.GetString("tabPageSetup.AccessibleDescription");
			this.tabPageSetup.AccessibleName = resources.GetString("tabPageSetup.AccessibleName");
			this.tabPageSetup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageSetup.Anchor")));
			this.tabPageSetup.AutoScroll = ((bool)(resources.GetObject("tabPageSetup.AutoScroll")));
			this.tabPageSetup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageSetup.AutoScrollMargin")));
			this.tabPageSetup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageSetup.AutoScrollMinSize")));
			this.tabPageSetup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageSetup.BackgroundImage")));
			this.tabPageSetup.Caption = resources.GetString("tabPageSetup.Caption");
			this.tabPageSetup.Controls.Add(this.labelNTAuthenticationMode);
			this.tabPageSetup.Controls.Add(this.labelPassMinDigitsCount);
			this.tabPageSetup.Controls.Add(this.labelPassMinCapsCount);
			this.tabPageSetup.Controls.Add(this.labelPassMinLength);
			this.tabPageSetup.Controls.Add(this.labelPassHistoryLength);
			this.tabPageSetup.Controls.Add(this.labelPasswordNotEqUserName);
			this.tabPageSetup.Controls.Add(this.labelDefaultPassword);
			this.tabPageSetup.Controls.Add(this.labelDefaultPasswordValidityPeriod);
			this.tabPageSetup.Controls.Add(this.labelPasswordValidityPeriod);
			this.tabPageSetup.Controls.Add(this.labelLockAccountAfterNTries);
			this.tabPageSetup.Controls.Add(this.labelLockAccountPeriod);
			this.tabPageSetup.Controls.Add(this.labelCustomLDAPServerSettings);
			this.tabPageSetup.Controls.Add(this.labelSASettingsCheckCRLMode);
			this.tabPageSetup.Controls.Add(this.labelSASettingsCheckCRLFlag);
			this.tabPageSetup.Controls.Add(this.labelSASettingsCheckCertificateSignature);
			this.tabPageSetup.Controls.Add(this.labelSASettingsCheckCertificateDates);
			this.tabPageSetup.Controls.Add(this.labelSageIDSettingsProductionEnvironment);
			this.tabPageSetup.Controls.Add(this.labelSageIDSettingsSageIDEnabled);
			this.tabPageSetup.Enabled = ((bool)(resources.GetObject("tabPageSetup.Enabled")));
			this.tabPageSetup.Font = ((System.Drawing.Font)(resources.GetObject("tabPageSetup.Font")));
			this.tabPageSetup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageSetup.ImeMode")));
			this.tabPageSetup.Location = ((System.Drawing.Point)(resources.GetObject("tabPageSetup.Location")));
			this.tabPageSetup.Name = cszTabPageSetting;
			this.tabPageSetup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageSetup.RightToLeft")));
			this.tabPageSetup.Size = ((System.Drawing.Size)(resources.GetObject("tabPageSetup.Size")));
			this.tabPageSetup.TabIndex = ((int)(resources.GetObject("tabPageSetup.TabIndex")));
			this.tabPageSetup.Visible = ((bool)(resources.GetObject("tabPageSetup.Visible")));
			// 
			// labelNTAuthenticationMode
			// 
			this.labelNTAuthenticationMode.AccessibleDescription = resources.GetString("labelNTAuthenticationMode.AccessibleDescription");
			this.labelNTAuthenticationMode.AccessibleName = resources.GetString("labelNTAuthenticationMode.AccessibleName");
			this.labelNTAuthenticationMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNTAuthenticationMode.Anchor")));
			this.labelNTAuthenticationMode.AutoSize = ((bool)(resources.GetObject("labelNTAuthenticationMode.AutoSize")));
			this.labelNTAuthenticationMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNTAuthenticationMode.Dock")));
			this.labelNTAuthenticationMode.Enabled = ((bool)(resources.GetObject("labelNTAuthenticationMode.Enabled")));
			this.labelNTAuthenticationMode.Font = ((System.Drawing.Font)(resources.GetObject("labelNTAuthenticationMode.Font")));
			this.labelNTAuthenticationMode.Image = ((System.Drawing.Image)(resources.GetObject("labelNTAuthenticationMode.Image")));
			this.labelNTAuthenticationMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNTAuthenticationMode.ImageAlign")));
			this.labelNTAuthenticationMode.ImageIndex = ((int)(resources.GetObject("labelNTAuthenticationMode.ImageIndex")));
			this.labelNTAuthenticationMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNTAuthenticationMode.ImeMode")));
			this.labelNTAuthenticationMode.Location = ((System.Drawing.Point)(resources.GetObject("labelNTAuthenticationMode.Location")));
			this.labelNTAuthenticationMode.Name = "labelNTAuthenticationMode";
			this.labelNTAuthenticationMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNTAuthenticationMode.RightToLeft")));
			this.labelNTAuthenticationMode.Size = ((System.Drawing.Size)(resources.GetObject("labelNTAuthenticationMode.Size")));
			this.labelNTAuthenticationMode.TabIndex = ((int)(resources.GetObject("labelNTAuthenticationMode.TabIndex")));
			this.labelNTAuthenticationMode.Text = resources.GetString("labelNTAuthenticationMode.Text");
			this.labelNTAuthenticationMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNTAuthenticationMode.TextAlign")));
			this.labelNTAuthenticationMode.Visible = ((bool)(resources.GetObject("labelNTAuthenticationMode.Visible")));
			// 
			// labelPassMinDigitsCount
			// 
			this.labelPassMinDigitsCount.AccessibleDescription = resources.GetString("labelPassMinDigitsCount.AccessibleDescription");
			this.labelPassMinDigitsCount.AccessibleName = resources.GetString("labelPassMinDigitsCount.AccessibleName");
			this.labelPassMinDigitsCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPassMinDigitsCount.Anchor")));
			this.labelPassMinDigitsCount.AutoSize = ((bool)(resources.GetObject("labelPassMinDigitsCount.AutoSize")));
			this.labelPassMinDigitsCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPassMinDigitsCount.Dock")));
			this.labelPassMinDigitsCount.Enabled = ((bool)(resources.GetObject("labelPassMinDigitsCount.Enabled")));
			this.labelPassMinDigitsCount.Font = ((System.Drawing.Font)(resources.GetObject("labelPassMinDigitsCount.Font")));
			this.labelPassMinDigitsCount.Image = ((System.Drawing.Image)(resources.GetObject("labelPassMinDigitsCount.Image")));
			this.labelPassMinDigitsCount.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinDigitsCount.ImageAlign")));
			this.labelPassMinDigitsCount.ImageIndex = ((int)(resources.GetObject("labelPassMinDigitsCount.ImageIndex")));
			this.labelPassMinDigitsCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPassMinDigitsCount.ImeMode")));
			this.labelPassMinDigitsCount.Location = ((System.Drawing.Point)(resources.GetObject("labelPassMinDigitsCount.Location")));
			this.labelPassMinDigitsCount.Name = "labelPassMinDigitsCount";
			this.labelPassMinDigitsCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPassMinDigitsCount.RightToLeft")));
			this.labelPassMinDigitsCount.Size = ((System.Drawing.Size)(resources.GetObject("labelPassMinDigitsCount.Size")));
			this.labelPassMinDigitsCount.TabIndex = ((int)(resources.GetObject("labelPassMinDigitsCount.TabIndex")));
			this.labelPassMinDigitsCount.Text = resources.GetString("labelPassMinDigitsCount.Text");
			this.labelPassMinDigitsCount.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinDigitsCount.TextAlign")));
			this.labelPassMinDigitsCount.Visible = ((bool)(resources.GetObject("labelPassMinDigitsCount.Visible")));
			// 
			// labelPassMinCapsCount
			// 
			this.labelPassMinCapsCount.AccessibleDescription = resources.GetString("labelPassMinCapsCount.AccessibleDescription");
			this.labelPassMinCapsCount.AccessibleName = resources.GetString("labelPassMinCapsCount.AccessibleName");
			this.labelPassMinCapsCount.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPassMinCapsCount.Anchor")));
			this.labelPassMinCapsCount.AutoSize = ((bool)(resources.GetObject("labelPassMinCapsCount.AutoSize")));
			this.labelPassMinCapsCount.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPassMinCapsCount.Dock")));
			this.labelPassMinCapsCount.Enabled = ((bool)(resources.GetObject("labelPassMinCapsCount.Enabled")));
			this.labelPassMinCapsCount.Font = ((System.Drawing.Font)(resources.GetObject("labelPassMinCapsCount.Font")));
			this.labelPassMinCapsCount.Image = ((System.Drawing.Image)(resources.GetObject("labelPassMinCapsCount.Image")));
			this.labelPassMinCapsCount.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinCapsCount.ImageAlign")));
			this.labelPassMinCapsCount.ImageIndex = ((int)(resources.GetObject("labelPassMinCapsCount.ImageIndex")));
			this.labelPassMinCapsCount.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPassMinCapsCount.ImeMode")));
			this.labelPassMinCapsCount.Location = ((System.Drawing.Point)(resources.GetObject("labelPassMinCapsCount.Location")));
			this.labelPassMinCapsCount.Name = "labelPassMinCapsCount";
			this.labelPassMinCapsCount.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPassMinCapsCount.RightToLeft")));
			this.labelPassMinCapsCount.Size = ((System.Drawing.Size)(resources.GetObject("labelPassMinCapsCount.Size")));
			this.labelPassMinCapsCount.TabIndex = ((int)(resources.GetObject("labelPassMinCapsCount.TabIndex")));
			this.labelPassMinCapsCount.Text = resources.GetString("labelPassMinCapsCount.Text");
			this.labelPassMinCapsCount.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinCapsCount.TextAlign")));
			this.labelPassMinCapsCount.Visible = ((bool)(resources.GetObject("labelPassMinCapsCount.Visible")));
			// 
			// labelPassMinLength
			// 
			this.labelPassMinLength.AccessibleDescription = resources.GetString("labelPassMinLength.AccessibleDescription");
			this.labelPassMinLength.AccessibleName = resources.GetString("labelPassMinLength.AccessibleName");
			this.labelPassMinLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPassMinLength.Anchor")));
			this.labelPassMinLength.AutoSize = ((bool)(resources.GetObject("labelPassMinLength.AutoSize")));
			this.labelPassMinLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPassMinLength.Dock")));
			this.labelPassMinLength.Enabled = ((bool)(resources.GetObject("labelPassMinLength.Enabled")));
			this.labelPassMinLength.Font = ((System.Drawing.Font)(resources.GetObject("labelPassMinLength.Font")));
			this.labelPassMinLength.Image = ((System.Drawing.Image)(resources.GetObject("labelPassMinLength.Image")));
			this.labelPassMinLength.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinLength.ImageAlign")));
			this.labelPassMinLength.ImageIndex = ((int)(resources.GetObject("labelPassMinLength.ImageIndex")));
			this.labelPassMinLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPassMinLength.ImeMode")));
			this.labelPassMinLength.Location = ((System.Drawing.Point)(resources.GetObject("labelPassMinLength.Location")));
			this.labelPassMinLength.Name = "labelPassMinLength";
			this.labelPassMinLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPassMinLength.RightToLeft")));
			this.labelPassMinLength.Size = ((System.Drawing.Size)(resources.GetObject("labelPassMinLength.Size")));
			this.labelPassMinLength.TabIndex = ((int)(resources.GetObject("labelPassMinLength.TabIndex")));
			this.labelPassMinLength.Text = resources.GetString("labelPassMinLength.Text");
			this.labelPassMinLength.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassMinLength.TextAlign")));
			this.labelPassMinLength.Visible = ((bool)(resources.GetObject("labelPassMinLength.Visible")));
			// 
			// labelPassHistoryLength
			// 
			this.labelPassHistoryLength.AccessibleDescription = resources.GetString("labelPassHistoryLength.AccessibleDescription");
			this.labelPassHistoryLength.AccessibleName = resources.GetString("labelPassHistoryLength.AccessibleName");
			this.labelPassHistoryLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPassHistoryLength.Anchor")));
			this.labelPassHistoryLength.AutoSize = ((bool)(resources.GetObject("labelPassHistoryLength.AutoSize")));
			this.labelPassHistoryLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPassHistoryLength.Dock")));
			this.labelPassHistoryLength.Enabled = ((bool)(resources.GetObject("labelPassHistoryLength.Enabled")));
			this.labelPassHistoryLength.Font = ((System.Drawing.Font)(resources.GetObject("labelPassHistoryLength.Font")));
			this.labelPassHistoryLength.Image = ((System.Drawing.Image)(resources.GetObject("labelPassHistoryLength.Image")));
			this.labelPassHistoryLength.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassHistoryLength.ImageAlign")));
			this.labelPassHistoryLength.ImageIndex = ((int)(resources.GetObject("labelPassHistoryLength.ImageIndex")));
			this.labelPassHistoryLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPassHistoryLength.ImeMode")));
			this.labelPassHistoryLength.Location = ((System.Drawing.Point)(resources.GetObject("labelPassHistoryLength.Location")));
			this.labelPassHistoryLength.Name = "labelPassHistoryLength";
			this.labelPassHistoryLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPassHistoryLength.RightToLeft")));
			this.labelPassHistoryLength.Size = ((System.Drawing.Size)(resources.GetObject("labelPassHistoryLength.Size")));
			this.labelPassHistoryLength.TabIndex = ((int)(resources.GetObject("labelPassHistoryLength.TabIndex")));
			this.labelPassHistoryLength.Text = resources.GetString("labelPassHistoryLength.Text");
			this.labelPassHistoryLength.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPassHistoryLength.TextAlign")));
			this.labelPassHistoryLength.Visible = ((bool)(resources.GetObject("labelPassHistoryLength.Visible")));
			// 
			// labelPasswordNotEqUserName
			// 
			this.labelPasswordNotEqUserName.AccessibleDescription = resources.GetString("labelPasswordNotEqUserName.AccessibleDescription");
			this.labelPasswordNotEqUserName.AccessibleName = resources.GetString("labelPasswordNotEqUserName.AccessibleName");
			this.labelPasswordNotEqUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPasswordNotEqUserName.Anchor")));
			this.labelPasswordNotEqUserName.AutoSize = ((bool)(resources.GetObject("labelPasswordNotEqUserName.AutoSize")));
			this.labelPasswordNotEqUserName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPasswordNotEqUserName.Dock")));
			this.labelPasswordNotEqUserName.Enabled = ((bool)(resources.GetObject("labelPasswordNotEqUserName.Enabled")));
			this.labelPasswordNotEqUserName.Font = ((System.Drawing.Font)(resources.GetObject("labelPasswordNotEqUserName.Font")));
			this.labelPasswordNotEqUserName.Image = ((System.Drawing.Image)(resources.GetObject("labelPasswordNotEqUserName.Image")));
			this.labelPasswordNotEqUserName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPasswordNotEqUserName.ImageAlign")));
			this.labelPasswordNotEqUserName.ImageIndex = ((int)(resources.GetObject("labelPasswordNotEqUserName.ImageIndex")));
			this.labelPasswordNotEqUserName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPasswordNotEqUserName.ImeMode")));
			this.labelPasswordNotEqUserName.Location = ((System.Drawing.Point)(resources.GetObject("labelPasswordNotEqUserName.Location")));
			this.labelPasswordNotEqUserName.Name = "labelPasswordNotEqUserName";
			this.labelPasswordNotEqUserName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPasswordNotEqUserName.RightToLeft")));
			this.labelPasswordNotEqUserName.Size = ((System.Drawing.Size)(resources.GetObject("labelPasswordNotEqUserName.Size")));
			this.labelPasswordNotEqUserName.TabIndex = ((int)(resources.GetObject("labelPasswordNotEqUserName.TabIndex")));
			this.labelPasswordNotEqUserName.Text = resources.GetString("labelPasswordNotEqUserName.Text");
			this.labelPasswordNotEqUserName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPasswordNotEqUserName.TextAlign")));
			this.labelPasswordNotEqUserName.Visible = ((bool)(resources.GetObject("labelPasswordNotEqUserName.Visible")));
			// 
			// labelDefaultPassword
			// 
			this.labelDefaultPassword.AccessibleDescription = resources.GetString("labelDefaultPassword.AccessibleDescription");
			this.labelDefaultPassword.AccessibleName = resources.GetString("labelDefaultPassword.AccessibleName");
			this.labelDefaultPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDefaultPassword.Anchor")));
			this.labelDefaultPassword.AutoSize = ((bool)(resources.GetObject("labelDefaultPassword.AutoSize")));
			this.labelDefaultPassword.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDefaultPassword.Dock")));
			this.labelDefaultPassword.Enabled = ((bool)(resources.GetObject("labelDefaultPassword.Enabled")));
			this.labelDefaultPassword.Font = ((System.Drawing.Font)(resources.GetObject("labelDefaultPassword.Font")));
			this.labelDefaultPassword.Image = ((System.Drawing.Image)(resources.GetObject("labelDefaultPassword.Image")));
			this.labelDefaultPassword.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDefaultPassword.ImageAlign")));
			this.labelDefaultPassword.ImageIndex = ((int)(resources.GetObject("labelDefaultPassword.ImageIndex")));
			this.labelDefaultPassword.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDefaultPassword.ImeMode")));
			this.labelDefaultPassword.Location = ((System.Drawing.Point)(resources.GetObject("labelDefaultPassword.Location")));
			this.labelDefaultPassword.Name = "labelDefaultPassword";
			this.labelDefaultPassword.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDefaultPassword.RightToLeft")));
			this.labelDefaultPassword.Size = ((System.Drawing.Size)(resources.GetObject("labelDefaultPassword.Size")));
			this.labelDefaultPassword.TabIndex = ((int)(resources.GetObject("labelDefaultPassword.TabIndex")));
			this.labelDefaultPassword.Text = resources.GetString("labelDefaultPassword.Text");
			this.labelDefaultPassword.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDefaultPassword.TextAlign")));
			this.labelDefaultPassword.Visible = ((bool)(resources.GetObject("labelDefaultPassword.Visible")));
			// 
			// labelDefaultPasswordValidityPeriod
			// 
			this.labelDefaultPasswordValidityPeriod.AccessibleDescription = resources.GetString("labelDefaultPasswordValidityPeriod.AccessibleDescription");
			this.labelDefaultPasswordValidityPeriod.AccessibleName = resources.GetString("labelDefaultPasswordValidityPeriod.AccessibleName");
			this.labelDefaultPasswordValidityPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDefaultPasswordValidityPeriod.Anchor")));
			this.labelDefaultPasswordValidityPeriod.AutoSize = ((bool)(resources.GetObject("labelDefaultPasswordValidityPeriod.AutoSize")));
			this.labelDefaultPasswordValidityPeriod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDefaultPasswordValidityPeriod.Dock")));
			this.labelDefaultPasswordValidityPeriod.Enabled = ((bool)(resources.GetObject("labelDefaultPasswordValidityPeriod.Enabled")));
			this.labelDefaultPasswordValidityPeriod.Font = ((System.Drawing.Font)(resources.GetObject("labelDefaultPasswordValidityPeriod.Font")));
			this.labelDefaultPasswordValidityPeriod.Image = ((System.Drawing.Image)(resources.GetObject("labelDefaultPasswordValidityPeriod.Image")));
			this.labelDefaultPasswordValidityPeriod.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDefaultPasswordValidityPeriod.ImageAlign")));
			this.labelDefaultPasswordValidityPeriod.ImageIndex = ((int)(resources.GetObject("labelDefaultPasswordValidityPeriod.ImageIndex")));
			this.labelDefaultPasswordValidityPeriod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDefaultPasswordValidityPeriod.ImeMode")));
			this.labelDefaultPasswordValidityPeriod.Location = ((System.Drawing.Point)(resources.GetObject("labelDefaultPasswordValidityPeriod.Location")));
			this.labelDefaultPasswordValidityPeriod.Name = "labelDefaultPasswordValidityPeriod";
			this.labelDefaultPasswordValidityPeriod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDefaultPasswordValidityPeriod.RightToLeft")));
			this.labelDefaultPasswordValidityPeriod.Size = ((System.Drawing.Size)(resources.GetObject("labelDefaultPasswordValidityPeriod.Size")));
			this.labelDefaultPasswordValidityPeriod.TabIndex = ((int)(resources.GetObject("labelDefaultPasswordValidityPeriod.TabIndex")));
			this.labelDefaultPasswordValidityPeriod.Text = resources.GetString("labelDefaultPasswordValidityPeriod.Text");
			this.labelDefaultPasswordValidityPeriod.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDefaultPasswordValidityPeriod.TextAlign")));
			this.labelDefaultPasswordValidityPeriod.Visible = ((bool)(resources.GetObject("labelDefaultPasswordValidityPeriod.Visible")));
			// 
			// labelPasswordValidityPeriod
			// 
			this.labelPasswordValidityPeriod.AccessibleDescription = resources.GetString("labelPasswordValidityPeriod.AccessibleDescription");
			this.labelPasswordValidityPeriod.AccessibleName = resources.GetString("labelPasswordValidityPeriod.AccessibleName");
			this.labelPasswordValidityPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelPasswordValidityPeriod.Anchor")));
			this.labelPasswordValidityPeriod.AutoSize = ((bool)(resources.GetObject("labelPasswordValidityPeriod.AutoSize")));
			this.labelPasswordValidityPeriod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelPasswordValidityPeriod.Dock")));
			this.labelPasswordValidityPeriod.Enabled = ((bool)(resources.GetObject("labelPasswordValidityPeriod.Enabled")));
			this.labelPasswordValidityPeriod.Font = ((System.Drawing.Font)(resources.GetObject("labelPasswordValidityPeriod.Font")));
			this.labelPasswordValidityPeriod.Image = ((System.Drawing.Image)(resources.GetObject("labelPasswordValidityPeriod.Image")));
			this.labelPasswordValidityPeriod.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPasswordValidityPeriod.ImageAlign")));
			this.labelPasswordValidityPeriod.ImageIndex = ((int)(resources.GetObject("labelPasswordValidityPeriod.ImageIndex")));
			this.labelPasswordValidityPeriod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelPasswordValidityPeriod.ImeMode")));
			this.labelPasswordValidityPeriod.Location = ((System.Drawing.Point)(resources.GetObject("labelPasswordValidityPeriod.Location")));
			this.labelPasswordValidityPeriod.Name = "labelPasswordValidityPeriod";
			this.labelPasswordValidityPeriod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelPasswordValidityPeriod.RightToLeft")));
			this.labelPasswordValidityPeriod.Size = ((System.Drawing.Size)(resources.GetObject("labelPasswordValidityPeriod.Size")));
			this.labelPasswordValidityPeriod.TabIndex = ((int)(resources.GetObject("labelPasswordValidityPeriod.TabIndex")));
			this.labelPasswordValidityPeriod.Text = resources.GetString("labelPasswordValidityPeriod.Text");
			this.labelPasswordValidityPeriod.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPasswordValidityPeriod.TextAlign")));
			this.labelPasswordValidityPeriod.Visible = ((bool)(resources.GetObject("labelPasswordValidityPeriod.Visible")));
			// 
			// labelLockAccountAfterNTries
			// 
			this.labelLockAccountAfterNTries.AccessibleDescription = resources.GetString("labelLockAccountAfterNTries.AccessibleDescription");
			this.labelLockAccountAfterNTries.AccessibleName = resources.GetString("labelLockAccountAfterNTries.AccessibleName");
			this.labelLockAccountAfterNTries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLockAccountAfterNTries.Anchor")));
			this.labelLockAccountAfterNTries.AutoSize = ((bool)(resources.GetObject("labelLockAccountAfterNTries.AutoSize")));
			this.labelLockAccountAfterNTries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLockAccountAfterNTries.Dock")));
			this.labelLockAccountAfterNTries.Enabled = ((bool)(resources.GetObject("labelLockAccountAfterNTries.Enabled")));
			this.labelLockAccountAfterNTries.Font = ((System.Drawing.Font)(resources.GetObject("labelLockAccountAfterNTries.Font")));
			this.labelLockAccountAfterNTries.Image = ((System.Drawing.Image)(resources.GetObject("labelLockAccountAfterNTries.Image")));
			this.labelLockAccountAfterNTries.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLockAccountAfterNTries.ImageAlign")));
			this.labelLockAccountAfterNTries.ImageIndex = ((int)(resources.GetObject("labelLockAccountAfterNTries.ImageIndex")));
			this.labelLockAccountAfterNTries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLockAccountAfterNTries.ImeMode")));
			this.labelLockAccountAfterNTries.Location = ((System.Drawing.Point)(resources.GetObject("labelLockAccountAfterNTries.Location")));
			this.labelLockAccountAfterNTries.Name = "labelLockAccountAfterNTries";
			this.labelLockAccountAfterNTries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLockAccountAfterNTries.RightToLeft")));
			this.labelLockAccountAfterNTries.Size = ((System.Drawing.Size)(resources.GetObject("labelLockAccountAfterNTries.Size")));
			this.labelLockAccountAfterNTries.TabIndex = ((int)(resources.GetObject("labelLockAccountAfterNTries.TabIndex")));
			this.labelLockAccountAfterNTries.Text = resources.GetString("labelLockAccountAfterNTries.Text");
			this.labelLockAccountAfterNTries.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLockAccountAfterNTries.TextAlign")));
			this.labelLockAccountAfterNTries.Visible = ((bool)(resources.GetObject("labelLockAccountAfterNTries.Visible")));
			// 
			// labelLockAccountPeriod
			// 
			this.labelLockAccountPeriod.AccessibleDescription = resources.GetString("labelLockAccountPeriod.AccessibleDescription");
			this.labelLockAccountPeriod.AccessibleName = resources.GetString("labelLockAccountPeriod.AccessibleName");
			this.labelLockAccountPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLockAccountPeriod.Anchor")));
			this.labelLockAccountPeriod.AutoSize = ((bool)(resources.GetObject("labelLockAccountPeriod.AutoSize")));
			this.labelLockAccountPeriod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLockAccountPeriod.Dock")));
			this.labelLockAccountPeriod.Enabled = ((bool)(resources.GetObject("labelLockAccountPeriod.Enabled")));
			this.labelLockAccountPeriod.Font = ((System.Drawing.Font)(resources.GetObject("labelLockAccountPeriod.Font")));
			this.labelLockAccountPeriod.Image = ((System.Drawing.Image)(resources.GetObject("labelLockAccountPeriod.Image")));
			this.labelLockAccountPeriod.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLockAccountPeriod.ImageAlign")));
			this.labelLockAccountPeriod.ImageIndex = ((int)(resources.GetObject("labelLockAccountPeriod.ImageIndex")));
			this.labelLockAccountPeriod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLockAccountPeriod.ImeMode")));
			this.labelLockAccountPeriod.Location = ((System.Drawing.Point)(resources.GetObject("labelLockAccountPeriod.Location")));
			this.labelLockAccountPeriod.Name = "labelLockAccountPeriod";
			this.labelLockAccountPeriod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLockAccountPeriod.RightToLeft")));
			this.labelLockAccountPeriod.Size = ((System.Drawing.Size)(resources.GetObject("labelLockAccountPeriod.Size")));
			this.labelLockAccountPeriod.TabIndex = ((int)(resources.GetObject("labelLockAccountPeriod.TabIndex")));
			this.labelLockAccountPeriod.Text = resources.GetString("labelLockAccountPeriod.Text");
			this.labelLockAccountPeriod.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLockAccountPeriod.TextAlign")));
			this.labelLockAccountPeriod.Visible = ((bool)(resources.GetObject("labelLockAccountPeriod.Visible")));
			// 
			// labelCustomLDAPServerSettings
			// 
			this.labelCustomLDAPServerSettings.AccessibleDescription = resources.GetString("labelCustomLDAPServerSettings.AccessibleDescription");
			this.labelCustomLDAPServerSettings.AccessibleName = resources.GetString("labelCustomLDAPServerSettings.AccessibleName");
			this.labelCustomLDAPServerSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCustomLDAPServerSettings.Anchor")));
			this.labelCustomLDAPServerSettings.AutoSize = ((bool)(resources.GetObject("labelCustomLDAPServerSettings.AutoSize")));
			this.labelCustomLDAPServerSettings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCustomLDAPServerSettings.Dock")));
			this.labelCustomLDAPServerSettings.Enabled = ((bool)(resources.GetObject("labelCustomLDAPServerSettings.Enabled")));
			this.labelCustomLDAPServerSettings.Font = ((System.Drawing.Font)(resources.GetObject("labelCustomLDAPServerSettings.Font")));
			this.labelCustomLDAPServerSettings.Image = ((System.Drawing.Image)(resources.GetObject("labelCustomLDAPServerSettings.Image")));
			this.labelCustomLDAPServerSettings.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomLDAPServerSettings.ImageAlign")));
			this.labelCustomLDAPServerSettings.ImageIndex = ((int)(resources.GetObject("labelCustomLDAPServerSettings.ImageIndex")));
			this.labelCustomLDAPServerSettings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCustomLDAPServerSettings.ImeMode")));
			this.labelCustomLDAPServerSettings.Location = ((System.Drawing.Point)(resources.GetObject("labelCustomLDAPServerSettings.Location")));
			this.labelCustomLDAPServerSettings.Name = "labelCustomLDAPServerSettings";
			this.labelCustomLDAPServerSettings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCustomLDAPServerSettings.RightToLeft")));
			this.labelCustomLDAPServerSettings.Size = ((System.Drawing.Size)(resources.GetObject("labelCustomLDAPServerSettings.Size")));
			this.labelCustomLDAPServerSettings.TabIndex = ((int)(resources.GetObject("labelCustomLDAPServerSettings.TabIndex")));
			this.labelCustomLDAPServerSettings.Text = resources.GetString("labelCustomLDAPServerSettings.Text");
			this.labelCustomLDAPServerSettings.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomLDAPServerSettings.TextAlign")));
			this.labelCustomLDAPServerSettings.Visible = ((bool)(resources.GetObject("labelCustomLDAPServerSettings.Visible")));
			// 
			// labelSASettingsCheckCRLMode
			// 
			this.labelSASettingsCheckCRLMode.AccessibleDescription = resources.GetString("labelSASettingsCheckCRLMode.AccessibleDescription");
			this.labelSASettingsCheckCRLMode.AccessibleName = resources.GetString("labelSASettingsCheckCRLMode.AccessibleName");
			this.labelSASettingsCheckCRLMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSASettingsCheckCRLMode.Anchor")));
			this.labelSASettingsCheckCRLMode.AutoSize = ((bool)(resources.GetObject("labelSASettingsCheckCRLMode.AutoSize")));
			this.labelSASettingsCheckCRLMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSASettingsCheckCRLMode.Dock")));
			this.labelSASettingsCheckCRLMode.Enabled = ((bool)(resources.GetObject("labelSASettingsCheckCRLMode.Enabled")));
			this.labelSASettingsCheckCRLMode.Font = ((System.Drawing.Font)(resources.GetObject("labelSASettingsCheckCRLMode.Font")));
			this.labelSASettingsCheckCRLMode.Image = ((System.Drawing.Image)(resources.GetObject("labelSASettingsCheckCRLMode.Image")));
			this.labelSASettingsCheckCRLMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCRLMode.ImageAlign")));
			this.labelSASettingsCheckCRLMode.ImageIndex = ((int)(resources.GetObject("labelSASettingsCheckCRLMode.ImageIndex")));
			this.labelSASettingsCheckCRLMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSASettingsCheckCRLMode.ImeMode")));
			this.labelSASettingsCheckCRLMode.Location = ((System.Drawing.Point)(resources.GetObject("labelSASettingsCheckCRLMode.Location")));
			this.labelSASettingsCheckCRLMode.Name = "labelSASettingsCheckCRLMode";
			this.labelSASettingsCheckCRLMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSASettingsCheckCRLMode.RightToLeft")));
			this.labelSASettingsCheckCRLMode.Size = ((System.Drawing.Size)(resources.GetObject("labelSASettingsCheckCRLMode.Size")));
			this.labelSASettingsCheckCRLMode.TabIndex = ((int)(resources.GetObject("labelSASettingsCheckCRLMode.TabIndex")));
			this.labelSASettingsCheckCRLMode.Text = resources.GetString("labelSASettingsCheckCRLMode.Text");
			this.labelSASettingsCheckCRLMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCRLMode.TextAlign")));
			this.labelSASettingsCheckCRLMode.Visible = ((bool)(resources.GetObject("labelSASettingsCheckCRLMode.Visible")));
			// 
			// labelSASettingsCheckCRLFlag
			// 
			this.labelSASettingsCheckCRLFlag.AccessibleDescription = resources.GetString("labelSASettingsCheckCRLFlag.AccessibleDescription");
			this.labelSASettingsCheckCRLFlag.AccessibleName = resources.GetString("labelSASettingsCheckCRLFlag.AccessibleName");
			this.labelSASettingsCheckCRLFlag.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSASettingsCheckCRLFlag.Anchor")));
			this.labelSASettingsCheckCRLFlag.AutoSize = ((bool)(resources.GetObject("labelSASettingsCheckCRLFlag.AutoSize")));
			this.labelSASettingsCheckCRLFlag.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSASettingsCheckCRLFlag.Dock")));
			this.labelSASettingsCheckCRLFlag.Enabled = ((bool)(resources.GetObject("labelSASettingsCheckCRLFlag.Enabled")));
			this.labelSASettingsCheckCRLFlag.Font = ((System.Drawing.Font)(resources.GetObject("labelSASettingsCheckCRLFlag.Font")));
			this.labelSASettingsCheckCRLFlag.Image = ((System.Drawing.Image)(resources.GetObject("labelSASettingsCheckCRLFlag.Image")));
			this.labelSASettingsCheckCRLFlag.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCRLFlag.ImageAlign")));
			this.labelSASettingsCheckCRLFlag.ImageIndex = ((int)(resources.GetObject("labelSASettingsCheckCRLFlag.ImageIndex")));
			this.labelSASettingsCheckCRLFlag.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSASettingsCheckCRLFlag.ImeMode")));
			this.labelSASettingsCheckCRLFlag.Location = ((System.Drawing.Point)(resources.GetObject("labelSASettingsCheckCRLFlag.Location")));
			this.labelSASettingsCheckCRLFlag.Name = "labelSASettingsCheckCRLFlag";
			this.labelSASettingsCheckCRLFlag.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSASettingsCheckCRLFlag.RightToLeft")));
			this.labelSASettingsCheckCRLFlag.Size = ((System.Drawing.Size)(resources.GetObject("labelSASettingsCheckCRLFlag.Size")));
			this.labelSASettingsCheckCRLFlag.TabIndex = ((int)(resources.GetObject("labelSASettingsCheckCRLFlag.TabIndex")));
			this.labelSASettingsCheckCRLFlag.Text = resources.GetString("labelSASettingsCheckCRLFlag.Text");
			this.labelSASettingsCheckCRLFlag.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCRLFlag.TextAlign")));
			this.labelSASettingsCheckCRLFlag.Visible = ((bool)(resources.GetObject("labelSASettingsCheckCRLFlag.Visible")));
			// 
			// labelSASettingsCheckCertificateSignature
			// 
			this.labelSASettingsCheckCertificateSignature.AccessibleDescription = resources.GetString("labelSASettingsCheckCertificateSignature.AccessibleDescription");
			this.labelSASettingsCheckCertificateSignature.AccessibleName = resources.GetString("labelSASettingsCheckCertificateSignature.AccessibleName");
			this.labelSASettingsCheckCertificateSignature.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSASettingsCheckCertificateSignature.Anchor")));
			this.labelSASettingsCheckCertificateSignature.AutoSize = ((bool)(resources.GetObject("labelSASettingsCheckCertificateSignature.AutoSize")));
			this.labelSASettingsCheckCertificateSignature.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSASettingsCheckCertificateSignature.Dock")));
			this.labelSASettingsCheckCertificateSignature.Enabled = ((bool)(resources.GetObject("labelSASettingsCheckCertificateSignature.Enabled")));
			this.labelSASettingsCheckCertificateSignature.Font = ((System.Drawing.Font)(resources.GetObject("labelSASettingsCheckCertificateSignature.Font")));
			this.labelSASettingsCheckCertificateSignature.Image = ((System.Drawing.Image)(resources.GetObject("labelSASettingsCheckCertificateSignature.Image")));
			this.labelSASettingsCheckCertificateSignature.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCertificateSignature.ImageAlign")));
			this.labelSASettingsCheckCertificateSignature.ImageIndex = ((int)(resources.GetObject("labelSASettingsCheckCertificateSignature.ImageIndex")));
			this.labelSASettingsCheckCertificateSignature.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSASettingsCheckCertificateSignature.ImeMode")));
			this.labelSASettingsCheckCertificateSignature.Location = ((System.Drawing.Point)(resources.GetObject("labelSASettingsCheckCertificateSignature.Location")));
			this.labelSASettingsCheckCertificateSignature.Name = "labelSASettingsCheckCertificateSignature";
			this.labelSASettingsCheckCertificateSignature.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSASettingsCheckCertificateSignature.RightToLeft")));
			this.labelSASettingsCheckCertificateSignature.Size = ((System.Drawing.Size)(resources.GetObject("labelSASettingsCheckCertificateSignature.Size")));
			this.labelSASettingsCheckCertificateSignature.TabIndex = ((int)(resources.GetObject("labelSASettingsCheckCertificateSignature.TabIndex")));
			this.labelSASettingsCheckCertificateSignature.Text = resources.GetString("labelSASettingsCheckCertificateSignature.Text");
			this.labelSASettingsCheckCertificateSignature.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCertificateSignature.TextAlign")));
			this.labelSASettingsCheckCertificateSignature.Visible = ((bool)(resources.GetObject("labelSASettingsCheckCertificateSignature.Visible")));
			// 
			// labelSASettingsCheckCertificateDates
			// 
			this.labelSASettingsCheckCertificateDates.AccessibleDescription = resources.GetString("labelSASettingsCheckCertificateDates.AccessibleDescription");
			this.labelSASettingsCheckCertificateDates.AccessibleName = resources.GetString("labelSASettingsCheckCertificateDates.AccessibleName");
			this.labelSASettingsCheckCertificateDates.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSASettingsCheckCertificateDates.Anchor")));
			this.labelSASettingsCheckCertificateDates.AutoSize = ((bool)(resources.GetObject("labelSASettingsCheckCertificateDates.AutoSize")));
			this.labelSASettingsCheckCertificateDates.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSASettingsCheckCertificateDates.Dock")));
			this.labelSASettingsCheckCertificateDates.Enabled = ((bool)(resources.GetObject("labelSASettingsCheckCertificateDates.Enabled")));
			this.labelSASettingsCheckCertificateDates.Font = ((System.Drawing.Font)(resources.GetObject("labelSASettingsCheckCertificateDates.Font")));
			this.labelSASettingsCheckCertificateDates.Image = ((System.Drawing.Image)(resources.GetObject("labelSASettingsCheckCertificateDates.Image")));
			this.labelSASettingsCheckCertificateDates.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCertificateDates.ImageAlign")));
			this.labelSASettingsCheckCertificateDates.ImageIndex = ((int)(resources.GetObject("labelSASettingsCheckCertificateDates.ImageIndex")));
			this.labelSASettingsCheckCertificateDates.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSASettingsCheckCertificateDates.ImeMode")));
			this.labelSASettingsCheckCertificateDates.Location = ((System.Drawing.Point)(resources.GetObject("labelSASettingsCheckCertificateDates.Location")));
			this.labelSASettingsCheckCertificateDates.Name = "labelSASettingsCheckCertificateDates";
			this.labelSASettingsCheckCertificateDates.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSASettingsCheckCertificateDates.RightToLeft")));
			this.labelSASettingsCheckCertificateDates.Size = ((System.Drawing.Size)(resources.GetObject("labelSASettingsCheckCertificateDates.Size")));
			this.labelSASettingsCheckCertificateDates.TabIndex = ((int)(resources.GetObject("labelSASettingsCheckCertificateDates.TabIndex")));
			this.labelSASettingsCheckCertificateDates.Text = resources.GetString("labelSASettingsCheckCertificateDates.Text");
			this.labelSASettingsCheckCertificateDates.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSASettingsCheckCertificateDates.TextAlign")));
			this.labelSASettingsCheckCertificateDates.Visible = ((bool)(resources.GetObject("labelSASettingsCheckCertificateDates.Visible")));
			// 
			// labelSageIDSettingsSageIDEnabled
			// 
			this.labelSageIDSettingsSageIDEnabled.AccessibleDescription = resources.GetString("labelSageIDSettingsSageIDEnabled.AccessibleDescription");
			this.labelSageIDSettingsSageIDEnabled.AccessibleName = resources.GetString("labelSageIDSettingsSageIDEnabled.AccessibleName");
			this.labelSageIDSettingsSageIDEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Anchor")));
			this.labelSageIDSettingsSageIDEnabled.AutoSize = ((bool)(resources.GetObject("labelSageIDSettingsSageIDEnabled.AutoSize")));
			this.labelSageIDSettingsSageIDEnabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Dock")));
			this.labelSageIDSettingsSageIDEnabled.Enabled = ((bool)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Enabled")));
			this.labelSageIDSettingsSageIDEnabled.Font = ((System.Drawing.Font)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Font")));
			this.labelSageIDSettingsSageIDEnabled.Image = ((System.Drawing.Image)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Image")));
			this.labelSageIDSettingsSageIDEnabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSageIDSettingsSageIDEnabled.ImageAlign")));
			this.labelSageIDSettingsSageIDEnabled.ImageIndex = ((int)(resources.GetObject("labelSageIDSettingsSageIDEnabled.ImageIndex")));
			this.labelSageIDSettingsSageIDEnabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSageIDSettingsSageIDEnabled.ImeMode")));
			this.labelSageIDSettingsSageIDEnabled.Location = ((System.Drawing.Point)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Location")));
			this.labelSageIDSettingsSageIDEnabled.Name = "labelSageIDSettingsSageIDEnabled";
			this.labelSageIDSettingsSageIDEnabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSageIDSettingsSageIDEnabled.RightToLeft")));
			this.labelSageIDSettingsSageIDEnabled.Size = ((System.Drawing.Size)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Size")));
			this.labelSageIDSettingsSageIDEnabled.TabIndex = ((int)(resources.GetObject("labelSageIDSettingsSageIDEnabled.TabIndex")));
			this.labelSageIDSettingsSageIDEnabled.Text = resources.GetString("labelSageIDSettingsSageIDEnabled.Text");
			this.labelSageIDSettingsSageIDEnabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSageIDSettingsSageIDEnabled.TextAlign")));
			this.labelSageIDSettingsSageIDEnabled.Visible = ((bool)(resources.GetObject("labelSageIDSettingsSageIDEnabled.Visible")));
			// 
			// labelSageIDSettingsProductionEnvironment
			// 
			this.labelSageIDSettingsProductionEnvironment.AccessibleDescription = resources.GetString("labelSageIDSettingsProductionEnvironment.AccessibleDescription");
			this.labelSageIDSettingsProductionEnvironment.AccessibleName = resources.GetString("labelSageIDSettingsProductionEnvironment.AccessibleName");
			this.labelSageIDSettingsProductionEnvironment.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Anchor")));
			this.labelSageIDSettingsProductionEnvironment.AutoSize = ((bool)(resources.GetObject("labelSageIDSettingsProductionEnvironment.AutoSize")));
			this.labelSageIDSettingsProductionEnvironment.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Dock")));
			this.labelSageIDSettingsProductionEnvironment.Enabled = ((bool)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Enabled")));
			this.labelSageIDSettingsProductionEnvironment.Font = ((System.Drawing.Font)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Font")));
			this.labelSageIDSettingsProductionEnvironment.Image = ((System.Drawing.Image)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Image")));
			this.labelSageIDSettingsProductionEnvironment.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSageIDSettingsProductionEnvironment.ImageAlign")));
			this.labelSageIDSettingsProductionEnvironment.ImageIndex = ((int)(resources.GetObject("labelSageIDSettingsProductionEnvironment.ImageIndex")));
			this.labelSageIDSettingsProductionEnvironment.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSageIDSettingsProductionEnvironment.ImeMode")));
			this.labelSageIDSettingsProductionEnvironment.Location = ((System.Drawing.Point)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Location")));
			this.labelSageIDSettingsProductionEnvironment.Name = "labelSageIDSettingsProductionEnvironment";
			this.labelSageIDSettingsProductionEnvironment.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSageIDSettingsProductionEnvironment.RightToLeft")));
			this.labelSageIDSettingsProductionEnvironment.Size = ((System.Drawing.Size)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Size")));
			this.labelSageIDSettingsProductionEnvironment.TabIndex = ((int)(resources.GetObject("labelSageIDSettingsProductionEnvironment.TabIndex")));
			this.labelSageIDSettingsProductionEnvironment.Text = resources.GetString("labelSageIDSettingsProductionEnvironment.Text");
			this.labelSageIDSettingsProductionEnvironment.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSageIDSettingsProductionEnvironment.TextAlign")));
			this.labelSageIDSettingsProductionEnvironment.Visible = ((bool)(resources.GetObject("labelSageIDSettingsProductionEnvironment.Visible")));
			// 
			// tabPageSystemAudit
			// 
			this.tabPageSystemAudit.AccessibleDescription = resources.GetString("tabPageSystemAudit.AccessibleDescription");
			this.tabPageSystemAudit.AccessibleName = resources.GetString("tabPageSystemAudit.AccessibleName");
			this.tabPageSystemAudit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageSystemAudit.Anchor")));
			this.tabPageSystemAudit.AutoScroll = ((bool)(resources.GetObject("tabPageSystemAudit.AutoScroll")));
			this.tabPageSystemAudit.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageSystemAudit.AutoScrollMargin")));
			this.tabPageSystemAudit.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageSystemAudit.AutoScrollMinSize")));
			this.tabPageSystemAudit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageSystemAudit.BackgroundImage")));
			this.tabPageSystemAudit.Caption = resources.GetString("tabPageSystemAudit.Caption");
			this.tabPageSystemAudit.Dock = DockStyle.Fill;
			this.tabPageSystemAudit.Enabled = ((bool)(resources.GetObject("tabPageSystemAudit.Enabled")));
			this.tabPageSystemAudit.Font = ((System.Drawing.Font)(resources.GetObject("tabPageSystemAudit.Font")));
			this.tabPageSystemAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageSystemAudit.ImeMode")));
			this.tabPageSystemAudit.Location = ((System.Drawing.Point)(resources.GetObject("tabPageSystemAudit.Location")));
			this.tabPageSystemAudit.Name = cszTabPageSystemAudit;
			this.tabPageSystemAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageSystemAudit.RightToLeft")));
			this.tabPageSystemAudit.Size = ((System.Drawing.Size)(resources.GetObject("tabPageSystemAudit.Size")));
			this.tabPageSystemAudit.TabIndex = ((int)(resources.GetObject("tabPageSystemAudit.TabIndex")));
			this.tabPageSystemAudit.Visible = ((bool)(resources.GetObject("tabPageSystemAudit.Visible")));
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSystemAudit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewSystemAudit)).BeginInit();
			// 
			// gridControlSystemAudit
			// 
			this.gridControlSystemAudit.AccessibleDescription = resources.GetString("gridControlSystemAudit.AccessibleDescription");
			this.gridControlSystemAudit.AccessibleName = resources.GetString("gridControlSystemAudit.AccessibleName");
			this.gridControlSystemAudit.Anchor = AnchorStyles.None;
			this.gridControlSystemAudit.DataMember = resources.GetString("gridControlSystemAudit.DataMember");
			this.gridControlSystemAudit.Dock = DockStyle.Fill;
      this.gridControlSystemAudit.ToolTipController = new DevExpress.Utils.ToolTipController();
      this.gridControlSystemAudit.ToolTipController.AutoPopDelay = 60000;
			this.gridControlSystemAudit.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControlSystemAudit.EmbeddedNavigator.AccessibleDescription");
			this.gridControlSystemAudit.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlSystemAudit.EmbeddedNavigator.AccessibleName");
			this.gridControlSystemAudit.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlSystemAudit.EmbeddedNavigator.Anchor")));
			this.gridControlSystemAudit.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlSystemAudit.EmbeddedNavigator.BackgroundImage")));
			this.gridControlSystemAudit.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("gridControlSystemAudit.EmbeddedNavigator.Enabled")));
			this.gridControlSystemAudit.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlSystemAudit.EmbeddedNavigator.ImeMode")));
			this.gridControlSystemAudit.EmbeddedNavigator.Name = "";
			this.gridControlSystemAudit.EmbeddedNavigator.Text = resources.GetString("gridControlSystemAudit.EmbeddedNavigator.Text");
			this.gridControlSystemAudit.EmbeddedNavigator.ToolTip = resources.GetString("gridControlSystemAudit.EmbeddedNavigator.ToolTip");
			this.gridControlSystemAudit.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControlSystemAudit.EmbeddedNavigator.ToolTipIconType")));
			this.gridControlSystemAudit.Enabled = ((bool)(resources.GetObject("gridControlSystemAudit.Enabled")));
			this.gridControlSystemAudit.Font = ((System.Drawing.Font)(resources.GetObject("gridControlSystemAudit.Font")));
			this.gridControlSystemAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlSystemAudit.ImeMode")));
			this.gridControlSystemAudit.Location = ((System.Drawing.Point)(resources.GetObject("gridControlSystemAudit.Location")));
			this.gridControlSystemAudit.MainView = this.gridViewSystemAudit;
			this.gridControlSystemAudit.Name = "gridControlSystemAudit";
			this.gridControlSystemAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlSystemAudit.RightToLeft")));
			this.gridControlSystemAudit.ShowOnlyPredefinedDetails = true;
			this.gridControlSystemAudit.Size = ((System.Drawing.Size)(resources.GetObject("gridControlSystemAudit.Size")));
			this.gridControlSystemAudit.TabIndex = ((int)(resources.GetObject("gridControlSystemAudit.TabIndex")));
			this.gridControlSystemAudit.UseEmbeddedNavigator = true;
			this.gridControlSystemAudit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSystemAudit});
			this.gridControlSystemAudit.Visible = true;
			// 
			// gridViewSystemAudit
			// 
			this.gridViewSystemAudit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.gridViewSystemAudit.ChildGridLevelName = resources.GetString("gridViewSystemAudit.ChildGridLevelName");
			this.gridViewSystemAudit.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSystemAuditDATE,
            this.gridColumnSystemAuditTIME,
            this.gridColumnSystemAuditEVENTSTATUS,
            this.gridColumnSystemAuditUSERSACCOUNT,
            this.gridColumnSystemAuditUSER,
            this.gridColumnSystemAuditCOMPUTER,
            this.gridColumnSystemAuditDESCRIPTION});
			styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.Red;
			styleFormatCondition1.Appearance.Options.UseBackColor = true;
			styleFormatCondition1.ApplyToRow = true;
			styleFormatCondition1.Column = this.gridColumnSystemAuditEVENTSTATUS;
			styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition1.Value1 = "1";
			styleFormatCondition1.Value2 = "";
			styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.Yellow;
			styleFormatCondition2.Appearance.Options.UseBackColor = true;
			styleFormatCondition2.ApplyToRow = true;
			styleFormatCondition2.Column = this.gridColumnSystemAuditEVENTSTATUS;
			styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition2.Value1 = "2";
			styleFormatCondition2.Value2 = "";
			this.gridViewSystemAudit.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2});
			this.gridViewSystemAudit.GridControl = this.gridControlSystemAudit;
			this.gridViewSystemAudit.GroupFormat = resources.GetString("gridViewSystemAudit.GroupFormat");
			this.gridViewSystemAudit.GroupPanelText = resources.GetString("gridViewSystemAudit.GroupPanelText");
			this.gridViewSystemAudit.Name = "gridViewSystemAudit";
			this.gridViewSystemAudit.NewItemRowText = resources.GetString("gridViewSystemAudit.NewItemRowText");
			this.gridViewSystemAudit.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
			this.gridViewSystemAudit.OptionsView.RowAutoHeight = true;
			this.gridViewSystemAudit.OptionsView.ShowAutoFilterRow = true;
			this.gridViewSystemAudit.PreviewFieldName = resources.GetString("gridViewSystemAudit.PreviewFieldName");
			this.gridViewSystemAudit.VertScrollTipFieldName = resources.GetString("gridViewSystemAudit.VertScrollTipFieldName");
			this.gridViewSystemAudit.ViewCaption = resources.GetString("gridViewSystemAudit.ViewCaption");
			// 
			// gridColumnSystemAuditDATE
			// 
			this.gridColumnSystemAuditDATE.Caption = resources.GetString("gridColumnSystemAuditDATE.Caption");
			this.gridColumnSystemAuditDATE.DisplayFormat.FormatString = "d";
			this.gridColumnSystemAuditDATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnSystemAuditDATE.FieldName = resources.GetString("gridColumnSystemAuditDATE.FieldName");
			this.gridColumnSystemAuditDATE.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditDATE.Fixed")));
			this.gridColumnSystemAuditDATE.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditDATE.ImageAlignment")));
			this.gridColumnSystemAuditDATE.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditDATE.ImageIndex")));
			this.gridColumnSystemAuditDATE.Name = "gridColumnSystemAuditDATE";
			this.gridColumnSystemAuditDATE.OptionsColumn.AllowEdit = false;
			this.gridColumnSystemAuditDATE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumnSystemAuditDATE.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnSystemAuditDATE.OptionsFilter.AllowFilter = false;
			this.gridColumnSystemAuditDATE.ToolTip = resources.GetString("gridColumnSystemAuditDATE.ToolTip");
			this.gridColumnSystemAuditDATE.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditDATE.Visible")));
			this.gridColumnSystemAuditDATE.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditDATE.VisibleIndex")));
			this.gridColumnSystemAuditDATE.Width = ((int)(resources.GetObject("gridColumnSystemAuditDATE.Width")));
			this.gridColumnSystemAuditDATE.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditTIME
			// 
			this.gridColumnSystemAuditTIME.Caption = resources.GetString("gridColumnSystemAuditTIME.Caption");
			this.gridColumnSystemAuditTIME.DisplayFormat.FormatString = "T";
			this.gridColumnSystemAuditTIME.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnSystemAuditTIME.FieldName = resources.GetString("gridColumnSystemAuditTIME.FieldName");
			this.gridColumnSystemAuditTIME.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditTIME.Fixed")));
			this.gridColumnSystemAuditTIME.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditTIME.ImageAlignment")));
			this.gridColumnSystemAuditTIME.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditTIME.ImageIndex")));
			this.gridColumnSystemAuditTIME.Name = "gridColumnSystemAuditTIME";
			this.gridColumnSystemAuditTIME.ToolTip = resources.GetString("gridColumnSystemAuditTIME.ToolTip");
			this.gridColumnSystemAuditTIME.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditTIME.Visible")));
			this.gridColumnSystemAuditTIME.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditTIME.VisibleIndex")));
			this.gridColumnSystemAuditTIME.Width = ((int)(resources.GetObject("gridColumnSystemAuditTIME.Width")));
			this.gridColumnSystemAuditTIME.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditUSERSACCOUNT
			// 
			this.gridColumnSystemAuditUSERSACCOUNT.Caption = resources.GetString("gridColumnSystemAuditUSERSACCOUNT.Caption");
			this.gridColumnSystemAuditUSERSACCOUNT.FieldName = resources.GetString("gridColumnSystemAuditUSERSACCOUNT.FieldName");
			this.gridColumnSystemAuditUSERSACCOUNT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.Fixed")));
			this.gridColumnSystemAuditUSERSACCOUNT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.ImageAlignment")));
			this.gridColumnSystemAuditUSERSACCOUNT.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.ImageIndex")));
			this.gridColumnSystemAuditUSERSACCOUNT.Name = "gridColumnSystemAuditUSERSACCOUNT";
			this.gridColumnSystemAuditUSERSACCOUNT.ToolTip = resources.GetString("gridColumnSystemAuditUSERSACCOUNT.ToolTip");
			this.gridColumnSystemAuditUSERSACCOUNT.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.Visible")));
			this.gridColumnSystemAuditUSERSACCOUNT.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.VisibleIndex")));
			this.gridColumnSystemAuditUSERSACCOUNT.Width = ((int)(resources.GetObject("gridColumnSystemAuditUSERSACCOUNT.Width")));
			this.gridColumnSystemAuditUSERSACCOUNT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditCOMPUTER
			// 
			this.gridColumnSystemAuditCOMPUTER.Caption = resources.GetString("gridColumnSystemAuditCOMPUTER.Caption");
			this.gridColumnSystemAuditCOMPUTER.FieldName = resources.GetString("gridColumnSystemAuditCOMPUTER.FieldName");
			this.gridColumnSystemAuditCOMPUTER.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditCOMPUTER.Fixed")));
			this.gridColumnSystemAuditCOMPUTER.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditCOMPUTER.ImageAlignment")));
			this.gridColumnSystemAuditCOMPUTER.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditCOMPUTER.ImageIndex")));
			this.gridColumnSystemAuditCOMPUTER.Name = "gridColumnSystemAuditCOMPUTER";
			this.gridColumnSystemAuditCOMPUTER.ToolTip = resources.GetString("gridColumnSystemAuditCOMPUTER.ToolTip");
			this.gridColumnSystemAuditCOMPUTER.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditCOMPUTER.Visible")));
			this.gridColumnSystemAuditCOMPUTER.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditCOMPUTER.VisibleIndex")));
			this.gridColumnSystemAuditCOMPUTER.Width = ((int)(resources.GetObject("gridColumnSystemAuditCOMPUTER.Width")));
			this.gridColumnSystemAuditCOMPUTER.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditEVENTSTATUS
			// 
			this.gridColumnSystemAuditEVENTSTATUS.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnSystemAuditEVENTSTATUS.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnSystemAuditEVENTSTATUS.Caption = resources.GetString("gridColumnSystemAuditEVENTSTATUS.Caption");
			this.gridColumnSystemAuditEVENTSTATUS.FieldName = resources.GetString("gridColumnSystemAuditEVENTSTATUS.FieldName");
			this.gridColumnSystemAuditEVENTSTATUS.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.Fixed")));
			this.gridColumnSystemAuditEVENTSTATUS.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.ImageAlignment")));
			this.gridColumnSystemAuditEVENTSTATUS.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.ImageIndex")));
			this.gridColumnSystemAuditEVENTSTATUS.Name = "gridColumnSystemAuditEVENTSTATUS";
			this.gridColumnSystemAuditEVENTSTATUS.ToolTip = resources.GetString("gridColumnSystemAuditEVENTSTATUS.ToolTip");
			this.gridColumnSystemAuditEVENTSTATUS.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.Visible")));
			this.gridColumnSystemAuditEVENTSTATUS.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.VisibleIndex")));
			this.gridColumnSystemAuditEVENTSTATUS.Width = ((int)(resources.GetObject("gridColumnSystemAuditEVENTSTATUS.Width")));
			this.gridColumnSystemAuditEVENTSTATUS.DisplayFormat.Format = new Util.AuditStateFormatter();
			this.gridColumnSystemAuditEVENTSTATUS.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.gridColumnSystemAuditEVENTSTATUS.DisplayFormat.FormatString = "";
			this.gridColumnSystemAuditEVENTSTATUS.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditUSER
			// 
			this.gridColumnSystemAuditUSER.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnSystemAuditUSER.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnSystemAuditUSER.Caption = resources.GetString("gridColumnSystemAuditUSER.Caption");
			this.gridColumnSystemAuditUSER.FieldName = resources.GetString("gridColumnSystemAuditUSER.FieldName");
			this.gridColumnSystemAuditUSER.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditUSER.Fixed")));
			this.gridColumnSystemAuditUSER.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditUSER.ImageAlignment")));
			this.gridColumnSystemAuditUSER.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditUSER.ImageIndex")));
			this.gridColumnSystemAuditUSER.Name = "gridColumnSystemAuditUSER";
			this.gridColumnSystemAuditUSER.ToolTip = resources.GetString("gridColumnSystemAuditUSER.ToolTip");
			this.gridColumnSystemAuditUSER.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditUSER.Visible")));
			this.gridColumnSystemAuditUSER.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditUSER.VisibleIndex")));
			this.gridColumnSystemAuditUSER.Width = ((int)(resources.GetObject("gridColumnSystemAuditUSER.Width")));
			this.gridColumnSystemAuditUSER.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnSystemAuditDESCRIPTION
			// 
			this.gridColumnSystemAuditDESCRIPTION.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnSystemAuditDESCRIPTION.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnSystemAuditDESCRIPTION.Caption = resources.GetString("gridColumnSystemAuditDESCRIPTION.Caption");
			this.gridColumnSystemAuditDESCRIPTION.FieldName = resources.GetString("gridColumnSystemAuditDESCRIPTION.FieldName");
			this.gridColumnSystemAuditDESCRIPTION.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.Fixed")));
			this.gridColumnSystemAuditDESCRIPTION.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.ImageAlignment")));
			this.gridColumnSystemAuditDESCRIPTION.ImageIndex = ((int)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.ImageIndex")));
			this.gridColumnSystemAuditDESCRIPTION.Name = "gridColumnSystemAuditDESCRIPTION";
			this.gridColumnSystemAuditDESCRIPTION.ToolTip = resources.GetString("gridColumnSystemAuditDESCRIPTION.ToolTip");
			this.gridColumnSystemAuditDESCRIPTION.Visible = ((bool)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.Visible")));
			this.gridColumnSystemAuditDESCRIPTION.VisibleIndex = ((int)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.VisibleIndex")));
			this.gridColumnSystemAuditDESCRIPTION.Width = ((int)(resources.GetObject("gridColumnSystemAuditDESCRIPTION.Width")));
			this.gridColumnSystemAuditDESCRIPTION.OptionsColumn.AllowEdit = false;
			((System.ComponentModel.ISupportInitialize)(this.gridViewSystemAudit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlSystemAudit)).EndInit();
			this.tabPageSystemAudit.Controls.Add(this.gridControlSystemAudit);
			// 
			// tabPageUsersAudit
			// 
			this.tabPageUsersAudit.AccessibleDescription = resources.GetString("tabPageUsersAudit.AccessibleDescription");
			this.tabPageUsersAudit.AccessibleName = resources.GetString("tabPageUsersAudit.AccessibleName");
			this.tabPageUsersAudit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageUsersAudit.Anchor")));
			this.tabPageUsersAudit.AutoScroll = ((bool)(resources.GetObject("tabPageUsersAudit.AutoScroll")));
			this.tabPageUsersAudit.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageUsersAudit.AutoScrollMargin")));
			this.tabPageUsersAudit.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageUsersAudit.AutoScrollMinSize")));
			this.tabPageUsersAudit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageUsersAudit.BackgroundImage")));
			this.tabPageUsersAudit.Caption = resources.GetString("tabPageUsersAudit.Caption");
			this.tabPageUsersAudit.Enabled = ((bool)(resources.GetObject("tabPageUsersAudit.Enabled")));
			this.tabPageUsersAudit.Font = ((System.Drawing.Font)(resources.GetObject("tabPageUsersAudit.Font")));
			this.tabPageUsersAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageUsersAudit.ImeMode")));
			this.tabPageUsersAudit.Location = ((System.Drawing.Point)(resources.GetObject("tabPageUsersAudit.Location")));
			this.tabPageUsersAudit.Name = cszTabPageUsersAudit;
			this.tabPageUsersAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageUsersAudit.RightToLeft")));
			this.tabPageUsersAudit.Size = ((System.Drawing.Size)(resources.GetObject("tabPageUsersAudit.Size")));
			this.tabPageUsersAudit.TabIndex = ((int)(resources.GetObject("tabPageUsersAudit.TabIndex")));
			this.tabPageUsersAudit.Visible = ((bool)(resources.GetObject("tabPageUsersAudit.Visible")));
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition3 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition4 = new DevExpress.XtraGrid.StyleFormatCondition();
			((System.ComponentModel.ISupportInitialize)(this.gridControlUsersAudit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewUsersAudit)).BeginInit();
			// 
			// gridControlUsersAudit
			// 
			this.gridControlUsersAudit.AccessibleDescription = resources.GetString("gridControlUsersAudit.AccessibleDescription");
			this.gridControlUsersAudit.AccessibleName = resources.GetString("gridControlUsersAudit.AccessibleName");
			this.gridControlUsersAudit.Anchor = AnchorStyles.None;
			this.gridControlUsersAudit.DataMember = resources.GetString("gridControlUsersAudit.DataMember");
			this.gridControlUsersAudit.Dock = DockStyle.Fill;
      this.gridControlUsersAudit.ToolTipController = new DevExpress.Utils.ToolTipController();
      this.gridControlUsersAudit.ToolTipController.AutoPopDelay = 60000;
			this.gridControlUsersAudit.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControlUsersAudit.EmbeddedNavigator.AccessibleDescription");
			this.gridControlUsersAudit.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlUsersAudit.EmbeddedNavigator.AccessibleName");
			this.gridControlUsersAudit.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlUsersAudit.EmbeddedNavigator.Anchor")));
			this.gridControlUsersAudit.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlUsersAudit.EmbeddedNavigator.BackgroundImage")));
			this.gridControlUsersAudit.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("gridControlUsersAudit.EmbeddedNavigator.Enabled")));
			this.gridControlUsersAudit.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlUsersAudit.EmbeddedNavigator.ImeMode")));
			this.gridControlUsersAudit.EmbeddedNavigator.Name = "";
			this.gridControlUsersAudit.EmbeddedNavigator.Text = resources.GetString("gridControlUsersAudit.EmbeddedNavigator.Text");
			this.gridControlUsersAudit.EmbeddedNavigator.ToolTip = resources.GetString("gridControlUsersAudit.EmbeddedNavigator.ToolTip");
			this.gridControlUsersAudit.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControlUsersAudit.EmbeddedNavigator.ToolTipIconType")));
			this.gridControlUsersAudit.Enabled = ((bool)(resources.GetObject("gridControlUsersAudit.Enabled")));
			this.gridControlUsersAudit.Font = ((System.Drawing.Font)(resources.GetObject("gridControlUsersAudit.Font")));
			this.gridControlUsersAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlUsersAudit.ImeMode")));
			this.gridControlUsersAudit.Location = ((System.Drawing.Point)(resources.GetObject("gridControlUsersAudit.Location")));
			this.gridControlUsersAudit.MainView = this.gridViewUsersAudit;
			this.gridControlUsersAudit.Name = "gridControlUsersAudit";
			this.gridControlUsersAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlUsersAudit.RightToLeft")));
			this.gridControlUsersAudit.ShowOnlyPredefinedDetails = true;
			this.gridControlUsersAudit.Size = ((System.Drawing.Size)(resources.GetObject("gridControlUsersAudit.Size")));
			this.gridControlUsersAudit.TabIndex = ((int)(resources.GetObject("gridControlUsersAudit.TabIndex")));
			this.gridControlUsersAudit.UseEmbeddedNavigator = true;
			this.gridControlUsersAudit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewUsersAudit});
			this.gridControlUsersAudit.Visible = true;
			// 
			// gridViewUsersAudit
			// 
			this.gridViewUsersAudit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.gridViewUsersAudit.ChildGridLevelName = resources.GetString("gridViewUsersAudit.ChildGridLevelName");
			this.gridViewUsersAudit.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnUsersAuditDATE,
            this.gridColumnUsersAuditTIME,
            this.gridColumnUsersAuditCATEGORY,
            this.gridColumnUsersAuditPRODUCT,
            this.gridColumnUsersAuditCOMPONENT,
            this.gridColumnUsersAuditEVENTSTATUS,
            this.gridColumnUsersAuditUSERSACCOUNT,
            this.gridColumnUsersAuditUSER,
            this.gridColumnUsersAuditCOMPUTER,
            this.gridColumnUsersAuditDESCRIPTION});
			styleFormatCondition3.Appearance.BackColor = System.Drawing.Color.Red;
			styleFormatCondition3.Appearance.Options.UseBackColor = true;
			styleFormatCondition3.ApplyToRow = true;
			styleFormatCondition3.Column = this.gridColumnUsersAuditEVENTSTATUS;
			styleFormatCondition3.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition3.Value1 = "1";
			styleFormatCondition3.Value2 = "";
			styleFormatCondition4.Appearance.BackColor = System.Drawing.Color.Yellow;
			styleFormatCondition4.Appearance.Options.UseBackColor = true;
			styleFormatCondition4.ApplyToRow = true;
			styleFormatCondition4.Column = this.gridColumnUsersAuditEVENTSTATUS;
			styleFormatCondition4.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition4.Value1 = "2";
			styleFormatCondition4.Value2 = "";
			this.gridViewUsersAudit.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition3,
            styleFormatCondition4});
			this.gridViewUsersAudit.GridControl = this.gridControlUsersAudit;
			this.gridViewUsersAudit.GroupFormat = resources.GetString("gridViewUsersAudit.GroupFormat");
			this.gridViewUsersAudit.GroupPanelText = resources.GetString("gridViewUsersAudit.GroupPanelText");
			this.gridViewUsersAudit.Name = "gridViewUsersAudit";
			this.gridViewUsersAudit.NewItemRowText = resources.GetString("gridViewUsersAudit.NewItemRowText");
			this.gridViewUsersAudit.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
			this.gridViewUsersAudit.OptionsView.RowAutoHeight = true;
			this.gridViewUsersAudit.OptionsView.ShowAutoFilterRow = true;
			this.gridViewUsersAudit.PreviewFieldName = resources.GetString("gridViewUsersAudit.PreviewFieldName");
			this.gridViewUsersAudit.VertScrollTipFieldName = resources.GetString("gridViewUsersAudit.VertScrollTipFieldName");
			this.gridViewUsersAudit.ViewCaption = resources.GetString("gridViewUsersAudit.ViewCaption");
			//
			// gridColumnUsersAuditDATE
			// 
			this.gridColumnUsersAuditDATE.Caption = resources.GetString("gridColumnUsersAuditDATE.Caption");
			this.gridColumnUsersAuditDATE.DisplayFormat.FormatString = "d";
			this.gridColumnUsersAuditDATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnUsersAuditDATE.FieldName = resources.GetString("gridColumnUsersAuditDATE.FieldName");
			this.gridColumnUsersAuditDATE.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditDATE.Fixed")));
			this.gridColumnUsersAuditDATE.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditDATE.ImageAlignment")));
			this.gridColumnUsersAuditDATE.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditDATE.ImageIndex")));
			this.gridColumnUsersAuditDATE.Name = "gridColumnUsersAuditDATE";
			this.gridColumnUsersAuditDATE.OptionsColumn.AllowEdit = false;
			this.gridColumnUsersAuditDATE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumnUsersAuditDATE.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnUsersAuditDATE.OptionsFilter.AllowFilter = false;
			this.gridColumnUsersAuditDATE.ToolTip = resources.GetString("gridColumnUsersAuditDATE.ToolTip");
			this.gridColumnUsersAuditDATE.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditDATE.Visible")));
			this.gridColumnUsersAuditDATE.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditDATE.VisibleIndex")));
			this.gridColumnUsersAuditDATE.Width = ((int)(resources.GetObject("gridColumnUsersAuditDATE.Width")));
			this.gridColumnUsersAuditDATE.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditTIME
			// 
			this.gridColumnUsersAuditTIME.Caption = resources.GetString("gridColumnUsersAuditTIME.Caption");
			this.gridColumnUsersAuditTIME.DisplayFormat.FormatString = "T";
			this.gridColumnUsersAuditTIME.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnUsersAuditTIME.FieldName = resources.GetString("gridColumnUsersAuditTIME.FieldName");
			this.gridColumnUsersAuditTIME.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditTIME.Fixed")));
			this.gridColumnUsersAuditTIME.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditTIME.ImageAlignment")));
			this.gridColumnUsersAuditTIME.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditTIME.ImageIndex")));
			this.gridColumnUsersAuditTIME.Name = "gridColumnUsersAuditTIME";
			this.gridColumnUsersAuditTIME.ToolTip = resources.GetString("gridColumnUsersAuditTIME.ToolTip");
			this.gridColumnUsersAuditTIME.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditTIME.Visible")));
			this.gridColumnUsersAuditTIME.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditTIME.VisibleIndex")));
			this.gridColumnUsersAuditTIME.Width = ((int)(resources.GetObject("gridColumnUsersAuditTIME.Width")));
			this.gridColumnUsersAuditTIME.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditCATEGORY
			// 
			this.gridColumnUsersAuditCATEGORY.Caption = resources.GetString("gridColumnUsersAuditCATEGORY.Caption");
			this.gridColumnUsersAuditCATEGORY.FieldName = resources.GetString("gridColumnUsersAuditCATEGORY.FieldName");
			this.gridColumnUsersAuditCATEGORY.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditCATEGORY.Fixed")));
			this.gridColumnUsersAuditCATEGORY.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditCATEGORY.ImageAlignment")));
			this.gridColumnUsersAuditCATEGORY.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditCATEGORY.ImageIndex")));
			this.gridColumnUsersAuditCATEGORY.Name = "gridColumnUsersAuditCATEGORY";
			this.gridColumnUsersAuditCATEGORY.ToolTip = resources.GetString("gridColumnUsersAuditCATEGORY.ToolTip");
			this.gridColumnUsersAuditCATEGORY.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditCATEGORY.Visible")));
			this.gridColumnUsersAuditCATEGORY.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditCATEGORY.VisibleIndex")));
			this.gridColumnUsersAuditCATEGORY.Width = ((int)(resources.GetObject("gridColumnUsersAuditCATEGORY.Width")));
			this.gridColumnUsersAuditCATEGORY.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditUSERSACCOUNT
			// 
			this.gridColumnUsersAuditUSERSACCOUNT.Caption = resources.GetString("gridColumnUsersAuditUSERSACCOUNT.Caption");
			this.gridColumnUsersAuditUSERSACCOUNT.FieldName = resources.GetString("gridColumnUsersAuditUSERSACCOUNT.FieldName");
			this.gridColumnUsersAuditUSERSACCOUNT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.Fixed")));
			this.gridColumnUsersAuditUSERSACCOUNT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.ImageAlignment")));
			this.gridColumnUsersAuditUSERSACCOUNT.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.ImageIndex")));
			this.gridColumnUsersAuditUSERSACCOUNT.Name = "gridColumnUsersAuditUSERSACCOUNT";
			this.gridColumnUsersAuditUSERSACCOUNT.ToolTip = resources.GetString("gridColumnUsersAuditUSERSACCOUNT.ToolTip");
			this.gridColumnUsersAuditUSERSACCOUNT.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.Visible")));
			this.gridColumnUsersAuditUSERSACCOUNT.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.VisibleIndex")));
			this.gridColumnUsersAuditUSERSACCOUNT.Width = ((int)(resources.GetObject("gridColumnUsersAuditUSERSACCOUNT.Width")));
			this.gridColumnUsersAuditUSERSACCOUNT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditCOMPUTER
			// 
			this.gridColumnUsersAuditCOMPUTER.Caption = resources.GetString("gridColumnUsersAuditCOMPUTER.Caption");
			this.gridColumnUsersAuditCOMPUTER.FieldName = resources.GetString("gridColumnUsersAuditCOMPUTER.FieldName");
			this.gridColumnUsersAuditCOMPUTER.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditCOMPUTER.Fixed")));
			this.gridColumnUsersAuditCOMPUTER.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditCOMPUTER.ImageAlignment")));
			this.gridColumnUsersAuditCOMPUTER.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditCOMPUTER.ImageIndex")));
			this.gridColumnUsersAuditCOMPUTER.Name = "gridColumnUsersAuditCOMPUTER";
			this.gridColumnUsersAuditCOMPUTER.ToolTip = resources.GetString("gridColumnUsersAuditCOMPUTER.ToolTip");
			this.gridColumnUsersAuditCOMPUTER.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditCOMPUTER.Visible")));
			this.gridColumnUsersAuditCOMPUTER.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditCOMPUTER.VisibleIndex")));
			this.gridColumnUsersAuditCOMPUTER.Width = ((int)(resources.GetObject("gridColumnUsersAuditCOMPUTER.Width")));
			this.gridColumnUsersAuditCOMPUTER.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditEVENTSTATUS
			// 
			this.gridColumnUsersAuditEVENTSTATUS.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnUsersAuditEVENTSTATUS.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnUsersAuditEVENTSTATUS.Caption = resources.GetString("gridColumnUsersAuditEVENTSTATUS.Caption");
			this.gridColumnUsersAuditEVENTSTATUS.FieldName = resources.GetString("gridColumnUsersAuditEVENTSTATUS.FieldName");
			this.gridColumnUsersAuditEVENTSTATUS.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.Fixed")));
			this.gridColumnUsersAuditEVENTSTATUS.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.ImageAlignment")));
			this.gridColumnUsersAuditEVENTSTATUS.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.ImageIndex")));
			this.gridColumnUsersAuditEVENTSTATUS.Name = "gridColumnUsersAuditEVENTSTATUS";
			this.gridColumnUsersAuditEVENTSTATUS.ToolTip = resources.GetString("gridColumnUsersAuditEVENTSTATUS.ToolTip");
			this.gridColumnUsersAuditEVENTSTATUS.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.Visible")));
			this.gridColumnUsersAuditEVENTSTATUS.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.VisibleIndex")));
			this.gridColumnUsersAuditEVENTSTATUS.Width = ((int)(resources.GetObject("gridColumnUsersAuditEVENTSTATUS.Width")));
			this.gridColumnUsersAuditEVENTSTATUS.DisplayFormat.Format = new Util.AuditStateFormatter();
			this.gridColumnUsersAuditEVENTSTATUS.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.gridColumnUsersAuditEVENTSTATUS.DisplayFormat.FormatString = "";
			this.gridColumnUsersAuditEVENTSTATUS.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditPRODUCT
			// 
			this.gridColumnUsersAuditPRODUCT.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnUsersAuditPRODUCT.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnUsersAuditPRODUCT.Caption = resources.GetString("gridColumnUsersAuditPRODUCT.Caption");
			this.gridColumnUsersAuditPRODUCT.FieldName = resources.GetString("gridColumnUsersAuditPRODUCT.FieldName");
			this.gridColumnUsersAuditPRODUCT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditPRODUCT.Fixed")));
			this.gridColumnUsersAuditPRODUCT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditPRODUCT.ImageAlignment")));
			this.gridColumnUsersAuditPRODUCT.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditPRODUCT.ImageIndex")));
			this.gridColumnUsersAuditPRODUCT.Name = "gridColumnUsersAuditPRODUCT";
			this.gridColumnUsersAuditPRODUCT.ToolTip = resources.GetString("gridColumnUsersAuditPRODUCT.ToolTip");
			this.gridColumnUsersAuditPRODUCT.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditPRODUCT.Visible")));
			this.gridColumnUsersAuditPRODUCT.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditPRODUCT.VisibleIndex")));
			this.gridColumnUsersAuditPRODUCT.Width = ((int)(resources.GetObject("gridColumnUsersAuditPRODUCT.Width")));
			this.gridColumnUsersAuditPRODUCT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditCOMPONENT
			// 
			this.gridColumnUsersAuditCOMPONENT.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnUsersAuditCOMPONENT.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnUsersAuditCOMPONENT.Caption = resources.GetString("gridColumnUsersAuditCOMPONENT.Caption");
			this.gridColumnUsersAuditCOMPONENT.FieldName = resources.GetString("gridColumnUsersAuditCOMPONENT.FieldName");
			this.gridColumnUsersAuditCOMPONENT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditCOMPONENT.Fixed")));
			this.gridColumnUsersAuditCOMPONENT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditCOMPONENT.ImageAlignment")));
			this.gridColumnUsersAuditCOMPONENT.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditCOMPONENT.ImageIndex")));
			this.gridColumnUsersAuditCOMPONENT.Name = "gridColumnUsersAuditCOMPONENT";
			this.gridColumnUsersAuditCOMPONENT.ToolTip = resources.GetString("gridColumnUsersAuditCOMPONENT.ToolTip");
			this.gridColumnUsersAuditCOMPONENT.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditCOMPONENT.Visible")));
			this.gridColumnUsersAuditCOMPONENT.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditCOMPONENT.VisibleIndex")));
			this.gridColumnUsersAuditCOMPONENT.Width = ((int)(resources.GetObject("gridColumnUsersAuditCOMPONENT.Width")));
			this.gridColumnUsersAuditCOMPONENT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditUSER
			// 
			this.gridColumnUsersAuditUSER.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnUsersAuditUSER.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnUsersAuditUSER.Caption = resources.GetString("gridColumnUsersAuditUSER.Caption");
			this.gridColumnUsersAuditUSER.FieldName = resources.GetString("gridColumnUsersAuditUSER.FieldName");
			this.gridColumnUsersAuditUSER.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditUSER.Fixed")));
			this.gridColumnUsersAuditUSER.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditUSER.ImageAlignment")));
			this.gridColumnUsersAuditUSER.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditUSER.ImageIndex")));
			this.gridColumnUsersAuditUSER.Name = "gridColumnUsersAuditUSER";
			this.gridColumnUsersAuditUSER.ToolTip = resources.GetString("gridColumnUsersAuditUSER.ToolTip");
			this.gridColumnUsersAuditUSER.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditUSER.Visible")));
			this.gridColumnUsersAuditUSER.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditUSER.VisibleIndex")));
			this.gridColumnUsersAuditUSER.Width = ((int)(resources.GetObject("gridColumnUsersAuditUSER.Width")));
			this.gridColumnUsersAuditUSER.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnUsersAuditDESCRIPTION
			// 
			this.gridColumnUsersAuditDESCRIPTION.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnUsersAuditDESCRIPTION.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnUsersAuditDESCRIPTION.Caption = resources.GetString("gridColumnUsersAuditDESCRIPTION.Caption");
			this.gridColumnUsersAuditDESCRIPTION.FieldName = resources.GetString("gridColumnUsersAuditDESCRIPTION.FieldName");
			this.gridColumnUsersAuditDESCRIPTION.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.Fixed")));
			this.gridColumnUsersAuditDESCRIPTION.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.ImageAlignment")));
			this.gridColumnUsersAuditDESCRIPTION.ImageIndex = ((int)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.ImageIndex")));
			this.gridColumnUsersAuditDESCRIPTION.Name = "gridColumnUsersAuditDESCRIPTION";
			this.gridColumnUsersAuditDESCRIPTION.ToolTip = resources.GetString("gridColumnUsersAuditDESCRIPTION.ToolTip");
			this.gridColumnUsersAuditDESCRIPTION.Visible = ((bool)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.Visible")));
			this.gridColumnUsersAuditDESCRIPTION.VisibleIndex = ((int)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.VisibleIndex")));
			this.gridColumnUsersAuditDESCRIPTION.Width = ((int)(resources.GetObject("gridColumnUsersAuditDESCRIPTION.Width")));
			this.gridColumnUsersAuditDESCRIPTION.OptionsColumn.AllowEdit = false;
			((System.ComponentModel.ISupportInitialize)(this.gridViewUsersAudit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlUsersAudit)).EndInit();
			this.tabPageUsersAudit.Controls.Add(this.gridControlUsersAudit);
			// 
			// tabPageDatabaseAudit
			// 
			this.tabPageDatabaseAudit.AccessibleDescription = resources.GetString("tabPageDatabaseAudit.AccessibleDescription");
			this.tabPageDatabaseAudit.AccessibleName = resources.GetString("tabPageDatabaseAudit.AccessibleName");
			this.tabPageDatabaseAudit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageDatabaseAudit.Anchor")));
			this.tabPageDatabaseAudit.AutoScroll = ((bool)(resources.GetObject("tabPageDatabaseAudit.AutoScroll")));
			this.tabPageDatabaseAudit.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageDatabaseAudit.AutoScrollMargin")));
			this.tabPageDatabaseAudit.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageDatabaseAudit.AutoScrollMinSize")));
			this.tabPageDatabaseAudit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageDatabaseAudit.BackgroundImage")));
			this.tabPageDatabaseAudit.Caption = resources.GetString("tabPageDatabaseAudit.Caption");
			this.tabPageDatabaseAudit.Enabled = ((bool)(resources.GetObject("tabPageDatabaseAudit.Enabled")));
			this.tabPageDatabaseAudit.Font = ((System.Drawing.Font)(resources.GetObject("tabPageDatabaseAudit.Font")));
			this.tabPageDatabaseAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageDatabaseAudit.ImeMode")));
			this.tabPageDatabaseAudit.Location = ((System.Drawing.Point)(resources.GetObject("tabPageDatabaseAudit.Location")));
			this.tabPageDatabaseAudit.Name = cszTabPageDatabaseAudit;
			this.tabPageDatabaseAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageDatabaseAudit.RightToLeft")));
			this.tabPageDatabaseAudit.Size = ((System.Drawing.Size)(resources.GetObject("tabPageDatabaseAudit.Size")));
			this.tabPageDatabaseAudit.TabIndex = ((int)(resources.GetObject("tabPageDatabaseAudit.TabIndex")));
			this.tabPageDatabaseAudit.Visible = ((bool)(resources.GetObject("tabPageDatabaseAudit.Visible")));
			// 
			// splitContainerDBAudit
			// 
			componentResources.ApplyResources(this.splitContainerDBAudit, "splitContainerDBAudit");
			this.splitContainerDBAudit.Name = "splitContainerDBAudit";
			// 
			// panelDatabaseAuditGrid
			// 
			this.panelDatabaseAuditGrid.AccessibleDescription = resources.GetString("panelDatabaseAuditGrid.AccessibleDescription");
			this.panelDatabaseAuditGrid.AccessibleName = resources.GetString("panelDatabaseAuditGrid.AccessibleName");
			this.panelDatabaseAuditGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDatabaseAuditGrid.Anchor")));
			this.panelDatabaseAuditGrid.AutoScroll = ((bool)(resources.GetObject("panelDatabaseAuditGrid.AutoScroll")));
			this.panelDatabaseAuditGrid.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDatabaseAuditGrid.AutoScrollMargin")));
			this.panelDatabaseAuditGrid.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDatabaseAuditGrid.AutoScrollMinSize")));
			this.panelDatabaseAuditGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDatabaseAuditGrid.BackgroundImage")));
			this.panelDatabaseAuditGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDatabaseAuditGrid.Dock")));
			this.panelDatabaseAuditGrid.Enabled = ((bool)(resources.GetObject("panelDatabaseAuditGrid.Enabled")));
			this.panelDatabaseAuditGrid.Font = ((System.Drawing.Font)(resources.GetObject("panelDatabaseAuditGrid.Font")));
			this.panelDatabaseAuditGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDatabaseAuditGrid.ImeMode")));
			this.panelDatabaseAuditGrid.Location = ((System.Drawing.Point)(resources.GetObject("panelDatabaseAuditGrid.Location")));
			this.panelDatabaseAuditGrid.Name = "panelDatabaseAuditGrid";
			this.panelDatabaseAuditGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDatabaseAuditGrid.RightToLeft")));
			this.panelDatabaseAuditGrid.Size = ((System.Drawing.Size)(resources.GetObject("panelDatabaseAuditGrid.Size")));
			this.panelDatabaseAuditGrid.TabIndex = ((int)(resources.GetObject("panelDatabaseAuditGrid.TabIndex")));
			this.panelDatabaseAuditGrid.Text = resources.GetString("panelDatabaseAuditGrid.Text");
			this.panelDatabaseAuditGrid.Visible = ((bool)(resources.GetObject("panelDatabaseAuditGrid.Visible")));
			// 
			// tabControlScript
			// 
			this.tabControlScript.Controls.Add(this.tabPageScriptLog);
			this.tabControlScript.Controls.Add(this.tabPageScriptSource);
			componentResources.ApplyResources(this.tabControlScript, "tabControlScript");
			this.tabControlScript.Name = "tabControlScript";
			this.tabControlScript.SelectedIndex = 0;
			// 
			// tabPageScriptLog
			// 
			this.tabPageScriptLog.Controls.Add(this.listViewLog);
			this.tabPageScriptLog.Controls.Add(this.panelSearch);
			componentResources.ApplyResources(this.tabPageScriptLog, "tabPageScriptLog");
			this.tabPageScriptLog.Name = "tabPageScriptLog";
			this.tabPageScriptLog.UseVisualStyleBackColor = true;
			// 
			// tabPageScriptSource
			// 
			this.tabPageScriptSource.Controls.Add(this.shtb);
			componentResources.ApplyResources(this.tabPageScriptSource, "tabPageScriptSource");
			this.tabPageScriptSource.Name = "tabPageScriptSource";
			this.tabPageScriptSource.UseVisualStyleBackColor = true;
			// 
			// shtb
			// 
			this.shtb.ReadOnly = true;
			this.shtb.BackColor = System.Drawing.SystemColors.Window;
			this.shtb.BorderStyle = System.Windows.Forms.BorderStyle.None;
			componentResources.ApplyResources(this.shtb, "shtb");
			this.shtb.Name = "shtb";
			// 
			// flowLayoutPanelServerInfo
			// 
			componentResources.ApplyResources(this.flowLayoutPanelServerInfo, "flowLayoutPanelServerInfo");
			this.flowLayoutPanelServerInfo.Padding = new System.Windows.Forms.Padding(2);
			this.flowLayoutPanelServerInfo.BackColor = this.gridControlDatabaseAudit.BackColor;
			this.flowLayoutPanelServerInfo.Name = "flowLayoutPanelServerInfo";
			// 
			// panelSearch
			// 
			this.panelSearch.Controls.Add(this.checkBoxRegEx);
			this.panelSearch.Controls.Add(this.linkButtonSearch);
			this.panelSearch.Controls.Add(this.textBoxSearch);
			componentResources.ApplyResources(this.panelSearch, "panelSearch");
			this.panelSearch.Name = "panelSearch";
			// 
			// checkBoxRegEx
			// 
			componentResources.ApplyResources(this.checkBoxRegEx, "checkBoxRegEx");
			this.checkBoxRegEx.Name = "checkBoxRegEx";
			this.checkBoxRegEx.UseVisualStyleBackColor = true;
			this.checkBoxRegEx.CheckedChanged += new System.EventHandler(this.checkBoxRegEx_CheckedChanged);
			// 
			// linkButtonSearch
			// 
			this.linkButtonSearch.BackColor = System.Drawing.SystemColors.Window;
			componentResources.ApplyResources(this.linkButtonSearch, "linkButtonSearch");
			this.linkButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("linkButtonSearch.Image")));
			this.linkButtonSearch.Name = "linkButtonSearch";
			this.linkButtonSearch.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkButtonSearch_LinkClicked);
			// 
			// textBoxSearch
			// 
			componentResources.ApplyResources(this.textBoxSearch, "textBoxSearch");
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.TextChanged += new System.EventHandler(this.textBoxSearch_TextChanged);
			// 
			// listViewLog
			// 
			componentResources.ApplyResources(this.listViewLog, "listViewLog");
			this.listViewLog.HideSelection = false;
			this.listViewLog.MultiSelect = true;
			this.listViewLog.FullRowSelect = true;
            this.listViewLog.GridLines = true;
			this.listViewLog.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.listViewLog.Name = "listViewLog";
            this.listViewLog.UseCompatibleStateImageBehavior = false;
			this.listViewLog.View = System.Windows.Forms.View.Details;
			this.listViewLog.Resize += new System.EventHandler(this.listViewLog_Resize);
			this.listViewLog.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewLog_KeyDown);
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition5 = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition6 = new DevExpress.XtraGrid.StyleFormatCondition();
			((System.ComponentModel.ISupportInitialize)(this.gridControlDatabaseAudit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewDatabaseAudit)).BeginInit();
			// 
			// gridControlDatabaseAudit
			// 
			this.gridControlDatabaseAudit.AccessibleDescription = resources.GetString("gridControlDatabaseAudit.AccessibleDescription");
			this.gridControlDatabaseAudit.AccessibleName = resources.GetString("gridControlDatabaseAudit.AccessibleName");
			this.gridControlDatabaseAudit.Anchor = AnchorStyles.None;
			this.gridControlDatabaseAudit.DataMember = resources.GetString("gridControlDatabaseAudit.DataMember");
			this.gridControlDatabaseAudit.Dock = DockStyle.Fill;
      this.gridControlDatabaseAudit.ToolTipController = new DevExpress.Utils.ToolTipController();
      this.gridControlDatabaseAudit.ToolTipController.AutoPopDelay = 60000;
			this.gridControlDatabaseAudit.EmbeddedNavigator.AccessibleDescription = resources.GetString("gridControlDatabaseAudit.EmbeddedNavigator.AccessibleDescription");
			this.gridControlDatabaseAudit.EmbeddedNavigator.AccessibleName = resources.GetString("gridControlDatabaseAudit.EmbeddedNavigator.AccessibleName");
			this.gridControlDatabaseAudit.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControlDatabaseAudit.EmbeddedNavigator.Anchor")));
			this.gridControlDatabaseAudit.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControlDatabaseAudit.EmbeddedNavigator.BackgroundImage")));
			this.gridControlDatabaseAudit.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("gridControlDatabaseAudit.EmbeddedNavigator.Enabled")));
			this.gridControlDatabaseAudit.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlDatabaseAudit.EmbeddedNavigator.ImeMode")));
			this.gridControlDatabaseAudit.EmbeddedNavigator.Name = "";
			this.gridControlDatabaseAudit.EmbeddedNavigator.Text = resources.GetString("gridControlDatabaseAudit.EmbeddedNavigator.Text");
			this.gridControlDatabaseAudit.EmbeddedNavigator.ToolTip = resources.GetString("gridControlDatabaseAudit.EmbeddedNavigator.ToolTip");
			this.gridControlDatabaseAudit.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControlDatabaseAudit.EmbeddedNavigator.ToolTipIconType")));
			this.gridControlDatabaseAudit.Enabled = ((bool)(resources.GetObject("gridControlDatabaseAudit.Enabled")));
			this.gridControlDatabaseAudit.Font = ((System.Drawing.Font)(resources.GetObject("gridControlDatabaseAudit.Font")));
			this.gridControlDatabaseAudit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControlDatabaseAudit.ImeMode")));
			this.gridControlDatabaseAudit.Location = ((System.Drawing.Point)(resources.GetObject("gridControlDatabaseAudit.Location")));
			this.gridControlDatabaseAudit.MainView = this.gridViewDatabaseAudit;
			this.gridControlDatabaseAudit.Name = "gridControlDatabaseAudit";
			this.gridControlDatabaseAudit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControlDatabaseAudit.RightToLeft")));
			this.gridControlDatabaseAudit.ShowOnlyPredefinedDetails = true;
			this.gridControlDatabaseAudit.Size = ((System.Drawing.Size)(resources.GetObject("gridControlDatabaseAudit.Size")));
			this.gridControlDatabaseAudit.TabIndex = ((int)(resources.GetObject("gridControlDatabaseAudit.TabIndex")));
			this.gridControlDatabaseAudit.UseEmbeddedNavigator = false;
			this.gridControlDatabaseAudit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewDatabaseAudit});
			this.gridControlDatabaseAudit.Visible = true;
			// 
			// gridViewDatabaseAudit
			// 
			this.gridViewDatabaseAudit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.gridViewDatabaseAudit.ChildGridLevelName = resources.GetString("gridViewDatabaseAudit.ChildGridLevelName");
			this.gridViewDatabaseAudit.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDatabaseAuditID,
            this.gridColumnDatabaseAuditDATE,
            this.gridColumnDatabaseAuditTIME,
            this.gridColumnDatabaseAuditWORKGROUP,
            this.gridColumnDatabaseAuditPRODUCT,
            this.gridColumnDatabaseAuditUSERACCOUNT,
            this.gridColumnDatabaseAuditCOMPUTER,
            this.gridColumnDatabaseAuditEVENTSTATUS,
            this.gridColumnDatabaseAuditDESCRIPTION});
			styleFormatCondition5.Appearance.BackColor = System.Drawing.Color.Red;
			styleFormatCondition5.Appearance.Options.UseBackColor = true;
			styleFormatCondition5.ApplyToRow = true;
			styleFormatCondition5.Column = this.gridColumnDatabaseAuditEVENTSTATUS;
			styleFormatCondition5.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition5.Value1 = "1";
			styleFormatCondition5.Value2 = "";
			styleFormatCondition6.Appearance.BackColor = System.Drawing.Color.Yellow;
			styleFormatCondition6.Appearance.Options.UseBackColor = true;
			styleFormatCondition6.ApplyToRow = true;
			styleFormatCondition6.Column = this.gridColumnDatabaseAuditEVENTSTATUS;
			styleFormatCondition6.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatCondition6.Value1 = "2";
			styleFormatCondition6.Value2 = "";
			this.gridViewDatabaseAudit.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition5,
            styleFormatCondition6});
			this.gridViewDatabaseAudit.GridControl = this.gridControlDatabaseAudit;
			this.gridViewDatabaseAudit.GroupFormat = resources.GetString("gridViewDatabaseAudit.GroupFormat");
			this.gridViewDatabaseAudit.GroupPanelText = resources.GetString("gridViewDatabaseAudit.GroupPanelText");
			this.gridViewDatabaseAudit.Name = "gridViewDatabaseAudit";
			this.gridViewDatabaseAudit.NewItemRowText = resources.GetString("gridViewDatabaseAudit.NewItemRowText");
			this.gridViewDatabaseAudit.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
			this.gridViewDatabaseAudit.OptionsView.RowAutoHeight = true;
			this.gridViewDatabaseAudit.OptionsView.ShowAutoFilterRow = true;
			this.gridViewDatabaseAudit.PreviewFieldName = resources.GetString("gridViewDatabaseAudit.PreviewFieldName");
			this.gridViewDatabaseAudit.VertScrollTipFieldName = resources.GetString("gridViewDatabaseAudit.VertScrollTipFieldName");
			this.gridViewDatabaseAudit.ViewCaption = resources.GetString("gridViewDatabaseAudit.ViewCaption");
      this.gridViewDatabaseAudit.FocusedRowChanged += this.gridViewDatabaseAudit_FocusedRowChanged;
			// 
			// gridColumnDatabaseAuditID
			// 
			this.gridColumnDatabaseAuditID.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditID.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditID.Caption = resources.GetString("gridColumnDatabaseAuditID.Caption");
			this.gridColumnDatabaseAuditID.FieldName = resources.GetString("gridColumnDatabaseAuditID.FieldName");
			this.gridColumnDatabaseAuditID.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditID.Fixed")));
			this.gridColumnDatabaseAuditID.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditID.ImageAlignment")));
			this.gridColumnDatabaseAuditID.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditID.ImageIndex")));
			this.gridColumnDatabaseAuditID.Name = "gridColumnDatabaseAuditID";
			this.gridColumnDatabaseAuditID.ToolTip = resources.GetString("gridColumnDatabaseAuditID.ToolTip");
			this.gridColumnDatabaseAuditID.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditID.Width")));
			this.gridColumnDatabaseAuditID.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditDATE
			// 
			this.gridColumnDatabaseAuditDATE.Caption = resources.GetString("gridColumnDatabaseAuditDATE.Caption");
			this.gridColumnDatabaseAuditDATE.DisplayFormat.FormatString = "d";
			this.gridColumnDatabaseAuditDATE.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnDatabaseAuditDATE.FieldName = resources.GetString("gridColumnDatabaseAuditDATE.FieldName");
			this.gridColumnDatabaseAuditDATE.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditDATE.Fixed")));
			this.gridColumnDatabaseAuditDATE.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditDATE.ImageAlignment")));
			this.gridColumnDatabaseAuditDATE.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditDATE.ImageIndex")));
			this.gridColumnDatabaseAuditDATE.Name = "gridColumnDatabaseAuditDATE";
			this.gridColumnDatabaseAuditDATE.OptionsColumn.AllowEdit = false;
			this.gridColumnDatabaseAuditDATE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gridColumnDatabaseAuditDATE.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnDatabaseAuditDATE.OptionsFilter.AllowFilter = false;
			this.gridColumnDatabaseAuditDATE.ToolTip = resources.GetString("gridColumnDatabaseAuditDATE.ToolTip");
			this.gridColumnDatabaseAuditDATE.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditDATE.Visible")));
			this.gridColumnDatabaseAuditDATE.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditDATE.VisibleIndex")));
			this.gridColumnDatabaseAuditDATE.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditDATE.Width")));
			this.gridColumnDatabaseAuditDATE.OptionsColumn.AllowEdit = false;
			this.gridColumnDatabaseAuditDATE.SortIndex = 0;
			this.gridColumnDatabaseAuditDATE.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			this.gridColumnDatabaseAuditDATE.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
			// 
			// gridColumnDatabaseAuditTIME
			// 
			this.gridColumnDatabaseAuditTIME.Caption = resources.GetString("gridColumnDatabaseAuditTIME.Caption");
			this.gridColumnDatabaseAuditTIME.DisplayFormat.FormatString = "T";
			this.gridColumnDatabaseAuditTIME.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.gridColumnDatabaseAuditTIME.FieldName = resources.GetString("gridColumnDatabaseAuditTIME.FieldName");
			this.gridColumnDatabaseAuditTIME.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditTIME.Fixed")));
			this.gridColumnDatabaseAuditTIME.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditTIME.ImageAlignment")));
			this.gridColumnDatabaseAuditTIME.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditTIME.ImageIndex")));
			this.gridColumnDatabaseAuditTIME.Name = "gridColumnDatabaseAuditTIME";
			this.gridColumnDatabaseAuditTIME.ToolTip = resources.GetString("gridColumnDatabaseAuditTIME.ToolTip");
			this.gridColumnDatabaseAuditTIME.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditTIME.Visible")));
			this.gridColumnDatabaseAuditTIME.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditTIME.VisibleIndex")));
			this.gridColumnDatabaseAuditTIME.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditTIME.Width")));
			this.gridColumnDatabaseAuditTIME.OptionsColumn.AllowEdit = false;
			this.gridColumnDatabaseAuditTIME.SortIndex = 1;
			this.gridColumnDatabaseAuditTIME.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
			this.gridColumnDatabaseAuditTIME.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
			// 
			// gridColumnDatabaseAuditCOMPUTER
			// 
			this.gridColumnDatabaseAuditCOMPUTER.Caption = resources.GetString("gridColumnDatabaseAuditCOMPUTER.Caption");
			this.gridColumnDatabaseAuditCOMPUTER.FieldName = resources.GetString("gridColumnDatabaseAuditCOMPUTER.FieldName");
			this.gridColumnDatabaseAuditCOMPUTER.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.Fixed")));
			this.gridColumnDatabaseAuditCOMPUTER.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.ImageAlignment")));
			this.gridColumnDatabaseAuditCOMPUTER.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.ImageIndex")));
			this.gridColumnDatabaseAuditCOMPUTER.Name = "gridColumnDatabaseAuditCOMPUTER";
			this.gridColumnDatabaseAuditCOMPUTER.ToolTip = resources.GetString("gridColumnDatabaseAuditCOMPUTER.ToolTip");
			this.gridColumnDatabaseAuditCOMPUTER.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.Visible")));
			this.gridColumnDatabaseAuditCOMPUTER.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.VisibleIndex")));
			this.gridColumnDatabaseAuditCOMPUTER.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditCOMPUTER.Width")));
			this.gridColumnDatabaseAuditCOMPUTER.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditEVENTSTATUS
			// 
			this.gridColumnDatabaseAuditEVENTSTATUS.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditEVENTSTATUS.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditEVENTSTATUS.Caption = resources.GetString("gridColumnDatabaseAuditEVENTSTATUS.Caption");
			this.gridColumnDatabaseAuditEVENTSTATUS.FieldName = resources.GetString("gridColumnDatabaseAuditEVENTSTATUS.FieldName");
			this.gridColumnDatabaseAuditEVENTSTATUS.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.Fixed")));
			this.gridColumnDatabaseAuditEVENTSTATUS.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.ImageAlignment")));
			this.gridColumnDatabaseAuditEVENTSTATUS.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.ImageIndex")));
			this.gridColumnDatabaseAuditEVENTSTATUS.Name = "gridColumnDatabaseAuditEVENTSTATUS";
			this.gridColumnDatabaseAuditEVENTSTATUS.ToolTip = resources.GetString("gridColumnDatabaseAuditEVENTSTATUS.ToolTip");
			this.gridColumnDatabaseAuditEVENTSTATUS.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.Visible")));
			this.gridColumnDatabaseAuditEVENTSTATUS.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.VisibleIndex")));
			this.gridColumnDatabaseAuditEVENTSTATUS.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditEVENTSTATUS.Width")));
			this.gridColumnDatabaseAuditEVENTSTATUS.DisplayFormat.Format = new Util.AuditStateFormatter();
			this.gridColumnDatabaseAuditEVENTSTATUS.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.gridColumnDatabaseAuditEVENTSTATUS.DisplayFormat.FormatString = "";
			this.gridColumnDatabaseAuditEVENTSTATUS.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditPRODUCT
			// 
			this.gridColumnDatabaseAuditPRODUCT.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditPRODUCT.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditPRODUCT.Caption = resources.GetString("gridColumnDatabaseAuditPRODUCT.Caption");
			this.gridColumnDatabaseAuditPRODUCT.FieldName = resources.GetString("gridColumnDatabaseAuditPRODUCT.FieldName");
			this.gridColumnDatabaseAuditPRODUCT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.Fixed")));
			this.gridColumnDatabaseAuditPRODUCT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.ImageAlignment")));
			this.gridColumnDatabaseAuditPRODUCT.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.ImageIndex")));
			this.gridColumnDatabaseAuditPRODUCT.Name = "gridColumnDatabaseAuditPRODUCT";
			this.gridColumnDatabaseAuditPRODUCT.ToolTip = resources.GetString("gridColumnDatabaseAuditPRODUCT.ToolTip");
			this.gridColumnDatabaseAuditPRODUCT.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.Visible")));
			this.gridColumnDatabaseAuditPRODUCT.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.VisibleIndex")));
			this.gridColumnDatabaseAuditPRODUCT.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditPRODUCT.Width")));
			this.gridColumnDatabaseAuditPRODUCT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditWORKGROUP
			// 
			this.gridColumnDatabaseAuditWORKGROUP.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditWORKGROUP.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditWORKGROUP.Caption = resources.GetString("gridColumnDatabaseAuditWORKGROUP.Caption");
			this.gridColumnDatabaseAuditWORKGROUP.FieldName = resources.GetString("gridColumnDatabaseAuditWORKGROUP.FieldName");
			this.gridColumnDatabaseAuditWORKGROUP.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.Fixed")));
			this.gridColumnDatabaseAuditWORKGROUP.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.ImageAlignment")));
			this.gridColumnDatabaseAuditWORKGROUP.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.ImageIndex")));
			this.gridColumnDatabaseAuditWORKGROUP.Name = "gridColumnDatabaseAuditWORKGROUP";
			this.gridColumnDatabaseAuditWORKGROUP.ToolTip = resources.GetString("gridColumnDatabaseAuditWORKGROUP.ToolTip");
			this.gridColumnDatabaseAuditWORKGROUP.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.Visible")));
			this.gridColumnDatabaseAuditWORKGROUP.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.VisibleIndex")));
			this.gridColumnDatabaseAuditWORKGROUP.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditWORKGROUP.Width")));
			this.gridColumnDatabaseAuditWORKGROUP.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditUSERACCOUNT
			// 
			this.gridColumnDatabaseAuditUSERACCOUNT.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditUSERACCOUNT.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditUSERACCOUNT.Caption = resources.GetString("gridColumnDatabaseAuditUSERACCOUNT.Caption");
			this.gridColumnDatabaseAuditUSERACCOUNT.FieldName = resources.GetString("gridColumnDatabaseAuditUSERACCOUNT.FieldName");
			this.gridColumnDatabaseAuditUSERACCOUNT.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.Fixed")));
			this.gridColumnDatabaseAuditUSERACCOUNT.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.ImageAlignment")));
			this.gridColumnDatabaseAuditUSERACCOUNT.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.ImageIndex")));
			this.gridColumnDatabaseAuditUSERACCOUNT.Name = "gridColumnDatabaseAuditUSERACCOUNT";
			this.gridColumnDatabaseAuditUSERACCOUNT.ToolTip = resources.GetString("gridColumnDatabaseAuditUSERACCOUNT.ToolTip");
			this.gridColumnDatabaseAuditUSERACCOUNT.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.Visible")));
			this.gridColumnDatabaseAuditUSERACCOUNT.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.VisibleIndex")));
			this.gridColumnDatabaseAuditUSERACCOUNT.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditUSERACCOUNT.Width")));
			this.gridColumnDatabaseAuditUSERACCOUNT.OptionsColumn.AllowEdit = false;
			// 
			// gridColumnDatabaseAuditDESCRIPTION
			// 
			this.gridColumnDatabaseAuditDESCRIPTION.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumnDatabaseAuditDESCRIPTION.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumnDatabaseAuditDESCRIPTION.Caption = resources.GetString("gridColumnDatabaseAuditDESCRIPTION.Caption");
			this.gridColumnDatabaseAuditDESCRIPTION.FieldName = resources.GetString("gridColumnDatabaseAuditDESCRIPTION.FieldName");
			this.gridColumnDatabaseAuditDESCRIPTION.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.Fixed")));
			this.gridColumnDatabaseAuditDESCRIPTION.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.ImageAlignment")));
			this.gridColumnDatabaseAuditDESCRIPTION.ImageIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.ImageIndex")));
			this.gridColumnDatabaseAuditDESCRIPTION.Name = "gridColumnDatabaseAuditDESCRIPTION";
			this.gridColumnDatabaseAuditDESCRIPTION.ToolTip = resources.GetString("gridColumnDatabaseAuditDESCRIPTION.ToolTip");
			this.gridColumnDatabaseAuditDESCRIPTION.Visible = ((bool)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.Visible")));
			this.gridColumnDatabaseAuditDESCRIPTION.VisibleIndex = ((int)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.VisibleIndex")));
			this.gridColumnDatabaseAuditDESCRIPTION.Width = ((int)(resources.GetObject("gridColumnDatabaseAuditDESCRIPTION.Width")));
			this.gridColumnDatabaseAuditDESCRIPTION.OptionsColumn.AllowEdit = false;
			((System.ComponentModel.ISupportInitialize)(this.gridViewDatabaseAudit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridControlDatabaseAudit)).EndInit();

			this.tabPageDatabaseAudit.Controls.Add(this.splitContainerDBAudit);
			this.panelDatabaseAuditGrid.Controls.Add(this.gridControlDatabaseAudit);
			this.splitContainerDBAudit.Panel1.Controls.Add(this.panelDatabaseAuditGrid);
			this.splitContainerDBAudit.Panel2.Controls.Add(this.tabControlScript);
			this.splitContainerDBAudit.Panel2.Controls.Add(this.flowLayoutPanelServerInfo);

			// 
			// workingWindowTitle
			// 
			this.workingWindowTitle.AccessibleDescription = resources.GetString("workingWindowTitle.AccessibleDescription");
			this.workingWindowTitle.AccessibleName = resources.GetString("workingWindowTitle.AccessibleName");
			this.workingWindowTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("workingWindowTitle.Anchor")));
			this.workingWindowTitle.AutoScroll = ((bool)(resources.GetObject("workingWindowTitle.AutoScroll")));
			this.workingWindowTitle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("workingWindowTitle.AutoScrollMargin")));
			this.workingWindowTitle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("workingWindowTitle.AutoScrollMinSize")));
			this.workingWindowTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.workingWindowTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("workingWindowTitle.BackgroundImage")));
			this.workingWindowTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("workingWindowTitle.Dock")));
			this.workingWindowTitle.Enabled = ((bool)(resources.GetObject("workingWindowTitle.Enabled")));
			this.workingWindowTitle.Font = ((System.Drawing.Font)(resources.GetObject("workingWindowTitle.Font")));
			this.workingWindowTitle.Image = ((System.Drawing.Image)(resources.GetObject("workingWindowTitle.Image")));
			this.workingWindowTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("workingWindowTitle.ImeMode")));
			this.workingWindowTitle.Location = ((System.Drawing.Point)(resources.GetObject("workingWindowTitle.Location")));
			this.workingWindowTitle.Name = "workingWindowTitle";
			this.workingWindowTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("workingWindowTitle.RightToLeft")));
			this.workingWindowTitle.Size = ((System.Drawing.Size)(resources.GetObject("workingWindowTitle.Size")));
			this.workingWindowTitle.TabIndex = ((int)(resources.GetObject("workingWindowTitle.TabIndex")));
			this.workingWindowTitle.Title = resources.GetString("workingWindowTitle.Title");
			this.workingWindowTitle.Visible = ((bool)(resources.GetObject("workingWindowTitle.Visible")));
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
			this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.AutoScroll = ((bool)(resources.GetObject("tabControl.AutoScroll")));
			this.tabControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabControl.AutoScrollMargin")));
			this.tabControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabControl.AutoScrollMinSize")));
			this.tabControl.BackColor = System.Drawing.SystemColors.Window;
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.CurrentPage = this.tabYourAccount;
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			this.tabControl.TabPages.AddRange(new System.Windows.Forms.Control[] {
						this.tabPageProfiles,
						this.tabPageSites,
						this.tabPageUsers,
						this.tabPageSetup,
						this.tabPageSystemAudit,
						this.tabPageUsersAudit,
						this.tabPageDatabaseAudit,
						this.tabYourAccount});
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			// 
			// WorkingWindowUMAPI
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.workingWindowTitle);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WorkingWindowUMAPI";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Resize += new System.EventHandler(this.WorkingWindowUMAPI_Resize);
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.tabYourAccount.ResumeLayout(false);
			this.tabPageProfiles.ResumeLayout(false);
			this.tabPageSites.ResumeLayout(false);
			this.tabPageUsers.ResumeLayout(false);
			this.tabPageSetup.ResumeLayout(false);
			this.tabPageSystemAudit.ResumeLayout(false);
			this.tabPageUsersAudit.ResumeLayout(false);
			this.tabPageDatabaseAudit.ResumeLayout(false);
			this.panelAccountInformation.ResumeLayout(false);
			this.panelAccountInformationCaption.ResumeLayout(false);
			this.panelDatabaseAuditGrid.ResumeLayout(false);
			this.tabControlScript.ResumeLayout(false);
      this.panelSearch.ResumeLayout();
      this.panelSearch.PerformLayout();
			this.splitContainerDBAudit.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
