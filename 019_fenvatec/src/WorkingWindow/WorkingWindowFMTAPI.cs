/*
 * Builds a tabbed administration page that shows the products, families and formats of a shared
 * BLEFMTAPI object as expandable trees, plus a read-only page of its settings. Each tab fills
 * itself once, on its first selection. After that it stays current by listening to the
 * collection's ItemAdded or the setting's StateChanged event. Tree nodes create their child
 * columns and rows only on first expansion and then follow SubItemAdded. Selecting a tab or
 * checking a node reports the matching items to the hosting shell through the inherited
 * AddSelectedItem, AddSelectedItems and ToggleSelectedItem methods. Clicking a path in the
 * settings page opens that folder in the file explorer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using MibeVio;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.Fentelin;

using fenvatec.Controls;

using fenvatec.seltatraControls;
using fenvatec.xcsmcControls;
using fenvatec.UserAssistanceWindows;

using TabControl = fenvatec.Controls.TabControl;

namespace fenvatec.WorkingWindow
{
	/// <summary>
	/// Summary description for WorkingWindowFMTAPI.
	/// </summary>
	public class WorkingWindowFMTAPI : WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// Tab page names used both as the designer Name of each page and as the values in htViews,
		/// so OnLoadBLEView can select a page by name.
		/// </summary>
		public const string cszTabPageProducts = "tabPageProducts";
        public const string cszTabPageFamilies = "tabPageFamilies";
        public const string cszTabPageFormats = "tabPageFormats";
        public const string cszTabPageSetting = "tabPageSetting";

        /// <summary>
        /// Column header names; the order in which each expand handler adds these headers must
        /// match the order in which the matching Add method adds node properties.
        /// </summary>
        private const string cszPropertyName = "name";
        private const string cszPropertyFamily = "family";
        private const string cszPropertyDescription = "description";
        private const string cszPropertyLicense = "license";
        private const string cszPropertyCount = "count";
        private const string cszPropertyType = "worktype";
        
        private const string cszPropertyProject = "project";
        private const string cszPropertyWork = "work";
        private const string cszPropertyProduct = "product";
        private const string cszPropertyFormat = "format";

        private const string cszPropertyProjectType = "Type";
        private const string cszPropertySeparator = "separator";
        
        /// <summary>
        /// Names given to each column set, one per tree level.
        /// </summary>
        private const string cszProductColumns = "ProductColumns";
        private const string cszProductsColumns = "ProductsColumns";
        private const string cszProjectColumns = "ProjectColumns";
        private const string cszFamilyColumns = "FamilyColumns";
        private const string cszFamiliesColumns = "FamiliesColumns";
        private const string cszFormatsColumns = "FormatsColumns";
        private const string cszFormatColumns = "FormatColumns";
        
        private const string cszFMTAPIProducts = "WorkingWindowFMTAPIProducts";
        private const string cszFMTAPIFamilies = "WorkingWindowFMTAPIFamilies";        
        private const string cszFMTAPISetting = "WorkingWindowFMTAPISetting";
        private const string cszFMTAPIFormats = "WorkingWindowFMTAPIFormats";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared BLEFMTAPI object taken in the constructor; every tab reads its Products,
        /// Families, Formats or Setting.
        /// </summary>
        private BLEFMTAPI ble;

		/// <summary>
		/// Bold font for top-level columns and regular font for child-level columns.
		/// </summary>
		private Font fontName;
		private Font fontAttribute;
		private WorkingWindowTitle workingWindowTitle;

		private TabControl		       tabControl;
		private TabControlPage	       tabPageProducts;
        private TabControlPage		   tabPageFamilies;
        private TabControlPage		   tabPageFormats;
        private TabControlPage		   tabPageSetting;
       
		private BLEItemTreeView productsTreeView;        
        private BLEItemTreeView familiesTreeView;        
        private BLEItemTreeView formatsTreeView;

		/// <summary>
		/// Maps a BLE view's full type name to the tab page name that shows it; filled in the
		/// constructor and read by OnLoadBLEView.
		/// </summary>
		private Hashtable htViews;

        private System.Windows.Forms.Panel panelSetupLeft;
        private System.Windows.Forms.Label labelDisabledExtensions;
        private System.Windows.Forms.Label labelFMTAPIDebug;
        private System.Windows.Forms.Label labelClintDebug;
        private System.Windows.Forms.Label labelOdbcSeparator;
        private System.Windows.Forms.Label labelSCRIPT_PRODUCT;
        private System.Windows.Forms.Label labelSCRIPT_PATH;
        private System.Windows.Forms.Label labelDisabledExtensionsValue;
        private System.Windows.Forms.Label labelFMTAPIDebugValue;
        private System.Windows.Forms.Panel panelSetupRight;
        private System.Windows.Forms.Label labelClintDebugValue;
        private System.Windows.Forms.Label labelOdbcSeparatorValue;
        private System.Windows.Forms.LinkLabel linkLabelSCRIPT_PRODUCT;
        private System.Windows.Forms.LinkLabel linkLabelSCRIPT_PATH;
        private System.Windows.Forms.Label labelDTSServer;
        private System.Windows.Forms.Label labelDTSServerValueH;
        private System.Windows.Forms.Label labelDTSServerValueM;
        private System.Windows.Forms.Label labelDTSServerValueB;
        private System.Windows.Forms.Label labelDTSWorkGroup;
        private System.Windows.Forms.Label labelDTSWorkGroupValue;


		/// <summary>
		/// Lazily creates one shared window; it is kept in the static instance field until
		/// DeleteInstance clears it, after which the next call builds a new one.
		/// </summary>
		public static WorkingWindowFMTAPI GetInstance()
		{
			if(instance == null)
			{
				instance = new WorkingWindowFMTAPI();
			}
			return instance;
		}

		/// <summary>
		/// Only drops the static reference; the old window is neither disposed nor detached from
		/// any event.
		/// </summary>
		public static void DeleteInstance()
		{
            instance = null;
		}



        private enum IndexTabPage
        {
            Products = 0,
            Families = 1,
            Formats = 2,
            Setting = 3
        };

        /// <summary>
        /// Row heights applied to all three trees in the constructor; they replace the 0 that
        /// InitializeComponent sets.
        /// </summary>
        private int itemHeight = 18;
        private int itemControlHeight = 15;

		/// <summary>
		/// Control and event wiring only; no data is loaded here, because each tab fills itself in
		/// its BeforeFirstSelection handler.
		/// </summary>
		public WorkingWindowFMTAPI()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Must follow InitializeComponent, because the handlers wired below use ble and the
            // designer fields.
            ble = BLEFMTAPI.GetInstance();
			fontName	= new Font("Verdana",8.25f,FontStyle.Bold,GraphicsUnit.Point,((System.Byte)(0)));
			fontAttribute = new Font("Verdana",8.25f,FontStyle.Regular,GraphicsUnit.Point,((System.Byte)(0)));
			// BeforeFirstSelection does the one-time fill; Selected runs on every later visit to
			// report the selection to the shell.
			tabPageProducts.BeforeFirstSelection    += new BeforeFirstSelectionHandler(tabPageProducts_BeforeFirstSelection);
			tabPageProducts.Selected			    += new SelectedHandler(tabPageProducts_Selected);

            tabPageFamilies.BeforeFirstSelection    += new BeforeFirstSelectionHandler(tabPageFamilies_BeforeFirstSelection);
            tabPageFamilies.Selected                += new SelectedHandler(tabPageFamilies_Selected);

            tabPageFormats.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabPageFormats_BeforeFirstSelection);
            tabPageFormats.Selected             += new SelectedHandler(tabPageFormats_Selected);

            tabPageSetting.BeforeFirstSelection += new BeforeFirstSelectionHandler(tabPageSetting_BeforeFirstSelection);
            tabPageSetting.Selected += new SelectedHandler(tabPageSetting_Selected);
			// Keeps the settings value labels as wide as the page allows.
			tabPageSetting.SizeChanged +=new EventHandler(tabPageSetting_SizeChanged);
           

            // These settings come after InitializeComponent and override the designer's ItemHeight
            // and ItemControlHeight of 0.
            productsTreeView.Dock			    	= DockStyle.Fill;
			productsTreeView.ItemHeight			= itemHeight;
			productsTreeView.ItemControlHeight	= itemControlHeight;
			// All three trees share one handler, so a checked node of any kind is reported the
			// same way.
			productsTreeView.CheckedChanged		+= new CheckedChangedHandler(node_CheckedChanged);
        

            familiesTreeView.Dock               = DockStyle.Fill;
            familiesTreeView.ItemHeight         = itemHeight;
            familiesTreeView.ItemControlHeight  = itemControlHeight;
            familiesTreeView.CheckedChanged     += new CheckedChangedHandler(node_CheckedChanged);


            formatsTreeView.Dock                = DockStyle.Fill;
            formatsTreeView.ItemHeight          = itemHeight;
            formatsTreeView.ItemControlHeight   = itemControlHeight;
            formatsTreeView.CheckedChanged      += new CheckedChangedHandler(node_CheckedChanged);
            

            // Keys are the full type names of the BLE view classes, and they arrive as
            // shortcut.Key in OnLoadBLEView.
            htViews = new Hashtable();
            htViews["MibeVio.FMTAPI.BLEViewFMTAPISetting"] = cszTabPageSetting;
            htViews["MibeVio.FMTAPI.BLEViewFMTAPIFamilies"] = cszTabPageFamilies;
            htViews["MibeVio.FMTAPI.BLEViewFMTAPIFormats"] = cszTabPageFormats;
            htViews["MibeVio.FMTAPI.BLEViewFMTAPIProducts"] = cszTabPageProducts;

		}


		/// <summary>
		/// Called by the base class; it gives the title bar the same BLEFMTAPI object and returns
		/// that object to the base class.
		/// </summary>
		protected override BLE OnLoad()
		{
            BLE ble = BLEFMTAPI.GetInstance();
			workingWindowTitle.BLE = ble;
            return ble;
		}

		/// <summary>
		/// Opens the tab for the requested view; a key missing from htViews yields null from the
		/// Hashtable, and that null is passed to SelectTabPage unchanged.
		/// </summary>
		protected override void OnLoadBLEView(BLEShortcut shortcut)
		{
			tabControl.SelectTabPage((string)htViews[shortcut.Key]);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard dispose pattern: the designer container is released only on an explicit
			// Dispose, and then the base class is always called.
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

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowFMTAPI));
            this.workingWindowTitle = new fenvatec.WorkingWindow.WorkingWindowTitle();
            this.tabControl = new fenvatec.Controls.TabControl();
            this.tabPageSetting = new fenvatec.Controls.TabControlPage();
            this.panelSetupRight = new System.Windows.Forms.Panel();
            this.linkLabelSCRIPT_PATH = new System.Windows.Forms.LinkLabel();
            this.linkLabelSCRIPT_PRODUCT = new System.Windows.Forms.LinkLabel();
            this.labelOdbcSeparatorValue = new System.Windows.Forms.Label();
            this.labelClintDebugValue = new System.Windows.Forms.Label();
            this.labelFMTAPIDebugValue = new System.Windows.Forms.Label();
            this.labelDisabledExtensionsValue = new System.Windows.Forms.Label();
            this.panelSetupLeft = new System.Windows.Forms.Panel();
            this.labelSCRIPT_PATH = new System.Windows.Forms.Label();
            this.labelSCRIPT_PRODUCT = new System.Windows.Forms.Label();
            this.labelOdbcSeparator = new System.Windows.Forms.Label();
            this.labelClintDebug = new System.Windows.Forms.Label();
            this.labelFMTAPIDebug = new System.Windows.Forms.Label();
            this.labelDisabledExtensions = new System.Windows.Forms.Label();
            this.tabPageProducts = new fenvatec.Controls.TabControlPage();
            this.productsTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
            this.tabPageFamilies = new fenvatec.Controls.TabControlPage();
            this.familiesTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
            this.tabPageFormats = new fenvatec.Controls.TabControlPage();
            this.formatsTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
            this.labelDTSServer = new System.Windows.Forms.Label();
            this.labelDTSServerValueH = new System.Windows.Forms.Label();
            this.labelDTSServerValueM = new System.Windows.Forms.Label();
            this.labelDTSServerValueB = new System.Windows.Forms.Label();
            this.labelDTSWorkGroup = new System.Windows.Forms.Label();
            this.labelDTSWorkGroupValue = new System.Windows.Forms.Label();

            this.tabPageSetting.SuspendLayout();
            this.panelSetupRight.SuspendLayout();
            this.panelSetupLeft.SuspendLayout();
            this.tabPageProducts.SuspendLayout();
            this.tabPageFamilies.SuspendLayout();
            this.tabPageFormats.SuspendLayout();
            this.SuspendLayout();
 
            // 
            // workingWindowTitle
            // 
            this.workingWindowTitle.AccessibleDescription = resources.GetString("workingWindowTitle.AccessibleDescription");
            this.workingWindowTitle.AccessibleName = resources.GetString("workingWindowTitle.AccessibleName");
            this.workingWindowTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("workingWindowTitle.Anchor")));
            this.workingWindowTitle.AutoScroll = ((bool)(resources.GetObject("workingWindowTitle.AutoScroll")));
            this.workingWindowTitle.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("workingWindowTitle.AutoScrollMargin")));
            this.workingWindowTitle.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("workingWindowTitle.AutoScrollMinSize")));
            this.workingWindowTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(239)), ((System.Byte)(243)));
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
            this.tabControl.BackColor = System.Drawing.Color.White;
            this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
            this.tabControl.CurrentPage = this.tabPageSetting;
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
															  this.tabPageProducts, 
															  this.tabPageFamilies, 
															  this.tabPageFormats, 
															  this.tabPageSetting});
            this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
            // 
            // tabPageSetting
            // 
            this.tabPageSetting.AccessibleDescription = resources.GetString("tabPageSetting.AccessibleDescription");
            this.tabPageSetting.AccessibleName = resources.GetString("tabPageSetting.AccessibleName");
            this.tabPageSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageSetting.Anchor")));
            this.tabPageSetting.AutoScroll = ((bool)(resources.GetObject("tabPageSetting.AutoScroll")));
            this.tabPageSetting.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageSetting.AutoScrollMargin")));
            this.tabPageSetting.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageSetting.AutoScrollMinSize")));
            this.tabPageSetting.BackColor = System.Drawing.Color.White;
            this.tabPageSetting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageSetting.BackgroundImage")));
            this.tabPageSetting.Caption = resources.GetString("tabPageSetting.Caption");
            this.tabPageSetting.Controls.Add(this.panelSetupRight);
            this.tabPageSetting.Controls.Add(this.panelSetupLeft);
            this.tabPageSetting.Enabled = ((bool)(resources.GetObject("tabPageSetting.Enabled")));
            this.tabPageSetting.Font = ((System.Drawing.Font)(resources.GetObject("tabPageSetting.Font")));
            this.tabPageSetting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageSetting.ImeMode")));
            this.tabPageSetting.Location = ((System.Drawing.Point)(resources.GetObject("tabPageSetting.Location")));
            this.tabPageSetting.Name = cszTabPageSetting;
            this.tabPageSetting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageSetting.RightToLeft")));
            this.tabPageSetting.Size = ((System.Drawing.Size)(resources.GetObject("tabPageSetting.Size")));
            this.tabPageSetting.TabIndex = ((int)(resources.GetObject("tabPageSetting.TabIndex")));
            this.tabPageSetting.Visible = ((bool)(resources.GetObject("tabPageSetting.Visible")));
            // 
            // panelSetupRight
            // 
            this.panelSetupRight.AccessibleDescription = resources.GetString("panelSetupRight.AccessibleDescription");
            this.panelSetupRight.AccessibleName = resources.GetString("panelSetupRight.AccessibleName");
            this.panelSetupRight.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelSetupRight.Anchor")));
            this.panelSetupRight.AutoScroll = ((bool)(resources.GetObject("panelSetupRight.AutoScroll")));
            this.panelSetupRight.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelSetupRight.AutoScrollMargin")));
            this.panelSetupRight.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelSetupRight.AutoScrollMinSize")));
            this.panelSetupRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelSetupRight.BackgroundImage")));


            this.panelSetupRight.Controls.Add(this.labelDTSWorkGroupValue);
            this.panelSetupRight.Controls.Add(this.labelDTSServerValueB);
            this.panelSetupRight.Controls.Add(this.labelDTSServerValueM);
            this.panelSetupRight.Controls.Add(this.labelDTSServerValueH);

            this.panelSetupRight.Controls.Add(this.linkLabelSCRIPT_PATH);
            this.panelSetupRight.Controls.Add(this.linkLabelSCRIPT_PRODUCT);
            this.panelSetupRight.Controls.Add(this.labelOdbcSeparatorValue);
            this.panelSetupRight.Controls.Add(this.labelClintDebugValue);
            this.panelSetupRight.Controls.Add(this.labelFMTAPIDebugValue);
            this.panelSetupRight.Controls.Add(this.labelDisabledExtensionsValue);
            this.panelSetupRight.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelSetupRight.Dock")));
            this.panelSetupRight.Enabled = ((bool)(resources.GetObject("panelSetupRight.Enabled")));
            this.panelSetupRight.Font = ((System.Drawing.Font)(resources.GetObject("panelSetupRight.Font")));
            this.panelSetupRight.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelSetupRight.ImeMode")));
            this.panelSetupRight.Location = ((System.Drawing.Point)(resources.GetObject("panelSetupRight.Location")));
            this.panelSetupRight.Name = "panelSetupRight";
            this.panelSetupRight.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelSetupRight.RightToLeft")));
            this.panelSetupRight.Size = ((System.Drawing.Size)(resources.GetObject("panelSetupRight.Size")));
            this.panelSetupRight.TabIndex = ((int)(resources.GetObject("panelSetupRight.TabIndex")));
            this.panelSetupRight.Text = resources.GetString("panelSetupRight.Text");
            this.panelSetupRight.Visible = ((bool)(resources.GetObject("panelSetupRight.Visible")));
            // 
            // linkLabelSCRIPT_PATH
            // 
            this.linkLabelSCRIPT_PATH.AccessibleDescription = resources.GetString("linkLabelSCRIPT_PATH.AccessibleDescription");
            this.linkLabelSCRIPT_PATH.AccessibleName = resources.GetString("linkLabelSCRIPT_PATH.AccessibleName");
            this.linkLabelSCRIPT_PATH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelSCRIPT_PATH.Anchor")));
            this.linkLabelSCRIPT_PATH.AutoSize = ((bool)(resources.GetObject("linkLabelSCRIPT_PATH.AutoSize")));
            this.linkLabelSCRIPT_PATH.BackColor = System.Drawing.Color.White;
            this.linkLabelSCRIPT_PATH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelSCRIPT_PATH.Dock")));
            this.linkLabelSCRIPT_PATH.Enabled = ((bool)(resources.GetObject("linkLabelSCRIPT_PATH.Enabled")));
            this.linkLabelSCRIPT_PATH.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelSCRIPT_PATH.Font")));
            this.linkLabelSCRIPT_PATH.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelSCRIPT_PATH.Image")));
            this.linkLabelSCRIPT_PATH.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSCRIPT_PATH.ImageAlign")));
            this.linkLabelSCRIPT_PATH.ImageIndex = ((int)(resources.GetObject("linkLabelSCRIPT_PATH.ImageIndex")));
            this.linkLabelSCRIPT_PATH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelSCRIPT_PATH.ImeMode")));
            this.linkLabelSCRIPT_PATH.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelSCRIPT_PATH.LinkArea")));
            this.linkLabelSCRIPT_PATH.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelSCRIPT_PATH.Location")));
            this.linkLabelSCRIPT_PATH.Name = "linkLabelSCRIPT_PATH";
            this.linkLabelSCRIPT_PATH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelSCRIPT_PATH.RightToLeft")));
            this.linkLabelSCRIPT_PATH.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelSCRIPT_PATH.Size")));
            this.linkLabelSCRIPT_PATH.TabIndex = ((int)(resources.GetObject("linkLabelSCRIPT_PATH.TabIndex")));
            this.linkLabelSCRIPT_PATH.Text = resources.GetString("linkLabelSCRIPT_PATH.Text");
            this.linkLabelSCRIPT_PATH.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSCRIPT_PATH.TextAlign")));
            this.linkLabelSCRIPT_PATH.Visible = ((bool)(resources.GetObject("linkLabelSCRIPT_PATH.Visible")));
            this.linkLabelSCRIPT_PATH.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSCRIPT_PATH_LinkClicked);
            // 
            // linkLabelSCRIPT_PRODUCT
            // 
            this.linkLabelSCRIPT_PRODUCT.AccessibleDescription = resources.GetString("linkLabelSCRIPT_PRODUCT.AccessibleDescription");
            this.linkLabelSCRIPT_PRODUCT.AccessibleName = resources.GetString("linkLabelSCRIPT_PRODUCT.AccessibleName");
            this.linkLabelSCRIPT_PRODUCT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Anchor")));
            this.linkLabelSCRIPT_PRODUCT.AutoSize = ((bool)(resources.GetObject("linkLabelSCRIPT_PRODUCT.AutoSize")));
            this.linkLabelSCRIPT_PRODUCT.BackColor = System.Drawing.Color.White;
            this.linkLabelSCRIPT_PRODUCT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Dock")));
            this.linkLabelSCRIPT_PRODUCT.Enabled = ((bool)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Enabled")));
            this.linkLabelSCRIPT_PRODUCT.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Font")));
            this.linkLabelSCRIPT_PRODUCT.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Image")));
            this.linkLabelSCRIPT_PRODUCT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSCRIPT_PRODUCT.ImageAlign")));
            this.linkLabelSCRIPT_PRODUCT.ImageIndex = ((int)(resources.GetObject("linkLabelSCRIPT_PRODUCT.ImageIndex")));
            this.linkLabelSCRIPT_PRODUCT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelSCRIPT_PRODUCT.ImeMode")));
            this.linkLabelSCRIPT_PRODUCT.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelSCRIPT_PRODUCT.LinkArea")));
            this.linkLabelSCRIPT_PRODUCT.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Location")));
            this.linkLabelSCRIPT_PRODUCT.Name = "linkLabelSCRIPT_PRODUCT";
            this.linkLabelSCRIPT_PRODUCT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelSCRIPT_PRODUCT.RightToLeft")));
            this.linkLabelSCRIPT_PRODUCT.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Size")));
            this.linkLabelSCRIPT_PRODUCT.TabIndex = ((int)(resources.GetObject("linkLabelSCRIPT_PRODUCT.TabIndex")));
            this.linkLabelSCRIPT_PRODUCT.Text = resources.GetString("linkLabelSCRIPT_PRODUCT.Text");
            this.linkLabelSCRIPT_PRODUCT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelSCRIPT_PRODUCT.TextAlign")));
            this.linkLabelSCRIPT_PRODUCT.Visible = ((bool)(resources.GetObject("linkLabelSCRIPT_PRODUCT.Visible")));
            this.linkLabelSCRIPT_PRODUCT.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSCRIPT_PRODUCT_LinkClicked);
            // 
            // labelOdbcSeparatorValue
            // 
            this.labelOdbcSeparatorValue.AccessibleDescription = resources.GetString("labelOdbcSeparatorValue.AccessibleDescription");
            this.labelOdbcSeparatorValue.AccessibleName = resources.GetString("labelOdbcSeparatorValue.AccessibleName");
            this.labelOdbcSeparatorValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelOdbcSeparatorValue.Anchor")));
            this.labelOdbcSeparatorValue.AutoSize = ((bool)(resources.GetObject("labelOdbcSeparatorValue.AutoSize")));
            this.labelOdbcSeparatorValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelOdbcSeparatorValue.Dock")));
            this.labelOdbcSeparatorValue.Enabled = ((bool)(resources.GetObject("labelOdbcSeparatorValue.Enabled")));
            this.labelOdbcSeparatorValue.Font = ((System.Drawing.Font)(resources.GetObject("labelOdbcSeparatorValue.Font")));
            this.labelOdbcSeparatorValue.Image = ((System.Drawing.Image)(resources.GetObject("labelOdbcSeparatorValue.Image")));
            this.labelOdbcSeparatorValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOdbcSeparatorValue.ImageAlign")));
            this.labelOdbcSeparatorValue.ImageIndex = ((int)(resources.GetObject("labelOdbcSeparatorValue.ImageIndex")));
            this.labelOdbcSeparatorValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelOdbcSeparatorValue.ImeMode")));
            this.labelOdbcSeparatorValue.Location = ((System.Drawing.Point)(resources.GetObject("labelOdbcSeparatorValue.Location")));
            this.labelOdbcSeparatorValue.Name = "labelOdbcSeparatorValue";
            this.labelOdbcSeparatorValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelOdbcSeparatorValue.RightToLeft")));
            this.labelOdbcSeparatorValue.Size = ((System.Drawing.Size)(resources.GetObject("labelOdbcSeparatorValue.Size")));
            this.labelOdbcSeparatorValue.TabIndex = ((int)(resources.GetObject("labelOdbcSeparatorValue.TabIndex")));
            this.labelOdbcSeparatorValue.Text = resources.GetString("labelOdbcSeparatorValue.Text");
            this.labelOdbcSeparatorValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOdbcSeparatorValue.TextAlign")));
            this.labelOdbcSeparatorValue.Visible = ((bool)(resources.GetObject("labelOdbcSeparatorValue.Visible")));
            // 
            // labelClintDebugValue
            // 
            this.labelClintDebugValue.AccessibleDescription = resources.GetString("labelClintDebugValue.AccessibleDescription");
            this.labelClintDebugValue.AccessibleName = resources.GetString("labelClintDebugValue.AccessibleName");
            this.labelClintDebugValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelClintDebugValue.Anchor")));
            this.labelClintDebugValue.AutoSize = ((bool)(resources.GetObject("labelClintDebugValue.AutoSize")));
            this.labelClintDebugValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebugValue.Dock")));
            this.labelClintDebugValue.Enabled = ((bool)(resources.GetObject("labelClintDebugValue.Enabled")));
            this.labelClintDebugValue.Font = ((System.Drawing.Font)(resources.GetObject("labelClintDebugValue.Font")));
            this.labelClintDebugValue.Image = ((System.Drawing.Image)(resources.GetObject("labelClintDebugValue.Image")));
            this.labelClintDebugValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClintDebugValue.ImageAlign")));
            this.labelClintDebugValue.ImageIndex = ((int)(resources.GetObject("labelClintDebugValue.ImageIndex")));
            this.labelClintDebugValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelClintDebugValue.ImeMode")));
            this.labelClintDebugValue.Location = ((System.Drawing.Point)(resources.GetObject("labelClintDebugValue.Location")));
            this.labelClintDebugValue.Name = "labelClintDebugValue";
            this.labelClintDebugValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelClintDebugValue.RightToLeft")));
            this.labelClintDebugValue.Size = ((System.Drawing.Size)(resources.GetObject("labelClintDebugValue.Size")));
            this.labelClintDebugValue.TabIndex = ((int)(resources.GetObject("labelClintDebugValue.TabIndex")));
            this.labelClintDebugValue.Text = resources.GetString("labelClintDebugValue.Text");
            this.labelClintDebugValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClintDebugValue.TextAlign")));
            this.labelClintDebugValue.Visible = ((bool)(resources.GetObject("labelClintDebugValue.Visible")));
            // 
            // labelFMTAPIDebugValue
            // 
            this.labelFMTAPIDebugValue.AccessibleDescription = resources.GetString("labelFMTAPIDebugValue.AccessibleDescription");
            this.labelFMTAPIDebugValue.AccessibleName = resources.GetString("labelFMTAPIDebugValue.AccessibleName");
            this.labelFMTAPIDebugValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFMTAPIDebugValue.Anchor")));
            this.labelFMTAPIDebugValue.AutoSize = ((bool)(resources.GetObject("labelFMTAPIDebugValue.AutoSize")));
            this.labelFMTAPIDebugValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFMTAPIDebugValue.Dock")));
            this.labelFMTAPIDebugValue.Enabled = ((bool)(resources.GetObject("labelFMTAPIDebugValue.Enabled")));
            this.labelFMTAPIDebugValue.Font = ((System.Drawing.Font)(resources.GetObject("labelFMTAPIDebugValue.Font")));
            this.labelFMTAPIDebugValue.Image = ((System.Drawing.Image)(resources.GetObject("labelFMTAPIDebugValue.Image")));
            this.labelFMTAPIDebugValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFMTAPIDebugValue.ImageAlign")));
            this.labelFMTAPIDebugValue.ImageIndex = ((int)(resources.GetObject("labelFMTAPIDebugValue.ImageIndex")));
            this.labelFMTAPIDebugValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFMTAPIDebugValue.ImeMode")));
            this.labelFMTAPIDebugValue.Location = ((System.Drawing.Point)(resources.GetObject("labelFMTAPIDebugValue.Location")));
            this.labelFMTAPIDebugValue.Name = "labelFMTAPIDebugValue";
            this.labelFMTAPIDebugValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFMTAPIDebugValue.RightToLeft")));
            this.labelFMTAPIDebugValue.Size = ((System.Drawing.Size)(resources.GetObject("labelFMTAPIDebugValue.Size")));
            this.labelFMTAPIDebugValue.TabIndex = ((int)(resources.GetObject("labelFMTAPIDebugValue.TabIndex")));
            this.labelFMTAPIDebugValue.Text = resources.GetString("labelFMTAPIDebugValue.Text");
            this.labelFMTAPIDebugValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFMTAPIDebugValue.TextAlign")));
            this.labelFMTAPIDebugValue.Visible = ((bool)(resources.GetObject("labelFMTAPIDebugValue.Visible")));
            // 
            // labelDisabledExtensionsValue
            // 
            this.labelDisabledExtensionsValue.AccessibleDescription = resources.GetString("labelDisabledExtensionsValue.AccessibleDescription");
            this.labelDisabledExtensionsValue.AccessibleName = resources.GetString("labelDisabledExtensionsValue.AccessibleName");
            this.labelDisabledExtensionsValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDisabledExtensionsValue.Anchor")));
            this.labelDisabledExtensionsValue.AutoSize = ((bool)(resources.GetObject("labelDisabledExtensionsValue.AutoSize")));
            this.labelDisabledExtensionsValue.BackColor = System.Drawing.Color.White;
            this.labelDisabledExtensionsValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDisabledExtensionsValue.Dock")));
            this.labelDisabledExtensionsValue.Enabled = ((bool)(resources.GetObject("labelDisabledExtensionsValue.Enabled")));
            this.labelDisabledExtensionsValue.Font = ((System.Drawing.Font)(resources.GetObject("labelDisabledExtensionsValue.Font")));
            this.labelDisabledExtensionsValue.Image = ((System.Drawing.Image)(resources.GetObject("labelDisabledExtensionsValue.Image")));
            this.labelDisabledExtensionsValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensionsValue.ImageAlign")));
            this.labelDisabledExtensionsValue.ImageIndex = ((int)(resources.GetObject("labelDisabledExtensionsValue.ImageIndex")));
            this.labelDisabledExtensionsValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDisabledExtensionsValue.ImeMode")));
            this.labelDisabledExtensionsValue.Location = ((System.Drawing.Point)(resources.GetObject("labelDisabledExtensionsValue.Location")));
            this.labelDisabledExtensionsValue.Name = "labelDisabledExtensionsValue";
            this.labelDisabledExtensionsValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDisabledExtensionsValue.RightToLeft")));
            this.labelDisabledExtensionsValue.Size = ((System.Drawing.Size)(resources.GetObject("labelDisabledExtensionsValue.Size")));
            this.labelDisabledExtensionsValue.TabIndex = ((int)(resources.GetObject("labelDisabledExtensionsValue.TabIndex")));
            this.labelDisabledExtensionsValue.Text = resources.GetString("labelDisabledExtensionsValue.Text");
            this.labelDisabledExtensionsValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensionsValue.TextAlign")));
            this.labelDisabledExtensionsValue.Visible = ((bool)(resources.GetObject("labelDisabledExtensionsValue.Visible")));
            // 
            // labelDTSServerValueH
            // 
            this.labelDTSServerValueH.AccessibleDescription = resources.GetString("labelDTSServerValueH.AccessibleDescription");
            this.labelDTSServerValueH.AccessibleName = resources.GetString("labelDTSServerValueH.AccessibleName");
            this.labelDTSServerValueH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSServerValueH.Anchor")));
            this.labelDTSServerValueH.AutoSize = ((bool)(resources.GetObject("labelDTSServerValueH.AutoSize")));
            this.labelDTSServerValueH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebugValue.Dock")));
            this.labelDTSServerValueH.Enabled = ((bool)(resources.GetObject("labelDTSServerValueH.Enabled")));
            this.labelDTSServerValueH.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSServerValueH.Font")));
            this.labelDTSServerValueH.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSServerValueH.Image")));
            this.labelDTSServerValueH.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueH.ImageAlign")));
            this.labelDTSServerValueH.ImageIndex = ((int)(resources.GetObject("labelDTSServerValueH.ImageIndex")));
            this.labelDTSServerValueH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSServerValueH.ImeMode")));
            this.labelDTSServerValueH.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSServerValueH.Location")));
            this.labelDTSServerValueH.Name = "labelDTSServerValueH";
            this.labelDTSServerValueH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSServerValueH.RightToLeft")));
            this.labelDTSServerValueH.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSServerValueH.Size")));
            this.labelDTSServerValueH.TabIndex = ((int)(resources.GetObject("labelDTSServerValueH.TabIndex")));
            this.labelDTSServerValueH.Text = resources.GetString("labelDTSServerValueH.Text");
            this.labelDTSServerValueH.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueH.TextAlign")));
            this.labelDTSServerValueH.Visible = ((bool)(resources.GetObject("labelDTSServerValueH.Visible")));
            // 
            // labelDTSServerValueM
            // 
            this.labelDTSServerValueM.AccessibleDescription = resources.GetString("labelDTSServerValueM.AccessibleDescription");
            this.labelDTSServerValueM.AccessibleName = resources.GetString("labelDTSServerValueM.AccessibleName");
            this.labelDTSServerValueM.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSServerValueM.Anchor")));
            this.labelDTSServerValueM.AutoSize = ((bool)(resources.GetObject("labelDTSServerValueM.AutoSize")));
            this.labelDTSServerValueM.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebugValue.Dock")));
            this.labelDTSServerValueM.Enabled = ((bool)(resources.GetObject("labelDTSServerValueM.Enabled")));
            this.labelDTSServerValueM.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSServerValueM.Font")));
            this.labelDTSServerValueM.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSServerValueM.Image")));
            this.labelDTSServerValueM.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueM.ImageAlign")));
            this.labelDTSServerValueM.ImageIndex = ((int)(resources.GetObject("labelDTSServerValueM.ImageIndex")));
            this.labelDTSServerValueM.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSServerValueM.ImeMode")));
            this.labelDTSServerValueM.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSServerValueM.Location")));
            this.labelDTSServerValueM.Name = "labelDTSServerValueM";
            this.labelDTSServerValueM.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSServerValueM.RightToLeft")));
            this.labelDTSServerValueM.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSServerValueM.Size")));
            this.labelDTSServerValueM.TabIndex = ((int)(resources.GetObject("labelDTSServerValueM.TabIndex")));
            this.labelDTSServerValueM.Text = resources.GetString("labelDTSServerValueM.Text");
            this.labelDTSServerValueM.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueM.TextAlign")));
            this.labelDTSServerValueM.Visible = ((bool)(resources.GetObject("labelDTSServerValueM.Visible")));
            this.labelDTSServerValueM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // 
            // labelDTSServerValueB
            // 
            this.labelDTSServerValueB.AccessibleDescription = resources.GetString("labelDTSServerValueB.AccessibleDescription");
            this.labelDTSServerValueB.AccessibleName = resources.GetString("labelDTSServerValueB.AccessibleName");
            this.labelDTSServerValueB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSServerValueB.Anchor")));
            this.labelDTSServerValueB.AutoSize = ((bool)(resources.GetObject("labelDTSServerValueB.AutoSize")));
            this.labelDTSServerValueB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebugValue.Dock")));
            this.labelDTSServerValueB.Enabled = ((bool)(resources.GetObject("labelDTSServerValueB.Enabled")));
            this.labelDTSServerValueB.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSServerValueB.Font")));
            this.labelDTSServerValueB.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSServerValueB.Image")));
            this.labelDTSServerValueB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueB.ImageAlign")));
            this.labelDTSServerValueB.ImageIndex = ((int)(resources.GetObject("labelDTSServerValueB.ImageIndex")));
            this.labelDTSServerValueB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSServerValueB.ImeMode")));
            this.labelDTSServerValueB.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSServerValueB.Location")));
            this.labelDTSServerValueB.Name = "labelDTSServerValueB";
            this.labelDTSServerValueB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSServerValueB.RightToLeft")));
            this.labelDTSServerValueB.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSServerValueB.Size")));
            this.labelDTSServerValueB.TabIndex = ((int)(resources.GetObject("labelDTSServerValueB.TabIndex")));
            this.labelDTSServerValueB.Text = resources.GetString("labelDTSServerValueB.Text");
            this.labelDTSServerValueB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServerValueB.TextAlign")));
            this.labelDTSServerValueB.Visible = ((bool)(resources.GetObject("labelDTSServerValueB.Visible")));
            // 
            // labelDTSWorkGroupValue
            // 
            this.labelDTSWorkGroupValue.AccessibleDescription = resources.GetString("labelDTSWorkGroupValue.AccessibleDescription");
            this.labelDTSWorkGroupValue.AccessibleName = resources.GetString("labelDTSWorkGroupValue.AccessibleName");
            this.labelDTSWorkGroupValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSWorkGroupValue.Anchor")));
            this.labelDTSWorkGroupValue.AutoSize = ((bool)(resources.GetObject("labelDTSWorkGroupValue.AutoSize")));
            this.labelDTSWorkGroupValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebugValue.Dock")));
            this.labelDTSWorkGroupValue.Enabled = ((bool)(resources.GetObject("labelDTSWorkGroupValue.Enabled")));
            this.labelDTSWorkGroupValue.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSWorkGroupValue.Font")));
            this.labelDTSWorkGroupValue.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSWorkGroupValue.Image")));
            this.labelDTSWorkGroupValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSWorkGroupValue.ImageAlign")));
            this.labelDTSWorkGroupValue.ImageIndex = ((int)(resources.GetObject("labelDTSWorkGroupValue.ImageIndex")));
            this.labelDTSWorkGroupValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSWorkGroupValue.ImeMode")));
            this.labelDTSWorkGroupValue.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSWorkGroupValue.Location")));
            this.labelDTSWorkGroupValue.Name = "labelDTSWorkGroupValue";
            this.labelDTSWorkGroupValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSWorkGroupValue.RightToLeft")));
            this.labelDTSWorkGroupValue.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSWorkGroupValue.Size")));
            this.labelDTSWorkGroupValue.TabIndex = ((int)(resources.GetObject("labelDTSWorkGroupValue.TabIndex")));
            this.labelDTSWorkGroupValue.Text = resources.GetString("labelDTSWorkGroupValue.Text");
            this.labelDTSWorkGroupValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSWorkGroupValue.TextAlign")));
            this.labelDTSWorkGroupValue.Visible = ((bool)(resources.GetObject("labelDTSWorkGroupValue.Visible")));

            // 
            // panelSetupLeft
            // 
            this.panelSetupLeft.AccessibleDescription = resources.GetString("panelSetupLeft.AccessibleDescription");
            this.panelSetupLeft.AccessibleName = resources.GetString("panelSetupLeft.AccessibleName");
            this.panelSetupLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelSetupLeft.Anchor")));
            this.panelSetupLeft.AutoScroll = ((bool)(resources.GetObject("panelSetupLeft.AutoScroll")));
            this.panelSetupLeft.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelSetupLeft.AutoScrollMargin")));
            this.panelSetupLeft.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelSetupLeft.AutoScrollMinSize")));
            this.panelSetupLeft.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(239)), ((System.Byte)(243)));
            this.panelSetupLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelSetupLeft.BackgroundImage")));
            this.panelSetupLeft.Controls.Add(this.labelDTSWorkGroup);
            this.panelSetupLeft.Controls.Add(this.labelDTSServer);
            this.panelSetupLeft.Controls.Add(this.labelSCRIPT_PATH);
            this.panelSetupLeft.Controls.Add(this.labelSCRIPT_PRODUCT);
            this.panelSetupLeft.Controls.Add(this.labelOdbcSeparator);
            this.panelSetupLeft.Controls.Add(this.labelClintDebug);
            this.panelSetupLeft.Controls.Add(this.labelFMTAPIDebug);
            this.panelSetupLeft.Controls.Add(this.labelDisabledExtensions);
            this.panelSetupLeft.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelSetupLeft.Dock")));
            this.panelSetupLeft.Enabled = ((bool)(resources.GetObject("panelSetupLeft.Enabled")));
            this.panelSetupLeft.Font = ((System.Drawing.Font)(resources.GetObject("panelSetupLeft.Font")));
            this.panelSetupLeft.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelSetupLeft.ImeMode")));
            this.panelSetupLeft.Location = ((System.Drawing.Point)(resources.GetObject("panelSetupLeft.Location")));
            this.panelSetupLeft.Name = "panelSetupLeft";
            this.panelSetupLeft.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelSetupLeft.RightToLeft")));
            this.panelSetupLeft.Size = ((System.Drawing.Size)(resources.GetObject("panelSetupLeft.Size")));
            this.panelSetupLeft.TabIndex = ((int)(resources.GetObject("panelSetupLeft.TabIndex")));
            this.panelSetupLeft.Text = resources.GetString("panelSetupLeft.Text");
            this.panelSetupLeft.Visible = ((bool)(resources.GetObject("panelSetupLeft.Visible")));
            // 
            // labelSCRIPT_PATH
            // 
            this.labelSCRIPT_PATH.AccessibleDescription = resources.GetString("labelSCRIPT_PATH.AccessibleDescription");
            this.labelSCRIPT_PATH.AccessibleName = resources.GetString("labelSCRIPT_PATH.AccessibleName");
            this.labelSCRIPT_PATH.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSCRIPT_PATH.Anchor")));
            this.labelSCRIPT_PATH.AutoSize = ((bool)(resources.GetObject("labelSCRIPT_PATH.AutoSize")));
            this.labelSCRIPT_PATH.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSCRIPT_PATH.Dock")));
            this.labelSCRIPT_PATH.Enabled = ((bool)(resources.GetObject("labelSCRIPT_PATH.Enabled")));
            this.labelSCRIPT_PATH.Font = ((System.Drawing.Font)(resources.GetObject("labelSCRIPT_PATH.Font")));
            this.labelSCRIPT_PATH.Image = ((System.Drawing.Image)(resources.GetObject("labelSCRIPT_PATH.Image")));
            this.labelSCRIPT_PATH.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PATH.ImageAlign")));
            this.labelSCRIPT_PATH.ImageIndex = ((int)(resources.GetObject("labelSCRIPT_PATH.ImageIndex")));
            this.labelSCRIPT_PATH.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSCRIPT_PATH.ImeMode")));
            this.labelSCRIPT_PATH.Location = ((System.Drawing.Point)(resources.GetObject("labelSCRIPT_PATH.Location")));
            this.labelSCRIPT_PATH.Name = "labelSCRIPT_PATH";
            this.labelSCRIPT_PATH.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSCRIPT_PATH.RightToLeft")));
            this.labelSCRIPT_PATH.Size = ((System.Drawing.Size)(resources.GetObject("labelSCRIPT_PATH.Size")));
            this.labelSCRIPT_PATH.TabIndex = ((int)(resources.GetObject("labelSCRIPT_PATH.TabIndex")));
            this.labelSCRIPT_PATH.Text = resources.GetString("labelSCRIPT_PATH.Text");
            this.labelSCRIPT_PATH.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PATH.TextAlign")));
            this.labelSCRIPT_PATH.Visible = ((bool)(resources.GetObject("labelSCRIPT_PATH.Visible")));
            // 
            // labelSCRIPT_PRODUCT
            // 
            this.labelSCRIPT_PRODUCT.AccessibleDescription = resources.GetString("labelSCRIPT_PRODUCT.AccessibleDescription");
            this.labelSCRIPT_PRODUCT.AccessibleName = resources.GetString("labelSCRIPT_PRODUCT.AccessibleName");
            this.labelSCRIPT_PRODUCT.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelSCRIPT_PRODUCT.Anchor")));
            this.labelSCRIPT_PRODUCT.AutoSize = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.AutoSize")));
            this.labelSCRIPT_PRODUCT.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelSCRIPT_PRODUCT.Dock")));
            this.labelSCRIPT_PRODUCT.Enabled = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.Enabled")));
            this.labelSCRIPT_PRODUCT.Font = ((System.Drawing.Font)(resources.GetObject("labelSCRIPT_PRODUCT.Font")));
            this.labelSCRIPT_PRODUCT.Image = ((System.Drawing.Image)(resources.GetObject("labelSCRIPT_PRODUCT.Image")));
            this.labelSCRIPT_PRODUCT.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PRODUCT.ImageAlign")));
            this.labelSCRIPT_PRODUCT.ImageIndex = ((int)(resources.GetObject("labelSCRIPT_PRODUCT.ImageIndex")));
            this.labelSCRIPT_PRODUCT.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelSCRIPT_PRODUCT.ImeMode")));
            this.labelSCRIPT_PRODUCT.Location = ((System.Drawing.Point)(resources.GetObject("labelSCRIPT_PRODUCT.Location")));
            this.labelSCRIPT_PRODUCT.Name = "labelSCRIPT_PRODUCT";
            this.labelSCRIPT_PRODUCT.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelSCRIPT_PRODUCT.RightToLeft")));
            this.labelSCRIPT_PRODUCT.Size = ((System.Drawing.Size)(resources.GetObject("labelSCRIPT_PRODUCT.Size")));
            this.labelSCRIPT_PRODUCT.TabIndex = ((int)(resources.GetObject("labelSCRIPT_PRODUCT.TabIndex")));
            this.labelSCRIPT_PRODUCT.Text = resources.GetString("labelSCRIPT_PRODUCT.Text");
            this.labelSCRIPT_PRODUCT.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelSCRIPT_PRODUCT.TextAlign")));
            this.labelSCRIPT_PRODUCT.Visible = ((bool)(resources.GetObject("labelSCRIPT_PRODUCT.Visible")));
            // 
            // labelOdbcSeparator
            // 
            this.labelOdbcSeparator.AccessibleDescription = resources.GetString("labelOdbcSeparator.AccessibleDescription");
            this.labelOdbcSeparator.AccessibleName = resources.GetString("labelOdbcSeparator.AccessibleName");
            this.labelOdbcSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelOdbcSeparator.Anchor")));
            this.labelOdbcSeparator.AutoSize = ((bool)(resources.GetObject("labelOdbcSeparator.AutoSize")));
            this.labelOdbcSeparator.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelOdbcSeparator.Dock")));
            this.labelOdbcSeparator.Enabled = ((bool)(resources.GetObject("labelOdbcSeparator.Enabled")));
            this.labelOdbcSeparator.Font = ((System.Drawing.Font)(resources.GetObject("labelOdbcSeparator.Font")));
            this.labelOdbcSeparator.Image = ((System.Drawing.Image)(resources.GetObject("labelOdbcSeparator.Image")));
            this.labelOdbcSeparator.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOdbcSeparator.ImageAlign")));
            this.labelOdbcSeparator.ImageIndex = ((int)(resources.GetObject("labelOdbcSeparator.ImageIndex")));
            this.labelOdbcSeparator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelOdbcSeparator.ImeMode")));
            this.labelOdbcSeparator.Location = ((System.Drawing.Point)(resources.GetObject("labelOdbcSeparator.Location")));
            this.labelOdbcSeparator.Name = "labelOdbcSeparator";
            this.labelOdbcSeparator.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelOdbcSeparator.RightToLeft")));
            this.labelOdbcSeparator.Size = ((System.Drawing.Size)(resources.GetObject("labelOdbcSeparator.Size")));
            this.labelOdbcSeparator.TabIndex = ((int)(resources.GetObject("labelOdbcSeparator.TabIndex")));
            this.labelOdbcSeparator.Text = resources.GetString("labelOdbcSeparator.Text");
            this.labelOdbcSeparator.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOdbcSeparator.TextAlign")));
            this.labelOdbcSeparator.Visible = ((bool)(resources.GetObject("labelOdbcSeparator.Visible")));
            // 
            // labelClintDebug
            // 
            this.labelClintDebug.AccessibleDescription = resources.GetString("labelClintDebug.AccessibleDescription");
            this.labelClintDebug.AccessibleName = resources.GetString("labelClintDebug.AccessibleName");
            this.labelClintDebug.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelClintDebug.Anchor")));
            this.labelClintDebug.AutoSize = ((bool)(resources.GetObject("labelClintDebug.AutoSize")));
            this.labelClintDebug.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelClintDebug.Dock")));
            this.labelClintDebug.Enabled = ((bool)(resources.GetObject("labelClintDebug.Enabled")));
            this.labelClintDebug.Font = ((System.Drawing.Font)(resources.GetObject("labelClintDebug.Font")));
            this.labelClintDebug.Image = ((System.Drawing.Image)(resources.GetObject("labelClintDebug.Image")));
            this.labelClintDebug.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClintDebug.ImageAlign")));
            this.labelClintDebug.ImageIndex = ((int)(resources.GetObject("labelClintDebug.ImageIndex")));
            this.labelClintDebug.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelClintDebug.ImeMode")));
            this.labelClintDebug.Location = ((System.Drawing.Point)(resources.GetObject("labelClintDebug.Location")));
            this.labelClintDebug.Name = "labelClintDebug";
            this.labelClintDebug.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelClintDebug.RightToLeft")));
            this.labelClintDebug.Size = ((System.Drawing.Size)(resources.GetObject("labelClintDebug.Size")));
            this.labelClintDebug.TabIndex = ((int)(resources.GetObject("labelClintDebug.TabIndex")));
            this.labelClintDebug.Text = resources.GetString("labelClintDebug.Text");
            this.labelClintDebug.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelClintDebug.TextAlign")));
            this.labelClintDebug.Visible = ((bool)(resources.GetObject("labelClintDebug.Visible")));
            // 
            // labelFMTAPIDebug
            // 
            this.labelFMTAPIDebug.AccessibleDescription = resources.GetString("labelFMTAPIDebug.AccessibleDescription");
            this.labelFMTAPIDebug.AccessibleName = resources.GetString("labelFMTAPIDebug.AccessibleName");
            this.labelFMTAPIDebug.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFMTAPIDebug.Anchor")));
            this.labelFMTAPIDebug.AutoSize = ((bool)(resources.GetObject("labelFMTAPIDebug.AutoSize")));
            this.labelFMTAPIDebug.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFMTAPIDebug.Dock")));
            this.labelFMTAPIDebug.Enabled = ((bool)(resources.GetObject("labelFMTAPIDebug.Enabled")));
            this.labelFMTAPIDebug.Font = ((System.Drawing.Font)(resources.GetObject("labelFMTAPIDebug.Font")));
            this.labelFMTAPIDebug.Image = ((System.Drawing.Image)(resources.GetObject("labelFMTAPIDebug.Image")));
            this.labelFMTAPIDebug.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFMTAPIDebug.ImageAlign")));
            this.labelFMTAPIDebug.ImageIndex = ((int)(resources.GetObject("labelFMTAPIDebug.ImageIndex")));
            this.labelFMTAPIDebug.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFMTAPIDebug.ImeMode")));
            this.labelFMTAPIDebug.Location = ((System.Drawing.Point)(resources.GetObject("labelFMTAPIDebug.Location")));
            this.labelFMTAPIDebug.Name = "labelFMTAPIDebug";
            this.labelFMTAPIDebug.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFMTAPIDebug.RightToLeft")));
            this.labelFMTAPIDebug.Size = ((System.Drawing.Size)(resources.GetObject("labelFMTAPIDebug.Size")));
            this.labelFMTAPIDebug.TabIndex = ((int)(resources.GetObject("labelFMTAPIDebug.TabIndex")));
            this.labelFMTAPIDebug.Text = resources.GetString("labelFMTAPIDebug.Text");
            this.labelFMTAPIDebug.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFMTAPIDebug.TextAlign")));
            this.labelFMTAPIDebug.Visible = ((bool)(resources.GetObject("labelFMTAPIDebug.Visible")));
            // 
            // labelDisabledExtensions
            // 
            this.labelDisabledExtensions.AccessibleDescription = resources.GetString("labelDisabledExtensions.AccessibleDescription");
            this.labelDisabledExtensions.AccessibleName = resources.GetString("labelDisabledExtensions.AccessibleName");
            this.labelDisabledExtensions.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDisabledExtensions.Anchor")));
            this.labelDisabledExtensions.AutoSize = ((bool)(resources.GetObject("labelDisabledExtensions.AutoSize")));
            this.labelDisabledExtensions.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDisabledExtensions.Dock")));
            this.labelDisabledExtensions.Enabled = ((bool)(resources.GetObject("labelDisabledExtensions.Enabled")));
            this.labelDisabledExtensions.Font = ((System.Drawing.Font)(resources.GetObject("labelDisabledExtensions.Font")));
            this.labelDisabledExtensions.Image = ((System.Drawing.Image)(resources.GetObject("labelDisabledExtensions.Image")));
            this.labelDisabledExtensions.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensions.ImageAlign")));
            this.labelDisabledExtensions.ImageIndex = ((int)(resources.GetObject("labelDisabledExtensions.ImageIndex")));
            this.labelDisabledExtensions.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDisabledExtensions.ImeMode")));
            this.labelDisabledExtensions.Location = ((System.Drawing.Point)(resources.GetObject("labelDisabledExtensions.Location")));
            this.labelDisabledExtensions.Name = "labelDisabledExtensions";
            this.labelDisabledExtensions.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDisabledExtensions.RightToLeft")));
            this.labelDisabledExtensions.Size = ((System.Drawing.Size)(resources.GetObject("labelDisabledExtensions.Size")));
            this.labelDisabledExtensions.TabIndex = ((int)(resources.GetObject("labelDisabledExtensions.TabIndex")));
            this.labelDisabledExtensions.Text = resources.GetString("labelDisabledExtensions.Text");
            this.labelDisabledExtensions.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDisabledExtensions.TextAlign")));
            this.labelDisabledExtensions.Visible = ((bool)(resources.GetObject("labelDisabledExtensions.Visible")));
            // 
            // labelDTSServer
            // 
            this.labelDTSServer.AccessibleDescription = resources.GetString("labelDTSServer.AccessibleDescription");
            this.labelDTSServer.AccessibleName = resources.GetString("labelDTSServer.AccessibleName");
            this.labelDTSServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSServer.Anchor")));
            this.labelDTSServer.AutoSize = ((bool)(resources.GetObject("labelDTSServer.AutoSize")));
            this.labelDTSServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDTSServer.Dock")));
            this.labelDTSServer.Enabled = ((bool)(resources.GetObject("labelDTSServer.Enabled")));
            this.labelDTSServer.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSServer.Font")));
            this.labelDTSServer.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSServer.Image")));
            this.labelDTSServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServer.ImageAlign")));
            this.labelDTSServer.ImageIndex = ((int)(resources.GetObject("labelDTSServer.ImageIndex")));
            this.labelDTSServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSServer.ImeMode")));
            this.labelDTSServer.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSServer.Location")));
            this.labelDTSServer.Name = "labelDTSServer";
            this.labelDTSServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSServer.RightToLeft")));
            this.labelDTSServer.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSServer.Size")));
            this.labelDTSServer.TabIndex = ((int)(resources.GetObject("labelDTSServer.TabIndex")));
            this.labelDTSServer.Text = resources.GetString("labelDTSServer.Text");
            this.labelDTSServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSServer.TextAlign")));
            this.labelDTSServer.Visible = ((bool)(resources.GetObject("labelDTSServer.Visible")));
            // 
            // labelDTSWorkGroup
            // 
            this.labelDTSWorkGroup.AccessibleDescription = resources.GetString("labelDTSWorkGroup.AccessibleDescription");
            this.labelDTSWorkGroup.AccessibleName = resources.GetString("labelDTSWorkGroup.AccessibleName");
            this.labelDTSWorkGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDTSWorkGroup.Anchor")));
            this.labelDTSWorkGroup.AutoSize = ((bool)(resources.GetObject("labelDTSWorkGroup.AutoSize")));
            this.labelDTSWorkGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDTSWorkGroup.Dock")));
            this.labelDTSWorkGroup.Enabled = ((bool)(resources.GetObject("labelDTSWorkGroup.Enabled")));
            this.labelDTSWorkGroup.Font = ((System.Drawing.Font)(resources.GetObject("labelDTSWorkGroup.Font")));
            this.labelDTSWorkGroup.Image = ((System.Drawing.Image)(resources.GetObject("labelDTSWorkGroup.Image")));
            this.labelDTSWorkGroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSWorkGroup.ImageAlign")));
            this.labelDTSWorkGroup.ImageIndex = ((int)(resources.GetObject("labelDTSWorkGroup.ImageIndex")));
            this.labelDTSWorkGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDTSWorkGroup.ImeMode")));
            this.labelDTSWorkGroup.Location = ((System.Drawing.Point)(resources.GetObject("labelDTSWorkGroup.Location")));
            this.labelDTSWorkGroup.Name = "labelDTSWorkGroup";
            this.labelDTSWorkGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDTSWorkGroup.RightToLeft")));
            this.labelDTSWorkGroup.Size = ((System.Drawing.Size)(resources.GetObject("labelDTSWorkGroup.Size")));
            this.labelDTSWorkGroup.TabIndex = ((int)(resources.GetObject("labelDTSWorkGroup.TabIndex")));
            this.labelDTSWorkGroup.Text = resources.GetString("labelDTSWorkGroup.Text");
            this.labelDTSWorkGroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDTSWorkGroup.TextAlign")));
            this.labelDTSWorkGroup.Visible = ((bool)(resources.GetObject("labelDTSWorkGroup.Visible")));


            // 
            // tabPageProducts
            // 
            this.tabPageProducts.AccessibleDescription = resources.GetString("tabPageProducts.AccessibleDescription");
            this.tabPageProducts.AccessibleName = resources.GetString("tabPageProducts.AccessibleName");
            this.tabPageProducts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageProducts.Anchor")));
            this.tabPageProducts.AutoScroll = ((bool)(resources.GetObject("tabPageProducts.AutoScroll")));
            this.tabPageProducts.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageProducts.AutoScrollMargin")));
            this.tabPageProducts.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageProducts.AutoScrollMinSize")));
            this.tabPageProducts.BackColor = System.Drawing.Color.White;
            this.tabPageProducts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageProducts.BackgroundImage")));
            this.tabPageProducts.Caption = resources.GetString("tabPageProducts.Caption");
            this.tabPageProducts.Controls.Add(this.productsTreeView);
            this.tabPageProducts.Enabled = ((bool)(resources.GetObject("tabPageProducts.Enabled")));
            this.tabPageProducts.Font = ((System.Drawing.Font)(resources.GetObject("tabPageProducts.Font")));
            this.tabPageProducts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageProducts.ImeMode")));
            this.tabPageProducts.Location = ((System.Drawing.Point)(resources.GetObject("tabPageProducts.Location")));
            this.tabPageProducts.Name = cszTabPageProducts;
            this.tabPageProducts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageProducts.RightToLeft")));
            this.tabPageProducts.Size = ((System.Drawing.Size)(resources.GetObject("tabPageProducts.Size")));
            this.tabPageProducts.TabIndex = ((int)(resources.GetObject("tabPageProducts.TabIndex")));
            this.tabPageProducts.Visible = ((bool)(resources.GetObject("tabPageProducts.Visible")));
            // 
            // productsTreeView
            // 
            this.productsTreeView.AccessibleDescription = resources.GetString("productsTreeView.AccessibleDescription");
            this.productsTreeView.AccessibleName = resources.GetString("productsTreeView.AccessibleName");
            this.productsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("productsTreeView.Anchor")));
            this.productsTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("productsTreeView.AutoScrollMargin")));
            this.productsTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("productsTreeView.AutoScrollMinSize")));
            this.productsTreeView.BackColor = System.Drawing.Color.White;
            this.productsTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("productsTreeView.BackgroundImage")));
            this.productsTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("productsTreeView.Dock")));
            this.productsTreeView.Enabled = ((bool)(resources.GetObject("productsTreeView.Enabled")));
            this.productsTreeView.Font = ((System.Drawing.Font)(resources.GetObject("productsTreeView.Font")));
            this.productsTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("productsTreeView.ImeMode")));
            this.productsTreeView.ItemControlHeight = 0;
            this.productsTreeView.ItemHeight = 0;
            this.productsTreeView.Location = ((System.Drawing.Point)(resources.GetObject("productsTreeView.Location")));
            this.productsTreeView.Name = "productsTreeView";
            this.productsTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("productsTreeView.RightToLeft")));
            this.productsTreeView.Size = ((System.Drawing.Size)(resources.GetObject("productsTreeView.Size")));
            this.productsTreeView.TabIndex = ((int)(resources.GetObject("productsTreeView.TabIndex")));
            this.productsTreeView.Visible = ((bool)(resources.GetObject("productsTreeView.Visible")));
            // 
            // tabPageFamilies
            // 
            this.tabPageFamilies.AccessibleDescription = resources.GetString("tabPageFamilies.AccessibleDescription");
            this.tabPageFamilies.AccessibleName = resources.GetString("tabPageFamilies.AccessibleName");
            this.tabPageFamilies.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageFamilies.Anchor")));
            this.tabPageFamilies.AutoScroll = ((bool)(resources.GetObject("tabPageFamilies.AutoScroll")));
            this.tabPageFamilies.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageFamilies.AutoScrollMargin")));
            this.tabPageFamilies.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageFamilies.AutoScrollMinSize")));
            this.tabPageFamilies.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageFamilies.BackgroundImage")));
            this.tabPageFamilies.Caption = resources.GetString("tabPageFamilies.Caption");
            this.tabPageFamilies.Controls.Add(this.familiesTreeView);
            this.tabPageFamilies.Enabled = ((bool)(resources.GetObject("tabPageFamilies.Enabled")));
            this.tabPageFamilies.Font = ((System.Drawing.Font)(resources.GetObject("tabPageFamilies.Font")));
            this.tabPageFamilies.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageFamilies.ImeMode")));
            this.tabPageFamilies.Location = ((System.Drawing.Point)(resources.GetObject("tabPageFamilies.Location")));
            this.tabPageFamilies.Name = cszTabPageFamilies;
            this.tabPageFamilies.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageFamilies.RightToLeft")));
            this.tabPageFamilies.Size = ((System.Drawing.Size)(resources.GetObject("tabPageFamilies.Size")));
            this.tabPageFamilies.TabIndex = ((int)(resources.GetObject("tabPageFamilies.TabIndex")));
            this.tabPageFamilies.Visible = ((bool)(resources.GetObject("tabPageFamilies.Visible")));
            // 
            // familiesTreeView
            // 
            this.familiesTreeView.AccessibleDescription = resources.GetString("familiesTreeView.AccessibleDescription");
            this.familiesTreeView.AccessibleName = resources.GetString("familiesTreeView.AccessibleName");
            this.familiesTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("familiesTreeView.Anchor")));
            this.familiesTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("familiesTreeView.AutoScrollMargin")));
            this.familiesTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("familiesTreeView.AutoScrollMinSize")));
            this.familiesTreeView.BackColor = System.Drawing.Color.White;
            this.familiesTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("familiesTreeView.BackgroundImage")));
            this.familiesTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("familiesTreeView.Dock")));
            this.familiesTreeView.Enabled = ((bool)(resources.GetObject("familiesTreeView.Enabled")));
            this.familiesTreeView.Font = ((System.Drawing.Font)(resources.GetObject("familiesTreeView.Font")));
            this.familiesTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("familiesTreeView.ImeMode")));
            this.familiesTreeView.ItemControlHeight = 0;
            this.familiesTreeView.ItemHeight = 0;
            this.familiesTreeView.Location = ((System.Drawing.Point)(resources.GetObject("familiesTreeView.Location")));
            this.familiesTreeView.Name = "familiesTreeView";
            this.familiesTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("familiesTreeView.RightToLeft")));
            this.familiesTreeView.Size = ((System.Drawing.Size)(resources.GetObject("familiesTreeView.Size")));
            this.familiesTreeView.TabIndex = ((int)(resources.GetObject("familiesTreeView.TabIndex")));
            this.familiesTreeView.Visible = ((bool)(resources.GetObject("familiesTreeView.Visible")));
            // 
            // tabPageFormats
            // 
            this.tabPageFormats.AccessibleDescription = resources.GetString("tabPageFormats.AccessibleDescription");
            this.tabPageFormats.AccessibleName = resources.GetString("tabPageFormats.AccessibleName");
            this.tabPageFormats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageFormats.Anchor")));
            this.tabPageFormats.AutoScroll = ((bool)(resources.GetObject("tabPageFormats.AutoScroll")));
            this.tabPageFormats.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageFormats.AutoScrollMargin")));
            this.tabPageFormats.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageFormats.AutoScrollMinSize")));
            this.tabPageFormats.BackColor = System.Drawing.Color.White;
            this.tabPageFormats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageFormats.BackgroundImage")));
            this.tabPageFormats.Caption = resources.GetString("tabPageFormats.Caption");
            this.tabPageFormats.Controls.Add(this.formatsTreeView);
            this.tabPageFormats.Enabled = ((bool)(resources.GetObject("tabPageFormats.Enabled")));
            this.tabPageFormats.Font = ((System.Drawing.Font)(resources.GetObject("tabPageFormats.Font")));
            this.tabPageFormats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageFormats.ImeMode")));
            this.tabPageFormats.Location = ((System.Drawing.Point)(resources.GetObject("tabPageFormats.Location")));
            this.tabPageFormats.Name = cszTabPageFormats;
            this.tabPageFormats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageFormats.RightToLeft")));
            this.tabPageFormats.Size = ((System.Drawing.Size)(resources.GetObject("tabPageFormats.Size")));
            this.tabPageFormats.TabIndex = ((int)(resources.GetObject("tabPageFormats.TabIndex")));
            this.tabPageFormats.Visible = ((bool)(resources.GetObject("tabPageFormats.Visible")));
            // 
            // formatsTreeView
            // 
            this.formatsTreeView.AccessibleDescription = resources.GetString("formatsTreeView.AccessibleDescription");
            this.formatsTreeView.AccessibleName = resources.GetString("formatsTreeView.AccessibleName");
            this.formatsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("formatsTreeView.Anchor")));
            this.formatsTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("formatsTreeView.AutoScrollMargin")));
            this.formatsTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("formatsTreeView.AutoScrollMinSize")));
            this.formatsTreeView.BackColor = System.Drawing.Color.White;
            this.formatsTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("formatsTreeView.BackgroundImage")));
            this.formatsTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("formatsTreeView.Dock")));
            this.formatsTreeView.Enabled = ((bool)(resources.GetObject("formatsTreeView.Enabled")));
            this.formatsTreeView.Font = ((System.Drawing.Font)(resources.GetObject("formatsTreeView.Font")));
            this.formatsTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("formatsTreeView.ImeMode")));
            this.formatsTreeView.ItemControlHeight = 0;
            this.formatsTreeView.ItemHeight = 0;
            this.formatsTreeView.Location = ((System.Drawing.Point)(resources.GetObject("formatsTreeView.Location")));
            this.formatsTreeView.Name = "formatsTreeView";
            this.formatsTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("formatsTreeView.RightToLeft")));
            this.formatsTreeView.Size = ((System.Drawing.Size)(resources.GetObject("formatsTreeView.Size")));
            this.formatsTreeView.TabIndex = ((int)(resources.GetObject("formatsTreeView.TabIndex")));
            this.formatsTreeView.Visible = ((bool)(resources.GetObject("formatsTreeView.Visible")));
            // 
            // WorkingWindowFMTAPI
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
            this.Name = "WorkingWindowFMTAPI";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
    
            this.tabPageSetting.ResumeLayout(false);
            this.panelSetupRight.ResumeLayout(false);
            this.panelSetupLeft.ResumeLayout(false);
            this.tabPageProducts.ResumeLayout(false);
            this.tabPageFamilies.ResumeLayout(false);
            this.tabPageFormats.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

       

        /// <summary>
        /// Adds one top-level product row showing its description; its projects load only when the
        /// row is first expanded.
        /// </summary>
        private void AddProduct(BLEItemFMTAPIProduct product)
        {
            BLEItemTreeNode nodeProduct = new BLEItemTreeNode(product);
          
            nodeProduct.Properties.Add(new BLEItemTreeNodeProperty(product.Description));
            nodeProduct.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeProduct_BeforeFirstExpand);
            productsTreeView.Nodes.Add(nodeProduct);
        }

        /// <summary>
        /// Adds a project row under a product. The four properties fill the columns set in
        /// nodeProduct_BeforeFirstExpand in this order: name, type, family, description.
        /// </summary>
        private void AddProject(BLEItemTreeNode nodeProduct, BLEItemFMTAPIProject project)
        {
            BLEItemTreeNode nodeProject = new BLEItemTreeNode(project);

            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Name));
            // The type cell is clickable and opens the project-type assistance window via
            // nodeProject_PropertyTypeClicked.
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Type, new BLEItemTreeNodePropertyClickedEventHandler(nodeProject_PropertyTypeClicked)));
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Family.Description));
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Description));
            nodeProject.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeProject_BeforeFirstExpand);
            nodeProduct.Nodes.Add(nodeProject);
        }


        /// <summary>
        /// Same as AddProject except that the third cell shows the project's product rather than
        /// its family, to fit the columns built in nodeFamily_BeforeFirstExpand.
        /// </summary>
        private void AddFamilyProject(BLEItemTreeNode nodeProduct, BLEItemFMTAPIProject project)
        {
            BLEItemTreeNode nodeProject = new BLEItemTreeNode(project);

            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Name));
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Type, new BLEItemTreeNodePropertyClickedEventHandler(nodeProject_PropertyTypeClicked)));
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Product.Description));
            nodeProject.Properties.Add(new BLEItemTreeNodeProperty(project.Description));
            nodeProject.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeProject_BeforeFirstExpand);
            nodeProduct.Nodes.Add(nodeProject);
        }

     
       

	
        /// <summary>
        /// Adds a leaf row for a work item under a project. The cells are name, description and
        /// work type, in the order of the columns in nodeProject_BeforeFirstExpand. The node is
        /// returned, but the callers in this class ignore it.
        /// </summary>
        private BLEItemTreeNode AddWork(BLEItemTreeNode node, BLEItemFMTAPIWork work)
        {
            BLEItemTreeNode nodeWork = new BLEItemTreeNode(work);

            // Work items have no children, so the expand control is hidden.
            nodeWork.HidePlusMinus();

            BLEItemTreeNodeProperty propertyName = new BLEItemTreeNodeProperty(work.Name);

            ResourceManager resourceManager = new ResourceManager();
            // The menu caption is looked up by key, so the text follows the resources rather than
            // the code.
            string strMenuItem = resourceManager.GetString("UAWWorkDetails");

            // The menu item carries the work object, and OnUAWWork_Clicked reads it back from the
            // sender.
            propertyName.MenuItems = new MenuItem[] { new MenuItemBLEItem(strMenuItem, new EventHandler(this.OnUAWWork_Clicked), work) };
            nodeWork.Properties.Add(propertyName);

            nodeWork.Properties.Add(new BLEItemTreeNodeProperty(work.Description));
           
            // The type cell is clickable and opens the work-type assistance window.
            nodeWork.Properties.Add(new BLEItemTreeNodeProperty(work.WorkType.ToString(), new BLEItemTreeNodePropertyClickedEventHandler(nodeWork_PropertyTypeClicked)));
          

            node.Nodes.Add(nodeWork);
            return nodeWork;
		}
      
	  /// <summary>
	  /// Runs once, on the first expansion of a product row. It builds the project columns, fills
	  /// the rows from the product's own enumeration, and then listens for projects added later.
	  /// </summary>
	  private void nodeProduct_BeforeFirstExpand(BLEItemTreeNode nodeProduct)
		{
            BLEItemFMTAPIProduct product = (BLEItemFMTAPIProduct)nodeProduct.Item;
           
            nodeProduct.Nodes.ShowSeekControl();
						
            nodeProduct.Nodes.Columns.Name = cszProductColumns;
            // Widths are in pixels, 150/100/250/300; the header order matches AddProject's
            // property order.
            nodeProduct.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProduct.Nodes.Columns, cszPropertyProject, fontAttribute, 150));
            nodeProduct.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProduct.Nodes.Columns, cszPropertyProjectType, fontAttribute, 100));			
            nodeProduct.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProduct.Nodes.Columns, cszPropertyFamily, fontAttribute, 250));
            nodeProduct.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProduct.Nodes.Columns, cszPropertyDescription, fontAttribute, 300));
          
            nodeProduct.Nodes.Columns.Show();

            // Product rows can hold many projects, so this level gets a seek box and paging;
            // project rows do not.
            nodeProduct.Nodes.AllowPaging();

            foreach(BLEItemFMTAPIProject project in product)
            {
                AddProject(nodeProduct, project);
            }                        
			
			// Attached only after the initial loop, so projects already listed are not added
			// twice; later additions arrive through nodeProducts_ProjectAdded.
			nodeProduct.SubItemAdded += new NodeSubItemAddedHandler(nodeProducts_ProjectAdded);
		}

        /// <summary>
        /// Builds the work-item columns of a project row on its first expansion, using the same
        /// node for both product and family trees, then appends later works via
        /// nodeProject_WorkAdded.
        /// </summary>
        private void nodeProject_BeforeFirstExpand(BLEItemTreeNode nodeProject)
        {
            BLEItemFMTAPIProject project = (BLEItemFMTAPIProject)nodeProject.Item;

            nodeProject.Nodes.Columns.Name = cszProjectColumns;
            nodeProject.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProject.Nodes.Columns, cszPropertyWork, fontAttribute, 150));
            nodeProject.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProject.Nodes.Columns, cszPropertyDescription, fontAttribute, 400));
            nodeProject.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeProject.Nodes.Columns, cszPropertyType, fontAttribute, 150));
            nodeProject.Nodes.Columns.Show();

            foreach (BLEItemFMTAPIWork work in project)
            {
                AddWork(nodeProject, work);
            }

            nodeProject.SubItemAdded += new NodeSubItemAddedHandler(nodeProject_WorkAdded);
        }

        /// <summary>
        /// Like nodeProduct_BeforeFirstExpand, for a family row, with a product column in place of
        /// the family column. When the node has no family item, no columns or rows are built, but
        /// later additions are still listened for.
        /// </summary>
        private void nodeFamily_BeforeFirstExpand(BLEItemTreeNode nodeFamily)
        {
            BLEItemFMTAPIFamily family = (BLEItemFMTAPIFamily)nodeFamily.Item;

            if (family != null)
            {
               
                nodeFamily.Nodes.ShowSeekControl();

                nodeFamily.Nodes.Columns.Name = cszFamilyColumns;
                nodeFamily.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFamily.Nodes.Columns, cszPropertyProject, fontAttribute, 150));
                nodeFamily.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFamily.Nodes.Columns, cszPropertyProjectType, fontAttribute, 100));
                nodeFamily.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFamily.Nodes.Columns, cszPropertyProduct, fontAttribute, 250));
                nodeFamily.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFamily.Nodes.Columns, cszPropertyDescription, fontAttribute, 300));

                nodeFamily.Nodes.Columns.Show();

               
                foreach (BLEItemFMTAPIProject project in family)
                {
                    AddFamilyProject(nodeFamily, project);
                }

            }

            nodeFamily.SubItemAdded += new NodeSubItemAddedHandler(nodeFamily_ProjectAdded);
        }
		 
        
	  	/// <summary>
	  	/// Opens a disabled assistance window preset to the clicked project's type value, shown
	  	/// through the inherited ShowUserAssistanceWindow.
	  	/// </summary>
	  	private void nodeProject_PropertyTypeClicked(BLEItemTreeNodeProperty property)
        {
            BLEItemFMTAPIProject project = (BLEItemFMTAPIProject)property.Node.Item;
            frmUserAssistanceWindowFMTAPIProjectType frmUserAssistanceWindow = new frmUserAssistanceWindowFMTAPIProjectType();
            frmUserAssistanceWindow.Enabled = false;
            frmUserAssistanceWindow.Type = project.Type.Value;
            ShowUserAssistanceWindow(frmUserAssistanceWindow);
        }
		

        /// <summary>
        /// Same pattern for a work item's type, reached from the third cell added in AddWork.
        /// </summary>
        private void nodeWork_PropertyTypeClicked(BLEItemTreeNodeProperty link)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)link.Node.Item;
            frmUserAssistanceWindowFMTAPIWorkType frmUserAssistanceWindow = new frmUserAssistanceWindowFMTAPIWorkType();
            frmUserAssistanceWindow.Enabled = false;
            frmUserAssistanceWindow.WorkType = work.WorkType.Value;
            ShowUserAssistanceWindow(frmUserAssistanceWindow);
        }

        /// <summary>
        /// Adds or removes the node's item in the shell selection according to its new checked
        /// state.
        /// </summary>
        private void node_CheckedChanged(BLEItemTreeNode control)
		{
			ToggleSelectedItem(control.Item, control.Checked);
		}

        /// <summary>
        /// Adds a top-level family row; its projects load only on first expansion.
        /// </summary>
        private void AddFamily(BLEItemFMTAPIFamily family)
        {
            BLEItemTreeNode nodeFamily = new BLEItemTreeNode(family);

            nodeFamily.Properties.Add(new BLEItemTreeNodeProperty(family.Description));
            nodeFamily.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeFamily_BeforeFirstExpand);
            familiesTreeView.Nodes.Add(nodeFamily);
        }

        /// <summary>
        /// ItemAdded callbacks: each casts the new item to the expected type, so an item of any
        /// other type throws InvalidCastException.
        /// </summary>
        public void ProductAdded(IBLEItem owner, IBLEItem item)
        {
            AddProduct((BLEItemFMTAPIProduct)item);
        }

        public void nodeProducts_ProjectAdded(BLEItemTreeNode nodeProduct, IBLEItem item)
        {
            AddProject(nodeProduct, (BLEItemFMTAPIProject)item);
        }

        public void nodeFamily_ProjectAdded(BLEItemTreeNode nodeFamily, IBLEItem item)
        {
            AddFamilyProject(nodeFamily, (BLEItemFMTAPIProject)item);
        }

        public void nodeProject_WorkAdded(BLEItemTreeNode nodeProject, IBLEItem item)
        {
            AddWork(nodeProject, (BLEItemFMTAPIWork)item);
        }

        public void FamilyAdded(IBLEItem owner, IBLEItem item)
        {
            AddFamily((BLEItemFMTAPIFamily)item);
        }

		/// <summary>
		/// One-time fill of the products tree. The single header is as wide as the tab page at that
		/// moment, and it is not resized later.
		/// </summary>
		private void tabPageProducts_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
		{


            productsTreeView.Nodes.Columns.Name = cszProductsColumns;
            productsTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(productsTreeView.Nodes.Columns, cszPropertyName, fontName, tabPageProducts.Width));
			
            foreach (BLEItemFMTAPIProduct product in ble.Products)
            {
                AddProduct(product);
            }
            // Subscribed after the initial loop, so existing products are added once and new ones
            // arrive through ProductAdded.
            ble.Products.ItemAdded += new ItemAddedHandler(ProductAdded);
		}

		/// <summary>
		/// Runs on every visit to the tab. It refreshes the shell content, then reports the product
		/// collection and every product or child node that is still checked.
		/// </summary>
		private void tabPageProducts_Selected(TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowFMTAPIProducts());
		
			AddSelectedItem(ble.Products);
			AddSelectedItems(productsTreeView.CheckedItems);
		}
     
        /// <summary>
        /// One-time fill of the families tree with a single 500-pixel description column; families
        /// added later come through FamilyAdded.
        /// </summary>
        private void tabPageFamilies_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
        {
           
            familiesTreeView.Nodes.Columns.Name = cszFamiliesColumns;
            familiesTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(familiesTreeView.Nodes.Columns, cszPropertyDescription, fontName, 500));

            foreach(BLEItemFMTAPIFamily family in ble.Families)
            {
                AddFamily(family);
            }
            ble.Families.ItemAdded += new ItemAddedHandler(FamilyAdded);
        }

        /// <summary>
        /// Reports the family collection and the currently checked nodes each time the tab is
        /// shown.
        /// </summary>
        private void tabPageFamilies_Selected(TabControl tabControl, TabControlPage tabControlPage)
        {
            Refresh(new WorkingWindowFMTAPIFamilies());
          
            AddSelectedItem(ble.Families);
            AddSelectedItems(familiesTreeView.CheckedItems);
         }


        /// <summary>
        /// One-time fill of the formats tree, with seek and paging at the top level because the
        /// format list is shown flat.
        /// </summary>
        private void tabPageFormats_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
        {
            formatsTreeView.Nodes.ShowSeekControl();
            formatsTreeView.Nodes.AllowPaging();

            formatsTreeView.Nodes.Columns.Name = cszFormatsColumns;
            formatsTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(formatsTreeView.Nodes.Columns, cszPropertyFormat, fontName, 200));
            formatsTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(formatsTreeView.Nodes.Columns, cszPropertyLicense, fontAttribute, 75));
            formatsTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(formatsTreeView.Nodes.Columns, cszPropertyDescription, fontAttribute, 400));
            formatsTreeView.Nodes.Columns.Show();
         
            // Unlike the products and families tabs, this handler subscribes before the initial
            // loop.
            ble.Formats.ItemAdded += new ItemAddedHandler(FormatAdded);

            foreach( BLEItemFMTAPIFormat format in ble.Formats)
            {
                AddFormat(format);
            }
        }

        /// <summary>
        /// Reports the format collection and the currently checked nodes each time the tab is
        /// shown.
        /// </summary>
        private void tabPageFormats_Selected(TabControl tabControl, TabControlPage tabControlPage)
        {
            Refresh(new WorkingWindowFMTAPIFormats());
          
            AddSelectedItem(ble.Formats);
            AddSelectedItems(formatsTreeView.CheckedItems);
        }

		

		/// <summary>
		/// Fills the labels once, then refreshes them whenever the setting object changes state.
		/// </summary>
		private void tabPageSetting_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
		{
            SetFMTAPISettings();
            ble.Setting.StateChanged += new StateChangedHandler(Setting_StateChanged);
		}
		
		/// <summary>
		/// Only the setting object itself is reported; this page has no checkable items.
		/// </summary>
		private void tabPageSetting_Selected(TabControl tabControl, TabControlPage tabControlPage)
		{
            Refresh(new WorkingWindowFMTAPISetting());
			AddSelectedItem(ble.Setting);
		}

        /// <summary>
        /// Starts the shell's file explorer with the folder as its only argument; the path is
        /// passed as given, without quoting.
        /// </summary>
        private void ExploreFolder(string folder)
        {
            System.Diagnostics.ProcessStartInfo procStartInfo =
            new System.Diagnostics.ProcessStartInfo()
            {
                FileName = "explorer.exe",
                Arguments = folder,
                UseShellExecute = true,
            };
            System.Diagnostics.Process.Start(procStartInfo);           
        }
		/// <summary>
		/// Each link covers one path from the semicolon-separated list, so the clicked link's Start
		/// and Length cut exactly that path out of the label text.
		/// </summary>
		private void linkLabelSCRIPT_PRODUCT_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            string s = linkLabelSCRIPT_PRODUCT.Text.Substring(e.Link.Start, e.Link.Length);
            ExploreFolder(s);
        }

		/// <summary>
		/// Re-runs the full label fill, which also rebuilds the link ranges for the new path text.
		/// </summary>
		private void Setting_StateChanged(IBLEItem item)
		{
			SetFMTAPISettings();
		}

        /// <summary>
        /// Turns each semicolon-separated path in the label text into its own link. A semicolon is
        /// appended locally, so the last path is also terminated; the label text itself is not
        /// changed. Example: "C:\a;D:\bb" becomes "C:\a;D:\bb;". The first segment gives
        /// LinkArea(0,4). The next segment starts at 5 and gives Links.Add(5,5). The next search
        /// from 11 finds nothing, so the loop ends.
        /// </summary>
        private void SetPathLinkArea(LinkLabel linkLabel)
        {
            string szPath = linkLabel.Text;
            if (szPath != null)
            {
                if (!szPath.EndsWith(";"))
                {
                    szPath += ";";
                }
                int iStart = 0;
                int iEnd = 0;
                int iIndex = 0;
                while (iEnd > -1)
                {
                    // Searching from iStart finds the end of the current segment; -1 means every
                    // segment has been handled.
                    iEnd = szPath.IndexOf(";", iStart);
                    if (iEnd == -1)
                    {
                        break;
                    }
                    string szPathOne = szPath.Substring(iStart, iEnd - iStart);
                    if (iIndex == 0)
                    {
                        // Assigning LinkArea replaces every existing link with one covering the
                        // first path, so repeated calls do not leave old links behind.
                        linkLabel.LinkArea = new LinkArea(0, szPathOne.Length);
                        if (linkLabel.Links.Count > 0)
                        {
                            linkLabel.Links[0].LinkData = szPathOne;
                        }
                    }
                    else
                    {
                        // Later paths are added at their offset in the text; two semicolons in a
                        // row give a zero-length link.
                        linkLabel.Links.Add(iStart, szPathOne.Length);                        
                    }
                    iStart = iEnd + 1;
                    iIndex++;
                }
            }
        }

		/// <summary>
		/// Copies the current settings into the value labels of the settings page and rebuilds the
		/// link ranges for both path labels. Each path label's Text must be set before
		/// SetPathLinkArea reads it.
		/// </summary>
		private void SetFMTAPISettings()
		{
            BLEItemFMTAPISetting setting = ble.Setting;

            labelDisabledExtensionsValue.Text = setting.DisabledExtensions;

            linkLabelSCRIPT_PRODUCT.Text      = setting.SCRIPT_PRODUCT;
            SetPathLinkArea(linkLabelSCRIPT_PRODUCT);

            linkLabelSCRIPT_PATH.Text         = setting.SCRIPT_PATH;
            SetPathLinkArea(linkLabelSCRIPT_PATH);

            ResourceManager resourceManager = new ResourceManager();

            // Boolean flags are shown as the localized text stored under the "yes" or "no"
            // resource key.
            labelFMTAPIDebugValue.Text        = resourceManager.GetString(ble.Setting.IsApiFmtOnDebug ? "yes" : "no");
            labelClintDebugValue.Text         = resourceManager.GetString(ble.Setting.IsClintOnDebug ? "yes" : "no");
            labelOdbcSeparatorValue.Text      = setting.ODBCSeparator;

            labelDTSWorkGroupValue.Text      = setting.WebServerWorkGroup;
		}

		/// <summary>
		/// Stretches the value labels from the link label's left edge to the page's right edge,
		/// clamped at 0. Example: a page width of 600 and a left edge of 220 give 380, while a left
		/// edge of 650 gives 0.
		/// </summary>
		private void tabPageSetting_SizeChanged(object sender, System.EventArgs e)
		{
			int nCommandWidth = tabPageSetting.Width - linkLabelSCRIPT_PATH.Left;
			nCommandWidth = nCommandWidth < 0 ? 0 : nCommandWidth;

			linkLabelSCRIPT_PATH.Width = nCommandWidth;
			linkLabelSCRIPT_PRODUCT.Width = nCommandWidth;			
			labelDisabledExtensionsValue.Width = nCommandWidth;
		}
	
	
		/// <summary>
		/// Same as the script-product link: it opens the one path under the clicked link.
		/// </summary>
		private void linkLabelSCRIPT_PATH_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            string s = linkLabelSCRIPT_PATH.Text.Substring(e.Link.Start, e.Link.Length); 
            ExploreFolder(s);
        }


        /// <summary>
        /// ItemAdded callback for the format collection; it appends the new format as a top-level
        /// row.
        /// </summary>
        public void FormatAdded(IBLEItem owner, IBLEItem item)
        {
            AddFormat((BLEItemFMTAPIFormat)item);
        }

        /// <summary>
        /// Adds a format row whose cells follow the formats columns: name, license, description. A
        /// License of 0 shows "false", and any other value shows "true".
        /// </summary>
        private void AddFormat(BLEItemFMTAPIFormat format)
        {   
            BLEItemTreeNode nodeFormat = new BLEItemTreeNode(format);
            
            nodeFormat.Properties.Add(new BLEItemTreeNodeProperty(format.Name));
            nodeFormat.Properties.Add(new BLEItemTreeNodeProperty(format.License == 0 ? "false" : "true"));
            nodeFormat.Properties.Add(new BLEItemTreeNodeProperty(format.Description));
            
            nodeFormat.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeFormat_BeforeFirstExpand);
            formatsTreeView.Nodes.Add(nodeFormat);
        }

        /// <summary>
        /// On first expansion, lists the work items that use this format, each with its product,
        /// and then follows later additions.
        /// </summary>
        private void nodeFormat_BeforeFirstExpand(BLEItemTreeNode nodeFormat)
        {
            BLEItemFMTAPIFormat format = (BLEItemFMTAPIFormat)nodeFormat.Item;

            nodeFormat.Nodes.Columns.Name = cszFormatColumns;
            nodeFormat.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFormat.Nodes.Columns, cszPropertyWork, fontAttribute, 150));
            nodeFormat.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFormat.Nodes.Columns, cszPropertyProduct, fontAttribute, 250));
            nodeFormat.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeFormat.Nodes.Columns, cszPropertyDescription, fontAttribute, 250));
            nodeFormat.Nodes.Columns.Show();

            foreach (BLEItemFMTAPIWork work in format)
            {
                AddFormatWork(nodeFormat, work);
            }

            nodeFormat.SubItemAdded += new NodeSubItemAddedHandler(nodeFormat_FormatWorkAdded);
        }


        /// <summary>
        /// SubItemAdded callback for a format row; it casts the new item to a work item and appends
        /// it.
        /// </summary>
        public void nodeFormat_FormatWorkAdded(BLEItemTreeNode nodeFormat, IBLEItem item)
        {
            AddFormatWork(nodeFormat, (BLEItemFMTAPIWork)item);
        }

        /// <summary>
        /// Leaf row for a work item under a format. Its product comes from the work's project, and
        /// unlike AddWork it adds no menu or clickable type cell.
        /// </summary>
        private void AddFormatWork(BLEItemTreeNode nodeFormat, BLEItemFMTAPIWork work)
        {
            BLEItemTreeNode nodeWork = new BLEItemTreeNode(work);

            nodeWork.HidePlusMinus();

            nodeWork.Properties.Add(new BLEItemTreeNodeProperty(work.Name));
            nodeWork.Properties.Add(new BLEItemTreeNodeProperty(work.Project.Product.Description));
            nodeWork.Properties.Add(new BLEItemTreeNodeProperty(work.Description));

            nodeFormat.Nodes.Add(nodeWork);
        }


        /// <summary>
        /// The sender is the MenuItemBLEItem created in AddWork, whose Item holds the work that the
        /// assistance window should show.
        /// </summary>
        private void OnUAWWork_Clicked(object sender, System.EventArgs e)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)((MenuItemBLEItem)sender).Item;
            frmUserAssistanceWindowFMTAPIWork frmUserAssistanceWindow = new frmUserAssistanceWindowFMTAPIWork();
            frmUserAssistanceWindow.Work = work;
            ShowUserAssistanceWindow(frmUserAssistanceWindow);

        }
		/// <summary>
		/// Set by GetInstance and cleared by DeleteInstance; the public constructor can still
		/// create more windows that this field does not track.
		/// </summary>
		private static WorkingWindowFMTAPI instance;
	}
}
