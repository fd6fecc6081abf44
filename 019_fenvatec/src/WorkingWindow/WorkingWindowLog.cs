/*
 * Shows several subsystem logs in one tabbed window, one grid per log, fed by the log items of the
 * shared BLELog object. WorkingWindowLog is a single shared window; its constructor builds one
 * WorkingWindowLogTabControlPage per log and adds it to the tab control. Each page object keeps
 * its log item, its tab page and its grid, and stores itself in the tab page's Tag so the window
 * can find it again. A log loads when its tab is first shown or on the LogRefresh action. The grid
 * is rebound whenever the log item raises StateChanged. The small classes at the end return the
 * shared window with one tab already selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using fenvatec.Controls;
using fenvatec.Utils;
using MibeVio.Types;
using MibeVio.Log;

namespace fenvatec.WorkingWindow
{
	/// <summary>
	/// Shared working window that hosts one tab per log. GetInstance creates it on first use, and
	/// later calls return that same object.
	/// </summary>
	public class WorkingWindowLog : WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// Each constant is the page's Name and also the prefix of its caption resource key.
		/// SelectTabPage and the entry classes below find tabs by this string, so a value must
		/// match the name passed to the page constructor.
		/// </summary>
		public const String cszTabPageFENVATECLog	= "tabPageFENVATECLog";
		public const String cszTabPageUMAPILog		= "tabPageUMAPILog";
		public const String cszTabPageXRTLIBLog		= "tabPageXRTLIBLog";
        public const String cszTabPageXDLOSvcLog	= "tabPageXDLOSvcLog";
        public const String cszTabPageXDLOLog	  	= "tabPageXDLOLog";
        public const String cszTabPageXDLOClientLog	= "tabPageXDLOClientLog";
        public const String cszTabPageXRTProtLog	= "tabPageXRTProtLog";
		public const String cszTabPageFMTAPILog		= "tabPageFMTAPILog";
		public const String cszTabPageDBInstLog		= "tabPageDBInstLog";
		public const String cszTabPageGarteRiaLog		= "tabPageGarteRiaLog";

        // Required designer variable.
		private System.ComponentModel.IContainer 		components = null;
		/// <summary>
		/// BLELog object whose per-subsystem log items feed the tab pages.
		/// </summary>
		private BLELog									ble = null;
		private fenvatec.Controls.TabControl			tabControl;

		private WorkingWindowTitle 						workingWindowTitle = null;

		private Font									fontName;
		private Font 									fontAttribut;

		/// <summary>
		/// The single shared window; DeleteInstance only clears this reference and does not dispose
		/// the window.
		/// </summary>
		private static WorkingWindowLog   				instance = null;

        protected override void OnLoadBLEView(BLEShortcut shortcut)
        {
        }

		/// <summary>
		/// Lazily creates the shared window. Every entry class below goes through here, so they all
		/// share one set of tabs.
		/// </summary>
		public static WorkingWindowLog GetInstance()
		{
			if (instance == null)
			{
				instance = new WorkingWindowLog();
			}
			return instance;
		}

		/// <summary>
		/// The next GetInstance call builds a new window, with new pages that subscribe to the log
		/// items again.
		/// </summary>
		public static void DeleteInstance()
		{
			instance = null;
		}
		
		/// <summary>
		/// InitializeComponent must run first, because it creates tabControl and
		/// workingWindowTitle, which the code below uses.
		/// </summary>
		public WorkingWindowLog()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();
			ble = BLELog.GetInstance();
			fontName = new Font("Verdana", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			fontAttribut = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			
			// Layout is suspended while the ten pages are added, so the tab control lays out once
			// at ResumeLayout.
			SuspendLayout();

			// Each page wrapper is handed to the tab collection; the wrapper's implicit conversion
			// to Control supplies its TabControlPage. The pages are added in this order, and each
			// is tied to the matching log item of ble.
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageFENVATECLog, ble.FENVATECLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageUMAPILog, ble.UMAPILog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageXRTLIBLog, ble.XRTLIBLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageXDLOSvcLog, ble.XDLOSvcLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageXDLOLog, ble.XDLOLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageXDLOClientLog, ble.XDLOClientLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageXRTProtLog, ble.RALDEVIOProtLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageFMTAPILog, ble.FMTAPILog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageDBInstLog, ble.DBInstLog));
			tabControl.TabPages.Add(new WorkingWindowLogTabControlPage(this, 
				cszTabPageGarteRiaLog, ble.GarteRiaLog));

			ResumeLayout();
		}

		/// <summary>
		/// Fetches BLELog again into a local that hides the field, points the title bar at it, and
		/// returns it to the base class.
		/// </summary>
		protected override BLE OnLoad()
		{
			BLE ble = BLELog.GetInstance();
			
			workingWindowTitle.BLE = ble;
			
			return ble;
		}

		/// <summary>
		/// Container components are disposed only on an explicit Dispose call; the base class is
		/// always called.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				fontName.Dispose();
				fontAttribut.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowLog));
			this.tabControl = new fenvatec.Controls.TabControl();
			this.workingWindowTitle = new WorkingWindowTitle();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = ((string)(resources.GetObject("tabControl.AccessibleDescription")));
			this.tabControl.AccessibleName = ((string)(resources.GetObject("tabControl.AccessibleName")));
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.AutoScroll = ((bool)(resources.GetObject("tabControl.AutoScroll")));
			this.tabControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabControl.AutoScrollMargin")));
			this.tabControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabControl.AutoScrollMinSize")));
			this.tabControl.BackColor = System.Drawing.SystemColors.Window;
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.CurrentPage = null;
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			// 
			// workingWindowTitle
			// 
			this.workingWindowTitle.AccessibleDescription = ((string)(resources.GetObject("workingWindowTitle.AccessibleDescription")));
			this.workingWindowTitle.AccessibleName = ((string)(resources.GetObject("workingWindowTitle.AccessibleName")));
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
			// WorkingWindowLog
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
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
			this.Name = "WorkingWindowLog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Selects the tab whose Name equals the given string, which is one of the csz constants
		/// above.
		/// </summary>
		public void SelectTabPage(String name)
		{
			tabControl.SelectTabPage(name);
		}

		/// <summary>
		/// Attached to every page's Selected event by the page constructor. It first calls the
		/// inherited Refresh with null. It then finds the page wrapper through the Tag and
		/// registers the page's log item as the selected item. A Tag of another type would make the
		/// cast throw, and a null Tag skips the registration.
		/// </summary>
		public void page_Selected(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(null);
			WorkingWindowLogTabControlPage page = (WorkingWindowLogTabControlPage) tabControlPage.Tag;
			
			if( page != null)
			{
				AddSelectedItem(page.BLEItem);
			}
		}

		/// <summary>
		/// Only the LogRefresh shortcut is handled; string == compares values here. The current
		/// page's Tag gives its wrapper, and Refresh reloads that one log only. The grid then
		/// updates through the StateChanged handler, not here.
		/// </summary>
		protected override void OnAction(BLEShortcut shortcut)
		{
			if("LogRefresh" == shortcut.Key)
			{
				WorkingWindowLogTabControlPage workingWindowLogTabControlPage = 
					(WorkingWindowLogTabControlPage) tabControl.CurrentPage.Tag;
				if(workingWindowLogTabControlPage != null)
				{
					workingWindowLogTabControlPage.Refresh();
				}		    
			}
		}
    }	
	
	/// <summary>
	/// Builds one log tab: a TabControlPage holding a grid of timestamp, level and message columns
	/// bound to a BLEItemLog. The page's Tag points back to this object.
	/// </summary>
	public class WorkingWindowLogTabControlPage
	{
		private WorkingWindowLog				parent;
		private String							name;
		private TabControlPage 					page;
		private BLEItemLog 						bleItem;
		/// <summary>
		/// Its DataSource is set only in bleItem_StateChanged, so the grid stays empty until the
		/// log item reports a state change.
		/// </summary>
		private DevExpress.XtraGrid.GridControl gridControl;        
		public const String cszGridColumnMessage = "gridColumnMessage";

		/// <summary>
		/// This initial view is replaced by a new GridView in the constructor.
		/// </summary>
		private GridView gridView = new GridView();
	
		public WorkingWindowLogTabControlPage(WorkingWindowLog parent, String name, BLEItemLog bleItem)
		{
			// The handler is subscribed before any refresh can happen, so the first load already
			// reaches the grid.
			this.bleItem = bleItem;
			this.bleItem.StateChanged += new StateChangedHandler(bleItem_StateChanged);
			this.parent = parent;
			this.name = name;
			this.page = new TabControlPage();
			this.page.Disposed += new EventHandler(page_Disposed);
			// Uses WorkingWindowLog's resources, so every page shares one resource set. Keys are
			// either common, like "tabControlLog.*", or per page, like name + ".Caption".
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowLog));
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			DevExpress.XtraGrid.Columns.GridColumn gridColumnLevel = new DevExpress.XtraGrid.Columns.GridColumn();
			DevExpress.XtraGrid.Columns.GridColumn gridColumnTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
			DevExpress.XtraGrid.Columns.GridColumn gridColumnMessage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatConditionError = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatConditionInfo = new DevExpress.XtraGrid.StyleFormatCondition();
			DevExpress.XtraGrid.StyleFormatCondition styleFormatConditionWarn = new DevExpress.XtraGrid.StyleFormatCondition();
      
			// BeginInit/EndInit and SuspendLayout batch the changes until the end of the
			// constructor.
			this.page.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
			// 
			// gridColumnLevel
			// 
			gridColumnLevel.Caption = resources.GetString("gridColumnLevel.Caption");
			// Binds to the "level" field of each entry in the log item's Events. The format
			// conditions and the default filter compare against this field's text.
			gridColumnLevel.FieldName = "level";
			gridColumnLevel.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnLevel.Fixed")));
			gridColumnLevel.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnLevel.ImageAlignment")));
			gridColumnLevel.ImageIndex = ((int)(resources.GetObject("gridColumnLevel.ImageIndex")));
			gridColumnLevel.Name = "gridColumnLevel";
			gridColumnLevel.OptionsColumn.AllowEdit = false;
			gridColumnLevel.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			gridColumnLevel.ToolTip = resources.GetString("gridColumnLevel.ToolTip");
			gridColumnLevel.Visible = ((bool)(resources.GetObject("gridColumnLevel.Visible")));
			gridColumnLevel.VisibleIndex = ((int)(resources.GetObject("gridColumnLevel.VisibleIndex")));
			gridColumnLevel.Width = ((int)(resources.GetObject("gridColumnLevel.Width")));
			// 
			// tabControlPage
			// 
			this.page.AccessibleDescription = ((string)(resources.GetObject("tabControlLog.AccessibleDescription")));
			this.page.AccessibleName = ((string)(resources.GetObject("tabControlLog.AccessibleName")));
			this.page.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControlLog.Anchor")));
			this.page.AutoScroll = ((bool)(resources.GetObject("tabControlLog.AutoScroll")));
			this.page.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabControlLog.AutoScrollMargin")));
			this.page.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabControlLog.AutoScrollMinSize")));
			this.page.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControlLog.BackgroundImage")));
			// The caption is looked up per page; for example, name "tabPageUMAPILog" reads key
			// "tabPageUMAPILog.Caption".
			this.page.Caption = resources.GetString(name + ".Caption");
			this.page.Controls.Add(this.gridControl);
			this.page.Enabled = ((bool)(resources.GetObject("tabControlLog.Enabled")));
			this.page.Font = ((System.Drawing.Font)(resources.GetObject("tabControlLog.Font")));
			this.page.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControlLog.ImeMode")));
			this.page.Location = ((System.Drawing.Point)(resources.GetObject("tabControlLog.Location")));
			this.page.Name = name;
			this.page.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControlLog.RightToLeft")));
			this.page.Size = ((System.Drawing.Size)(resources.GetObject("tabControlLog.Size")));
			this.page.TabIndex = ((int)(resources.GetObject("tabControlLog.TabIndex")));
			this.page.Visible = ((bool)(resources.GetObject("tabControlLog.Visible")));
			// Back-reference used by page_Selected and OnAction to get from the selected
			// TabControlPage to this wrapper.
			this.page.Tag = this;
			// 
			// gridControl
			// 
			this.gridControl.AccessibleDescription = ((string)(resources.GetObject("gridControl.AccessibleDescription")));
			this.gridControl.AccessibleName = ((string)(resources.GetObject("gridControl.AccessibleName")));
			this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl.Anchor")));
			this.gridControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl.BackgroundImage")));
			this.gridControl.DataMember = resources.GetString("gridControl.DataMember");
			this.gridControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("gridControl.Dock")));
			this.gridControl.ToolTipController = new DevExpress.Utils.ToolTipController();
			// Tooltips stay up for 60000 ms, which is 60 seconds, so long texts can be read.
			this.gridControl.ToolTipController.AutoPopDelay = 60000;
			// 
			// gridControl.EmbeddedNavigator
			// 
			this.gridControl.EmbeddedNavigator.AccessibleDescription = ((string)(resources.GetObject("gridControl.EmbeddedNavigator.AccessibleDescription")));
			this.gridControl.EmbeddedNavigator.AccessibleName = ((string)(resources.GetObject("gridControl.EmbeddedNavigator.AccessibleName")));
			this.gridControl.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("gridControl.EmbeddedNavigator.Anchor")));
			this.gridControl.EmbeddedNavigator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("gridControl.EmbeddedNavigator.BackgroundImage")));
			this.gridControl.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("gridControl.EmbeddedNavigator.Enabled")));
			this.gridControl.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl.EmbeddedNavigator.ImeMode")));
			this.gridControl.EmbeddedNavigator.Name = "";
			this.gridControl.EmbeddedNavigator.Text = resources.GetString("gridControl.EmbeddedNavigator.Text");
			this.gridControl.EmbeddedNavigator.ToolTip = resources.GetString("gridControl.EmbeddedNavigator.ToolTip");
			this.gridControl.EmbeddedNavigator.ToolTipIconType = ((DevExpress.Utils.ToolTipIconType)(resources.GetObject("gridControl.EmbeddedNavigator.ToolTipIconType")));
			this.gridControl.Enabled = ((bool)(resources.GetObject("gridControl.Enabled")));
			this.gridControl.Font = ((System.Drawing.Font)(resources.GetObject("gridControl.Font")));
			this.gridControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("gridControl.ImeMode")));
			this.gridControl.Location = ((System.Drawing.Point)(resources.GetObject("gridControl.Location")));
			this.gridControl.MainView = this.gridView;
			this.gridControl.Name = "gridControl";
			this.gridControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("gridControl.RightToLeft")));
			this.gridControl.ShowOnlyPredefinedDetails = true;
			this.gridControl.Size = ((System.Drawing.Size)(resources.GetObject("gridControl.Size")));
			this.gridControl.TabIndex = ((int)(resources.GetObject("gridControl.TabIndex")));
			this.gridControl.UseEmbeddedNavigator = true;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
             this.gridView});
			this.gridControl.Visible = ((bool)(resources.GetObject("gridControl.Visible")));
			// 
			// gridView
			// 
			this.gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.gridView.ChildGridLevelName = resources.GetString("gridView.ChildGridLevelName");
			// This sets the order of the column collection only; the order on screen comes from
			// each column's VisibleIndex resource.
			this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
             gridColumnTimestamp,
				  gridColumnLevel,
             gridColumnMessage});
			// Each condition colours the whole row when the level text equals its value exactly:
			// ERROR gives red, INFO gives lime and WARN gives yellow. Any other level, such as
			// DEBUG or a lower-case "error", keeps the default look.
			styleFormatConditionError.Appearance.BackColor = Color.Red;
			styleFormatConditionError.Appearance.Options.UseBackColor = true;
			styleFormatConditionError.ApplyToRow = true;
			styleFormatConditionError.Column = gridColumnLevel;
			styleFormatConditionError.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatConditionError.Value1 = "ERROR";
			// For an Equal condition only Value1 is compared.
			styleFormatConditionError.Value2 = "";
			styleFormatConditionInfo.Appearance.BackColor = Color.Lime;
			styleFormatConditionInfo.Appearance.Options.UseBackColor = true;
			styleFormatConditionInfo.ApplyToRow = true;
			styleFormatConditionInfo.Column = gridColumnLevel;
			styleFormatConditionInfo.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatConditionInfo.Value1 = "INFO";
			styleFormatConditionWarn.Appearance.BackColor = Color.Yellow;
			styleFormatConditionWarn.Appearance.Options.UseBackColor = true;
			styleFormatConditionWarn.ApplyToRow = true;
			styleFormatConditionWarn.Column = gridColumnLevel;
			styleFormatConditionWarn.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
			styleFormatConditionWarn.Value1 = "WARN";
			this.gridView.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
                        styleFormatConditionError,
                        styleFormatConditionInfo,
                        styleFormatConditionWarn});
			this.gridView.GridControl = this.gridControl;
			this.gridView.GroupFormat = resources.GetString("gridView.GroupFormat");
			this.gridView.GroupPanelText = resources.GetString("gridView.GroupPanelText");
			this.gridView.Name = "gridView";
			this.gridView.NewItemRowText = resources.GetString("gridView.NewItemRowText");
			this.gridView.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
			// Lets rows grow taller so that messages with several lines are shown in full.
			this.gridView.OptionsView.RowAutoHeight = true;
			// Shows the filter row above the data, in which the user can type filters per column.
			this.gridView.OptionsView.ShowAutoFilterRow = true;
			this.gridView.PreviewFieldName = resources.GetString("gridView.PreviewFieldName");
			this.gridView.VertScrollTipFieldName = resources.GetString("gridView.VertScrollTipFieldName");
			this.gridView.ViewCaption = resources.GetString("gridView.ViewCaption");
			// 
			// gridColumnTimestamp
			// 
			gridColumnTimestamp.Caption = resources.GetString("gridColumnTimestamp.Caption");
			gridColumnTimestamp.FieldName = "timestamp";
			gridColumnTimestamp.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnTimestamp.Fixed")));
			gridColumnTimestamp.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnTimestamp.ImageAlignment")));
			gridColumnTimestamp.ImageIndex = ((int)(resources.GetObject("gridColumnTimestamp.ImageIndex")));
			gridColumnTimestamp.Name = "gridColumnTimestamp";
			gridColumnTimestamp.OptionsColumn.AllowEdit = false;
			gridColumnTimestamp.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			// Filtering is turned off for the timestamp column, both in the filter row and in the
			// column filter menu.
			gridColumnTimestamp.OptionsFilter.AllowAutoFilter = false;
			gridColumnTimestamp.OptionsFilter.AllowFilter = false;
			gridColumnTimestamp.ToolTip = resources.GetString("gridColumnTimestamp.ToolTip");
			gridColumnTimestamp.Visible = ((bool)(resources.GetObject("gridColumnTimestamp.Visible")));
			gridColumnTimestamp.VisibleIndex = ((int)(resources.GetObject("gridColumnTimestamp.VisibleIndex")));
			gridColumnTimestamp.Width = ((int)(resources.GetObject("gridColumnTimestamp.Width")));
			// Timestamps are shown through this custom formatter. FormatType.Custom makes the
			// column use it, and it receives an empty format string.
			gridColumnTimestamp.DisplayFormat.Format = new global::Util.TimestampFormatter();
			gridColumnTimestamp.DisplayFormat.FormatType = FormatType.Custom;
			gridColumnTimestamp.DisplayFormat.FormatString = "";
			// 
			// gridColumnMessage
			// 
			gridColumnMessage.Caption = resources.GetString("gridColumnMessage.Caption");
			gridColumnMessage.FieldName = "message";
			gridColumnMessage.Fixed = ((DevExpress.XtraGrid.Columns.FixedStyle)(resources.GetObject("gridColumnMessage.Fixed")));
			gridColumnMessage.ImageAlignment = ((System.Drawing.StringAlignment)(resources.GetObject("gridColumnMessage.ImageAlignment")));
			gridColumnMessage.ImageIndex = ((int)(resources.GetObject("gridColumnMessage.ImageIndex")));
			// The double-click handler finds the message column by this name, so renaming it would
			// stop messages from opening in the editor.
			gridColumnMessage.Name = cszGridColumnMessage;
			gridColumnMessage.Visible = true;
			gridColumnMessage.VisibleIndex = ((int)(resources.GetObject("gridColumnMessage.VisibleIndex")));
			gridColumnMessage.Width = ((int)(resources.GetObject("gridColumnMessage.Width")));
			gridColumnMessage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			gridColumnMessage.OptionsColumn.AllowEdit = false;      
			// Hides DEBUG entries by default through a filter on the level column. The user can
			// clear it in the grid to see them.
			gridColumnLevel.FilterInfo = new ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.Value, null, "[level] <> 'DEBUG'", "[level] <> 'DEBUG'");
			(this.gridView).DoubleClick += new EventHandler(gridView_DoubleClick);
			// The log is first loaded lazily, just before the tab is shown for the first time, so
			// tabs that are never opened are never read.
			this.page.BeforeFirstSelection += new BeforeFirstSelectionHandler(this.page_BeforeFirstSelection);
			// Every page reports selection to the shared window, which updates its selected item.
			this.page.Selected += new SelectedHandler(this.parent.page_Selected);
			this.page.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
		}

		/// <summary>
		/// Performs the first load of this page's log.
		/// </summary>
		public void page_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, TabControlPage tabControlPage)
		{  
			Refresh();
		}
		
		/// <summary>
		/// Reloads through the log item; the grid picks up the new data when StateChanged fires.
		/// </summary>
		public void Refresh()
		{
			bleItem.Refresh();
		}
		
		public TabControlPage Control
		{
			get { return page; }
		}
		
		/// <summary>
		/// Lets a wrapper be passed where a Control is expected. The result is the TabControlPage
		/// built in the constructor.
		/// </summary>
		public static implicit operator System.Windows.Forms.Control(WorkingWindowLogTabControlPage page)
		{
			return page.Control;
		}
		
		public IBLEItem BLEItem
		{
			get { return bleItem; }
		}
		
		/// <summary>
		/// Rebinds the grid to the item's current Events on every state change, so each refresh
		/// replaces the grid's data.
		/// </summary>
		private void bleItem_StateChanged(IBLEItem item)
		{
            gridControl.DataSource = this.bleItem.Events;
		}

		/// <summary>
		/// Detaches this page from its log item when the tab page is disposed.
		/// </summary>
		private void page_Disposed(object sender, System.EventArgs e)
		{
			this.bleItem.StateChanged -= new StateChangedHandler(bleItem_StateChanged);
		}
  
		/// <summary>
		/// Opens the message text of the cell under the mouse in the editor.
		/// </summary>
		private void gridView_DoubleClick(object sender, System.EventArgs e)
		{
			// The exact type must be DXMouseEventArgs, not a subclass. Other event args, such as
			// those without mouse coordinates, are ignored.
			if(e.GetType().Equals(typeof(DXMouseEventArgs)))
			{
				DXMouseEventArgs mouseEvent = (DXMouseEventArgs) e;
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
				info = gridView.CalcHitInfo(new System.Drawing.Point(mouseEvent.X, mouseEvent.Y));
				// The editor opens only for a real column, a data row handle, and the
				// message column. Double-clicks on other columns do nothing.
				if(info.Column != null && info.RowHandle >= 0 && info.Column.Name == cszGridColumnMessage)
				{
					// Takes the displayed text of the cell, so the editor shows what the grid
					// shows. A new Notepad object is created for every double-click.
					String cellValue = gridView.GetRowCellDisplayText(info.RowHandle, info.Column);
					fenvatec.Utils.Notepad notepad = new fenvatec.Utils.Notepad();
					// The editor opens a file: the text is written to a temporary one.
					string file = System.IO.Path.GetTempFileName();
					System.IO.File.WriteAllText(file, cellValue);
					notepad.Open(file);
				}
			}
		}
	}

	/// <summary>
	/// Entry point that opens the shared log window on the UMAPI tab. It creates the window if
	/// needed and returns the same instance as every other entry class.
	/// </summary>
	public class WorkingWindowUMAPILog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		/// <summary>
		/// Switches the shared window to its tab through the page name constant.
		/// </summary>
		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
			workingWindowLogInstance.SelectTabPage(WorkingWindowLog.cszTabPageUMAPILog);
		}
		
	}

	/// <summary>
	/// Same pattern as above for the FMTAPI tab: it returns the shared window after selecting that
	/// tab.
	/// </summary>
	public class WorkingWindowFMTAPILog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
			workingWindowLogInstance.SelectTabPage(WorkingWindowLog.cszTabPageFMTAPILog);
		}		
	}

	/// <summary>
	/// Same pattern as above for the DBInst tab.
	/// </summary>
	public class WorkingWindowDBInstLog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
			workingWindowLogInstance.SelectTabPage(WorkingWindowLog.cszTabPageDBInstLog);
		}

	}

	/// <summary>
	/// Same pattern as above for the FENVATEC tab.
	/// </summary>
	public class WorkingWindowFENVATECLog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
			workingWindowLogInstance.SelectTabPage(fenvatec.WorkingWindow.WorkingWindowLog.cszTabPageFENVATECLog);
		}
		

	}
	
	/// <summary>
	/// Same pattern as above for the XDLOClient tab.
	/// </summary>
	public class WorkingWindowXDLOClientLog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
            workingWindowLogInstance.SelectTabPage(fenvatec.WorkingWindow.WorkingWindowLog.cszTabPageXDLOClientLog);
		}


	}
	
	/// <summary>
	/// Same pattern as above for the XDLOSvc tab; each call reselects this tab, even if the window
	/// is already open.
	/// </summary>
	public class WorkingWindowXDLOSvcLog
	{
		public static WorkingWindow GetInstance()
		{
			WorkingWindowLog instance = WorkingWindowLog.GetInstance();			
			SelectTabPage(instance);
			return instance;
		}

		private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
		{
            workingWindowLogInstance.SelectTabPage(fenvatec.WorkingWindow.WorkingWindowLog.cszTabPageXDLOSvcLog);
		}


	}
}
