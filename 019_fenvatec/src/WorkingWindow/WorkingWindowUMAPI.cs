/*
 * Builds one shared administration window and opens a tab when a view shortcut arrives.
 * GetInstance creates the window once and runs the access check on every request. The constructor
 * hooks two handlers to each tab page: one for its first selection and one for every selection. It
 * also gives the three tree views their row heights and one shared check handler, and follows
 * culture changes of the logged user. OnLoadBLEView looks up the shortcut key in htViews to get a
 * tab-page name and passes it to SelectTabPage.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using log4net;

using MibeVio.Types;
using MibeVio.Log;
using MibeVio.UMAPI;
using fenvatec.xcsmcControls;
using fenvatec.Controls;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace fenvatec.WorkingWindow
{
	public partial class WorkingWindowUMAPI : WorkingWindow, IWorkingWindow
	{
		#region Constants
		/// <summary>
		/// Tab-page names stored as values in htViews and passed to SelectTabPage. The strings
		/// follow the page field names rather than the constant names, so cszTabPageSetting holds
		/// "tabPageSetup" and cszTabPageYourAccount holds "tabYourAccount".
		/// </summary>
		public const string cszTabPageProfiles= "tabPageProfiles";
		public const string cszTabPageSites = "tabPageSites";
		public const string cszTabPageUsers = "tabPageUsers";
        public const string cszTabPageSetting = "tabPageSetup";
        public const string cszTabPageDatabaseAudit = "tabPageDatabaseAudit";
        public const string cszTabPageUsersAudit = "tabPageUsersAudit";
        public const string cszTabPageSystemAudit = "tabPageSystemAudit";
        public const string cszTabPageYourAccount = "tabYourAccount";

		/// <summary>
		/// Designer container, disposed in Dispose only when disposing is true and the container
		/// exists.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Shared BLEUMAPI taken from BLEUMAPI.GetInstance in the constructor. OnLoad gives it to
		/// the title and returns it as this window's BLE.
		/// </summary>
		private MibeVio.UMAPI.BLEUMAPI ble;
		
		const string LinkUAB = "linkUAB";

		const string usersLabelDescription = "usersLabelDescription";
		const string usersLabelProfile = "usersLabelProfile";
		const string usersLabelSecurityLevel = "usersLabelSecurityLevel";

		const string profilesLabelDescription = "profilesLabelDescription";
		const string profilesLabelUserCount = "profilesLabelUserCount";

		const string sitesLabelDescription = "sitesLabelDescription";
		const string sitesLabelUserCount = "sitesLabelUserCount";

		const string cszUMAPIProfiles = "WorkingWindowUMAPIProfiles";
		const string cszUMAPISites = "WorkingWindowUMAPISites";
		const string cszUMAPIUsers = "WorkingWindowUMAPIUsers";

		/// <summary>
		/// Bold and regular Verdana 8.25 pt fonts, both created in the constructor after
		/// InitializeComponent.
		/// </summary>
		private System.Drawing.Font fontName;
		private System.Drawing.Font fontAttribut;

		const string cszPropertyName = "name";
		const string cszPropertyDescription = "description";
		const string cszPropertyIsNtGroup = "isntgroup";
		const string cszPropertyProfile = "profile";
		const string cszPropertySite = "site";
		const string cszPropertySecurityLevel = "securitylevel";
		const string cszPropertySeparator = "separator";
		const string cszPropertySeparator1 = "separator1";
		const string cszPropertySeparator2 = "separator2";

		const string cszProfileColumns = "ProfileColumns";
		const string cszProfilesColumns = "ProfilesColumns";
		const string cszUsersColumns = "UsersColumns";
		const string cszUserColumns = "UserColumns";
		const string cszUserIsVirtual = "UserIsVirtual";
		#endregion

        private WorkingWindowTitle workingWindowTitle;
		private fenvatec.Controls.TabControl tabControl;
		private fenvatec.Controls.TabControlPage tabPageProfiles;
		private fenvatec.Controls.TabControlPage tabPageSites;
		private fenvatec.Controls.TabControlPage tabPageUsers;


		private fenvatec.xcsmcControls.BLEItemTreeView profilesTreeView;
		private fenvatec.xcsmcControls.BLEItemTreeView sitesTreeView;
		private fenvatec.xcsmcControls.BLEItemTreeView usersTreeView;
		private GarteRia.LoggedUser loggedUser;

        private fenvatec.Controls.TabControlPage tabPageSetup;
        private System.Windows.Forms.Label labelNTAuthenticationMode;
        private System.Windows.Forms.Label labelPassMinDigitsCount;
        private System.Windows.Forms.Label labelPassMinCapsCount;
        private System.Windows.Forms.Label labelPassMinLength;
        private System.Windows.Forms.Label labelPassHistoryLength;
        private System.Windows.Forms.Label labelPasswordNotEqUserName;
        private System.Windows.Forms.Label labelDefaultPassword;
        private System.Windows.Forms.Label labelDefaultPasswordValidityPeriod;
        private System.Windows.Forms.Label labelPasswordValidityPeriod;
        private System.Windows.Forms.Label labelLockAccountAfterNTries;
        private System.Windows.Forms.Label labelLockAccountPeriod;
        private System.Windows.Forms.Label labelCustomLDAPServerSettings;
        private System.Windows.Forms.Label labelSASettingsCheckCRLMode;
        private System.Windows.Forms.Label labelSASettingsCheckCRLFlag;
        private System.Windows.Forms.Label labelSASettingsCheckCertificateSignature;
        private System.Windows.Forms.Label labelSASettingsCheckCertificateDates;
        private System.Windows.Forms.Label labelSageIDSettingsSageIDEnabled;
        private System.Windows.Forms.Label labelSageIDSettingsProductionEnvironment;
        private fenvatec.Controls.TabControlPage tabPageSystemAudit;
        private DevExpress.XtraGrid.GridControl gridControlSystemAudit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSystemAudit;
        private GridColumn gridColumnSystemAuditUSERSACCOUNT;
        private GridColumn gridColumnSystemAuditCOMPUTER;
        private GridColumn gridColumnSystemAuditEVENTSTATUS;
        private GridColumn gridColumnSystemAuditDATE;
        private GridColumn gridColumnSystemAuditTIME;
        private GridColumn gridColumnSystemAuditUSER;
        private GridColumn gridColumnSystemAuditDESCRIPTION;
        private fenvatec.Controls.TabControlPage tabPageUsersAudit;
        private DevExpress.XtraGrid.GridControl gridControlUsersAudit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUsersAudit;
        private GridColumn gridColumnUsersAuditCATEGORY;
        private GridColumn gridColumnUsersAuditUSERSACCOUNT;
        private GridColumn gridColumnUsersAuditCOMPUTER;
        private GridColumn gridColumnUsersAuditEVENTSTATUS;
        private GridColumn gridColumnUsersAuditDATE;
        private GridColumn gridColumnUsersAuditTIME;
        private GridColumn gridColumnUsersAuditPRODUCT;
        private GridColumn gridColumnUsersAuditCOMPONENT;
        private GridColumn gridColumnUsersAuditUSER;
        private GridColumn gridColumnUsersAuditDESCRIPTION;
        private fenvatec.Controls.TabControlPage tabPageDatabaseAudit;
        private Panel panelDatabaseAuditGrid;
        private GridControl gridControlDatabaseAudit;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewDatabaseAudit;
        private GridColumn gridColumnDatabaseAuditUSERACCOUNT;
        private GridColumn gridColumnDatabaseAuditCOMPUTER;
        private GridColumn gridColumnDatabaseAuditEVENTSTATUS;
        private GridColumn gridColumnDatabaseAuditDATE;
        private GridColumn gridColumnDatabaseAuditID;
        private GridColumn gridColumnDatabaseAuditTIME;
        private GridColumn gridColumnDatabaseAuditPRODUCT;
        private GridColumn gridColumnDatabaseAuditWORKGROUP;
        private GridColumn gridColumnDatabaseAuditDESCRIPTION;
        private System.Windows.Forms.TabControl tabControlScript;
        private System.Windows.Forms.TabPage tabPageScriptLog;
        private System.Windows.Forms.TabPage tabPageScriptSource;
        private fenvatec.Controls.SyntaxHighlightingTextBox.SyntaxHighlightingTextBox shtb;
        private ListView listViewLog;
        private Panel panelSearch;
        private FlowLayoutPanel flowLayoutPanelServerInfo;
        private LinkButton linkButtonSearch;
        private TextBox textBoxSearch;
        private CheckBox checkBoxRegEx;
        private SplitContainer splitContainerDBAudit;

        /// <summary>
        /// Maps a shortcut key, which is a full MibeVio.UMAPI view type name, to one of the cszTabPage
        /// names. It is filled once in the constructor, and a Hashtable lookup of a key that is not
        /// there returns null.
        /// </summary>
        Hashtable htViews;
        private TabControlPage tabYourAccount;
        private Label labelAccountInformation;
        private Panel panelAccountInformation;
        private Panel panelAccountInformationCaption;
        private Label labelNameCaption;
        private Label labelNameValue;
        private Label labelUserTypeCaption;
        private Label labelUserTypeValue;
        private Label labelLangCaption;
        private Label labelLangValue;
        /// <summary>
        /// One shared window for the whole process, created on demand by GetInstance and cleared by
        /// DeleteInstance.
        /// </summary>
        static WorkingWindowUMAPI instance;
        public static WorkingWindowUMAPI GetInstance()
        {
            // The window is built only on the first call or after DeleteInstance.
            // CheckUserAccesses runs on every call, so a reused window repeats the check each time
            // it is requested.
            if (instance == null)
            {
                instance = new WorkingWindowUMAPI();
            }
            instance.CheckUserAccesses();
            return instance;
        }
        public static void DeleteInstance()
        {
            // Only drops the static reference and does not dispose the window. The next
            // GetInstance call builds a fresh window with new handlers and a new htViews.
            instance = null;
        }

        /// <summary>
        /// Row and row-control heights applied to all three tree views. Field initializers run
        /// before the constructor body, so both values are set when the constructor copies them.
        /// </summary>
        int itemHeight = 20;
        int itemControlHeight = 15;

		public WorkingWindowUMAPI()
		{
			// Must run first, because it creates the tab pages, tree views and title whose events
			// are subscribed below. Any subscription placed before it would hit a null field.
			InitializeComponent();
			
			ble = BLEUMAPI.GetInstance();

			fontName = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			fontAttribut = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

			// Each tab page gets a BeforeFirstSelection handler and a Selected handler. The same
			// pattern is repeated for the sites, users and setup pages.
			tabPageProfiles.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(tabPageProfiles_BeforeFirstSelection);
			tabPageProfiles.Selected += new fenvatec.Controls.SelectedHandler(tabPageProfiles_Selected);

			tabPageSites.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(tabPageSites_BeforeFirstSelection);
			tabPageSites.Selected += new fenvatec.Controls.SelectedHandler(tabPageSites_Selected);

			tabPageUsers.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(tabPageUsers_BeforeFirstSelection);
			tabPageUsers.Selected += new fenvatec.Controls.SelectedHandler(tabPageUsers_Selected);

            tabPageSetup.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(tabPageSetup_BeforeFirstSelection);
            tabPageSetup.Selected += new fenvatec.Controls.SelectedHandler(tabPageSetup_Selected);

			profilesTreeView.ItemHeight = itemHeight;
			profilesTreeView.ItemControlHeight = itemControlHeight;
			// All three tree views raise CheckedChanged into the one node_CheckedChanged handler,
			// so that handler serves profiles, sites and users alike.
			profilesTreeView.CheckedChanged += new CheckedChangedHandler(node_CheckedChanged);
			sitesTreeView.ItemHeight = itemHeight;
			sitesTreeView.ItemControlHeight = itemControlHeight;
			sitesTreeView.CheckedChanged += new CheckedChangedHandler(node_CheckedChanged);
			usersTreeView.ItemHeight = itemHeight;
			usersTreeView.ItemControlHeight = itemControlHeight;
			usersTreeView.CheckedChanged += new CheckedChangedHandler(node_CheckedChanged);
		
			// The logged user comes from the shared LoggedUser instance. Subscribing to
			// CultureInfoChanged lets the window react when that user's culture changes.
			loggedUser = GarteRia.LoggedUser.GetInstance();
			loggedUser.CultureInfoChanged += new GarteRia.CultureInfoChangedHandler(loggedUser_CultureInfoChanged);

            // The audit pages and the account page are wired in the same way. Here Selected is
            // subscribed before BeforeFirstSelection, the reverse of the order used above.
            tabPageSystemAudit.Selected += new SelectedHandler(tabPageSystemAudit_Selected);
            tabPageSystemAudit.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabPageSystemAudit_BeforeFirstSelection);

            tabPageUsersAudit.Selected += new SelectedHandler(tabPageUsersAudit_Selected);
            tabPageUsersAudit.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabPageUsersAudit_BeforeFirstSelection);

            tabPageDatabaseAudit.Selected += new SelectedHandler(tabPageDatabaseAudit_Selected);
            tabPageDatabaseAudit.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabPageDatabaseAudit_BeforeFirstSelection);

            tabYourAccount.Selected += new SelectedHandler(tabYourAccount_Selected);
            tabYourAccount.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabYourAccount_BeforeFirstSelection);

            // Example: a shortcut whose Key is "MibeVio.UMAPI.BLEViewUMAPISetting" resolves to
            // "tabPageSetup". A key that is missing here gives null in OnLoadBLEView.
            htViews = new Hashtable();
            htViews["MibeVio.UMAPI.BLEViewUMAPIUsersAudit"] = cszTabPageUsersAudit;
            htViews["MibeVio.UMAPI.BLEViewUMAPISystemAudit"] = cszTabPageSystemAudit;
            htViews["MibeVio.UMAPI.BLEViewUMAPIDatabaseAudit"] = cszTabPageDatabaseAudit;
            htViews["MibeVio.UMAPI.BLEViewUMAPIProfiles"] = cszTabPageProfiles;
            htViews["MibeVio.UMAPI.BLEViewUMAPISites"] = cszTabPageSites;
            htViews["MibeVio.UMAPI.BLEViewUMAPISetting"] = cszTabPageSetting;
            htViews["MibeVio.UMAPI.BLEViewUMAPIUsers"] = cszTabPageUsers;
            htViews["MibeVio.UMAPI.BLEViewUMAPIYourAccount"] = cszTabPageYourAccount;

            // Keeps the tab control directly below the title whenever the title changes size.
            workingWindowTitle.SizeChanged += new EventHandler(workingWindowTitle_SizeChanged);

		}
       
        void workingWindowTitle_SizeChanged(object sender, EventArgs e)
        {
            // The X position is kept and only Y is moved. Example: with the title at Y = 0 and
            // height 40, the tab control's top becomes 40.
            tabControl.Location = new Point(tabControl.Location.X, workingWindowTitle.Location.Y + workingWindowTitle.Size.Height);
        }
    
		protected override BLE OnLoad()
		{
            // The title receives the same BLEUMAPI instance that is returned as this window's BLE.
            workingWindowTitle.BLE = ble;

			return ble;
		}

        protected override void OnLoadBLEView(BLEShortcut shortcut)
        {
            // The cast from the Hashtable value to string turns an unknown key's null into a null
            // string, which is passed to SelectTabPage unchanged.
            SelectTabPage((string)htViews[shortcut.Key]);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose. base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(loggedUser != null)
				{
					loggedUser.CultureInfoChanged -= new GarteRia.CultureInfoChangedHandler(loggedUser_CultureInfoChanged);
				}
				if(fontName != null)
				{
					fontName.Dispose();
				}
				if(fontAttribut != null)
				{
					fontAttribut.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
