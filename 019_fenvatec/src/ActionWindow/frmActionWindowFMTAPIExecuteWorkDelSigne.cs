/*
 * Runs the signature-removal job. It inherits the rejection window's layout, rejection-file
 * defaulting and OnAction flow, and only overrides Execute to call ExecuteDelSigne. Its designer
 * code renames inherited controls and loads this form's own sizes, fonts and title from resources.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.FMTAPI.Stds;
using fenvatec.utils;


namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkDelSigne : frmActionWindowFMTAPIExecuteWorkDelRejet
	{
        private System.ComponentModel.IContainer components;


        public frmActionWindowFMTAPIExecuteWorkDelSigne()
		{
			InitializeComponent();
        }


        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkDelSigne));
            this.SuspendLayout();
            this.linkLabelRejectionFile.Name = "linkLabelRejectionFile";
            this.textBoxFile.Name = "textBoxFile";
            this.linkFileIn.Location = ((System.Drawing.Point)(resources.GetObject("linkFileIn.Location")));
            this.linkFileIn.Name = "linkFileIn";
            this.textBoxTrace.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTrace.Font")));
            this.textBoxTrace.Name = "textBoxTrace";
            this.textBoxTrace.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTrace.Size")));
            this.labelTrace.Name = "labelTrace";
            this.linkLabelApiFmtLog.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApiFmtLog.Font")));
            this.linkLabelApiFmtLog.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApiFmtLog.Location")));
            this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
            this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
            this.panelLeftMargin.Name = "panelLeftMargin";
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            this.linkLabelOK.Name = "linkLabelOK";
            this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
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
            this.Name = "frmActionWindowFMTAPIExecuteWorkDelSigne";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Takes the same arguments as the base job, so the base OnAction handles the temp output
        /// path, the trace and the opening of the output on 0 unchanged.
        /// </summary>
        protected override long Execute(BLEItemFMTAPIWork work, string file, string ouputFile, string rejectionFile, string odbcSeparator)
        {
            return work.ExecuteDelSigne(file, ouputFile, rejectionFile, odbcSeparator);
        }

    }
}
