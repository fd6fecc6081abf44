/*
 * Extends the base conversion form with a drop-down list holding two fixed option values. Each
 * item selection refills the list and resets it to the first value. The chosen value is appended
 * to the base form's parameter string as a /BIC switch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MibeVio;
using MibeVio.FMTAPI;
using MibeVio.Types;

using fenvatec;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowFMTAPIExecuteWorkConversionRb7 : frmActionWindowFMTAPIExecuteWorkConversion
    {
        private System.Windows.Forms.Panel panelBic;
        private System.Windows.Forms.Label labelBicOption1;
        private System.Windows.Forms.Label labelBicOption0;
        private System.Windows.Forms.Label labelBicOption;
        private System.Windows.Forms.ComboBox comboBoxBicOptions;

        /// <summary>
        /// Fixed choices; index 0 is the default set on every selection.
        /// </summary>
        string[] bicOptions = { "0", "1" };

        public frmActionWindowFMTAPIExecuteWorkConversionRb7() : base()
        {
            InitializeComponent();
        }
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkConversionRb7));
			this.panelBic = new System.Windows.Forms.Panel();
			this.labelBicOption1 = new System.Windows.Forms.Label();
			this.labelBicOption0 = new System.Windows.Forms.Label();
			this.comboBoxBicOptions = new System.Windows.Forms.ComboBox();
			this.labelBicOption = new System.Windows.Forms.Label();
			this.panelFileOut.SuspendLayout();
			this.panelTrace.SuspendLayout();
			this.panelFileIn.SuspendLayout();
			this.clientSpace.SuspendLayout();
			this.panelBic.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelFileOut
			// 
			resources.ApplyResources(this.panelFileOut, "panelFileOut");
			// 
			// linkFileOut
			// 
			resources.ApplyResources(this.linkFileOut, "linkFileOut");
			// 
			// textBoxFileOut
			// 
			resources.ApplyResources(this.textBoxFileOut, "textBoxFileOut");
			// 
			// labelFileOut
			// 
			resources.ApplyResources(this.labelFileOut, "labelFileOut");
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
			// labelTrace
			// 
			resources.ApplyResources(this.labelTrace, "labelTrace");
			// 
			// panelFileIn
			// 
			resources.ApplyResources(this.panelFileIn, "panelFileIn");
			// 
			// labelFile
			// 
			resources.ApplyResources(this.labelFile, "labelFile");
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
			this.clientSpace.Controls.Add(this.panelBic);
			resources.ApplyResources(this.clientSpace, "clientSpace");
			this.clientSpace.Controls.SetChildIndex(this.panelBic, 0);
			this.clientSpace.Controls.SetChildIndex(this.panelFileOut, 0);
			// 
			// panelBic
			// 
			resources.ApplyResources(this.panelBic, "panelBic");
			this.panelBic.Controls.Add(this.labelBicOption1);
			this.panelBic.Controls.Add(this.labelBicOption0);
			this.panelBic.Controls.Add(this.comboBoxBicOptions);
			this.panelBic.Controls.Add(this.labelBicOption);
			this.panelBic.Name = "panelBic";
			// 
			// labelBicOption1
			// 
			resources.ApplyResources(this.labelBicOption1, "labelBicOption1");
			this.labelBicOption1.Name = "labelBicOption1";
			// 
			// labelBicOption0
			// 
			resources.ApplyResources(this.labelBicOption0, "labelBicOption0");
			this.labelBicOption0.Name = "labelBicOption0";
			// 
			// comboBoxBicOptions
			// 
			this.comboBoxBicOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxBicOptions, "comboBoxBicOptions");
			this.comboBoxBicOptions.Name = "comboBoxBicOptions";
			// 
			// labelBicOption
			// 
			resources.ApplyResources(this.labelBicOption, "labelBicOption");
			this.labelBicOption.Name = "labelBicOption";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "frmActionWindowFMTAPIExecuteWorkConversionRb7";
			this.panelFileOut.ResumeLayout(false);
			this.panelFileOut.PerformLayout();
			this.panelTrace.ResumeLayout(false);
			this.panelFileIn.ResumeLayout(false);
			this.clientSpace.ResumeLayout(false);
			this.panelBic.ResumeLayout(false);
			this.panelBic.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

        protected override void OnSelectItem(IBLEItem currentItem)
        {
            base.OnSelectItem(currentItem);

            this.comboBoxBicOptions.Items.Clear();
            this.comboBoxBicOptions.Items.AddRange(bicOptions);
            this.comboBoxBicOptions.Text = bicOptions[0];
        }

        protected override string GetParameters()
        {
            // Example: base parameters followed by " /BIC=0".
            return String.Format("{0} /BIC={1}",
                                    base.GetParameters(),
                                    this.comboBoxBicOptions.Text);
        }
    }
}
