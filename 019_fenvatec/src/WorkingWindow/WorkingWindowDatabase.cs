/*
 * Drives a three-page console built on the single BLEDatabase object: a tenant tree, an NT account
 * tree and a log grid. Each page builds its content once, in its BeforeFirstSelection handler.
 * Each tree level creates its children only on first expand, then adds new ones as ItemAdded or
 * SubItemAdded events arrive. Every time a page is selected, Refresh gets a new page-specific
 * object, and the page's collection plus any checked tree items are passed to the selection.
 * Shortcuts come in through OnLoadBLEView, which maps a view key to a page, and OnAction, which
 * handles the log refresh.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using MibeVio.Environment;
using MibeVio.Fentelin;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.Log;
using fenvatec.xcsmcControls;
using fenvatec.seltatraControls;


namespace fenvatec.WorkingWindow
{
	/// <summary>
	/// Database working window.
	/// </summary>
	public class WorkingWindowDatabase : WorkingWindow
	{
		/// <summary>
		/// Page names used as the values of htViews and passed to SelectTabPage; they equal the
		/// Name values the designer gives the three pages.
		/// </summary>
		public const string cszTabControlDataLinksGroups	= "tabControlDataLinksGroups";
		public const string cszTabControlNTAccounts			= "tabControlNTAccounts";
		public const string cszTabControlLog				= "tabControlLog";

		/// <summary>
		/// Column header identifiers passed to BLEItemTreeNodeColumnHeader. At each tree level the
		/// headers are added in the same order as the node properties they sit above.
		/// </summary>
		private const string cszPropertyName				= "name";
		private const string cszPropertyProduct				= "product";
		private const string cszPropertyProvider			= "provider";
		private const string cszPropertyDataSource			= "datasource";
		private const string cszPropertyInitialCatalog		= "initialcatalog";
		private const string cszPropertyDataLinksGroup		= "datalinksgroup";
		private const string cszPropertyUser				= "user";
		private const string cszPropertyUsedBy				= "usedBy";
		private const string cszPropertyDBAccess			= "dbaccess";
		private const string cszPropertyDBAccount			= "dbaccount";

        /// <summary>
        /// Names given to a level's column set. The NT account levels prepend their parent's name,
        /// so one constant can label more than one distinct column set.
        /// </summary>
        private const string cszNTAccountsColumns           = "NTAccountsColumns";
        private const string cszNTAccountColumns            = "NTAccountColumns";

        private const string cszDataLinksGroupsColumns      = "DataLinksGroupsColumns";
        private const string cszDataLinksGroupColumns       = "DataLinksGroupColumns";
        private const string cszDataLinksColumns            = "DataLinksColumns";
	    private const string cszDataLinkColumns             = "DataLinkColumns";
        private const string cszDBAccountColumns            = "DBAccountColumns";

        private const string cszPropertyIsNtGroup           = "isntgroup";
        private const string cszPropertyParentNTGroup       = "parentntgroup";

		/// <summary>
		/// Bold font for the first column of most levels and regular font for the attribute
		/// columns. Both are created in the constructor.
		/// </summary>
		private Font fontName;
		private Font fontAttribute;

        private WorkingWindowTitle workingWindowTitle;
        private fenvatec.Controls.TabControl tabControl;
		private fenvatec.Controls.TabControlPage tabControlDataLinksGroups;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared data object from BLEDatabase.GetInstance. Every tree, the grid and the selection
        /// calls read from it.
        /// </summary>
        private BLEDatabase ble;

		private BLEItemTreeView	treeViewDataLinksGroups;
		
		private fenvatec.Controls.TabControlPage tabControlNTAccounts;
        private BLEItemTreeView	treeViewNTAccounts;
		
		private fenvatec.Controls.TabControlPage tabControlLog;

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLevel;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTimestamp;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMessage;
		
		/// <summary>
		/// Maps a view class's full name, as it arrives in BLEShortcut.Key, to the name of the page
		/// that shows it.
		/// </summary>
		private Hashtable htViews;

		/// <summary>
		/// Created lazily on the first GetInstance call and returned unchanged on later calls.
		/// </summary>
		private static WorkingWindowDatabase instance;
		public static WorkingWindowDatabase GetInstance()
		{
			if (instance == null)
			{
				instance = new WorkingWindowDatabase();
			}
			return instance;
		}

		/// <summary>
		/// Row and embedded-control heights applied to both trees in the constructor.
		/// </summary>
		private int itemHeight = 20;
		private int itemControlHeight = 15;

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorkingWindowDatabase() : base()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

			//
			// Get the BLE system object
			//
			this.ble = BLEDatabase.GetInstance();

			//
			// Create fonts
			//
			fontName = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			// Pages that are reached through shortcuts resolve to their page name through htViews.
			// That table is filled at the end of this constructor.
			fontAttribute = new System.Drawing.Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));

			//
			// DatalinksGroups page.
			//
			this.tabControlDataLinksGroups.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(this.tabControlDataLinksGroups_BeforeFirstSelection);
			// Handlers that build a page run once, before its first selection. The Selected
			// handlers run on every selection and update the selection.
			this.tabControlDataLinksGroups.Selected += new fenvatec.Controls.SelectedHandler(this.tabControlDataLinksGroups_Selected);
			// This must follow InitializeComponent, which sets both heights to 0. Run earlier,
			// these values would be overwritten.
			this.treeViewDataLinksGroups.ItemHeight = this.itemHeight;
			this.treeViewDataLinksGroups.ItemControlHeight = this.itemControlHeight;
			// Both trees share one handler, so checking a node in either tree changes the
			// selection the same way.
			this.treeViewDataLinksGroups.CheckedChanged += new fenvatec.xcsmcControls.CheckedChangedHandler(this.node_CheckedChanged);

			//
			// NTAccounts page.
			//
			this.tabControlNTAccounts.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(this.tabControlNTAccounts_BeforeFirstSelection);
			// The NT accounts tree gets the same row heights and the same check handler as the
			// tenant tree.
			this.tabControlNTAccounts.Selected += new fenvatec.Controls.SelectedHandler(this.tabControlNTAccounts_Selected);
			this.treeViewNTAccounts.ItemHeight = this.itemHeight;
			this.treeViewNTAccounts.ItemControlHeight = this.itemControlHeight;
			// Checking a node here goes through the same node_CheckedChanged handler as the tenant
			// tree.
			this.treeViewNTAccounts.CheckedChanged += new fenvatec.xcsmcControls.CheckedChangedHandler(this.node_CheckedChanged);

			//
			// Log page.
			//
			this.gridColumnTimestamp.DisplayFormat.Format = new Util.TimestampFormatter();
			// FormatType Custom, together with an empty FormatString, leaves the display text of
			// the timestamp cells to the TimestampFormatter.
			this.gridColumnTimestamp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
			this.gridColumnTimestamp.DisplayFormat.FormatString = "";
			// The log page has no check-driven selection: its Selected handler selects only the
			// log itself.
			this.tabControlLog.Selected += new fenvatec.Controls.SelectedHandler(this.tabControlLog_Selected);			
			// Hides DEBUG rows by default with a filter the user can clear. For example, a row
			// whose level is "DEBUG" is hidden until the filter is removed, while "WARN" rows stay
			// visible.
			this.gridColumnLevel.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(DevExpress.XtraGrid.Columns.ColumnFilterType.Value, null, @"[level] <> 'DEBUG'", @"[level] <> 'DEBUG'");
            // The log grid is bound to its data only on the first selection of its page, not here.
            this.tabControlLog.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(this.tabControlLog_BeforeFirstSelection);

            //
            // Dictionary.
            //
            this.htViews = new Hashtable();
			// The keys are view class names taken from shortcuts. A key missing from the table
			// makes OnLoadBLEView pass null to SelectTabPage.
			this.htViews["MibeVio.Database.BLEViewDatabaseDataLinksGroups"] = WorkingWindowDatabase.cszTabControlDataLinksGroups;
			this.htViews["MibeVio.Database.BLEViewDatabaseLog"] = WorkingWindowDatabase.cszTabControlLog;
			this.htViews["MibeVio.Database.BLEViewDatabaseNTAccounts"] = WorkingWindowDatabase.cszTabControlNTAccounts;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here, then the base class runs
            // its own cleanup.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowDatabase));
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition3 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.gridColumnLevel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.workingWindowTitle = new WorkingWindowTitle();
			this.tabControl = new fenvatec.Controls.TabControl();
			this.tabControlDataLinksGroups = new fenvatec.Controls.TabControlPage();
			this.treeViewDataLinksGroups = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabControlNTAccounts = new fenvatec.Controls.TabControlPage();
			this.treeViewNTAccounts = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabControlLog = new fenvatec.Controls.TabControlPage();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tabControlDataLinksGroups.SuspendLayout();
            this.tabControlNTAccounts.SuspendLayout();
            this.tabControlLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            //
            // gridColumnLevel
            //
            this.gridColumnLevel.Caption = "Level";
            this.gridColumnLevel.FieldName = "level";
            this.gridColumnLevel.Name = "gridColumnLevel";
            this.gridColumnLevel.OptionsColumn.AllowEdit = false;
            this.gridColumnLevel.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnLevel.Visible = true;
            this.gridColumnLevel.VisibleIndex = 1;
            this.gridColumnLevel.Width = 52;
            //
            // workingWindowTitle
            //
            this.workingWindowTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(239)), ((System.Byte)(243)));
            this.workingWindowTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.workingWindowTitle.Image = ((System.Drawing.Image)(resources.GetObject("workingWindowTitle.Image")));
            this.workingWindowTitle.Location = new System.Drawing.Point(0, 0);
            this.workingWindowTitle.Name = "workingWindowTitle";
            this.workingWindowTitle.Size = new System.Drawing.Size(544, 32);
            this.workingWindowTitle.TabIndex = 0;
            this.workingWindowTitle.Title = "Tenants Management";
            //
            // tabControl
            //
            this.tabControl.BackColor = System.Drawing.SystemColors.Window;
            this.tabControl.CurrentPage = null;
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 32);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(544, 208);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new System.Windows.Forms.Control[] {
            this.tabControlDataLinksGroups,
            this.tabControlNTAccounts,
            this.tabControlLog});
            //
            // tabControlDataLinksGroups
            //
            this.tabControlDataLinksGroups.AutoScroll = true;
            this.tabControlDataLinksGroups.Caption = "Tenants";
            this.tabControlDataLinksGroups.Controls.Add(this.treeViewDataLinksGroups);
            this.tabControlDataLinksGroups.Location = new System.Drawing.Point(0, 0);
            this.tabControlDataLinksGroups.Name = "tabControlDataLinksGroups";
            this.tabControlDataLinksGroups.Size = new System.Drawing.Size(534, 152);
            this.tabControlDataLinksGroups.TabIndex = 0;
            //
            // treeViewDataLinksGroups
            //
            this.treeViewDataLinksGroups.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewDataLinksGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDataLinksGroups.ItemControlHeight = 0;
            this.treeViewDataLinksGroups.ItemHeight = 0;
            this.treeViewDataLinksGroups.Location = new System.Drawing.Point(0, 0);
            this.treeViewDataLinksGroups.Name = "treeViewDataLinksGroups";
            this.treeViewDataLinksGroups.Size = new System.Drawing.Size(534, 152);
            this.treeViewDataLinksGroups.TabIndex = 0;
            //
            // tabControlNTAccounts
            //
            this.tabControlNTAccounts.AutoScroll = true;
            this.tabControlNTAccounts.Caption = "NT Accounts";
            this.tabControlNTAccounts.Controls.Add(this.treeViewNTAccounts);
            this.tabControlNTAccounts.Location = new System.Drawing.Point(0, 0);
            this.tabControlNTAccounts.Name = "tabControlNTAccounts";
            this.tabControlNTAccounts.Size = new System.Drawing.Size(534, 152);
            this.tabControlNTAccounts.TabIndex = 0;
            //
            // treeViewNTAccounts
            //
            this.treeViewNTAccounts.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewNTAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewNTAccounts.ItemControlHeight = 0;
            this.treeViewNTAccounts.ItemHeight = 0;
            this.treeViewNTAccounts.Location = new System.Drawing.Point(0, 0);
            this.treeViewNTAccounts.Name = "treeViewNTAccounts";
            this.treeViewNTAccounts.Size = new System.Drawing.Size(534, 152);
            this.treeViewNTAccounts.TabIndex = 1;
            //
            // tabControlLog
            //
            this.tabControlLog.AutoScroll = true;
            this.tabControlLog.Caption = "Log";
            this.tabControlLog.Controls.Add(this.gridControl);
            this.tabControlLog.Location = new System.Drawing.Point(0, 0);
            this.tabControlLog.Name = "tabControlLog";
            this.tabControlLog.Size = new System.Drawing.Size(534, 152);
            this.tabControlLog.TabIndex = 0;
            //
            // gridControl
            //
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.gridControl.EmbeddedNavigator.Name = "";
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView1;
            this.gridControl.Name = "gridControl";
            this.gridControl.ShowOnlyPredefinedDetails = true;
            this.gridControl.Size = new System.Drawing.Size(534, 152);
            this.gridControl.TabIndex = 1;
            this.gridControl.ToolTipController = new DevExpress.Utils.ToolTipController();
            this.gridControl.ToolTipController.AutoPopDelay = 60000;
            this.gridControl.UseEmbeddedNavigator = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            //
            // gridView1
            //
            this.gridView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnTimestamp,
            this.gridColumnLevel,
            this.gridColumnMessage});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.Red;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.gridColumnLevel;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition1.Value1 = "ERROR";
            styleFormatCondition1.Value2 = "";
            styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.Lime;
            styleFormatCondition2.Appearance.Options.UseBackColor = true;
            styleFormatCondition2.ApplyToRow = true;
            styleFormatCondition2.Column = this.gridColumnLevel;
            styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition2.Value1 = "INFO";
            styleFormatCondition3.Appearance.BackColor = System.Drawing.Color.Yellow;
            styleFormatCondition3.Appearance.Options.UseBackColor = true;
            styleFormatCondition3.ApplyToRow = true;
            styleFormatCondition3.Column = this.gridColumnLevel;
            styleFormatCondition3.Condition = DevExpress.XtraGrid.FormatConditionEnum.Equal;
            styleFormatCondition3.Value1 = "WARN";
            this.gridView1.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2,
            styleFormatCondition3});
            this.gridView1.GridControl = this.gridControl;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsFilter.ShowAllTableValuesInFilterPopup = true;
            this.gridView1.OptionsView.RowAutoHeight = true;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            //
            // gridColumnTimestamp
            //
            this.gridColumnTimestamp.Caption = "Timestamp";
            this.gridColumnTimestamp.FieldName = "timestamp";
            this.gridColumnTimestamp.Name = "gridColumnTimestamp";
            this.gridColumnTimestamp.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnTimestamp.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnTimestamp.OptionsFilter.AllowFilter = false;
            this.gridColumnTimestamp.Visible = true;
            this.gridColumnTimestamp.VisibleIndex = 0;
            this.gridColumnTimestamp.Width = 87;
            //
            // gridColumnMessage
            //
            this.gridColumnMessage.Caption = "Message";
            this.gridColumnMessage.FieldName = "message";
            this.gridColumnMessage.Name = "gridColumnMessage";
            this.gridColumnMessage.OptionsColumn.AllowEdit = false;
            this.gridColumnMessage.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnMessage.Visible = true;
            this.gridColumnMessage.VisibleIndex = 2;
            this.gridColumnMessage.Width = 304;
            //
            // WorkingWindowDatabase
            //
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.workingWindowTitle);
            this.Name = "WorkingWindowDatabase";
            this.tabControlDataLinksGroups.ResumeLayout(false);
            this.tabControlNTAccounts.ResumeLayout(false);
            this.tabControlLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion


		#region OnLoad and OnLoadBLEView Methods

		/// <summary>
		/// Binds the title bar to the database object and returns that object to the base window.
		/// </summary>
		protected override BLE OnLoad()
		{
			workingWindowTitle.BLE = this.ble;
			return this.ble;
		}

		/// <summary>
		/// Turns a shortcut into a page switch by looking up its Key in htViews.
		/// </summary>
		protected override void OnLoadBLEView(BLEShortcut shortcut)
		{
			this.tabControl.SelectTabPage((string)this.htViews[shortcut.Key]);
		}

		#endregion


		#region DataLinksGroup methods

		/// <summary>
		/// Passes the node's item and its new checked state to ToggleSelectedItem.
		/// </summary>
		private void node_CheckedChanged(BLEItemTreeNode control)
		{
			ToggleSelectedItem(control.Item, control.Checked);
		}


		/// <summary>
		/// Runs once. It builds the single group column and then the top-level group nodes.
		/// </summary>
		private void tabControlDataLinksGroups_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Columns
			this.treeViewDataLinksGroups.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinksGroupsColumns;
			this.treeViewDataLinksGroups.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(this.treeViewDataLinksGroups.Nodes.Columns, cszPropertyDataLinksGroup, fontName, 200));
			this.treeViewDataLinksGroups.Nodes.Columns.Show();

			// Initialize first nodes
			if (!ble.isDBAdminMode)
			{
				// Outside admin mode, only the group of the logged-in user is listed.
				AddDataLinksGroup(ble.DataLinksGroups.GetLoggedUserDataLinksGroup());		
			}
			else
			{
				// Admin mode lists every group in the collection.
				foreach (BLEItemDataLinksGroup dataLinksGroup in ble.DataLinksGroups)
				{
					AddDataLinksGroup(dataLinksGroup);
				}
			}
			// The handler is attached after the loop, so groups that already exist are not added a
			// second time. It is attached in both modes, so any group added later gets a node.
			ble.DataLinksGroups.ItemAdded += new ItemAddedHandler(DataLinksGroup_ItemAdded);
		}


		private void tabControlDataLinksGroups_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Order matters: the refresh comes first, then the whole group collection is selected,
			// then any checked nodes are added to the selection.
			Refresh(new WorkingWindowDatabaseDataLinksGroups());
			AddSelectedItem(ble.DataLinksGroups);
			AddSelectedItems(this.treeViewDataLinksGroups.CheckedItems);
		}


		/// <summary>
		/// Creates a top-level group node whose children are built only on its first expand.
		/// </summary>
		private void AddDataLinksGroup(BLEItemDataLinksGroup dataLinksGroup)
		{
			BLEItemTreeNode node = new BLEItemTreeNode(dataLinksGroup);
			node.BeforeFirstExpand += new BeforeFirstExpandHandler(NodeDataLinksGroup_BeforeFirstExpand);
			node.Properties.Add(new BLEItemTreeNodeProperty(dataLinksGroup.Name));
			this.treeViewDataLinksGroups.Nodes.Add(node);
		}
		
		
		/// <summary>
		/// Runs when the group collection raises ItemAdded and appends a node for the new group at
		/// the top level.
		/// </summary>
		public void DataLinksGroup_ItemAdded(IBLEItem owner, IBLEItem item)
		{
			AddDataLinksGroup(item as BLEItemDataLinksGroup);
		}


		// NTAccounts textbox format.
		public static string NodeNTAccountsText(string text)
		{
			// The text argument is ignored. Every group's NT accounts node shows the same
			// localized "NTAccounts" label, not the group name stored as its property.
			ResourceManager rm = new ResourceManager();
			return rm.GetString("NTAccounts");
		}


		/// <summary>
		/// Also used for the group nodes under an NT account's workgroups, so both tabs show the
		/// same subtree for a group. Two fixed children are added: the group's NT accounts and its
		/// data links.
		/// </summary>
		private void NodeDataLinksGroup_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemDataLinksGroup dataLinksGroup = ((BLEItemDataLinksGroup)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinksGroupColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyName, fontName, 400));

			// The NT accounts child carries the group's name, run through NodeNTAccountsText, so
			// its visible text becomes the localized label.
			BLEItemTreeNode nodeNTAccounts = new BLEItemTreeNode(dataLinksGroup.NTAccounts);
			nodeNTAccounts.Properties.Add(new BLEItemTreeNodeProperty(dataLinksGroup.Name, new BLEItemTreeNodePropertyFormater(NodeNTAccountsText)));
			nodeNTAccounts.BeforeFirstExpand += new BeforeFirstExpandHandler(NodeDLGNTAccounts_BeforeFirstExpand);
			node.Nodes.Add(nodeNTAccounts);

			BLEItemTreeNode nodeDataLinks = new BLEItemTreeNode(dataLinksGroup.DataLinks);
			ResourceManager rm = new ResourceManager();
			nodeDataLinks.Properties.Add(new BLEItemTreeNodeProperty(rm.GetString("DataLinks")));
			nodeDataLinks.BeforeFirstExpand += new BeforeFirstExpandHandler(NodeDataLinks_BeforeFirstExpand);
			node.Nodes.Add(nodeDataLinks);
		}

		/// <summary>
		/// Lists the NT accounts of one group as leaf nodes.
		/// </summary>
		private void NodeDLGNTAccounts_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemNTAccounts ntAccounts = ((BLEItemNTAccounts)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszNTAccountsColumns;
			// Prefixes the parent's set name. Under a group node this gives
			// "DataLinksGroupColumns" + "NTAccountsColumns" =
			// "DataLinksGroupColumnsNTAccountsColumns", which differs from the "NTAccountsColumns"
			// set of the top-level NT accounts tree.
			if (node.NodesParent != null) node.Nodes.Columns.Name = node.NodesParent.Columns.Name + node.Nodes.Columns.Name;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyName, fontAttribute, 500));
			node.Nodes.Columns.Show();
			foreach (BLEItemNTAccount ntAccount in ntAccounts)
			{
				AddDLGNTAccount(node, ntAccount);
			}
			// The handler is attached after the loop, so accounts added to the node later are
			// appended without duplicating the existing ones.
			node.SubItemAdded += new NodeSubItemAddedHandler(NodeDLGNtAccounts_SubItemAdded);
		}

		public void NodeDLGNtAccounts_SubItemAdded(BLEItemTreeNode nodeNTAccounts, IBLEItem item)
		{
			AddDLGNTAccount(nodeNTAccounts, item as BLEItemNTAccount);
		}

		/// <summary>
		/// HidePlusMinus removes the expand marker, since no BeforeFirstExpand handler is attached
		/// and the node has no children to show.
		/// </summary>
		private void AddDLGNTAccount(BLEItemTreeNode node, BLEItemNTAccount ntAccount)
		{
			BLEItemTreeNode newNode = new BLEItemTreeNode(ntAccount);
			newNode.HidePlusMinus();
			newNode.Properties.Add(new BLEItemTreeNodeProperty(ntAccount.Name));
			node.Nodes.Add(newNode);
		}


		/// <summary>
		/// The four headers are listed in the same order as the four properties AddDataLink gives
		/// each node: product, provider, data source, initial catalog.
		/// </summary>
		private void NodeDataLinks_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemDataLinks dataLinks = ((BLEItemDataLinks)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinksColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyProduct, fontName, 150));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyProvider, fontAttribute, 150));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDataSource, fontAttribute, 150));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyInitialCatalog, fontAttribute, 150));
			node.Nodes.Columns.Show();
			foreach (BLEItemDataLink dataLink in dataLinks)
			{
				AddDataLink(node, dataLink);
			}
			node.SubItemAdded += new NodeSubItemAddedHandler(NodeDataLinks_SubItemAdded);
		}

		public void NodeDataLinks_SubItemAdded(BLEItemTreeNode nodeDataLinks, IBLEItem item)
		{
			AddDataLink(nodeDataLinks, item as BLEItemDataLink);
		}
		
		/// <summary>
		/// Product and provider are shown by their FriendlyName. Data source and initial catalog
		/// are shown as they are.
		/// </summary>
		private void AddDataLink(BLEItemTreeNode node, BLEItemDataLink dataLink)
		{
			BLEItemTreeNode newNode = new BLEItemTreeNode(dataLink);
			newNode.Properties.Add(new BLEItemTreeNodeProperty(dataLink.Product.FriendlyName));
			newNode.Properties.Add(new BLEItemTreeNodeProperty(dataLink.Provider.FriendlyName));
			newNode.Properties.Add(new BLEItemTreeNodeProperty(dataLink.DataSource));
			newNode.Properties.Add(new BLEItemTreeNodeProperty(dataLink.InitialCatalog));
			newNode.BeforeFirstExpand += new BeforeFirstExpandHandler(NodeDataLink_BeforeFirstExpand);
			node.Nodes.Add(newNode);
		}

		/// <summary>
		/// Lists the DB accounts of one data link, with the account Name under "dbaccess" and the
		/// User under "dbaccount".
		/// </summary>
		private void NodeDataLink_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemDataLink dataLink = ((BLEItemDataLink)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinkColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDBAccess, fontName, 200));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDBAccount, fontAttribute, 200));
			node.Nodes.Columns.Show();
			foreach (BLEItemDBAccount dbAccount in dataLink)
			{
				AddDBAccount(node, dbAccount);
			}
			node.SubItemAdded += new NodeSubItemAddedHandler(NodeDataLink_SubItemAdded);
		}

		public void NodeDataLink_SubItemAdded(BLEItemTreeNode node, IBLEItem item)
		{
			AddDBAccount(node, item as BLEItemDBAccount);
		}
		
		private void AddDBAccount(BLEItemTreeNode node, BLEItemDBAccount DBAccount)
		{
			BLEItemTreeNode newNode = new BLEItemTreeNode(DBAccount);
			newNode.Properties.Add(new BLEItemTreeNodeProperty(DBAccount.Name));
			newNode.Properties.Add(new BLEItemTreeNodeProperty(DBAccount.User));
			newNode.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeDBAccount_BeforeFirstExpand);
			node.Nodes.Add(newNode);
		}


		/// <summary>
		/// Lists what uses a DB account, one leaf per reference under the single "usedBy" column.
		/// </summary>
		private void nodeDBAccount_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemDBAccount dbAccount = ((BLEItemDBAccount)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDBAccountColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyUsedBy, fontName, 500));
			node.Nodes.Columns.Show();
			foreach (BLEItemReference reference in dbAccount)
			{
				AddReference(node, reference);
			}
			node.SubItemAdded += new NodeSubItemAddedHandler(nodeDBAccount_SubItemAdded);
		}

		public void nodeDBAccount_SubItemAdded(BLEItemTreeNode node, IBLEItem item)
		{
			AddReference(node, item as BLEItemReference);
		}

		/// <summary>
		/// A leaf holding only the reference's name. The plus/minus marker is hidden, as no expand
		/// handler is attached.
		/// </summary>
		private void AddReference(BLEItemTreeNode node, BLEItemReference reference)
		{
			BLEItemTreeNode newNode = new BLEItemTreeNode(reference);
			newNode.Properties.Add(new BLEItemTreeNodeProperty(reference.Name));
			newNode.HidePlusMinus();
			node.Nodes.Add(newNode);
		}

		#endregion


		#region NTAccounts methods

		/// <summary>
		/// Runs once. It turns on the seek box and paging, adds four column headers and then fills
		/// the top level.
		/// </summary>
		private void tabControlNTAccounts_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			this.treeViewNTAccounts.Nodes.ShowSeekControl();
			this.treeViewNTAccounts.Nodes.AllowPaging();
			// Columns
			this.treeViewNTAccounts.Nodes.Columns.Name = WorkingWindowDatabase.cszNTAccountsColumns;
			this.treeViewNTAccounts.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(this.treeViewNTAccounts.Nodes.Columns, cszPropertyName, fontName, 400));
			this.treeViewNTAccounts.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(this.treeViewNTAccounts.Nodes.Columns, cszPropertyDataLinksGroup, fontAttribute, 400));
            // These headers match the property order in AddNTAccount: name, group name, parent NT
            // group, user-or-group type.
            this.treeViewNTAccounts.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(this.treeViewNTAccounts.Nodes.Columns, cszPropertyParentNTGroup, fontAttribute, 400));
            this.treeViewNTAccounts.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(this.treeViewNTAccounts.Nodes.Columns, cszPropertyIsNtGroup, fontAttribute, 400));

			this.treeViewNTAccounts.Nodes.Columns.Show();
			// Descend tree up to ntAccount level and add
			BLEItemNTAccounts nodeNTAccounts;
			// Admin mode lists every NT account. Otherwise only the accounts of the logged-in
			// user's group are listed.
			if (ble.isDBAdminMode)
			{
				nodeNTAccounts = ble.NTAccounts;
			} 
			else
			{
				nodeNTAccounts = ble.DataLinksGroups.GetLoggedUserDataLinksGroup().NTAccounts;
				// In this branch the nodes come from the group's collection, while the ItemAdded
				// handler below is attached to ble.NTAccounts, on which
				// CheckIsCollectionInitialized is called here.
				ble.NTAccounts.CheckIsCollectionInitialized();
			}

			foreach (BLEItemNTAccount nodeNTAccount in nodeNTAccounts)
			{
				AddNTAccount(nodeNTAccount);
			}
			ble.NTAccounts.ItemAdded += new ItemAddedHandler(NTAccounts_ItemAdded);
		}

		private void AddNTAccount(BLEItemNTAccount ntAccount)
		{
			ResourceManager rm = new ResourceManager();
			BLEItemTreeNode nodeNTAccount = new BLEItemTreeNode(ntAccount);
			nodeNTAccount.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeNTAccount_BeforeFirstExpand);
			nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(ntAccount.Name));
			nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(ntAccount.DataLinksGroupName));
            nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(ntAccount.ParentNtGroup));
            // The type column shows a localized word chosen by IsNtGroup: "TypeNTGroup" for a
            // group and "TypeNTUser" for a user.
            nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(ntAccount.IsNtGroup ? rm.GetString("TypeNTGroup") : rm.GetString("TypeNTUser")));
			this.treeViewNTAccounts.Nodes.Add(nodeNTAccount);
		}

        public void NTAccounts_ItemAdded(IBLEItem owner, IBLEItem item)
		{
			BLEItemNTAccount ntAccount = item as BLEItemNTAccount;
			// Outside admin mode, only accounts of the logged-in user's group are listed.
			if (!ble.isDBAdminMode && ntAccount.DataLinksGroup != ble.DataLinksGroups.GetLoggedUserDataLinksGroup())
			{
				return;
			}
			AddNTAccount(ntAccount);
		} 


		/// <summary>
		/// Adds two fixed children, each carrying the same NT account item: a data links list and a
		/// workgroups list.
		/// </summary>
		private void nodeNTAccount_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemNTAccount nodeNTAccount = ((BLEItemNTAccount)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszNTAccountColumns;
			// The same prefixing as the group-level NT accounts: under a parent the set name
			// becomes the parent's set name followed by "NTAccountColumns".
			if (node.NodesParent != null) node.Nodes.Columns.Name = node.NodesParent.Columns.Name + node.Nodes.Columns.Name;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyName, fontName, 400));
			// Add NTAccountDataLinks
			BLEItemTreeNode nodeNTAccountDataLinks = new BLEItemTreeNode(nodeNTAccount);
			ResourceManager rm = new ResourceManager();
			nodeNTAccountDataLinks.Properties.Add(new BLEItemTreeNodeProperty(rm.GetString("DataLinks")));
			nodeNTAccountDataLinks.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeNTAccountProducts_BeforeFirstExpand);
			node.Nodes.Add(nodeNTAccountDataLinks);
			// Add NTAccountDataLinksGroup
			BLEItemTreeNode nodeNTAccountDLGroups = new BLEItemTreeNodeDataLinksGroups(nodeNTAccount);
			nodeNTAccountDLGroups.Properties.Add(new BLEItemTreeNodeProperty(rm.GetString("Workgroups")));
			nodeNTAccountDLGroups.BeforeFirstExpand += new BeforeFirstExpandHandler(nodeNTAccountDLGroups_BeforeFirstExpand);
			node.Nodes.Add(nodeNTAccountDLGroups);
		} 


		/// <summary>
		/// Lists the NT account's references. It reuses the "DataLinkColumns" name with its own
		/// headers: product, "dbaccount" over User and "dbaccess" over Name.
		/// </summary>
		private void nodeNTAccountProducts_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemNTAccount nodeNTAccount = ((BLEItemNTAccount)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinkColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyProduct, fontName, 200));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDBAccount, fontAttribute, 200));
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDBAccess, fontAttribute, 150));
			node.Nodes.Columns.Show();
			foreach (BLEItemReference reference in nodeNTAccount)
			{
				AddReferencedNTAccount(node, reference);
			}
			node.SubItemAdded += new NodeSubItemAddedHandler(nodeNTAccount_SubItemAdded);
		}


		public void nodeNTAccount_SubItemAdded(BLEItemTreeNode node, IBLEItem item)
		{
			AddReferencedNTAccount(node, item as BLEItemReference);
		}


		/// <summary>
		/// node.Item is the NT account, because the data links child was created with it. A
		/// reference whose DB account belongs to another group is skipped without notice, both on
		/// first expand and when added later.
		/// </summary>
		private void AddReferencedNTAccount(BLEItemTreeNode node, BLEItemReference reference)
		{
            //Only reference in same DLG than user
			if (((BLEItemNTAccount)node.Item).DataLinksGroup == reference.DBAccount.DataLink.DataLinksGroup)
			{
				BLEItemTreeNode nodeNTAccount = new BLEItemTreeNode(reference);
				nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(reference.DBAccount.DataLink.Product.FriendlyName));
				nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(reference.DBAccount.User));
				nodeNTAccount.Properties.Add(new BLEItemTreeNodeProperty(reference.DBAccount.Name));
				nodeNTAccount.HidePlusMinus();
				node.Nodes.Add(nodeNTAccount);
		}
		}


		/// <summary>
		/// Adds every group that IsConfiguredForUser accepts for this NT account. It then watches
		/// for new references and group state changes, which can make more groups qualify.
		/// </summary>
		private void nodeNTAccountDLGroups_BeforeFirstExpand(BLEItemTreeNode node)
		{
			BLEItemNTAccount nodeNTAccount = ((BLEItemNTAccount)node.Item);
			// Columns
			node.Nodes.Columns.Name = WorkingWindowDatabase.cszDataLinksGroupsColumns;
			node.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(node.Nodes.Columns, cszPropertyDataLinksGroup, fontName, 200));
			node.Nodes.Columns.Show();
			foreach (BLEItemDataLinksGroup dataLinksGroup in ble.DataLinksGroups)
			{
				AddNTAccountDataLinksGroup(node, dataLinksGroup);
			}
			node.SubItemAdded += new NodeSubItemAddedHandler(nodeNTAccountDLGroups_RefernceAdded);
			((BLEItemTreeNodeDataLinksGroups)node).DataLinksGroupStateChanged += new ItemStateChangedHandler(nodeNTAccountDLGroups_DataLinksGroupStateChanged);
		}

		/// <summary>
		/// A group that changes state and is not yet listed is offered again to
		/// AddNTAccountDataLinksGroup, which still adds it only if it is configured for the user.
		/// </summary>
		private void nodeNTAccountDLGroups_DataLinksGroupStateChanged(BLEItemTreeNode node, IBLEItem item)
		{
			BLEItemDataLinksGroup dataLinksGroup = item as BLEItemDataLinksGroup;
			if (!IsWorkgroupPresentInNode(node, dataLinksGroup))
			{
				AddNTAccountDataLinksGroup(node, dataLinksGroup);
			}
		}

		/// <summary>
		/// A new reference points to its group through its DB account and data link. That group is
		/// added only if it is not already listed by name.
		/// </summary>
		public void nodeNTAccountDLGroups_RefernceAdded(BLEItemTreeNode node, IBLEItem item)
		{
			BLEItemDataLinksGroup dataLinksGroup = ((BLEItemReference) item).DBAccount.DataLink.DataLinksGroup;
			if (!IsWorkgroupPresentInNode(node, dataLinksGroup))
			{
				AddNTAccountDataLinksGroup(node, dataLinksGroup);
			}
		}

		/// <summary>
		/// Wired to each group node under an NT account. It returns silently when the node or its
		/// item has an unexpected type.
		/// </summary>
		private void nodeDataLinksGroup_StateChanged(BLEItemTreeNode node, IBLEItem item)
		{
			BLEItemTreeNodeDataLinksGroup nodeDLG = node as BLEItemTreeNodeDataLinksGroup;
			BLEItemDataLinksGroup dataLinksGroup = node.Item as BLEItemDataLinksGroup;
			if (nodeDLG == null || dataLinksGroup == null) return;
            
			// NTAccount can't be configured for this DLGroup, so the node is removed.
			if (!dataLinksGroup.IsConfiguredForUser(nodeDLG.NTAccount))
			{
				// Removes the node from its parent's collection when the group is no longer
				// configured for the NT account.
				node.NodesParent.Remove(node);
			}
		}

		/// <summary>
		/// Linear scan that matches groups by name text rather than by object. Every child of the
		/// node is cast to a group, so the node may only hold group nodes.
		/// </summary>
		private bool IsWorkgroupPresentInNode(BLEItemTreeNode node, BLEItemDataLinksGroup dataLinksGroup)
		{
			foreach (BLEItemTreeNode reference in node.Nodes)
			{
				if (((BLEItemDataLinksGroup)reference.Item).Name.ToString().Equals(dataLinksGroup.Name.ToString()))
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// node.Item must be the NT account, which holds because the workgroups node is created
		/// with it. A group that is not configured adds nothing; a later state change or reference
		/// brings it back to this check.
		/// </summary>
		private void AddNTAccountDataLinksGroup(BLEItemTreeNode node, BLEItemDataLinksGroup dataLinksGroup)
		{
			BLEItemNTAccount nodeNTAccount = ((BLEItemNTAccount)node.Item);
			
			// Adding DataLinksGrups that include some DB matching with NTAccount
			if (dataLinksGroup.IsConfiguredForUser(nodeNTAccount))
			{
				// The node keeps both the group and the NT account, so
				// nodeDataLinksGroup_StateChanged can check that pairing again later.
				BLEItemTreeNodeDataLinksGroup nodeDataLinksGroup = new BLEItemTreeNodeDataLinksGroup(dataLinksGroup, nodeNTAccount);
				nodeDataLinksGroup.BeforeFirstExpand += new BeforeFirstExpandHandler(NodeDataLinksGroup_BeforeFirstExpand);
				nodeDataLinksGroup.StateChanged += new ItemStateChangedHandler(nodeDataLinksGroup_StateChanged);
				nodeDataLinksGroup.Properties.Add(new BLEItemTreeNodeProperty(dataLinksGroup.Name));
				node.Nodes.Add(nodeDataLinksGroup);
			}
		}

		/// <summary>
		/// Same order as the tenant page: refresh, select the whole NT account collection, then add
		/// the checked nodes.
		/// </summary>
		private void tabControlNTAccounts_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowDatabaseNTAccounts());
			AddSelectedItem(ble.NTAccounts);
			AddSelectedItems(this.treeViewNTAccounts.CheckedItems);
		}
		#endregion 

#region Log methods

		/// <summary>
		/// Binds the grid to the log's events on the first selection only. After that, each
		/// StateChanged of the log rebinds the grid.
		/// </summary>
		private void tabControlLog_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
            this.gridControl.DataSource = ble.Log.Events;
			ble.Log.StateChanged += new StateChangedHandler(Log_StateChanged);
		}

		/// <summary>
		/// Sets the grid's DataSource to the log's Events on every state change of the log.
		/// </summary>
		private void Log_StateChanged(IBLEItem item)
		{
            this.gridControl.DataSource = ble.Log.Events;
		}		

		/// <summary>
		/// Selects the log as a whole; no tree items are involved on this page.
		/// </summary>
		private void tabControlLog_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowDatabaseLog());
			AddSelectedItem(ble.Log);
		}

		#endregion
      
		#region Operations methods

		/// <summary>
		/// The only action handled is the one keyed "LogRefresh". Any other key does nothing.
		/// </summary>
		protected override void OnAction(BLEShortcut shortcut)
		{
			if ("LogRefresh" == shortcut.Key)
			{
				ble.Log.Refresh();
			}
		}

		#endregion


        #region Control Events

        /// <summary>
        /// Opens the full message of a log row in a separate viewer when its Message cell is
        /// double-clicked.
        /// </summary>
        private void gridView1_DoubleClick(object sender, System.EventArgs e)
        {
            // An exact type test: the hit test runs only when the event arguments are
            // DXMouseEventArgs itself, which supply the click position.
            if (e.GetType().Equals(typeof(DevExpress.Utils.DXMouseEventArgs))) 
            {
                DevExpress.Utils.DXMouseEventArgs ea = (DevExpress.Utils.DXMouseEventArgs) e;
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = gridView1.CalcHitInfo(new System.Drawing.Point(ea.X, ea.Y));
                // Requires a hit on a column in a data row, and that column must be Message.
                // Clicks on other columns or outside the data rows do nothing.
                if((null != info.Column) && info.RowHandle >= 0 && (info.Column == this.gridColumnMessage))
                {
			        // Takes the cell's display text, so the viewer shows what the grid displays
			        // for that cell.
			        string sMessage = this.gridView1.GetRowCellDisplayText(info.RowHandle, info.Column);
                    fenvatec.Utils.Notepad notepad = new fenvatec.Utils.Notepad();
                    // The editor opens a file: the text is written to a temporary one.
                    string file = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllText(file, sMessage);
                    notepad.Open(file);
                }
            }
        }

		#endregion
    }
}
