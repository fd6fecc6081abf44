/*
 * Shows the Fentelin BLE in three tabs: tables with their mappings, table definitions with their
 * columns, and the mappings of the IBAN table. Each tab fills its tree only on its first
 * selection, then subscribes to the BLE collections so that items added later get nodes too. Every
 * selection of a tab refreshes the window with a new view object and reselects the BLE part plus
 * the items checked in that tab's tree. Mapping grids take their column headers from the table
 * info and rebuild them when its columns change. One shared window is handed out by GetInstance
 * until DeleteInstance drops it.
 */
using System;
using MibeVio.Types;
using MibeVio.Fentelin;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.Collections.Generic;
using fenvatec.Controls;
using fenvatec.xcsmcControls;
using fenvatec.seltatraControls;

namespace fenvatec.WorkingWindow
{
	/// <summary>
	/// Descripción breve de WorkingWindowFentelin.
	/// </summary>
	public class WorkingWindowFentelin : WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// The values equal the Name each page gets in InitializeComponent; htViews maps view keys
		/// to them for SelectTabPage.
		/// </summary>
		public const string cszTabPageOpen = "tabPageOpen";
		public const string cszTabPageDesign = "tabPageDesign";
		public const string cszTabPageIBANTable = "tabPageIBANTable";

		/// <summary>
		/// Header names of the fixed columns: table and description for the Open and Design trees,
		/// column and columntype for the column list under a table info.
		/// </summary>
		private const string cszPropertyTable = "table";
		private const string cszPropertyColumn = "column";
		private const string cszPropertyColumnType = "columntype";
		private const string cszPropertyDescription = "description";
		private const string cszPropertySeparator = "separator";
		private const string cszPropertySeparator1 = "separator1";
		private const string cszPropertySeparator2 = "separator2";

		/// <summary>
		/// Names given to the column set of each kind of list, one per tree or expanded node.
		/// </summary>
		private const string cszTableCollectionColumns = "TableCollectionColumns";
		private const string cszTableColumns = "TableColumns";
		private const string cszTableInfoCollectionColumns = "TableInfoCollectionColumns";
		private const string cszTableInfoColumns = "TableInfoColumns";
    private const string cszIBANTableColumns = "IBANTableColumns";
    
		private const string cszFentelinDesign = "WorkingWindowFentelinDesign";
		private const string cszFentelinOpen = "WorkingWindowFentelinOpen";

		/// <summary>
		/// Row height and height of the controls in a row, given to all three trees by the
		/// constructor.
		/// </summary>
		private const int itemHeight = 18;
		private const int itemControlHeight = 15;

		private MibeVio.Fentelin.BLEFentelin ble;
		private System.ComponentModel.IContainer components;
		private Font fontName;
		private Font fontAttribute;
		private WorkingWindowTitle workingWindowTitle;
		private fenvatec.Controls.TabControlPage tabPageOpen;
		private fenvatec.Controls.TabControlPage tabPageDesign;
		private fenvatec.xcsmcControls.BLEItemTreeView tableCollectionTreeView;
		private fenvatec.xcsmcControls.BLEItemTreeView tableInfoCollectionTreeView;
		private fenvatec.Controls.TabControl tabControl;
		private fenvatec.Controls.TabControlPage tabPageIBANTable;
		private fenvatec.xcsmcControls.BLEItemTreeView IBANTableTreeView;

		/// <summary>
		/// Keys are full type names of BLE views, values the tab page names OnLoadBLEView selects.
		/// </summary>
		private Hashtable htViews;

		/// <summary>
		/// Gap kept between a page's height and its tree's height by the size handlers.
		/// </summary>
		private int treeViewTop = 10;

		#region Patrón Singleton
		static private WorkingWindowFentelin instance;
		/// <summary>
		/// Permite obtener una referencia al Singleton
		/// </summary>
		/// <returns>Devuelve la referencia, e instancia el objeto si es necesario</returns>
		static public WorkingWindowFentelin GetInstance() 
		{
			// Built on the first call and reused until DeleteInstance clears it; the next call
			// then builds a new window.
			if (instance == null) 
			{
				instance = new WorkingWindowFentelin();
			}
			return instance;
		}
		/// <summary>
		/// Drops only the reference; the window is not disposed here.
		/// </summary>
		static public void DeleteInstance()
		{
			instance = null;
		}
		#endregion

