/*
 * Runs a payment job on the input file. OnAction clears the trace and the output link, then calls
 * ExecutePayment. The job returns a status and sets the output path through its ref argument.
 * After the trace is shown, the path goes into the link only if the status is 0 and the file
 * exists. Unlike the rejection window, the job chooses the output path and the file is not opened
 * automatically: clicking the link opens it with EditFile.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Microsoft.VisualBasic;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.FMTAPI.Stds;
using fenvatec.utils;


namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkPayment : frmActionWindowFMTAPIExecuteWork
	{
        private System.Windows.Forms.Panel panelOutput;
        private System.Windows.Forms.LinkLabel linkLabelFileOut;
        private System.Windows.Forms.Label labelFileOut;
        private System.ComponentModel.IContainer components;


        public frmActionWindowFMTAPIExecuteWorkPayment()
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkPayment));
            this.panelOutput = new System.Windows.Forms.Panel();
            this.linkLabelFileOut = new System.Windows.Forms.LinkLabel();
            this.labelFileOut = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.panelOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTrace
            // 
            this.textBoxTrace.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTrace.Font")));
            this.textBoxTrace.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTrace.Location")));
            this.textBoxTrace.Name = "textBoxTrace";
            this.textBoxTrace.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTrace.Size")));
            // 
            // panelRightMargin
            // 
            this.panelRightMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelRightMargin.Font")));
            this.panelRightMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelRightMargin.Location")));
            this.panelRightMargin.Name = "panelRightMargin";
            this.panelRightMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelRightMargin.Size")));
            // 
            // panelTrace
            // 
            this.panelTrace.Font = ((System.Drawing.Font)(resources.GetObject("panelTrace.Font")));
            this.panelTrace.Location = ((System.Drawing.Point)(resources.GetObject("panelTrace.Location")));
            this.panelTrace.Name = "panelTrace";
            this.panelTrace.Size = ((System.Drawing.Size)(resources.GetObject("panelTrace.Size")));
            // 
            // linkLabelApiFmtLog
            // 
            this.linkLabelApiFmtLog.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApiFmtLog.Font")));
            this.linkLabelApiFmtLog.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApiFmtLog.Location")));
            this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
            // 
            // labelTrace
            // 
            this.labelTrace.Name = "labelTrace";
            // 
            // panelFileIn
            // 
            this.panelFileIn.Font = ((System.Drawing.Font)(resources.GetObject("panelFileIn.Font")));
            this.panelFileIn.Name = "panelFileIn";
            this.panelFileIn.Size = ((System.Drawing.Size)(resources.GetObject("panelFileIn.Size")));
            // 
            // labelFile
            // 
            this.labelFile.Name = "labelFile";
            // 
            // linkFileIn
            // 
            this.linkFileIn.Location = ((System.Drawing.Point)(resources.GetObject("linkFileIn.Location")));
            this.linkFileIn.Name = "linkFileIn";
            // 
            // textBoxFile
            // 
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFile.Size")));
            // 
            // panelBottomMargin
            // 
            this.panelBottomMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelBottomMargin.Font")));
            this.panelBottomMargin.Location = ((System.Drawing.Point)(resources.GetObject("panelBottomMargin.Location")));
            this.panelBottomMargin.Name = "panelBottomMargin";
            this.panelBottomMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelBottomMargin.Size")));
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.Name = "panelLeftMargin";
            this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
            // 
            // linkLabelApply
            // 
            this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
            this.linkLabelOK.Name = "linkLabelOK";
            this.linkLabelOK.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelOK.Size")));
            // 
            // panelOutput
            // 
            this.panelOutput.AccessibleDescription = ((string)(resources.GetObject("panelOutput.AccessibleDescription")));
            this.panelOutput.AccessibleName = ((string)(resources.GetObject("panelOutput.AccessibleName")));
            this.panelOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelOutput.Anchor")));
            this.panelOutput.AutoScroll = ((bool)(resources.GetObject("panelOutput.AutoScroll")));
            this.panelOutput.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelOutput.AutoScrollMargin")));
            this.panelOutput.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelOutput.AutoScrollMinSize")));
            this.panelOutput.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelOutput.BackgroundImage")));
            this.panelOutput.Controls.Add(this.linkLabelFileOut);
            this.panelOutput.Controls.Add(this.labelFileOut);
            this.panelOutput.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelOutput.Dock")));
            this.panelOutput.Enabled = ((bool)(resources.GetObject("panelOutput.Enabled")));
            this.panelOutput.Font = ((System.Drawing.Font)(resources.GetObject("panelOutput.Font")));
            this.panelOutput.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelOutput.ImeMode")));
            this.panelOutput.Location = ((System.Drawing.Point)(resources.GetObject("panelOutput.Location")));
            this.panelOutput.Name = "panelOutput";
            this.panelOutput.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelOutput.RightToLeft")));
            this.panelOutput.Size = ((System.Drawing.Size)(resources.GetObject("panelOutput.Size")));
            this.panelOutput.TabIndex = ((int)(resources.GetObject("panelOutput.TabIndex")));
            this.panelOutput.Text = resources.GetString("panelOutput.Text");
            this.panelOutput.Visible = ((bool)(resources.GetObject("panelOutput.Visible")));
            // 
            // linkLabelFileOut
            // 
            this.linkLabelFileOut.AccessibleDescription = ((string)(resources.GetObject("linkLabelFileOut.AccessibleDescription")));
            this.linkLabelFileOut.AccessibleName = ((string)(resources.GetObject("linkLabelFileOut.AccessibleName")));
            this.linkLabelFileOut.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelFileOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkLabelFileOut.Anchor")));
            this.linkLabelFileOut.AutoSize = ((bool)(resources.GetObject("linkLabelFileOut.AutoSize")));
            this.linkLabelFileOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkLabelFileOut.Dock")));
            this.linkLabelFileOut.Enabled = ((bool)(resources.GetObject("linkLabelFileOut.Enabled")));
            this.linkLabelFileOut.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelFileOut.Font")));
            this.linkLabelFileOut.Image = ((System.Drawing.Image)(resources.GetObject("linkLabelFileOut.Image")));
            this.linkLabelFileOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileOut.ImageAlign")));
            this.linkLabelFileOut.ImageIndex = ((int)(resources.GetObject("linkLabelFileOut.ImageIndex")));
            this.linkLabelFileOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkLabelFileOut.ImeMode")));
            this.linkLabelFileOut.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkLabelFileOut.LinkArea")));
            this.linkLabelFileOut.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelFileOut.Location")));
            this.linkLabelFileOut.Name = "linkLabelFileOut";
            this.linkLabelFileOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkLabelFileOut.RightToLeft")));
            this.linkLabelFileOut.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelFileOut.Size")));
            this.linkLabelFileOut.TabIndex = ((int)(resources.GetObject("linkLabelFileOut.TabIndex")));
            this.linkLabelFileOut.Text = resources.GetString("linkLabelFileOut.Text");
            this.linkLabelFileOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileOut.TextAlign")));
            this.linkLabelFileOut.Visible = ((bool)(resources.GetObject("linkLabelFileOut.Visible")));
            this.linkLabelFileOut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileOut_LinkClicked);
            // 
            // labelFileOut
            // 
            this.labelFileOut.AccessibleDescription = ((string)(resources.GetObject("labelFileOut.AccessibleDescription")));
            this.labelFileOut.AccessibleName = ((string)(resources.GetObject("labelFileOut.AccessibleName")));
            this.labelFileOut.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFileOut.Anchor")));
            this.labelFileOut.AutoSize = ((bool)(resources.GetObject("labelFileOut.AutoSize")));
            this.labelFileOut.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFileOut.Dock")));
            this.labelFileOut.Enabled = ((bool)(resources.GetObject("labelFileOut.Enabled")));
            this.labelFileOut.Font = ((System.Drawing.Font)(resources.GetObject("labelFileOut.Font")));
            this.labelFileOut.Image = ((System.Drawing.Image)(resources.GetObject("labelFileOut.Image")));
            this.labelFileOut.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileOut.ImageAlign")));
            this.labelFileOut.ImageIndex = ((int)(resources.GetObject("labelFileOut.ImageIndex")));
            this.labelFileOut.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFileOut.ImeMode")));
            this.labelFileOut.Location = ((System.Drawing.Point)(resources.GetObject("labelFileOut.Location")));
            this.labelFileOut.Name = "labelFileOut";
            this.labelFileOut.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFileOut.RightToLeft")));
            this.labelFileOut.Size = ((System.Drawing.Size)(resources.GetObject("labelFileOut.Size")));
            this.labelFileOut.TabIndex = ((int)(resources.GetObject("labelFileOut.TabIndex")));
            this.labelFileOut.Text = resources.GetString("labelFileOut.Text");
            this.labelFileOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFileOut.TextAlign")));
            this.labelFileOut.Visible = ((bool)(resources.GetObject("labelFileOut.Visible")));
            // 
            // frmActionWindowFMTAPIExecuteWorkPayment
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelOutput);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFMTAPIExecuteWorkPayment";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.panelRightMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.panelBottomMargin, 0);
            this.Controls.SetChildIndex(this.textBoxTrace, 0);
            this.Controls.SetChildIndex(this.panelTrace, 0);
            this.Controls.SetChildIndex(this.panelFileIn, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.panelOutput.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			this.textBoxTrace.Clear();
            // Cleared before the run so that a failed run never leaves the previous run's path
            // clickable.
            this.linkLabelFileOut.Text = "";

			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork) item;

			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
			// Starts empty and is set by ExecutePayment through the ref parameter.
			string fileOut = "";
			long ret = work.ExecutePayment
				(this.textBoxFile.Text, 
				ref fileOut); 
			
			// Display result in trace window
			this.DisplayTrace(work, ret);
            if (ret == 0)
            {
                // A zero status alone is not enough: the link is filled only when the returned
                // path exists on disk.
                if (new System.IO.FileInfo(fileOut).Exists) {

                    this.linkLabelFileOut.Text = fileOut;
                    // Makes the whole path clickable; a 20-character path gets LinkArea(0, 20).
                    this.linkLabelFileOut.LinkArea = new LinkArea(0, fileOut.Length);
                }
            }
			}
			finally
			{
				this.Cursor = System.Windows.Forms.Cursors.Arrow;
			}
			return base.OnAction(item);
		}

        private void linkLabelFileOut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.EditFile(this.linkLabelFileOut.Text);

        }
    }
}
