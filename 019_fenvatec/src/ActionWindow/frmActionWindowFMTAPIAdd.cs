/*
 * Base of the FMTAPI add windows (product, family): gathers the name and description of a new item,
 * laid out by the resources of the item's own window, whose OnAction adds it to the format store. The
 * name is mandatory; an empty description takes the name.
 */
using System.Windows.Forms;

namespace fenvatec.ActionWindow
{
	public abstract class frmActionWindowFMTAPIAdd : frmActionWindow
	{
		private System.Windows.Forms.Label labelName;
		protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryName;
		private System.Windows.Forms.Label labelDescription;
		protected System.Windows.Forms.TextBox textBoxDescription;

		protected frmActionWindowFMTAPIAdd()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(GetType());
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxMandatoryName = new fenvatec.Controls.TextBoxMandatory();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.textBoxDescription);
			this.clientSpace.Controls.Add(this.labelDescription);
			this.clientSpace.Controls.Add(this.textBoxMandatoryName);
			this.clientSpace.Controls.Add(this.labelName);
			// 
			// labelName
			// 
			resources.ApplyResources(this.labelName, "labelName");
			this.labelName.Name = "labelName";
			// 
			// textBoxMandatoryName
			// 
			resources.ApplyResources(this.textBoxMandatoryName, "textBoxMandatoryName");
			this.textBoxMandatoryName.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryName.Name = "textBoxMandatoryName";
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			// 
			// textBoxDescription
			// 
			resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
			this.textBoxDescription.Name = "textBoxDescription";
			// 
			// frmActionWindowFMTAPIAdd
			// 
			resources.ApplyResources(this, "$this");
			this.Name = GetType().Name;
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
