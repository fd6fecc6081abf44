/*
 * Base of the FMTAPI update windows (product, family): changes the description of an item. Its window
 * puts the item's name in the confirmation line (the designer text, read from that window's resources,
 * kept as the format) and its description in the box; its OnAction hands the box, which is mandatory,
 * to the item's Update, which writes it to the format store.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	public abstract class frmActionWindowFMTAPIUpdate : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		private System.Windows.Forms.Label labelDescription;
		protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryDescription;
		private string confirmationFormat;

		protected frmActionWindowFMTAPIUpdate()
		{
			InitializeComponent();
			confirmationFormat = labelConfirmation.Text;
		}

		// Called by each window's OnSelectItem with its item's description.
		protected void SelectItem(IBLEItem item, string description)
		{
			labelConfirmation.Text = String.Format(confirmationFormat, item.Name);
			textBoxMandatoryDescription.Text = description;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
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
			// frmActionWindowFMTAPIUpdate
			// 
			resources.ApplyResources(this, "$this");
			this.Name = GetType().Name;
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
