/*
 * Shows the storage units of database connections in an editable vertical grid, writes grid edits
 * back into the unit objects, and tests administrator (DBA) and owner (DBO) logins. It runs in one
 * of two modes. In the first, Initialize stores one DatabaseProperties and OnEnter rebuilds a flat
 * grid from it. In the second, the Datalink or Workgroup setter builds a nested grid at once
 * through GridAddDataLink, and databaseProperties stays null. Every editor row's Tag holds the
 * LogicalUnit it edits and its FieldName holds the property name, which is how the validation
 * handler finds where to write each value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using MibeVio.Database;
using MibeVio.Types;
using UMAPILib;
using GarteRia;
using System.Resources;
// usefull for UMAPI
using AdminUserDefaults = UMAPILib.AdminDefaults.UserDefaults;
using MibeVio.Environment;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Descrizione di riepilogo per StepCheckDatabases.
	/// </summary>
	public class StepCheckDatabases : Step
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraVerticalGrid.VGridControl vGridControlTablespaces;
		private System.Windows.Forms.Label labelWizardWorkgroup;
		private System.Windows.Forms.Label labelWizardDatalink;
		/// <summary>
		/// One logger per class; GetCurrentMethod().DeclaringType resolves to StepCheckDatabases.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The designer text of each label is kept here as a composite format, because the setters
		/// overwrite the label Text and must re-format from the original on every assignment.
		/// </summary>
		private string labelWizardWorkgroupFormat;
		private string labelWizardDatalinkFormat;
		/// <summary>
		/// workgroup and datalink feed the nested grid and the connection tests; databaseProperties
		/// and databaseFactory feed the flat grid. Validation picks its branch only by whether
		/// databaseProperties is null.
		/// </summary>
		private BLEItemDataLinksGroup workgroup = null;
		private BLEItemDataLink datalink = null;
		private DatabaseProperties databaseProperties = null;
		private DatabaseFactory databaseFactory = null;

		public StepCheckDatabases()
		{
			//
			// Necessario per il supporto della finestra di progettazione
			//
			InitializeComponent();

			// Read before any setter replaces the Text; the text is later used as the format in
			// string.Format with one argument.
			labelWizardWorkgroupFormat = labelWizardWorkgroup.Text;
			labelWizardDatalinkFormat = labelWizardDatalink.Text;
		}

		/// <summary> 
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard dispose pattern: designer components are released only on an explicit
			// Dispose, never from the finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione componenti
		/// <summary> 
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepCheckDatabases));
            this.labelWizardWorkgroup = new System.Windows.Forms.Label();
            this.vGridControlTablespaces = new DevExpress.XtraVerticalGrid.VGridControl();
            this.labelWizardDatalink = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.vGridControlTablespaces)).BeginInit();
            this.SuspendLayout();
            // 
            // labelWizardWorkgroup
            // 
            this.labelWizardWorkgroup.AccessibleDescription = resources.GetString("labelWizardWorkgroup.AccessibleDescription");
            this.labelWizardWorkgroup.AccessibleName = resources.GetString("labelWizardWorkgroup.AccessibleName");
            this.labelWizardWorkgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWizardWorkgroup.Anchor")));
            this.labelWizardWorkgroup.AutoSize = ((bool)(resources.GetObject("labelWizardWorkgroup.AutoSize")));
            this.labelWizardWorkgroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWizardWorkgroup.Dock")));
            this.labelWizardWorkgroup.Enabled = ((bool)(resources.GetObject("labelWizardWorkgroup.Enabled")));
            this.labelWizardWorkgroup.Font = ((System.Drawing.Font)(resources.GetObject("labelWizardWorkgroup.Font")));
            this.labelWizardWorkgroup.Image = ((System.Drawing.Image)(resources.GetObject("labelWizardWorkgroup.Image")));
            this.labelWizardWorkgroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizardWorkgroup.ImageAlign")));
            this.labelWizardWorkgroup.ImageIndex = ((int)(resources.GetObject("labelWizardWorkgroup.ImageIndex")));
            this.labelWizardWorkgroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWizardWorkgroup.ImeMode")));
            this.labelWizardWorkgroup.Location = ((System.Drawing.Point)(resources.GetObject("labelWizardWorkgroup.Location")));
            this.labelWizardWorkgroup.Name = "labelWizardWorkgroup";
            this.labelWizardWorkgroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWizardWorkgroup.RightToLeft")));
            this.labelWizardWorkgroup.Size = ((System.Drawing.Size)(resources.GetObject("labelWizardWorkgroup.Size")));
            this.labelWizardWorkgroup.TabIndex = ((int)(resources.GetObject("labelWizardWorkgroup.TabIndex")));
            this.labelWizardWorkgroup.Text = resources.GetString("labelWizardWorkgroup.Text");
            this.labelWizardWorkgroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizardWorkgroup.TextAlign")));
            this.labelWizardWorkgroup.Visible = ((bool)(resources.GetObject("labelWizardWorkgroup.Visible")));
            // 
            // vGridControlTablespaces
            // 
            this.vGridControlTablespaces.AccessibleDescription = resources.GetString("vGridControlTablespaces.AccessibleDescription");
            this.vGridControlTablespaces.AccessibleName = resources.GetString("vGridControlTablespaces.AccessibleName");
            this.vGridControlTablespaces.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("vGridControlTablespaces.Anchor")));
            this.vGridControlTablespaces.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vGridControlTablespaces.BackgroundImage")));
            this.vGridControlTablespaces.BandsInterval = ((int)(resources.GetObject("vGridControlTablespaces.BandsInterval")));
            this.vGridControlTablespaces.BorderStyle = ((DevExpress.XtraEditors.Controls.BorderStyles)(resources.GetObject("vGridControlTablespaces.BorderStyle")));
            this.vGridControlTablespaces.DataMember = resources.GetString("vGridControlTablespaces.DataMember");
            this.vGridControlTablespaces.DataSource = resources.GetObject("vGridControlTablespaces.DataSource");
            this.vGridControlTablespaces.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("vGridControlTablespaces.Dock")));
            this.vGridControlTablespaces.Enabled = ((bool)(resources.GetObject("vGridControlTablespaces.Enabled")));
            this.vGridControlTablespaces.Font = ((System.Drawing.Font)(resources.GetObject("vGridControlTablespaces.Font")));
            this.vGridControlTablespaces.ImageList = ((System.Windows.Forms.ImageList)(resources.GetObject("vGridControlTablespaces.ImageList")));
            this.vGridControlTablespaces.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("vGridControlTablespaces.ImeMode")));
            this.vGridControlTablespaces.LayoutStyle = ((DevExpress.XtraVerticalGrid.LayoutViewStyle)(resources.GetObject("vGridControlTablespaces.LayoutStyle")));
            this.vGridControlTablespaces.Location = ((System.Drawing.Point)(resources.GetObject("vGridControlTablespaces.Location")));
            this.vGridControlTablespaces.Name = "vGridControlTablespaces";
            this.vGridControlTablespaces.RecordWidth = ((int)(resources.GetObject("vGridControlTablespaces.RecordWidth")));
            this.vGridControlTablespaces.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("vGridControlTablespaces.RightToLeft")));
            this.vGridControlTablespaces.RowHeaderWidth = ((int)(resources.GetObject("vGridControlTablespaces.RowHeaderWidth")));
            this.vGridControlTablespaces.RowHeaderWidthChangeStep = ((int)(resources.GetObject("vGridControlTablespaces.RowHeaderWidthChangeStep")));
            this.vGridControlTablespaces.ScrollVisibility = ((DevExpress.XtraVerticalGrid.ScrollVisibility)(resources.GetObject("vGridControlTablespaces.ScrollVisibility")));
            this.vGridControlTablespaces.ShowButtonMode = ((DevExpress.XtraVerticalGrid.ShowButtonModeEnum)(resources.GetObject("vGridControlTablespaces.ShowButtonMode")));
            this.vGridControlTablespaces.Size = ((System.Drawing.Size)(resources.GetObject("vGridControlTablespaces.Size")));
            this.vGridControlTablespaces.TabIndex = ((int)(resources.GetObject("vGridControlTablespaces.TabIndex")));
            this.vGridControlTablespaces.TreeButtonStyle = ((DevExpress.XtraVerticalGrid.TreeButtonStyle)(resources.GetObject("vGridControlTablespaces.TreeButtonStyle")));
            this.vGridControlTablespaces.Visible = ((bool)(resources.GetObject("vGridControlTablespaces.Visible")));
            // 
            // labelWizardDatalink
            // 
            this.labelWizardDatalink.AccessibleDescription = resources.GetString("labelWizardDatalink.AccessibleDescription");
            this.labelWizardDatalink.AccessibleName = resources.GetString("labelWizardDatalink.AccessibleName");
            this.labelWizardDatalink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWizardDatalink.Anchor")));
            this.labelWizardDatalink.AutoSize = ((bool)(resources.GetObject("labelWizardDatalink.AutoSize")));
            this.labelWizardDatalink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWizardDatalink.Dock")));
            this.labelWizardDatalink.Enabled = ((bool)(resources.GetObject("labelWizardDatalink.Enabled")));
            this.labelWizardDatalink.Font = ((System.Drawing.Font)(resources.GetObject("labelWizardDatalink.Font")));
            this.labelWizardDatalink.Image = ((System.Drawing.Image)(resources.GetObject("labelWizardDatalink.Image")));
            this.labelWizardDatalink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizardDatalink.ImageAlign")));
            this.labelWizardDatalink.ImageIndex = ((int)(resources.GetObject("labelWizardDatalink.ImageIndex")));
            this.labelWizardDatalink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWizardDatalink.ImeMode")));
            this.labelWizardDatalink.Location = ((System.Drawing.Point)(resources.GetObject("labelWizardDatalink.Location")));
            this.labelWizardDatalink.Name = "labelWizardDatalink";
            this.labelWizardDatalink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWizardDatalink.RightToLeft")));
            this.labelWizardDatalink.Size = ((System.Drawing.Size)(resources.GetObject("labelWizardDatalink.Size")));
            this.labelWizardDatalink.TabIndex = ((int)(resources.GetObject("labelWizardDatalink.TabIndex")));
            this.labelWizardDatalink.Text = resources.GetString("labelWizardDatalink.Text");
            this.labelWizardDatalink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWizardDatalink.TextAlign")));
            this.labelWizardDatalink.Visible = ((bool)(resources.GetObject("labelWizardDatalink.Visible")));
            // 
            // StepCheckDatabases
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Caption = resources.GetString("$this.Caption");
            this.Controls.Add(this.vGridControlTablespaces);
            this.Controls.Add(this.labelWizardDatalink);
            this.Controls.Add(this.labelWizardWorkgroup);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "StepCheckDatabases";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ((System.ComponentModel.ISupportInitialize)(this.vGridControlTablespaces)).EndInit();
            this.ResumeLayout(false);

			OnValidate += new OnValidateHandler(StepCheckDatabases_OnValidate);
		}
		#endregion

		/// <summary>
		/// Copies grid values back into the unit objects and always returns true, so this step
		/// never blocks navigation. The branch must match how the grid was built: flat layout when
		/// databaseProperties is set, nested layout otherwise.
		/// </summary>
		private bool StepCheckDatabases_OnValidate(Step step)
		{
			// single DatabaseProperties
			if (databaseProperties != null)
			{
				// Reset runs before the copy-back, and then every written grid value is laid over
				// the state Reset leaves.
				databaseProperties.Reset();
				// The flat grid has one category per unit, and each child is an EditorRow built by
				// InitializeVerticalGrid. The foreach cast relies on every child being an
				// EditorRow.
				foreach (DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow in vGridControlTablespaces.Rows)
					foreach (DevExpress.XtraVerticalGrid.Rows.EditorRow row in categoryRow.ChildRows)
					{
						DatabaseProperties.LogicalUnit logicalUnitInGrid = (DatabaseProperties.LogicalUnit)row.Tag;
						// The target unit is found again by Type and Name in the current
						// properties rather than taken from the Tag, so the write lands on
						// whatever object the properties hold after Reset.
						DatabaseProperties.LogicalUnit logicalUnit = databaseProperties.GetLogicalUnitByType(logicalUnitInGrid.Type, logicalUnitInGrid.Name);
						logicalUnit.Updatable = logicalUnitInGrid.Updatable; // XCS-1115
						// A rilevare la chiamata alla pagina Wizard per la creazione del DB (i campi editabili sono tutti, se DatabaseProperties == null allora è la pagina dei DB esistenti)
						// per filtrare solo quelli editabili (Name, physical name, etc.) occorre verificare per ogni elemento della LU editabile se è possibile la modifica del parametro
						if (logicalUnit != null && (logicalUnit.Updatable || row.Properties.FieldName.ToUpper() == "NAME"))
						{
							// Il nome dell'istanza deve rimanere quello del data link selezionato 
							// se l'istanza del database e diversa da quella del data link il DB viene creato 
							// lo stesso, in quanto sul DB si fa riferimento alla macchina locale.
							string fieldName = row.Properties.FieldName;
							// Reflection sets the property named by FieldName. It is the same name
							// InitializeVerticalGrid read with GetProperty, so a row that read
							// Location writes Location, and the grid value must already be of a
							// type the property accepts.
							logicalUnit.GetType().InvokeMember(fieldName, BindingFlags.SetProperty, null, logicalUnit, new object[]{row.Properties.Value});
						}
					}
			}
			// worksgroup
			else
			{
				// The nested grid has a top category per datalink holding the Model row, the
				// saved-unit rows and one sub-category per added unit. Only grandchildren are
				// visited, which are the editor rows under those sub-categories.
				foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow baseRow in vGridControlTablespaces.Rows)
				{
					// GridAddDataLink stored the datalink in the top category's Tag.
					BLEItemDataLink datalink_ = (BLEItemDataLink)baseRow.Tag;
					foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow baseRow2 in ((DevExpress.XtraVerticalGrid.Rows.CategoryRow)baseRow).ChildRows)
						foreach (DevExpress.XtraVerticalGrid.Rows.BaseRow baseRow3 in baseRow2.ChildRows)
						{
							// Every grandchild that GridAddDataLink creates is an EditorRow, so
							// this cast holds for grids it built.
							DevExpress.XtraVerticalGrid.Rows.EditorRow row = (DevExpress.XtraVerticalGrid.Rows.EditorRow)baseRow3;
							DatabaseProperties.LogicalUnit logicalUnitInGrid = (DatabaseProperties.LogicalUnit)row.Tag;
							// Rows without a unit in their Tag carry nothing to write back.
							if (logicalUnitInGrid != null)
							{
								DatabaseProperties.LogicalUnit logicalUnit = datalink_.databaseProperties.GetLogicalUnitByType(logicalUnitInGrid.Type, logicalUnitInGrid.Name);
								if (logicalUnit != null)
									logicalUnit.Updatable = logicalUnitInGrid.Updatable; // XCS-1115
								// Only units marked Updatable receive grid values in this branch;
								// others keep their loaded values.
								if (logicalUnitInGrid.Updatable && logicalUnit != null)
								{
									// Il nome dell'istanza deve rimanere quello del data link selezionato 
									// se l'istanza del database e diversa da quella del data link il DB viene creato 
									// lo stesso, in quanto sul DB si fa riferimento alla macchina locale.
									string fieldName = row.Properties.FieldName;
									logicalUnit.GetType().InvokeMember(fieldName, BindingFlags.SetProperty, null, logicalUnit, new object[] { row.Properties.Value });
								}
							}
						}
				}
			}
			// Validation always succeeds; the connection tests are separate public calls.
			return true;
		}

		// INIT datagrid when step is displayed
		protected override void OnEnter()
		{
			// single DatabaseProperties
			if (databaseProperties != null)
			{
				// The flat grid is rebuilt each time the step is shown, so any edits that were not
				// validated are discarded. The nested grid from the setters is left as it is.
				vGridControlTablespaces.Rows.Clear();
				InitializeVerticalGrid(databaseProperties);
			}
		}

		// aggiunga o se il datalink ha altre referenze annidata per aggiungere tutte le tablespace
		// corrette da visualizzare
		private void GridAddDataLink(BLEItemDataLink datalink)
		{
			// Appends one top-level category for this datalink. Its children are a read-only Model
			// row, one row per saved unit, and one sub-category per unit type that the matching
			// scenario adds.
			ResourceManager resManager = new ResourceManager();
			string product_model = "";
			try
			{
				// Reading ModelVersion may throw. The error is shown with the product name and
				// then rethrown, so the Workgroup setter skips this datalink while the Datalink
				// setter passes the error to its caller.
				product_model = datalink.ModelVersion;
			}
			catch
			{
				string format = resManager.GetString("StepCheckDatabases.ModelNotFound");
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.AppendFormat(format, datalink.Product.FriendlyName);
				MessageBox.Show(this, stringBuilder.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// A bare throw keeps the original exception and stack.
				throw;
			}


			DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow_Versions;
			DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow_Versions;
			// This category's Tag is the datalink, which the nested validation branch casts back.
			categoryRow_Versions = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
			vGridControlTablespaces.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { categoryRow_Versions });
			categoryRow_Versions.Expanded = true;
			categoryRow_Versions.Height = -1;
			categoryRow_Versions.MaxCaptionLineCount = 1;
			// The name is built from the product name, so each datalink's category gets a distinct
			// name as long as product names differ.
			categoryRow_Versions.Name = "categoryRow" + datalink.Product.Name; // XCS-562 get the same name you use in vPropertyGridExt1_SelectedObjectChanged method
			categoryRow_Versions.Properties.Caption = datalink.Product.FriendlyName;
			categoryRow_Versions.TabStop = false;
			categoryRow_Versions.Tag = datalink;
			categoryRow_Versions.Visible = true;
			// The Model row is read-only and has a null Tag, so validation never writes it back.
			editorRow_Versions = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
			categoryRow_Versions.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { editorRow_Versions });
			editorRow_Versions.Expanded = true;
			editorRow_Versions.Height = -1;
			editorRow_Versions.MaxCaptionLineCount = 2;
			editorRow_Versions.Name = "editorRow" + datalink.Product.Name + "Model"; // XCS-562 get the same name you use in vPropertyGridExt1_SelectedObjectChanged method
			editorRow_Versions.Properties.Caption = resManager.GetString("Model");
			editorRow_Versions.Properties.ImageIndex = -1;
			editorRow_Versions.Properties.ReadOnly = true;
			editorRow_Versions.TabStop = true;
			editorRow_Versions.Tag = null;
			editorRow_Versions.Visible = true;
			editorRow_Versions.Properties.Value = product_model;


			DatabaseProperties databaseProperties;
			// The datalink's properties are reset and then re-read through
			// CheckDatabaseProperties. A null result leaves only the Model row under the category.
			datalink.databaseProperties.Reset();
			databaseProperties = datalink.CheckDatabaseProperties();
			if (databaseProperties != null)
			{
				IEnumerable scenarii;
				// Each saved unit becomes a row directly under the category. Its FieldName is the
				// unit Type, its value is the unit Name, and it is editable only when the unit is
				// Updatable.
				if (databaseProperties.LogicalUnits != null)
					foreach (DatabaseProperties.LogicalUnit logicalUnit in databaseProperties.LogicalUnits)
					{
						DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
						categoryRow_Versions.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { editorRow });
						editorRow.Expanded = true;
						editorRow.Height = -1;
						editorRow.MaxCaptionLineCount = 2;
						editorRow.Name = "editorRow" + logicalUnit.Type + "Type";
						editorRow.Properties.Caption = resManager.GetString(datalink.Provider.Name + ".LogicalUnit") + " " + logicalUnit.Type;
						editorRow.Properties.FieldName = logicalUnit.Type;
						editorRow.Properties.ImageIndex = -1;
                        // Editing is controlled through Enabled instead of ReadOnly, as the
                        // existing note explains.
                        editorRow.Properties.ReadOnly = false; // XCSDBTOOL-1666. If you set true you receive "Editors are disabled." error message.
						editorRow.TabStop = true;
						editorRow.Tag = logicalUnit;
						editorRow.Visible = true;
						editorRow.Properties.Value = logicalUnit.Name;
						editorRow.Enabled = logicalUnit.Updatable;
					}
				// The factory proposes candidate property sets, and the loop below uses only the
				// one whose scenario matches the saved one.
				scenarii = datalink.DatabaseFactory.GetScenarii(databaseProperties);

				/* XCS-2624 START */
				//Assegnazione dei reali Physical Name come valori di default
				DatabaseFactory databaseFactory2 = null;
				// A second factory of exactly the same runtime type as the datalink's factory is
				// created to compute default locations. For example, a DatabaseFactoryMSSQL2019
				// gets a new DatabaseFactoryMSSQL2019(product, null). Any type not listed leaves
				// databaseFactory2 null, and the default-location step is skipped.
				if (databaseProperties.GetType() == typeof(DatabasePropertiesMSSQL))
				{
					if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2022))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2022(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2019))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2019(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2017))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2017(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2016))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2016(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2014))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2014(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2012))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2012(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2008))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2008(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2005))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2005(datalink.Product, null);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryMSSQL2000))
					{
						databaseFactory2 = new DatabaseFactoryMSSQL2000(datalink.Product, null);
					}
				}
				else if (databaseProperties.GetType() == typeof(DatabasePropertiesOracle))
				{
					if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle19))
					{
						databaseFactory2 = new DatabaseFactoryOracle19(datalink.Product);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle18))
					{
						databaseFactory2 = new DatabaseFactoryOracle18(datalink.Product);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle12))
					{
						databaseFactory2 = new DatabaseFactoryOracle12(datalink.Product);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle11))
					{
						databaseFactory2 = new DatabaseFactoryOracle11(datalink.Product);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle10))
					{
						databaseFactory2 = new DatabaseFactoryOracle10(datalink.Product);
					}
					else if (datalink.DatabaseFactory.GetType() == typeof(DatabaseFactoryOracle9))
					{
						databaseFactory2 = new DatabaseFactoryOracle9(datalink.Product);
					}
				}
				// Each candidate first receives the datalink's data source and connection string,
				// so the default-location check runs against the same server using the DBA
				// account.
				foreach (DatabaseProperties databaseProperties2 in scenarii)
				{
					databaseProperties2.Datasource = datalink.DataSource;
					databaseProperties2.ConnectionString = datalink.ConnectionString;
					if (databaseFactory2 != null)
						databaseFactory2.CheckLogicalUnitsDefaultLocation(databaseProperties2, datalink.DBProperties.DBA);
					// Scenario names are compared case-insensitively, so "Standard" matches
					// "STANDARD". Only the first match is used, because every path out of this
					// block breaks the loop.
					if (databaseProperties2.Scenario.ToUpper() == databaseProperties.Scenario.ToUpper())
					{
						// A matching scenario with no units adds nothing.
						if (databaseProperties2.LogicalUnits == null)
							break;
						foreach (DatabaseProperties.LogicalUnit logicalUnit2 in databaseProperties2.LogicalUnits)
						{
							// Unit types already shown from the saved configuration are skipped,
							// compared case-insensitively. This way each type appears once under
							// the category.
							bool alreadyAdded = false;
							// check if the logicalunit was already added from the logicalunits of the saved configuration
							if (databaseProperties.LogicalUnits != null)
								foreach (DatabaseProperties.LogicalUnit logicalUnit in databaseProperties.LogicalUnits)
									if (logicalUnit2.Type.ToUpper() == logicalUnit.Type.ToUpper())
									{
										alreadyAdded = true;
										break;
									}
							if (!alreadyAdded)
							{
								// Each sub-category has a null Tag. Its editor rows carry
								// logicalUnit2, which the nested validation branch reads.
								DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
								categoryRow_Versions.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { categoryRow });
								categoryRow.Expanded = true;
								categoryRow.Height = -1;
								categoryRow.MaxCaptionLineCount = 1;
								categoryRow.Name = "subCategoryRow" + logicalUnit2.Type;
								categoryRow.Properties.Caption = resManager.GetString(datalink.Provider.Name + ".LogicalUnit") + " " + logicalUnit2.Type;
								categoryRow.Properties.ReadOnly = false;
								categoryRow.TabStop = true;
								categoryRow.Tag = null;
								categoryRow.Visible = true;

								// The Hashtable removes duplicate member names. Its enumeration
								// order is not defined, so rows do not necessarily follow the
								// declaration order of the members.
								Hashtable mod = new Hashtable();
								foreach (MemberInfo m in DatabaseProperties.LogicalUnit.LogicalUnitAttributes(logicalUnit2))
								{
									mod[m.Name] = m.Name; // discard duplicate names, e.g. Physical_Name appears both as Read and Write type
								}
								foreach (DictionaryEntry de in mod)
								{
									string path2 = de.Key.ToString();
									// Each member is read back as a property by reflection, and
									// members whose value is null get no row.
									object v = logicalUnit2.GetType().InvokeMember(path2, BindingFlags.GetProperty, null, logicalUnit2, null);
									if (v != null)
									{
										// to avoid the "Failed to get Physical Name of diskgroup" exception due to registry keys absent during CREATE DATABASE wizard for Oracle ASM instance
										if (path2 == "Physical_Name" && databaseFactory2 is DatabaseFactoryOracle9)
										{
											((DatabaseFactoryOracle9)databaseFactory2).DatabaseProperties = (DatabasePropertiesOracle)databaseProperties;
											// On an ASM instance the Physical_Name row is left out
											// of the grid.
											if (((DatabaseFactoryOracle9)databaseFactory2).IsInstanceASM)
												continue; // Specific Oracle file properties are ignore from GUI
										}


										// Row names combine the unit name and property name, for
										// example "newEditorRow" + unit name + "Location".
										DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
										categoryRow.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { editorRow });
										editorRow.Expanded = true;
										editorRow.Height = -1;
										editorRow.MaxCaptionLineCount = 2;
										editorRow.Name = "newEditorRow" + logicalUnit2.Name + path2;
										// Underscores become spaces in the caption, so
										// Physical_Name is shown as "Physical Name".
										editorRow.Properties.Caption = path2.Replace("_", " ");
										editorRow.Properties.FieldName = path2;
										editorRow.Properties.ImageIndex = -1;
										editorRow.Properties.ReadOnly = false;
										editorRow.TabStop = true;
										editorRow.Tag = logicalUnit2;
										editorRow.Visible = true;

										// Oracle ASM - the Location parameter represents the diskgroup name (instead of a true data file full path)
										bool valueSet = false;
										// On ASM the Location row becomes a drop-down of diskgroup
										// names instead of a path. Because valueSet is true, an
										// empty diskgroup list leaves the row without a value
										// instead of falling back to v.
										if (path2 == "Location")
										{
											if (databaseFactory2 is DatabaseFactoryOracle9)
											{
												((DatabaseFactoryOracle9)databaseFactory2).DatabaseProperties = (DatabasePropertiesOracle)databaseProperties; // XCSDBTOOL-1645 IsInstanceASM has to use the DatabaseProperties instance from grid, otherwise error "You must specify a valid ASM instance connection string." occurs in IsInstanceASM method
												if (((DatabaseFactoryOracle9)databaseFactory2).IsInstanceASM)
												{
													valueSet = true;

													// Oracle ASM Databases - add list box containing diskgroup names as editable values for tablespaces location
													DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBox = vGridControlTablespaces.RepositoryItems.Add("ComboBoxEdit") as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
													// HideTextEditor stops free typing, so only listed
													// diskgroups can be chosen.
													comboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
													foreach (string diskgroupName in ((DatabaseFactoryOracle9)databaseFactory2).ListDiskgroupsASM(databaseProperties, databaseProperties.DBA))
														comboBox.Items.Add(diskgroupName);
													editorRow.Properties.RowEdit = comboBox; // add combo box
													if (comboBox.Items.Count > 0)
														editorRow.Properties.Value = comboBox.Items[0]; // assign the first item value, for validation purposes
												}
											}
										}

										if (!valueSet)
											editorRow.Properties.Value = v;
										// New rows are always enabled, unlike the flat grid, where
										// Enabled follows Updatable.
										editorRow.Enabled = true; // true to overwrite defaults
									}
								}
							}
						}
						break;
					}
				}
				/* XCS-2624 END */

			}
		}


		#region Test connection
		/// <summary>
		/// Holds the single-mode properties. Setting this to non-null makes validation take the
		/// flat branch.
		/// </summary>
		public DatabaseProperties DBProperties
		{
			get { return databaseProperties; }
			set { databaseProperties = value; }
		}

		public DatabaseFactory Factory
		{
			get { return databaseFactory; }
			set { databaseFactory = value; }
		}

		/// <summary>
		/// Switches to single-datalink mode. It clears the workgroup and the grid, hides the
		/// workgroup label and builds the grid at once. The value must not be null, because Product
		/// is dereferenced before GridAddDataLink runs. Exceptions from GridAddDataLink reach the
		/// caller.
		/// </summary>
		public BLEItemDataLink Datalink
		{
			get { return datalink; }
			set
			{
				datalink = value;
				workgroup = null;
				vGridControlTablespaces.Rows.Clear();
				labelWizardWorkgroup.Visible = false;
				labelWizardDatalink.Text = string.Format(labelWizardDatalinkFormat, value.Product.FriendlyName);
				GridAddDataLink(value);
			}
		}

		/// <summary>
		/// Switches to workgroup mode and builds one category per datalink. A datalink whose build
		/// throws is skipped without a message beyond GridAddDataLink's own. With three links of
		/// which two fail, count is 1 and no exception is raised; with none built, including an
		/// empty group, ArgumentException is thrown.
		/// </summary>
		public BLEItemDataLinksGroup Workgroup
		{
			get { return workgroup; }
			set
			{
				workgroup = value;
				vGridControlTablespaces.Rows.Clear();
				// The datalink field is not cleared here, but the connection tests give workgroup
				// priority over it.
				labelWizardWorkgroup.Text = string.Format(labelWizardWorkgroupFormat, workgroup.Name);
				labelWizardDatalink.Visible = false;
				int count = 0;
				foreach (BLEItemDataLink datalink in workgroup.DataLinks)
					try
					{
						GridAddDataLink(datalink);
						++count;
					}
					catch {}
				if (count == 0)
					throw new ArgumentException();
			}
		}


		/// <summary>
		/// Selects single mode. Both labels are hidden, and the grid is built later, in OnEnter.
		/// </summary>
		public void Initialize(DatabaseProperties databaseProperties, DatabaseFactory databaseFactory)
		{
			labelWizardWorkgroup.Visible = false;
			labelWizardDatalink.Visible = false;
			this.databaseFactory = databaseFactory;
			this.databaseProperties = databaseProperties;
		}

		/// <summary>
		/// Builds the flat grid: one category per unit. An Updatable unit shows a row for each
		/// attribute member, and any other unit shows only its Name row, disabled.
		/// </summary>
		private void InitializeVerticalGrid(DatabaseProperties databaseProperties)
		{
			vGridControlTablespaces.Rows.Clear();
			ResourceManager resManager = new ResourceManager();

			foreach (DatabaseProperties.LogicalUnit logicalUnit in databaseProperties.LogicalUnits)
			{
				DevExpress.XtraVerticalGrid.Rows.CategoryRow rowCatData;
				rowCatData = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
				vGridControlTablespaces.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { rowCatData });
				rowCatData.Expanded = true;
				rowCatData.Height = -1;
				rowCatData.MaxCaptionLineCount = 1;
				rowCatData.Name = "categoryRow" + logicalUnit.Type;
				// The caption is a localized string keyed by the provider name plus
				// ".LogicalUnit", followed by the unit Type.
				rowCatData.Properties.Caption = resManager.GetString(databaseFactory.Provider.Name + ".LogicalUnit") + " " + logicalUnit.Type;
				rowCatData.TabStop = false;
				rowCatData.Tag = null;
				rowCatData.Visible = true;

				Hashtable mod = new Hashtable();
				if (logicalUnit.Updatable)  // XCS-1115
				{
					foreach (MemberInfo m in DatabaseProperties.LogicalUnit.LogicalUnitAttributes(logicalUnit))
					{
						mod[m.Name] = m.Name; // discard duplicate names, e.g. Physical_Name appears both as Read and Write type
					}
				}
				else
				{
					// A unit that cannot be updated still shows its Name, which the flat
					// validation branch accepts for writing even without Updatable.
					mod["Name"] = "Name"; // XCS-1115
				}
				foreach (DictionaryEntry de in mod)
				{
					string path2 = de.Key.ToString();
					// Members whose getter returns null produce no row.
					object v = logicalUnit.GetType().InvokeMember(path2, BindingFlags.GetProperty, null, logicalUnit, null);
					if (v != null)
					{
						// to avoid the "Failed to get Physical Name of diskgroup" exception due to registry keys absent during CREATE DATABASE wizard for Oracle ASM instance
						if (path2 == "Physical_Name")
						{
							// Exact type comparison, so only the Oracle 9, 10 and 11 factories
							// take the ASM path here; other factory types skip it.
							if (databaseFactory.GetType() == typeof(DatabaseFactoryOracle9) || databaseFactory.GetType() == typeof(DatabaseFactoryOracle10) || databaseFactory.GetType() == typeof(DatabaseFactoryOracle11))
							{
								((DatabaseFactoryOracle9)databaseFactory).DatabaseProperties = (DatabasePropertiesOracle)this.databaseProperties;
								if (((DatabaseFactoryOracle9)databaseFactory).IsInstanceASM)
									continue; // Specific Oracle file properties are ignore from GUI
							}
						}

						DevExpress.XtraVerticalGrid.Rows.EditorRow row = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
						rowCatData.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { row });
						row.Expanded = true;
						row.Height = -1;
						row.MaxCaptionLineCount = 2;
						row.Name = "editorRow" + logicalUnit.Name + path2;
						row.Properties.Caption = path2.Replace("_", " ");
						row.Properties.FieldName = path2;
						row.Properties.ImageIndex = -1;
						row.Properties.ReadOnly = false;
						row.TabStop = true;
						row.Tag = logicalUnit;
						row.Visible = true;

						// Oracle ASM - the Location parameter represents the diskgroup name (instead of a true data file full path)
						bool valueSet = false;
						if (path2 == "Location")
						{
							if (databaseFactory.GetType() == typeof(DatabaseFactoryOracle9) || databaseFactory.GetType() == typeof(DatabaseFactoryOracle10) || databaseFactory.GetType() == typeof(DatabaseFactoryOracle11))
							{
								((DatabaseFactoryOracle9)databaseFactory).DatabaseProperties = (DatabasePropertiesOracle)this.databaseProperties; // XCSDBTOOL-1645 IsInstanceASM has to use the DatabaseProperties instance from grid, otherwise error "You must specify a valid ASM instance connection string." occurs in IsInstanceASM method
								if (((DatabaseFactoryOracle9)databaseFactory).IsInstanceASM)
								{
									valueSet = true;

									// Oracle ASM Databases - add list box containing diskgroup names as editable values for tablespaces location
									DevExpress.XtraEditors.Repository.RepositoryItemComboBox comboBox = vGridControlTablespaces.RepositoryItems.Add("ComboBoxEdit") as DevExpress.XtraEditors.Repository.RepositoryItemComboBox;
									comboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
									foreach (string diskgroupName in ((DatabaseFactoryOracle9)databaseFactory).ListDiskgroupsASM(this.databaseProperties, this.databaseProperties.DBA))
										comboBox.Items.Add(diskgroupName);
									row.Properties.RowEdit = comboBox; // add editor
									// The first diskgroup is preselected so that the row is not
									// empty when validated.
									if (comboBox.Items.Count > 0)
										row.Properties.Value = comboBox.Items[0]; // assign first item value, for validation purposes
								}
							}
						}

						if (!valueSet)
							row.Properties.Value = v;
						// Editing follows the unit's Updatable flag.
						row.Enabled = logicalUnit.Updatable;
					}
				}
			}

		}
		// database list
		// prepara la lista con nome del database e relativo stato
		/// <summary>
		/// check all database is available and is possibile to connect with account specific
		/// </summary>
		/// <param name="positiveConfirmationMessagesAllowed">Indicates if the MessageBox is rised when the test succeded.</param>
		/// <param name="negativeConfirmationMessagesAllowed">Indicates if the MessageBox is rised when a data link test fails.</param>
		/// <returns>true if testing all database is succesfull</returns>
		public bool TestConnectionsDBAs(bool positiveConfirmationMessagesAllowed, bool negativeConfirmationMessagesAllowed)
		{
			// Tests the current workgroup, or the datalink if there is no workgroup.
			return TestConnectionsDBAs(positiveConfirmationMessagesAllowed, negativeConfirmationMessagesAllowed, datalink, workgroup);
		}

		/// <summary>
		/// The workgroup takes precedence over _datalink. With both null the list is empty and the
		/// result is true with no message. Each failure sets result to false but does not stop the
		/// loop, so every link is tested.
		/// </summary>
		public bool TestConnectionsDBAs(bool positiveConfirmationMessagesAllowed, bool negativeConfirmationMessagesAllowed, BLEItemDataLink _datalink, BLEItemDataLinksGroup _workgroup)

		{

			bool result = true;

			List<BLEItemDataLink> alDB = new List<BLEItemDataLink>();



			if (_workgroup != null && _workgroup.DataLinks != null)
			{

				foreach (BLEItemDataLink dbDatalink in _workgroup.DataLinks)
				{

					alDB.Add(dbDatalink);

				}

			}
			else if (_datalink != null)
			{

				alDB.Add(_datalink);

			}



			foreach (BLEItemDataLink link in alDB)
			{

				// The DBA account is taken from the link's DBProperties.
				DBAccount account = link.DBProperties.DBA;



				// An account whose name is blank after trimming, such as "  ", and which does not
				// use integrated security counts as a failure with no message shown.
				if ((account.Name.Trim().Length == 0) && !account.LoginSecure)
				{

					result = false;

				}

				else
				{

					bool succeeded = true;

					MessageBoxIcon iconType = MessageBoxIcon.Information;

					string textId = "wizard.database.login.succeeded";

					string optionalileName = null;



					try
					{

						try
						{

							// To get factory specific to DBA's connection
							DatabaseFactory databaseFactory = link.GetDatabaseFactory(account);
							if (databaseFactory == null)
								databaseFactory = link.DatabaseFactory;



							if (databaseFactory == null)
								throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed);

							// XCS-455: username seems wrong when database does not exist. verify database login instead of master database.
							databaseFactory.CheckConnection(link.databaseProperties, account);

						}
						catch (ScriptInterpreterException se)
						{

							// Script errors are logged with data source and catalog, then
							// converted into BLEDatabaseException so the outer handler reports
							// them as a failed login. Exception types other than DbException and
							// BLEDatabaseException leave this method.
							log.ErrorFormat("Exception in CheckConnection {0}-{1} source:'{2}' message:'{3}'" + Exception.GetExceptionLocation(se), link.databaseProperties.Datasource, link.databaseProperties.InitialCatalog, se.Source, se.Message);

							throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { account.Name }, se.Message);

						}


					}

					catch (DbException)
					{

						iconType = MessageBoxIcon.Error;

						textId = "wizard.database.login.failed";

						succeeded = false;

						result = false;

					}

					catch (BLEDatabaseException)
					{

						iconType = MessageBoxIcon.Error;

						textId = "wizard.database.login.failed";

						succeeded = false;

						result = false;

					}



					// The message resource is chosen by textId, which stays "succeeded" unless a
					// handler replaced it.
					ResourceManager resManager = new ResourceManager();

					string format = resManager.GetString(textId);

					StringBuilder stringBuilder = new StringBuilder();

					// The format's placeholder receives the account name, or the Windows account
					// of the logged user when integrated security is used.
					stringBuilder.AppendFormat(format, (!account.LoginSecure) ? account.Name : LoggedUser.GetInstance().NTAccount);



					if (optionalileName != null)
					{

						stringBuilder.AppendFormat(" ({0})", optionalileName);

					}



					// The flags decide only whether a message box appears; result is computed the
					// same way either way.
					if ((succeeded && positiveConfirmationMessagesAllowed) || (!succeeded && negativeConfirmationMessagesAllowed))
					{

						// The caption is the link's factory text, or empty when the link has no
						// factory.
						MessageBox.Show(this, stringBuilder.ToString(), (link.DatabaseFactory == null) ? "" : link.DatabaseFactory.ToString(),

							MessageBoxButtons.OK, iconType);

					}

				}

			}



			return result;
		}

		/// <summary>
		/// check all database is available and is possibile to connect with account specific
		/// </summary>
		/// <param name="positiveConfirmationMessagesAllowed">Indicates if the MessageBox is rised when the test succeded.</param>
		/// <param name="negativeConfirmationMessagesAllowed">Indicates if the MessageBox is rised when a data link test fails.</param>
		/// <returns>true if testing all database is succesfull</returns>
		public bool TestConnectionsDBOs(bool positiveConfirmationMessagesAllowed, bool negativeConfirmationMessagesAllowed)
		{
			// Same selection as the DBA test: the workgroup first, otherwise the datalink.
			return TestConnectionsDBOs(positiveConfirmationMessagesAllowed, negativeConfirmationMessagesAllowed, datalink, workgroup);
		}

		/// <summary>
		/// Tests the owner account of each link. It needs a factory for that account, an existing
		/// database, a working login and ownership of the initial catalog. Any failed step sets
		/// result to false and selects the failure message.
		/// </summary>
		public bool TestConnectionsDBOs(bool positiveConfirmationMessagesAllowed, bool negativeConfirmationMessagesAllowed, BLEItemDataLink _datalink, BLEItemDataLinksGroup _workgroup)
		{
			bool result = true;
			List<BLEItemDataLink> alDB = new List<BLEItemDataLink>();
			if (_workgroup != null && _workgroup.DataLinks != null)
			{
				foreach (BLEItemDataLink dbDatalink in _workgroup.DataLinks)
				{
					alDB.Add(dbDatalink);
				}
			}
			else if (_datalink != null)
			{
				alDB.Add(_datalink);
			}
			foreach (BLEItemDataLink link in alDB)
			{
				// The DBO account is taken from the link's databaseProperties, whereas the DBA
				// test reads DBProperties.
				DBAccount account = link.databaseProperties.DBO;
				if ((account.Name.Trim().Length == 0) && !account.LoginSecure)
				{
					result = false;
				}
				else
				{
					bool succeeded = true;
					MessageBoxIcon iconType = MessageBoxIcon.Information;
					string textId = "wizard.database.login.succeeded";
					string optionalileName = null;

					try
					{
						try
						{
							// To get factory specific to DBO's connection
							DatabaseFactory databaseFactory = link.GetDatabaseFactory(account);

							if (databaseFactory == null)
								throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed);

							// The flag becomes true exactly when the check throws
							// _DatabaseAlreadyExists, so the true branch below handles a database
							// that exists. Any other BLEDatabaseException leaves it false and
							// leads to the "absent" message.
							bool lDatabaseDoesNotExist = false;
							try
							{
								databaseFactory.CheckDatabaseDoesNotExist(link.databaseProperties);
							}
							catch (BLEDatabaseException e)
							{
								if (e.MessageId == __BLEDatabaseExceptions._DatabaseAlreadyExists)
								{
									lDatabaseDoesNotExist = true;
								}
							}

							if (lDatabaseDoesNotExist)
							{
								// A plain connection is opened and closed with the DBO credentials
								// first, so that a bad login surfaces as DbException and is
								// reported as a failed login.
								UMAPIConnection connection = UMAPIConnection.CreateAndOpenDbConnection(databaseFactory.Provider.BuildConnectionString(link.databaseProperties, link.databaseProperties.DBO), "", false);
								connection.Close();

								// To get factory specific to DBO's connection
								databaseFactory.Connect(link.databaseProperties, link.databaseProperties.DBO, false);
								try
								{
									// Ownership is checked by the DBO name against the initial
									// catalog; if it fails, the "dbo.revoked" message is selected.
									if (!databaseFactory.IsDbOwner(link.databaseProperties.InitialCatalog, link.databaseProperties.DBO.Name))
									{
										iconType = MessageBoxIcon.Error;
										textId = "wizard.database.dbo.revoked";
										succeeded = false;
										result = false;
									}
								}
								finally
								{
									databaseFactory.Close();
								}
							}
							else
							{
								// The database was not reported as existing, so the owner cannot
								// be tested against it.
								iconType = MessageBoxIcon.Error;
								textId = "wizard.database.absent";
								succeeded = false;
								result = false;
							}
						}
						catch (ScriptInterpreterException se)
						{
							// Script errors are logged and converted as in the DBA test, ending in
							// the failed-login message.
							log.ErrorFormat("Exception in CheckConnection {0}-{1} source:'{2}' message:'{3}'" + Exception.GetExceptionLocation(se), link.databaseProperties.Datasource, link.databaseProperties.InitialCatalog, se.Source, se.Message);
							throw new BLEDatabaseException(__BLEDatabaseExceptions._LoginFailed, new object[] { account.Name }, se.Message);
						}
					}
					catch (DbException)
					{ // could otherwise receive an "A connection was successfully established with the server, but then an error occurred during the login process" for an unaccessible default DB
						iconType = MessageBoxIcon.Error;
						textId = "wizard.database.login.failed";
						succeeded = false;
						result = false;
					}
					catch (BLEDatabaseException)
					{
						iconType = MessageBoxIcon.Error;
						textId = "wizard.database.login.failed";
						succeeded = false;
						result = false;
					}

					ResourceManager resManager = new ResourceManager();
					string format = resManager.GetString(textId);
					StringBuilder stringBuilder = new StringBuilder();
					// Formatted like the DBA message, using the DBO account name or the logged
					// user's Windows account.
					stringBuilder.AppendFormat(format, (!account.LoginSecure) ? account.Name : LoggedUser.GetInstance().NTAccount);
					if (optionalileName != null)
					{
						stringBuilder.AppendFormat(" ({0})", optionalileName);
					}

					if ((succeeded && positiveConfirmationMessagesAllowed) || (!succeeded && negativeConfirmationMessagesAllowed))
					{
						MessageBox.Show(this, stringBuilder.ToString(), (link.DatabaseFactory == null) ? "" : link.DatabaseFactory.ToString(),
							MessageBoxButtons.OK, iconType);
					}
				}
			}
			return result;
		}

		#endregion
	}
}
