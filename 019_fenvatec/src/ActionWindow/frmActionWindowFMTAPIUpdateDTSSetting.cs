/*
 * Changes the workgroup of the DTS web server. OnSelectItem shows the setting's current workgroup;
 * OnAction hands the box, which is mandatory, to the setting's UpdateDTSSetting, which writes it to
 * the registry.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	/// <summary>
	/// Derives directly from frmActionWindow and builds its own label and mandatory box, instead of
	/// using the FMTAPI update base.
	/// </summary>
	public class frmActionWindowFMTAPIUpdateDTSSetting : frmActionWindow
	{
		private System.Windows.Forms.Label labelWorkGroup;
		private fenvatec.Controls.TextBoxMandatory textBoxMandatoryWorkGroup;

		public frmActionWindowFMTAPIUpdateDTSSetting()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Expects a BLEItemFMTAPISetting; any other item fails the cast. The box starts with the
		/// setting's current workgroup.
		/// </summary>
		protected override void OnSelectItem(IBLEItem item)
		{
			textBoxMandatoryWorkGroup.Text = ((BLEItemFMTAPISetting)item).WebServerWorkGroup;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIUpdateDTSSetting));
			this.labelWorkGroup = new System.Windows.Forms.Label();
			this.textBoxMandatoryWorkGroup = new fenvatec.Controls.TextBoxMandatory();
			this.clientSpace.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientSpace
			// 
			this.clientSpace.Controls.Add(this.textBoxMandatoryWorkGroup);
			this.clientSpace.Controls.Add(this.labelWorkGroup);
			// 
			// labelWorkGroup
			// 
			resources.ApplyResources(this.labelWorkGroup, "labelWorkGroup");
			this.labelWorkGroup.Name = "labelWorkGroup";
			// 
			// textBoxMandatoryWorkGroup
			// 
			resources.ApplyResources(this.textBoxMandatoryWorkGroup, "textBoxMandatoryWorkGroup");
			this.textBoxMandatoryWorkGroup.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxMandatoryWorkGroup.Name = "textBoxMandatoryWorkGroup";
			// 
			// frmActionWindowFMTAPIUpdateDTSSetting
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIUpdateDTSSetting";
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Passes the box text as the new workgroup and reports success; exceptions from
		/// UpdateDTSSetting are not caught here.
		/// </summary>
		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPISetting)item).UpdateDTSSetting(textBoxMandatoryWorkGroup.Text);
			return true;
		}
	}
}
