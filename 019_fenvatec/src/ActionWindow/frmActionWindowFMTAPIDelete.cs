/*
 * Base of the FMTAPI delete windows (product, family, project, work): asks for confirmation before
 * the item is deleted from the format store. The label's designer text, read from the resources of
 * the item's own window, is kept as a format; OnSelectItem fills it with the item's name, and each
 * window's OnAction removes the item through its own Remove.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;

namespace fenvatec.ActionWindow
{
	public abstract class frmActionWindowFMTAPIDelete : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		private string confirmationFormat;

		protected frmActionWindowFMTAPIDelete()
		{
			InitializeComponent();
			// Kept before OnSelectItem overwrites the label, so each selection formats the designer text.
			confirmationFormat = labelConfirmation.Text;
		}

		protected override void OnSelectItem(IBLEItem item)
		{
			labelConfirmation.Text = String.Format(confirmationFormat, item.Name);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
			this.labelConfirmation = new System.Windows.Forms.Label();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.labelConfirmation);
			// 
			// labelConfirmation
			// 
			resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
			this.labelConfirmation.Name = "labelConfirmation";
			// 
			// frmActionWindowFMTAPIDelete
			// 
			resources.ApplyResources(this, "$this");
			this.Name = GetType().Name;
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
