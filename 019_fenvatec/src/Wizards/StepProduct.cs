/*
 * Lists the products handed in by the caller and exposes the one the user selects. The first
 * product is preselected, so Product is null only when the list is empty or nothing is selected.
 */
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using MibeVio.Database;

namespace fenvatec.Wizards
{
	/// <summary>
	/// UI for step 'Products'.
	/// </summary>
	public class StepProduct : Step
	{
		private System.Windows.Forms.ListBox listBoxProducts;
		private System.Windows.Forms.Label labelProduct;
		private System.ComponentModel.IContainer components;

		public StepProduct()
		{
			// This call is required by the Win Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StepProduct));
            this.listBoxProducts = new System.Windows.Forms.ListBox();
            this.labelProduct = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listBoxProducts
            // 
            this.listBoxProducts.AccessibleDescription = resources.GetString("listBoxProducts.AccessibleDescription");
            this.listBoxProducts.AccessibleName = resources.GetString("listBoxProducts.AccessibleName");
            this.listBoxProducts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBoxProducts.Anchor")));
            this.listBoxProducts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBoxProducts.BackgroundImage")));
            this.listBoxProducts.ColumnWidth = ((int)(resources.GetObject("listBoxProducts.ColumnWidth")));
            this.listBoxProducts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBoxProducts.Dock")));
            this.listBoxProducts.Enabled = ((bool)(resources.GetObject("listBoxProducts.Enabled")));
            this.listBoxProducts.Font = ((System.Drawing.Font)(resources.GetObject("listBoxProducts.Font")));
            this.listBoxProducts.HorizontalExtent = ((int)(resources.GetObject("listBoxProducts.HorizontalExtent")));
            this.listBoxProducts.HorizontalScrollbar = ((bool)(resources.GetObject("listBoxProducts.HorizontalScrollbar")));
            this.listBoxProducts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBoxProducts.ImeMode")));
            this.listBoxProducts.IntegralHeight = ((bool)(resources.GetObject("listBoxProducts.IntegralHeight")));
            this.listBoxProducts.ItemHeight = ((int)(resources.GetObject("listBoxProducts.ItemHeight")));
            this.listBoxProducts.Location = ((System.Drawing.Point)(resources.GetObject("listBoxProducts.Location")));
            this.listBoxProducts.Name = "listBoxProducts";
            this.listBoxProducts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBoxProducts.RightToLeft")));
            this.listBoxProducts.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBoxProducts.ScrollAlwaysVisible")));
            this.listBoxProducts.Size = ((System.Drawing.Size)(resources.GetObject("listBoxProducts.Size")));
            this.listBoxProducts.TabIndex = ((int)(resources.GetObject("listBoxProducts.TabIndex")));
            this.listBoxProducts.Visible = ((bool)(resources.GetObject("listBoxProducts.Visible")));
            // 
            // labelProduct
            // 
            this.labelProduct.AccessibleDescription = resources.GetString("labelProduct.AccessibleDescription");
            this.labelProduct.AccessibleName = resources.GetString("labelProduct.AccessibleName");
            this.labelProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelProduct.Anchor")));
            this.labelProduct.AutoSize = ((bool)(resources.GetObject("labelProduct.AutoSize")));
            this.labelProduct.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelProduct.Dock")));
            this.labelProduct.Enabled = ((bool)(resources.GetObject("labelProduct.Enabled")));
            this.labelProduct.Font = ((System.Drawing.Font)(resources.GetObject("labelProduct.Font")));
            this.labelProduct.Image = ((System.Drawing.Image)(resources.GetObject("labelProduct.Image")));
            this.labelProduct.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProduct.ImageAlign")));
            this.labelProduct.ImageIndex = ((int)(resources.GetObject("labelProduct.ImageIndex")));
            this.labelProduct.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelProduct.ImeMode")));
            this.labelProduct.Location = ((System.Drawing.Point)(resources.GetObject("labelProduct.Location")));
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelProduct.RightToLeft")));
            this.labelProduct.Size = ((System.Drawing.Size)(resources.GetObject("labelProduct.Size")));
            this.labelProduct.TabIndex = ((int)(resources.GetObject("labelProduct.TabIndex")));
            this.labelProduct.Text = resources.GetString("labelProduct.Text");
            this.labelProduct.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelProduct.TextAlign")));
            this.labelProduct.Visible = ((bool)(resources.GetObject("labelProduct.Visible")));
            // 
            // StepProduct
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Caption = resources.GetString("$this.Caption");
            this.Controls.Add(this.listBoxProducts);
            this.Controls.Add(this.labelProduct);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "StepProduct";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Write-only. Sets the list of Products available for the user.
        /// </summary>
        public Product[] AvailableProducts
        {
            set
            {
                listBoxProducts.Items.Clear();
                // A null array throws here; an empty one leaves the list empty and nothing
                // selected.
                foreach (Product _product in value)
                {
                    listBoxProducts.Items.Add(_product);
                    // This is set on every pass, so the first product stays selected once any are
                    // added.
                    listBoxProducts.SelectedIndex = 0;
                }
            }
		}

        /// <summary>
        /// Accesses to the user selected product.
        /// </summary>
        public Product Product
        {
            get
            {
                // Returns null when no item is selected.
                return (Product)listBoxProducts.SelectedItem;
            }
        }
    }
}
