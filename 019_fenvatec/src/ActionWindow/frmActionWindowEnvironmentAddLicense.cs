/*
 * Presents a form for adding a license to the environment. The constructor lists every available
 * license in the product combo box, labelling each from a resource string keyed by its product.
 * OnAction then passes the chosen license, the customer text and the key text to the licenses item
 * it receives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fenvatec.Controls;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Summary description for frmActionWindowEnvironmentAddLicense.
	/// </summary>
	public class frmActionWindowEnvironmentAddLicense : frmActionWindow
	{
		private System.Windows.Forms.Label labelProduct;
		private ComboBoxMandatory comboBoxMandatoryProduct;
		private System.Windows.Forms.Label labelCustomer;
		private System.Windows.Forms.Label labelKey;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryKey;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryCustomer;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmActionWindowEnvironmentAddLicense() 
			: base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Each LicenseInfo is added to the combo as the object itself, so OnAction can read it
			// straight back from SelectedItem. Its Text is set first from the resource key
			// "License." followed by the product.
			foreach (MibeVio.Environment.LicenseInfo li in MibeVio.Environment.BLEEnvironmentLicenses.GetInstance().AvailableLicenses)
			{
				ResourceManager resourceManager = new ResourceManager();
				li.Text = resourceManager.GetString("License." + li.Product);
				comboBoxMandatoryProduct.Items.Add(li);
			}

		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowEnvironmentAddLicense));
			this.textBoxMandatoryKey = new fenvatec.Controls.TextBoxMandatory();
			this.textBoxMandatoryCustomer = new fenvatec.Controls.TextBoxMandatory();
			this.labelKey = new System.Windows.Forms.Label();
			this.labelCustomer = new System.Windows.Forms.Label();
			this.comboBoxMandatoryProduct = new fenvatec.Controls.ComboBoxMandatory();
			this.labelProduct = new System.Windows.Forms.Label();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
			this.panelLeftMargin.Name = "panelLeftMargin";
			this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
			// 
			// linkLabelCancel
			// 
			this.linkLabelCancel.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelCancel.Font")));
			this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
			this.linkLabelCancel.Name = "linkLabelCancel";
			this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
			// 
			// linkLabelApply
			// 
			this.linkLabelApply.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApply.Font")));
			this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
			this.linkLabelApply.Name = "linkLabelApply";
			this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
			// 
			// linkLabelOK
			// 
			this.linkLabelOK.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelOK.Font")));
			this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
			this.linkLabelOK.Name = "linkLabelOK";
			this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
			// 
			// clientSpace
			// 
			this.clientSpace.BackColor = System.Drawing.SystemColors.Window;
			this.clientSpace.Controls.Add(this.textBoxMandatoryKey);
			this.clientSpace.Controls.Add(this.textBoxMandatoryCustomer);
			this.clientSpace.Controls.Add(this.labelKey);
			this.clientSpace.Controls.Add(this.labelCustomer);
			this.clientSpace.Controls.Add(this.comboBoxMandatoryProduct);
			this.clientSpace.Controls.Add(this.labelProduct);
			this.clientSpace.Location = ((System.Drawing.Point)(resources.GetObject("clientSpace.Location")));
			this.clientSpace.Name = "clientSpace";
			this.clientSpace.Size = ((System.Drawing.Size)(resources.GetObject("clientSpace.Size")));
			// 
			// textBoxMandatoryKey
			// 
			this.textBoxMandatoryKey.AccessibleDescription = resources.GetString("textBoxMandatoryKey.AccessibleDescription");
			this.textBoxMandatoryKey.AccessibleName = resources.GetString("textBoxMandatoryKey.AccessibleName");
			this.textBoxMandatoryKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryKey.Anchor")));
			this.textBoxMandatoryKey.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryKey.AutoScroll")));
			this.textBoxMandatoryKey.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.AutoScrollMargin")));
			this.textBoxMandatoryKey.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.AutoScrollMinSize")));
			this.textBoxMandatoryKey.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryKey.BackgroundImage")));
			this.textBoxMandatoryKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryKey.Dock")));
			this.textBoxMandatoryKey.Enabled = ((bool)(resources.GetObject("textBoxMandatoryKey.Enabled")));
			this.textBoxMandatoryKey.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryKey.Font")));
			this.textBoxMandatoryKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryKey.ImeMode")));
			this.textBoxMandatoryKey.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryKey.Location")));
			this.textBoxMandatoryKey.MaxLength = 0;
			this.textBoxMandatoryKey.Name = "textBoxMandatoryKey";
			this.textBoxMandatoryKey.Regex = null;
			this.textBoxMandatoryKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryKey.RightToLeft")));
			this.textBoxMandatoryKey.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryKey.Size")));
			this.textBoxMandatoryKey.TabIndex = ((int)(resources.GetObject("textBoxMandatoryKey.TabIndex")));
			this.textBoxMandatoryKey.Visible = ((bool)(resources.GetObject("textBoxMandatoryKey.Visible")));
			// 
			// textBoxMandatoryCustomer
			// 
			this.textBoxMandatoryCustomer.AccessibleDescription = resources.GetString("textBoxMandatoryCustomer.AccessibleDescription");
			this.textBoxMandatoryCustomer.AccessibleName = resources.GetString("textBoxMandatoryCustomer.AccessibleName");
			this.textBoxMandatoryCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryCustomer.Anchor")));
			this.textBoxMandatoryCustomer.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryCustomer.AutoScroll")));
			this.textBoxMandatoryCustomer.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.AutoScrollMargin")));
			this.textBoxMandatoryCustomer.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.AutoScrollMinSize")));
			this.textBoxMandatoryCustomer.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryCustomer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryCustomer.BackgroundImage")));
			this.textBoxMandatoryCustomer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryCustomer.Dock")));
			this.textBoxMandatoryCustomer.Enabled = ((bool)(resources.GetObject("textBoxMandatoryCustomer.Enabled")));
			this.textBoxMandatoryCustomer.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryCustomer.Font")));
			this.textBoxMandatoryCustomer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryCustomer.ImeMode")));
			this.textBoxMandatoryCustomer.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryCustomer.Location")));
			this.textBoxMandatoryCustomer.MaxLength = 59;
			this.textBoxMandatoryCustomer.Name = "textBoxMandatoryCustomer";
			this.textBoxMandatoryCustomer.Regex = null;
			this.textBoxMandatoryCustomer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryCustomer.RightToLeft")));
			this.textBoxMandatoryCustomer.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryCustomer.Size")));
			this.textBoxMandatoryCustomer.TabIndex = ((int)(resources.GetObject("textBoxMandatoryCustomer.TabIndex")));
			this.textBoxMandatoryCustomer.Visible = ((bool)(resources.GetObject("textBoxMandatoryCustomer.Visible")));
			// 
			// labelKey
			// 
			this.labelKey.AccessibleDescription = resources.GetString("labelKey.AccessibleDescription");
			this.labelKey.AccessibleName = resources.GetString("labelKey.AccessibleName");
			this.labelKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelKey.Anchor")));
			this.labelKey.AutoSize = ((bool)(resources.GetObject("labelKey.AutoSize")));
			this.labelKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelKey.Dock")));
			this.labelKey.Enabled = ((bool)(resources.GetObject("labelKey.Enabled")));
			this.labelKey.Font = ((System.Drawing.Font)(resources.GetObject("labelKey.Font")));
			this.labelKey.Image = ((System.Drawing.Image)(resources.GetObject("labelKey.Image")));
			this.labelKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.ImageAlign")));
			this.labelKey.ImageIndex = ((int)(resources.GetObject("labelKey.ImageIndex")));
			this.labelKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelKey.ImeMode")));
			this.labelKey.Location = ((System.Drawing.Point)(resources.GetObject("labelKey.Location")));
			this.labelKey.Name = "labelKey";
			this.labelKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelKey.RightToLeft")));
			this.labelKey.Size = ((System.Drawing.Size)(resources.GetObject("labelKey.Size")));
			this.labelKey.TabIndex = ((int)(resources.GetObject("labelKey.TabIndex")));
			this.labelKey.Text = resources.GetString("labelKey.Text");
			this.labelKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.TextAlign")));
			this.labelKey.Visible = ((bool)(resources.GetObject("labelKey.Visible")));
			// 
			// labelCustomer
			// 
			this.labelCustomer.AccessibleDescription = resources.GetString("labelCustomer.AccessibleDescription");
			this.labelCustomer.AccessibleName = resources.GetString("labelCustomer.AccessibleName");
			this.labelCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCustomer.Anchor")));
			this.labelCustomer.AutoSize = ((bool)(resources.GetObject("labelCustomer.AutoSize")));
			this.labelCustomer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCustomer.Dock")));
			this.labelCustomer.Enabled = ((bool)(resources.GetObject("labelCustomer.Enabled")));
			this.labelCustomer.Font = ((System.Drawing.Font)(resources.GetObject("labelCustomer.Font")));
			this.labelCustomer.Image = ((System.Drawing.Image)(resources.GetObject("labelCustomer.Image")));
			this.labelCustomer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomer.ImageAlign")));
			this.labelCustomer.ImageIndex = ((int)(resources.GetObject("labelCustomer.ImageIndex")));
			this.labelCustomer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCustomer.ImeMode")));
			this.labelCustomer.Location = ((System.Drawing.Point)(resources.GetObject("labelCustomer.Location")));
			this.labelCustomer.Name = "labelCustomer";
			this.labelCustomer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCustomer.RightToLeft")));
			this.labelCustomer.Size = ((System.Drawing.Size)(resources.GetObject("labelCustomer.Size")));
			this.labelCustomer.TabIndex = ((int)(resources.GetObject("labelCustomer.TabIndex")));
			this.labelCustomer.Text = resources.GetString("labelCustomer.Text");
			this.labelCustomer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomer.TextAlign")));
			this.labelCustomer.Visible = ((bool)(resources.GetObject("labelCustomer.Visible")));
			// 
			// comboBoxMandatoryProduct
			// 
			this.comboBoxMandatoryProduct.AccessibleDescription = resources.GetString("comboBoxMandatoryProduct.AccessibleDescription");
			this.comboBoxMandatoryProduct.AccessibleName = resources.GetString("comboBoxMandatoryProduct.AccessibleName");
			this.comboBoxMandatoryProduct.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxMandatoryProduct.Anchor")));
			this.comboBoxMandatoryProduct.AutoScroll = ((bool)(resources.GetObject("comboBoxMandatoryProduct.AutoScroll")));
			this.comboBoxMandatoryProduct.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryProduct.AutoScrollMargin")));
			this.comboBoxMandatoryProduct.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryProduct.AutoScrollMinSize")));
			this.comboBoxMandatoryProduct.BackColor = System.Drawing.Color.White;
			this.comboBoxMandatoryProduct.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxMandatoryProduct.BackgroundImage")));
			this.comboBoxMandatoryProduct.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxMandatoryProduct.Dock")));
			this.comboBoxMandatoryProduct.Enabled = ((bool)(resources.GetObject("comboBoxMandatoryProduct.Enabled")));
			this.comboBoxMandatoryProduct.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxMandatoryProduct.Font")));
			this.comboBoxMandatoryProduct.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxMandatoryProduct.ImeMode")));
			this.comboBoxMandatoryProduct.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxMandatoryProduct.Location")));
			this.comboBoxMandatoryProduct.MaxLength = 0;
			this.comboBoxMandatoryProduct.Name = "comboBoxMandatoryProduct";
			this.comboBoxMandatoryProduct.Regex = null;
			this.comboBoxMandatoryProduct.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxMandatoryProduct.RightToLeft")));
			this.comboBoxMandatoryProduct.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxMandatoryProduct.Size")));
			this.comboBoxMandatoryProduct.TabIndex = ((int)(resources.GetObject("comboBoxMandatoryProduct.TabIndex")));
			this.comboBoxMandatoryProduct.Visible = ((bool)(resources.GetObject("comboBoxMandatoryProduct.Visible")));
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
			// frmActionWindowEnvironmentAddLicense
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmActionWindowEnvironmentAddLicense";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Action implementation

		/// <summary>
		/// Casts item to the environment licenses collection, so any other type throws
		/// InvalidCastException. A null SelectedItem casts to null and is passed on as is. Returns
		/// false, where the delete window's OnAction returns true.
		/// </summary>
		protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			MibeVio.Environment.BLEEnvironmentLicenses environmentLicenses = (MibeVio.Environment.BLEEnvironmentLicenses)item;
			MibeVio.Environment.LicenseInfo product = (MibeVio.Environment.LicenseInfo)comboBoxMandatoryProduct.SelectedItem;
			environmentLicenses.AddLicense(product, textBoxMandatoryCustomer.Text, textBoxMandatoryKey.Text);
			return false;
		}
		#endregion

	}
}
