/*
 * Window for the update-file work item. It only reapplies localized layout resources to controls
 * inherited from frmActionWindowFMTAPIExecuteWorkBcpGenCerg, so all of its behavior comes from
 * that base class.
 */
namespace fenvatec.ActionWindow
{
	using System.Windows.Forms;
	using System.ComponentModel;
	using MibeVio.Types;
	using MibeVio.FMTAPI;

	public class frmActionWindowFMTAPIExecuteWorkUpdateFile : frmActionWindowFMTAPIExecuteWorkBcpGenCerg
	{
		private System.ComponentModel.IContainer components;

		public frmActionWindowFMTAPIExecuteWorkUpdateFile()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkUpdateFile));
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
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
            // frmActionWindowFMTAPIExecuteWorkUpdateFile
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowFMTAPIExecuteWorkUpdateFile";
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
