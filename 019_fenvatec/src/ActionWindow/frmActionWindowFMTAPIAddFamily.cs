/*
 * Gathers the name and description of a new family and adds it to the format store through
 * BLEItemFMTAPIFamilies.AddFamily in OnAction. The name is mandatory; an empty description takes
 * the name.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIAddFamily : frmActionWindow
	{
		private System.Windows.Forms.Label labelName;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;

		public frmActionWindowFMTAPIAddFamily()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIAddFamily));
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
			// frmActionWindowFMTAPIAddFamily
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIAddFamily";
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIFamilies)item).AddFamily(textBoxMandatoryName.Text, textBoxDescription.Text);
			return true;
		}
	}
}
