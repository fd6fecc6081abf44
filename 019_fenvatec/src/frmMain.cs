/*
 * Main window of the console, run as a single form obtained through GetInstance once Main has
 * verified the executable's signature. frmMain_Load drives startup in a fixed order: detect the
 * directory domain, collapse the assistance pane, offer settings migration, check the data-link
 * service, find or create workgroups, log in, load the BLE objects and preferences, then open the
 * first view. Clicking a linked task goes through OpenWorkingWindow and GetWorkingWindow, which
 * build views by reflection and cache them in views. Action clicks are passed to
 * currentWorkingWindow. A workgroup change tears down the registered MibeVio and cached views through
 * their static DeleteInstance methods, then reloads the MibeVio.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using log4net;
using System.Reflection;
using System.Resources;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Environment;
using GarteRia;
using UMAPILib;
using System.Collections;
using System.DirectoryServices;
using fenvatec.UserAssistanceWindows;
using fenvatec.WorkingWindow;
using fenvatec.xcsmcControls;

namespace fenvatec
{
  /// <summary>
  /// The constructor is private, so the only instance is the one made by GetInstance, which Main
  /// runs.
  /// </summary>
  public class frmMain : System.Windows.Forms.Form
  {
    public const string cAdminHost = "AdminHost";
    public const int    HelpBarWidth = 16;

    #region Variables
    // Through GarteRia's Log, log4net is set up from its shipped configuration before the program's first log line.
    private static readonly ILog log = GarteRia.Log.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Logged-user object taken in the constructor; its events update the user label, reload
    /// everything on a workgroup change and relocalize texts on a culture change.
    /// </summary>
    private GarteRia.LoggedUser                           loggedUser;
    /// <summary>
    /// Authentication type reported by the login dialog; it is applied to loggedUser before any
    /// later credential login.
    /// </summary>
    private UmapiEnums.UmapiUserAuthenticationType        authType;

    private System.ComponentModel.IContainer            components;
    private System.Windows.Forms.Panel                  IDBar;
    private System.Windows.Forms.Panel                  panelLogo;
    private System.Windows.Forms.Panel                  panelUser;
    private System.Windows.Forms.Panel                  panelTitle;
    private System.Windows.Forms.Label                  lblXU;
    private System.Windows.Forms.Panel                  panelLinks;
    private System.Windows.Forms.Label                  lblUserName;
    private System.Windows.Forms.Panel                  panelUserMargin;
    private System.Windows.Forms.LinkLabel              linkLabelExit;
    private System.Windows.Forms.Panel                  navigationBar;
    private System.Windows.Forms.Panel                  panelNavigationBar;
    private System.Windows.Forms.PictureBox             pictureBoxNavigationFace; 
    private NJFLib.Controls.CollapsibleSplitter         splitterNavigationBar;
    private System.Windows.Forms.Panel                  userAssistanceBar;
    private System.Windows.Forms.Panel                  userAssistanceWindow;
    private NJFLib.Controls.CollapsibleSplitter         splitterUserAssistanceWindow;
    private fenvatec.WorkingWindow.WorkingWindow        workingWindow;
    private fenvatec.WorkingWindow.WorkingWindowHome    workingWindowHome;
    /// <summary>
    /// View shown inside workingWindow, either the home view or whatever OpenWorkingWindow last
    /// opened; action shortcuts are executed on it.
    /// </summary>
    private fenvatec.WorkingWindow.WorkingWindow        currentWorkingWindow;
    /// <summary>
    /// Width to restore when the assistance pane reopens, remembered while the pane is collapsed to
    /// zero width.
    /// </summary>
    private int                                         userAssistanceWindowWidth;
    private System.Drawing.Pen                          linePen;

    private System.Windows.Forms.PictureBox             helpButton;
    /// <summary>
    /// Help file of the current view; null means none, and the help button is then hidden.
    /// </summary>
    private string                                      helpPath = null;
    private System.Windows.Forms.ImageList              imageListBLEActions;
    /// <summary>
    /// Set by Login from the dialog's result; selects which MibeVio LoadMibeVio registers and which first
    /// view frmMain_Load shows.
    /// </summary>
    private GarteRia.enumLoginType                      loginType;
    private bool                                        isActiveDirectoryDomain;
    private DevExpress.XtraNavBar.NavBarControl         navBarControl;
    private DevExpress.XtraNavBar.NavBarGroup           navBarGroupLinkedTasks;
    private DevExpress.XtraNavBar.NavBarGroup           navBarGroupActions;
    /// <summary>
    /// Wrappers around the two nav bar groups; they raise ShortcutClicked with the clicked
    /// BLEShortcut as the sender.
    /// </summary>
    private fenvatec.xcsmcControls.NavBarGroup          frmMenuActions;
    private fenvatec.xcsmcControls.NavBarGroup          frmMenuLinkedTasks;



    #endregion

    #region Constructors
    private frmMain()
    {
      loggedUser = GarteRia.LoggedUser.GetInstance();

      // Must run before the menu wrappers, the image dictionary and the link refreshes below,
      // because they all use controls it creates.
      InitializeComponent();

      frmMenuActions = new fenvatec.xcsmcControls.NavBarGroup(navBarControl, navBarGroupActions);
      frmMenuLinkedTasks = new fenvatec.xcsmcControls.NavBarGroup(navBarControl, navBarGroupLinkedTasks);
      frmMenuActions.ShortcutClicked += new System.EventHandler(frmMenuActions_ShortcutClicked);
      frmMenuLinkedTasks.ShortcutClicked += new System.EventHandler(frmMenuLinkedTasks_ShortcutClicked);

      linePen = new Pen(Color.LightGray);
      loggedUser.LoginChanged     += new LoginChangedHandler(loggedUser_LoginChanged);
      loggedUser.WorkgroupChanged += new WorkgroupChangedHandler(loggedUser_WorkgroupChanged);
      loggedUser.WorkgroupNameChanged += new WorkgroupChangedHandler(loggedUser_WorkgroupNameChanged);
      loggedUser.CultureInfoChanged += new CultureInfoChangedHandler(loggedUser_CultureInfoChanged);

      fenvatec.xcsmcControls.ImageDictionary.CreateInstance(imageListBLEActions);

      // Loads the culture-specific link texts from the form resources; see Refresh(LinkLabel).
      Refresh(linkLabelExit);
      Refresh(linkLabelAbout);

      log.InfoFormat("fenvatec started by {0} on  machine {1}", loggedUser.NTAccount, SystemInformation.ComputerName);
      // The action window type and its Execute method are looked up by name at run time, so this
      // string must match that class's full name.
      global::MibeVio.Database.DBAccount.frmNewDBUserExecute
        = System.Reflection.Assembly.GetExecutingAssembly()
        .GetType("fenvatec.ActionWindows.frmActionWindowDatabaseNewDBUser")
        .GetMethod("Execute");
    }
    #endregion

    #region Methods
    #region Methods - Windows Form Designer generated code - void InitializeComponent()
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout; its last statement starts the form minimized, and frmMain_Load restores it
    /// to Normal only after a successful login.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      DevExpress.XtraNavBar.ViewInfo.UltraFlatExplorerBarViewInfoRegistrator ultraFlatExplorerBarViewInfoRegistrator1 = new DevExpress.XtraNavBar.ViewInfo.UltraFlatExplorerBarViewInfoRegistrator();
      this.IDBar = new System.Windows.Forms.Panel();
      this.panelTitle = new System.Windows.Forms.Panel();
      this.panelHeader = new System.Windows.Forms.Panel();
      this.lblXU = new System.Windows.Forms.Label();
      this.panelUser = new System.Windows.Forms.Panel();
      this.panelLinks = new System.Windows.Forms.Panel();
      this.lblUserName = new System.Windows.Forms.Label();
      this.linkLabelAbout = new System.Windows.Forms.LinkLabel();
      this.linkLabelExit = new System.Windows.Forms.LinkLabel();
      this.panelUserMargin = new System.Windows.Forms.Panel();
      this.panelLogo = new System.Windows.Forms.Panel();
      this.panelLogoImage = new System.Windows.Forms.Panel();
      this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
      this.navigationBar = new System.Windows.Forms.Panel();
      this.navBarControl = new DevExpress.XtraNavBar.NavBarControl();
      this.navBarGroupLinkedTasks = new DevExpress.XtraNavBar.NavBarGroup();
      this.navBarGroupActions = new DevExpress.XtraNavBar.NavBarGroup();
      this.panelNavigationBar = new System.Windows.Forms.Panel();
      this.pictureBoxNavigationFace = new System.Windows.Forms.PictureBox();
      this.splitterNavigationBar = new NJFLib.Controls.CollapsibleSplitter();
      this.userAssistanceBar = new System.Windows.Forms.Panel();
      this.helpButton = new System.Windows.Forms.PictureBox();
      this.userAssistanceWindow = new System.Windows.Forms.Panel();
      this.splitterUserAssistanceWindow = new NJFLib.Controls.CollapsibleSplitter();
      this.workingWindow = new fenvatec.WorkingWindow.WorkingWindow();
      this.workingWindowHome = new fenvatec.WorkingWindow.WorkingWindowHome();
      this.imageListBLEActions = new System.Windows.Forms.ImageList(this.components);
      this.IDBar.SuspendLayout();
      this.panelTitle.SuspendLayout();
      this.panelUser.SuspendLayout();
      this.panelLinks.SuspendLayout();
      this.panelLogo.SuspendLayout();
      this.panelLogoImage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
      this.navigationBar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).BeginInit();
      this.panelNavigationBar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNavigationFace)).BeginInit();
      this.userAssistanceBar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.helpButton)).BeginInit();
      this.workingWindow.SuspendLayout();
      this.SuspendLayout();
      // 
      // IDBar
      // 
      this.IDBar.BackColor = System.Drawing.SystemColors.Window;
      this.IDBar.Controls.Add(this.panelTitle);
      this.IDBar.Controls.Add(this.panelUser);
      this.IDBar.Controls.Add(this.panelLogo);
      resources.ApplyResources(this.IDBar, "IDBar");
      this.IDBar.Name = "IDBar";
      this.IDBar.Paint += new System.Windows.Forms.PaintEventHandler(this.IDBar_Paint);
      // 
      // panelTitle
      // 
      this.panelTitle.Controls.Add(this.panelHeader);
      this.panelTitle.Controls.Add(this.lblXU);
      resources.ApplyResources(this.panelTitle, "panelTitle");
      this.panelTitle.Name = "panelTitle";
      // 
      // panelHeader
      // 
      resources.ApplyResources(this.panelHeader, "panelHeader");
      this.panelHeader.Name = "panelHeader";
      // 
      // lblXU
      // 
      resources.ApplyResources(this.lblXU, "lblXU");
      this.lblXU.ForeColor = System.Drawing.SystemColors.AppWorkspace;
      this.lblXU.Name = "lblXU";
      // 
      // panelUser
      // 
      this.panelUser.Controls.Add(this.panelLinks);
      resources.ApplyResources(this.panelUser, "panelUser");
      this.panelUser.Name = "panelUser";
      this.panelUser.Paint += new System.Windows.Forms.PaintEventHandler(this.panelUser_Paint);
      // 
      // panelLinks
      // 
      resources.ApplyResources(this.panelLinks, "panelLinks");
      this.panelLinks.Controls.Add(this.lblUserName);
      this.panelLinks.Controls.Add(this.linkLabelAbout);
      this.panelLinks.Controls.Add(this.linkLabelExit);
      this.panelLinks.Controls.Add(this.panelUserMargin);
      this.panelLinks.Name = "panelLinks";
      // 
      // lblUserName
      // 
      this.lblUserName.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.lblUserName, "lblUserName");
      this.lblUserName.ForeColor = System.Drawing.Color.White;
      this.lblUserName.Name = "lblUserName";
      // 
      // linkLabelAbout
      // 
      this.linkLabelAbout.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.linkLabelAbout.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.linkLabelAbout, "linkLabelAbout");
      this.linkLabelAbout.LinkColor = System.Drawing.Color.White;
      this.linkLabelAbout.Name = "linkLabelAbout";
      this.linkLabelAbout.TabStop = true;
      this.linkLabelAbout.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelAbout_LinkClicked);
      this.linkLabelAbout.Paint += new System.Windows.Forms.PaintEventHandler(this.linkLabelAbout_Paint);
      // 
      // linkLabelExit
      // 
      this.linkLabelExit.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(192)))), ((int)(((byte)(224)))));
      this.linkLabelExit.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.linkLabelExit, "linkLabelExit");
      this.linkLabelExit.LinkColor = System.Drawing.Color.White;
      this.linkLabelExit.Name = "linkLabelExit";
      this.linkLabelExit.TabStop = true;
      this.linkLabelExit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelExit_LinkClicked);
      // 
      // panelUserMargin
      // 
      this.panelUserMargin.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.panelUserMargin, "panelUserMargin");
      this.panelUserMargin.Name = "panelUserMargin";
      // 
      // panelLogo
      // 
      this.panelLogo.Controls.Add(this.panelLogoImage);
      resources.ApplyResources(this.panelLogo, "panelLogo");
      this.panelLogo.Name = "panelLogo";
      // 
      // panelLogoImage
      // 
      resources.ApplyResources(this.panelLogoImage, "panelLogoImage");
      this.panelLogoImage.Controls.Add(this.pictureBoxLogo);
      this.panelLogoImage.Name = "panelLogoImage";
      // 
      // pictureBoxLogo
      // 
      this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
      this.pictureBoxLogo.Name = "pictureBoxLogo";
      this.pictureBoxLogo.TabStop = false;
      // 
      // navigationBar
      // 
      this.navigationBar.BackColor = System.Drawing.SystemColors.Window;
      this.navigationBar.Controls.Add(this.navBarControl);
      this.navigationBar.Controls.Add(this.panelNavigationBar);
      resources.ApplyResources(this.navigationBar, "navigationBar");
      this.navigationBar.Name = "navigationBar";
      this.navigationBar.SizeChanged += new System.EventHandler(this.navigationBar_SizeChanged);
      this.navigationBar.Paint += new System.Windows.Forms.PaintEventHandler(this.navigationBar_Paint);
      // 
      // navBarControl
      // 
      this.navBarControl.ActiveGroup = this.navBarGroupLinkedTasks;
      this.navBarControl.Appearance.Background.BackColor = System.Drawing.Color.White;
      this.navBarControl.Appearance.Background.Options.UseBackColor = true;
      resources.ApplyResources(this.navBarControl, "navBarControl");
      this.navBarControl.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroupLinkedTasks,
            this.navBarGroupActions});
      this.navBarControl.LookAndFeel.SkinName = "Money Twins";
      this.navBarControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Office2003;
      this.navBarControl.Name = "navBarControl";
      this.navBarControl.OptionsNavPane.ExpandedWidth = 216;
      this.navBarControl.View = ultraFlatExplorerBarViewInfoRegistrator1;
      // 
      // navBarGroupLinkedTasks
      // 
      resources.ApplyResources(this.navBarGroupLinkedTasks, "navBarGroupLinkedTasks");
      this.navBarGroupLinkedTasks.Expanded = true;
      this.navBarGroupLinkedTasks.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
      this.navBarGroupLinkedTasks.Name = "navBarGroupLinkedTasks";
      // 
      // navBarGroupActions
      // 
      resources.ApplyResources(this.navBarGroupActions, "navBarGroupActions");
      this.navBarGroupActions.Expanded = true;
      this.navBarGroupActions.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
      this.navBarGroupActions.Name = "navBarGroupActions";
      // 
      // panelNavigationBar
      // 
      this.panelNavigationBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
      this.panelNavigationBar.Controls.Add(this.pictureBoxNavigationFace);
      resources.ApplyResources(this.panelNavigationBar, "panelNavigationBar");
      this.panelNavigationBar.Name = "panelNavigationBar";
      this.panelNavigationBar.Paint += new System.Windows.Forms.PaintEventHandler(this.panelNavigationBar_Paint);
      // 
      // pictureBoxNavigationFace
      // 
      resources.ApplyResources(this.pictureBoxNavigationFace, "pictureBoxNavigationFace");
      this.pictureBoxNavigationFace.Name = "pictureBoxNavigationFace";
      this.pictureBoxNavigationFace.TabStop = false;
      // 
      // splitterNavigationBar
      // 
      this.splitterNavigationBar.AnimationDelay = 20;
      this.splitterNavigationBar.AnimationStep = 20;
      this.splitterNavigationBar.BackColor = System.Drawing.SystemColors.Control;
      this.splitterNavigationBar.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.splitterNavigationBar.ControlToHide = this.navigationBar;
      this.splitterNavigationBar.ExpandParentForm = false;
      resources.ApplyResources(this.splitterNavigationBar, "splitterNavigationBar");
      this.splitterNavigationBar.Name = "splitterNavigationBar";
      this.splitterNavigationBar.TabStop = false;
      this.splitterNavigationBar.UseAnimations = false;
      this.splitterNavigationBar.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // userAssistanceBar
      // 
      this.userAssistanceBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
      this.userAssistanceBar.Controls.Add(this.helpButton);
      resources.ApplyResources(this.userAssistanceBar, "userAssistanceBar");
      this.userAssistanceBar.Name = "userAssistanceBar";
      // 
      // helpButton
      // 
      resources.ApplyResources(this.helpButton, "helpButton");
      this.helpButton.Name = "helpButton";
      this.helpButton.TabStop = false;
      this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
      this.helpButton.MouseEnter += new System.EventHandler(this.helpButton_MouseEnter);
      this.helpButton.MouseLeave += new System.EventHandler(this.helpButton_MouseLeave);
      // 
      // userAssistanceWindow
      // 
      resources.ApplyResources(this.userAssistanceWindow, "userAssistanceWindow");
      this.userAssistanceWindow.Name = "userAssistanceWindow";
      // 
      // splitterUserAssistanceWindow
      // 
      this.splitterUserAssistanceWindow.AnimationDelay = 20;
      this.splitterUserAssistanceWindow.AnimationStep = 20;
      this.splitterUserAssistanceWindow.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
      this.splitterUserAssistanceWindow.ControlToHide = this.userAssistanceWindow;
      resources.ApplyResources(this.splitterUserAssistanceWindow, "splitterUserAssistanceWindow");
      this.splitterUserAssistanceWindow.ExpandParentForm = false;
      this.splitterUserAssistanceWindow.Name = "splitterUserAssistanceWindow";
      this.splitterUserAssistanceWindow.TabStop = false;
      this.splitterUserAssistanceWindow.UseAnimations = false;
      this.splitterUserAssistanceWindow.VisualStyle = NJFLib.Controls.VisualStyles.XP;
      // 
      // workingWindow
      // 
      this.workingWindow.BackColor = System.Drawing.SystemColors.Window;
      this.workingWindow.Controls.Add(this.workingWindowHome);
      resources.ApplyResources(this.workingWindow, "workingWindow");
      this.workingWindow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
      this.workingWindow.Name = "workingWindow";
      // 
      // workingWindowHome
      // 
      this.workingWindowHome.BackColor = System.Drawing.SystemColors.Window;
      resources.ApplyResources(this.workingWindowHome, "workingWindowHome");
      this.workingWindowHome.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(160)))));
      this.workingWindowHome.Name = "workingWindowHome";
      // 
      // imageListBLEActions
      // 
      this.imageListBLEActions.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBLEActions.ImageStream")));
      this.imageListBLEActions.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListBLEActions.Images.SetKeyName(0, "");
      this.imageListBLEActions.Images.SetKeyName(1, "");
      this.imageListBLEActions.Images.SetKeyName(2, "");
      this.imageListBLEActions.Images.SetKeyName(3, "");
      this.imageListBLEActions.Images.SetKeyName(4, "");
      this.imageListBLEActions.Images.SetKeyName(5, "");
      this.imageListBLEActions.Images.SetKeyName(6, "");
      this.imageListBLEActions.Images.SetKeyName(7, "");
      this.imageListBLEActions.Images.SetKeyName(8, "");
      this.imageListBLEActions.Images.SetKeyName(9, "");
      this.imageListBLEActions.Images.SetKeyName(10, "refresh2.PNG");
      // 
      // frmMain
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.workingWindow);
      this.Controls.Add(this.splitterUserAssistanceWindow);
      this.Controls.Add(this.userAssistanceWindow);
      this.Controls.Add(this.userAssistanceBar);
      this.Controls.Add(this.splitterNavigationBar);
      this.Controls.Add(this.navigationBar);
      this.Controls.Add(this.IDBar);
      this.Name = "frmMain";
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.IDBar.ResumeLayout(false);
      this.panelTitle.ResumeLayout(false);
      this.panelUser.ResumeLayout(false);
      this.panelLinks.ResumeLayout(false);
      this.panelLogo.ResumeLayout(false);
      this.panelLogoImage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
      this.navigationBar.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.navBarControl)).EndInit();
      this.panelNavigationBar.ResumeLayout(false);
      this.panelNavigationBar.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNavigationFace)).EndInit();
      this.userAssistanceBar.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.helpButton)).EndInit();
      this.workingWindow.ResumeLayout(false);
      this.ResumeLayout(false);
      this.WindowState = System.Windows.Forms.FormWindowState.Minimized;

    }
    #endregion

    /// <summary>
    /// The form runs only when the embedded signature verifies; otherwise result holds the text
    /// shown to the user. The resolve handler is installed before the form is built, so every later
    /// load can fall back on it.
    /// </summary>
    [STAThread]
    static void Main() 
    {
      string result = string.Empty;
      if(Security.WinTrust.WinTrust.VerifyEmbeddedSignatureForEXE(ref result)==true)
      { 
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(appDom_AssemblyResolve);

        Application.EnableVisualStyles();
        Application.Run(frmMain.GetInstance());
      }
      else
      {
        MessageBox.Show(result);
      }
    }

    private static System.Reflection.Assembly appDom_AssemblyResolve(object sender, System.ResolveEventArgs args)
    {
      if (args.Name.Contains("Microsoft.SqlServer.") && args.Name.Contains("10.0.0.0"))
      {
        try
        {
          return System.Reflection.Assembly.LoadWithPartialName(args.Name.Split(new char[] { ',' })[0]);
        }
        catch
        {
        }
      }
      return null;
    }

    /// <summary>
    /// Registered BLE objects keyed by their full type name, one entry per type; registering the
    /// same type again replaces the entry.
    /// </summary>
    private System.Collections.Hashtable mibevio = new System.Collections.Hashtable();
	
    private void RegisterBLE(BLE ble)
    {
      Type t= ble.GetType();

      mibevio[t.FullName]=ble; 
    }
    
    /// <summary>
    /// Returns the live table, not a copy, so callers see the clearing and reloading done on a
    /// workgroup change.
    /// </summary>
    public System.Collections.Hashtable MibeVio
    {
      get
      {
        return mibevio;
      }
    }
    
    /// <summary>
    /// Both the caption and the message are resource keys; the message text is returned so Exit can
    /// log it.
    /// </summary>
    private string ShowError(string idMessage)
    {
      ResourceManager rm = new ResourceManager();

      string Caption = rm.GetString("fenvatec");
      // A message already formatted by the caller is not a key and is shown as it is.
      string message = rm.GetString(idMessage) ?? idMessage;

      MessageBox.Show(this, message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
      return message;
    }
	
	/// <summary>
	/// A startup step that ended the program with Application.Exit leaves the form disposed while it
	/// is still minimized; Mono reads the handle of a form shown in any other state, so it is put back
	/// to normal and Application.Run ends quietly, as on Windows.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
      base.OnLoad(e);
      if (IsDisposed)
        WindowState = FormWindowState.Normal;
	}

	/// <summary>
	/// Application.Exit only starts shutdown, so every caller returns right after this call to skip
	/// the rest of its startup step.
	/// </summary>
	private void Exit(string idMessage)
	{
      string message = ShowError(idMessage);
      log.ErrorFormat("Exit:{0}", message);
      Application.Exit();
	}
    
    
    /// <summary>
    /// Workgroup logins also register the FMTAPI and environment MibeVio with their linked tasks, and
    /// the UMAPI, Fentelin and log MibeVio with Home.
    /// Every login type gets the database BLE, switched to administrator mode for
    /// DatabasesAdministration. This runs after login and again after a workgroup change has cleared
    /// mibevio.
    /// </summary>
    private void LoadMibeVio()
    {
      BLEDatabase bleDatabase;

      if (loginType == enumLoginType.WorkgroupAdministration)
      {
        BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
        bleFMTAPI.AddLinkedTask(new BLEShortcut("MibeVio.HOME.BLEViewHome"));
        bleFMTAPI.AddLinkedTask(new BLEShortcut("MibeVio.Environment.BLEViewEnvironmentLicenses"));
        RegisterBLE(bleFMTAPI);

        BLEEnvironment bleEnvironment = BLEEnvironment.GetInstance();
        bleEnvironment.AddLinkedTask(new BLEShortcut("MibeVio.HOME.BLEViewHome"));
        bleEnvironment.AddLinkedTask(new BLEShortcut("MibeVio.FMTAPI.BLEViewFMTAPIProducts"));
        bleEnvironment.AddLinkedTask(new BLEShortcut("MibeVio.FMTAPI.BLEViewFMTAPIFamilies"));
        bleEnvironment.AddLinkedTask(new BLEShortcut("MibeVio.FMTAPI.BLEViewFMTAPIFormats"));
        RegisterBLE(bleEnvironment);

        foreach (BLE ble in new BLE[] { global::MibeVio.UMAPI.BLEUMAPI.GetInstance(), global::MibeVio.Fentelin.BLEFentelin.GetInstance(), global::MibeVio.Log.BLELog.GetInstance() })
        {
          ble.AddLinkedTask(new BLEShortcut("MibeVio.HOME.BLEViewHome"));
          RegisterBLE(ble);
        }
      }

      bleDatabase = BLEDatabase.GetInstance();
      if(loginType == enumLoginType.DatabasesAdministration)
      {
        bleDatabase.isDBAdminMode=true;
      }
      bleDatabase.AddLinkedTask(new BLEShortcut("MibeVio.HOME.BLEViewHome"));
      RegisterBLE(bleDatabase);
    }

    /// <summary>
    /// Any exception escaping the startup steps shows its message and ends the program; each
    /// failing step below also returns at once, so later steps never run.
    /// </summary>
    private void frmMain_Load(object sender, System.EventArgs e)
    {
      try 
      {
        GarteRia.LoggedUser user = GarteRia.LoggedUser.GetInstance();
        log.InfoFormat("fenvatec started by {0} on  machine {1}", user.NTAccount, SystemInformation.ComputerName);
        log.DebugFormat("Product:{0}", Application.ProductVersion);

        // MoveNext succeeding on the GC: root's children is taken as domain membership, and the
        // first child's name is kept as the current location.
        // Where no directory can be reached (no ADSI provider, as under Mono), the machine is
        // taken as outside any domain.
        IEnumerator adEnum = null;
        try
        {
          DirectoryEntry ad = new DirectoryEntry("GC:");
          adEnum = ad.Children.GetEnumerator();
          isActiveDirectoryDomain = adEnum.MoveNext();
        }
        catch (System.Exception)
        {
          isActiveDirectoryDomain = false;
        }
        if (isActiveDirectoryDomain)
        {
          activeDirectoryCurrentLocation=((DirectoryEntry)adEnum.Current).Name;
          log.InfoFormat(
            "The machine {0} belongs to the Active Directory Domain '{1}'", 
            SystemInformation.ComputerName, 
            activeDirectoryCurrentLocation);
        }
        else
        {
          log.InfoFormat(
            "The machine {0} doesn't belong to an Active Directory Domain",
            SystemInformation.ComputerName);
        }
        // The designer width is saved before the pane is collapsed to zero, so the first pane
        // shown later opens at that width.
        userAssistanceWindowWidth = userAssistanceWindow.Width;
        userAssistanceWindow.Width = 0;
        splitterUserAssistanceWindow.Visible = false;      
  
        // Dectection of xrt_ds.ini
        string documentsAndSettingsPath = DocumentsAndSettingsPath;
        log.DebugFormat("Documents And Settings:'{0}'", documentsAndSettingsPath);
        // Every settings file found under the common profile root is passed to the migration
        // wizard; an empty result skips the wizard.
        XrtDsIni[] xrtDsInis = XrtDsIni.Enum(documentsAndSettingsPath);
        if (xrtDsInis.Length!=0)
        {
          Wizards.WizardXrtDsIniMigration wiz = new fenvatec.Wizards.WizardXrtDsIniMigration();
          wiz.XrtDsInis = xrtDsInis;
          wiz.ShowWizard();
        }        

        // CheckXDLO reports an unavailable data-link service with InvalidOperationException, which
        // ends the program with a localized error.
        BLEDatabase bleDatabase = BLEDatabase.GetInstance();
        try
        {
          bleDatabase.CheckXDLO();
        }
        catch (InvalidOperationException)
        {
          Exit("error.xdlo.unavailable");
          return;
        }
        BLEItemDataLinksGroup[] dataLinksGroups;
        try
        {
          // A COM failure shows the raw message and exits directly; Exit is not used here because
          // that text is not a resource key.
          dataLinksGroups = bleDatabase.GetUserDataLinksGroup(user.NTAccount);
        }
        catch (System.Runtime.InteropServices.COMException ex)
        {
          log.ErrorFormat("XDLO Exception {0}: " + Exception.GetExceptionLocation(ex) , new object[1] {ex.Message});
          MessageBox.Show(ex.Message, "XDLO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          Application.Exit();
          return;
        }
        // With no workgroup for the account, an AVAILABLE account gets the creation wizard on the
        // database BLE's group list. The program exits if that list is still empty afterwards;
        // otherwise the groups are read again for login. Any other account status ends with the
        // configuration error.
        if (dataLinksGroups.Length == 0)
        {		
          log.InfoFormat("No Workgroup is defined for {0}", user.NTAccount);
          if (remoteclient.enNTAccountStatus.AVAILABLE == user.NTAccountStatus)
          {					
            #region Création de groupes de LD
            Wizards.WizardWorkgroupCreation wizWorkgroup = new fenvatec.Wizards.WizardWorkgroupCreation();
            if (null != wizWorkgroup)
            {
              wizWorkgroup.Item = bleDatabase.DataLinksGroups;

              wizWorkgroup.ShowWizard();
              if (bleDatabase.DataLinksGroups.Count==0)
              {
                Application.Exit();
                return;
              }
              else
                dataLinksGroups = bleDatabase.GetUserDataLinksGroup(user.NTAccount);
            }
            else
            {
              Application.Exit();
              return;
            }
            #endregion
          }
          else
          {
            Exit("error.configuration");
            return;
          }
        }

        // A refused login, or any exception from the dialog, ends the program without a message.
        try
        {
          if (!Login(dataLinksGroups))
          {
            Application.Exit();
            return;
          }
        }
        catch (System.Exception )
        {
          Application.Exit();
          return;
        }
        // The window is restored only now, and the MibeVio are loaded after login because loginType
        // selects them.
        WindowState = FormWindowState.Normal;
        LoadMibeVio();
	
        UserPreferences preferences = new UserPreferences();
        preferences.Load(this);

        helpButton.Visible = false;
        ToggleUserAssistanceWindow(false);
        // A workgroup login checks the product key and shows the home view. Other login types hide the
        // linked tasks, show the account without a workgroup and open the data-links-groups view
        // directly.
        if (loginType == enumLoginType.WorkgroupAdministration)
        {
          if (!CheckFCSUmapiFeatures())
            return;
          workingWindowHome.LoadWorkingWindow();
          currentWorkingWindow = workingWindowHome;
        }
        else
        {
          navBarGroupLinkedTasks.Visible = false;
          DisplayLogin(null, loggedUser.NTAccount);
          BLEShortcut shortcut = new BLEShortcut("MibeVio.Database.BLEViewDatabaseDataLinksGroups");
          OpenWorkingWindow(shortcut);
        }
      }
      catch (System.Exception ex)
      {
        MessageBox.Show(ex.Message);
        Application.Exit();
      }
    }
	
    
    /// <summary>
    /// Help state is reset first and set again by GetWorkingWindow through ShowHelpBar. All
    /// assistance panes are closed, then the resolved view is added to workingWindow on its first
    /// use only and brought to the front. If no view is found, the current one stays visible.
    /// </summary>
    public void OpenWorkingWindow(BLEShortcut shortcut)
    {
      helpPath = null;
      helpButton.Visible = false;

      // The count is read once and index 0 is closed each time, because every close removes a
      // control and shifts the rest down; with 3 panes, three passes each remove Controls[0].
      int controlsCount = userAssistanceWindow.Controls.Count;
      for(int i=0;i<controlsCount;i++)
      {
        UserAssistanceWindow userAssistanceWindow = (UserAssistanceWindow)this.userAssistanceWindow.Controls[0];
        CloseUserAssistanceWindow(userAssistanceWindow);
      }
      WorkingWindow.WorkingWindow newCurrentWorkingWindow = null;
      SuspendLayout();
      newCurrentWorkingWindow = GetWorkingWindow(shortcut);
      if (newCurrentWorkingWindow!=null)
      {
        if (!workingWindow.Controls.Contains(newCurrentWorkingWindow))
        {
          newCurrentWorkingWindow.Dock = DockStyle.Fill;
          workingWindow.Controls.Add(newCurrentWorkingWindow);
        }
        newCurrentWorkingWindow.LoadWorkingWindow();
        newCurrentWorkingWindow.Visible=true;
        newCurrentWorkingWindow.BringToFront();
        currentWorkingWindow = newCurrentWorkingWindow;
      }
      else
      {
        currentWorkingWindow.Visible=true;
      }
      workingWindow.Visible = true;
      ResumeLayout();
    }
		
    /// <summary>
    /// Views keyed by full type name; the first instance stored for a type is reused from then on.
    /// </summary>
    Hashtable views = new Hashtable();
    /// <summary>
    /// The text after ".BLEView" names the view type:
    /// "MibeVio.Database.BLEViewDatabaseDataLinksGroups" gives "DatabaseDataLinksGroups" and so
    /// "fenvatec.WorkingWindow.WorkingWindowDatabaseDataLinksGroups". Returns null when the key has
    /// no ".BLEView" or when any step throws; the exception is logged.
    /// </summary>
    public WorkingWindow.WorkingWindow GetWorkingWindow(BLEShortcut shortcut)
    {
      const string action = ".BLEView";
      string key = shortcut.Key;
      int index = key.IndexOf(action);

      if (index!=-1)
      {
        index += action.Length;

        string viewfName = key.Substring(index, key.Length-index);
        try 
        {
          string shell = @"fenvatec.WorkingWindow.WorkingWindow"+viewfName;
          // This instance only picks the help file; the view shown comes from the type's static
          // GetInstance. If the type does not exist, CreateInstance yields null and the GetType
          // call below throws into the catch.
          object o = typeof(frmMain).Assembly.CreateInstance(shell);
          ShowHelpBar(o);

          object po = o.GetType().InvokeMember(
            "GetInstance", 
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod,
            null,
            null,
            null);

          // A cached entry wins over the instance GetInstance just returned.
          if (!views.Contains(shell))
          {
            views[shell] = po;
          }
          WorkingWindow.WorkingWindow workingWindow = (WorkingWindow.WorkingWindow)views[shell];
          // Every call, cached or new, reloads the view with the shortcut.
          workingWindow.LoadBLEView(shortcut);
          return workingWindow;
        }
        catch (System.Exception ex)
        {
          log.ErrorFormat("exception:{0}" + Exception.GetExceptionLocation(ex) , ex.Message);
        }
      }
      return null;
    }
    
    /// <summary>
    /// Compares the installed product key for "XCS" with the required key in the UmapiFeatures
    /// resources; a missing key and a mismatch each end the program with their own message, and
    /// false is returned so that startup stops there.
    /// </summary>
    private bool CheckFCSUmapiFeatures()
    {
      UMAPICheckKeys uMAPICheckKeys = new UMAPICheckKeys("");
      System.Resources.ResourceManager umapiFeaturesRessources = new System.Resources.ResourceManager("FENVATEC.UmapiFeatures",GetType().Assembly);
      string softwareProductKey= uMAPICheckKeys.InstalledProductKey("XCS");
      string productKeyMandatory= umapiFeaturesRessources.GetString("UM_XCS_KEY");

      if( softwareProductKey==null || productKeyMandatory!=softwareProductKey )
      {
        if (softwareProductKey==null)
          Exit(string.Format(umapiFeaturesRessources.GetString("MSG_DESC_UMAPI_KEY_ERROR_1"), "UM_XCS_KEY"));
        else
          Exit(string.Format(umapiFeaturesRessources.GetString("MSG_DESC_UMAPI_KEY_ERROR_2"), softwareProductKey, productKeyMandatory));

        umapiFeaturesRessources.ReleaseAllResources();
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Shows the login dialog with product, version, caption, the user's language and the available
    /// groups, then keeps the authentication and login types it reports.
    /// </summary>
    private bool Login(BLEItemDataLinksGroup[] dataLinksGroups)
    {
      GarteRia.Login login = new GarteRia.Login();
			
      ResourceManager rm = new ResourceManager();
      string Caption = rm.GetString("fenvatec");
      
      bool loginSuccess = login.DoLogin(
        GarteRia.ProductID.XCS, 
        Application.ProductVersion,
        Caption,
        login.getLanguageID(loggedUser.GetLang()),
        dataLinksGroups);
      authType = login.AuthenticationType;
      loginType = login.getLoginType();
      login = null;
      return loginSuccess;
    }
    
    /// <summary>
    /// Applies the authentication type from the startup login before logging in, then copies the
    /// resulting user onto the registered BLEUMAPI entry.
    /// </summary>
    void Login(string user, string password)
    {
      loggedUser.AuthenticationType = authType;
      loggedUser.Login(user, password, false);
      (mibevio[typeof(MibeVio.UMAPI.BLEUMAPI).FullName] as MibeVio.UMAPI.BLEUMAPI).User = loggedUser.User;
    }

    /// <summary>
    /// For an added user with Undefined authentication, logs in again with that user's name and
    /// password. For DatabasePassword, it does so only when the name is the current account, with
    /// an empty password. Either re-login unhooks this handler, so it acts once. BLEUMAPI's user is
    /// refreshed in every case.
    /// </summary>
    void UserAdded(MibeVio.Types.IBLEItem owner, MibeVio.Types.IBLEItem item)
    {
      MibeVio.UMAPI.BLEUMAPI bleUMAPI = global::MibeVio.UMAPI.BLEUMAPI.GetInstance();
      MibeVio.UMAPI.BLEItemUMAPIUser bleItemUMAPIUser= (MibeVio.UMAPI.BLEItemUMAPIUser)item;
      UmapiEnums.UmapiUserAuthenticationType i = bleItemUMAPIUser.AuthenticationType;
      switch(i)
      {
        case UmapiEnums.UmapiUserAuthenticationType.Undefined:
          loggedUser.Logoff();
          Login((string)bleItemUMAPIUser.Name,  bleItemUMAPIUser.Password);
          bleUMAPI.Users.ItemAdded -= new MibeVio.Types.ItemAddedHandler(this.UserAdded);
          break;
        case UmapiEnums.UmapiUserAuthenticationType.DatabasePassword:
          if (GarteRia.LoggedUser.GetInstance().NTAccount == (string)bleItemUMAPIUser.Name)
          {
            loggedUser.Logoff();
            MibeVio.UMAPI.BLEUMAPISetting bleUMAPISetting = global::MibeVio.UMAPI.BLEUMAPISetting.GetInstance();
            bool trustedCnx = bleUMAPISetting.TrustedConnection;
            // Trusted connection is forced on only for the empty-password login and turned back
            // off only if it was off before.
            if (!trustedCnx)
              bleUMAPISetting.TrustedConnection = true;
            Login((string)bleItemUMAPIUser.Name, "");
            if (!trustedCnx)
              bleUMAPISetting.TrustedConnection = false;
            bleUMAPI.Users.ItemAdded -= new MibeVio.Types.ItemAddedHandler(this.UserAdded);
          }
          break;
      }
      bleUMAPI.User = loggedUser.User;
    }
    
    /// <summary>
    /// A null object leaves the help state untouched; otherwise the button shows exactly when a
    /// help file is found.
    /// </summary>
    public void ShowHelpBar(object o)
    {
      if (o != null)
      {
        helpPath = OnlineHelp.GetInstance().GetFile(o);
        helpButton.Visible = (helpPath != null);
      }
    }
    
    /// <summary>
    /// The new pane is added on top first, then an older pane of the same type and name is removed,
    /// so panes are replaced rather than stacked.
    /// </summary>
    public void ShowUserAssistanceWindow(UserAssistanceWindow uaw)
    {
      UserAssistanceWindow uawCurrent = null;
      foreach (Control c in userAssistanceWindow.Controls)
      {
        if (c.GetType().Equals(uaw.GetType()) && c.Name == uaw.Name)
        {
          uawCurrent = (UserAssistanceWindow)c;
          break;
        }
      }
      userAssistanceWindow.SuspendLayout();
      uaw.Dock = DockStyle.Fill;
      userAssistanceWindow.Controls.Add(uaw);
      uaw.BringToFront();
      if (null != uawCurrent)
        RemoveUserAssistanceWindow(uawCurrent);
      // The pane area opens only when this is the sole pane; with others present it is already
      // open.
      if (1 == userAssistanceWindow.Controls.Count)
        ToggleUserAssistanceWindow(true);
      userAssistanceWindow.ResumeLayout();
      // Closed is hooked after the pane is added; RemoveUserAssistanceWindow unhooks it.
      uaw.Closed += new ClosedHandler(this.UserAssistanceWindowClosed);       
    }
    
    /// <summary>
    /// Matches by reference; the type test runs first, so the cast is reached only for a child of
    /// the same type.
    /// </summary>
    private void RemoveUserAssistanceWindow(UserAssistanceWindow uaw)
    {
      uaw.Closed -= new ClosedHandler(this.UserAssistanceWindowClosed);
      Control.ControlCollection children = userAssistanceWindow.Controls;
      for(int i=0; i<children.Count; i++)
      {
        if (children[i].GetType().Equals(uaw.GetType()) && (UserAssistanceWindow)children[i] == uaw)
        {
          userAssistanceWindow.Controls.RemoveAt(i);
          break;
        }
      }
    }
    
    /// <summary>
    /// The pane area collapses once its last pane is gone.
    /// </summary>
    private void CloseUserAssistanceWindow(UserAssistanceWindow uaw)
    {
      if (uaw != null)
      {
        RemoveUserAssistanceWindow(uaw);
        if (0 == userAssistanceWindow.Controls.Count)
          ToggleUserAssistanceWindow(false);       
      }
    }
    
    private void UserAssistanceWindowClosed(UserAssistanceWindow uaw)
    {
      CloseUserAssistanceWindow(uaw);
    }
    
    /// <summary>
    /// Hiding stores the width only when positive, so hiding twice keeps the last real width: width
    /// 250 hidden stores 250 and sets 0, a second hide keeps 250, and showing restores 250.
    /// </summary>
    private void ToggleUserAssistanceWindow(bool visible)
    { 
      if (visible)
      {
        splitterUserAssistanceWindow.Visible = true;
        userAssistanceWindow.Width = userAssistanceWindowWidth;
      }
      else
      { 
        splitterUserAssistanceWindow.Visible = false;
        if (userAssistanceWindow.Width > 0)
          userAssistanceWindowWidth = userAssistanceWindow.Width;
        userAssistanceWindow.Width = 0;
      }
    }
    
    /// <summary>
    /// Group "G1" and login "u" give "G1 - u"; a null or empty group gives just "u".
    /// </summary>
    private void DisplayLogin(string workgroup, string login)
    {
      lblUserName.Text =  workgroup != null && workgroup.Length>0 ? (workgroup + " - ") : "" ;
      lblUserName.Text += login;
    }
    
    private void loggedUser_LoginChanged(string workgroup, string login)
    {
      DisplayLogin(workgroup, login);
    }
    
    private void loggedUser_WorkgroupNameChanged(string workgroup, string login)
    {
      DisplayLogin(workgroup, login);
    }

    /// <summary>
    /// After the welcome message, each registered BLE's and cached view's static DeleteInstance is
    /// called, and failures are ignored. mibevio is then emptied and refilled for the new workgroup.
    /// </summary>
    private void loggedUser_WorkgroupChanged(string workgroup, string login)
    {
      ResourceManager rm = new ResourceManager();
      string message = rm.GetString("workgroup.welcome");
      MessageBox.Show(null, string.Format(message, workgroup), "FENVATEC", MessageBoxButtons.OK, MessageBoxIcon.Warning);

      foreach (DictionaryEntry e in mibevio)
      {
        try
        {
          Type b = ((BLE)e.Value).GetType();

          object po = b.InvokeMember(
            "DeleteInstance", 
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod,
            null,
            null,
            null);
        }
        catch
        {
        }
      }
      mibevio.Clear();

      foreach (DictionaryEntry e in views)
      {
        try
        {
          Type b = ((WorkingWindow.WorkingWindow)e.Value).GetType();

          object po = b.InvokeMember(
            "DeleteInstance", 
            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod,
            null,
            null,
            null);
        }
        catch
        {
        }
      }
      views.Clear();
      LoadMibeVio();
    }
    
    /// <summary>
    /// ResourceManager returns texts for the current UI culture, so the header, links and menu
    /// captions switch language here.
    /// </summary>
    private void loggedUser_CultureInfoChanged()
    {
      System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(frmMain));
      lblXU.Text = rm.GetString("lblXU.Text");
      Refresh(linkLabelExit);
      Refresh(linkLabelAbout);

      navBarGroupLinkedTasks.Caption = rm.GetString("navBarGroupLinkedTasks.Caption");
      navBarGroupActions.Caption = rm.GetString("navBarGroupActions.Caption");

      frmMenuLinkedTasks.Refresh();
      frmMenuActions.Refresh();
    }
    
    /// <summary>
    /// Logs off, then saves preferences, then exits.
    /// </summary>
    private void linkLabelExit_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      loggedUser.Logoff();
      UserPreferences preferences = new UserPreferences();
      preferences.Save(this);
      Application.Exit();
    }
	
    private void IDBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {		
    }
		
    private void logo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {		
    }
    
    private void panelUser_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {		
    }

    private void linkLabelAbout_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
    }
		
    /// <summary>
    /// ToggleState flips the splitter, so the state is tested first so that a repeated call changes
    /// nothing.
    /// </summary>
    public void CollapseNavigationBar()
    {
      if (!splitterNavigationBar.IsCollapsed)
        splitterNavigationBar.ToggleState();
    }
    
    public void ExpandNavigationBar()
    {
      if (splitterNavigationBar.IsCollapsed)
        splitterNavigationBar.ToggleState();
    }
    
    private void navigationBar_SizeChanged(object sender, System.EventArgs e)
    {
    }
    
    private void frmMenuLinkedTasks_Resized(object sender, System.EventArgs e)
    {
    }

    private void frmMenuLinkedTasks_VisibleChanged(object sender, System.EventArgs e)
    {
      frmMenuLinkedTasks_Resized(sender, e);
    }

    /// <summary>
    /// Replaces the whole linked-tasks menu; null just clears it.
    /// </summary>
    public BLEShortcut[] LinkedTasks
    {
      set
      {
        frmMenuLinkedTasks.Clear();		
        if (value!=null)
        {
          foreach (BLEShortcut shortcut in value)
            frmMenuLinkedTasks.AddShortcut(shortcut);
        }
      }
    }
		
    public void AddAction(BLEShortcut action)
    {
      frmMenuActions.AddShortcut(action);
    }
		
    public void RemoveAction(BLEShortcut action)
    {
      frmMenuActions.RemoveShortcut(action);
    }
		
    public void ClearActions()
    {
      frmMenuActions.Clear();
    }

    /// <summary>
    /// The previous view's actions are cleared before the new view is opened.
    /// </summary>
    private void frmMenuLinkedTasks_ShortcutClicked(object sender, System.EventArgs e) 
    {
      BLEShortcut shortcut = (BLEShortcut)sender;
      ClearActions();
      OpenWorkingWindow(shortcut);
    }
    /// <summary>
    /// Runs the action on the current view, which must already be set.
    /// </summary>
    private void frmMenuActions_ShortcutClicked(object sender, System.EventArgs e) 
    {
      currentWorkingWindow.ExecuteAction((BLEShortcut)sender);
    }
    #endregion

    #region Events - helpButton
    private void helpButton_MouseEnter(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.Hand;
    }
    private void helpButton_MouseLeave(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.Arrow;
    }

    /// <summary>
    /// Wait cursor while the help pane is built; it returns to Hand because the pointer is still
    /// over the button.
    /// </summary>
    private void helpButton_Click(object sender, EventArgs e)
    {
      this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
      ShowUserAssistanceWindow(new frmUserAssistanceWindowHelp(helpPath)); 
      this.Cursor = System.Windows.Forms.Cursors.Hand;
    }
    #endregion
    #region Event - navigationFace
    /// <summary>
    /// Draws today's long date to the right of the navigation picture, 15 pixels from the top.
    /// </summary>
    private void panelNavigationBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
      String date_long = System.DateTime.Now.ToLongDateString() ;
      using (System.Drawing.Font text_Font = new System.Drawing.Font("Verdana", 8.25f))
      using (System.Drawing.SolidBrush text_Brush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
      {
        System.Drawing.PointF text_point = new System.Drawing.PointF(pictureBoxNavigationFace.Width, 15);
        e.Graphics.DrawString(date_long, text_Font, text_Brush, text_point);
      }
    }                  
    #endregion

    #region Event - aboutLink
    private void linkLabelAbout_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
      dlgAbout dlg = new dlgAbout();
      dlg.ShowDialog();
    }				
    #endregion

    public bool IsActiveDirectoryDomain{ get{return isActiveDirectoryDomain;}}
    public string ActiveDirectoryCurrentLocation{get {return activeDirectoryCurrentLocation;}}

    string activeDirectoryCurrentLocation = "";

    private string DocumentsAndSettingsPath
    {
      get
      {
        string allUsersProfileDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        string currentUserProfileDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        
        for(int i = System.Math.Min(allUsersProfileDirectory.Length, currentUserProfileDirectory.Length); i > 0; i--)
        {
          string root1  = allUsersProfileDirectory.Substring(0, i);
          string root2  = currentUserProfileDirectory.Substring(0, i);

          int cmp = new System.Collections.CaseInsensitiveComparer().Compare(root1,root2);
          // The common part must end at a folder on both sides: "...\All Users" and "...\Alice"
          // share "...", not "...\Al".
          if (cmp==0 && (i == allUsersProfileDirectory.Length || allUsersProfileDirectory[i] == System.IO.Path.DirectorySeparatorChar)
            && (i == currentUserProfileDirectory.Length || currentUserProfileDirectory[i] == System.IO.Path.DirectorySeparatorChar))
          {
            if (root1.EndsWith("\\"))
              root1 = root1.Substring(0, root1.Length-"\\".Length);
            return root1;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Text comes from the resource key "&lt;control name&gt;.Text", such as "linkLabelExit.Text",
    /// and the whole text becomes clickable.
    /// </summary>
    private void Refresh(LinkLabel linkLabel)
    {
      System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(frmMain));
      linkLabel.Text = rm.GetString(linkLabel.Name + ".Text");
      linkLabel.LinkArea = new LinkArea(0, linkLabel.Text.Length);      
      linkLabel.AutoSize = true;
    }
    
    private void navigationBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
    }

    private static frmMain instance;

    /// <summary>
    /// Creates the form on the first call and returns that same form afterwards.
    /// </summary>
    public static frmMain GetInstance()
    {
      if (instance == null)
      {
        instance = new frmMain();

      }
      return instance;
    }

    private System.Windows.Forms.Panel panelHeader;
    private System.Windows.Forms.Panel panelLogoImage;
    private System.Windows.Forms.LinkLabel linkLabelAbout;
    private System.Windows.Forms.PictureBox pictureBoxLogo;
  }
}
