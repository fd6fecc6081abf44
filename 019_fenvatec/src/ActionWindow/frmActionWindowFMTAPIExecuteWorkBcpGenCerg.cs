/*
 * Runs a conversion for the input file named in textBoxFile and shows the output file it produces.
 * OnAction casts the item to BLEItemFMTAPIWork and calls ExecuteBcpGenCerg with the input path and
 * a temp output path. It then shows the trace and, when the result is zero, opens the output with
 * EditFile. linkLabelFileOut holds that output path so clicking it reopens the file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

using MibeVio.Types;
using MibeVio.FMTAPI;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkBcpGenCerg : frmActionWindowFMTAPIExecuteWork
	{
		private System.Windows.Forms.Panel panelOutputFile;
		private System.Windows.Forms.Label labelFileOut;
		private System.Windows.Forms.LinkLabel linkLabelFileOut;
		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmActionWindowFMTAPIExecuteWorkBcpGenCerg()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();
			// Starts empty so no output path is offered before a run succeeds.
			linkLabelFileOut.Text = "";
		}

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// MÚthode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkBcpGenCerg));
            this.panelOutputFile = new System.Windows.Forms.Panel();
            this.linkLabelFileOut = new System.Windows.Forms.LinkLabel();
            this.labelFileOut = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.panelOutputFile.SuspendLayout();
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
            // panelOutputFile
            // 
            this.panelOutputFile.AccessibleDescription = resources.GetString("panelOutputFile.AccessibleDescription");
            this.panelOutputFile.AccessibleName = resources.GetString("panelOutputFile.AccessibleName");
            this.panelOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelOutputFile.Anchor")));
            this.panelOutputFile.AutoScroll = ((bool)(resources.GetObject("panelOutputFile.AutoScroll")));
            this.panelOutputFile.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelOutputFile.AutoScrollMargin")));
            this.panelOutputFile.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelOutputFile.AutoScrollMinSize")));
            this.panelOutputFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelOutputFile.BackgroundImage")));
            this.panelOutputFile.Controls.Add(this.linkLabelFileOut);
            this.panelOutputFile.Controls.Add(this.labelFileOut);
            this.panelOutputFile.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelOutputFile.Dock")));
            this.panelOutputFile.Enabled = ((bool)(resources.GetObject("panelOutputFile.Enabled")));
            this.panelOutputFile.Font = ((System.Drawing.Font)(resources.GetObject("panelOutputFile.Font")));
            this.panelOutputFile.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelOutputFile.ImeMode")));
            this.panelOutputFile.Location = ((System.Drawing.Point)(resources.GetObject("panelOutputFile.Location")));
            this.panelOutputFile.Name = "panelOutputFile";
            this.panelOutputFile.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelOutputFile.RightToLeft")));
            this.panelOutputFile.Size = ((System.Drawing.Size)(resources.GetObject("panelOutputFile.Size")));
            this.panelOutputFile.TabIndex = ((int)(resources.GetObject("panelOutputFile.TabIndex")));
            this.panelOutputFile.Text = resources.GetString("panelOutputFile.Text");
            this.panelOutputFile.Visible = ((bool)(resources.GetObject("panelOutputFile.Visible")));
            // 
            // linkLabelFileOut
            // 
            this.linkLabelFileOut.AccessibleDescription = resources.GetString("linkLabelFileOut.AccessibleDescription");
            this.linkLabelFileOut.AccessibleName = resources.GetString("linkLabelFileOut.AccessibleName");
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
            this.linkLabelFileOut.TabStop = true;
            this.linkLabelFileOut.Text = resources.GetString("linkLabelFileOut.Text");
            this.linkLabelFileOut.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkLabelFileOut.TextAlign")));
            this.linkLabelFileOut.Visible = ((bool)(resources.GetObject("linkLabelFileOut.Visible")));
            this.linkLabelFileOut.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFileOut_LinkClicked);
            // 
            // labelFileOut
            // 
            this.labelFileOut.AccessibleDescription = resources.GetString("labelFileOut.AccessibleDescription");
            this.labelFileOut.AccessibleName = resources.GetString("labelFileOut.AccessibleName");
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
            // frmActionWindowFMTAPIExecuteWorkBcpGenCerg
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelOutputFile);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFMTAPIExecuteWorkBcpGenCerg";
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
            this.Controls.SetChildIndex(this.panelOutputFile, 0);
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.panelOutputFile.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void textBoxFileOut_DoubleClick(object sender, EventArgs e)
		{
			EditFile(linkLabelFileOut.Text);
		}

		protected override bool OnAction(IBLEItem item)
		{
			textBoxTrace.Clear();
            // Throws InvalidCastException if the item is of any other type.
            BLEItemFMTAPIWork p = (BLEItemFMTAPIWork)item;
			Cursor = Cursors.WaitCursor;
			try
			{
			// Each run uses the same name in the user's temp folder.
			string sFileOutTemp = System.IO.Path.GetTempPath() + "file.out";
			linkLabelFileOut.Text = sFileOutTemp;
			long nResult = p.ExecuteBcpGenCerg(textBoxFile.Text, sFileOutTemp);
			DisplayTrace(p, nResult);
			// Zero means success; any other result clears the link so a stale path is not offered.
			if (nResult == 0) 
			{
				linkLabelFileOut.Text = sFileOutTemp;
				EditFile(linkLabelFileOut.Text);
			}
			else
			{
				linkLabelFileOut.Text = "";
			}
			}
			finally
			{
				// Runs even when the call throws, so the wait cursor is always restored.
				Cursor = Cursors.Arrow;
			}
			// The base result is returned whatever nResult was.
			return base.OnAction (item);
		}

		/// <summary>
		/// After a failed run the text is empty, and that empty string is what gets passed to
		/// EditFile.
		/// </summary>
		private void linkLabelFileOut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditFile(linkLabelFileOut.Text);
		}
	}
}
