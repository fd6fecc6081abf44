/*
 * Runs a reject-removal job on the input file and shows its output. Selecting an item or running
 * the action calls SetRejectionFile, which fills an empty rejection box with a temp file holding
 * only a header line. OnAction passes the input path, a fixed temp output path, that rejection
 * file and the ODBC separator to the virtual Execute, then shows the trace. It opens the output
 * only when the job returns 0. Subclasses swap the job by overriding Execute and keep the rest of
 * this flow.
 */
using System;
using System.ComponentModel;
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
	public class frmActionWindowFMTAPIExecuteWorkDelRejet : frmActionWindowFMTAPIExecuteWork
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelReject;
        private System.Windows.Forms.TextBox textBoxRejectionFile;
        protected System.Windows.Forms.LinkLabel linkLabelRejectionFile;
        private System.Windows.Forms.Label labelReject;
        private System.Windows.Forms.Panel panelOutput;
        private System.Windows.Forms.LinkLabel linkLabelFileOut;
        private System.Windows.Forms.Label labelFileOut;


        public frmActionWindowFMTAPIExecuteWorkDelRejet()
		{
			InitializeComponent();
            this.linkLabelFileOut.Text = "";
        }

        /// <summary>
        /// Fills the rejection box as soon as an item is selected, so the user sees which rejection
        /// file will be passed before running anything.
        /// </summary>
        protected override void OnSelectItem(IBLEItem item)
        {
            base.OnSelectItem(item);
            this.SetRejectionFile();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkDelRejet));
            this.panelReject = new System.Windows.Forms.Panel();
            this.textBoxRejectionFile = new System.Windows.Forms.TextBox();
            this.linkLabelRejectionFile = new System.Windows.Forms.LinkLabel();
            this.labelReject = new System.Windows.Forms.Label();
            this.panelOutput = new System.Windows.Forms.Panel();
            this.linkLabelFileOut = new System.Windows.Forms.LinkLabel();
            this.labelFileOut = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.panelReject.SuspendLayout();
            this.panelOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTrace
            // 
            resources.ApplyResources(this.textBoxTrace, "textBoxTrace");
            // 
            // panelRightMargin
            // 
            resources.ApplyResources(this.panelRightMargin, "panelRightMargin");
            // 
            // panelTrace
            // 
            resources.ApplyResources(this.panelTrace, "panelTrace");
            // 
            // linkLabelApiFmtLog
            // 
            resources.ApplyResources(this.linkLabelApiFmtLog, "linkLabelApiFmtLog");
            // 
            // panelFileIn
            // 
            resources.ApplyResources(this.panelFileIn, "panelFileIn");
            // 
            // linkFileIn
            // 
            resources.ApplyResources(this.linkFileIn, "linkFileIn");
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            // 
            // panelBottomMargin
            // 
            resources.ApplyResources(this.panelBottomMargin, "panelBottomMargin");
            // 
            // panelLeftMargin
            // 
            resources.ApplyResources(this.panelLeftMargin, "panelLeftMargin");
            // 
            // linkLabelCancel
            // 
            resources.ApplyResources(this.linkLabelCancel, "linkLabelCancel");
            // 
            // linkLabelApply
            // 
            resources.ApplyResources(this.linkLabelApply, "linkLabelApply");
            // 
            // linkLabelOK
            // 
            resources.ApplyResources(this.linkLabelOK, "linkLabelOK");
            // 
            // clientSpace
            // 
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // panelReject
            // 
            this.panelReject.Controls.Add(this.textBoxRejectionFile);
            this.panelReject.Controls.Add(this.linkLabelRejectionFile);
            this.panelReject.Controls.Add(this.labelReject);
            resources.ApplyResources(this.panelReject, "panelReject");
            this.panelReject.Name = "panelReject";
            // 
            // textBoxRejectionFile
            // 
            resources.ApplyResources(this.textBoxRejectionFile, "textBoxRejectionFile");
            this.textBoxRejectionFile.Name = "textBoxRejectionFile";
            this.textBoxRejectionFile.DoubleClick += new System.EventHandler(this.textBoxRejectionFile_DoubleClick);
            // 
            // linkLabelRejectionFile
            // 
            this.linkLabelRejectionFile.ActiveLinkColor = System.Drawing.Color.Black;
            this.linkLabelRejectionFile.DisabledLinkColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.linkLabelRejectionFile, "linkLabelRejectionFile");
            this.linkLabelRejectionFile.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabelRejectionFile.LinkColor = System.Drawing.Color.Black;
            this.linkLabelRejectionFile.Name = "linkLabelRejectionFile";
            this.linkLabelRejectionFile.TabStop = true;
            this.linkLabelRejectionFile.VisitedLinkColor = System.Drawing.Color.Black;
            this.linkLabelRejectionFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRejectionFile_LinkClicked);
            // 
            // labelReject
            // 
            resources.ApplyResources(this.labelReject, "labelReject");
            this.labelReject.Name = "labelReject";
            // 
            // panelOutput
            // 
            this.panelOutput.Controls.Add(this.linkLabelFileOut);
            this.panelOutput.Controls.Add(this.labelFileOut);
            resources.ApplyResources(this.panelOutput, "panelOutput");
            this.panelOutput.Name = "panelOutput";
            // 
            // linkLabelFileOut
            // 
            resources.ApplyResources(this.linkLabelFileOut, "linkLabelFileOut");
            this.linkLabelFileOut.Name = "linkLabelFileOut";
            this.linkLabelFileOut.TabStop = true;
            this.linkLabelFileOut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileOut_LinkClicked);
            // 
            // labelFileOut
            // 
            resources.ApplyResources(this.labelFileOut, "labelFileOut");
            this.labelFileOut.Name = "labelFileOut";
            // 
            // frmActionWindowFMTAPIExecuteWorkDelRejet
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelOutput);
            this.Controls.Add(this.panelReject);
            this.Name = "frmActionWindowFMTAPIExecuteWorkDelRejet";
            this.Controls.SetChildIndex(this.clientSpace, 0);
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.panelRightMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.panelBottomMargin, 0);
            this.Controls.SetChildIndex(this.textBoxTrace, 0);
            this.Controls.SetChildIndex(this.panelTrace, 0);
            this.Controls.SetChildIndex(this.panelFileIn, 0);
            this.Controls.SetChildIndex(this.panelReject, 0);
            this.Controls.SetChildIndex(this.panelOutput, 0);
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.panelReject.ResumeLayout(false);
            this.panelReject.PerformLayout();
            this.panelOutput.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Reuses the input-file dialog, seeded with the current rejection path; if the dialog is
        /// cancelled the box keeps its old text.
        /// </summary>
        private void linkLabelRejectionFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            this.openFileDialogFileIn.FileName = this.textBoxRejectionFile.Text;
            if (System.Windows.Forms.DialogResult.OK ==
                this.openFileDialogFileIn.ShowDialog())
            {
                this.textBoxRejectionFile.Text = openFileDialogFileIn.FileName;
            }

        }


        /// <summary>
        /// Returns the box's path when it is non-empty. Otherwise it writes a fresh header-only
        /// file and puts its path in the box, so later calls reuse that path without rewriting it
        /// unless the user clears the box.
        /// </summary>
        private string SetRejectionFile()
        {

            string vfile;
            if (this.textBoxRejectionFile.Text.Length > 0)
            {
                vfile = this.textBoxRejectionFile.Text;
            }
            else
            {
                vfile = System.IO.Path.GetTempPath() + "norejection.txt";
                OdbcSeparator vodbcSeparator = new OdbcSeparator();
                // The append flag is false, so an existing norejection.txt is overwritten.
                System.IO.StreamWriter sw = new StreamWriter(vfile, false);
                // The four header fields are joined with the separator value; with a separator of
                // ";" the line reads CORPS;RECORD;NO_ERR;MESS.
                sw.WriteLine("CORPS{0}RECORD{0}NO_ERR{0}MESS", vodbcSeparator.Value);
                sw.Close();
                this.textBoxRejectionFile.Text = vfile;
            }
            return vfile;

        }

        /// <summary>
        /// Override point for the job to run with the same four arguments; OnAction treats a return
        /// of 0 as success.
        /// </summary>
        protected virtual long Execute(BLEItemFMTAPIWork work, string file, string ouputFile, string rejectionFile, string odbcSeparator)
        {
            return work.ExecuteDelRejet(file, ouputFile, rejectionFile, odbcSeparator);
        }

        protected override bool OnAction(MibeVio.Types.IBLEItem item)
		{
			this.textBoxTrace.Clear();

			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork) item;
            OdbcSeparator vodbcSeparator = new OdbcSeparator();

			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
            // Every run passes this same temp path as the output file, whichever job Execute runs.
            string vfile = System.IO.Path.GetTempPath() + "file.out";
            // The output path is shown before the job runs and is cleared again below if the job
            // fails.
            this.linkLabelFileOut.Text = vfile;

            // The rejection file is resolved here as well, because the box may have been cleared
            // since the item was selected.
            string vfileRejet = this.SetRejectionFile();

            long ret = this.Execute
				(work, 
                    this.textBoxFile.Text, 
                    vfile, 
                    vfileRejet,
                    vodbcSeparator.Value);
			
			// Display result in trace window
			this.DisplayTrace(work, ret);
            // Only a zero status shows the output path and opens the file; any other value leaves
            // the link empty, so clicking it passes an empty path to EditFile.
            if (ret == 0)
            {
                this.linkLabelFileOut.Text = vfile;
                this.EditFile(this.linkLabelFileOut.Text);
            }
            else
                this.linkLabelFileOut.Text = "";
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
			return base.OnAction(item);
		}

        private void textBoxRejectionFile_DoubleClick(object sender, EventArgs e)
        {
            this.EditFile(this.textBoxRejectionFile.Text);
        }

        private void textBoxFileOut_DoubleClick(object sender, EventArgs e)
        {
            this.EditFile(this.linkLabelFileOut.Text);
        }

        private void linkLabelFileOut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.EditFile(this.linkLabelFileOut.Text);
        }
    }
}
