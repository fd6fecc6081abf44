/*
 * Print window on the Ebics visualization base. It applies this form's resources to the inherited
 * controls and overrides VisuOption to return "I", as the non-Ebics print window does. Dispose
 * releases m when disposing.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using MibeVio.Types;
using MibeVio.Database;
using MibeVio.FMTAPI;
using MibeVio.FMTAPI.Stds;
using fenvatec.utils;

namespace fenvatec.ActionWindow
{
	public class frmActionWindowFMTAPIExecuteWorkPrintEbics : frmActionWindowFMTAPIExecuteWorkVisualizationEbics
	{

        public frmActionWindowFMTAPIExecuteWorkPrintEbics()
		{
			InitializeComponent();
            
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m != null)
				{
					m.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de formulaires Win32

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkPrintEbics));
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
            // frmActionWindowFMTAPIExecuteWorkPrintEbics
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowFMTAPIExecuteWorkPrintEbics";
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        protected override string VisuOption
        {
            get { return "I"; }
        }
	}
}