		public WorkingWindowFentelin()
		{
			//
			// Necesario para admitir el Diseñador de Windows Forms
			//
			InitializeComponent();

			// The same singleton that OnLoad hands to the title and returns.
			ble = global::MibeVio.Fentelin.BLEFentelin.GetInstance();

			fontName = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));		
			fontAttribute = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
			//
			// Additional Initializations
			//
			tabPageOpen.BeforeFirstSelection +=new BeforeFirstSelectionHandler(tabPageOpen_BeforeFirstSelection);
			// BeforeFirstSelection fills a tree once; Selected runs on every selection to rebuild
			// the selection.
			tabPageOpen.Selected +=new SelectedHandler(tabPageOpen_Selected);

			tabPageDesign.BeforeFirstSelection +=new BeforeFirstSelectionHandler(tabPageDesign_BeforeFirstSelection);
			tabPageDesign.Selected +=new SelectedHandler(tabPageDesign_Selected);

			tabPageIBANTable.BeforeFirstSelection +=new BeforeFirstSelectionHandler(tabPageIBANTable_BeforeFirstSelection);
			tabPageIBANTable.Selected +=new SelectedHandler(tabPageIBANTable_Selected);

      // Set after InitializeComponent, which sets these heights to zero for all three trees.
      tableInfoCollectionTreeView.ItemHeight = itemHeight;
      tableInfoCollectionTreeView.ItemControlHeight = itemControlHeight;

			// All three trees share node_CheckedChanged, so checking a node in any tab toggles its
			// item.
			tableInfoCollectionTreeView.CheckedChanged +=new CheckedChangedHandler(node_CheckedChanged);

      tableCollectionTreeView.ItemHeight = itemHeight;
      tableCollectionTreeView.ItemControlHeight = itemControlHeight;

			tableCollectionTreeView.CheckedChanged +=new CheckedChangedHandler(node_CheckedChanged);

	    IBANTableTreeView.ItemHeight = itemHeight;
	    IBANTableTreeView.ItemControlHeight = itemControlHeight;

		  IBANTableTreeView.CheckedChanged +=new CheckedChangedHandler(node_CheckedChanged);

			// The IBAN tab link shows only with the read permission; OnLoad checks it again on
			// each load.
			tabPageIBANTable.Link.Visible = GarteRia.LoggedUser.GetInstance().IsAllowedTo(GarteRia.Permission.FENTELIN_READ_IBAN_TABLE);

			htViews = new Hashtable();
			// A shortcut key missing here gives null to SelectTabPage.
			htViews["MibeVio.Fentelin.BLEViewFentelinDesign"]    = cszTabPageDesign;
			htViews["MibeVio.Fentelin.BLEViewFentelinIBANTable"] = cszTabPageIBANTable;
			htViews["MibeVio.Fentelin.BLEViewFentelinOpen"]      = cszTabPageOpen;
		}


		/// <summary>
		/// BLE al que está conectada la Ventana de Trabajo
		/// </summary>
		protected override MibeVio.Types.BLE OnLoad()
		{
			// This local hides the field but holds the same singleton.
			MibeVio.Types.BLE ble = BLEFentelin.GetInstance();
			workingWindowTitle.BLE = ble;

			tabPageIBANTable.Link.Visible = GarteRia.LoggedUser.GetInstance().IsAllowedTo(GarteRia.Permission.FENTELIN_READ_IBAN_TABLE);

			return ble;
		}

		/// <summary>
		/// Carga las vistas de este BLE
		/// </summary>
		protected override void OnLoadBLEView(MibeVio.Types.BLEShortcut shortcut)
		{
			tabControl.SelectTabPage((string)htViews[shortcut.Key]);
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
			// The fonts are released only after base.Dispose has disposed the child controls whose
			// headers use them.
			if( disposing )
			{
				fontName.Dispose();
				fontAttribute.Dispose();
			}
		}

		#region Código generado por el Diseñador de Windows Forms
		/// <summary>
		/// Besides the resource values, this sets the IBAN page as current page and the tree item
		/// heights to zero, which the constructor then replaces.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowFentelin));
			this.workingWindowTitle = new WorkingWindowTitle();
			this.tabControl = new fenvatec.Controls.TabControl();
			this.tabPageOpen = new fenvatec.Controls.TabControlPage();
			this.tableCollectionTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabPageDesign = new fenvatec.Controls.TabControlPage();
			this.tableInfoCollectionTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabPageIBANTable = new fenvatec.Controls.TabControlPage();
			this.IBANTableTreeView = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabPageOpen.SuspendLayout();
			this.tabPageDesign.SuspendLayout();
			this.tabPageIBANTable.SuspendLayout();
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
			this.tabControl.CurrentPage = this.tabPageIBANTable;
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
																						 this.tabPageOpen,
																						 this.tabPageDesign,
																						 this.tabPageIBANTable});
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			// 
			// tabPageOpen
			// 
			this.tabPageOpen.AccessibleDescription = resources.GetString("tabPageOpen.AccessibleDescription");
			this.tabPageOpen.AccessibleName = resources.GetString("tabPageOpen.AccessibleName");
			this.tabPageOpen.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageOpen.Anchor")));
			this.tabPageOpen.AutoScroll = ((bool)(resources.GetObject("tabPageOpen.AutoScroll")));
			this.tabPageOpen.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageOpen.AutoScrollMargin")));
			this.tabPageOpen.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageOpen.AutoScrollMinSize")));
			this.tabPageOpen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageOpen.BackgroundImage")));
			this.tabPageOpen.Caption = resources.GetString("tabPageOpen.Caption");
			this.tabPageOpen.Controls.Add(this.tableCollectionTreeView);
			this.tabPageOpen.Enabled = ((bool)(resources.GetObject("tabPageOpen.Enabled")));
			this.tabPageOpen.Font = ((System.Drawing.Font)(resources.GetObject("tabPageOpen.Font")));
			this.tabPageOpen.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageOpen.ImeMode")));
			this.tabPageOpen.Location = ((System.Drawing.Point)(resources.GetObject("tabPageOpen.Location")));
			this.tabPageOpen.Name = "tabPageOpen";
			this.tabPageOpen.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageOpen.RightToLeft")));
			this.tabPageOpen.Size = ((System.Drawing.Size)(resources.GetObject("tabPageOpen.Size")));
			this.tabPageOpen.TabIndex = ((int)(resources.GetObject("tabPageOpen.TabIndex")));
			this.tabPageOpen.Visible = ((bool)(resources.GetObject("tabPageOpen.Visible")));
			// 
			// tableCollectionTreeView
			// 
			this.tableCollectionTreeView.AccessibleDescription = resources.GetString("tableCollectionTreeView.AccessibleDescription");
			this.tableCollectionTreeView.AccessibleName = resources.GetString("tableCollectionTreeView.AccessibleName");
			this.tableCollectionTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableCollectionTreeView.Anchor")));
			this.tableCollectionTreeView.AutoScroll = ((bool)(resources.GetObject("tableCollectionTreeView.AutoScroll")));
			this.tableCollectionTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tableCollectionTreeView.AutoScrollMargin")));
			this.tableCollectionTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tableCollectionTreeView.AutoScrollMinSize")));
			this.tableCollectionTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.tableCollectionTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tableCollectionTreeView.BackgroundImage")));
			this.tableCollectionTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableCollectionTreeView.Dock")));
			this.tableCollectionTreeView.Enabled = ((bool)(resources.GetObject("tableCollectionTreeView.Enabled")));
			this.tableCollectionTreeView.Font = ((System.Drawing.Font)(resources.GetObject("tableCollectionTreeView.Font")));
			this.tableCollectionTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableCollectionTreeView.ImeMode")));
			this.tableCollectionTreeView.ItemControlHeight = 0;
			this.tableCollectionTreeView.ItemHeight = 0;
			this.tableCollectionTreeView.Location = ((System.Drawing.Point)(resources.GetObject("tableCollectionTreeView.Location")));
			this.tableCollectionTreeView.Name = "tableCollectionTreeView";
			this.tableCollectionTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableCollectionTreeView.RightToLeft")));
			this.tableCollectionTreeView.Size = ((System.Drawing.Size)(resources.GetObject("tableCollectionTreeView.Size")));
			this.tableCollectionTreeView.TabIndex = ((int)(resources.GetObject("tableCollectionTreeView.TabIndex")));
			this.tableCollectionTreeView.Visible = ((bool)(resources.GetObject("tableCollectionTreeView.Visible")));
			// 
			// tabPageDesign
			// 
			this.tabPageDesign.AccessibleDescription = resources.GetString("tabPageDesign.AccessibleDescription");
			this.tabPageDesign.AccessibleName = resources.GetString("tabPageDesign.AccessibleName");
			this.tabPageDesign.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageDesign.Anchor")));
			this.tabPageDesign.AutoScroll = ((bool)(resources.GetObject("tabPageDesign.AutoScroll")));
			this.tabPageDesign.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageDesign.AutoScrollMargin")));
			this.tabPageDesign.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageDesign.AutoScrollMinSize")));
			this.tabPageDesign.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageDesign.BackgroundImage")));
			this.tabPageDesign.Caption = resources.GetString("tabPageDesign.Caption");
			this.tabPageDesign.Controls.Add(this.tableInfoCollectionTreeView);
			this.tabPageDesign.Enabled = ((bool)(resources.GetObject("tabPageDesign.Enabled")));
			this.tabPageDesign.Font = ((System.Drawing.Font)(resources.GetObject("tabPageDesign.Font")));
			this.tabPageDesign.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageDesign.ImeMode")));
			this.tabPageDesign.Location = ((System.Drawing.Point)(resources.GetObject("tabPageDesign.Location")));
			this.tabPageDesign.Name = "tabPageDesign";
			this.tabPageDesign.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageDesign.RightToLeft")));
			this.tabPageDesign.Size = ((System.Drawing.Size)(resources.GetObject("tabPageDesign.Size")));
			this.tabPageDesign.TabIndex = ((int)(resources.GetObject("tabPageDesign.TabIndex")));
			this.tabPageDesign.Visible = ((bool)(resources.GetObject("tabPageDesign.Visible")));
			// 
			// tableInfoCollectionTreeView
			// 
			this.tableInfoCollectionTreeView.AccessibleDescription = resources.GetString("tableInfoCollectionTreeView.AccessibleDescription");
			this.tableInfoCollectionTreeView.AccessibleName = resources.GetString("tableInfoCollectionTreeView.AccessibleName");
			this.tableInfoCollectionTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tableInfoCollectionTreeView.Anchor")));
			this.tableInfoCollectionTreeView.AutoScroll = ((bool)(resources.GetObject("tableInfoCollectionTreeView.AutoScroll")));
			this.tableInfoCollectionTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tableInfoCollectionTreeView.AutoScrollMargin")));
			this.tableInfoCollectionTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tableInfoCollectionTreeView.AutoScrollMinSize")));
			this.tableInfoCollectionTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.tableInfoCollectionTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tableInfoCollectionTreeView.BackgroundImage")));
			this.tableInfoCollectionTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tableInfoCollectionTreeView.Dock")));
			this.tableInfoCollectionTreeView.Enabled = ((bool)(resources.GetObject("tableInfoCollectionTreeView.Enabled")));
			this.tableInfoCollectionTreeView.Font = ((System.Drawing.Font)(resources.GetObject("tableInfoCollectionTreeView.Font")));
			this.tableInfoCollectionTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tableInfoCollectionTreeView.ImeMode")));
			this.tableInfoCollectionTreeView.ItemControlHeight = 0;
			this.tableInfoCollectionTreeView.ItemHeight = 0;
			this.tableInfoCollectionTreeView.Location = ((System.Drawing.Point)(resources.GetObject("tableInfoCollectionTreeView.Location")));
			this.tableInfoCollectionTreeView.Name = "tableInfoCollectionTreeView";
			this.tableInfoCollectionTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tableInfoCollectionTreeView.RightToLeft")));
			this.tableInfoCollectionTreeView.Size = ((System.Drawing.Size)(resources.GetObject("tableInfoCollectionTreeView.Size")));
			this.tableInfoCollectionTreeView.TabIndex = ((int)(resources.GetObject("tableInfoCollectionTreeView.TabIndex")));
			this.tableInfoCollectionTreeView.Visible = ((bool)(resources.GetObject("tableInfoCollectionTreeView.Visible")));
			// 
			// tabPageIBANTable
			// 
			this.tabPageIBANTable.AccessibleDescription = resources.GetString("tabPageIBANTable.AccessibleDescription");
			this.tabPageIBANTable.AccessibleName = resources.GetString("tabPageIBANTable.AccessibleName");
			this.tabPageIBANTable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageIBANTable.Anchor")));
			this.tabPageIBANTable.AutoScroll = ((bool)(resources.GetObject("tabPageIBANTable.AutoScroll")));
			this.tabPageIBANTable.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageIBANTable.AutoScrollMargin")));
			this.tabPageIBANTable.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageIBANTable.AutoScrollMinSize")));
			this.tabPageIBANTable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageIBANTable.BackgroundImage")));
			this.tabPageIBANTable.Caption = resources.GetString("tabPageIBANTable.Caption");
			this.tabPageIBANTable.Controls.Add(this.IBANTableTreeView);
			this.tabPageIBANTable.Enabled = ((bool)(resources.GetObject("tabPageIBANTable.Enabled")));
			this.tabPageIBANTable.Font = ((System.Drawing.Font)(resources.GetObject("tabPageIBANTable.Font")));
			this.tabPageIBANTable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageIBANTable.ImeMode")));
			this.tabPageIBANTable.Location = ((System.Drawing.Point)(resources.GetObject("tabPageIBANTable.Location")));
			this.tabPageIBANTable.Name = "tabPageIBANTable";
			this.tabPageIBANTable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageIBANTable.RightToLeft")));
			this.tabPageIBANTable.Size = ((System.Drawing.Size)(resources.GetObject("tabPageIBANTable.Size")));
			this.tabPageIBANTable.TabIndex = ((int)(resources.GetObject("tabPageIBANTable.TabIndex")));
			this.tabPageIBANTable.Visible = ((bool)(resources.GetObject("tabPageIBANTable.Visible")));
			// 
			// IBANTableTreeView
			// 
			this.IBANTableTreeView.AccessibleDescription = resources.GetString("IBANTableTreeView.AccessibleDescription");
			this.IBANTableTreeView.AccessibleName = resources.GetString("IBANTableTreeView.AccessibleName");
			this.IBANTableTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("IBANTableTreeView.Anchor")));
			this.IBANTableTreeView.AutoScroll = ((bool)(resources.GetObject("IBANTableTreeView.AutoScroll")));
			this.IBANTableTreeView.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("IBANTableTreeView.AutoScrollMargin")));
			this.IBANTableTreeView.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("IBANTableTreeView.AutoScrollMinSize")));
			this.IBANTableTreeView.BackColor = System.Drawing.SystemColors.Window;
			this.IBANTableTreeView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("IBANTableTreeView.BackgroundImage")));
			this.IBANTableTreeView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("IBANTableTreeView.Dock")));
			this.IBANTableTreeView.Enabled = ((bool)(resources.GetObject("IBANTableTreeView.Enabled")));
			this.IBANTableTreeView.Font = ((System.Drawing.Font)(resources.GetObject("IBANTableTreeView.Font")));
			this.IBANTableTreeView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("IBANTableTreeView.ImeMode")));
			this.IBANTableTreeView.ItemControlHeight = 0;
			this.IBANTableTreeView.ItemHeight = 0;
			this.IBANTableTreeView.Location = ((System.Drawing.Point)(resources.GetObject("IBANTableTreeView.Location")));
			this.IBANTableTreeView.Name = "IBANTableTreeView";
			this.IBANTableTreeView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("IBANTableTreeView.RightToLeft")));
			this.IBANTableTreeView.Size = ((System.Drawing.Size)(resources.GetObject("IBANTableTreeView.Size")));
			this.IBANTableTreeView.TabIndex = ((int)(resources.GetObject("IBANTableTreeView.TabIndex")));
			this.IBANTableTreeView.Visible = ((bool)(resources.GetObject("IBANTableTreeView.Visible")));
			// 
			// WorkingWindowFentelin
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
			this.Name = "WorkingWindowFentelin";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.tabPageOpen.ResumeLayout(false);
			this.tabPageDesign.ResumeLayout(false);
			this.tabPageIBANTable.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//
		// TabPageOpen
		//
		private void tabPageOpen_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
		{
			// Two fixed columns: table name in bold, 200 wide, and description, 300 wide.
			tableCollectionTreeView.Nodes.ShowSeekControl();

			tableCollectionTreeView.Nodes.Columns.Name = cszTableCollectionColumns;
			tableCollectionTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(tableCollectionTreeView.Nodes.Columns, cszPropertyTable, fontName, 200));
			tableCollectionTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(tableCollectionTreeView.Nodes.Columns, cszPropertyDescription, fontAttribute, 300));
			tableCollectionTreeView.Nodes.Columns.Show();

			// Nodes for the tables that exist now; ItemAdded below adds tables created afterwards.
			foreach (BLEItemFentelinTable table in ble.TableCollection)
			{
				AddTable(table);
			}
			// Subscribed once, as this handler runs only on the first selection.
			ble.TableCollection.ItemAdded +=new MibeVio.Types.ItemAddedHandler(TableAdded);
		}

		private void tabPageOpen_Selected(TabControl tabControl, TabControlPage tabControlPage)
		{
			// Refresh with the Open view, then select the BLE's Open item and every item checked
			// in this tree.
			Refresh(new WorkingWindowFentelinOpen());
			
			AddSelectedItem(ble.Open);
			AddSelectedItems(tableCollectionTreeView.CheckedItems);
		}

		//
		// TabPageDesign
		//
		private void tabPageDesign_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
		{
					tableInfoCollectionTreeView.Nodes.ShowSeekControl();

		tableInfoCollectionTreeView.Nodes.Columns.Name = cszTableInfoCollectionColumns;
					 tableInfoCollectionTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(tableInfoCollectionTreeView.Nodes.Columns, cszPropertyTable, fontName, 200));
					 tableInfoCollectionTreeView.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(tableInfoCollectionTreeView.Nodes.Columns, cszPropertyDescription, fontAttribute, 300));
					 tableInfoCollectionTreeView.Nodes.Columns.Show();

			foreach (BLEItemFentelinTableInfo table in ble.TableInfoCollection)
			{
				AddTableInfo(table);
			}
			ble.TableInfoCollection.ItemAdded +=new MibeVio.Types.ItemAddedHandler(TableInfoAdded);
		}

		private void tabPageDesign_Selected(TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowFentelinDesign());	
			
			AddSelectedItem(ble.Design);
			AddSelectedItems(tableInfoCollectionTreeView.CheckedItems);
		}


		//
		// TabPageIBANTable
		//
		private void tabPageIBANTable_BeforeFirstSelection(TabControl tabControl, TabControlPage tabControlPage)
		{
      // The IBAN rows are paged and searchable.
      IBANTableTreeView.Nodes.ShowSeekControl();
      IBANTableTreeView.Nodes.AllowPaging();
  
      IBANTableTreeView.Nodes.Columns.Name = cszIBANTableColumns;

      // Without an IBAN table the first selection is marked failed and nothing is subscribed.
      if (ble.IBANTable == null)
      {
        tabControlPage.SetFirstSelectionFailed();
        return;
      }
        

			// Headers follow the columns of the IBAN table's table info.
			FollowColumns(IBANTableTreeView.Nodes, ble.IBANTable.TableInfo);

			foreach (BLEItemFentelinMapping mapping in ble.IBANTable)
			{
				AddIBAN(mapping);
			}
			ble.IBANTable.ItemAdded +=new MibeVio.Types.ItemAddedHandler(IBANAdded);

			// A deleted IBAN table clears the headers and resets the first selection, so the next
			// selection runs this handler again.
			ble.IBANTable.Deleted +=new MibeVio.Types.DeletedHandler(IBANTable_Deleted);
		}

		private void IBANTable_Deleted(IBLEItem item)
		{
			IBANTableTreeView.Nodes.Columns.Clear();
			tabPageIBANTable.ResetFirstSelection();
		}

		public void IBANAdded(IBLEItem owner, IBLEItem item)
		{
			AddIBAN((BLEItemFentelinMapping)item);
		}

		private void AddIBAN(BLEItemFentelinMapping mapping)
		{
			// One row per mapping, without an expander, with one cell per field value in field
			// order.
			BLEItemTreeNode node = new BLEItemTreeNode(mapping);
			node.HidePlusMinus();

			foreach (BLEItemFentelinField field in mapping.Fields)
			{
				node.Properties.Add(new BLEItemTreeNodeProperty(field.Value));
			}

			// Changes of the mapping's fields update its cells through
			// nodeMapping_ItemStateChanged.
			node.ItemStateChanged +=new ItemStateChangedHandler(nodeMapping_ItemStateChanged);

			IBANTableTreeView.Nodes.Add(node);
		}

		private void tabPageIBANTable_Selected(TabControl tabControl, TabControlPage tabControlPage)
		{
			Refresh(new WorkingWindowFentelinIBANTable());	
			
			AddSelectedItem(ble.IBANTable);
			AddSelectedItems(IBANTableTreeView.CheckedItems);
		}

		private void nodeTableInfo_BeforeFirstExpand(BLEItemTreeNode nodeTableInfo)
		{
			// Expanding a table info lists its columns: name in bold, then the type text.
			BLEItemFentelinTableInfo table = (BLEItemFentelinTableInfo)nodeTableInfo.Item;

			nodeTableInfo.Nodes.Columns.Name = cszTableInfoColumns;
			nodeTableInfo.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeTableInfo.Nodes.Columns, cszPropertyColumn, fontName, 200));
			nodeTableInfo.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeTableInfo.Nodes.Columns, cszPropertyColumnType, fontAttribute, 300));
			nodeTableInfo.Nodes.Columns.Show();

			foreach (BLEItemFentelinColumn column in table)
			{
				AddColumn(nodeTableInfo, column);
			}
			// Columns added to the table info later are appended through this event.
			nodeTableInfo.SubItemAdded +=new NodeSubItemAddedHandler(nodeTableInfo_ColumnAdded);
		}

		private void nodeTable_BeforeFirstExpand(BLEItemTreeNode nodeTable)
		{
			BLEItemFentelinTable table = (BLEItemFentelinTable)nodeTable.Item;
			
      // Mapping rows are paged; their headers come from the table's table info.
      nodeTable.Nodes.AllowPaging();

			nodeTable.Nodes.Columns.Name = cszTableColumns;			
			FollowColumns(nodeTable.Nodes, table.TableInfo);
			nodeTable.Nodes.ShowSeekControl();

			foreach (BLEItemFentelinMapping mapping in table)
			{
				AddMapping(nodeTable, mapping);
			}
			nodeTable.SubItemAdded +=new NodeSubItemAddedHandler(nodeTable_SubItemAdded);
		}

		// The headers follow the table's columns: a column added or deleted later shows them anew
		private void FollowColumns(BLEItemTreeNodes nodes, BLEItemFentelinTableInfo tableInfo)
		{
			ShowColumnHeaders(nodes, tableInfo);
			// Both handlers capture nodes and tableInfo, so each tree keeps following the table
			// info it was built for.
			tableInfo.ItemAdded += new MibeVio.Types.ItemAddedHandler(delegate(IBLEItem owner, IBLEItem item) { ShowColumnHeaders(nodes, tableInfo); });
			tableInfo.ItemRemoved += new MibeVio.Types.ItemRemovedHandler(delegate(IBLEItem owner, IBLEItem item) { ShowColumnHeaders(nodes, tableInfo); });
		}

		private void ShowColumnHeaders(BLEItemTreeNodes nodes, BLEItemFentelinTableInfo tableInfo)
		{
			// Cleared first so that a rebuild does not duplicate headers; a table info with three
			// columns gives three headers, each 200 wide.
			nodes.Columns.Clear();
			foreach (BLEItemFentelinColumn column in tableInfo)
			{
				AddColumnHeader(nodes, column);
			}
			nodes.Columns.Show();
		}

		// A rename of the column renames its header, by which the mappings' cells are found
		private void AddColumnHeader(BLEItemTreeNodes nodes, BLEItemFentelinColumn column)
		{
			// The header takes its name from the column's Name property.
			BLEItemTreeNodeColumnHeader header = new BLEItemTreeNodeColumnHeader(nodes.Columns, column.Name, fontAttribute, 200);
			nodes.Columns.Add(header);
			column.Name.PropertyChanged += new PropertyChangedHandler(delegate(BLEItemProperty name) { header.Name = name; });
		}

		public void TableInfoAdded(IBLEItem owner, IBLEItem item)
		{
			AddTableInfo((BLEItemFentelinTableInfo)item);
		}
    
		private void AddTableInfo(BLEItemFentelinTableInfo table)
		{
			// Two cells, name and description; the columns are listed only on first expansion.
			BLEItemTreeNode node = new BLEItemTreeNode(table);
			node.Properties.Add(new BLEItemTreeNodeProperty(table.Name));
			node.Properties.Add(new BLEItemTreeNodeProperty(table.Description));

			node.BeforeFirstExpand +=new BeforeFirstExpandHandler(nodeTableInfo_BeforeFirstExpand);

			tableInfoCollectionTreeView.Nodes.Add(node);
		}
		
		private void node_CheckedChanged(BLEItemTreeNode control)
		{
			// Passes the node's item and its new checked state to ToggleSelectedItem.
			ToggleSelectedItem(control.Item, control.Checked);
		}

		private void tabPageDesign_SizeChanged(object sender, EventArgs e)
		{
			// Width follows the tab control, height the page less treeViewTop: a page 400 high
			// gives a tree 390 high.
			tableInfoCollectionTreeView.Width = tabControl.Width;
			tableInfoCollectionTreeView.Height = tabPageDesign.Height - treeViewTop;
		}

		public void TableAdded(IBLEItem owner, IBLEItem item)
		{
			AddTable((BLEItemFentelinTable)item);
		}
    
		private void AddTable(BLEItemFentelinTable table)
		{
			BLEItemTreeNode node = new BLEItemTreeNode(table);
			node.Properties.Add(new BLEItemTreeNodeProperty(table.Name));
			node.Properties.Add(new BLEItemTreeNodeProperty(table.Description));

			node.BeforeFirstExpand +=new BeforeFirstExpandHandler(nodeTable_BeforeFirstExpand);

			tableCollectionTreeView.Nodes.Add(node);
		}

		private void tabPageOpen_SizeChanged(object sender, EventArgs e)
		{
			tableCollectionTreeView.Width = tabControl.Width;
			tableCollectionTreeView.Height = tabPageOpen.Height - treeViewTop;
		}

		/// <summary>
		/// Prefix of the keys whose texts name column types; the key is this prefix plus the
		/// ColumnType's ToString.
		/// </summary>
		private string columnTypePrefix = "ColumnType.";

		private void AddColumn(BLEItemTreeNode nodeTableInfo, BLEItemFentelinColumn column)
		{
			BLEItemTreeNode node = new BLEItemTreeNode(column);
			node.HidePlusMinus();
			node.Properties.Add(new BLEItemTreeNodeProperty(column.Name));
			
			string s = columnTypePrefix + column.ColumnType.ToString();
			// The second cell shows the text GetString returns for that key, not the raw enum
			// name.
			string csz = GetString(s);
			node.Properties.Add(new BLEItemTreeNodeProperty(csz));

			nodeTableInfo.Nodes.Add(node);
		}
		
		public void nodeTableInfo_ColumnAdded(BLEItemTreeNode nodeTableInfo, IBLEItem item)
		{
			AddColumn(nodeTableInfo, (BLEItemFentelinColumn)item);
		}

		private void AddMapping(BLEItemTreeNode node, BLEItemFentelinMapping mapping)
		{
			BLEItemTreeNode nodeMapping = new BLEItemTreeNode(mapping);
			nodeMapping.HidePlusMinus();

			foreach (BLEItemFentelinField field in mapping.Fields)
			{
				nodeMapping.Properties.Add(new BLEItemTreeNodeProperty(field.Value));
			}

			nodeMapping.ItemStateChanged +=new ItemStateChangedHandler(nodeMapping_ItemStateChanged);

			node.Nodes.Add(nodeMapping);
		}

		public void nodeMapping_ItemStateChanged(BLEItemTreeNode nodeMapping, IBLEItem item)
		{
			BLEItemFentelinMapping mapping = (BLEItemFentelinMapping)item;

			// Only these three states change the cells; any other state leaves the row as it is.
			if(mapping.State == (int)MappingState.ValueChanged) 
			{
				// Puede ser que en el registro se haya cambiado más de un campo!, (FieldValue devuelve siempre el último campo que se cambia).
				foreach(BLEItemFentelinField field in mapping.Fields)
				{
					// Every cell is rewritten, found by its column name, as more than one field
					// may have changed.
					nodeMapping.Properties[field.ColumnName].Text = field.Value;
				}
			}
			else if(mapping.State == (int)MappingState.FieldAdded) 
			{
				// The added field is taken as the last one in Fields: with four fields it is index
				// 3, and its value becomes a new last cell.
				int i = mapping.Fields.GetLength(0) - 1;
				BLEItemFentelinField field = mapping.Fields[i];

				  nodeMapping.Properties.Add(new BLEItemTreeNodeProperty(field.Value));
				nodeMapping.ShowProperties();
			}
			else if(mapping.State == (int)MappingState.FieldRemoved) 
			{
				// The removed field comes from FieldRemoved, as it is no longer in Fields.
				BLEItemFentelinField field = mapping.FieldRemoved;

				// The cell's control is disposed before the cell is removed by column name, then
				// the row is laid out again.
				nodeMapping.Properties[field.ColumnName].Control.Dispose();
				  nodeMapping.Properties.Remove(field.ColumnName);
				nodeMapping.ShowProperties();
			}
		}

		public void nodeTable_SubItemAdded(BLEItemTreeNode nodeTable, IBLEItem item)
		{
			// A mapping added to the table is appended under that table's node.
			AddMapping(nodeTable, (BLEItemFentelinMapping)item);
		}
	}
}
