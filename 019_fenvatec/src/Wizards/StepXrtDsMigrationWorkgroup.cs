/*
 * A wizard step that shows one XrtDsIni's profile and connection strings and takes a workgroup
 * name for it. The caller sets XrtDsIni before the step is entered. OnEnter fills the header label
 * from a format string saved at construction and lists each connection string as a block of lines.
 * It prefills the combo box with the profile name minus its spaces, then loads the combo's items
 * from the database's data-links groups. WorkgroupName reads back whatever text the combo holds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using fenvatec.Controls;
using MibeVio.Database;
using MibeVio.Log;
using MibeVio.Environment;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Summary description for StepXrtDsMigrationWorkgroup.
	/// </summary>
	public class StepXrtDsMigrationWorkgroup : Step
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelXrtDsIniFile;
		/// <summary>
		/// The label's designer text, kept as the pattern that OnEnter fills with the profile name.
		/// Because it is saved once, repeated entries never reformat text that has already been
		/// formatted.
		/// </summary>
		private string labelXrtDsIniFileFormat;
		private System.Windows.Forms.ListBox listBoxConnectionStrings;
		private System.Windows.Forms.Label labelWorkgroup;
		private fenvatec.Controls.ComboBoxMandatory comboBoxMandatoryWorkgroup;
		/// <summary>
		/// Null until the setter runs; OnEnter then leaves the label and the list box as they were.
		/// </summary>
		private XrtDsIni xrtDsIni = null;

		public StepXrtDsMigrationWorkgroup()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Has to run after InitializeComponent, which loads the label text from resources.
			this.labelXrtDsIniFileFormat = this.labelXrtDsIniFile.Text;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepXrtDsMigrationWorkgroup));
			this.labelXrtDsIniFile = new System.Windows.Forms.Label();
			this.listBoxConnectionStrings = new System.Windows.Forms.ListBox();
			this.labelWorkgroup = new System.Windows.Forms.Label();
			this.comboBoxMandatoryWorkgroup = new fenvatec.Controls.ComboBoxMandatory();
			this.SuspendLayout();
			// 
			// labelXrtDsIniFile
			// 
			this.labelXrtDsIniFile.AccessibleDescription = resources.GetString("labelXrtDsIniFile.AccessibleDescription");
			this.labelXrtDsIniFile.AccessibleName = resources.GetString("labelXrtDsIniFile.AccessibleName");
			this.labelXrtDsIniFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelXrtDsIniFile.Anchor")));
			this.labelXrtDsIniFile.AutoSize = ((bool)(resources.GetObject("labelXrtDsIniFile.AutoSize")));
			this.labelXrtDsIniFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelXrtDsIniFile.Dock")));
			this.labelXrtDsIniFile.Enabled = ((bool)(resources.GetObject("labelXrtDsIniFile.Enabled")));
			this.labelXrtDsIniFile.Font = ((System.Drawing.Font)(resources.GetObject("labelXrtDsIniFile.Font")));
			this.labelXrtDsIniFile.Image = ((System.Drawing.Image)(resources.GetObject("labelXrtDsIniFile.Image")));
			this.labelXrtDsIniFile.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelXrtDsIniFile.ImageAlign")));
			this.labelXrtDsIniFile.ImageIndex = ((int)(resources.GetObject("labelXrtDsIniFile.ImageIndex")));
			this.labelXrtDsIniFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelXrtDsIniFile.ImeMode")));
			this.labelXrtDsIniFile.Location = ((System.Drawing.Point)(resources.GetObject("labelXrtDsIniFile.Location")));
			this.labelXrtDsIniFile.Name = "labelXrtDsIniFile";
			this.labelXrtDsIniFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelXrtDsIniFile.RightToLeft")));
			this.labelXrtDsIniFile.Size = ((System.Drawing.Size)(resources.GetObject("labelXrtDsIniFile.Size")));
			this.labelXrtDsIniFile.TabIndex = ((int)(resources.GetObject("labelXrtDsIniFile.TabIndex")));
			this.labelXrtDsIniFile.Text = resources.GetString("labelXrtDsIniFile.Text");
			this.labelXrtDsIniFile.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelXrtDsIniFile.TextAlign")));
			this.labelXrtDsIniFile.Visible = ((bool)(resources.GetObject("labelXrtDsIniFile.Visible")));
			// 
			// listBoxConnectionStrings
			// 
			this.listBoxConnectionStrings.AccessibleDescription = resources.GetString("listBoxConnectionStrings.AccessibleDescription");
			this.listBoxConnectionStrings.AccessibleName = resources.GetString("listBoxConnectionStrings.AccessibleName");
			this.listBoxConnectionStrings.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxConnectionStrings.Anchor")));
			this.listBoxConnectionStrings.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxConnectionStrings.BackgroundImage")));
			this.listBoxConnectionStrings.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxConnectionStrings.ColumnWidth = ((int)(resources.GetObject("listBoxConnectionStrings.ColumnWidth")));
			this.listBoxConnectionStrings.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxConnectionStrings.Dock")));
			this.listBoxConnectionStrings.Enabled = ((bool)(resources.GetObject("listBoxConnectionStrings.Enabled")));
			this.listBoxConnectionStrings.Font = ((System.Drawing.Font)(resources.GetObject("listBoxConnectionStrings.Font")));
			this.listBoxConnectionStrings.HorizontalExtent = ((int)(resources.GetObject("listBoxConnectionStrings.HorizontalExtent")));
			this.listBoxConnectionStrings.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxConnectionStrings.HorizontalScrollbar")));
			this.listBoxConnectionStrings.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxConnectionStrings.ImeMode")));
			this.listBoxConnectionStrings.IntegralHeight = ((bool)(resources.GetObject("listBoxConnectionStrings.IntegralHeight")));
			this.listBoxConnectionStrings.ItemHeight = ((int)(resources.GetObject("listBoxConnectionStrings.ItemHeight")));
			this.listBoxConnectionStrings.Location = ((System.Drawing.Point)(resources.GetObject("listBoxConnectionStrings.Location")));
			this.listBoxConnectionStrings.Name = "listBoxConnectionStrings";
			this.listBoxConnectionStrings.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxConnectionStrings.RightToLeft")));
			this.listBoxConnectionStrings.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxConnectionStrings.ScrollAlwaysVisible")));
			this.listBoxConnectionStrings.Size = ((System.Drawing.Size)(resources.GetObject("listBoxConnectionStrings.Size")));
			this.listBoxConnectionStrings.TabIndex = ((int)(resources.GetObject("listBoxConnectionStrings.TabIndex")));
			this.listBoxConnectionStrings.Visible = ((bool)(resources.GetObject("listBoxConnectionStrings.Visible")));
			// 
			// labelWorkgroup
			// 
			this.labelWorkgroup.AccessibleDescription = resources.GetString("labelWorkgroup.AccessibleDescription");
			this.labelWorkgroup.AccessibleName = resources.GetString("labelWorkgroup.AccessibleName");
			this.labelWorkgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWorkgroup.Anchor")));
			this.labelWorkgroup.AutoSize = ((bool)(resources.GetObject("labelWorkgroup.AutoSize")));
			this.labelWorkgroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWorkgroup.Dock")));
			this.labelWorkgroup.Enabled = ((bool)(resources.GetObject("labelWorkgroup.Enabled")));
			this.labelWorkgroup.Font = ((System.Drawing.Font)(resources.GetObject("labelWorkgroup.Font")));
			this.labelWorkgroup.Image = ((System.Drawing.Image)(resources.GetObject("labelWorkgroup.Image")));
			this.labelWorkgroup.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWorkgroup.ImageAlign")));
			this.labelWorkgroup.ImageIndex = ((int)(resources.GetObject("labelWorkgroup.ImageIndex")));
			this.labelWorkgroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWorkgroup.ImeMode")));
			this.labelWorkgroup.Location = ((System.Drawing.Point)(resources.GetObject("labelWorkgroup.Location")));
			this.labelWorkgroup.Name = "labelWorkgroup";
			this.labelWorkgroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWorkgroup.RightToLeft")));
			this.labelWorkgroup.Size = ((System.Drawing.Size)(resources.GetObject("labelWorkgroup.Size")));
			this.labelWorkgroup.TabIndex = ((int)(resources.GetObject("labelWorkgroup.TabIndex")));
			this.labelWorkgroup.Text = resources.GetString("labelWorkgroup.Text");
			this.labelWorkgroup.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWorkgroup.TextAlign")));
			this.labelWorkgroup.Visible = ((bool)(resources.GetObject("labelWorkgroup.Visible")));
			// 
			// comboBoxMandatoryWorkgroup
			// 
			this.comboBoxMandatoryWorkgroup.AccessibleDescription = resources.GetString("comboBoxMandatoryWorkgroup.AccessibleDescription");
			this.comboBoxMandatoryWorkgroup.AccessibleName = resources.GetString("comboBoxMandatoryWorkgroup.AccessibleName");
			this.comboBoxMandatoryWorkgroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMandatoryWorkgroup.Anchor")));
			this.comboBoxMandatoryWorkgroup.AutoScroll = ((bool)(resources.GetObject("comboBoxMandatoryWorkgroup.AutoScroll")));
			this.comboBoxMandatoryWorkgroup.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryWorkgroup.AutoScrollMargin")));
			this.comboBoxMandatoryWorkgroup.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryWorkgroup.AutoScrollMinSize")));
			this.comboBoxMandatoryWorkgroup.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryWorkgroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMandatoryWorkgroup.BackgroundImage")));
			this.comboBoxMandatoryWorkgroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMandatoryWorkgroup.Dock")));
			this.comboBoxMandatoryWorkgroup.Enabled = ((bool)(resources.GetObject("comboBoxMandatoryWorkgroup.Enabled")));
			this.comboBoxMandatoryWorkgroup.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxMandatoryWorkgroup.Font")));
			this.comboBoxMandatoryWorkgroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMandatoryWorkgroup.ImeMode")));
			this.comboBoxMandatoryWorkgroup.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMandatoryWorkgroup.Location")));
			this.comboBoxMandatoryWorkgroup.MaxLength = 0;
			this.comboBoxMandatoryWorkgroup.Name = "comboBoxMandatoryWorkgroup";
			this.comboBoxMandatoryWorkgroup.Regex = null;
			this.comboBoxMandatoryWorkgroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMandatoryWorkgroup.RightToLeft")));
			this.comboBoxMandatoryWorkgroup.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryWorkgroup.Size")));
			this.comboBoxMandatoryWorkgroup.TabIndex = ((int)(resources.GetObject("comboBoxMandatoryWorkgroup.TabIndex")));
			this.comboBoxMandatoryWorkgroup.Visible = ((bool)(resources.GetObject("comboBoxMandatoryWorkgroup.Visible")));
			// 
			// StepXrtDsMigrationWorkgroup
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Caption = resources.GetString("$this.Caption");
			this.Controls.Add(this.comboBoxMandatoryWorkgroup);
			this.Controls.Add(this.labelWorkgroup);
			this.Controls.Add(this.listBoxConnectionStrings);
			this.Controls.Add(this.labelXrtDsIniFile);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StepXrtDsMigrationWorkgroup";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
    #endregion

    public XrtDsIni XrtDsIni
    {
      set
      {
        this.xrtDsIni = value;
      }
    }

    protected override void OnEnter()
		{
      if (this.xrtDsIni != null)
      {
        this.labelXrtDsIniFile.Text = String.Format(this.labelXrtDsIniFileFormat, this.xrtDsIni.Profile);
        this.listBoxConnectionStrings.Items.Clear();
        if (this.xrtDsIni.ConnectionStrings != null)
        {
          foreach (XrtDsIniConnectionString xrtDsIniConnectionString in this.xrtDsIni.ConnectionStrings)
          {
            // A missing Product or DatabaseFactory shows as "?" so a partly filled entry still
            // lists.
            String product = (xrtDsIniConnectionString.Product != null) ? xrtDsIniConnectionString.Product.ToString() : "?";
            // Each connection string adds five lines. For example, name Main with product P gives
            // "Main:P", then indented DBMS, Data Source and Initial Catalog lines, then a blank
            // spacer.
            String label = xrtDsIniConnectionString.Name + ":" + product;
            this.listBoxConnectionStrings.Items.Add(label);
              
            String friendlyName = (xrtDsIniConnectionString.DatabaseFactory != null) ? xrtDsIniConnectionString.DatabaseFactory.FriendlyName : "?";
            this.listBoxConnectionStrings.Items.Add("   - DBMS:" + friendlyName);
            this.listBoxConnectionStrings.Items.Add("   - Data Source:" + xrtDsIniConnectionString.DataSource);
            this.listBoxConnectionStrings.Items.Add("   - Initial Catalog:" + xrtDsIniConnectionString.InitialCatalog);
            this.listBoxConnectionStrings.Items.Add(" ");
          }
        }
        String text = this.xrtDsIni.Profile;
        // Only spaces are removed, so a profile "My Profile" prefills the combo with "MyProfile".
        text = text.Replace(" ", System.String.Empty);
        this.comboBoxMandatoryWorkgroup.Text = text;
      }
      // Populate comboBoxMandatoryWorkgroup
      this.comboBoxMandatoryWorkgroup.Items.Clear();
			// This runs on every entry, even when xrtDsIni is null. The items are group objects,
			// and the combo shows each one through its ToString.
			foreach (BLEItemDataLinksGroup itemDataLinksGroup in BLEDatabase.GetInstance().DataLinksGroups)
			{
				this.comboBoxMandatoryWorkgroup.Items.Add(itemDataLinksGroup);
			}
		}

		/// <summary>
		/// Returns the combo text, which may be the prefilled profile name, text the user typed, or
		/// the display text of a chosen group.
		/// </summary>
		public String WorkgroupName
		{
			get
			{
				return this.comboBoxMandatoryWorkgroup.Text;
			}
		}
	}
}
