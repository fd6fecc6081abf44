/*
 * Changes the description of a product. OnSelectItem puts the product's name in the confirmation
 * line (its designer text kept as the format) and its description in the box; OnAction hands the
 * box, which is mandatory, to the product's Update, which writes it to the format store.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIUpdateProduct : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		private System.Windows.Forms.Label labelDescription;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryDescription;
		private string confirmationFormat;

		public frmActionWindowFMTAPIUpdateProduct()
		{
			InitializeComponent();
			confirmationFormat = labelConfirmation.Text;
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			BLEItemFMTAPIProduct product = (BLEItemFMTAPIProduct)item;
			labelConfirmation.Text = String.Format(confirmationFormat, product.Name);
			textBoxMandatoryDescription.Text = product.Description;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIUpdateProduct));
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxMandatoryDescription = new fenvatec.Controls.TextBoxMandatory();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.textBoxMandatoryDescription);
			this.clientSpace.Controls.Add(this.labelDescription);
			this.clientSpace.Controls.Add(this.labelConfirmation);
			// 
			// labelConfirmation
			// 
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.Name = "labelConfirmation";
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			// 
			// textBoxMandatoryDescription
			// 
			resources.ApplyResources(this.textBoxMandatoryDescription, "textBoxMandatoryDescription");
			this.textBoxMandatoryDescription.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryDescription.Name = "textBoxMandatoryDescription";
			// 
			// frmActionWindowFMTAPIUpdateProduct
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIUpdateProduct";
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProduct)item).Update(textBoxMandatoryDescription.Text);
			return true;
		}
	}
}
