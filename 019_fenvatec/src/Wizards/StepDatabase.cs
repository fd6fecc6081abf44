/*
 * Collects connection settings for either an MSSQL or an Oracle target inside a wizard step. One
 * of two panels is shown, chosen by the concrete DatabaseFactory type. Setting DatabaseFactory
 * picks the panel and the DatabaseUI stored in that panel's Tag. OnEnter and OnLeave delegate to
 * that UI, which calls OnEnterMSSQL or OnEnterOracle and rebuilds a DatabaseProperties object from
 * the controls on every property get. Four step actions registered with the wizard call back into
 * the connection-test and model-version methods. The MSSQL helpers open a DBA connection through
 * the factory to fill the lists of databases, owners, users and collations, and close it in
 * finally blocks. DatabaseFactory must be assigned before OnEnter, because databaseUI stays null
 * until then.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using MibeVio.Database;
using fenvatec.Controls;

#endregion

namespace fenvatec.Wizards
{
	/// <summary>
	/// Wizard page whose visible panel, data mapping and enabled actions all follow from the
	/// DatabaseFactory assigned to it.
	/// </summary>
	public class StepDatabase : Step
	{
		#region Fields

		private Panel panelMSSQL;
		private Label labelSQLDatabaseName;
		private Label labelSQLServerName;
		private Label labelMSSQL;
		private Panel panelOracle;
		private Label labelOracleServerName;
		private Label labelOracle;
		private IContainer components;
		private Panel panelMSSQLDatabase;
		/// <summary>
		/// Maps a factory type's FullName to the panel that edits its settings. The DatabaseFactory
		/// setter looks panels up by GetType().FullName, so only the exact types registered in the
		/// constructor are found.
		/// </summary>
		private Hashtable databaseFactoryPanels;
		private Label labelMSSQLDBACredentials;
		private Panel panelMSSQLDBACredentials;
		private RadioButton radioButtonMSSQLTrustedConnection;
		private RadioButton radioButtonMSSQLDBA;
		private Panel panelMSSQLDBA;
		private Label labelMSSQLDBAUserName;
		private Label labelMSSQLDBAUserPassword;
		private CheckBox checkBoxMSSQLEmptyPassword;
		private CheckBox checkBoxMSSQLDBOTrustedConnection;
		private CheckBox checkBoxMSSQLUserTrustedConnection;
		/// <summary>
		/// Backing field of DatabaseFactory. Write it through the property so that the panel and
		/// databaseUI are switched along with it.
		/// </summary>
		private DatabaseFactory databaseFactory;
		private TextBoxMandatory textBoxMandatoryMSSQLDBAPassword;
		private TextBoxMandatory textBoxMandatoryMSSQLDBAName;
		/// <summary>
		/// The UI strategy of the visible panel, copied from that panel's Tag by the
		/// DatabaseFactory setter. It is null until a non-null factory is assigned, and OnEnter,
		/// OnLeave and most handlers dereference it.
		/// </summary>
		public DatabaseUI databaseUI;
		private Panel panelOracleServices;
		private Panel panelOracleServicesLeft;
		private Panel panelOracleServicesRight;
		private ListBox listBoxOracleServices;
		private Label labelOracleDBA;
		private Panel panelOracleDBA;
		private Panel panelOracleDBALeft;
		private Panel panelOracleDBAName;
		private Label labelOracleDBAName;
		private TextBoxMandatory textBoxMandatoryOracleDBAName;
		private Panel panelOracleDBAPassword;
		private Label labelOracleDBAPassword;
		private TextBoxMandatory textBoxMandatoryOracleDBAPassword;
		private Label labelOracleDBO;
		private Panel panelOracleDBO;
		private Panel panel1;
		private Label labelOracleDBOName;
		private Label labelOracleDBOPassword;
		private Panel panelOracleDBARight;
		private TextBoxMandatory textBoxMandatoryOracleDBOPassword;
		private Panel panelOracleSchemaAttachement;
		private Panel panelOracleSchemaName;
		private ComboBoxMandatory comboBoxMandatoryOracleSchemaName;
		private TextBoxMandatory textBoxMandatoryOracleSchemaName;
		private Panel panelMSSQLDBAMarginLeft;
		private Panel panelMSSQLServerName;
		private LinkLabel linkLabelRefreshListSQLServers;
		private LinkLabel linkLabelDatabaseProperties;
		private ComboBoxMandatory comboBoxMandatorySQLServerName;
		private Panel panelMSSQLServerNameMarginLeft;
		private Panel panelMSSQLDBACredentialsMarginLeft;
		private Panel panelMSSQLDatabaseMarginLeft;
		private Panel panelMSSQLDatabaseDBO;
		private Panel panelMSSQLDatabaseDBOMarginLeft;
		private Label labelMSSQLDBOName;
		private Label labelMSSQLDBOPassword;
		private RadioButton radioButtonMSSQLSelectDatabase;
		private RadioButton radioButtonMSSQLCreateDatabase;
		private Panel panelMSSQLDatabaseName;
		private Panel panelMSSQLDatabaseNameMarginLeft;
		private Label labelMSSQLDatabaseName;
		private Panel panelMSSQLDatabaseNameControl;
		private TextBoxMandatory textBoxMandatoryMSSQLDatabaseName;
		private ComboBoxMandatory comboBoxMandatorySQLDatabase;
		private Panel panelMSSQLDatabaseProperties;
		private Panel panelMSSQLDatabasePropertiesMarginLeft2;
		private Label label1;
		private TextBoxMandatory textBoxMandatoryMSSQLDBOPassword;
		private ComboBox comboBoxMSSQLCollationStrings;
		private ComboBoxMandatory comboBoxMandatoryMSSQLDBOName;
		/// <summary>
		/// Created once in the constructor and re-registered with the wizard on every OnEnterMSSQL
		/// or OnEnterOracle. The hide and show calls elsewhere refer to these same instances.
		/// </summary>
		private StepActionTestConnectionDBA stepActionTestConnectionDBA;
		private StepActionTestConnectionDBO stepActionTestConnectionDBO;
		private StepActionTestConnectionUser stepActionTestConnectionUser;
		private StepActionSetModelVersion stepActionSetModelVersion;
		private CheckBox checkBoxOracleOperatingMode;
		private Label labelMSSQLModelVersion;
		/// <summary>
		/// Set through the write-only ConnectionString property. On the next enter it pre-fills the
		/// server and database or schema and disables the create options. OnLeave nulls it, so it
		/// affects only one visit.
		/// </summary>
		private XrtDsIniConnectionString connectionString;
		/// <summary>
		/// The designer text of labelMSSQLModelVersion, kept as a format string: {0} receives the
		/// upper-cased model prefix and {1} the version.
		/// </summary>
		private string labelMSSQLModelVersionFormat;
		private Label labelOracleModelVersion;
		/// <summary>
		/// Same role as labelMSSQLModelVersionFormat, for labelOracleModelVersion.
		/// </summary>
		private string labelOracleModelVersionFormat;
		private Panel panelRadioButtonsOracleSelectSchema;
		private Panel panelRadioButtonsOracleSelectSchemaLeft;
		private RadioButton radioButtonOracleSelectSchema;
		private RadioButton radioButtonOracleCreateSchema;
		private Panel panelMSSQLDatabaseUser;
		private TextBoxMandatory textBoxMandatoryMSSQLUserPassword;
		private Label labelMSSQLUserPassword;
		private ComboBoxMandatory comboBoxMandatoryMSSQLUserName;
		private Label labelMSSQLUserName;
		private Panel panelMSSQLDatabaseUserMarginLeft;
		private Panel panelOracleUsers;
		private TextBoxMandatory textBoxMandatoryUsersPassword;
		private Label labelOracleUsersPassword;
		private ComboBoxMandatory comboBoxMandatoryOracleUsersLogin;
		private Label labelOracleUsersLogin;
		/// <summary>
		/// True only while comboBoxMandatorySQLDatabase_DropDown rebuilds the database list.
		/// comboBoxMandatorySQLDatabase_SelectedValueChanged checks it so that the rebuild does not
		/// run its four database queries.
		/// </summary>
		private bool buildDatabasesListInProgress;
		private CheckBox checkBoxMSSQLAvalGroup;
		private CheckBox checkBoxMSSQLUseODBC;
		private CheckBox checkBoxMSSQLDBContained;
		/// <summary>
		/// These four fields hold the DBO and user name and password that were present when a
		/// LoginSecure checkbox blanked them, so unchecking the box restores what was typed.
		/// </summary>
		private string m_strMemDboName = "";
		private string m_strMemDboPwd = "";
		private string m_strMemUserName = "";
		private string m_strMemUserPwd = "";

		/// <summary>
		/// Used in this class only by TestIsSysadmin, to write the result message at debug level.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		/// <summary>
		/// Holds the designer caption as a format string; the constructor formats it with an empty
		/// string as argument {0}.
		/// </summary>
		public string CaptionFormat = "";
		
		#region Ctor.

		/// <summary>
		/// InitializeComponent must run first, because every later statement reads controls that it
		/// creates.
		/// </summary>
		public StepDatabase() : base()
		{
			// This call is required by the Windows Control Designer.
			InitializeComponent();

			// Store original caption
			CaptionFormat = this.Caption;
			// Fills any {0} placeholder with nothing, so a caption such as "Database {0}" is shown
			// as "Database ".
			this.Caption = String.Format(this.CaptionFormat, "");

			// Initialize panels items
			this.databaseFactoryPanels = new Hashtable();
			// Six Oracle factory types share panelOracle and nine MSSQL types share panelMSSQL. A
			// new factory type needs an entry here, or the DatabaseFactory setter gets a null
			// panel.
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle9).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle10).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle11).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle12).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle18).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryOracle19).FullName] = this.panelOracle;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2000).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2005).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2008).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2012).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2014).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2016).FullName] = this.panelMSSQL;
			this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2017).FullName] = this.panelMSSQL;
            this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2019).FullName] = this.panelMSSQL;
            this.databaseFactoryPanels[typeof(DatabaseFactoryMSSQL2022).FullName] = this.panelMSSQL;

            // Initialize database UIs
            this.panelMSSQL.Tag = new DatabaseUIMSSQL(this);
			// Each panel carries exactly one DatabaseUI, so switching between factories of the
			// same family reuses the same UI object.
			this.panelOracle.Tag = new DatabaseUIOracle(this);
			
			// Reset default values
			foreach (DictionaryEntry entry in this.databaseFactoryPanels)
			{
				((Panel)entry.Value).Visible = false;
			}
			// Masks both password boxes. textBoxMandatoryOracleDBAPassword is masked later, in
			// OnEnterOracle.
			this.textBoxMandatoryMSSQLDBAPassword.PasswordChar = '*';
			this.textBoxMandatoryOracleDBOPassword.PasswordChar = '*';

			// Hook controls
			this.textBoxMandatoryMSSQLDatabaseName.TextChanged += new EventHandler(textBoxMandatoryMSSQLDatabaseName_TextChanged);
			
			// MSSQL specific updates
			this.panelMSSQLDBA.Enabled = radioButtonMSSQLDBA.Checked;
			// Syncs the initial enabled state with the checkbox, because
			// checkBoxMSSQLEmptyPassword_CheckedChanged runs only when the box changes.
			this.textBoxMandatoryMSSQLDBAPassword.Enabled = this.checkBoxMSSQLEmptyPassword.Checked == false;

			// Action on test connection button
            this.stepActionTestConnectionDBA = new StepActionTestConnectionDBA(this);
            this.stepActionTestConnectionDBO = new StepActionTestConnectionDBO(this);
            this.stepActionTestConnectionUser = new StepActionTestConnectionUser(this);
            this.stepActionSetModelVersion = new StepActionSetModelVersion(this);

			// Initialize controls
			this.textBoxMandatoryOracleDBOPassword.CharacterCasing = CharacterCasing.Normal;

			// Register current model version format of labels.
			this.labelMSSQLModelVersionFormat = this.labelMSSQLModelVersion.Text;
			this.labelMSSQLModelVersion.Text = "";
			this.labelOracleModelVersionFormat = this.labelOracleModelVersion.Text;
			this.labelOracleModelVersion.Text = "";

            // Restores the server-name combo from user preferences. OnLeave saves it back with the
            // same class.
            UserPreferences uPref = new UserPreferences();
            uPref.Load(comboBoxMandatorySQLServerName);
        }

		#endregion 
		
		#region Private properties

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on an explicit Dispose, not on finalization. The
			// base class is called in both cases.
			if( disposing && 
				this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepDatabase));
			this.panelMSSQL = new System.Windows.Forms.Panel();
			this.panelMSSQLDatabase = new System.Windows.Forms.Panel();
			this.checkBoxMSSQLAvalGroup = new System.Windows.Forms.CheckBox();
			this.checkBoxMSSQLUseODBC = new System.Windows.Forms.CheckBox();
			this.panelMSSQLDatabaseUser = new System.Windows.Forms.Panel();
			this.textBoxMandatoryMSSQLUserPassword = new fenvatec.Controls.TextBoxMandatory();
			this.labelMSSQLUserPassword = new System.Windows.Forms.Label();
			this.comboBoxMandatoryMSSQLUserName = new fenvatec.Controls.ComboBoxMandatory();
			this.labelMSSQLUserName = new System.Windows.Forms.Label();
			this.panelMSSQLDatabaseUserMarginLeft = new System.Windows.Forms.Panel();
			this.panelMSSQLDatabaseProperties = new System.Windows.Forms.Panel();
			this.checkBoxMSSQLDBContained = new System.Windows.Forms.CheckBox();
			this.comboBoxMSSQLCollationStrings = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelMSSQLDatabasePropertiesMarginLeft2 = new System.Windows.Forms.Panel();
			this.panelMSSQLDatabaseDBO = new System.Windows.Forms.Panel();
			this.textBoxMandatoryMSSQLDBOPassword = new fenvatec.Controls.TextBoxMandatory();
			this.labelMSSQLDBOPassword = new System.Windows.Forms.Label();
			this.comboBoxMandatoryMSSQLDBOName = new fenvatec.Controls.ComboBoxMandatory();
			this.labelMSSQLDBOName = new System.Windows.Forms.Label();
			this.panelMSSQLDatabaseDBOMarginLeft = new System.Windows.Forms.Panel();
			this.panelMSSQLDatabaseName = new System.Windows.Forms.Panel();
			this.labelMSSQLModelVersion = new System.Windows.Forms.Label();
			this.panelMSSQLDatabaseNameControl = new System.Windows.Forms.Panel();
			this.comboBoxMandatorySQLDatabase = new fenvatec.Controls.ComboBoxMandatory();
			this.textBoxMandatoryMSSQLDatabaseName = new fenvatec.Controls.TextBoxMandatory();
			this.labelMSSQLDatabaseName = new System.Windows.Forms.Label();
			this.panelMSSQLDatabaseNameMarginLeft = new System.Windows.Forms.Panel();
			this.radioButtonMSSQLCreateDatabase = new System.Windows.Forms.RadioButton();
			this.radioButtonMSSQLSelectDatabase = new System.Windows.Forms.RadioButton();
			this.panelMSSQLDatabaseMarginLeft = new System.Windows.Forms.Panel();
			this.labelSQLDatabaseName = new System.Windows.Forms.Label();
			this.panelMSSQLDBACredentials = new System.Windows.Forms.Panel();
			this.panelMSSQLDBA = new System.Windows.Forms.Panel();
			this.checkBoxMSSQLEmptyPassword = new System.Windows.Forms.CheckBox();
			this.checkBoxMSSQLDBOTrustedConnection = new System.Windows.Forms.CheckBox();
			this.checkBoxMSSQLUserTrustedConnection = new System.Windows.Forms.CheckBox();
			this.textBoxMandatoryMSSQLDBAPassword = new fenvatec.Controls.TextBoxMandatory();
			this.textBoxMandatoryMSSQLDBAName = new fenvatec.Controls.TextBoxMandatory();
			this.labelMSSQLDBAUserPassword = new System.Windows.Forms.Label();
			this.labelMSSQLDBAUserName = new System.Windows.Forms.Label();
			this.panelMSSQLDBAMarginLeft = new System.Windows.Forms.Panel();
			this.radioButtonMSSQLDBA = new System.Windows.Forms.RadioButton();
			this.radioButtonMSSQLTrustedConnection = new System.Windows.Forms.RadioButton();
			this.panelMSSQLDBACredentialsMarginLeft = new System.Windows.Forms.Panel();
			this.labelMSSQLDBACredentials = new System.Windows.Forms.Label();
			this.panelMSSQLServerName = new System.Windows.Forms.Panel();
			this.linkLabelRefreshListSQLServers = new System.Windows.Forms.LinkLabel();
			this.linkLabelDatabaseProperties = new System.Windows.Forms.LinkLabel();
			this.comboBoxMandatorySQLServerName = new fenvatec.Controls.ComboBoxMandatory();
			this.panelMSSQLServerNameMarginLeft = new System.Windows.Forms.Panel();
			this.labelSQLServerName = new System.Windows.Forms.Label();
			this.labelMSSQL = new System.Windows.Forms.Label();
			this.panelOracle = new System.Windows.Forms.Panel();
			this.panelOracleDBO = new System.Windows.Forms.Panel();
			this.panelOracleUsers = new System.Windows.Forms.Panel();
			this.textBoxMandatoryUsersPassword = new fenvatec.Controls.TextBoxMandatory();
			this.labelOracleUsersPassword = new System.Windows.Forms.Label();
			this.comboBoxMandatoryOracleUsersLogin = new fenvatec.Controls.ComboBoxMandatory();
			this.labelOracleUsersLogin = new System.Windows.Forms.Label();
			this.panelOracleSchemaAttachement = new System.Windows.Forms.Panel();
			this.panelOracleDBARight = new System.Windows.Forms.Panel();
			this.textBoxMandatoryOracleDBOPassword = new fenvatec.Controls.TextBoxMandatory();
			this.labelOracleDBOPassword = new System.Windows.Forms.Label();
			this.panelOracleSchemaName = new System.Windows.Forms.Panel();
			this.textBoxMandatoryOracleSchemaName = new fenvatec.Controls.TextBoxMandatory();
			this.comboBoxMandatoryOracleSchemaName = new fenvatec.Controls.ComboBoxMandatory();
			this.labelOracleDBOName = new System.Windows.Forms.Label();
			this.panelRadioButtonsOracleSelectSchema = new System.Windows.Forms.Panel();
			this.panelRadioButtonsOracleSelectSchemaLeft = new System.Windows.Forms.Panel();
			this.radioButtonOracleCreateSchema = new System.Windows.Forms.RadioButton();
			this.radioButtonOracleSelectSchema = new System.Windows.Forms.RadioButton();
			this.labelOracleModelVersion = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelOracleDBO = new System.Windows.Forms.Label();
			this.panelOracleDBA = new System.Windows.Forms.Panel();
			this.panelOracleDBAPassword = new System.Windows.Forms.Panel();
			this.textBoxMandatoryOracleDBAPassword = new fenvatec.Controls.TextBoxMandatory();
			this.labelOracleDBAPassword = new System.Windows.Forms.Label();
			this.panelOracleDBAName = new System.Windows.Forms.Panel();
			this.textBoxMandatoryOracleDBAName = new fenvatec.Controls.TextBoxMandatory();
			this.labelOracleDBAName = new System.Windows.Forms.Label();
			this.panelOracleDBALeft = new System.Windows.Forms.Panel();
			this.labelOracleDBA = new System.Windows.Forms.Label();
			this.panelOracleServices = new System.Windows.Forms.Panel();
			this.listBoxOracleServices = new System.Windows.Forms.ListBox();
			this.panelOracleServicesRight = new System.Windows.Forms.Panel();
			this.panelOracleServicesLeft = new System.Windows.Forms.Panel();
			this.checkBoxOracleOperatingMode = new System.Windows.Forms.CheckBox();
			this.labelOracle = new System.Windows.Forms.Label();
			this.labelOracleServerName = new System.Windows.Forms.Label();
			this.panelMSSQL.SuspendLayout();
			this.panelMSSQLDatabase.SuspendLayout();
			this.panelMSSQLDatabaseUser.SuspendLayout();
			this.panelMSSQLDatabaseProperties.SuspendLayout();
			this.panelMSSQLDatabaseDBO.SuspendLayout();
			this.panelMSSQLDatabaseName.SuspendLayout();
			this.panelMSSQLDatabaseNameControl.SuspendLayout();
			this.panelMSSQLDBACredentials.SuspendLayout();
			this.panelMSSQLDBA.SuspendLayout();
			this.panelMSSQLServerName.SuspendLayout();
			this.panelOracle.SuspendLayout();
			this.panelOracleDBO.SuspendLayout();
			this.panelOracleUsers.SuspendLayout();
			this.panelOracleSchemaAttachement.SuspendLayout();
			this.panelOracleSchemaName.SuspendLayout();
			this.panelRadioButtonsOracleSelectSchema.SuspendLayout();
			this.panelRadioButtonsOracleSelectSchemaLeft.SuspendLayout();
			this.panelOracleDBA.SuspendLayout();
			this.panelOracleDBAPassword.SuspendLayout();
			this.panelOracleDBAName.SuspendLayout();
			this.panelOracleServices.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMSSQL
			// 
			resources.ApplyResources(this.panelMSSQL, "panelMSSQL");
			this.panelMSSQL.Controls.Add(this.panelMSSQLDatabase);
			this.panelMSSQL.Controls.Add(this.labelSQLDatabaseName);
			this.panelMSSQL.Controls.Add(this.panelMSSQLDBACredentials);
			this.panelMSSQL.Controls.Add(this.labelMSSQLDBACredentials);
			this.panelMSSQL.Controls.Add(this.panelMSSQLServerName);
			this.panelMSSQL.Controls.Add(this.labelSQLServerName);
			this.panelMSSQL.Controls.Add(this.labelMSSQL);
			this.panelMSSQL.Name = "panelMSSQL";
			// 
			// panelMSSQLDatabase
			// 
			resources.ApplyResources(this.panelMSSQLDatabase, "panelMSSQLDatabase");
			this.panelMSSQLDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMSSQLDatabase.Controls.Add(this.checkBoxMSSQLAvalGroup);
			this.panelMSSQLDatabase.Controls.Add(this.checkBoxMSSQLUseODBC);
			this.panelMSSQLDatabase.Controls.Add(this.panelMSSQLDatabaseUser);
			this.panelMSSQLDatabase.Controls.Add(this.panelMSSQLDatabaseProperties);
			this.panelMSSQLDatabase.Controls.Add(this.panelMSSQLDatabaseDBO);
			this.panelMSSQLDatabase.Controls.Add(this.panelMSSQLDatabaseName);
			this.panelMSSQLDatabase.Controls.Add(this.radioButtonMSSQLCreateDatabase);
			this.panelMSSQLDatabase.Controls.Add(this.radioButtonMSSQLSelectDatabase);
			this.panelMSSQLDatabase.Controls.Add(this.panelMSSQLDatabaseMarginLeft);
			this.panelMSSQLDatabase.Name = "panelMSSQLDatabase";
			// 
			// checkBoxMSSQLAvalGroup
			// 
			resources.ApplyResources(this.checkBoxMSSQLAvalGroup, "checkBoxMSSQLAvalGroup");
			this.checkBoxMSSQLAvalGroup.Name = "checkBoxMSSQLAvalGroup";
			this.checkBoxMSSQLAvalGroup.CheckedChanged += new System.EventHandler(this.checkBoxMSSQLAvalGroup_CheckedChanged);
			// 
			// checkBoxMSSQLUseODBC
			// 
			resources.ApplyResources(this.checkBoxMSSQLUseODBC, "checkBoxMSSQLUseODBC");
			this.checkBoxMSSQLUseODBC.Name = "checkBoxMSSQLUseODBC";
			// 
			// panelMSSQLDatabaseUser
			// 
			this.panelMSSQLDatabaseUser.Controls.Add(this.checkBoxMSSQLUserTrustedConnection);
			this.panelMSSQLDatabaseUser.Controls.Add(this.textBoxMandatoryMSSQLUserPassword);
			this.panelMSSQLDatabaseUser.Controls.Add(this.labelMSSQLUserPassword);
			this.panelMSSQLDatabaseUser.Controls.Add(this.comboBoxMandatoryMSSQLUserName);
			this.panelMSSQLDatabaseUser.Controls.Add(this.labelMSSQLUserName);
			this.panelMSSQLDatabaseUser.Controls.Add(this.panelMSSQLDatabaseUserMarginLeft);
			resources.ApplyResources(this.panelMSSQLDatabaseUser, "panelMSSQLDatabaseUser");
			this.panelMSSQLDatabaseUser.Name = "panelMSSQLDatabaseUser";
			// 
			// checkBoxMSSQLUserTrustedConnection
			// 
			resources.ApplyResources(this.checkBoxMSSQLUserTrustedConnection, "checkBoxMSSQLUserTrustedConnection");
			this.checkBoxMSSQLUserTrustedConnection.Name = "checkBoxMSSQLUserTrustedConnection";
			this.checkBoxMSSQLUserTrustedConnection.CheckedChanged += new System.EventHandler(this.checkBoxMSSQLUserTrustedConnection_CheckedChanged);
			// 
			// textBoxMandatoryMSSQLUserPassword
			// 
			this.textBoxMandatoryMSSQLUserPassword.BackColor = System.Drawing.Color.White;
			this.textBoxMandatoryMSSQLUserPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryMSSQLUserPassword, "textBoxMandatoryMSSQLUserPassword");
			this.textBoxMandatoryMSSQLUserPassword.MaxLength = 0;
			this.textBoxMandatoryMSSQLUserPassword.Name = "textBoxMandatoryMSSQLUserPassword";
			this.textBoxMandatoryMSSQLUserPassword.PasswordChar = '*';
			this.textBoxMandatoryMSSQLUserPassword.Regex = null;
			// 
			// labelMSSQLUserPassword
			// 
			resources.ApplyResources(this.labelMSSQLUserPassword, "labelMSSQLUserPassword");
			this.labelMSSQLUserPassword.Name = "labelMSSQLUserPassword";
			// 
			// comboBoxMandatoryMSSQLUserName
			// 
			this.comboBoxMandatoryMSSQLUserName.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.comboBoxMandatoryMSSQLUserName, "comboBoxMandatoryMSSQLUserName");
			this.comboBoxMandatoryMSSQLUserName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBoxMandatoryMSSQLUserName.MaxLength = 0;
			this.comboBoxMandatoryMSSQLUserName.Name = "comboBoxMandatoryMSSQLUserName";
			this.comboBoxMandatoryMSSQLUserName.Regex = null;
			this.comboBoxMandatoryMSSQLUserName.SelectedIndex = -1;
			this.comboBoxMandatoryMSSQLUserName.Sorted = false;
			// 
			// labelMSSQLUserName
			// 
			resources.ApplyResources(this.labelMSSQLUserName, "labelMSSQLUserName");
			this.labelMSSQLUserName.Name = "labelMSSQLUserName";
			// 
			// panelMSSQLDatabaseUserMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDatabaseUserMarginLeft, "panelMSSQLDatabaseUserMarginLeft");
			this.panelMSSQLDatabaseUserMarginLeft.Name = "panelMSSQLDatabaseUserMarginLeft";
			// 
			// panelMSSQLDatabaseProperties
			// 
			this.panelMSSQLDatabaseProperties.Controls.Add(this.linkLabelDatabaseProperties);
			this.panelMSSQLDatabaseProperties.Controls.Add(this.checkBoxMSSQLDBContained);
			this.panelMSSQLDatabaseProperties.Controls.Add(this.comboBoxMSSQLCollationStrings);
			this.panelMSSQLDatabaseProperties.Controls.Add(this.label1);
			this.panelMSSQLDatabaseProperties.Controls.Add(this.panelMSSQLDatabasePropertiesMarginLeft2);
			resources.ApplyResources(this.panelMSSQLDatabaseProperties, "panelMSSQLDatabaseProperties");
			this.panelMSSQLDatabaseProperties.Name = "panelMSSQLDatabaseProperties";
			// 
			// linkLabelDatabaseProperties
			// 
			resources.ApplyResources(this.linkLabelDatabaseProperties, "linkLabelDatabaseProperties");
			this.linkLabelDatabaseProperties.LinkColor = System.Drawing.Color.Black;
			this.linkLabelDatabaseProperties.Name = "linkLabelDatabaseProperties";
			this.linkLabelDatabaseProperties.TabStop = true;
			this.linkLabelDatabaseProperties.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDatabaseProperties_LinkClicked);
			// 
			// checkBoxMSSQLDBContained
			// 
			resources.ApplyResources(this.checkBoxMSSQLDBContained, "checkBoxMSSQLDBContained");
			this.checkBoxMSSQLDBContained.Name = "checkBoxMSSQLDBContained";
			this.checkBoxMSSQLDBContained.UseVisualStyleBackColor = true;
			this.checkBoxMSSQLDBContained.CheckedChanged += new System.EventHandler(this.checkBoxMSSQLDBContained_CheckedChanged);
			// 
			// comboBoxMSSQLCollationStrings
			// 
			resources.ApplyResources(this.comboBoxMSSQLCollationStrings, "comboBoxMSSQLCollationStrings");
			this.comboBoxMSSQLCollationStrings.Name = "comboBoxMSSQLCollationStrings";
			this.comboBoxMSSQLCollationStrings.DropDown += new System.EventHandler(this.comboBoxMSSQLCollationStrings_DropDown);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// panelMSSQLDatabasePropertiesMarginLeft2
			// 
			resources.ApplyResources(this.panelMSSQLDatabasePropertiesMarginLeft2, "panelMSSQLDatabasePropertiesMarginLeft2");
			this.panelMSSQLDatabasePropertiesMarginLeft2.Name = "panelMSSQLDatabasePropertiesMarginLeft2";
			// 
			// panelMSSQLDatabaseDBO
			// 
			this.panelMSSQLDatabaseDBO.Controls.Add(this.checkBoxMSSQLDBOTrustedConnection);
			this.panelMSSQLDatabaseDBO.Controls.Add(this.textBoxMandatoryMSSQLDBOPassword);
			this.panelMSSQLDatabaseDBO.Controls.Add(this.labelMSSQLDBOPassword);
			this.panelMSSQLDatabaseDBO.Controls.Add(this.comboBoxMandatoryMSSQLDBOName);
			this.panelMSSQLDatabaseDBO.Controls.Add(this.labelMSSQLDBOName);
			this.panelMSSQLDatabaseDBO.Controls.Add(this.panelMSSQLDatabaseDBOMarginLeft);
			resources.ApplyResources(this.panelMSSQLDatabaseDBO, "panelMSSQLDatabaseDBO");
			this.panelMSSQLDatabaseDBO.Name = "panelMSSQLDatabaseDBO";
			// 
			// checkBoxMSSQLDBOTrustedConnection
			// 
			resources.ApplyResources(this.checkBoxMSSQLDBOTrustedConnection, "checkBoxMSSQLDBOTrustedConnection");
			this.checkBoxMSSQLDBOTrustedConnection.Name = "checkBoxMSSQLDBOTrustedConnection";
			this.checkBoxMSSQLDBOTrustedConnection.CheckedChanged += new System.EventHandler(this.checkBoxMSSQLDBOTrustedConnection_CheckedChanged);
			// 
			// textBoxMandatoryMSSQLDBOPassword
			// 
			this.textBoxMandatoryMSSQLDBOPassword.BackColor = System.Drawing.Color.White;
			this.textBoxMandatoryMSSQLDBOPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryMSSQLDBOPassword, "textBoxMandatoryMSSQLDBOPassword");
			this.textBoxMandatoryMSSQLDBOPassword.MaxLength = 0;
			this.textBoxMandatoryMSSQLDBOPassword.Name = "textBoxMandatoryMSSQLDBOPassword";
			this.textBoxMandatoryMSSQLDBOPassword.PasswordChar = '*';
			this.textBoxMandatoryMSSQLDBOPassword.Regex = null;
			this.textBoxMandatoryMSSQLDBOPassword.Load += new System.EventHandler(this.textBoxMandatoryMSSQLDBOPassword_Load);
			// 
			// labelMSSQLDBOPassword
			// 
			resources.ApplyResources(this.labelMSSQLDBOPassword, "labelMSSQLDBOPassword");
			this.labelMSSQLDBOPassword.Name = "labelMSSQLDBOPassword";
			// 
			// comboBoxMandatoryMSSQLDBOName
			// 
			this.comboBoxMandatoryMSSQLDBOName.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.comboBoxMandatoryMSSQLDBOName, "comboBoxMandatoryMSSQLDBOName");
			this.comboBoxMandatoryMSSQLDBOName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBoxMandatoryMSSQLDBOName.MaxLength = 0;
			this.comboBoxMandatoryMSSQLDBOName.Name = "comboBoxMandatoryMSSQLDBOName";
			this.comboBoxMandatoryMSSQLDBOName.Regex = null;
			this.comboBoxMandatoryMSSQLDBOName.SelectedIndex = -1;
			this.comboBoxMandatoryMSSQLDBOName.Sorted = false;
			// 
			// labelMSSQLDBOName
			// 
			resources.ApplyResources(this.labelMSSQLDBOName, "labelMSSQLDBOName");
			this.labelMSSQLDBOName.Name = "labelMSSQLDBOName";
			// 
			// panelMSSQLDatabaseDBOMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDatabaseDBOMarginLeft, "panelMSSQLDatabaseDBOMarginLeft");
			this.panelMSSQLDatabaseDBOMarginLeft.Name = "panelMSSQLDatabaseDBOMarginLeft";
			// 
			// panelMSSQLDatabaseName
			// 
			this.panelMSSQLDatabaseName.Controls.Add(this.labelMSSQLModelVersion);
			this.panelMSSQLDatabaseName.Controls.Add(this.panelMSSQLDatabaseNameControl);
			this.panelMSSQLDatabaseName.Controls.Add(this.labelMSSQLDatabaseName);
			this.panelMSSQLDatabaseName.Controls.Add(this.panelMSSQLDatabaseNameMarginLeft);
			resources.ApplyResources(this.panelMSSQLDatabaseName, "panelMSSQLDatabaseName");
			this.panelMSSQLDatabaseName.Name = "panelMSSQLDatabaseName";
			// 
			// labelMSSQLModelVersion
			// 
			resources.ApplyResources(this.labelMSSQLModelVersion, "labelMSSQLModelVersion");
			this.labelMSSQLModelVersion.Name = "labelMSSQLModelVersion";
			this.labelMSSQLModelVersion.Click += new System.EventHandler(this.labelOracleModelVersion_Click);
			// 
			// panelMSSQLDatabaseNameControl
			// 
			this.panelMSSQLDatabaseNameControl.Controls.Add(this.comboBoxMandatorySQLDatabase);
			this.panelMSSQLDatabaseNameControl.Controls.Add(this.textBoxMandatoryMSSQLDatabaseName);
			resources.ApplyResources(this.panelMSSQLDatabaseNameControl, "panelMSSQLDatabaseNameControl");
			this.panelMSSQLDatabaseNameControl.Name = "panelMSSQLDatabaseNameControl";
			// 
			// comboBoxMandatorySQLDatabase
			// 
			resources.ApplyResources(this.comboBoxMandatorySQLDatabase, "comboBoxMandatorySQLDatabase");
			this.comboBoxMandatorySQLDatabase.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatorySQLDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBoxMandatorySQLDatabase.MaxLength = 0;
			this.comboBoxMandatorySQLDatabase.Name = "comboBoxMandatorySQLDatabase";
			this.comboBoxMandatorySQLDatabase.Regex = null;
			this.comboBoxMandatorySQLDatabase.SelectedIndex = -1;
			this.comboBoxMandatorySQLDatabase.Sorted = false;
			this.comboBoxMandatorySQLDatabase.DropDown += new System.EventHandler(this.comboBoxMandatorySQLDatabase_DropDown);
			this.comboBoxMandatorySQLDatabase.Enabled = true;
			// 
			// textBoxMandatoryMSSQLDatabaseName
			// 
			this.textBoxMandatoryMSSQLDatabaseName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryMSSQLDatabaseName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryMSSQLDatabaseName, "textBoxMandatoryMSSQLDatabaseName");
			this.textBoxMandatoryMSSQLDatabaseName.MaxLength = 0;
			this.textBoxMandatoryMSSQLDatabaseName.Name = "textBoxMandatoryMSSQLDatabaseName";
			this.textBoxMandatoryMSSQLDatabaseName.PasswordChar = '\0';
			this.textBoxMandatoryMSSQLDatabaseName.Regex = null;
			// 
			// labelMSSQLDatabaseName
			// 
			resources.ApplyResources(this.labelMSSQLDatabaseName, "labelMSSQLDatabaseName");
			this.labelMSSQLDatabaseName.Name = "labelMSSQLDatabaseName";
			// 
			// panelMSSQLDatabaseNameMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDatabaseNameMarginLeft, "panelMSSQLDatabaseNameMarginLeft");
			this.panelMSSQLDatabaseNameMarginLeft.Name = "panelMSSQLDatabaseNameMarginLeft";
			// 
			// radioButtonMSSQLCreateDatabase
			// 
			resources.ApplyResources(this.radioButtonMSSQLCreateDatabase, "radioButtonMSSQLCreateDatabase");
			this.radioButtonMSSQLCreateDatabase.Name = "radioButtonMSSQLCreateDatabase";
			this.radioButtonMSSQLCreateDatabase.TabStop = true;
			this.radioButtonMSSQLCreateDatabase.CheckedChanged += new System.EventHandler(this.radioButtonMSSQLCreateDatabase_CheckedChanged);
			// 
			// radioButtonMSSQLSelectDatabase
			// 
			this.radioButtonMSSQLSelectDatabase.BackColor = System.Drawing.Color.White;
			this.radioButtonMSSQLSelectDatabase.Checked = true;
			resources.ApplyResources(this.radioButtonMSSQLSelectDatabase, "radioButtonMSSQLSelectDatabase");
			this.radioButtonMSSQLSelectDatabase.Name = "radioButtonMSSQLSelectDatabase";
			this.radioButtonMSSQLSelectDatabase.TabStop = true;
			this.radioButtonMSSQLSelectDatabase.UseVisualStyleBackColor = false;
			// 
			// panelMSSQLDatabaseMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDatabaseMarginLeft, "panelMSSQLDatabaseMarginLeft");
			this.panelMSSQLDatabaseMarginLeft.Name = "panelMSSQLDatabaseMarginLeft";
			// 
			// labelSQLDatabaseName
			// 
			resources.ApplyResources(this.labelSQLDatabaseName, "labelSQLDatabaseName");
			this.labelSQLDatabaseName.Name = "labelSQLDatabaseName";
			// 
			// panelMSSQLDBACredentials
			// 
			this.panelMSSQLDBACredentials.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMSSQLDBACredentials.Controls.Add(this.panelMSSQLDBA);
			this.panelMSSQLDBACredentials.Controls.Add(this.panelMSSQLDBAMarginLeft);
			this.panelMSSQLDBACredentials.Controls.Add(this.radioButtonMSSQLDBA);
			this.panelMSSQLDBACredentials.Controls.Add(this.radioButtonMSSQLTrustedConnection);
			this.panelMSSQLDBACredentials.Controls.Add(this.panelMSSQLDBACredentialsMarginLeft);
			resources.ApplyResources(this.panelMSSQLDBACredentials, "panelMSSQLDBACredentials");
			this.panelMSSQLDBACredentials.Name = "panelMSSQLDBACredentials";
			// 
			// panelMSSQLDBA
			// 
			this.panelMSSQLDBA.Controls.Add(this.checkBoxMSSQLEmptyPassword);
			this.panelMSSQLDBA.Controls.Add(this.textBoxMandatoryMSSQLDBAPassword);
			this.panelMSSQLDBA.Controls.Add(this.textBoxMandatoryMSSQLDBAName);
			this.panelMSSQLDBA.Controls.Add(this.labelMSSQLDBAUserPassword);
			this.panelMSSQLDBA.Controls.Add(this.labelMSSQLDBAUserName);
			resources.ApplyResources(this.panelMSSQLDBA, "panelMSSQLDBA");
			this.panelMSSQLDBA.Name = "panelMSSQLDBA";
			// 
			// checkBoxMSSQLEmptyPassword
			// 
			resources.ApplyResources(this.checkBoxMSSQLEmptyPassword, "checkBoxMSSQLEmptyPassword");
			this.checkBoxMSSQLEmptyPassword.Name = "checkBoxMSSQLEmptyPassword";
			this.checkBoxMSSQLEmptyPassword.CheckedChanged += new System.EventHandler(this.checkBoxMSSQLEmptyPassword_CheckedChanged);
			// 
			// textBoxMandatoryMSSQLDBAPassword
			// 
			resources.ApplyResources(this.textBoxMandatoryMSSQLDBAPassword, "textBoxMandatoryMSSQLDBAPassword");
			this.textBoxMandatoryMSSQLDBAPassword.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryMSSQLDBAPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryMSSQLDBAPassword.MaxLength = 0;
			this.textBoxMandatoryMSSQLDBAPassword.Name = "textBoxMandatoryMSSQLDBAPassword";
			this.textBoxMandatoryMSSQLDBAPassword.PasswordChar = '\0';
			this.textBoxMandatoryMSSQLDBAPassword.Regex = null;
			// 
			// textBoxMandatoryMSSQLDBAName
			// 
			resources.ApplyResources(this.textBoxMandatoryMSSQLDBAName, "textBoxMandatoryMSSQLDBAName");
			this.textBoxMandatoryMSSQLDBAName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryMSSQLDBAName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this.textBoxMandatoryMSSQLDBAName.MaxLength = 0;
			this.textBoxMandatoryMSSQLDBAName.Name = "textBoxMandatoryMSSQLDBAName";
			this.textBoxMandatoryMSSQLDBAName.PasswordChar = '\0';
			this.textBoxMandatoryMSSQLDBAName.Regex = null;
			// 
			// labelMSSQLDBAUserPassword
			// 
			resources.ApplyResources(this.labelMSSQLDBAUserPassword, "labelMSSQLDBAUserPassword");
			this.labelMSSQLDBAUserPassword.Name = "labelMSSQLDBAUserPassword";
			// 
			// labelMSSQLDBAUserName
			// 
			resources.ApplyResources(this.labelMSSQLDBAUserName, "labelMSSQLDBAUserName");
			this.labelMSSQLDBAUserName.Name = "labelMSSQLDBAUserName";
			// 
			// panelMSSQLDBAMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDBAMarginLeft, "panelMSSQLDBAMarginLeft");
			this.panelMSSQLDBAMarginLeft.Name = "panelMSSQLDBAMarginLeft";
			// 
			// radioButtonMSSQLDBA
			// 
			resources.ApplyResources(this.radioButtonMSSQLDBA, "radioButtonMSSQLDBA");
			this.radioButtonMSSQLDBA.Name = "radioButtonMSSQLDBA";
			this.radioButtonMSSQLDBA.TabStop = true;
			this.radioButtonMSSQLDBA.CheckedChanged += new System.EventHandler(this.radioButtonMSSQLDBA_CheckedChanged);
			// 
			// radioButtonMSSQLTrustedConnection
			// 
			this.radioButtonMSSQLTrustedConnection.Checked = true;
			resources.ApplyResources(this.radioButtonMSSQLTrustedConnection, "radioButtonMSSQLTrustedConnection");
			this.radioButtonMSSQLTrustedConnection.Name = "radioButtonMSSQLTrustedConnection";
			this.radioButtonMSSQLTrustedConnection.TabStop = true;
			this.radioButtonMSSQLTrustedConnection.Text += String.Format(" ({0})", System.Security.Principal.WindowsIdentity.GetCurrent().Name);
			// 
			// panelMSSQLDBACredentialsMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLDBACredentialsMarginLeft, "panelMSSQLDBACredentialsMarginLeft");
			this.panelMSSQLDBACredentialsMarginLeft.Name = "panelMSSQLDBACredentialsMarginLeft";
			// 
			// labelMSSQLDBACredentials
			// 
			resources.ApplyResources(this.labelMSSQLDBACredentials, "labelMSSQLDBACredentials");
			this.labelMSSQLDBACredentials.Name = "labelMSSQLDBACredentials";
			// 
			// panelMSSQLServerName
			// 
			this.panelMSSQLServerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelMSSQLServerName.Controls.Add(this.linkLabelRefreshListSQLServers);
			this.panelMSSQLServerName.Controls.Add(this.comboBoxMandatorySQLServerName);
			this.panelMSSQLServerName.Controls.Add(this.panelMSSQLServerNameMarginLeft);
			resources.ApplyResources(this.panelMSSQLServerName, "panelMSSQLServerName");
			this.panelMSSQLServerName.Name = "panelMSSQLServerName";
			// 
			// linkLabelRefreshListSQLServers
			// 
			resources.ApplyResources(this.linkLabelRefreshListSQLServers, "linkLabelRefreshListSQLServers");
			this.linkLabelRefreshListSQLServers.LinkColor = System.Drawing.Color.Black;
			this.linkLabelRefreshListSQLServers.Name = "linkLabelRefreshListSQLServers";
			this.linkLabelRefreshListSQLServers.TabStop = true;
			this.linkLabelRefreshListSQLServers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRefreshListSQLServers_LinkClicked);
			// 
			// comboBoxMandatorySQLServerName
			// 
			this.comboBoxMandatorySQLServerName.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.comboBoxMandatorySQLServerName, "comboBoxMandatorySQLServerName");
			this.comboBoxMandatorySQLServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBoxMandatorySQLServerName.MaxLength = 0;
			this.comboBoxMandatorySQLServerName.Name = "comboBoxMandatorySQLServerName";
			this.comboBoxMandatorySQLServerName.Regex = null;
			this.comboBoxMandatorySQLServerName.SelectedIndex = -1;
			this.comboBoxMandatorySQLServerName.Sorted = false;
			// 
			// panelMSSQLServerNameMarginLeft
			// 
			resources.ApplyResources(this.panelMSSQLServerNameMarginLeft, "panelMSSQLServerNameMarginLeft");
			this.panelMSSQLServerNameMarginLeft.Name = "panelMSSQLServerNameMarginLeft";
			// 
			// labelSQLServerName
			// 
			resources.ApplyResources(this.labelSQLServerName, "labelSQLServerName");
			this.labelSQLServerName.Name = "labelSQLServerName";
			// 
			// labelMSSQL
			// 
			resources.ApplyResources(this.labelMSSQL, "labelMSSQL");
			this.labelMSSQL.Name = "labelMSSQL";
			// 
			// panelOracle
			// 
			resources.ApplyResources(this.panelOracle, "panelOracle");
			this.panelOracle.BackColor = System.Drawing.Color.White;
			this.panelOracle.Controls.Add(this.panelOracleDBO);
			this.panelOracle.Controls.Add(this.labelOracleDBO);
			this.panelOracle.Controls.Add(this.panelOracleDBA);
			this.panelOracle.Controls.Add(this.labelOracleDBA);
			this.panelOracle.Controls.Add(this.panelOracleServices);
			this.panelOracle.Controls.Add(this.checkBoxOracleOperatingMode);
			this.panelOracle.Controls.Add(this.labelOracle);
			this.panelOracle.Controls.Add(this.labelOracleServerName);
			this.panelOracle.Name = "panelOracle";
			// 
			// panelOracleDBO
			// 
			this.panelOracleDBO.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelOracleDBO.Controls.Add(this.panelOracleUsers);
			this.panelOracleDBO.Controls.Add(this.panelOracleSchemaAttachement);
			this.panelOracleDBO.Controls.Add(this.panelRadioButtonsOracleSelectSchema);
			this.panelOracleDBO.Controls.Add(this.panel1);
			resources.ApplyResources(this.panelOracleDBO, "panelOracleDBO");
			this.panelOracleDBO.Name = "panelOracleDBO";
			// 
			// panelOracleUsers
			// 
			this.panelOracleUsers.Controls.Add(this.textBoxMandatoryUsersPassword);
			this.panelOracleUsers.Controls.Add(this.labelOracleUsersPassword);
			this.panelOracleUsers.Controls.Add(this.comboBoxMandatoryOracleUsersLogin);
			this.panelOracleUsers.Controls.Add(this.labelOracleUsersLogin);
			resources.ApplyResources(this.panelOracleUsers, "panelOracleUsers");
			this.panelOracleUsers.Name = "panelOracleUsers";
			// 
			// textBoxMandatoryUsersPassword
			// 
			this.textBoxMandatoryUsersPassword.BackColor = System.Drawing.Color.White;
			this.textBoxMandatoryUsersPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryUsersPassword, "textBoxMandatoryUsersPassword");
			this.textBoxMandatoryUsersPassword.MaxLength = 0;
			this.textBoxMandatoryUsersPassword.Name = "textBoxMandatoryUsersPassword";
			this.textBoxMandatoryUsersPassword.PasswordChar = '*';
			this.textBoxMandatoryUsersPassword.Regex = null;
			// 
			// labelOracleUsersPassword
			// 
			resources.ApplyResources(this.labelOracleUsersPassword, "labelOracleUsersPassword");
			this.labelOracleUsersPassword.Name = "labelOracleUsersPassword";
			// 
			// comboBoxMandatoryOracleUsersLogin
			// 
			this.comboBoxMandatoryOracleUsersLogin.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.comboBoxMandatoryOracleUsersLogin, "comboBoxMandatoryOracleUsersLogin");
			this.comboBoxMandatoryOracleUsersLogin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.comboBoxMandatoryOracleUsersLogin.MaxLength = 0;
			this.comboBoxMandatoryOracleUsersLogin.Name = "comboBoxMandatoryOracleUsersLogin";
			this.comboBoxMandatoryOracleUsersLogin.Regex = null;
			this.comboBoxMandatoryOracleUsersLogin.SelectedIndex = -1;
			this.comboBoxMandatoryOracleUsersLogin.Sorted = false;
			// 
			// labelOracleUsersLogin
			// 
			resources.ApplyResources(this.labelOracleUsersLogin, "labelOracleUsersLogin");
			this.labelOracleUsersLogin.Name = "labelOracleUsersLogin";
			// 
			// panelOracleSchemaAttachement
			// 
			this.panelOracleSchemaAttachement.Controls.Add(this.panelOracleDBARight);
			this.panelOracleSchemaAttachement.Controls.Add(this.textBoxMandatoryOracleDBOPassword);
			this.panelOracleSchemaAttachement.Controls.Add(this.labelOracleDBOPassword);
			this.panelOracleSchemaAttachement.Controls.Add(this.panelOracleSchemaName);
			this.panelOracleSchemaAttachement.Controls.Add(this.labelOracleDBOName);
			resources.ApplyResources(this.panelOracleSchemaAttachement, "panelOracleSchemaAttachement");
			this.panelOracleSchemaAttachement.Name = "panelOracleSchemaAttachement";
			// 
			// panelOracleDBARight
			// 
			this.panelOracleDBARight.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.panelOracleDBARight, "panelOracleDBARight");
			this.panelOracleDBARight.Name = "panelOracleDBARight";
			// 
			// textBoxMandatoryOracleDBOPassword
			// 
			this.textBoxMandatoryOracleDBOPassword.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryOracleDBOPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryOracleDBOPassword, "textBoxMandatoryOracleDBOPassword");
			this.textBoxMandatoryOracleDBOPassword.MaxLength = 0;
			this.textBoxMandatoryOracleDBOPassword.Name = "textBoxMandatoryOracleDBOPassword";
			this.textBoxMandatoryOracleDBOPassword.PasswordChar = '\0';
			this.textBoxMandatoryOracleDBOPassword.Regex = null;
			// 
			// labelOracleDBOPassword
			// 
			resources.ApplyResources(this.labelOracleDBOPassword, "labelOracleDBOPassword");
			this.labelOracleDBOPassword.Name = "labelOracleDBOPassword";
			// 
			// panelOracleSchemaName
			// 
			this.panelOracleSchemaName.Controls.Add(this.textBoxMandatoryOracleSchemaName);
			this.panelOracleSchemaName.Controls.Add(this.comboBoxMandatoryOracleSchemaName);
			resources.ApplyResources(this.panelOracleSchemaName, "panelOracleSchemaName");
			this.panelOracleSchemaName.Name = "panelOracleSchemaName";
			// 
			// textBoxMandatoryOracleSchemaName
			// 
			this.textBoxMandatoryOracleSchemaName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryOracleSchemaName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			resources.ApplyResources(this.textBoxMandatoryOracleSchemaName, "textBoxMandatoryOracleSchemaName");
			this.textBoxMandatoryOracleSchemaName.MaxLength = 0;
			this.textBoxMandatoryOracleSchemaName.Name = "textBoxMandatoryOracleSchemaName";
			this.textBoxMandatoryOracleSchemaName.PasswordChar = '\0';
			this.textBoxMandatoryOracleSchemaName.Regex = null;
			this.textBoxMandatoryOracleSchemaName.TextChanged += new System.EventHandler(this.textBoxMandatoryOracleSchemaName_TextChanged);
			// 
			// comboBoxMandatoryOracleSchemaName
			// 
			resources.ApplyResources(this.comboBoxMandatoryOracleSchemaName, "comboBoxMandatoryOracleSchemaName");
			this.comboBoxMandatoryOracleSchemaName.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryOracleSchemaName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMandatoryOracleSchemaName.MaxLength = 0;
			this.comboBoxMandatoryOracleSchemaName.Name = "comboBoxMandatoryOracleSchemaName";
			this.comboBoxMandatoryOracleSchemaName.Regex = null;
			this.comboBoxMandatoryOracleSchemaName.SelectedIndex = -1;
			this.comboBoxMandatoryOracleSchemaName.Sorted = false;
			this.comboBoxMandatoryOracleSchemaName.DropDown += new System.EventHandler(this.comboBoxMandatoryOracleSchemaName_DropDown);
			// 
			// labelOracleDBOName
			// 
			this.labelOracleDBOName.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelOracleDBOName, "labelOracleDBOName");
			this.labelOracleDBOName.Name = "labelOracleDBOName";
			// 
			// panelRadioButtonsOracleSelectSchema
			// 
			this.panelRadioButtonsOracleSelectSchema.Controls.Add(this.panelRadioButtonsOracleSelectSchemaLeft);
			this.panelRadioButtonsOracleSelectSchema.Controls.Add(this.labelOracleModelVersion);
			resources.ApplyResources(this.panelRadioButtonsOracleSelectSchema, "panelRadioButtonsOracleSelectSchema");
			this.panelRadioButtonsOracleSelectSchema.Name = "panelRadioButtonsOracleSelectSchema";
			// 
			// panelRadioButtonsOracleSelectSchemaLeft
			// 
			this.panelRadioButtonsOracleSelectSchemaLeft.Controls.Add(this.radioButtonOracleCreateSchema);
			this.panelRadioButtonsOracleSelectSchemaLeft.Controls.Add(this.radioButtonOracleSelectSchema);
			resources.ApplyResources(this.panelRadioButtonsOracleSelectSchemaLeft, "panelRadioButtonsOracleSelectSchemaLeft");
			this.panelRadioButtonsOracleSelectSchemaLeft.Name = "panelRadioButtonsOracleSelectSchemaLeft";
			// 
			// radioButtonOracleCreateSchema
			// 
			resources.ApplyResources(this.radioButtonOracleCreateSchema, "radioButtonOracleCreateSchema");
			this.radioButtonOracleCreateSchema.Name = "radioButtonOracleCreateSchema";
			// 
			// radioButtonOracleSelectSchema
			// 
			this.radioButtonOracleSelectSchema.Checked = true;
			resources.ApplyResources(this.radioButtonOracleSelectSchema, "radioButtonOracleSelectSchema");
			this.radioButtonOracleSelectSchema.Name = "radioButtonOracleSelectSchema";
			this.radioButtonOracleSelectSchema.TabStop = true;
			this.radioButtonOracleSelectSchema.CheckedChanged += new System.EventHandler(this.radioButtonOracleSelectSchema_CheckedChanged);
			// 
			// labelOracleModelVersion
			// 
			resources.ApplyResources(this.labelOracleModelVersion, "labelOracleModelVersion");
			this.labelOracleModelVersion.Name = "labelOracleModelVersion";
			this.labelOracleModelVersion.Click += new System.EventHandler(this.labelOracleModelVersion_Click);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// labelOracleDBO
			// 
			resources.ApplyResources(this.labelOracleDBO, "labelOracleDBO");
			this.labelOracleDBO.Name = "labelOracleDBO";
			// 
			// panelOracleDBA
			// 
			this.panelOracleDBA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelOracleDBA.Controls.Add(this.panelOracleDBAPassword);
			this.panelOracleDBA.Controls.Add(this.panelOracleDBAName);
			this.panelOracleDBA.Controls.Add(this.panelOracleDBALeft);
			resources.ApplyResources(this.panelOracleDBA, "panelOracleDBA");
			this.panelOracleDBA.Name = "panelOracleDBA";
			// 
			// panelOracleDBAPassword
			// 
			this.panelOracleDBAPassword.Controls.Add(this.textBoxMandatoryOracleDBAPassword);
			this.panelOracleDBAPassword.Controls.Add(this.labelOracleDBAPassword);
			resources.ApplyResources(this.panelOracleDBAPassword, "panelOracleDBAPassword");
			this.panelOracleDBAPassword.Name = "panelOracleDBAPassword";
			// 
			// textBoxMandatoryOracleDBAPassword
			// 
			this.textBoxMandatoryOracleDBAPassword.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryOracleDBAPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryOracleDBAPassword, "textBoxMandatoryOracleDBAPassword");
			this.textBoxMandatoryOracleDBAPassword.MaxLength = 0;
			this.textBoxMandatoryOracleDBAPassword.Name = "textBoxMandatoryOracleDBAPassword";
			this.textBoxMandatoryOracleDBAPassword.PasswordChar = '\0';
			this.textBoxMandatoryOracleDBAPassword.Regex = null;
			// 
			// labelOracleDBAPassword
			// 
			resources.ApplyResources(this.labelOracleDBAPassword, "labelOracleDBAPassword");
			this.labelOracleDBAPassword.Name = "labelOracleDBAPassword";
			// 
			// panelOracleDBAName
			// 
			this.panelOracleDBAName.Controls.Add(this.textBoxMandatoryOracleDBAName);
			this.panelOracleDBAName.Controls.Add(this.labelOracleDBAName);
			resources.ApplyResources(this.panelOracleDBAName, "panelOracleDBAName");
			this.panelOracleDBAName.Name = "panelOracleDBAName";
			// 
			// textBoxMandatoryOracleDBAName
			// 
			this.textBoxMandatoryOracleDBAName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryOracleDBAName.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			resources.ApplyResources(this.textBoxMandatoryOracleDBAName, "textBoxMandatoryOracleDBAName");
			this.textBoxMandatoryOracleDBAName.MaxLength = 0;
			this.textBoxMandatoryOracleDBAName.Name = "textBoxMandatoryOracleDBAName";
			this.textBoxMandatoryOracleDBAName.PasswordChar = '\0';
			this.textBoxMandatoryOracleDBAName.Regex = null;
			// 
			// labelOracleDBAName
			// 
			this.labelOracleDBAName.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelOracleDBAName, "labelOracleDBAName");
			this.labelOracleDBAName.Name = "labelOracleDBAName";
			// 
			// panelOracleDBALeft
			// 
			resources.ApplyResources(this.panelOracleDBALeft, "panelOracleDBALeft");
			this.panelOracleDBALeft.Name = "panelOracleDBALeft";
			// 
			// labelOracleDBA
			// 
			resources.ApplyResources(this.labelOracleDBA, "labelOracleDBA");
			this.labelOracleDBA.Name = "labelOracleDBA";
			// 
			// panelOracleServices
			// 
			this.panelOracleServices.Controls.Add(this.listBoxOracleServices);
			this.panelOracleServices.Controls.Add(this.panelOracleServicesRight);
			this.panelOracleServices.Controls.Add(this.panelOracleServicesLeft);
			resources.ApplyResources(this.panelOracleServices, "panelOracleServices");
			this.panelOracleServices.Name = "panelOracleServices";
			// 
			// listBoxOracleServices
			// 
			resources.ApplyResources(this.listBoxOracleServices, "listBoxOracleServices");
			this.listBoxOracleServices.Name = "listBoxOracleServices";
			// 
			// panelOracleServicesRight
			// 
			this.panelOracleServicesRight.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.panelOracleServicesRight, "panelOracleServicesRight");
			this.panelOracleServicesRight.Name = "panelOracleServicesRight";
			// 
			// panelOracleServicesLeft
			// 
			resources.ApplyResources(this.panelOracleServicesLeft, "panelOracleServicesLeft");
			this.panelOracleServicesLeft.Name = "panelOracleServicesLeft";
			// 
			// checkBoxOracleOperatingMode
			// 
			resources.ApplyResources(this.checkBoxOracleOperatingMode, "checkBoxOracleOperatingMode");
			this.checkBoxOracleOperatingMode.ForeColor = System.Drawing.Color.Red;
			this.checkBoxOracleOperatingMode.Name = "checkBoxOracleOperatingMode";
			this.checkBoxOracleOperatingMode.CheckedChanged += new System.EventHandler(this.checkBoxOracleOperatingMode_CheckedChanged);
			// 
			// labelOracle
			// 
			resources.ApplyResources(this.labelOracle, "labelOracle");
			this.labelOracle.Name = "labelOracle";
			// 
			// labelOracleServerName
			// 
			resources.ApplyResources(this.labelOracleServerName, "labelOracleServerName");
			this.labelOracleServerName.Name = "labelOracleServerName";
			// 
			// StepDatabase
			// 
			this.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelMSSQL);
			this.Controls.Add(this.panelOracle);
			this.Name = "StepDatabase";
			this.panelMSSQL.ResumeLayout(false);
			this.panelMSSQLDatabase.ResumeLayout(false);
			this.panelMSSQLDatabaseUser.ResumeLayout(false);
			this.panelMSSQLDatabaseProperties.ResumeLayout(false);
			this.panelMSSQLDatabaseProperties.PerformLayout();
			this.panelMSSQLDatabaseDBO.ResumeLayout(false);
			this.panelMSSQLDatabaseName.ResumeLayout(false);
			this.panelMSSQLDatabaseNameControl.ResumeLayout(false);
			this.panelMSSQLDatabaseNameControl.PerformLayout();
			this.panelMSSQLDBACredentials.ResumeLayout(false);
			this.panelMSSQLDBA.ResumeLayout(false);
			this.panelMSSQLServerName.ResumeLayout(false);
			this.panelOracle.ResumeLayout(false);
			this.panelOracleDBO.ResumeLayout(false);
			this.panelOracleUsers.ResumeLayout(false);
			this.panelOracleSchemaAttachement.ResumeLayout(false);
			this.panelOracleSchemaName.ResumeLayout(false);
			this.panelOracleSchemaName.PerformLayout();
			this.panelRadioButtonsOracleSelectSchema.ResumeLayout(false);
			this.panelRadioButtonsOracleSelectSchemaLeft.ResumeLayout(false);
			this.panelOracleDBA.ResumeLayout(false);
			this.panelOracleDBAPassword.ResumeLayout(false);
			this.panelOracleDBAName.ResumeLayout(false);
			this.panelOracleServices.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Removes spaces on every edit. Assigning Text raises TextChanged again, but the second
		/// pass finds no spaces, so the recursion ends after one extra call.
		/// </summary>
		private void textBoxMandatoryOracleSchemaName_TextChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryOracleSchemaName.Text = this.textBoxMandatoryOracleSchemaName.Text.Replace(" ", "");
		}
		/// <summary>
		/// Besides removing spaces, re-applies the default scenario, so the factory sees the new
		/// database name on every keystroke.
		/// </summary>
		private void textBoxMandatoryMSSQLDatabaseName_TextChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryMSSQLDatabaseName.Text = this.textBoxMandatoryMSSQLDatabaseName.Text.Replace(" ", "");
			this.SetDefaultScenario();
		}

		#region Wizard events

		/// <summary>
		/// databaseUI.OnEnter creates a fresh properties object and fills the dialect's controls.
		/// SetDefaultScenario runs afterwards so that it reads the filled controls.
		/// </summary>
		protected override void OnEnter()
		{
			databaseUI.OnEnter();
			this.SetDefaultScenario();
		}

		/// <summary>
		/// Validates the DBO settings before anything else. If CheckDatabaseProperties throws, the
		/// preferences are not saved, connectionString is not cleared and the dialect's OnLeave
		/// does not run.
		/// </summary>
		protected override void OnLeave()
		{
			databaseUI.CheckDatabaseProperties();
            UserPreferences uPref = new UserPreferences();
            uPref.Save(comboBoxMandatorySQLServerName);
            connectionString = null;

			databaseUI.OnLeave();
		}

		#endregion

		#region MSSQL Ui

		/// <summary>
		/// Prepares the MSSQL panel on each entry. It attaches the two list-refresh handlers that
		/// OnLeaveMSSQL removes, registers the step actions, sets visibility from the radio buttons
		/// and factory type, and applies any pending connection string.
		/// </summary>
		private void OnEnterMSSQL()
		{
			// Operations availability
			if (!DatabaseFactory.ModelCreation.IsOperationAvailable)
			{
				// Only disables. No code in this class re-enables the create option.
				this.radioButtonMSSQLCreateDatabase.Enabled = false;
			}

			// Database name list refresh
			this.comboBoxMandatorySQLServerName.TextChanged += new EventHandler(this.comboBoxMandatorySQLServerName_TextChanged);
			this.comboBoxMandatorySQLDatabase.SelectedValueChanged += new EventHandler(this.comboBoxMandatorySQLDatabase_SelectedValueChanged);

			// Test button enabling
			wizard.AddStepAction(stepActionTestConnectionDBA);
            wizard.AddStepAction(stepActionTestConnectionDBO);
            wizard.AddStepAction(stepActionTestConnectionUser);
            wizard.AddStepAction(stepActionSetModelVersion);

			// Exactly one of the two name inputs is visible. The same rule is applied again in
			// MSSQLInitializeDatabaseControls when the radio changes.
			this.textBoxMandatoryMSSQLDatabaseName.Visible = this.radioButtonMSSQLCreateDatabase.Checked;
			this.comboBoxMandatorySQLDatabase.Visible = this.radioButtonMSSQLSelectDatabase.Checked;

			// The `is` test is also true for types that derive from DatabaseFactoryMSSQL2012. The
			// availability-group box follows the ODBC box's visibility.
			this.checkBoxMSSQLUseODBC.Visible = this.DatabaseFactory is DatabaseFactoryMSSQL2012;

			this.checkBoxMSSQLAvalGroup.Visible = this.checkBoxMSSQLUseODBC.Visible;

			// The contained-database option applies only to newly created databases on a
			// DatabaseFactoryMSSQL2012 server.
			this.checkBoxMSSQLDBContained.Visible = this.checkBoxMSSQLAvalGroup.Visible && this.radioButtonMSSQLCreateDatabase.Checked;

			if (this.checkBoxMSSQLDBContained.Visible)
			{
				// The `as` cast cannot yield null here, because the box is visible only when the
				// factory passed the `is` test above.
				this.checkBoxMSSQLDBContained.Enabled = (this.DatabaseFactory as DatabaseFactoryMSSQL2012).
														IsContainedDatabasesEnabled(this.databaseUI.DatabaseProperties);
			}
			// A hidden or disabled box is forced off, so the DatabaseUIMSSQL getter never reads a
			// stale checked state into IsDatabaseContained.
			if (!this.checkBoxMSSQLDBContained.Visible || !this.checkBoxMSSQLDBContained.Enabled)
			{
				this.checkBoxMSSQLDBContained.Checked = false;
			}
			// A contained database has no separate DBO and user tests, so those two actions are
			// hidden. checkBoxMSSQLDBContained_CheckedChanged shows them again on uncheck.
			if (this.checkBoxMSSQLDBContained.Checked)
			{
				wizard.HideStepAction(this.stepActionTestConnectionDBO);
				wizard.HideStepAction(this.stepActionTestConnectionUser);
			}

			// With a given connection string the step can only attach: the create option is
			// disabled and the server and database come from that string.
			if (connectionString != null)
			{
				this.radioButtonMSSQLCreateDatabase.Enabled = false;
				this.comboBoxMandatorySQLServerName.Text = connectionString.DataSource;
				this.comboBoxMandatorySQLDatabase.Text = connectionString.InitialCatalog;

				// Picks the DBO password by comparing names case-insensitively, first with the
				// factory's default DBO and then with the connection-string user. Example: combo
				// "Admin" and connection user "ADMIN" match after ToUpper, so the
				// connection-string password is used.
				if (this.comboBoxMandatoryMSSQLDBOName.Text.ToUpper() == this.databaseFactory.DatabaseProperties.DBO.Name.ToUpper())
				{
					this.textBoxMandatoryMSSQLDBOPassword.Text = this.databaseFactory.DatabaseProperties.DBO.Password;
				}
				else if (this.comboBoxMandatoryMSSQLDBOName.Text.ToUpper() == connectionString.User.ToUpper())
				{
					this.textBoxMandatoryMSSQLDBOPassword.Text = connectionString.Password;
				}

				// The same two-way match for the user account.
				if (this.comboBoxMandatoryMSSQLUserName.Text.ToUpper() == this.databaseFactory.DatabaseProperties.User.Name.ToUpper())
				{
					this.textBoxMandatoryMSSQLUserPassword.Text = this.databaseFactory.DatabaseProperties.DBO.Password;
				}
				else if (this.comboBoxMandatoryMSSQLUserName.Text.ToUpper() == connectionString.User.ToUpper())
				{
					this.textBoxMandatoryMSSQLUserPassword.Text = connectionString.Password;
				}
			}

			// Display version and define datasource list item from instance.
			databaseUI.ShowModelVersion();
			this.comboBoxMandatorySQLServerName.SelectControl();

			// Reset collation string list of items
			MSSQLResetCollationStringList();

			// Order visible controls
			SetControlsOrder(new Control[] { this.panelMSSQLServerName, this.panelMSSQLDBACredentials, this.panelMSSQLDatabase });
			SetControlsOrder(new Control[] { this.radioButtonMSSQLTrustedConnection, this.radioButtonMSSQLDBA, this.panelMSSQLDBA });
			SetControlsOrder(new Control[] { this.radioButtonMSSQLSelectDatabase, this.radioButtonMSSQLCreateDatabase, this.checkBoxMSSQLUseODBC, this.checkBoxMSSQLAvalGroup, this.panelMSSQLDatabaseName, this.panelMSSQLDatabaseDBO, this.panelMSSQLDatabaseUser, this.panelMSSQLDatabaseProperties });

			// The collation can be chosen only when a new database is created. In select mode
			// MSSQLSetCollationString shows the existing database's collation.
			this.comboBoxMSSQLCollationStrings.Enabled = this.radioButtonMSSQLCreateDatabase.Checked;
		}

		/// <summary>
		/// Runs only when the text exactly matches a listed database and no list rebuild is in
		/// progress, so partially typed names trigger no queries. Each of the four calls opens its
		/// own DBA connection.
		/// </summary>
		private void comboBoxMandatorySQLDatabase_SelectedValueChanged(object sender, EventArgs e)
		{
			if (!buildDatabasesListInProgress && comboBoxMandatorySQLDatabase.Items.Contains(this.comboBoxMandatorySQLDatabase.Text))
			{
				ShowModelVersionMSSQL();
				this.MSSQLSetCollationString();
				this.MSSQLInitializeDBONameList();
				this.MSSQLInitializeUsersNameList();
			}
		}

		/// <summary>
		/// Any change of server text clears the database, DBO and user lists and both passwords.
		/// The lists are refilled only when the text equals an entry of the server list, for
		/// example one picked from the drop-down, not for a freely typed name.
		/// </summary>
		private void comboBoxMandatorySQLServerName_TextChanged(object sender, EventArgs e)
		{
			this.comboBoxMandatorySQLDatabase.Items.Clear();
			this.textBoxMandatoryMSSQLUserPassword.Text = "";
			this.textBoxMandatoryMSSQLDBOPassword.Text = "";
			this.comboBoxMandatoryMSSQLUserName.Items.Clear();
			this.comboBoxMandatoryMSSQLUserName.Text = "";
			this.comboBoxMandatoryMSSQLDBOName.Items.Clear();
			this.comboBoxMandatoryMSSQLDBOName.Text = "";

			string serverName = this.comboBoxMandatorySQLServerName.Text;
			if (this.comboBoxMandatorySQLServerName.Items.Contains(serverName))
			{
				CreateListAvailableDatabases(this.comboBoxMandatorySQLDatabase);
				MSSQLInitializeDatabaseControls();
				MSSQLResetCollationStringList();
			}
		}

		/// <summary>
		/// Removing a newly created delegate works because delegates compare equal when their
		/// target and method match.
		/// </summary>
		private void OnLeaveMSSQL()
		{
			this.comboBoxMandatorySQLServerName.TextChanged -= new EventHandler(this.comboBoxMandatorySQLServerName_TextChanged);
			this.comboBoxMandatorySQLDatabase.SelectedValueChanged -= new EventHandler(this.comboBoxMandatorySQLDatabase_SelectedValueChanged);
		}

		#endregion

		#region Oracle Ui

		/// <summary>
		/// Init services list
		/// </summary>
		public void OnEnterOracle()
		{
			// Init
			CreateListAvailableServices(this.listBoxOracleServices);

			//Action on test connection button
			this.textBoxMandatoryOracleDBAPassword.PasswordChar = '*';
			// The same four actions as in OnEnterMSSQL. Which of them are visible is adjusted
			// afterwards by radioButtonOracleSelectSchema_CheckedChanged.
			wizard.AddStepAction(stepActionTestConnectionDBA);
            wizard.AddStepAction(stepActionTestConnectionDBO);
            wizard.AddStepAction(stepActionTestConnectionUser);
            wizard.AddStepAction(stepActionSetModelVersion);

			// The schema combo serves attach mode and the schema textbox serves create mode; only
			// one is visible.
			this.comboBoxMandatoryOracleSchemaName.Visible = this.radioButtonOracleSelectSchema.Checked;
			this.textBoxMandatoryOracleSchemaName.Visible = !this.radioButtonOracleSelectSchema.Checked;

			// Setting a ListBox's Text selects the item with matching text, if any. Creating is
			// disabled, so a given connection string always leads to attaching.
			if (connectionString != null)
			{
				this.listBoxOracleServices.Text = connectionString.DataSource;
				this.radioButtonOracleCreateSchema.Enabled = false;
				this.textBoxMandatoryOracleSchemaName.Text = connectionString.User;
			}

			this.comboBoxMandatoryOracleUsersLogin.Text = databaseFactory.DatabaseProperties.User.Name;
			// The user password is taken in this order: the factory's user password if non-empty,
			// else the text already typed, else the factory's DBO password if the box is empty.
			if (this.databaseFactory.DatabaseProperties.User != null
				&& this.databaseFactory.DatabaseProperties.User.Password != null
				&& this.databaseFactory.DatabaseProperties.User.Password.Length > 0)
			{
				this.textBoxMandatoryUsersPassword.Text = this.databaseFactory.DatabaseProperties.User.Password;
			}
			else if (this.textBoxMandatoryUsersPassword.Text.Length == 0)
			{
				this.textBoxMandatoryUsersPassword.Text = this.databaseFactory.DatabaseProperties.DBO.Password;
			}

			// Overwrites the DBA name on every entry with the product's default.
			this.textBoxMandatoryOracleDBAName.Text = databaseFactory.Product.OracleDefaultDBAName;

			this.listBoxOracleServices.Select();

			// Shows the label format with an empty version until a schema is selected.
			ShowModelVersionOracle();

			// Handles events
			radioButtonOracleSelectSchema_CheckedChanged(null, null);
			// Refreshes the model version label whenever another schema is selected.
			this.comboBoxMandatoryOracleSchemaName.SelectedValueChanged += new EventHandler(this.comboBoxMandatoryOracleSchemaName_SelectedValueChanged);

			SetControlsOrder(new Control[] { this.checkBoxOracleOperatingMode, this.panelOracleServices, this.panelOracleDBA, this.panelOracleDBO });
			SetControlsOrder(new Control[] { this.panelOracleDBAName, this.panelOracleDBAPassword });
			SetControlsOrder(new Control[] { this.panelRadioButtonsOracleSelectSchema, this.panelOracleSchemaAttachement, this.panelOracleUsers });
		}

		public void OnLeaveOracle()
		{
		}

		#endregion

		#region UI factories
		/// <summary>
		///  Fill a list with available services
		/// </summary>
		/// <param name="list"></param>
		private void CreateListAvailableServices(IList list)
		{
			// Shows a wait cursor while the factory lists services and restores it in finally, so
			// an exception from the factory still resets the cursor before it propagates. A null
			// or empty result leaves the list empty.
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				list.Clear();
				string[] services = this.databaseFactory.ListAvailableServices();
				if (services != null && services.GetLength(0) > 0)
				{
					foreach (string service in services)
					{
						list.Add(service);
					}
				}
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		/// <summary>
		/// Fill the services list
		/// </summary>
		/// <param name="control"></param>
		private void CreateListAvailableServices(ListBox control)
		{
			// Remembers the old selection so that the same position can be restored after the
			// refill. Example: index 3 with only 2 new items falls back to index 0.
			int selectedIndex = control.SelectedIndex;

			// List available services
			control.Items.Clear();
			if (control.Items.Count == 0)
			{
				// Build list choices
				CreateListAvailableServices(control.Items);
				// Default choice
				if (control.Items.Count > 0)
				{
					if (selectedIndex >= 0 && selectedIndex < control.Items.Count)
					{
						control.SelectedIndex = selectedIndex;
					}
					else
					{
						control.SelectedIndex = 0;
					}
				}
			}
		}

		/// <summary>
		/// Fill combobox with available services.
		/// Select service at index 0.
		/// </summary>
		/// <param name="control"></param>
		private void CreateListAvailableServices(ComboBoxMandatory control)
		{
			// List available services
			if (control.Items.Count == 0)
			{
				// Build list choices
				CreateListAvailableServices(control.Items);
				// Sorted
				control.Sorted = true;
				// Default choice
				if (control.SelectedIndex != 0)
				{
					// Setting Sorted after the fill sorts the items, so index 0 is the
					// alphabetically first service. Selecting it changes the combo's text and so
					// raises its TextChanged handlers.
					control.SelectedIndex = 0;
				}
			}
		}

		#endregion

		#region UI events
		/// <summary>
		/// The combo overload fills only an empty combo, so the list is cleared first to force a
		/// refresh. Selecting the first entry then drives
		/// comboBoxMandatorySQLServerName_TextChanged, which loads that server's databases.
		/// </summary>
		private void linkLabelRefreshListSQLServers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.comboBoxMandatorySQLServerName.Items.Clear();
			CreateListAvailableServices(this.comboBoxMandatorySQLServerName);
		}

		/// <summary>
		/// Fill combobox with available databases.
		/// </summary>
		private void CreateListAvailableDatabases(ComboBoxMandatory combo)
        {
            // Shared by the SQL database combo and the Oracle schema combo. Reading
            // databaseUI.DatabaseProperties rebuilds the properties from the current controls.
            // Nothing is queried, and the old items stay, when no data source is set.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            DatabaseProperties dbProperties = databaseUI.DatabaseProperties;
            if (dbProperties.Datasource != null && dbProperties.Datasource.Length > 0)
            {
                try
                {
                    combo.Items.Clear();
                    // The list is queried with the DBA account. Any exception is caught below, so
                    // the cursor reset at the end is always reached.
                    combo.Items.AddRange(databaseFactory.ListAvailableDatabases(dbProperties, dbProperties.DBA));
                }
                catch (DbException e)
                {
                    // Only database errors are reported to the user. Every other exception is
                    // silently ignored, which leaves the combo cleared.
                    Wizard.ShowError(e, Wizard.GetType());
                }
                catch
                {
                }
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

		/// <summary>
		/// Fills the list lazily on the first drop-down only. The guard flag keeps
		/// SelectedValueChanged from running queries during the fill, and
		/// CreateListAvailableDatabases catches every exception, so the flag is always reset.
		/// </summary>
		private void comboBoxMandatorySQLDatabase_DropDown(object sender, EventArgs e)
		{
			if (comboBoxMandatorySQLDatabase.Items.Count == 0)
			{
				buildDatabasesListInProgress = true;
				CreateListAvailableDatabases(this.comboBoxMandatorySQLDatabase);
				buildDatabasesListInProgress = false;

				MSSQLInitialiseCollationStringList();
			}
		}

		/// <summary>
		/// CheckedChanged fires on both check and uncheck, so switching to either mode
		/// re-initialises the database controls.
		/// </summary>
		private void radioButtonMSSQLCreateDatabase_CheckedChanged(object sender, EventArgs e)
		{
			MSSQLInitializeDatabaseControls();
		}

		private void radioButtonMSSQLDBA_CheckedChanged(object sender, EventArgs e)
		{
			this.panelMSSQLDBA.Enabled = this.radioButtonMSSQLDBA.Checked;
		}

		/// <summary>
		/// Clears the DBA password on every toggle, so unchecking the box does not bring back an
		/// earlier password.
		/// </summary>
		private void checkBoxMSSQLEmptyPassword_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryMSSQLDBAPassword.Enabled = this.checkBoxMSSQLEmptyPassword.Checked == false;
			this.textBoxMandatoryMSSQLDBAPassword.Text = "";
		}
		
		/// <summary>
		/// Example: with DBO "owner" and password "x", checking the box stores both and blanks the
		/// fields. Unchecking selects IndexOf("owner"), which is -1 if the refilled list lacks it,
		/// and then sets the text, so the name shows either way.
		/// </summary>
		private void checkBoxMSSQLDBOTrustedConnection_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryMSSQLDBOPassword.Enabled = this.checkBoxMSSQLDBOTrustedConnection.Checked == false;
			if (!this.textBoxMandatoryMSSQLDBOPassword.Enabled)
			{
				this.m_strMemDboPwd = this.textBoxMandatoryMSSQLDBOPassword.Text;
				this.textBoxMandatoryMSSQLDBOPassword.Text = "";
			}
			else
			{
				this.textBoxMandatoryMSSQLDBOPassword.Text = this.m_strMemDboPwd;
			}

			this.comboBoxMandatoryMSSQLDBOName.Enabled = this.checkBoxMSSQLDBOTrustedConnection.Checked == false;
			if (!this.comboBoxMandatoryMSSQLDBOName.Enabled)
			{
				this.m_strMemDboName = this.comboBoxMandatoryMSSQLDBOName.Text;
				this.comboBoxMandatoryMSSQLDBOName.Text = "";
				this.comboBoxMandatoryMSSQLDBOName.SelectedIndex = -1;
			}
			else
			{
				this.comboBoxMandatoryMSSQLDBOName.SelectedIndex = this.comboBoxMandatoryMSSQLDBOName.Items.IndexOf(this.m_strMemDboName);
				this.comboBoxMandatoryMSSQLDBOName.Text = this.m_strMemDboName;
			}
		}
		
		/// <summary>
		/// Same stash-and-restore logic as the DBO handler, using the user fields and the
		/// m_strMemUser* fields.
		/// </summary>
		private void checkBoxMSSQLUserTrustedConnection_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryMSSQLUserPassword.Enabled = this.checkBoxMSSQLUserTrustedConnection.Checked == false;
			if (!this.textBoxMandatoryMSSQLUserPassword.Enabled)
			{
				this.m_strMemUserPwd = this.textBoxMandatoryMSSQLUserPassword.Text;
				this.textBoxMandatoryMSSQLUserPassword.Text = "";
			}
			else
			{
				this.textBoxMandatoryMSSQLUserPassword.Text = this.m_strMemUserPwd;
			}
			
			this.comboBoxMandatoryMSSQLUserName.Enabled = this.checkBoxMSSQLUserTrustedConnection.Checked == false;
			if (!this.comboBoxMandatoryMSSQLUserName.Enabled)
			{
				this.m_strMemUserName = this.comboBoxMandatoryMSSQLUserName.Text;
				this.comboBoxMandatoryMSSQLUserName.Text = "";
				this.comboBoxMandatoryMSSQLUserName.SelectedIndex = -1;
			}
			else
			{
				this.comboBoxMandatoryMSSQLUserName.SelectedIndex = this.comboBoxMandatoryMSSQLUserName.Items.IndexOf(this.m_strMemUserName);
				this.comboBoxMandatoryMSSQLUserName.Text = this.m_strMemUserName;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// A null value is stored but leaves the panels and databaseUI unchanged.
		/// </summary>
		public DatabaseFactory DatabaseFactory
		{
			get { return this.databaseFactory; }
			set
			{
				this.databaseFactory = value;
				if (this.databaseFactory != null)
				{
					// panels hide
					string typeString = this.databaseFactory.GetType().FullName;
					Panel panel = null;
					foreach (DictionaryEntry entry in this.databaseFactoryPanels)
					{
						panel = (Panel)entry.Value;
						panel.Visible = false;
					}

					panel = (Panel)this.databaseFactoryPanels[typeString];
					panel.Visible = true;
					// Switches the strategy object together with the panel, so later calls go to
					// the matching dialect.
					databaseUI = (DatabaseUI)panel.Tag;
				}
			}
		}

		public DatabaseProperties DatabaseProperties
		{
			get 
			{
				// Every read rebuilds the properties from the controls. The default locations of
				// logical units are then checked with the DBA account before the object is
				// returned.
				DatabaseProperties databaseProperties = databaseUI.DatabaseProperties;
				databaseFactory.CheckLogicalUnitsDefaultLocation(databaseProperties, 
					databaseProperties.DBA);
				return databaseProperties;
			}
		}

		/// <summary>
		/// Create, attach or manual creation, as chosen by the current dialect's UI from its radio
		/// buttons.
		/// </summary>
		public DatabaseOperation DatabaseOperation
		{
			get { return this.databaseUI.DatabaseOperation; }
		}
		#endregion

		#region Test connection
		/// <summary>
		/// Tests DBA, DBO and user in that order and stops at the first failure, so later accounts
		/// are not tested and show no message.
		/// </summary>
		public bool TestConnectionAllAccounts(bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
			if (!TestConnectionDBA(positiveConfirmationMessagesAllowed,
				negativeConfirmationMessagesAllowed)) return false;
			if (!TestConnectionDBO(positiveConfirmationMessagesAllowed,
				negativeConfirmationMessagesAllowed)) return false;
			if (!TestConnectionUser(positiveConfirmationMessagesAllowed,
				negativeConfirmationMessagesAllowed)) return false;

			return true;
		}

		/// <summary>
		/// Checks the DBA account's privileges. See the private overload for how it decides.
		/// </summary>
		public bool TestIsSysadmin(bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
			return this.TestIsSysadmin(databaseUI.DatabaseProperties.DBA, 
				positiveConfirmationMessagesAllowed,
				negativeConfirmationMessagesAllowed);
		}

		public bool TestConnectionDBA(bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
			return TestConnection(databaseUI.DatabaseProperties.DBA,
				positiveConfirmationMessagesAllowed, negativeConfirmationMessagesAllowed);
		}
		public bool TestConnectionDBO(bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
			return TestConnection(databaseUI.DatabaseProperties.DBO, 
				positiveConfirmationMessagesAllowed, 
				negativeConfirmationMessagesAllowed);
		}
		public bool TestConnectionUser(bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
            return TestConnection(databaseUI.DatabaseProperties.User,
                positiveConfirmationMessagesAllowed, negativeConfirmationMessagesAllowed);
        }
		/// <summary>
		/// Test connection for a user.
		/// </summary>
		/// <returns></returns>
		private bool TestConnection(DBAccount dbAccount,
			bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
        {
            // An account with a blank name and no LoginSecure fails at once, without any message
            // box, whatever the flags say. Example: the name "  " trims to an empty string.
            if (dbAccount.Name.Trim().Length == 0 && !dbAccount.LoginSecure) return false;
            bool condition = true;
            MessageBoxIcon mbi = MessageBoxIcon.Asterisk;
            string resourceKey = "wizard.database.login.succeeded";
            string additionalConnectionInfo = null;
            try
            {
                // Only DbException and BLEDatabaseException count as failures. Any other exception
                // propagates and no message box is shown.
                DatabaseOperation.CheckConnection(this.databaseUI.DatabaseProperties, dbAccount);
            }
            catch (DbException)
            {
                mbi = MessageBoxIcon.Hand;
                resourceKey = "wizard.database.login.failed";
                condition = false;
            }
            catch (MibeVio.Database.BLEDatabaseException ex)
            {
                mbi = MessageBoxIcon.Hand;
                resourceKey = "wizard.database.login.failed";
                additionalConnectionInfo = ex.Message;
                condition = false;
            }

            // The message comes from the resource key chosen above. {0} is the NT account for
            // LoginSecure logins, else the account name, and a BLEDatabaseException message is
            // appended in parentheses.
            ResourceManager resourceManager = new ResourceManager();
            string msg = resourceManager.GetString(resourceKey);
            StringBuilder msgbox = new StringBuilder();
            msgbox.AppendFormat(msg,
                dbAccount.LoginSecure ? GarteRia.LoggedUser.GetInstance().NTAccount : dbAccount.Name);

            if (additionalConnectionInfo != null)
            {
                msgbox.AppendFormat(" ({0})", additionalConnectionInfo);
            }

            // The two flags filter the message by outcome. Example: the DBA action passes (true,
            // true) and sees both outcomes, while TestIsSysadmin(false, true) reports only
            // failures.
            if ((condition && positiveConfirmationMessagesAllowed)
                || (condition == false && negativeConfirmationMessagesAllowed))
            {
                MessageBox.Show(this, msgbox.ToString(), this.DatabaseFactory.ToString(),
                    MessageBoxButtons.OK, mbi);
            }

            return condition;
        }

		private bool TestIsSysadmin(DBAccount dbAccount, 
			bool positiveConfirmationMessagesAllowed,
			bool negativeConfirmationMessagesAllowed)
		{
			bool knownSysadmin = false;

			// A LoginSecure account skips both the empty-name check and the known-name shortcut
			// and is always tested by connecting.
			if ( ! dbAccount.LoginSecure )
			{
				if (dbAccount.Name.Trim().Length == 0) return false;

				// On a DatabaseFactoryOracle9 (or a derived type), the names SYS and SYSTEM are
				// accepted without connecting. The comparison ignores case, and the success
				// message is still shown if allowed.
				if (this.DatabaseOperation.DatabaseFactory is DatabaseFactoryOracle9)
				{
					if (dbAccount.Name.ToUpper() == "SYS" || dbAccount.Name.ToUpper() == "SYSTEM")
					{
						knownSysadmin = true;
					}
				}
			}

			bool condition = true;
			MessageBoxIcon mbi = MessageBoxIcon.Asterisk;
			string resourceKey = "wizard.database.issysadmin.true";
			string additionalConnectionInfo = null;

			// Connects with the account and accepts it if it is either sysadmin or dbcreator. The
			// factory is closed in finally even when Connect throws.
			if (!knownSysadmin)
			{
				// test dynamically
				try
				{
					this.DatabaseOperation.DatabaseFactory.Connect(this.databaseUI.DatabaseProperties, dbAccount, false);
					if (!this.DatabaseOperation.DatabaseFactory.IsSysadmin
						&& !this.DatabaseOperation.DatabaseFactory.IsDbcreator)
					{
						mbi = MessageBoxIcon.Hand;
						resourceKey = "wizard.database.issysadmin.false";
						condition = false;
					}
				}
				catch (DbException)
				{
					mbi = MessageBoxIcon.Hand;
					resourceKey = "wizard.database.issysadmin.failed";
					condition = false;
				}
				catch (MibeVio.Database.BLEDatabaseException ex)
				{
					mbi = MessageBoxIcon.Hand;
					resourceKey = "wizard.database.issysadmin.failed";
					additionalConnectionInfo = ex.Message;
					condition = false;
				}
				finally
				{
					this.DatabaseOperation.DatabaseFactory.Close();
				}
			}

			ResourceManager resourceManager = new ResourceManager();
			string msg = resourceManager.GetString(resourceKey);
			StringBuilder msgbox = new StringBuilder();
			msgbox.AppendFormat(msg,
				dbAccount.LoginSecure ? GarteRia.LoggedUser.GetInstance().NTAccount : dbAccount.Name);

			if (additionalConnectionInfo != null)
			{
				msgbox.AppendFormat(" ({0})", additionalConnectionInfo);
			}
            // Every result is logged at debug level, whether or not a message box is shown.
            log.Debug(msgbox.ToString());

			if ((condition && positiveConfirmationMessagesAllowed)
				|| (condition == false && negativeConfirmationMessagesAllowed))
			{
				MessageBox.Show(this, msgbox.ToString(), this.DatabaseFactory.ToString(),
					MessageBoxButtons.OK, mbi);
			}

			return condition;
		}
		#endregion

		#region Authentication

		/// <summary>
		/// Get support for NT authentication.
		/// </summary>
		public bool IsNTAuthenticationSupported
		{
			// Connects with the DBA account. Connection errors propagate to the caller because
			// there is no catch, but Close still runs.
			get
			{
				// won't work if the DBA account fails (i.e. not a sysadmin / not a db creator)
				try
				{
					this.DatabaseOperation.DatabaseFactory.Connect(this.databaseUI.DatabaseProperties, this.databaseUI.DatabaseProperties.DBA, false);
					// The factory is given the UI's properties when it has none, before the
					// support flag is read.
					if ( this.DatabaseOperation.DatabaseFactory.DatabaseProperties == null )
					{
						this.DatabaseOperation.DatabaseFactory.DatabaseProperties = this.databaseUI.DatabaseProperties;
					}
					return this.DatabaseOperation.DatabaseFactory.IsNTAuthenticationSupported;
				}
				finally
				{
					this.DatabaseOperation.DatabaseFactory.Close();
				}
			}
		}

		/// <summary>
		/// Get support for DBMS authentication.
		/// </summary>
		public bool IsDBMSAuthenticationSupported
		{
			// Same connect-check-close sequence as IsNTAuthenticationSupported, reading the DBMS
			// flag instead.
			get
			{
				// won't work if the DBA account fails (i.e. not a sysadmin / not a db creator)
				try
				{
					this.DatabaseOperation.DatabaseFactory.Connect(this.databaseUI.DatabaseProperties, this.databaseUI.DatabaseProperties.DBA, false);
					if (this.DatabaseOperation.DatabaseFactory.DatabaseProperties == null)
					{
						this.DatabaseOperation.DatabaseFactory.DatabaseProperties = this.databaseUI.DatabaseProperties;
					}
					return this.DatabaseOperation.DatabaseFactory.IsDBMSAuthenticationSupported;
				}
				finally
				{
					this.DatabaseOperation.DatabaseFactory.Close();
				}
			}
		}

		#endregion

		/// <summary>
		/// In attach mode the schema combo, the version label and the DBO test action are shown. In
		/// create mode only the name textbox is shown, and the DBO test is hidden because the
		/// schema does not exist yet.
		/// </summary>
		private void radioButtonOracleSelectSchema_CheckedChanged(object sender, EventArgs e)
		{
			this.labelOracleModelVersion.Visible = this.radioButtonOracleSelectSchema.Checked;
			this.comboBoxMandatoryOracleSchemaName.Visible = this.radioButtonOracleSelectSchema.Checked;
			this.textBoxMandatoryOracleSchemaName.Visible = !this.radioButtonOracleSelectSchema.Checked;
			if ( this.radioButtonOracleSelectSchema.Checked )
			{
				wizard.ShowStepAction(this.stepActionTestConnectionDBO);
			}
			else
			{
				wizard.HideStepAction(this.stepActionTestConnectionDBO);
			}
		}

		/// <summary>
		/// Unlike the SQL database combo, the schema list is re-queried on every drop-down, using
		/// the Oracle UI's properties.
		/// </summary>
		private void comboBoxMandatoryOracleSchemaName_DropDown(object sender, EventArgs e)
		{
			// Update available values
			CreateListAvailableDatabases(comboBoxMandatoryOracleSchemaName);
		}

		/// <summary>
		/// Emptied so that comboBoxMSSQLCollationStrings_DropDown loads the list again for the
		/// current server.
		/// </summary>
		private void MSSQLResetCollationStringList()
		{
			this.comboBoxMSSQLCollationStrings.Items.Clear();
		}

		/// <summary>
		/// Adds the server's collations to the items already present and selects the server
		/// default. Any failure, including a cast error for a non-MSSQL factory, is swallowed and
		/// leaves the list as it was.
		/// </summary>
		private void MSSQLInitialiseCollationStringList()
		{
			try
			{
				DatabaseFactoryMSSQL2000 databaseFactoryMSSQL = (DatabaseFactoryMSSQL2000)this.databaseFactory;
				DatabasePropertiesMSSQL databaseProperties = (DatabasePropertiesMSSQL)this.databaseUI.DatabaseProperties;
				databaseFactoryMSSQL.Connect(databaseProperties, databaseProperties.DBA, false);
				try
				{
					this.comboBoxMSSQLCollationStrings.Items.AddRange(databaseFactoryMSSQL.ListCollations);
					this.comboBoxMSSQLCollationStrings.Text = databaseFactoryMSSQL.Collation;
				}
				finally
				{
					databaseFactoryMSSQL.Close();
				}
			}
			catch { };
		}

		/// <summary>
		/// In select mode it shows the chosen database's collation and locks the combo. In create
		/// mode it shows the server default and unlocks the combo. Any failure blanks the text and
		/// leaves the combo's enabled state unchanged.
		/// </summary>
		private void MSSQLSetCollationString()
		{
			if (this.databaseFactory != null)
			{
				try
				{
					DatabaseFactoryMSSQL2000 databaseFactoryMSSQL = (DatabaseFactoryMSSQL2000)this.databaseFactory;
					DatabasePropertiesMSSQL databaseProperties = (DatabasePropertiesMSSQL)this.databaseUI.DatabaseProperties;
					databaseFactoryMSSQL.Connect(databaseProperties, databaseProperties.DBA, false);
					try
					{
					if (this.radioButtonMSSQLSelectDatabase.Checked)
					{
						this.comboBoxMSSQLCollationStrings.Text = databaseFactoryMSSQL.GetDatabaseCollation(
							databaseProperties.InitialCatalog);
						this.comboBoxMSSQLCollationStrings.Enabled = false;
					}
					else
					{
						this.comboBoxMSSQLCollationStrings.Text = databaseFactoryMSSQL.Collation;
						this.comboBoxMSSQLCollationStrings.Enabled = true;
					}
					}
					finally
					{
						databaseFactoryMSSQL.Close();
					}
				}
				catch
				{
					this.comboBoxMSSQLCollationStrings.Text = "";
				};

			}
		}

		/// <summary>
		/// Applies the create or select mode to the database, DBO, user and collation controls,
		/// then re-applies the default scenario.
		/// </summary>
		private void MSSQLInitializeDatabaseControls()
		{
			this.textBoxMandatoryMSSQLDatabaseName.Visible = this.radioButtonMSSQLCreateDatabase.Checked;
			this.comboBoxMandatorySQLDatabase.Visible = this.radioButtonMSSQLSelectDatabase.Checked;
			if (this.radioButtonMSSQLCreateDatabase.Checked)
			{
				this.labelMSSQLModelVersion.Visible = false;

				// Reset default values
				if (!checkBoxMSSQLDBOTrustedConnection.Checked)
				{
                    this.comboBoxMandatoryMSSQLDBOName.Text =
                        databaseFactory.DatabaseProperties.DBO.Name;
					this.textBoxMandatoryMSSQLDBOPassword.Text =
						databaseFactory.DatabaseProperties.DBO.Password;
				}
				if (!checkBoxMSSQLUserTrustedConnection.Checked)
				{
					this.comboBoxMandatoryMSSQLUserName.Text =
						databaseFactory.DatabaseProperties.User.Name;
					this.textBoxMandatoryMSSQLUserPassword.Text =
						databaseFactory.DatabaseProperties.DBO.Password;
				}
				this.textBoxMandatoryMSSQLDatabaseName.Text = "";
				this.textBoxMandatoryMSSQLDatabaseName.Focus();

				//check the contained database availability for database a
                //creates only.
                if (this.DatabaseFactory is DatabaseFactoryMSSQL2012)
                {
                    // Visible only in create mode on a DatabaseFactoryMSSQL2012 (or derived)
                    // server. It starts unchecked and is enabled only if the server supports
                    // contained databases.
                    this.checkBoxMSSQLDBContained.Visible = true;
                    this.checkBoxMSSQLDBContained.Checked = false;
                    this.checkBoxMSSQLDBContained.Enabled = (this.DatabaseFactory as DatabaseFactoryMSSQL2012).
                            IsContainedDatabasesEnabled(this.databaseUI.DatabaseProperties);
                }
            }
			else
			{
				// For an existing database, the version label is shown and the first listed
				// database is picked unless its name already matches. Example: text "sales" and
				// first item "Sales" compare equal ignoring case, so the text is kept.
				this.labelMSSQLModelVersion.Visible = true;
				ShowModelVersionMSSQL();

				if (comboBoxMandatorySQLDatabase.Items.Count > 0)
				{
					if (String.Compare(this.comboBoxMandatorySQLDatabase.Text, this.comboBoxMandatorySQLDatabase.Items[0].ToString(), true) != 0)
					{
						this.comboBoxMandatorySQLDatabase.Text = this.comboBoxMandatorySQLDatabase.Items[0].ToString();
					}
				}
				else
				{
					this.comboBoxMandatorySQLDatabase.Text = "";
				}

				// Runs after the database is chosen, because both lists are queried for
				// InitialCatalog.
				this.MSSQLInitializeDBONameList();
				this.MSSQLInitializeUsersNameList();
				// Set after MSSQLInitializeUsersNameList, which blanks the password when it gets a
				// user list, so this default must come last.
				this.textBoxMandatoryMSSQLUserPassword.Text = databaseFactory.DatabaseProperties.DBO.Password;

				//check the contained database availability for database a
				//selected.
				this.checkBoxMSSQLDBContained.Checked = false;
				this.checkBoxMSSQLDBContained.Visible = false;
			}

			this.comboBoxMSSQLCollationStrings.Enabled = this.radioButtonMSSQLCreateDatabase.Checked;
			this.MSSQLSetCollationString();

			this.SetDefaultScenario();
		}

		/// <summary>
		/// Lists the owners of the current InitialCatalog through a DBA connection and selects the
		/// first one. A null result leaves the combo cleared and the password unchanged. Exceptions
		/// are swallowed.
		/// </summary>
		private void MSSQLInitializeDBONameList()
		{
			DatabaseFactoryMSSQL2000 databaseFactoryMSSQL = (DatabaseFactoryMSSQL2000)this.databaseFactory;
			if (databaseFactoryMSSQL != null)
			{
				try
				{
				DatabasePropertiesMSSQL databaseProperties = (DatabasePropertiesMSSQL)this.databaseUI.DatabaseProperties;
				databaseFactoryMSSQL.Connect(databaseProperties, databaseProperties.DBA, false);
				try
				{

				// Database owners list
				this.comboBoxMandatoryMSSQLDBOName.Items.Clear();

				string[] databaseOwners = databaseFactoryMSSQL.GetDatabaseOwners(databaseProperties.InitialCatalog);
				if (databaseOwners != null)
				{
					this.comboBoxMandatoryMSSQLDBOName.Items.AddRange(databaseOwners);

					if (this.comboBoxMandatoryMSSQLDBOName.Items.Count > 0)
					{
						this.comboBoxMandatoryMSSQLDBOName.Text = this.comboBoxMandatoryMSSQLDBOName.Items[0].ToString();
					}
					this.textBoxMandatoryMSSQLDBOPassword.Text = "";
				}

				}
				finally
				{
					databaseFactoryMSSQL.Close();
				}
				}
				catch {};
			}
		}

		/// <summary>
		/// Same connect-list-close pattern as MSSQLInitializeDBONameList, filling the user combo
		/// from GetDatabaseUsers.
		/// </summary>
		private void MSSQLInitializeUsersNameList()
		{
			DatabaseFactoryMSSQL2000 databaseFactoryMSSQL = (DatabaseFactoryMSSQL2000)this.databaseFactory;
			if (databaseFactoryMSSQL != null)
			{
				try
				{
					DatabasePropertiesMSSQL databaseProperties = (DatabasePropertiesMSSQL)this.databaseUI.DatabaseProperties;
					databaseFactoryMSSQL.Connect(databaseProperties, databaseProperties.DBA, false);
					try
					{
					// Database users list
					this.comboBoxMandatoryMSSQLUserName.Items.Clear();

					string[] databaseUsers = databaseFactoryMSSQL.GetDatabaseUsers(databaseProperties.InitialCatalog);
					if (databaseUsers != null)
					{
						this.comboBoxMandatoryMSSQLUserName.Items.AddRange(databaseUsers);

						if (this.comboBoxMandatoryMSSQLUserName.Items.Count > 0)
						{
							this.comboBoxMandatoryMSSQLUserName.Text = this.comboBoxMandatoryMSSQLUserName.Items[0].ToString();
						}
						this.textBoxMandatoryMSSQLUserPassword.Text = "";
					}

					}
					finally
					{
						databaseFactoryMSSQL.Close();
					}
				}
				catch { };
			}
		}

		/// <summary>
		/// When checked, the DBA fields and the attach option are disabled and create mode is
		/// forced, so DatabaseOperation returns DatabaseManualCreation. Unchecking re-enables the
		/// controls but leaves create mode selected.
		/// </summary>
		private void checkBoxOracleOperatingMode_CheckedChanged(object sender, EventArgs e)
		{
			this.textBoxMandatoryOracleDBAName.Enable(!this.checkBoxOracleOperatingMode.Checked);
			this.textBoxMandatoryOracleDBAPassword.Enable(!this.checkBoxOracleOperatingMode.Checked);
			this.radioButtonOracleSelectSchema.Enabled = !this.checkBoxOracleOperatingMode.Checked;
			if ( this.checkBoxOracleOperatingMode.Checked )
			{
				this.radioButtonOracleCreateSchema.Checked = true;
			}
		}

		/// <summary>
		/// Does nothing without a wizard. Otherwise it rebuilds the properties, fills the default
		/// locations of logical units and opens the properties form through the wizard.
		/// </summary>
		private void linkLabelDatabaseProperties_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.wizard != null)
			{
				// Show preferences dialog box
				DatabaseProperties databaseProperties = this.databaseUI.DatabaseProperties;
				databaseFactory.CheckLogicalUnitsDefaultLocation(databaseProperties,
					databaseProperties.DBA);

				FormDatabaseProperties formDatabaseProperties = new FormDatabaseProperties();
				formDatabaseProperties.Initialize(databaseProperties, this.databaseFactory);
				this.wizard.ShowUserAssistanceWindow(formDatabaseProperties);
			}
		}

		public XrtDsIniConnectionString ConnectionString
		{
			set { this.connectionString = value;}
		}

		/// <summary>
		/// Opens the model-version form for the current properties and factory, then re-queries the
		/// version label so that it shows the new value.
		/// </summary>
		public void SetModelVersion()
		{
			frmActionWindowSetModelVersion actionWindow =
				new frmActionWindowSetModelVersion();

			actionWindow.Initialize(this.databaseUI.DatabaseProperties, this.DatabaseFactory);

			actionWindow.ShowActionForm();
			this.databaseUI.ShowModelVersion();
		}
		
		private void comboBoxMandatoryOracleSchemaName_SelectedValueChanged(object sender, EventArgs e)
		{
			ShowModelVersionOracle();
		}

		/// <summary>
		/// Loads the collation list lazily, and only in create mode, since select mode shows a
		/// fixed collation.
		/// </summary>
		private void comboBoxMSSQLCollationStrings_DropDown(object sender, EventArgs e)
		{
			if (this.comboBoxMSSQLCollationStrings.Items.Count == 0 && this.radioButtonMSSQLCreateDatabase.Checked)
			{
				this.MSSQLInitialiseCollationStringList();
			}
		}

		private void SetDefaultScenario()
		{
			this.databaseUI.SetDefaultScenario();
		}

		/// <summary>
		/// Fills the saved format with the upper-cased model prefix as {0} and the version as {1}.
		/// Example: format "{0} v{1}", prefix "abc" and value "2" give "ABC v2".
		/// </summary>
		private void ShowModelVersion(Label label, string format, string value)
		{
			label.Text = string.Format(format,
				this.DatabaseFactory.Product.ModelPrefix.ToUpper(),
				value);
		}

		private void ShowModelVersionMSSQL(string value)
		{
			this.ShowModelVersion(this.labelMSSQLModelVersion,
				this.labelMSSQLModelVersionFormat,
				value);
		}

		/// <summary>
		/// Passes an empty version, so the label shows only the prefix part of the format.
		/// </summary>
		private void ShowModelVersionMSSQL()
		{
			this.ShowModelVersionMSSQL("");
		}

		private void ShowModelVersionOracle()
		{
			this.ShowModelVersionOracle("");
		}

		private void ShowModelVersionOracle(string value)
		{
			this.ShowModelVersion(this.labelOracleModelVersion,
				this.labelOracleModelVersionFormat,
				value);
		}

		/// <summary>
		/// Wired to both the MSSQL and the Oracle version labels. A click re-queries the version
		/// through the active dialect's UI.
		/// </summary>
		private void labelOracleModelVersion_Click(object sender, EventArgs e)
		{
			this.databaseUI.ShowModelVersion();
		}

		/// <summary>
		/// List of available database
		/// </summary>
		public ICollection OracleShemas
		{
			// Fills the schema combo on first access only. The live Items collection is returned,
			// so callers see later refills too.
			get
			{
				if (this.comboBoxMandatoryOracleSchemaName.Items.Count == 0)
				{
					CreateListAvailableDatabases(this.comboBoxMandatoryOracleSchemaName);
				}

				return this.comboBoxMandatoryOracleSchemaName.Items;
			}
		}

		/// <summary>
		/// An availability group forces ODBC on and locks that box. Unchecking unlocks it but
		/// leaves ODBC checked.
		/// </summary>
		private void checkBoxMSSQLAvalGroup_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxMSSQLAvalGroup.Checked)
			{
				checkBoxMSSQLUseODBC.Checked = true;
				checkBoxMSSQLUseODBC.Enabled = false;
			}
			else
				checkBoxMSSQLUseODBC.Enabled = true;
		}

		/// <summary>
		/// Mirrors the rule in OnEnterMSSQL: a contained database hides the DBO and user connection
		/// tests, and unchecking shows them again.
		/// </summary>
		private void checkBoxMSSQLDBContained_CheckedChanged(object sender, EventArgs e)
		{
            if (checkBoxMSSQLDBContained.Checked)
            {
                this.wizard.HideStepAction(this.stepActionTestConnectionDBO);
                this.wizard.HideStepAction(this.stepActionTestConnectionUser);
            }
            else
            {
                this.wizard.ShowStepAction(this.stepActionTestConnectionDBO);
                this.wizard.ShowStepAction(this.stepActionTestConnectionUser);
            }
		}

		private void textBoxMandatoryMSSQLDBOPassword_Load(object sender, EventArgs e)
		{
		}

        #region StepActions

        /// <summary>
        /// The DBA test shows both outcomes. The privilege check runs only after a successful
        /// connection and reports only failures.
        /// </summary>
        private class StepActionTestConnectionDBA : StepAction
        {
            private StepDatabase stepDatabase;

            public StepActionTestConnectionDBA(StepDatabase stepDatabase)
                : base()
            {
                this.stepDatabase = stepDatabase;
            }

            public override void OnAction()
            {
                if (stepDatabase.TestConnectionDBA(true, true))
                {
                    stepDatabase.TestIsSysadmin(false, true);
                }
            }
        }

        /// <summary>
        /// Tests the DBO account and reports both success and failure.
        /// </summary>
        private class StepActionTestConnectionDBO : StepAction
        {
            private StepDatabase stepDatabase;

            public StepActionTestConnectionDBO(StepDatabase stepDatabase)
                : base()
            {
                this.stepDatabase = stepDatabase;
            }

            public override void OnAction()
            {
                stepDatabase.TestConnectionDBO(true, true);
            }
        }

        /// <summary>
        /// Tests the user account and reports both success and failure.
        /// </summary>
        private class StepActionTestConnectionUser : StepAction
        {
            private StepDatabase stepDatabase;

            public StepActionTestConnectionUser(StepDatabase stepDatabase)
                : base()
            {
                this.stepDatabase = stepDatabase;
            }

            public override void OnAction()
            {
                stepDatabase.TestConnectionUser(true, true);
            }
        }

        /// <summary>
        /// Opens the model-version form through StepDatabase.SetModelVersion.
        /// </summary>
        private class StepActionSetModelVersion : StepAction
        {
            private StepDatabase stepDatabase;

            public StepActionSetModelVersion(StepDatabase stepDatabase)
                : base()
            {
                this.stepDatabase = stepDatabase;
            }

            public override void OnAction()
            {
                stepDatabase.SetModelVersion();
            }
        }

        #endregion

        #region DatabaseUI

        /// <summary>
        /// Per-dialect strategy, one instance per panel. It maps the parent's controls to a
        /// DatabaseProperties object and picks the DatabaseOperation. Subclasses must create their
        /// properties object in OnEnter, before any property read.
        /// </summary>
        public abstract class DatabaseUI
		{
			protected StepDatabase parent;

			public DatabaseUI(StepDatabase parent)
			{
				this.parent = parent;
			}

			/// <summary>
			/// Shows "?" when no factory is set or when the version query throws for any reason.
			/// The query uses the DBO account on freshly rebuilt properties.
			/// </summary>
			public void ShowModelVersion()
			{
				string modelVersion = "?";
				if (this.parent.DatabaseFactory != null)
				{
					try
					{
						DatabaseProperties databaseProperties = this.DatabaseProperties;
						modelVersion = this.parent.DatabaseFactory.GetModelVersion(databaseProperties, databaseProperties.DBO);
					}
					catch { };
				}
				this.PrivateShowModelVersion(modelVersion);
			}

			/// <summary>
			/// Unlike StepDatabase.ShowModelVersion, this overload puts the upper-cased product
			/// name into {0}.
			/// </summary>
			public void PrivateShowModelVersion(Label label, string format, string value)
			{
				label.Text = string.Format(format,
					this.parent.DatabaseFactory.Product.Name.ToUpper(),
					value);
			}


			public abstract void OnEnter();
			public abstract void OnLeave();
			public abstract void PrivateShowModelVersion(string version);
			public abstract DatabaseProperties DatabaseProperties { get; }
			public abstract DatabaseOperation DatabaseOperation { get; }

			/// <summary>
			/// Validates the rebuilt properties with the DBO account. Exceptions reach
			/// StepDatabase.OnLeave.
			/// </summary>
			public void CheckDatabaseProperties()
			{
				DatabaseProperties databaseProperties = this.DatabaseProperties;
				this.parent.DatabaseFactory.CheckDatabaseProperties(databaseProperties, databaseProperties.DBO);
			}

			/// <summary>
			/// Hands the rebuilt properties to the factory on each call, so every call reflects the
			/// current controls.
			/// </summary>
			public void SetDefaultScenario()
			{
				DatabaseProperties databaseProperties = this.DatabaseProperties;
				parent.DatabaseFactory.SetDefaultScenario(databaseProperties);
			}
		}

		/// <summary>
		/// The MSSQL mapping. Its properties object is replaced on every OnEnter, which also
		/// discards the cached IsDatabaseContained value.
		/// </summary>
		private class DatabaseUIMSSQL : DatabaseUI
		{
			private DatabasePropertiesMSSQL databaseProperties;

			public DatabaseUIMSSQL(StepDatabase parent)
				: base(parent)
			{
			}

            public override void OnEnter()
            {
                this.databaseProperties = new DatabasePropertiesMSSQL();
                this.parent.OnEnterMSSQL();
            }

            public override void OnLeave()
            {
                this.parent.OnLeaveMSSQL();
            }

            public override void PrivateShowModelVersion(string version)
            {
                this.parent.ShowModelVersionMSSQL(version);
            }

            public override DatabaseProperties DatabaseProperties
            {
                get
                {
                    // A LoginSecure DBA gets an empty name and password, whatever the text boxes
                    // contain.
                    this.databaseProperties.DBA.LoginSecure = this.parent.radioButtonMSSQLTrustedConnection.Checked;
                    this.databaseProperties.DBA.Password = this.databaseProperties.DBA.LoginSecure ? "" : this.parent.textBoxMandatoryMSSQLDBAPassword.Text;
                    this.databaseProperties.DBA.Name = this.databaseProperties.DBA.LoginSecure ? "" : this.parent.textBoxMandatoryMSSQLDBAName.Text;

                    // "(local)" or "." (ignoring case) becomes the machine name. Example:
                    // "(LOCAL)" is replaced, while "(local)\SQLEXPRESS" is kept because only the
                    // whole string is compared.
                    string dataSource = this.parent.comboBoxMandatorySQLServerName.Text.Trim();
                    foreach (string name in new string[] { "(local)", "." })
                    {
                        if (new CaseInsensitiveComparer().Compare(dataSource, name) == 0)
                        {
                            dataSource = SystemInformation.ComputerName;
                            break;
                        }
                    }
                    this.databaseProperties.Datasource = dataSource;
                    // The catalog comes from the combo in select mode and from the textbox in
                    // create mode.
                    this.databaseProperties.InitialCatalog = this.parent.radioButtonMSSQLSelectDatabase.Checked ? this.parent.comboBoxMandatorySQLDatabase.Text : this.parent.textBoxMandatoryMSSQLDatabaseName.Text;
                    // The DBO and user accounts follow the same rule as the DBA: LoginSecure
                    // blanks the name and password.
                    this.databaseProperties.DBO.LoginSecure = this.parent.checkBoxMSSQLDBOTrustedConnection.Checked;
                    this.databaseProperties.DBO.Name = this.databaseProperties.DBO.LoginSecure ? "" : this.parent.comboBoxMandatoryMSSQLDBOName.Text;
                    this.databaseProperties.DBO.Password = this.databaseProperties.DBO.LoginSecure ? "" : this.parent.textBoxMandatoryMSSQLDBOPassword.Text;
                    this.databaseProperties.User.LoginSecure = this.parent.checkBoxMSSQLUserTrustedConnection.Checked;
                    this.databaseProperties.User.Name = this.databaseProperties.User.LoginSecure ? "" : this.parent.comboBoxMandatoryMSSQLUserName.Text;
                    this.databaseProperties.User.Password = this.databaseProperties.User.LoginSecure ? "" : this.parent.textBoxMandatoryMSSQLUserPassword.Text;
                    this.databaseProperties.Collation = this.parent.comboBoxMSSQLCollationStrings.Text;
                    this.databaseProperties.ServerVersion = this.parent.DatabaseFactory.MajorVersion;

                    // The ODBC, availability-group and contained flags are read only for
                    // DatabaseFactoryMSSQL2012 or derived types. Other versions get all three set
                    // to false.
                    DatabaseFactoryMSSQL2012 db2012 = this.parent.DatabaseFactory as DatabaseFactoryMSSQL2012;
                    if (db2012 != null)
                    {
                        this.databaseProperties.IsODBCConnection = this.parent.checkBoxMSSQLUseODBC.Checked;
                        this.databaseProperties.IsAvailabilityGroup = this.parent.checkBoxMSSQLAvalGroup.Checked;

                        if (this.parent.radioButtonMSSQLCreateDatabase.Checked)
                        {
                            this.databaseProperties.IsDatabaseContained = this.parent.checkBoxMSSQLDBContained.Checked;
                        }
                        else
                        {
                            // When attaching, the server is asked at most once per properties
                            // object whether the database is contained; null means not yet known.
                            // A blank catalog resets the value to null.
                            if (!string.IsNullOrWhiteSpace(this.databaseProperties.InitialCatalog))
                            {
                                if (null == this.databaseProperties.IsDatabaseContained)
                                {
                                    this.databaseProperties.IsDatabaseContained = db2012.IsDatabaseContained(this.databaseProperties);
                                }
                            }
                            else
                                this.databaseProperties.IsDatabaseContained = null;
                        }
                    }
                    else
                    {
                        this.databaseProperties.IsODBCConnection = false;
                        this.databaseProperties.IsAvailabilityGroup = false;
                        this.databaseProperties.IsDatabaseContained = false;
                    }

                    return this.databaseProperties;
                }
            }

            public override DatabaseOperation DatabaseOperation
            {
                get
				{
					// Create mode maps to DatabaseCreation and select mode to DatabaseAttachement.
					if ( this.parent.radioButtonMSSQLCreateDatabase.Checked )
					{
						return parent.DatabaseFactory.DatabaseCreation;
					}
					else
					{
						return parent.DatabaseFactory.DatabaseAttachement;
					}
				}
			}
		}

		/// <summary>
		/// The Oracle mapping, in which the schema takes the place of the database.
		/// </summary>
		private class DatabaseUIOracle : DatabaseUI
		{
            private DatabaseProperties databaseProperties;

			public DatabaseUIOracle(StepDatabase parent)
				: base(parent)
			{
			}

            public override void OnEnter()
            {
                this.databaseProperties = new DatabasePropertiesOracle();
                this.parent.OnEnterOracle();
            }

            public override void OnLeave()
            {
                this.parent.OnLeaveOracle();
            }

            public override void PrivateShowModelVersion(string version)
            {
                this.parent.ShowModelVersionOracle(version);
            }

            public override DatabaseProperties DatabaseProperties
            {
                get
                {
                    // The Oracle DBA always logs in with its name and password; LoginSecure is
                    // never set.
                    this.databaseProperties.DBA.LoginSecure = false;
                    this.databaseProperties.DBA.Password = this.parent.textBoxMandatoryOracleDBAPassword.Text;
                    this.databaseProperties.DBA.Name = this.parent.textBoxMandatoryOracleDBAName.Text;

                    // Oracle Datasource
                    if (this.parent.listBoxOracleServices.SelectedItem != null)
                    {
                        this.databaseProperties.Datasource = this.parent.listBoxOracleServices.SelectedItem.ToString();
                    }

                    this.databaseProperties.DBO.Password = this.parent.textBoxMandatoryOracleDBOPassword.Text;

                    // The schema name comes from the textbox when creating and from the combo when
                    // attaching.
                    if (this.parent.radioButtonOracleCreateSchema.Checked)
                    {
                        this.databaseProperties.DBO.Name = this.parent.textBoxMandatoryOracleSchemaName.Text;
                    }
                    else
                    {
                        this.databaseProperties.DBO.Name = this.parent.comboBoxMandatoryOracleSchemaName.Text;
                    }

                    this.databaseProperties.User.Name = this.parent.comboBoxMandatoryOracleUsersLogin.Text;
                    this.databaseProperties.User.Password = this.parent.textBoxMandatoryUsersPassword.Text;

                    // The schema name doubles as the initial catalog, so code that reads
                    // InitialCatalog works for Oracle too.
                    this.databaseProperties.InitialCatalog = this.databaseProperties.DBO.Name;

                    this.databaseProperties.ServerVersion = this.parent.DatabaseFactory.MajorVersion;

                    return this.databaseProperties;
                }
            }

            public override DatabaseOperation DatabaseOperation
            {
                get
                {
                    // Create mode with the operating-mode box checked maps to
                    // DatabaseManualCreation, create mode alone to DatabaseCreation, and attach
                    // mode to DatabaseAttachement.
                    if (this.parent.radioButtonOracleCreateSchema.Checked)
                    {
                        if (this.parent.checkBoxOracleOperatingMode.Checked)
                        {
                            return this.parent.DatabaseFactory.DatabaseManualCreation;
                        }
                        else
                        {
                            return this.parent.DatabaseFactory.DatabaseCreation;
                        }
                    }
                    else
                    {
                        return this.parent.DatabaseFactory.DatabaseAttachement;
                    }
                }
            }
        }

		#endregion
	}
}
