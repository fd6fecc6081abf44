/*
 * Routes menu entries to module windows, and builds the Environment and Home windows. Most classes
 * here only forward GetInstance, and sometimes DeleteInstance, to a shared module window, so
 * several menu entries open the same window object. WorkingWindowEnvironment is created once and
 * reused: its licence columns and rows are built the first time the licence tab is selected, each
 * licence's feature rows the first time that row is expanded, and licences added later arrive
 * through ItemAdded. The Licenses and Log entries pick a tab by name on that shared instance.
 * WorkingWindowHome is built new on every call; OnLoad splits the modules over two navigation bars
 * and fills each group with the views the logged user may open.
 */
using System;
using System.Drawing;

using MibeVio.Types;
using MibeVio.Environment;
using fenvatec.xcsmcControls;
using fenvatec.seltatraControls;

namespace fenvatec.WorkingWindow
{
	// Environment

	// Links
	public class WorkingWindowDatabaseDataLinksGroups
	{
		/// <summary>
		/// Returns whatever WorkingWindowDatabase.GetInstance returns; the NTAccounts and Log
		/// entries below do the same, so all three menu entries share one window and none of them
		/// selects a page in it.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowDatabase.GetInstance();
		}
	}

	// Users
	public class WorkingWindowDatabaseNTAccounts
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowDatabase.GetInstance();
		}
	}

	// Log
	public class WorkingWindowDatabaseLog
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowDatabase.GetInstance();
		}
	}

	public class WorkingWindowEnvironment : fenvatec.WorkingWindow.WorkingWindow, IWorkingWindow
	{
		/// <summary>
		/// Used as the Name of the licence page in InitializeComponent, which is how SelectTabPage
		/// finds that page.
		/// </summary>
		public const string cszTabControlPageLicenses = "tabControlPageLicenses";
		public const string cszTabControlPageLog = "tabControlPageLogFenvatec";

		/// <summary>
		/// Applied in the constructor after InitializeComponent, which first sets both tree heights
		/// to 0.
		/// </summary>
		private const int ItemHeight = 18;
		private const int ItemControlHeight = 15;

		/// <summary>
		/// Column header keys; their order in tabControlPageLicenses_BeforeFirstSelection must
		/// match the order of properties added in AddLicense.
		/// </summary>
		private const string cszPropertyName = "name";
		private const string cszPropertyCustomer = "Customer";
		private const string cszPropertyKey = "Key";
		private const string cszPropertyFeature = "Feature";
		private const string cszPropertyValue = "Value";
		private const string cszPropertyDate = "Date";
		private const string cszLicensesColumns = "LicensesColumns";
		private const string cszLicenseColumns = "LicenseColumns";

		private Font fontName;
		private Font fontAttribute;

		private System.ComponentModel.IContainer components;
		private WorkingWindowTitle workingWindowTitle;
		private fenvatec.Controls.TabControl tabControl;
		private fenvatec.Controls.TabControlPage tabControlPageLicenses;
		private MibeVio.Environment.BLEEnvironment ble;
		private fenvatec.xcsmcControls.BLEItemTreeView treeViewLicenses;

		/// <summary>
		/// Filled by the first GetInstance call and never cleared here, so tab choice and tree
		/// contents carry over between openings.
		/// </summary>
		private static WorkingWindowEnvironment instance;

		public WorkingWindowEnvironment()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Fetched once; this same object feeds the title in OnLoad, the licence rows and the
			// selection.
			ble = global::MibeVio.Environment.BLEEnvironment.GetInstance();

			//
			// Assegno alcuni stili comuni standard
			//

			fontName = new Font("Verdana", 8.25f, FontStyle.Bold,   GraphicsUnit.Point, 0);
			fontAttribute = new Font("Verdana", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

			//
			// Gestisco eventi di apertura lazy tabpage
			//

			tabControlPageLicenses.BeforeFirstSelection += new fenvatec.Controls.BeforeFirstSelectionHandler(this.tabControlPageLicenses_BeforeFirstSelection);
			// BeforeFirstSelection runs once to build the tree, while Selected runs on every
			// selection to reset the selection list.
			tabControlPageLicenses.Selected += new fenvatec.Controls.SelectedHandler(this.tabControlPageLicenses_Selected);

			//
			//	Ottimizzo velocità di caricamento per treeViewLicenses
			treeViewLicenses.ItemHeight = ItemHeight;
			treeViewLicenses.ItemControlHeight = ItemControlHeight;

			// Checking or unchecking any row, licence or feature, toggles that row's item in the
			// window's selection.
			treeViewLicenses.CheckedChanged += new CheckedChangedHandler(node_CheckedChanged);
		}

		public static WorkingWindowEnvironment GetInstance()
		{
			// Created lazily on first use, so the tree and its event wiring are set up only once.
			if (instance == null)
			{
				instance = new WorkingWindowEnvironment();
			}

			return instance;
		}

		protected override MibeVio.Types.BLE OnLoad()
		{
			// Binds the title to the environment object and hands it back as the window's loaded
			// item.
			workingWindowTitle.BLE = ble;

			return ble;
		}

		/// <summary>
		/// Empty: shortcuts opened into this window do nothing extra, and tabs are chosen through
		/// SelectTabPage instead.
		/// </summary>
		protected override void OnLoadBLEView(MibeVio.Types.BLEShortcut shortcut)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowEnvironment));
			this.workingWindowTitle = new WorkingWindowTitle();
			this.tabControl = new fenvatec.Controls.TabControl();
			this.tabControlPageLicenses = new fenvatec.Controls.TabControlPage();
			this.treeViewLicenses = new fenvatec.xcsmcControls.BLEItemTreeView();
			this.tabControlPageLicenses.SuspendLayout();
			this.SuspendLayout();
			// 
			// workingWindowTitle
			// 
			this.workingWindowTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.workingWindowTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.workingWindowTitle.Image = ((System.Drawing.Image)(resources.GetObject("workingWindowTitle.Image")));
			this.workingWindowTitle.Location = new System.Drawing.Point(0, 0);
			this.workingWindowTitle.Name = "workingWindowTitle";
			this.workingWindowTitle.Size = new System.Drawing.Size(544, 32);
			this.workingWindowTitle.TabIndex = 0;
			this.workingWindowTitle.Title = "Environment";
			// 
			// tabControl
			// 
			this.tabControl.BackColor = System.Drawing.SystemColors.Window;
			this.tabControl.CurrentPage = null;
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 32);
			this.tabControl.Name = "tabControl";
			this.tabControl.Size = new System.Drawing.Size(544, 336);
			this.tabControl.TabIndex = 1;
			this.tabControl.TabPages.AddRange(new System.Windows.Forms.Control[] {
			this.tabControlPageLicenses});
			// 
			// tabControlPageLicenses
			// 
			this.tabControlPageLicenses.AutoScroll = true;
			this.tabControlPageLicenses.Caption = "Licenses";
			this.tabControlPageLicenses.Controls.Add(this.treeViewLicenses);
			this.tabControlPageLicenses.Location = new System.Drawing.Point(0, 0);
			this.tabControlPageLicenses.Name = cszTabControlPageLicenses;
			this.tabControlPageLicenses.Size = new System.Drawing.Size(534, 280);
			this.tabControlPageLicenses.TabIndex = 0;
			// 
			// treeViewLicenses
			// 
			this.treeViewLicenses.BackColor = System.Drawing.SystemColors.Window;
			this.treeViewLicenses.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewLicenses.ItemControlHeight = 0;
			this.treeViewLicenses.ItemHeight = 0;
			this.treeViewLicenses.Location = new System.Drawing.Point(0, 0);
			this.treeViewLicenses.Name = "treeViewLicenses";
			this.treeViewLicenses.Size = new System.Drawing.Size(534, 280);
			this.treeViewLicenses.TabIndex = 0;
			// 
			// WorkingWindowEnvironment
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.workingWindowTitle);
			this.Name = "WorkingWindowEnvironment";
			this.Size = new System.Drawing.Size(544, 368);
			this.tabControlPageLicenses.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Matches on the page Name, for example "tabControlPageLicenses".
		/// </summary>
		public void SelectTabPage(string name)
		{
			tabControl.SelectTabPage(name);
		}

		void node_CheckedChanged(BLEItemTreeNode control)
		{
			// control.Item is the licence or feature that was given to the node's constructor.
			ToggleSelectedItem(control.Item, control.Checked);
		}

		void tabControlPageLicenses_Selected(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Each selection passes a new WorkingWindowEnvironmentLicenses object to Refresh, then
			// adds the whole licence collection and every currently checked row to the selection.
			Refresh(new WorkingWindowEnvironmentLicenses());
			AddSelectedItem(ble.Licenses);
			AddSelectedItems(treeViewLicenses.CheckedItems);
		}

		void tabControlPageLicenses_BeforeFirstSelection(fenvatec.Controls.TabControl tabControl, fenvatec.Controls.TabControlPage tabControlPage)
		{
			// Four columns, 200, 100, 200 and 400 wide, in the order name, customer, date, key;
			// AddLicense adds its four properties in that same order.
			treeViewLicenses.Nodes.Columns.Name = cszLicensesColumns;
			treeViewLicenses.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(treeViewLicenses.Nodes.Columns, cszPropertyName,     fontName,      200));
			treeViewLicenses.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(treeViewLicenses.Nodes.Columns, cszPropertyCustomer, fontAttribute, 100));
			treeViewLicenses.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(treeViewLicenses.Nodes.Columns, cszPropertyDate,     fontAttribute, 200));
			treeViewLicenses.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(treeViewLicenses.Nodes.Columns, cszPropertyKey,      fontAttribute, 400));
			treeViewLicenses.Nodes.Columns.Show();

			foreach (BLEEnvironmentLicense license in ble.Licenses)
			{
				AddLicense(license);
			}

			// Subscribed only after the loop, so each licence already in the list is added once,
			// and later ones come through Licenses_ItemAdded.
			ble.Licenses.ItemAdded += new ItemAddedHandler(this.Licenses_ItemAdded);
		}

		public void Licenses_ItemAdded(MibeVio.Types.IBLEItem owner, IBLEItem item)
		{
			// Casts without a check, so an item that is not a BLEEnvironmentLicense throws
			// InvalidCastException.
			AddLicense((BLEEnvironmentLicense)item);
		}

		private void AddLicense(BLEEnvironmentLicense license)
		{
			// The node keeps the licence as its Item, which nodeLicense_BeforeFirstExpand and
			// node_CheckedChanged read back.
			BLEItemTreeNode node = new BLEItemTreeNode(license);

            ResourceManager resman = new ResourceManager();
            // The product is shown through a resource key built from a prefix; a Product of "Pay"
            // looks up "License.Pay".
            string csProductTranslated = resman.GetString("License." + license.Product);
			BLEItemTreeNodeProperty nodeProperty = new BLEItemTreeNodeProperty(csProductTranslated);

            node.Properties.Add(nodeProperty);
			node.Properties.Add(new BLEItemTreeNodeProperty(license.CustomerName));
			node.Properties.Add(new BLEItemTreeNodeProperty(license.ExpirationDate));
			node.Properties.Add(new BLEItemTreeNodeProperty(license.ShortSerial));

			// Feature rows are built only when the licence is first expanded, not when the licence
			// row is added.
			node.BeforeFirstExpand += new BeforeFirstExpandHandler(this.nodeLicense_BeforeFirstExpand);

			treeViewLicenses.Nodes.Add(node);
		}

		private void nodeLicense_BeforeFirstExpand(BLEItemTreeNode nodeLicense)
		{
			// The licence is enumerated directly to yield its features.
			BLEEnvironmentLicense license = (BLEEnvironmentLicense)nodeLicense.Item;

			//
			//	Aggiungo i nodi
			//

			nodeLicense.Nodes.Columns.Name = cszLicenseColumns;
			// Kept in a variable so the child rows can be sorted by it once they are all added.
			BLEItemTreeNodeColumnHeader columnFeature = new BLEItemTreeNodeColumnHeader(nodeLicense.Nodes.Columns, cszPropertyFeature, fontAttribute, 500);
			nodeLicense.Nodes.Columns.Add(columnFeature);
			nodeLicense.Nodes.Columns.Add(new BLEItemTreeNodeColumnHeader(nodeLicense.Nodes.Columns, cszPropertyValue,   fontAttribute, 100));
			nodeLicense.Nodes.Columns.Show();

			foreach (BLEEnvironmentLicenseFeature feature in license)
			{
				AddFeature(nodeLicense, feature);
			}

			// Sorts after the loop so feature rows appear ordered by their text, whatever order
			// the licence yields them in.
			nodeLicense.Nodes.SortByColumn(columnFeature);
		}

		private void AddFeature(BLEItemTreeNode nodeLicense, BLEEnvironmentLicenseFeature feature)
		{
			BLEItemTreeNode node = new BLEItemTreeNode(feature);
			// Features are leaves, so their expand marker is hidden.
			node.HidePlusMinus();
			node.Properties.Add(new BLEItemTreeNodeProperty(feature.Text));
			node.Properties.Add(new BLEItemTreeNodeProperty(feature.Value));

			nodeLicense.Nodes.Add(node);
		}
	}

	// Licenses
	public class WorkingWindowEnvironmentLicenses
	{
		/// <summary>
		/// Returns the shared Environment window after switching it to the page named
		/// "tabControlPageLicenses", the same text as cszTabControlPageLicenses.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			WorkingWindowEnvironment workingWindowEnvironmentInstance = WorkingWindowEnvironment.GetInstance();
			WorkingWindowEnvironmentLicenses.SelectTabPage(workingWindowEnvironmentInstance);

			return workingWindowEnvironmentInstance;
		}

		private static void SelectTabPage(WorkingWindowEnvironment workingWindowEnvironmentInstance)
		{
			workingWindowEnvironmentInstance.SelectTabPage("tabControlPageLicenses");
		}
	}

	// Log
	public class WorkingWindowEnvironmentLogXcsmc
	{
		/// <summary>
		/// Same pattern as the Licenses entry, but selects "tabControlPageLogFenvatec", the text of
		/// cszTabControlPageLog.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			WorkingWindowEnvironment workingWindowEnvironmentInstance = WorkingWindowEnvironment.GetInstance();
			WorkingWindowEnvironmentLogXcsmc.SelectTabPage(workingWindowEnvironmentInstance);

			return workingWindowEnvironmentInstance;
		}

		private static void SelectTabPage(WorkingWindowEnvironment workingWindowEnvironmentInstance)
		{
			workingWindowEnvironmentInstance.SelectTabPage("tabControlPageLogFenvatec");
		}
	}

	// FMT API

	// Family
	public class WorkingWindowFMTAPIFamilies
	{
		/// <summary>
		/// Families, Formats, Products and Setting all forward to WorkingWindowFMTAPI, so
		/// DeleteInstance from any of the first three discards the window that all four share.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFMTAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowFMTAPI.DeleteInstance();
		}
	}

	// Format
	public class WorkingWindowFMTAPIFormats
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFMTAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowFMTAPI.DeleteInstance();
		}
	}

	// Product
	public class WorkingWindowFMTAPIProducts
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFMTAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowFMTAPI.DeleteInstance();
		}
	}

	// Setting
	public class WorkingWindowFMTAPISetting
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFMTAPI.GetInstance();
		}
	}

	// Home

	public class WorkingWindowHome : WorkingWindow, IWorkingWindow
	{
		private System.Collections.ArrayList BLESummaries;
		private WorkingWindowTitle workingWindowTitle;
		private const string cszWorkingWindowHome = "WorkingWindowHome";
		private System.Collections.Hashtable htMenus;
		private DevExpress.XtraNavBar.NavBarControl navBarControl1;
		private DevExpress.XtraNavBar.NavBarControl navBarControl2;
		/// <summary>
		/// True while OnLoad runs, so BLESummary_Resized skips its layout pass during the rebuild.
		/// </summary>
		private bool loadInProgress;

		public WorkingWindowHome()
		{
			InitializeComponent();

			this.BLESummaries = new System.Collections.ArrayList();
			this.htMenus = new System.Collections.Hashtable();
		}

		/// <summary>
		/// Unlike the Environment window, a new Home window is made on every call.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			return new WorkingWindowHome();
		}

		private void BLESummary_Resized(object sender, System.EventArgs e)
		{
			if (!this.loadInProgress)
			{
				// Places the first half of the list top to bottom under the title, then starts
				// again at the title height for the rest. With 4 items, iCount reaches 3 on the
				// second item, which is more than 4/2, so iTop resets and iCount becomes -4; that
				// value never goes above 2 again, so the reset happens only once.
				int iTop = this.workingWindowTitle.Height;
				int iCount = 1;

				foreach (frmMenu BLESummary in this.BLESummaries)
				{
					BLESummary.Top = iTop;
					iTop += BLESummary.Height;
					
					// Devo unger un po' sto controllo, me vene 'na schifezza se lascio così!
					if (++iCount > (this.BLESummaries.Count)/2)
					{
						iTop = this.workingWindowTitle.Height;
						iCount = - this.BLESummaries.Count;
					}
				}
			}
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WorkingWindowHome));
			this.workingWindowTitle = new WorkingWindowTitle();
			this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
			this.navBarControl2 = new DevExpress.XtraNavBar.NavBarControl();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).BeginInit();
			this.SuspendLayout();
			// 
			// workingWindowTitle
			// 
			this.workingWindowTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(239)))), ((int)(((byte)(243)))));
			this.workingWindowTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.workingWindowTitle.Image = ((System.Drawing.Image)(resources.GetObject("workingWindowTitle.Image")));
			this.workingWindowTitle.Location = new System.Drawing.Point(0, 0);
			this.workingWindowTitle.Name = "workingWindowTitle";
			this.workingWindowTitle.Size = new System.Drawing.Size(600, 36);
			this.workingWindowTitle.TabIndex = 0;
			this.workingWindowTitle.Title = "Home";
			// 
			// navBarControl1
			// 
			this.navBarControl1.ActiveGroup = null;
			this.navBarControl1.Appearance.Background.BackColor = System.Drawing.Color.White;
			this.navBarControl1.Appearance.Background.Options.UseBackColor = true;
			this.navBarControl1.Appearance.GroupHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
			this.navBarControl1.Appearance.GroupHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.navBarControl1.Appearance.GroupHeader.ForeColor = System.Drawing.Color.White;
			this.navBarControl1.Appearance.GroupHeader.Options.UseBackColor = true;
			this.navBarControl1.Appearance.GroupHeader.Options.UseFont = true;
			this.navBarControl1.Appearance.GroupHeader.Options.UseForeColor = true;
			this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.navBarControl1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.navBarControl1.Location = new System.Drawing.Point(0, 36);
			this.navBarControl1.Name = "navBarControl1";
			this.navBarControl1.Size = new System.Drawing.Size(300, 436);
			this.navBarControl1.TabIndex = 2;
			this.navBarControl1.Text = "navBarControl1";
			this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.ExplorerBarViewInfoRegistrator();
			// 
			// navBarControl2
			// 
			this.navBarControl2.ActiveGroup = null;
			this.navBarControl2.Appearance.Background.BackColor = System.Drawing.Color.White;
			this.navBarControl2.Appearance.Background.Options.UseBackColor = true;
			this.navBarControl2.Appearance.GroupHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
			this.navBarControl2.Appearance.GroupHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
			this.navBarControl2.Appearance.GroupHeader.ForeColor = System.Drawing.Color.White;
			this.navBarControl2.Appearance.GroupHeader.Options.UseBackColor = true;
			this.navBarControl2.Appearance.GroupHeader.Options.UseFont = true;
			this.navBarControl2.Appearance.GroupHeader.Options.UseForeColor = true;
			this.navBarControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.navBarControl2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.navBarControl2.Location = new System.Drawing.Point(300, 36);
			this.navBarControl2.Name = "navBarControl2";
			this.navBarControl2.Size = new System.Drawing.Size(300, 436);
			this.navBarControl2.TabIndex = 3;
			this.navBarControl2.Text = "navBarControl2";
			this.navBarControl2.View = new DevExpress.XtraNavBar.ViewInfo.ExplorerBarViewInfoRegistrator();
			// 
			// WorkingWindowHome
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.navBarControl2);
			this.Controls.Add(this.navBarControl1);
			this.Controls.Add(this.workingWindowTitle);
			this.Name = "WorkingWindowHome";
			this.Size = new System.Drawing.Size(600, 472);
			this.Resize += new System.EventHandler(this.WorkingWindowHome_Resize);
			((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.navBarControl2)).EndInit();
			this.ResumeLayout(false);

		}

		private void BLESummary_ShortcutClicked(object sender, System.EventArgs e)
		{
			// The sender must be the clicked BLEShortcut, or the cast throws.
			CloseWorkingWindow((BLEShortcut) sender);
		}

		/// <summary>
		/// Half the window width, the same split that WorkingWindowHome_Resize gives
		/// navBarControl1.
		/// </summary>
		public int BLESummaryWidth
		{
			get
			{
				return this.Width / 2;
			}
		}

		private int MenuTop
		{
			get
			{
				return this.workingWindowTitle.Height;
			}
		}

		protected override MibeVio.Types.BLE OnLoad()
		{
			this.loadInProgress = true;
			// The main form's navigation bar stays collapsed while Home is shown;
			// CloseWorkingWindow expands it again.
			frmMain frmMain = frmMain.GetInstance();
			frmMain.CollapseNavigationBar();

			ResourceManager resman = new ResourceManager();

			GarteRia.LoggedUser loggedUser = GarteRia.LoggedUser.GetInstance();

			DevExpress.XtraNavBar.NavBarControl[] fenvatecNavBarControls = {this.navBarControl1, this.navBarControl2 };

			// 1) Data preparation
			this.SuspendLayout();
			foreach (DevExpress.XtraNavBar.NavBarControl navBarControl in fenvatecNavBarControls)
			{
				// Groups are cleared so a repeated load does not duplicate them; BeginInit batches
				// the updates until EndInit below.
				navBarControl.Groups.Clear();
				navBarControl.BeginInit();
			}
			   
			int iCount = 0;
			// iSplit is half the module count rounded up, so iCount/iSplit picks the left bar for
			// the first half and the right bar for the rest. With 5 modules iSplit is 3: items 0
			// to 2 go to bar 0 and items 3 and 4 to bar 1. With 0 modules the loop never runs, so
			// there is no division by zero.
			int iSplit = (this.MibeVio.Count + 1) / 2;
			foreach (System.Collections.DictionaryEntry entry in this.MibeVio)
			{
				MibeVio.Types.IBLE ble = (MibeVio.Types.IBLE) entry.Value;

				DevExpress.XtraNavBar.NavBarGroup group = new DevExpress.XtraNavBar.NavBarGroup();
				group.Expanded = true;
				group.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
				group.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
				group.Appearance.ForeColor = System.Drawing.Color.White;
				// The group caption is the resource text stored under the module's Key.
				group.Caption = resman.GetString(ble.Key);
			
				DevExpress.XtraNavBar.NavBarControl navBarControl = fenvatecNavBarControls[iCount++/iSplit];

				navBarControl.Groups.Add(group);

				// Wraps the group so its shortcut clicks reach BLESummary_ShortcutClicked.
				fenvatec.xcsmcControls.NavBarGroup v = new fenvatec.xcsmcControls.NavBarGroup(navBarControl, group);
				v.ShortcutClicked += new System.EventHandler(this.BLESummary_ShortcutClicked);

				// Any exception from CheckAvailability or GetAllowedViews is swallowed, so the
				// group keeps its header and whatever shortcuts were added before the throw,
				// possibly none.
				try
				{
					ble.CheckAvailability();

					foreach (MibeVio.Types.BLEView view in loggedUser.GetAllowedViews(ble))
					{
						v.AddShortcut(new MibeVio.Types.BLEShortcut(view.Name));
					}
				}
				catch (System.Exception)
				{
				}
			}

			foreach (DevExpress.XtraNavBar.NavBarControl navBarControl in fenvatecNavBarControls)
			{
				navBarControl.EndInit();
			}

			this.ResumeLayout();

			this.loadInProgress = false;
			
			// Returns null, unlike the Environment window, which returns its environment object.
			return null;
		}

		private void WorkingWindowHome_Resize(object sender, System.EventArgs e)
		{
			// Only the left bar is sized here; the right bar is docked Fill and takes the rest of
			// the width.
			this.navBarControl1.Width = this.Width / 2;
		}

		protected override void CloseWorkingWindow(MibeVio.Types.BLEShortcut shortcut)
		{
			frmMain frmMain = frmMain.GetInstance();
			// Expands the navigation bar again before the base class handles the shortcut.
			frmMain.ExpandNavigationBar();
			
			base.CloseWorkingWindow(shortcut);
		}
	}

	// Design
	public class WorkingWindowFentelinDesign
	{
		/// <summary>
		/// Design, IBANTable and Open all forward to WorkingWindowFentelin, so DeleteInstance from
		/// Design or IBANTable discards the window shared by all three.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFentelin.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowFentelin.DeleteInstance();
		}
	}

	// BBAN table
	public class WorkingWindowFentelinIBANTable
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFentelin.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowFentelin.DeleteInstance();
		}
	}

	// Open
	public class WorkingWindowFentelinOpen
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowFentelin.GetInstance();
		}
	}

	// UMAPI Profiles
	public class WorkingWindowUMAPIProfiles
	{
		/// <summary>
		/// All four UMAPI entries forward to WorkingWindowUMAPI; a DeleteInstance from any of them
		/// discards the window they share.
		/// </summary>
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	// Setting
	public class WorkingWindowUMAPISetting
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	// UMAPI Sites
	public class WorkingWindowUMAPISites
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}

	// UMAPI Users
	public class WorkingWindowUMAPIUsers
	{
		public static WorkingWindow GetInstance()
		{
			return WorkingWindowUMAPI.GetInstance();
		}

		public static void DeleteInstance()
		{
			WorkingWindowUMAPI.DeleteInstance();
		}
	}
}
