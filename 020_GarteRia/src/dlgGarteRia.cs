/*
 * Builds and runs the sign-in form: the constructor picks a layout from the ProductID, restores
 * saved preferences and pushes product data into the shared LoggedUser, and the OK handler signs
 * that user in by password, current Windows account or online ID. After a successful login it may
 * run a two-factor dialog, stores the security level, then checks every licence under a registry
 * key through a COM object. When the product's own licence is missing, failing, expired or about
 * to expire, the login panel is swapped for a licence panel whose OK registers a key. Callers set
 * DataLinksGroups and EnableSite before showing the form, then read IsLogged, LoginType and the
 * selection getters after it closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;

using Microsoft.Win32;
using log4net;

using MibeVio.Database;
using MibeVio.UMAPI;
using MibeVio.Types;
using UMAPILib;

using XRTPROTLib;
using System.Data.Common;
using ResourceManager = System.Resources.ResourceManager;

using UmapiUserAuthenticationType = UMAPILib.UmapiEnums.UmapiUserAuthenticationType;
using ExceptionMessagesEnum = UMAPILib.UmapiEnums.ExceptionMessagesEnum;

#pragma warning disable 1591

namespace GarteRia
{
    /// <summary>
    /// Kept out of COM type exposure, even though the project uses COM interop for licensing.
    /// </summary>
    [ComVisible(false)]
    public class dlgGarteRia : Form
    {
        private static readonly log4net.ILog log = Log.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IContainer components;
        /// <summary>
        /// The shared LoggedUser instance; login, logoff, workgroup and security level are written
        /// into it, so they outlive this form.
        /// </summary>
        private LoggedUser              user;

        /// <summary>
        /// Set true only by the paths that end the dialog as signed in; callers read it through
        /// IsLogged.
        /// </summary>
        private bool                    isLogged;
        /// <summary>
        /// True only after the Databases choice on ProductID.XCS, which closes the form without
        /// checking credentials; exposed as LoginType.
        /// </summary>
        private bool                    loginTypeDatabase;

        private ProductID                       m_product               ;
        private string                          m_productName           ;
        private string                          m_componentName         ;
        private UmapiEnums.UmapiSecurityLevelEnum countSecurityLevel;

        private Panel panelUI;
        private Panel panelLicenseReg;
        private Label labelClient;
        private TextBox textBoxCustomer;
        private Label labelSerialNumber;
        private TextBox textBoxSerNum;
        private Button btnCancel;
        private Button bntOk;
        private Panel panelLogin;
        private ComboBox comboBoxWorgroup;
        private Panel panelUser;
        private Panel panelUserTop;
        private Label labelUser;
        private TextBox txtUser;
        private Panel panelPassword;
        private Panel panelPasswordTop;
        private Label labelPassword;
        private TextBox txtPassword;
        private Label labelWelcome;
        private RadioButton radioButtonAdministration;
        private RadioButton radioButtonDatabases;
        private Panel panelWorkgroup;
        private CheckBox checkBoxAuthenticationType;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;
        private ToolTip toolTipRadioButtonAdministration;
        private ToolTip toolTipRadioButtonDatabases;
        private Label labelProductName;
        private ComboBox comboBoxSite;
        private Label labelWorkGroup;
        /// <summary>
        /// Holds the array last given to DataLinksGroups; the workgroup combo box is filled with
        /// the same objects.
        /// </summary>
        private BLEItemDataLinksGroup[] dataLinksGroups;
        private Label labelVersion;
        private Label labelComponentName;
        private Panel panelTop;
        private Panel panelTopSeparatorLine;
        private Panel panelBottomLine;
        private Panel panelComboboxWorkgroup;
        private Panel panelComboboxSite;
        private Label labelSignIn;
        private Panel panelClientBottom;
        private Panel panelLicenceButtons;
        private Panel panelSerNumBottom;
        private PictureBox pictureBoxLogo;
        private Label labelCopyright;
        private CheckBox checkBoxSageID;
        private ResourceManager resourceManager;

        /// <summary>
        /// Licences with this many days or fewer left are reported: 10 days left warns, 11 days
        /// left does not.
        /// </summary>
        private int                                 m_iDaysToExpireLeft = 10;

        /// <summary>
        /// Set through EnableSite before the form loads; when false, the site list is replaced by
        /// the single entry "Master".
        /// </summary>
        private bool                    m_bSite = true;
        /// <summary>
        /// Cleared only when the user agrees to replace a licence that is about to expire;
        /// cancelling the licence panel then still counts as a login.
        /// </summary>
        private bool isLicenseMandatory = true;

        /// <summary>
        /// Win32 key-down message ids, compared in ProcessCmdKey so Enter is acted on only once per
        /// press and not on key-up.
        /// </summary>
        private const int WM_KEYDOWN    = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>
        /// The constructor order matters: user is fetched before InitializeComponent and before
        /// preferences are loaded. Restoring the check boxes raises their CheckedChanged handlers,
        /// and those call EnableTextControls, which reads user.NTAccount.
        /// </summary>
        public dlgGarteRia(ProductID product, string productName, string version, string componentName, string sageIDClientId)
        {
            m_product = product;
            m_productName = productName;
            m_componentName = componentName;
            user = LoggedUser.GetInstance();            
            InitializeComponent();


            checkBoxAuthenticationType.Enabled  = true;
            txtPassword.Enabled                 = true;

            // Only the non-site products restore preferences here, under a key named after the
            // product. XBE and XBESign restore theirs per site in the Load handler.
            fenvatec.LoginPreferences preferences = new fenvatec.LoginPreferences();
            switch (m_product)
            {
                case ProductID.XCS:
                    preferences.Load("XCS", txtUser);
                    preferences.Load("XCS", checkBoxAuthenticationType);
                    preferences.Load("XCS", checkBoxSageID);
                    break;
                case ProductID.U2:
                    preferences.Load("U2", txtUser);
                    preferences.Load("U2", checkBoxAuthenticationType);
                    preferences.Load("U2", checkBoxSageID);
                    break;
                case ProductID.U2Com:
                    preferences.Load("U2Com", txtUser);
                    preferences.Load("U2Com", checkBoxAuthenticationType);
                    preferences.Load("U2Com", checkBoxSageID);
                    break;
                case ProductID.U2Sign:
                    preferences.Load("U2Sign", txtUser);
                    preferences.Load("U2Sign", checkBoxAuthenticationType);
                    preferences.Load("U2Sign", checkBoxSageID);
                    break;
            }
            preferences = null;
            // An empty component name is stored as "GarteRia", but the label further down still
            // shows the empty name as given.
            user.Product    = m_product.ToString();
            if (componentName.Length == 0)
            {
                user.Component  = "GarteRia";
            }
            else
            {
                user.Component = componentName;
            }
            user.ClientId = sageIDClientId;
            // Strings come from the GarteRia.Resource resources in this assembly; the title
            // lookups below and all later messages depend on this instance.
            resourceManager = new ResourceManager("GarteRia.Resource", this.GetType().Assembly);
            switch (product)
            {
                case ProductID.XCS:
                    // A productName that is not null always overrides the resource title for that
                    // product.
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleXCS");
                    break;
                case ProductID.XBE:
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleXBE");

                    // Site-based products replace the welcome text with the site prompt from
                    // resources.
                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break;
                case ProductID.XBESign:
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleXBESign");

                    labelWelcome.Text = resourceManager.GetString("labelSiteText");
                    break;
                case ProductID.U2:
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleU2");
                    break;
                case ProductID.U2Com:
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleU2Com");
                    break;
                case ProductID.U2Sign:
                    labelProductName.Text = m_productName != null ? m_productName : resourceManager.GetString("titleU2Sign");
                    break;
            }
            // The caption copies the product label; later warning boxes use Text as their title.
            Text = labelProductName.Text;
            // The version is appended to the designer text of the label rather than replacing it.
            labelVersion.Text       += " " + version;
            labelComponentName.Text = componentName;
            // Applies the restored authentication check boxes to the user and password panels.
            EnableTextControls();
            // The OK button starts with the sign-in caption;
            // radioButtonAdministration_CheckedChanged switches it later.
            buttonOK.Text = labelSignIn.Text;

            
            switch (product)
            {
                case ProductID.XCS:
                    comboBoxSite.Visible                = false;
                    panelComboboxSite.Visible           = false;
                    labelWorkGroup.Visible              = false;
                    labelWelcome.Visible                = false;

                    // Databases mode can be chosen only when user.NTAccountStatus equals the
                    // enNTAccountStatus value cast from 1.
                    radioButtonDatabases.Enabled        = (remoteclient.enNTAccountStatus) 1 == user.NTAccountStatus;

                    // Tooltip texts are looked up by control name; see SetToolTip.
                    SetToolTip(toolTipRadioButtonAdministration  , radioButtonAdministration);
                    SetToolTip(toolTipRadioButtonDatabases       , radioButtonDatabases      );
                    break;
                case ProductID.XBE:
                case ProductID.XBESign:
                    radioButtonAdministration.Visible   = false;
                    radioButtonDatabases.Visible        = false;
                    break;
                case ProductID.U2:
                case ProductID.U2Sign:
                case ProductID.U2Com:
                    radioButtonAdministration.Visible   = false;
                    radioButtonDatabases.Visible        = false;
                    comboBoxSite.Visible                = false;
                    panelComboboxSite.Visible           = false;
                    labelWelcome.Visible                = false;
                    // The U2 family hides both site controls and the online-ID option, which
                    // leaves only password and Windows sign-in.
                    checkBoxSageID.Visible              = false;
                    break;
            }
        }
                /*============================================================================*/

        protected void SetControlsOrder(Control[] controls)
        {
            // Gives the controls TabIndex 0, 1, 2 and so on, in array order. TabIndex is relative
            // to each control's parent, so each call should list the children of one container.
            int iTab = 0;
            foreach (Control control in controls)
            {
                control.TabIndex = iTab++;
            }
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components, which owns the two tooltips, is disposed here; the controls are
            // disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose (disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgGarteRia));
            this.panelUI = new System.Windows.Forms.Panel();
            this.panelLogin = new System.Windows.Forms.Panel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelBottomLine = new System.Windows.Forms.Panel();
            this.panelWorkgroup = new System.Windows.Forms.Panel();
            this.panelPassword = new System.Windows.Forms.Panel();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.panelPasswordTop = new System.Windows.Forms.Panel();
            this.panelUser = new System.Windows.Forms.Panel();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.panelUserTop = new System.Windows.Forms.Panel();
            this.checkBoxSageID = new System.Windows.Forms.CheckBox();
            this.checkBoxAuthenticationType = new System.Windows.Forms.CheckBox();
            this.panelComboboxWorkgroup = new System.Windows.Forms.Panel();
            this.comboBoxWorgroup = new System.Windows.Forms.ComboBox();
            this.labelWorkGroup = new System.Windows.Forms.Label();
            this.panelComboboxSite = new System.Windows.Forms.Panel();
            this.comboBoxSite = new System.Windows.Forms.ComboBox();
            this.radioButtonAdministration = new System.Windows.Forms.RadioButton();
            this.radioButtonDatabases = new System.Windows.Forms.RadioButton();
            this.labelWelcome = new System.Windows.Forms.Label();
            this.labelSignIn = new System.Windows.Forms.Label();
            this.panelTopSeparatorLine = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.labelComponentName = new System.Windows.Forms.Label();
            this.labelProductName = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelVersion = new System.Windows.Forms.Label();
            this.panelLicenseReg = new System.Windows.Forms.Panel();
            this.panelLicenceButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.bntOk = new System.Windows.Forms.Button();
            this.panelSerNumBottom = new System.Windows.Forms.Panel();
            this.textBoxSerNum = new System.Windows.Forms.TextBox();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.panelClientBottom = new System.Windows.Forms.Panel();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelClient = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.toolTipRadioButtonAdministration = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipRadioButtonDatabases = new System.Windows.Forms.ToolTip(this.components);
            this.panelUI.SuspendLayout();
            this.panelLogin.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelWorkgroup.SuspendLayout();
            this.panelPassword.SuspendLayout();
            this.panelUser.SuspendLayout();
            this.panelComboboxWorkgroup.SuspendLayout();
            this.panelComboboxSite.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.panelLicenseReg.SuspendLayout();
            this.panelLicenceButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelUI
            // 
            resources.ApplyResources(this.panelUI, "panelUI");
            this.panelUI.BackColor = System.Drawing.Color.Transparent;
            this.panelUI.Controls.Add(this.panelLogin);
            this.panelUI.Controls.Add(this.labelSignIn);
            this.panelUI.Controls.Add(this.panelTopSeparatorLine);
            this.panelUI.Controls.Add(this.panelTop);
            this.panelUI.Controls.Add(this.buttonCancel);
            this.panelUI.Controls.Add(this.labelVersion);
            this.panelUI.Controls.Add(this.panelLicenseReg);
            this.panelUI.Controls.Add(this.labelCopyright);
            this.panelUI.Name = "panelUI";
            // 
            // panelLogin
            // 
            resources.ApplyResources(this.panelLogin, "panelLogin");
            this.panelLogin.Controls.Add(this.panelButtons);
            this.panelLogin.Controls.Add(this.panelBottomLine);
            this.panelLogin.Controls.Add(this.panelWorkgroup);
            this.panelLogin.Controls.Add(this.labelWorkGroup);
            this.panelLogin.Controls.Add(this.panelComboboxSite);
            this.panelLogin.Controls.Add(this.radioButtonAdministration);
            this.panelLogin.Controls.Add(this.radioButtonDatabases);
            this.panelLogin.Controls.Add(this.labelWelcome);
            this.panelLogin.Name = "panelLogin";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(170)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.buttonOK.ForeColor = System.Drawing.Color.White;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            this.buttonOK.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonOK.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            // 
            // panelBottomLine
            // 
            this.panelBottomLine.BackColor = System.Drawing.Color.Transparent;
            
            resources.ApplyResources(this.panelBottomLine, "panelBottomLine");
            this.panelBottomLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelBottomLine.Name = "panelBottomLine";
            // 
            // panelWorkgroup
            // 
            resources.ApplyResources(this.panelWorkgroup, "panelWorkgroup");
            this.panelWorkgroup.BackColor = System.Drawing.Color.Transparent;
           
            this.panelWorkgroup.Controls.Add(this.panelPassword);
            this.panelWorkgroup.Controls.Add(this.panelUser);
            this.panelWorkgroup.Controls.Add(this.checkBoxSageID);
            this.panelWorkgroup.Controls.Add(this.checkBoxAuthenticationType);
            this.panelWorkgroup.Controls.Add(this.panelComboboxWorkgroup);
            this.panelWorkgroup.Name = "panelWorkgroup";
            // 
            // panelPassword
            // 
            resources.ApplyResources(this.panelPassword, "panelPassword");
            
            this.panelPassword.Controls.Add(this.txtPassword);
            this.panelPassword.Controls.Add(this.labelPassword);
            this.panelPassword.Controls.Add(this.panelPasswordTop);
            this.panelPassword.Name = "panelPassword";
            //
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.BackColor = System.Drawing.Color.Transparent;
            this.labelPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelPassword.Name = "labelPassword";
            // 
            // panelPasswordTop
            //           
            this.panelPasswordTop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelPasswordTop, "panelPasswordTop");
            this.panelPasswordTop.Name = "panelPasswordTop";
            // 
            // panelUser
            // 
            resources.ApplyResources(this.panelUser, "panelUser");
            this.panelUser.Controls.Add(this.txtUser);
            this.panelUser.Controls.Add(this.labelUser);
            this.panelUser.Controls.Add(this.panelUserTop);
            this.panelUser.Name = "panelUser";
            // 
            // txtUser
            //            
            this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtUser, "txtUser");
            this.txtUser.Name = "txtUser";
            this.txtUser.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
            // 
            // labelUser
            // 
            resources.ApplyResources(this.labelUser, "labelUser");
            this.labelUser.BackColor = System.Drawing.Color.Transparent;
            this.labelUser.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelUser.Name = "labelUser";
            // 
            // panelUserTop
            // 
            this.panelUserTop.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.panelUserTop, "panelUserTop");
            this.panelUserTop.Name = "panelUserTop";
            // 
            // checkBoxSageID
            // 
            resources.ApplyResources(this.checkBoxSageID, "checkBoxSageID");
            this.checkBoxSageID.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.checkBoxSageID.Name = "checkBoxSageID";
            this.checkBoxSageID.CheckedChanged += new System.EventHandler(this.checkBoxSageID_CheckedChanged);
            // 
            // checkBoxAuthenticationType
            // 
            resources.ApplyResources(this.checkBoxAuthenticationType, "checkBoxAuthenticationType");
            this.checkBoxAuthenticationType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.checkBoxAuthenticationType.Name = "checkBoxAuthenticationType";
            this.checkBoxAuthenticationType.CheckedChanged += new System.EventHandler(this.checkBoxAuthenticationType_CheckedChanged);
            // 
            // panelComboboxWorkgroup
            // 
            resources.ApplyResources(this.panelComboboxWorkgroup, "panelComboboxWorkgroup");
            this.panelComboboxWorkgroup.BackColor = System.Drawing.Color.Transparent;
            this.panelComboboxWorkgroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelComboboxWorkgroup.Controls.Add(this.comboBoxWorgroup);
            this.panelComboboxWorkgroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelComboboxWorkgroup.Name = "panelComboboxWorkgroup";
            // 
            // comboBoxWorgroup
            // 
            resources.ApplyResources(this.comboBoxWorgroup, "comboBoxWorgroup");
            this.comboBoxWorgroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWorgroup.Name = "comboBoxWorgroup";
            this.comboBoxWorgroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxWorgroup_SelectedIndexChanged);
            // 
            // labelWorkGroup
            // 
            this.labelWorkGroup.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWorkGroup, "labelWorkGroup");
            this.labelWorkGroup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelWorkGroup.Name = "labelWorkGroup";
            // 
            // panelComboboxSite
            // 
            resources.ApplyResources(this.panelComboboxSite, "panelComboboxSite");
            this.panelComboboxSite.BackColor = System.Drawing.Color.Transparent;
            this.panelComboboxSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelComboboxSite.Controls.Add(this.comboBoxSite);
            this.panelComboboxSite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelComboboxSite.Name = "panelComboboxSite";
            // 
            // comboBoxSite
            // 
            resources.ApplyResources(this.comboBoxSite, "comboBoxSite");
            this.comboBoxSite.FormattingEnabled = true;
            this.comboBoxSite.Name = "comboBoxSite";
            this.comboBoxSite.SelectedIndexChanged += new System.EventHandler(this.comboBoxSite_SelectedIndexChanged);
            // 
            // radioButtonAdministration
            // 
            this.radioButtonAdministration.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonAdministration.Checked = true;
            resources.ApplyResources(this.radioButtonAdministration, "radioButtonAdministration");
            this.radioButtonAdministration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.radioButtonAdministration.Name = "radioButtonAdministration";
            this.radioButtonAdministration.TabStop = true;
            this.radioButtonAdministration.UseVisualStyleBackColor = false;
            this.radioButtonAdministration.CheckedChanged += new System.EventHandler(this.radioButtonAdministration_CheckedChanged);
            // 
            // radioButtonDatabases
            // 
            this.radioButtonDatabases.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.radioButtonDatabases, "radioButtonDatabases");
            this.radioButtonDatabases.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.radioButtonDatabases.Name = "radioButtonDatabases";
            this.radioButtonDatabases.UseVisualStyleBackColor = false;
            // 
            // labelWelcome
            // 
            this.labelWelcome.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelWelcome, "labelWelcome");
            this.labelWelcome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelWelcome.Name = "labelWelcome";
            // 
            // labelSignIn
            // 
            resources.ApplyResources(this.labelSignIn, "labelSignIn");
            this.labelSignIn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelSignIn.Name = "labelSignIn";
            // 
            // panelTopSeparatorLine
            // 
            this.panelTopSeparatorLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(206)))), ((int)(((byte)(206)))));
            resources.ApplyResources(this.panelTopSeparatorLine, "panelTopSeparatorLine");
            this.panelTopSeparatorLine.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelTopSeparatorLine.Name = "panelTopSeparatorLine";
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.panelTop.Controls.Add(this.pictureBoxLogo);
            this.panelTop.Controls.Add(this.labelComponentName);
            this.panelTop.Controls.Add(this.labelProductName);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelTop.Name = "panelTop";
            // 
            // pictureBoxLogo
            //            
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.TabStop = false;
            // 
            // labelComponentName
            // 
            this.labelComponentName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelComponentName, "labelComponentName");
            this.labelComponentName.ForeColor = System.Drawing.Color.DimGray;
            this.labelComponentName.Name = "labelComponentName";
            // 
            // labelProductName
            // 
            this.labelProductName.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(99)))), ((int)(((byte)(179)))), ((int)(((byte)(46)))));
            this.labelProductName.Name = "labelProductName";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.ForeColor = System.Drawing.Color.Transparent;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.TabStop = false;
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelVersion.Name = "labelVersion";
            // 
            // panelLicenseReg
            // 
            resources.ApplyResources(this.panelLicenseReg, "panelLicenseReg");
            this.panelLicenseReg.BackColor = System.Drawing.Color.Transparent;
            this.panelLicenseReg.Controls.Add(this.panelLicenceButtons);
            this.panelLicenseReg.Controls.Add(this.panelSerNumBottom);
            this.panelLicenseReg.Controls.Add(this.textBoxSerNum);
            this.panelLicenseReg.Controls.Add(this.labelSerialNumber);
            this.panelLicenseReg.Controls.Add(this.panelClientBottom);
            this.panelLicenseReg.Controls.Add(this.textBoxCustomer);
            this.panelLicenseReg.Controls.Add(this.labelClient);
            this.panelLicenseReg.Name = "panelLicenseReg";
            // 
            // panelLicenceButtons
            // 
            this.panelLicenceButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelLicenceButtons.Controls.Add(this.btnCancel);
            this.panelLicenceButtons.Controls.Add(this.bntOk);
            resources.ApplyResources(this.panelLicenceButtons, "panelLicenceButtons");
            this.panelLicenceButtons.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelLicenceButtons.Name = "panelLicenceButtons";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(170)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.btnCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);

            // 
            // bntOk
            // 
            this.bntOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(170)))), ((int)(((byte)(66)))));
            resources.ApplyResources(this.bntOk, "bntOk");
            this.bntOk.FlatAppearance.BorderSize = 0;
            this.bntOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.bntOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LimeGreen;
            this.bntOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LimeGreen;
            this.bntOk.ForeColor = System.Drawing.Color.White;
            this.bntOk.Name = "bntOk";
            this.bntOk.UseVisualStyleBackColor = false;
            this.bntOk.Click += new System.EventHandler(this.btnOk_Click);
            this.bntOk.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.bntOk.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);

            // 
            // panelSerNumBottom
            // 
            this.panelSerNumBottom.BackColor = System.Drawing.Color.Transparent;
           
            resources.ApplyResources(this.panelSerNumBottom, "panelSerNumBottom");
            this.panelSerNumBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelSerNumBottom.Name = "panelSerNumBottom";
            // 
            // textBoxSerNum
            // 
            this.textBoxSerNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxSerNum, "textBoxSerNum");
            this.textBoxSerNum.Name = "textBoxSerNum";
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelSerialNumber, "labelSerialNumber");
            this.labelSerialNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelSerialNumber.Name = "labelSerialNumber";
            // 
            // panelClientBottom
            // 
            this.panelClientBottom.BackColor = System.Drawing.Color.Transparent; ;
            resources.ApplyResources(this.panelClientBottom, "panelClientBottom");
            this.panelClientBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelClientBottom.Name = "panelClientBottom";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxCustomer, "textBoxCustomer");
            this.textBoxCustomer.Name = "textBoxCustomer";
            // 
            // labelClient
            // 
            this.labelClient.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.labelClient, "labelClient");
            this.labelClient.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelClient.Name = "labelClient";
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(116)))), ((int)(((byte)(118)))));
            this.labelCopyright.Name = "labelCopyright";
            // 
            // dlgGarteRia
            //
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelUI);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "dlgGarteRia";
            this.Load += new System.EventHandler(this.dlgXCSLogin_Load);
            this.panelUI.ResumeLayout(false);
            this.panelUI.PerformLayout();
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelWorkgroup.ResumeLayout(false);
            this.panelWorkgroup.PerformLayout();
            this.panelPassword.ResumeLayout(false);
            this.panelPassword.PerformLayout();
            this.panelUser.ResumeLayout(false);
            this.panelUser.PerformLayout();
            this.panelComboboxWorkgroup.ResumeLayout(false);
            this.panelComboboxSite.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.panelLicenseReg.ResumeLayout(false);
            this.panelLicenseReg.PerformLayout();
            this.panelLicenceButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /*============================================================================*/
        private void checkBoxAuthenticationType_CheckedChanged(object sender, EventArgs e)
        {
            // The Windows and online-ID boxes exclude each other. Checking this box while the
            // other is on unchecks the other. That box's handler then takes its else branch and
            // calls EnableTextControls, so the refresh runs once and not twice.
            if(checkBoxAuthenticationType.Checked && checkBoxSageID.Checked)
            {
                checkBoxSageID.Checked = false;
            }
            else
            {
                EnableTextControls();
            }
        }
        private void checkBoxSageID_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the Windows box handler: clearing the Windows box triggers its handler,
            // which performs the control refresh.
            if (checkBoxSageID.Checked && checkBoxAuthenticationType.Checked)
            {
                checkBoxAuthenticationType.Checked = false;
            }
            else
            {
                EnableTextControls();
            }
        }
        /// <summary>
        /// Shows or hides the user and password panels to match SelectedAuthenticationType. Windows
        /// mode fixes the user name to the current NT account and makes it read-only. Online-ID
        /// mode hides both panels. Password mode shows both panels and makes the user name
        /// editable.
        /// </summary>
        private void EnableTextControls()
        {
            try
            {
                switch( SelectedAuthenticationType )
                {
                    case UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT:
                        txtUser.Text        = user.NTAccount;
                        txtUser.Enabled     = false;
                        panelPassword.Visible = true;
                         // The password panel appears in Windows mode only when the user's
                         // connection is not trusted.
                         panelPassword.Visible = !user.TrustedConnection;
                         panelUser.Visible = true;
                        break;
                    case UmapiUserAuthenticationType.UMAPI_AUTHTYPE_SageID:
                        panelPassword.Visible = false;
                        panelUser.Visible = false;
                        break;
                    default:
                        panelPassword.Visible = true;
                        panelUser.Visible = true;
                        txtUser.Enabled     = true;
                        break;
                }
            }
            catch
            {
                // Any failure above is treated as the selected workgroup being unusable. The entry
                // whose text matches is removed, an error is shown, and the first remaining
                // workgroup is selected. With no text, or no match, nothing is changed.
                string selectedItem = comboBoxWorgroup.Text;
                if(selectedItem != null && selectedItem.Length > 0)
                {
                    int iIndex = -1;
                    for(int index = 0 ; index < comboBoxWorgroup.Items.Count; index++)
                    {
                        if(selectedItem == comboBoxWorgroup.Items[index].ToString())
                        {
                           iIndex = index;
                            break;
                        }
                    }
                    if (iIndex > -1)
                    {
                        comboBoxWorgroup.Items.RemoveAt(iIndex);

                        string title   = resourceManager.GetString("fenvatec"                   ) ;
                        string message = string.Format(resourceManager.GetString("error.workgroupNotAvailable"  ), selectedItem) ;

                        MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (comboBoxWorgroup.Items.Count > 0)
                        {
                            // Changing the selection raises comboBoxWorgroup_SelectedIndexChanged,
                            // which calls this method again. A run of failing workgroups can
                            // therefore be removed one after another until one works or the list
                            // is empty.
                            comboBoxWorgroup.SelectedIndex = 0;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the two-factor form modally, offset from this dialog and kept on top. It returns
        /// true only when that form closes with OK.
        /// </summary>
        public bool ShowTwoFactorAuthBox(string p_strUser, string p_strWorkgroup, string p_strWebsession, string p_strTwofactorauthlevel)
        {
            FormTwoFactorAuth formTwoFactorAuth = new FormTwoFactorAuth(p_strUser, p_strWorkgroup, p_strWebsession, p_strTwofactorauthlevel, m_product.ToString(), m_componentName)
            {
                StartPosition = FormStartPosition.Manual, //need for setting the exact position on the desktop
                Left = DesktopLocation.X + 200,
                Top = DesktopLocation.Y + 30,
                TopMost = true
            };
            bool retval;
            if (formTwoFactorAuth.ShowDialog(this) == DialogResult.OK)
            {
                retval = true;
            }
            else
            {
                retval = false;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here.
            formTwoFactorAuth.Dispose();

            return retval;
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Read before the try so the password-change path in the UMAPIException handler can
            // attach the same workgroup after logging in again.
            BLEItemDataLinksGroup item           = (BLEItemDataLinksGroup) comboBoxWorgroup.SelectedItem;
            try
            {
                log.Debug("Login");

                // XCS Databases mode ends the dialog at once as logged in, without saving
                // preferences or checking credentials.
                if (ProductID.XCS == m_product)
                {
                    if (radioButtonDatabases.Checked)
                    {
                        loginTypeDatabase = true;

                        log.Info("Workgroups Management...");

                        isLogged = true;
                        Close();
                        return;
                    }
                    else
                    {
                        log.Info("Workgroup Administration...");
                    }

                }
                // Reset so a failed Databases attempt cannot leave LoginType true on the
                // administration path.
                loginTypeDatabase = false;

                // Preferences are saved before the login attempt, so the choices are kept even
                // when sign-in fails. Site products save the site list and the selected site, then
                // store workgroup, user and authentication under the site name.
                fenvatec.LoginPreferences preferences = new fenvatec.LoginPreferences();
                switch (m_product)
                {
                    case ProductID.XCS:
                        preferences.Save("XCS", txtUser);
                        preferences.Save("XCS", checkBoxAuthenticationType);
                        preferences.Save("XCS", checkBoxSageID);
                        break;
                    case ProductID.U2:
                        preferences.Save("U2", txtUser);
                        preferences.Save("U2", checkBoxAuthenticationType);
                        preferences.Save("U2", checkBoxSageID);
                        break;
                    case ProductID.U2Com:
                        preferences.Save("U2Com", txtUser);
                        preferences.Save("U2Com", checkBoxAuthenticationType);
                        preferences.Save("U2Com", checkBoxSageID);
                        break;
                    case ProductID.U2Sign:
                        preferences.Save("U2Sign", txtUser);
                        preferences.Save("U2Sign", checkBoxAuthenticationType);
                        preferences.Save("U2Sign", checkBoxSageID);
                        break;
                    case ProductID.XBE:
                    case ProductID.XBESign:
                        if (m_bSite)
                        {
                            preferences.SaveSite(comboBoxSite.Text);
                            preferences.Save(comboBoxSite);
                        }
                        preferences.Save(comboBoxSite.Text, comboBoxWorgroup);
                        preferences.Save(comboBoxSite.Text, txtUser);
                        preferences.Save(comboBoxSite.Text, checkBoxAuthenticationType);
                        preferences.Save(comboBoxSite.Text, checkBoxSageID);
                        break;
                }

                log.InfoFormat("Workgroup:{0}", item.Name);
                log.InfoFormat("Authentication Type:{0}", SelectedAuthenticationType.ToString());
                log.InfoFormat("User:{0}", txtUser.Text);

                // The selected workgroup's database is checked before any login; a DbException
                // from this or later steps lands in the first catch.
                item.CheckDatabase(new ProductCS());
                user.AuthenticationType = SelectedAuthenticationType;
                
                // For online ID, the last user name is read from a per-product preference key and
                // sent with an empty password. After login, user.UserName is written back under
                // the same key for next time.
                if (UmapiUserAuthenticationType.UMAPI_AUTHTYPE_SageID == SelectedAuthenticationType)
                {
                    string loginUser = preferences.Load("SageID." + m_product.ToString()) ?? "";
                    user.Login(loginUser, "", true);
                    preferences.Save("SageID." + m_product.ToString(), user.UserName);
                }
                else
                {
                    user.Login(txtUser.Text, txtPassword.Text, false);
                }
                // The workgroup is attached to the user only after Login returns without throwing.
                user.DataLinksGroup     = item;

                log.InfoFormat("TwoFactorAuth:{0}", user.TwoFactorAuth);

                // Only TwoFactorAuth values "1" or "2" trigger the extra check; null or any other
                // value skips it. A rejected check calls Application.Exit and ends the login.
                if (string.Compare(user.TwoFactorAuth, "1") == 0 || string.Compare(user.TwoFactorAuth, "2") == 0)
                {
                    if (!ShowTwoFactorAuthBox(txtUser.Text, (string)(BLEItemProperty)item.Name, user.WebSession, user.TwoFactorAuth))
                    {
                        Application.Exit();
                        return;
                    };
                }

                // The security level is read after login and stored on the shared user, then handed to BLEUMAPI.
                UMAPIOperatingMode securityLevel = new UMAPIOperatingMode();
                user.CountSecurityLevel = securityLevel.GetSecurityLevel();
                BLEUMAPI.GetInstance().SetLoggedInUser(user.User, user.CountSecurityLevel);

                // An account registered for current-Windows sign-in may not sign in by another
                // method. It is rejected with a UMAPIException and handled below like any login
                // error.
                if((UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT == user.User.AuthenticationType) &&
                    (UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT != SelectedAuthenticationType))
                {
                    throw new UMAPIException(ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED);
                }
                // check license validity            
                if(CheckLicensesExpirations())
                {
                    isLogged = true;
                    Close();
                }
                return;
            }
            catch (DbException exc)
            {
                string title            = resourceManager.GetString("fenvatec"                   ) ;
                string message          = resourceManager.GetString("error.connectionString"     ) ;

                // Logged with the exception location; the exception's own text is what the user
                // sees.
                log.ErrorFormat("Exeption in {0}: '{1}'" + Log.GetExceptionLocation(exc), exc.Source, exc.Message);

                MessageBox.Show(this, exc.Message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (UMAPIException UMAPIexc)
            {
                // Login errors are shown as warnings. Invalid or expired passwords then lead into
                // the change-password flow below.
                MessageBox.Show     (this,
                                                               UMAPIexc.Message,
                                                               UMAPIexc.Source,
                                                               MessageBoxButtons.OK,
                                                               MessageBoxIcon.Warning);
                // The error code is read from the exception's Data under "ErrorMessageCode" and
                // compared as int.
                if ((int)ExceptionMessagesEnum.UMAPI_EXC_MSG_INV_PASSWORD == (int)UMAPIexc.Data["ErrorMessageCode"] ||
                     (int)ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_EXPIRED == (int)UMAPIexc.Data["ErrorMessageCode"])
                {

                    dlgUserChangePassword dlg = new dlgUserChangePassword();
                    if (dlg != null)
                    {
                        try
                        {
                            // The signed-in user and security level are handed to the shared
                            // BLEUMAPI instance before the change-password dialog opens.
                            BLEUMAPI.GetInstance().SetLoggedInUser(user.User, user.CountSecurityLevel);

                            DialogResult dlgRes = dlg.ShowDialog();
                            dlg.Dispose();
                            if(DialogResult.OK == dlgRes)
                            {
                                // After a successful change the session is logged off. The new
                                // password is taken from user.User.Password and the login is
                                // repeated, with an empty user name in Windows mode. The security
                                // level is refreshed, and the form closes as logged in once the
                                // licence check passes, as after a plain login.
                                user.Logoff();
                                txtPassword.Text = user.User.Password;
                                user.Login((int)UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT == (int)SelectedAuthenticationType ? "" : txtUser.Text, txtPassword.Text, false);
                                user.DataLinksGroup = item;
                                UMAPIOperatingMode securityLevel = new UMAPIOperatingMode();
                                user.CountSecurityLevel = securityLevel.GetSecurityLevel();
                                if (CheckLicensesExpirations())
                                {
                                    isLogged = true;
                                    Close();
                                }
                                return;
                            }
                            else
                            {
                                // Cancelling the change-password dialog logs the session off and
                                // leaves the sign-in form open.
                                user.Logoff();
                            }
                        }
                        catch(Exception mom)
                        {
                            log.ErrorFormat("Exeption in {0}: '{1}'" + Log.GetExceptionLocation(mom), mom.Source, mom.Message);

                            MessageBox.Show((IWin32Window)null, mom.Message, mom.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                }
                // In Windows mode a rejected password is cleared before focus returns to the
                // password box.
                if ((int)UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT == (int)SelectedAuthenticationType)
                {
                    txtPassword.Text = "";
                    txtPassword.Focus();
                }
                txtPassword.Focus();
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Exeption in {0}: '{1}'", exc.Source, exc.Message);
            
                MessageBox.Show(this, exc.Message, exc.Source, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // workgroup list maight changed
            if (m_product == ProductID.XBE || m_product == ProductID.XBESign)
            {
                fenvatec.LoginPreferences preferences = new fenvatec.LoginPreferences();
                if (m_bSite)
                {
                    fillComboBoxSite(preferences.LoadSite());
                    preferences.Load(comboBoxSite);
                }
                preferences.Load(comboBoxSite.Text, txtUser);
                preferences.Load(comboBoxSite.Text, checkBoxAuthenticationType);
                preferences = null;
            }
        }

        /// <summary>
        /// The Windows box takes priority over the online-ID box. With neither checked the reserved
        /// type is returned, which the rest of this form treats as password sign-in. The setter
        /// ignores its value.
        /// </summary>
        private UmapiEnums.UmapiUserAuthenticationType SelectedAuthenticationType
        {
            get
            {
                if (checkBoxAuthenticationType.Checked)
                {
                    return UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT;
                }
                else if (checkBoxSageID.Checked)
                {
                    return UmapiUserAuthenticationType.UMAPI_AUTHTYPE_SageID;
                }
                return UmapiUserAuthenticationType.UMAPI_AUTHTYPE_reserved;
            }
            set
            {
            }
        }
        /// <summary>
        /// Returns true when sign-in may finish. Every subkey under the licence registry key is
        /// loaded as a licence through the COM class. Only the subkey mapped to the current product
        /// (XCS to FORMATS, XBE to XBE, both signature products to PDS, U2 to U2, U2Com to BCP) can
        /// block login. Other licences only add to the XCS warning list.
        /// </summary>
        private bool CheckLicensesExpirations()
        {
            StringBuilder sb            = new StringBuilder();
            StringBuilder sbFinalWarning= new StringBuilder();

            bool bModulesExpired  = false;
            bool bFinalChance     = false;
            bool bLicenceExpired  = false;
            bool isConflictAnyLicenceInvalidAndModulesExpired = false;

            // For XBE this starts true, so a missing XBE subkey still passes. Every other product
            // must find its own subkey to pass. If the registry key is absent, those products
            // always go to the licence panel.
            if (m_product == ProductID.XBE)
            {
                isConflictAnyLicenceInvalidAndModulesExpired = true;
            }
            try
            {
                // The format receives the subkey name as {0} and the days left as {1}.
                string s0145 = resourceManager.GetString("LicenseExpireSoon")  ;

                RegistryKey regLicenseInfo              = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\XRT\LicenseInfo");
                if (regLicenseInfo != null)
                {
                    string[] narrSubKey                 = regLicenseInfo.GetSubKeyNames();
                    foreach(string item in narrSubKey)
                    {
                        bool isCheckingProduct = false;
                        switch (m_product)
                        {
                            case ProductID.XCS:
                                if(item == "FORMATS")
                                {
                                    isCheckingProduct = true;
                                }
                                break;
                            case ProductID.XBE:
                                if(item == "XBE")
                                {
                                    isCheckingProduct = true;
                                }
                                break;
                            case ProductID.XBESign:
                            case ProductID.U2Sign:
                                if(item == "PDS")
                                {
                                    isCheckingProduct = true;
                                }
                                break;
                            case ProductID.U2:
                                if(item == "U2")
                                {
                                    isCheckingProduct = true;
                                }
                                break;
                            case ProductID.U2Com:
                                if(item == "BCP")
                                {
                                    isCheckingProduct = true;
                                }
                                break;
                        }
                        if (isCheckingProduct)
                        {
                            isConflictAnyLicenceInvalidAndModulesExpired = true;
                        }
                        try
                        {
                            XrtProtCOMClass XProt   = new XrtProtCOMClass();
                            XProt.LoadLicense(item);
                            int iDaysToExpireLeft   = XProt.DaysToExpireLeft();
                            // With the threshold of 10, a licence with 7 days left is listed, and
                            // if it is the product's own licence it also triggers the renewal
                            // question.
                            if(iDaysToExpireLeft <= m_iDaysToExpireLeft)
                            {
                                sb.AppendFormat(s0145, item, iDaysToExpireLeft.ToString());
                                sb.AppendLine();
                                bModulesExpired = true;
                                if(isCheckingProduct)
                                {
                                    bFinalChance = true;
                                    sbFinalWarning.AppendFormat(s0145, item, iDaysToExpireLeft.ToString());
                                    sbFinalWarning.AppendLine();
                                }
                            }
                        }
                        catch (COMException COMexc)
                        {
                            // For the product's own licence, one specific COM error code marks it
                            // expired. Any COM error on that licence clears the pass flag, and
                            // every COM error is added to the general warning list.
                            if (COMexc.ErrorCode == -2147216885 && isCheckingProduct)
                            {
                                bLicenceExpired = true;
                                sbFinalWarning.AppendFormat("{0}: " + COMexc.Message, item);
                                sbFinalWarning.AppendLine();
                            }
                            if (isCheckingProduct)
                            {
                                isConflictAnyLicenceInvalidAndModulesExpired = false;
                            }
                            bModulesExpired = true;
                            sb.AppendFormat("{0}: " + COMexc.Message, item);
                            sb.AppendLine();
                        }

                    }
                }

            }
            catch (Exception )
            {
            }
            // XCS only shows the collected warnings. Expiry alone never blocks it, but the pass
            // flag is still checked at the end.
            if (m_product == ProductID.XCS)
            {
                if (bModulesExpired)
                {
                    MessageBox.Show(this, sb.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // An expired own licence shows the final warning and forces the licence panel.
                // isLicenseMandatory stays true, so cancelling there does not log in.
                if (bLicenceExpired)
                {
                    sbFinalWarning.AppendLine();
                    string s0148 = resourceManager.GetString("licenseExpiredMessage");
                    sbFinalWarning.AppendFormat(s0148);

                    MessageBox.Show(this, sbFinalWarning.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    panelLogin.Visible = false;
                    panelLicenseReg.Visible = true;

                    return false;
                }

                else if (bFinalChance)
                {
                    sbFinalWarning.AppendLine();
                    string s0147 = resourceManager.GetString("changeLicenseQuestion");
                    sbFinalWarning.AppendFormat(s0147);

                    if (MessageBox.Show(this, sbFinalWarning.ToString(), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        isLicenseMandatory = false;
                        panelLogin.Visible = false;
                        panelLicenseReg.Visible = true;

                        return false;
                    }
                }
            }

            // A missing or failing own licence sends the user to the licence panel.
            if (!isConflictAnyLicenceInvalidAndModulesExpired)
            {
                panelLogin.Visible = false;
                panelLicenseReg.Visible = true;

                return false;
            }
            return true;
        }
                /*============================================================================*/

        public bool IsLogged
        { 
            // True after any successful path: normal login, Databases mode, password change,
            // optional licence cancel or key registration.
            get
            { 
                return isLogged;
            }

        }
        private void TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Cancel on the licence panel counts as a login for XCS, or when the licence was optional;
        /// otherwise isLogged is left as it was.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (ProductID.XCS == m_product || !isLicenseMandatory)
            {
                isLogged = true;
            }
            Close();
        }
        void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode)
            {
                buttonOK_Click(sender, e);
            }
        }
        /// <summary>
        /// Switches tab stops between the licence fields and the login fields. In login mode two
        /// orders are set: the sections inside panelLogin, then the fields inside panelWorkgroup.
        /// </summary>
        private void SetTabs(bool forLicenseInfo)
        {
            if (forLicenseInfo)
            {
                textBoxCustomer.TabStop = true;
                textBoxSerNum.TabStop = true;
                btnCancel.TabStop = true;
                bntOk.TabStop = true;

                textBoxCustomer.TabIndex = 0;
                textBoxSerNum.TabIndex = 1;
                btnCancel.TabIndex = 2;
                bntOk.TabIndex = 3;

                checkBoxAuthenticationType.TabStop = false;
                txtPassword.TabStop = false;
                txtUser.TabStop = false;
            }
            else
            {
                textBoxCustomer.TabStop = false;
                textBoxSerNum.TabStop = false;
                btnCancel.TabStop = false;
                bntOk.TabStop = false;

                checkBoxAuthenticationType.TabStop = true;
                txtPassword.TabStop = true;
                txtUser.TabStop = true;


                // panelLogin children: mode radios, site box, workgroup section, buttons.
                SetControlsOrder(new Control[]
                {
                    radioButtonAdministration,
                    radioButtonDatabases,
                    panelComboboxSite,
                    panelWorkgroup,
                    panelButtons 
                });

                // panelWorkgroup children: workgroup box, the two authentication boxes, user, then
                // password.
                SetControlsOrder(new Control[]
                {
                    panelComboboxWorkgroup,
                    checkBoxAuthenticationType,
                    checkBoxSageID,
                    panelUser,
                    panelPassword 
                });
            }  
        }
        /// <summary>
        /// Runs after the constructor, so EnableSite must be set before the form is shown. Site
        /// products fill and select sites here, then restore the per-site user and authentication
        /// choice.
        /// </summary>
        private void dlgXCSLogin_Load(object sender, EventArgs e)
        {
            SetTabs(false);
            if (UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT == SelectedAuthenticationType)
            {
                // In Windows mode the user name is fixed, so the cursor starts in the password
                // box.
                txtPassword.Focus();
            }
            if (m_product == ProductID.XBE || m_product == ProductID.XBESign)
            {
                fenvatec.LoginPreferences preferences = new fenvatec.LoginPreferences();
                if (m_bSite)
                {
                    fillComboBoxSite(preferences.LoadSite());
                    preferences.Load(comboBoxSite);

                    preferences.Load(comboBoxSite.Text, txtUser);
                    preferences.Load(comboBoxSite.Text, checkBoxAuthenticationType);
                }
                else
                {
                    // With sites disabled there is a single fixed "Master" site. Per-site
                    // preferences are therefore read and saved under "Master".
                    comboBoxSite.Enabled = false;
                    comboBoxSite.Items.Clear();
                    comboBoxSite.Items.Add("Master");
                    comboBoxSite.Text = "Master";
                    preferences.Load(comboBoxSite.Text, txtUser);
                    preferences.Load(comboBoxSite.Text, checkBoxAuthenticationType);
                }
                preferences = null;
            }
        }


        private void buttonLogin_MouseHover(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
        }
        private void buttonLogin_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        public UmapiEnums.UmapiUserAuthenticationType AuthenticationType
        {
            get
            {
                // Public view of the authentication choice, read from the two check boxes when
                // called.
                return SelectedAuthenticationType;
            }
        }
        /// <summary>
        /// Fills the site box from a semicolon-separated list, skipping empty parts: "A;;B;" gives
        /// A and B. A null list leaves the box empty.
        /// </summary>
        private void fillComboBoxSite(string siteList)
        {
            comboBoxSite.Items.Clear();
            if (siteList != null)
            {
                string[] site = siteList.Split(';');
                foreach (string item in site)
                {
                    if (item.Length > 0)
                    {
                        comboBoxSite.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the workgroup list. A null value is ignored and the list is kept. An empty
        /// array clears it. Otherwise every group is added and the one the database reports for the
        /// logged user is preselected, compared with ==.
        /// </summary>
        public BLEItemDataLinksGroup[]    DataLinksGroups 
        { 
            set
            { 
                log.DebugFormat("set DataLinksGroups");

                if (value != null)
                {
                    // Refilling the list can move focus, so focus is put back on the password box
                    // if it was there before.
                    bool bPasswordFocused = txtPassword.Focused;

                    dataLinksGroups = value;
                    // change workgroup(s) list
                    comboBoxWorgroup.Items.Clear();
                    log.DebugFormat("Workgroups count:{0}", value.Length);
                    if (value.Length != 0)
                    {
                        BLEDatabase DB = BLEDatabase.GetInstance();
                        BLEItemDataLinksGroup     loggedUserDataLinksGroups = DB.DataLinksGroups.GetLoggedUserDataLinksGroup();
                        log.DebugFormat("User workgroup:{0}", loggedUserDataLinksGroups);

                        int iSelectedWorkgroup = -1;
                        for (int index = 0; index < value.Length; index++)
                        {
                            BLEItemDataLinksGroup group = value[index] as BLEItemDataLinksGroup;

                            log.DebugFormat("Add workgroup:{0}", group.Name);

                            comboBoxWorgroup.Items.Add(group);
                            if (group == loggedUserDataLinksGroups)
                            {
                                iSelectedWorkgroup = index;
                            }
                        }

                        if (iSelectedWorkgroup >= 0)
                        {
                            // Setting the selection raises comboBoxWorgroup_SelectedIndexChanged,
                            // which refreshes the credential controls.
                            comboBoxWorgroup.SelectedIndex = iSelectedWorkgroup;
                        }
                    }
                    if (bPasswordFocused)
                    {
                        txtPassword.Focus();
                    }

                }
            }
        }
        public bool EnableSite
        { 
            // Read by the Load handler and by sign-in, so it only affects a form that has not
            // loaded yet.
            get
            {
                return m_bSite;
            }
            set
            {
                m_bSite = value;
            }
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return on key-down anywhere in the form runs the sign-in handler with null
            // arguments, whichever panel is visible. The key then still goes to normal processing.
            if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN) // key-down
            {
                if (keyData == Keys.Return)
                {
                    buttonOK_Click(null, null);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void radioButtonAdministration_CheckedChanged(object sender, EventArgs e)
        {
            // The credential section is usable only in Administration mode. The button caption
            // switches between the sign-in text and the designer caption from the form resources.
            panelWorkgroup.Enabled = radioButtonAdministration.Checked; 
            if (radioButtonAdministration.Checked)
            {
                buttonOK.Text = labelSignIn.Text;
            }
            else
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgGarteRia));
                buttonOK.Text = (string)resources.GetObject("buttonOK.Text");
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching isLogged; it is also the form's CancelButton, so Escape does
            // the same.
            Close();
        }

        private void txtUser_TextChanged(object sender, EventArgs e)
        {
        }
        private void comboBoxWorgroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the chosen workgroup differs from the one the database reports for the logged
            // user, the NT account is moved from the old group to the new one before the controls
            // are refreshed. A failure in the refresh removes the workgroup again.
            BLEDatabase db          = BLEDatabase.GetInstance();

            BLEItemDataLinksGroup wgLogged = db.DataLinksGroups.GetLoggedUserDataLinksGroup();
            BLEItemDataLinksGroup wgSelected = (BLEItemDataLinksGroup) comboBoxWorgroup.SelectedItem;

            if (wgLogged != wgSelected)
            {
                db.DataLinksGroups.MoveNTAccount(user.NTAccount, wgLogged, wgSelected);
            }
            EnableTextControls();
        }

        private void comboBoxSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Restores the workgroup name, user and authentication saved for the newly chosen
            // site. The workgroup is selected only on an exact text match; otherwise the current
            // selection stays.
            fenvatec.LoginPreferences preferences = new fenvatec.LoginPreferences();
            string selectedDataLinksGroup = preferences.LoadText(comboBoxSite.Text, comboBoxWorgroup);
            preferences.Load(comboBoxSite.Text, txtUser);
            preferences.Load(comboBoxSite.Text, checkBoxAuthenticationType);

            if (selectedDataLinksGroup != null)
            {
                int index = comboBoxWorgroup.FindStringExact(selectedDataLinksGroup);
                if (index != -1)
                {
                    comboBoxWorgroup.SelectedIndex = index;
                }
            }
        }
        public bool LoginType
        {
            get
            {
                // True only after the XCS Databases choice.
                return loginTypeDatabase;
            }
        }
        private void SetToolTip(ToolTip toolTip, Control control)
        {
            // The tooltip text is the resource named after the control's Name plus ".ToolTip".
            toolTip.SetToolTip(control, resourceManager.GetString(control.Name + ".ToolTip"));
        }

        public string getSiteName()
        {
            // Products without sites always report "default".
            if (m_product == ProductID.XBE || m_product == ProductID.XBESign)
            {
                return comboBoxSite.Text;
            }
            return "default";
        }
        public string getWorkGroupName()
        {
            return comboBoxWorgroup.Text;
        }
        public string getUserName()
        {
            return txtUser.Text;
        }
        public BLEItemDataLinksGroup GetSelectedWorkgroup()
        {
            // Null when no workgroup is selected.
            return (BLEItemDataLinksGroup)comboBoxWorgroup.SelectedItem;
        }
        #region license


        void btnOk_Click(object sender, EventArgs e)
        {
            // Both fields are trimmed and must be non-empty before a key is registered.
            string sSerialNumber = textBoxSerNum.Text.Trim();
            string sCustomer = textBoxCustomer.Text.Trim();

            if (sSerialNumber.Length == 0 || sCustomer.Length == 0)
            {
                string caption = "Error";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(this, "Fill in empty fields", caption, buttons, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            try
            {
                // On success the dialog closes as logged in. Any failure is shown and both fields
                // are cleared for a new attempt.
                AddLicense();
                isLogged = true;
                this.Close();
            }
            catch (Exception ex)
            {
                string caption = "Error";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(this, ex.Message, caption, buttons, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                ClearData();
            }
        }
        private void AddLicense()
        {
            // Maps the product to its licence name and registry root, the same names the expiry
            // check scans. Both are passed with fixed value names for the machine ids to the COM
            // registration.
            string sProductName = "";
            string sRootKey = "";

            const string MACHINEID = "SerialNumber";
            const string SHORT_MACHINEID = "ShortSerialNumber";

            string serialNumber = textBoxSerNum.Text;
            string customer = textBoxCustomer.Text;
            switch (m_product)
            {
                case ProductID.XCS:
                    sProductName = "FORMATS";
                    sRootKey = @"SOFTWARE\XRT\Common\apifmt";
                    break;
                case ProductID.U2:
                    sProductName = "U2";
                    sRootKey = @"SOFTWARE\XRT\U2\CurrentVersion";
                    break;
                case ProductID.XBESign:
                case ProductID.U2Sign:
                    sProductName = "PDS";
                    sRootKey = @"SOFTWARE\XRT\PDS\Setting";
                    break;
                case ProductID.U2Com:
                    sProductName = "BCP";
                    sRootKey = @"SOFTWARE\XRT\BCP\Setting";
                    break;
            }

            XrtProtCOMClass licProt = new XrtProtCOMClass();
            // Any error from registration reaches the catch in btnOk_Click, so the success message
            // below is shown only after the key is registered.
            licProt.RegisterLicenseKey(sProductName, sRootKey, MACHINEID, SHORT_MACHINEID, serialNumber, customer);
           
                string message  = "Key was successfully added.";
                string caption  = "Information";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Information);

            this.Close();
            
        }
        private void ClearData()
        {
            // Empties both licence fields after a failed registration.
            textBoxSerNum.Text = "";
            textBoxCustomer.Text = "";
        }

        #endregion
        #region Application Button

        #region Group [BannerPanel]
        private void buttonCancel_MouseEnter(object sender, EventArgs e)
        {
            // Shared by the green buttons: hovering adds underline and a hand cursor.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(dlgGarteRia));
            Button btn = (Button)sender;
            btn.Font = new Font(btn.Font, btn.Font.Style | FontStyle.Underline);
            Cursor = Cursors.Hand;
        }

        private void buttonCancel_MouseLeave(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(dlgGarteRia));
            Button btn = (Button)sender;
            // XOR removes the underline that MouseEnter added and restores the default cursor.
            btn.Font = new Font(btn.Font, btn.Font.Style ^ FontStyle.Underline);
            Cursor = Cursors.Default;
        }
        #endregion

        #endregion
    }
}

#pragma warning restore 1591
