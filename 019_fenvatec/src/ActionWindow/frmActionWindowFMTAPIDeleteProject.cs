/*
 * Asks for confirmation before deleting a project with its works from the format store. The label's
 * designer text is kept as a format; OnSelectItem fills it with the project's name, and OnAction
 * removes the project through its own Remove.
 */
using System;
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIDeleteProject : frmActionWindow
	{
		private System.Windows.Forms.Label labelConfirmation;
		private string confirmationFormat;

		public frmActionWindowFMTAPIDeleteProject()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIDeleteProject));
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
			// frmActionWindowFMTAPIDeleteProject
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIDeleteProject";
			this.clientSpace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		protected override bool OnAction(IBLEItem item)
		{
			((BLEItemFMTAPIProject)item).Remove();
			return true;
		}
	}
}
