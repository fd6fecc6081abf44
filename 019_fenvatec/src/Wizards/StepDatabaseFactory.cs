/*
 * Lets the user pick a database provider for a product and warns when that provider cannot create
 * or update the data model. Assigning Product fills the list box and selects the first entry. Each
 * selection change then shows or hides the two red warnings according to the selected factory.
 * DatabaseFactory reads the current selection back, and the configurations link opens a help
 * window for the stored product.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace fenvatec.Wizards
{
	/// <summary>
	/// Wizard step that selects the database provider of a product.
	/// </summary>
	public class StepDatabaseFactory : Step
	{
		#region Private variables and constants
		
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region Control variables

		private System.Windows.Forms.Label labelProvider;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListBox listBoxProviders;
		private System.Windows.Forms.Label labelWarningUpdate;
		private System.Windows.Forms.Label labelWarningCreation;
		private System.Windows.Forms.LinkLabel linkLabelConfigurations;

		private MibeVio.Database.Product product;

		#endregion

		#region Initialization

		public StepDatabaseFactory()
		{		
			InitializeComponent();

			// The designer resources may make the warnings visible, so they are hidden here until
			// a selection says otherwise.
			labelWarningUpdate.Visible = false;
			labelWarningCreation.Visible = false;
		}

		/// <summary>
		/// Write-only; a null value throws when the factories are read. Each assignment rebuilds
		/// the list from scratch.
		/// </summary>
		public MibeVio.Database.Product Product
		{
			set
			{
				log.DebugFormat("Product:{0}",value);

				product = value;

				listBoxProviders.Items.Clear();

				foreach (MibeVio.Database.DatabaseFactory databaseFactory in product.AvailableDatabaseFactories)
				{
					// For a product named exactly "DWH", providers whose name contains "Ora" are
					// left out of the list. All other products list every available factory.
					if(product.Name.Equals("DWH"))
					{
						if(!databaseFactory.Provider.Name.Contains("Ora"))
							listBoxProviders.Items.Add(databaseFactory);
					}
					else
					{
						listBoxProviders.Items.Add(databaseFactory);
					}
					
				}

				// Selecting index 0 raises the selection-change handler, so the warnings match the
				// first provider. With an empty list, the warnings are hidden.
				if (listBoxProviders.Items.Count > 0)
					listBoxProviders.SelectedIndex = 0;
				else
				{
					labelWarningUpdate.Visible = false;
					labelWarningCreation.Visible = false;
				}
			}
		}

		#endregion

		#region Clean up

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepDatabaseFactory));
			this.labelProvider = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.listBoxProviders = new System.Windows.Forms.ListBox();
			this.labelWarningUpdate = new System.Windows.Forms.Label();
			this.labelWarningCreation = new System.Windows.Forms.Label();
			this.linkLabelConfigurations = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// labelProvider
			// 
			this.labelProvider.AccessibleDescription = resources.GetString("labelProvider.AccessibleDescription");
			this.labelProvider.AccessibleName = resources.GetString("labelProvider.AccessibleName");
			this.labelProvider.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelProvider.Anchor")));
			this.labelProvider.AutoSize = ((bool)(resources.GetObject("labelProvider.AutoSize")));
			this.labelProvider.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelProvider.Dock")));
			this.labelProvider.Enabled = ((bool)(resources.GetObject("labelProvider.Enabled")));
			this.labelProvider.Font = ((System.Drawing.Font)(resources.GetObject("labelProvider.Font")));
			this.labelProvider.Image = ((System.Drawing.Image)(resources.GetObject("labelProvider.Image")));
			this.labelProvider.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProvider.ImageAlign")));
			this.labelProvider.ImageIndex = ((int)(resources.GetObject("labelProvider.ImageIndex")));
			this.labelProvider.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelProvider.ImeMode")));
			this.labelProvider.Location = ((System.Drawing.Point)(resources.GetObject("labelProvider.Location")));
			this.labelProvider.Name = "labelProvider";
			this.labelProvider.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelProvider.RightToLeft")));
			this.labelProvider.Size = ((System.Drawing.Size)(resources.GetObject("labelProvider.Size")));
			this.labelProvider.TabIndex = ((int)(resources.GetObject("labelProvider.TabIndex")));
			this.labelProvider.Text = resources.GetString("labelProvider.Text");
			this.labelProvider.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProvider.TextAlign")));
			this.labelProvider.Visible = ((bool)(resources.GetObject("labelProvider.Visible")));
			// 
			// panel2
			// 
			this.panel2.AccessibleDescription = resources.GetString("panel2.AccessibleDescription");
			this.panel2.AccessibleName = resources.GetString("panel2.AccessibleName");
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel2.Anchor")));
			this.panel2.AutoScroll = ((bool)(resources.GetObject("panel2.AutoScroll")));
			this.panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMargin")));
			this.panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel2.AutoScrollMinSize")));
			this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
			this.panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel2.Dock")));
			this.panel2.Enabled = ((bool)(resources.GetObject("panel2.Enabled")));
			this.panel2.Font = ((System.Drawing.Font)(resources.GetObject("panel2.Font")));
			this.panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel2.ImeMode")));
			this.panel2.Location = ((System.Drawing.Point)(resources.GetObject("panel2.Location")));
			this.panel2.Name = "panel2";
			this.panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel2.RightToLeft")));
			this.panel2.Size = ((System.Drawing.Size)(resources.GetObject("panel2.Size")));
			this.panel2.TabIndex = ((int)(resources.GetObject("panel2.TabIndex")));
			this.panel2.Text = resources.GetString("panel2.Text");
			this.panel2.Visible = ((bool)(resources.GetObject("panel2.Visible")));
			// 
			// listBoxProviders
			// 
			this.listBoxProviders.AccessibleDescription = resources.GetString("listBoxProviders.AccessibleDescription");
			this.listBoxProviders.AccessibleName = resources.GetString("listBoxProviders.AccessibleName");
			this.listBoxProviders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxProviders.Anchor")));
			this.listBoxProviders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxProviders.BackgroundImage")));
			this.listBoxProviders.ColumnWidth = ((int)(resources.GetObject("listBoxProviders.ColumnWidth")));
			this.listBoxProviders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxProviders.Dock")));
			this.listBoxProviders.Enabled = ((bool)(resources.GetObject("listBoxProviders.Enabled")));
			this.listBoxProviders.Font = ((System.Drawing.Font)(resources.GetObject("listBoxProviders.Font")));
			this.listBoxProviders.HorizontalExtent = ((int)(resources.GetObject("listBoxProviders.HorizontalExtent")));
			this.listBoxProviders.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxProviders.HorizontalScrollbar")));
			this.listBoxProviders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxProviders.ImeMode")));
			this.listBoxProviders.IntegralHeight = ((bool)(resources.GetObject("listBoxProviders.IntegralHeight")));
			this.listBoxProviders.ItemHeight = ((int)(resources.GetObject("listBoxProviders.ItemHeight")));
			this.listBoxProviders.Location = ((System.Drawing.Point)(resources.GetObject("listBoxProviders.Location")));
			this.listBoxProviders.Name = "listBoxProviders";
			this.listBoxProviders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxProviders.RightToLeft")));
			this.listBoxProviders.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxProviders.ScrollAlwaysVisible")));
			this.listBoxProviders.Size = ((System.Drawing.Size)(resources.GetObject("listBoxProviders.Size")));
			this.listBoxProviders.TabIndex = ((int)(resources.GetObject("listBoxProviders.TabIndex")));
			this.listBoxProviders.Visible = ((bool)(resources.GetObject("listBoxProviders.Visible")));
			this.listBoxProviders.SelectedValueChanged += new System.EventHandler(this.listBoxProviders_SelectedValueChanged);
			// 
			// labelWarningUpdate
			// 
			this.labelWarningUpdate.AccessibleDescription = resources.GetString("labelWarningUpdate.AccessibleDescription");
			this.labelWarningUpdate.AccessibleName = resources.GetString("labelWarningUpdate.AccessibleName");
			this.labelWarningUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWarningUpdate.Anchor")));
			this.labelWarningUpdate.AutoSize = ((bool)(resources.GetObject("labelWarningUpdate.AutoSize")));
			this.labelWarningUpdate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWarningUpdate.Dock")));
			this.labelWarningUpdate.Enabled = ((bool)(resources.GetObject("labelWarningUpdate.Enabled")));
			this.labelWarningUpdate.Font = ((System.Drawing.Font)(resources.GetObject("labelWarningUpdate.Font")));
			this.labelWarningUpdate.ForeColor = System.Drawing.Color.Red;
			this.labelWarningUpdate.Image = ((System.Drawing.Image)(resources.GetObject("labelWarningUpdate.Image")));
			this.labelWarningUpdate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningUpdate.ImageAlign")));
			this.labelWarningUpdate.ImageIndex = ((int)(resources.GetObject("labelWarningUpdate.ImageIndex")));
			this.labelWarningUpdate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWarningUpdate.ImeMode")));
			this.labelWarningUpdate.Location = ((System.Drawing.Point)(resources.GetObject("labelWarningUpdate.Location")));
			this.labelWarningUpdate.Name = "labelWarningUpdate";
			this.labelWarningUpdate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWarningUpdate.RightToLeft")));
			this.labelWarningUpdate.Size = ((System.Drawing.Size)(resources.GetObject("labelWarningUpdate.Size")));
			this.labelWarningUpdate.TabIndex = ((int)(resources.GetObject("labelWarningUpdate.TabIndex")));
			this.labelWarningUpdate.Text = resources.GetString("labelWarningUpdate.Text");
			this.labelWarningUpdate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningUpdate.TextAlign")));
			this.labelWarningUpdate.Visible = ((bool)(resources.GetObject("labelWarningUpdate.Visible")));
			// 
			// labelWarningCreation
			// 
			this.labelWarningCreation.AccessibleDescription = resources.GetString("labelWarningCreation.AccessibleDescription");
			this.labelWarningCreation.AccessibleName = resources.GetString("labelWarningCreation.AccessibleName");
			this.labelWarningCreation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWarningCreation.Anchor")));
			this.labelWarningCreation.AutoSize = ((bool)(resources.GetObject("labelWarningCreation.AutoSize")));
			this.labelWarningCreation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWarningCreation.Dock")));
			this.labelWarningCreation.Enabled = ((bool)(resources.GetObject("labelWarningCreation.Enabled")));
			this.labelWarningCreation.Font = ((System.Drawing.Font)(resources.GetObject("labelWarningCreation.Font")));
			this.labelWarningCreation.ForeColor = System.Drawing.Color.Red;
			this.labelWarningCreation.Image = ((System.Drawing.Image)(resources.GetObject("labelWarningCreation.Image")));
			this.labelWarningCreation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningCreation.ImageAlign")));
			this.labelWarningCreation.ImageIndex = ((int)(resources.GetObject("labelWarningCreation.ImageIndex")));
			this.labelWarningCreation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWarningCreation.ImeMode")));
			this.labelWarningCreation.Location = ((System.Drawing.Point)(resources.GetObject("labelWarningCreation.Location")));
			this.labelWarningCreation.Name = "labelWarningCreation";
			this.labelWarningCreation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWarningCreation.RightToLeft")));
			this.labelWarningCreation.Size = ((System.Drawing.Size)(resources.GetObject("labelWarningCreation.Size")));
			this.labelWarningCreation.TabIndex = ((int)(resources.GetObject("labelWarningCreation.TabIndex")));
			this.labelWarningCreation.Text = resources.GetString("labelWarningCreation.Text");
			this.labelWarningCreation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningCreation.TextAlign")));
			this.labelWarningCreation.Visible = ((bool)(resources.GetObject("labelWarningCreation.Visible")));
			// 
			// linkLabelConfigurations
			// 
			this.linkLabelConfigurations.AccessibleDescription = resources.GetString("linkLabelConfigurations.AccessibleDescription");
			this.linkLabelConfigurations.AccessibleName = resources.GetString("linkLabelConfigurations.AccessibleName");
			this.linkLabelConfigurations.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelConfigurations.Anchor")));
			this.linkLabelConfigurations.AutoSize = ((bool)(resources.GetObject("linkLabelConfigurations.AutoSize")));
			this.linkLabelConfigurations.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelConfigurations.Dock")));
			this.linkLabelConfigurations.Enabled = ((bool)(resources.GetObject("linkLabelConfigurations.Enabled")));
			this.linkLabelConfigurations.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelConfigurations.Font")));
			this.linkLabelConfigurations.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelConfigurations.Image")));
			this.linkLabelConfigurations.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelConfigurations.ImageAlign")));
			this.linkLabelConfigurations.ImageIndex = ((int)(resources.GetObject("linkLabelConfigurations.ImageIndex")));
			this.linkLabelConfigurations.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelConfigurations.ImeMode")));
			this.linkLabelConfigurations.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelConfigurations.LinkArea")));
			this.linkLabelConfigurations.LinkColor = System.Drawing.Color.Black;
			this.linkLabelConfigurations.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelConfigurations.Location")));
			this.linkLabelConfigurations.Name = "linkLabelConfigurations";
			this.linkLabelConfigurations.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelConfigurations.RightToLeft")));
			this.linkLabelConfigurations.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelConfigurations.Size")));
			this.linkLabelConfigurations.TabIndex = ((int)(resources.GetObject("linkLabelConfigurations.TabIndex")));
			this.linkLabelConfigurations.TabStop = true;
			this.linkLabelConfigurations.Text = resources.GetString("linkLabelConfigurations.Text");
			this.linkLabelConfigurations.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelConfigurations.TextAlign")));
			this.linkLabelConfigurations.Visible = ((bool)(resources.GetObject("linkLabelConfigurations.Visible")));
			this.linkLabelConfigurations.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelConfigurations_LinkClicked);
			// 
			// StepDatabaseFactory
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			base.Caption = resources.GetString("$this.Caption");
			this.Controls.Add(this.linkLabelConfigurations);
			this.Controls.Add(this.labelWarningCreation);
			this.Controls.Add(this.labelWarningUpdate);
			this.Controls.Add(this.listBoxProviders);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.labelProvider);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StepDatabaseFactory";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}

		#endregion

		#region SelectionIndexChanged

		private void listBoxProviders_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Nothing is selected after the list is cleared, so the null check keeps the handler
			// from dereferencing a missing factory.
			if (DatabaseFactory != null)
			{
				labelWarningCreation.Visible = !DatabaseFactory.ModelCreation.IsOperationAvailable;
				labelWarningUpdate.Visible = !DatabaseFactory.ModelUpdate.IsOperationAvailable;
			}
		}
		
		private void linkLabelConfigurations_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			UserAssistanceWindowConfigurations userAssistanceWindow = new UserAssistanceWindowConfigurations();
			userAssistanceWindow.Product = product;
						
			wizard.ShowUserAssistanceWindow(userAssistanceWindow);
		}

		#endregion

		#region Operations

		/// <summary>
		/// Null when no provider is selected, for example when the product offers none.
		/// </summary>
		public MibeVio.Database.DatabaseFactory DatabaseFactory
		{
			get
			{
				return (MibeVio.Database.DatabaseFactory) listBoxProviders.SelectedItem;
			}
		}

		#endregion
	}
}
