/*
 * Runs the remittance-slip work item. On action it clears the trace box, passes the chosen input
 * file and the RSComFiles table location to the work item, and displays the trace number it
 * returns.
 */
namespace fenvatec.ActionWindow
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	
	using MibeVio.Types;
	using MibeVio.FMTAPI;
	using fenvatec.utils;

	public class frmActionWindowFMTAPIExecuteWorkRemittanceSlip : frmActionWindowFMTAPIExecuteWork
	{
		private System.ComponentModel.IContainer components;
		public frmActionWindowFMTAPIExecuteWorkRemittanceSlip()
		{
			InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkRemittanceSlip));
			this.SuspendLayout();
			// 
			// textBoxFile
			// 
			this.textBoxFile.Name = "textBoxFile";
			// 
			// linkFileIn
			// 
			this.linkFileIn.Location = ((System.Drawing.Point)(resources.GetObject("linkFileIn.Location")));
			this.linkFileIn.Name = "linkFileIn";
			// 
			// textBoxTrace
			// 
			this.textBoxTrace.Font = ((System.Drawing.Font)(resources.GetObject("textBoxTrace.Font")));
			this.textBoxTrace.Location = ((System.Drawing.Point)(resources.GetObject("textBoxTrace.Location")));
			this.textBoxTrace.Name = "textBoxTrace";
			this.textBoxTrace.Size = ((System.Drawing.Size)(resources.GetObject("textBoxTrace.Size")));
			// 
			// labelTrace
			// 
			this.labelTrace.Location = ((System.Drawing.Point)(resources.GetObject("labelTrace.Location")));
			this.labelTrace.Name = "labelTrace";
			// 
			// linkLabelApiFmtLog
			// 
			this.linkLabelApiFmtLog.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApiFmtLog.Font")));
			this.linkLabelApiFmtLog.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApiFmtLog.Location")));
			this.linkLabelApiFmtLog.Name = "linkLabelApiFmtLog";
			// 
			// panelLeftMargin
			// 
			this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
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
			this.linkLabelApply.LinkText = resources.GetString("linkLabelApply.LinkText");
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
			// frmActionWindowFMTAPIExecuteWorkRemittanceSlip
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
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
			this.Name = "frmActionWindowFMTAPIExecuteWorkRemittanceSlip";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);
		}
		
		protected override bool OnAction(IBLEItem item)
		{
			this.textBoxTrace.Clear();
			
			RSComFiles rsComFiles = new RSComFiles();
			BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;

			this.Cursor = Cursors.WaitCursor;
			try
			{
				// If this call throws, the base OnAction does not run.
				long trace = work.ExecuteRemittanceSlip(this.textBoxFile.Text, rsComFiles.TableLocation);
				this.DisplayTrace(work, trace);
			}
			finally
			{
				this.Cursor = Cursors.Arrow;
			}
			return base.OnAction (item);
		}
	}
}
