/*
 * Lets the user view and edit the logical units of a database properties object in a vertical
 * property grid, next to a combo box of scenarios from a database factory. Initialize must be
 * called first: it stores the properties and factory, fills the combo and builds the grid. Picking
 * a scenario rebuilds the grid from that scenario's units. Grid rows are filled by reading each
 * unit's properties through reflection, and each row is tagged with its unit. On validation the
 * edited values are written back, again by reflection, to the matching units of the stored
 * properties.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

namespace fenvatec.Wizards
{
	public class FormDatabaseProperties : UserAssistanceWindows.UserAssistanceWindow
	{
		private System.ComponentModel.Container components = null;
    protected string datasource;
    protected bool loginSecure;
    protected string user;
    protected string password;
    private System.Windows.Forms.Panel panelTop;
    private System.Windows.Forms.Panel clientSpacePrivate;
    /// <summary>
    /// Stays null until Initialize sets it. The grid builder reads its provider name for category
    /// captions, so it must be set before any grid is built.
    /// </summary>
    protected MibeVio.Database.DatabaseFactory databaseFactory = null;
    /// <summary>
    /// This is the target of OnValidation. The grid may show a scenario's units, but values are
    /// written into this object.
    /// </summary>
    private MibeVio.Database.DatabaseProperties databaseProperties;
    private System.Windows.Forms.ComboBox comboBoxScenario;
    private System.Windows.Forms.Label labelScenario;
    private DevExpress.XtraVerticalGrid.VGridControl vGridControlTablespaces;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
    /// <summary>
    /// Holds the combo text loaded from resources, captured right after InitializeComponent.
    /// </summary>
    private string defaultScenario = null;

		public FormDatabaseProperties()
		{
			// Requis pour la prise en charge du Concepteur Windows Forms
			InitializeComponent();

      // On garde le scenario par défaut
      this.defaultScenario = this.comboBoxScenario.Text;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true; the base class runs in
			// both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    #region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDatabaseProperties));
      this.clientSpacePrivate = new System.Windows.Forms.Panel();
      this.vGridControlTablespaces = new DevExpress.XtraVerticalGrid.VGridControl();
      this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.comboBoxScenario = new System.Windows.Forms.ComboBox();
      this.labelScenario = new System.Windows.Forms.Label();
      this.panelTop = new System.Windows.Forms.Panel();
      this.clientSpacePrivate.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.vGridControlTablespaces)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
      this.SuspendLayout();
      // 
      // panelTitle
      // 
      this.panelTitle.Name = "panelTitle";
      // 
      // pictureBoxValidate
      // 
      this.pictureBoxValidate.Name = "pictureBoxValidate";
      // 
      // panelTitleSep2
      // 
      this.panelTitleSep2.Name = "panelTitleSep2";
      // 
      // pictureBoxCancel
      // 
      this.pictureBoxCancel.Name = "pictureBoxCancel";
      // 
      // panelTitleSep1
      // 
      this.panelTitleSep1.Name = "panelTitleSep1";
      // 
      // clientSpacePrivate
      // 
      this.clientSpacePrivate.AccessibleDescription = resources.GetString("clientSpacePrivate.AccessibleDescription");
      this.clientSpacePrivate.AccessibleName = resources.GetString("clientSpacePrivate.AccessibleName");
      this.clientSpacePrivate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("clientSpacePrivate.Anchor")));
      this.clientSpacePrivate.AutoScroll = ((bool)(resources.GetObject("clientSpacePrivate.AutoScroll")));
      this.clientSpacePrivate.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("clientSpacePrivate.AutoScrollMargin")));
      this.clientSpacePrivate.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("clientSpacePrivate.AutoScrollMinSize")));
      this.clientSpacePrivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("clientSpacePrivate.BackgroundImage")));
      this.clientSpacePrivate.Controls.Add(this.vGridControlTablespaces);
      this.clientSpacePrivate.Controls.Add(this.comboBoxScenario);
      this.clientSpacePrivate.Controls.Add(this.labelScenario);
      this.clientSpacePrivate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("clientSpacePrivate.Dock")));
      this.clientSpacePrivate.Enabled = ((bool)(resources.GetObject("clientSpacePrivate.Enabled")));
      this.clientSpacePrivate.Font = ((System.Drawing.Font)(resources.GetObject("clientSpacePrivate.Font")));
      this.clientSpacePrivate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("clientSpacePrivate.ImeMode")));
      this.clientSpacePrivate.Location = ((System.Drawing.Point)(resources.GetObject("clientSpacePrivate.Location")));
      this.clientSpacePrivate.Name = "clientSpacePrivate";
      this.clientSpacePrivate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("clientSpacePrivate.RightToLeft")));
      this.clientSpacePrivate.Size = ((System.Drawing.Size)(resources.GetObject("clientSpacePrivate.Size")));
      this.clientSpacePrivate.TabIndex = ((int)(resources.GetObject("clientSpacePrivate.TabIndex")));
      this.clientSpacePrivate.Text = resources.GetString("clientSpacePrivate.Text");
      this.clientSpacePrivate.Visible = ((bool)(resources.GetObject("clientSpacePrivate.Visible")));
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
      this.vGridControlTablespaces.ImageList = (System.Windows.Forms.ImageList)(resources.GetObject("vGridControlTablespaces.ImageList"));
      this.vGridControlTablespaces.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("vGridControlTablespaces.ImeMode")));
      this.vGridControlTablespaces.LayoutStyle = ((DevExpress.XtraVerticalGrid.LayoutViewStyle)(resources.GetObject("vGridControlTablespaces.LayoutStyle")));
      this.vGridControlTablespaces.Location = ((System.Drawing.Point)(resources.GetObject("vGridControlTablespaces.Location")));
      this.vGridControlTablespaces.Name = "vGridControlTablespaces";
      this.vGridControlTablespaces.RecordWidth = ((int)(resources.GetObject("vGridControlTablespaces.RecordWidth")));
      this.vGridControlTablespaces.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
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
      // repositoryItemTextEdit1
      // 
      this.repositoryItemTextEdit1.AccessibleDescription = resources.GetString("repositoryItemTextEdit1.AccessibleDescription");
      this.repositoryItemTextEdit1.AccessibleName = resources.GetString("repositoryItemTextEdit1.AccessibleName");
      this.repositoryItemTextEdit1.AutoHeight = false;
      this.repositoryItemTextEdit1.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("repositoryItemTextEdit1.Mask.AutoComplete")));
      this.repositoryItemTextEdit1.Mask.BeepOnError = ((bool)(resources.GetObject("repositoryItemTextEdit1.Mask.BeepOnError")));
      this.repositoryItemTextEdit1.Mask.EditMask = resources.GetString("repositoryItemTextEdit1.Mask.EditMask");
      this.repositoryItemTextEdit1.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("repositoryItemTextEdit1.Mask.IgnoreMaskBlank")));
      this.repositoryItemTextEdit1.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit1.Mask.MaskType")));
      this.repositoryItemTextEdit1.Mask.PlaceHolder = ((char)(resources.GetObject("repositoryItemTextEdit1.Mask.PlaceHolder")));
      this.repositoryItemTextEdit1.Mask.SaveLiteral = ((bool)(resources.GetObject("repositoryItemTextEdit1.Mask.SaveLiteral")));
      this.repositoryItemTextEdit1.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEdit1.Mask.ShowPlaceHolders")));
      this.repositoryItemTextEdit1.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEdit1.Mask.UseMaskAsDisplayFormat")));
      this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
      this.repositoryItemTextEdit1.NullText = resources.GetString("repositoryItemTextEdit1.NullText");
      this.repositoryItemTextEdit1.ValidateOnEnterKey = true;
      // 
      // comboBoxScenario
      // 
      this.comboBoxScenario.AccessibleDescription = resources.GetString("comboBoxScenario.AccessibleDescription");
      this.comboBoxScenario.AccessibleName = resources.GetString("comboBoxScenario.AccessibleName");
      this.comboBoxScenario.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxScenario.Anchor")));
      this.comboBoxScenario.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxScenario.BackgroundImage")));
      this.comboBoxScenario.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxScenario.Dock")));
      this.comboBoxScenario.Enabled = ((bool)(resources.GetObject("comboBoxScenario.Enabled")));
      this.comboBoxScenario.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxScenario.Font")));
      this.comboBoxScenario.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxScenario.ImeMode")));
      this.comboBoxScenario.IntegralHeight = ((bool)(resources.GetObject("comboBoxScenario.IntegralHeight")));
      this.comboBoxScenario.ItemHeight = ((int)(resources.GetObject("comboBoxScenario.ItemHeight")));
      this.comboBoxScenario.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxScenario.Location")));
      this.comboBoxScenario.MaxDropDownItems = ((int)(resources.GetObject("comboBoxScenario.MaxDropDownItems")));
      this.comboBoxScenario.MaxLength = ((int)(resources.GetObject("comboBoxScenario.MaxLength")));
      this.comboBoxScenario.Name = "comboBoxScenario";
      this.comboBoxScenario.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxScenario.RightToLeft")));
      this.comboBoxScenario.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxScenario.Size")));
      this.comboBoxScenario.TabIndex = ((int)(resources.GetObject("comboBoxScenario.TabIndex")));
      this.comboBoxScenario.Text = resources.GetString("comboBoxScenario.Text");
      this.comboBoxScenario.Visible = ((bool)(resources.GetObject("comboBoxScenario.Visible")));
      this.comboBoxScenario.SelectedIndexChanged += new System.EventHandler(this.comboBoxScenario_SelectedIndexChanged);
      // 
      // labelScenario
      // 
      this.labelScenario.AccessibleDescription = resources.GetString("labelScenario.AccessibleDescription");
      this.labelScenario.AccessibleName = resources.GetString("labelScenario.AccessibleName");
      this.labelScenario.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelScenario.Anchor")));
      this.labelScenario.AutoSize = ((bool)(resources.GetObject("labelScenario.AutoSize")));
      this.labelScenario.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelScenario.Dock")));
      this.labelScenario.Enabled = ((bool)(resources.GetObject("labelScenario.Enabled")));
      this.labelScenario.Font = ((System.Drawing.Font)(resources.GetObject("labelScenario.Font")));
      this.labelScenario.Image = ((System.Drawing.Image)(resources.GetObject("labelScenario.Image")));
      this.labelScenario.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelScenario.ImageAlign")));
      this.labelScenario.ImageIndex = ((int)(resources.GetObject("labelScenario.ImageIndex")));
      this.labelScenario.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelScenario.ImeMode")));
      this.labelScenario.Location = ((System.Drawing.Point)(resources.GetObject("labelScenario.Location")));
      this.labelScenario.Name = "labelScenario";
      this.labelScenario.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelScenario.RightToLeft")));
      this.labelScenario.Size = ((System.Drawing.Size)(resources.GetObject("labelScenario.Size")));
      this.labelScenario.TabIndex = ((int)(resources.GetObject("labelScenario.TabIndex")));
      this.labelScenario.Text = resources.GetString("labelScenario.Text");
      this.labelScenario.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelScenario.TextAlign")));
      this.labelScenario.Visible = ((bool)(resources.GetObject("labelScenario.Visible")));
      // 
      // panelTop
      // 
      this.panelTop.AccessibleDescription = resources.GetString("panelTop.AccessibleDescription");
      this.panelTop.AccessibleName = resources.GetString("panelTop.AccessibleName");
      this.panelTop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelTop.Anchor")));
      this.panelTop.AutoScroll = ((bool)(resources.GetObject("panelTop.AutoScroll")));
      this.panelTop.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelTop.AutoScrollMargin")));
      this.panelTop.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelTop.AutoScrollMinSize")));
      this.panelTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelTop.BackgroundImage")));
      this.panelTop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelTop.Dock")));
      this.panelTop.Enabled = ((bool)(resources.GetObject("panelTop.Enabled")));
      this.panelTop.Font = ((System.Drawing.Font)(resources.GetObject("panelTop.Font")));
      this.panelTop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelTop.ImeMode")));
      this.panelTop.Location = ((System.Drawing.Point)(resources.GetObject("panelTop.Location")));
      this.panelTop.Name = "panelTop";
      this.panelTop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelTop.RightToLeft")));
      this.panelTop.Size = ((System.Drawing.Size)(resources.GetObject("panelTop.Size")));
      this.panelTop.TabIndex = ((int)(resources.GetObject("panelTop.TabIndex")));
      this.panelTop.Text = resources.GetString("panelTop.Text");
      this.panelTop.Visible = ((bool)(resources.GetObject("panelTop.Visible")));
      // 
      // FormDatabaseProperties
      // 
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackColor = System.Drawing.Color.White;
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.Controls.Add(this.clientSpacePrivate);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.Name = "FormDatabaseProperties";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
      this.Controls.SetChildIndex(this.panelTitle, 0);
      this.Controls.SetChildIndex(this.clientSpacePrivate, 0);
      this.clientSpacePrivate.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.vGridControlTablespaces)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion

    private void InitializeVerticalGrid(MibeVio.Database.DatabaseProperties databaseProperties)
    {
      // Clearing first means each scenario change replaces the rows instead of appending to them.
      this.vGridControlTablespaces.Rows.Clear();

      //
      // Paramétrage de la grille verticale
      //
      ResourceManager resourceManager = new ResourceManager();
      foreach(MibeVio.Database.DatabaseProperties.LogicalUnit logicalUnit in databaseProperties.LogicalUnits)
      {
        DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow = new DevExpress.XtraVerticalGrid.Rows.CategoryRow();
        this.vGridControlTablespaces.Rows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { categoryRow });
        categoryRow.Expanded = true;
        categoryRow.Height = -1;
        categoryRow.MaxCaptionLineCount = 1;
        categoryRow.Name = "categoryRow" + logicalUnit.Type;
        // The caption is a resource string keyed by the provider name plus ".LogicalUnit",
        // followed by a space and the unit type.
        categoryRow.Properties.Caption = resourceManager.GetString(this.databaseFactory.Provider.Name + ".LogicalUnit") + " " + logicalUnit.Type;
        categoryRow.TabStop = false;
        categoryRow.Tag = null;
        categoryRow.Visible = true;

        // Keys are property names, so duplicates collapse. A Hashtable enumerates in no set order,
        // so row order within a category need not follow attribute order.
        Hashtable attributeTable = new Hashtable();
        if (logicalUnit.Updatable)
        {
          foreach (MemberInfo memberInfo in MibeVio.Database.DatabaseProperties.LogicalUnit.LogicalUnitAttributes(logicalUnit))
            attributeTable[memberInfo.Name] = memberInfo.Name;
        }
        else
        {
          // A unit that is not updatable shows only its Name, as a disabled row.
          attributeTable["Name"] = "Name";
        }

        foreach(DictionaryEntry attributeEntry in attributeTable)
        {
          string propertyName = attributeEntry.Key.ToString();
          object propertyObject = logicalUnit.GetType().InvokeMember(
            propertyName, System.Reflection.BindingFlags.GetProperty, null, logicalUnit, null);
          // A property whose value is null gets no row, so OnValidation never writes it.
          if (propertyObject != null)
          {
            DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow = new DevExpress.XtraVerticalGrid.Rows.EditorRow();
            categoryRow.ChildRows.AddRange(new DevExpress.XtraVerticalGrid.Rows.BaseRow[] { editorRow });
            editorRow.Expanded = true;
            editorRow.Height = -1;
            editorRow.MaxCaptionLineCount = 2;
            editorRow.Name = "editorRow" + logicalUnit.Name + propertyName;
            // For example, a property Initial_Size is captioned "Initial Size", while FieldName
            // keeps the real name for the write-back.
            editorRow.Properties.Caption = propertyName.Replace("_", " ");
            editorRow.Properties.FieldName = propertyName;
            editorRow.Properties.ImageIndex = -1;
            editorRow.Properties.ReadOnly = false;
            editorRow.TabStop = true;
            // The tag carries the unit, so OnValidation can recover its type and name.
            editorRow.Tag = logicalUnit;
            editorRow.Visible = true;
            editorRow.Properties.Value = propertyObject;
            editorRow.Enabled = logicalUnit.Updatable;
          }
        }
      }
    }
    
    public void Initialize(
      MibeVio.Database.DatabaseProperties databaseProperties, 
      MibeVio.Database.DatabaseFactory databaseFactory)
    {
      this.databaseProperties = databaseProperties;
      this.databaseFactory = databaseFactory;

      //
      // Paramétrage de la Combobox des scénario
      //
      MibeVio.Database.DatabaseProperties[] scenarii = databaseFactory.GetScenarii(databaseProperties);
      this.comboBoxScenario.Items.AddRange(scenarii);

      //
      // Paramétrage de la grille verticale
      //
      this.InitializeVerticalGrid(databaseProperties);

      // Setting index 0 raises SelectedIndexChanged. The grid is then rebuilt from the first
      // scenario, replacing the rows just built from databaseProperties.
      if (this.comboBoxScenario.Items.Count > 0)
        this.comboBoxScenario.SelectedIndex = 0;
    }

    protected override void OnValidation()
    {
      // Reset runs before any lookup, so the writes below land on the reset object.
      this.databaseProperties.Reset();
      // The casts rely on the grid holding only category rows whose children are editor rows, as
      // InitializeVerticalGrid builds it. Any other row type would throw.
      foreach(DevExpress.XtraVerticalGrid.Rows.CategoryRow categoryRow in this.vGridControlTablespaces.Rows)
      {
        foreach(DevExpress.XtraVerticalGrid.Rows.EditorRow editorRow in categoryRow.ChildRows)
        {
          MibeVio.Database.DatabaseProperties.LogicalUnit logicalUnitPrototype = 
            (MibeVio.Database.DatabaseProperties.LogicalUnit)editorRow.Tag;

          // The tagged unit may come from a scenario, so the match is looked up by type and name
          // in the stored properties. With no match, the edited value is dropped.
          MibeVio.Database.DatabaseProperties.LogicalUnit logicalUnit =
            this.databaseProperties.GetLogicalUnitByType(logicalUnitPrototype.Type, logicalUnitPrototype.Name);

          if (logicalUnit != null && logicalUnit.Updatable)
          {
            string propertyName = editorRow.Properties.FieldName;
            logicalUnit.GetType().InvokeMember(
              propertyName, System.Reflection.BindingFlags.SetProperty, null, logicalUnit, 
              new Object[] { editorRow.Properties.Value });
          }
        }
      }
    }

    private void comboBoxScenario_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // The selected item is one of the objects returned by GetScenarii. Its units replace the
      // grid rows, while databaseProperties stays the write target.
      MibeVio.Database.DatabaseProperties selectedProperties = 
        (MibeVio.Database.DatabaseProperties)this.comboBoxScenario.SelectedItem;
      this.InitializeVerticalGrid(selectedProperties);
    }
	}
}
