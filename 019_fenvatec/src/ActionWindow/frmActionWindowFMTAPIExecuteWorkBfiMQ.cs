/*
 * Adds queue and bank entry fields to the inherited work-execution window and runs the item's
 * ExecuteBfiMq with the input file, queue and bank texts. OnSelectItem fills the bank with a
 * default before any run. OnAction clears the trace, runs the call under a wait cursor, passes the
 * returned status to DisplayTrace and then defers to the base action.
 */
namespace fenvatec.ActionWindow
{
    using System;
    using System.Windows.Forms;
    using MibeVio.Types;
    using MibeVio.FMTAPI;
    using fenvatec.Controls;

    public class frmActionWindowFMTAPIExecuteWorkBfiMQ : frmActionWindowFMTAPIExecuteWork
    {
        private System.Windows.Forms.Panel panelQueue;
        /// <summary>
        /// Queue name sent as the second argument to ExecuteBfiMq; protected, so subclasses can
        /// read it.
        /// </summary>
        protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryQueue;
        private System.Windows.Forms.Label labelQueue;
        private System.Windows.Forms.Panel panelBank;
        /// <summary>
        /// Bank name sent as the third argument to ExecuteBfiMq; OnSelectItem gives it a default
        /// when it is empty.
        /// </summary>
        protected fenvatec.Controls.TextBoxMandatory textBoxMandatoryBank;
        private System.Windows.Forms.Label labelBank;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmActionWindowFMTAPIExecuteWorkBfiMQ()
        {
            //
            // Requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
        }

        /// <summary>
        /// The base handler runs first, and the default is applied only when the bank box is empty,
        /// so a value typed earlier survives reselecting an item.
        /// </summary>
        protected override void OnSelectItem(IBLEItem item)
        {
            base.OnSelectItem(item);

            // set default value for bank
            if (textBoxMandatoryBank.Text.Length == 0)
                textBoxMandatoryBank.Text = "BANK";
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowFMTAPIExecuteWorkBfiMQ));
            this.panelQueue = new System.Windows.Forms.Panel();
            this.textBoxMandatoryQueue = new fenvatec.Controls.TextBoxMandatory();
            this.labelQueue = new System.Windows.Forms.Label();
            this.panelBank = new System.Windows.Forms.Panel();
            this.textBoxMandatoryBank = new fenvatec.Controls.TextBoxMandatory();
            this.labelBank = new System.Windows.Forms.Label();
            this.panelTrace.SuspendLayout();
            this.panelFileIn.SuspendLayout();
            this.panelQueue.SuspendLayout();
            this.panelBank.SuspendLayout();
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
            this.labelTrace.Size = ((System.Drawing.Size)(resources.GetObject("labelTrace.Size")));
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
            // panelQueue
            // 
            this.panelQueue.AccessibleDescription = resources.GetString("panelQueue.AccessibleDescription");
            this.panelQueue.AccessibleName = resources.GetString("panelQueue.AccessibleName");
            this.panelQueue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelQueue.Anchor")));
            this.panelQueue.AutoScroll = ((bool)(resources.GetObject("panelQueue.AutoScroll")));
            this.panelQueue.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelQueue.AutoScrollMargin")));
            this.panelQueue.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelQueue.AutoScrollMinSize")));
            this.panelQueue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelQueue.BackgroundImage")));
            this.panelQueue.Controls.Add(this.textBoxMandatoryQueue);
            this.panelQueue.Controls.Add(this.labelQueue);
            this.panelQueue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelQueue.Dock")));
            this.panelQueue.Enabled = ((bool)(resources.GetObject("panelQueue.Enabled")));
            this.panelQueue.Font = ((System.Drawing.Font)(resources.GetObject("panelQueue.Font")));
            this.panelQueue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelQueue.ImeMode")));
            this.panelQueue.Location = ((System.Drawing.Point)(resources.GetObject("panelQueue.Location")));
            this.panelQueue.Name = "panelQueue";
            this.panelQueue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelQueue.RightToLeft")));
            this.panelQueue.Size = ((System.Drawing.Size)(resources.GetObject("panelQueue.Size")));
            this.panelQueue.TabIndex = ((int)(resources.GetObject("panelQueue.TabIndex")));
            this.panelQueue.Text = resources.GetString("panelQueue.Text");
            this.panelQueue.Visible = ((bool)(resources.GetObject("panelQueue.Visible")));
            // 
            // textBoxMandatoryQueue
            // 
            this.textBoxMandatoryQueue.AccessibleDescription = resources.GetString("textBoxMandatoryQueue.AccessibleDescription");
            this.textBoxMandatoryQueue.AccessibleName = resources.GetString("textBoxMandatoryQueue.AccessibleName");
            this.textBoxMandatoryQueue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryQueue.Anchor")));
            this.textBoxMandatoryQueue.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryQueue.AutoScroll")));
            this.textBoxMandatoryQueue.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryQueue.AutoScrollMargin")));
            this.textBoxMandatoryQueue.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryQueue.AutoScrollMinSize")));
            this.textBoxMandatoryQueue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryQueue.BackgroundImage")));
            this.textBoxMandatoryQueue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryQueue.Dock")));
            this.textBoxMandatoryQueue.Enabled = ((bool)(resources.GetObject("textBoxMandatoryQueue.Enabled")));
            this.textBoxMandatoryQueue.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryQueue.Font")));
            this.textBoxMandatoryQueue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryQueue.ImeMode")));
            this.textBoxMandatoryQueue.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryQueue.Location")));
            this.textBoxMandatoryQueue.MaxLength = 0;
            this.textBoxMandatoryQueue.Name = "textBoxMandatoryQueue";
            this.textBoxMandatoryQueue.Regex = null;
            this.textBoxMandatoryQueue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryQueue.RightToLeft")));
            this.textBoxMandatoryQueue.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryQueue.Size")));
            this.textBoxMandatoryQueue.TabIndex = ((int)(resources.GetObject("textBoxMandatoryQueue.TabIndex")));
            this.textBoxMandatoryQueue.Visible = ((bool)(resources.GetObject("textBoxMandatoryQueue.Visible")));
            // 
            // labelQueue
            // 
            this.labelQueue.AccessibleDescription = resources.GetString("labelQueue.AccessibleDescription");
            this.labelQueue.AccessibleName = resources.GetString("labelQueue.AccessibleName");
            this.labelQueue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelQueue.Anchor")));
            this.labelQueue.AutoSize = ((bool)(resources.GetObject("labelQueue.AutoSize")));
            this.labelQueue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelQueue.Dock")));
            this.labelQueue.Enabled = ((bool)(resources.GetObject("labelQueue.Enabled")));
            this.labelQueue.Font = ((System.Drawing.Font)(resources.GetObject("labelQueue.Font")));
            this.labelQueue.Image = ((System.Drawing.Image)(resources.GetObject("labelQueue.Image")));
            this.labelQueue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQueue.ImageAlign")));
            this.labelQueue.ImageIndex = ((int)(resources.GetObject("labelQueue.ImageIndex")));
            this.labelQueue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelQueue.ImeMode")));
            this.labelQueue.Location = ((System.Drawing.Point)(resources.GetObject("labelQueue.Location")));
            this.labelQueue.Name = "labelQueue";
            this.labelQueue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelQueue.RightToLeft")));
            this.labelQueue.Size = ((System.Drawing.Size)(resources.GetObject("labelQueue.Size")));
            this.labelQueue.TabIndex = ((int)(resources.GetObject("labelQueue.TabIndex")));
            this.labelQueue.Text = resources.GetString("labelQueue.Text");
            this.labelQueue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelQueue.TextAlign")));
            this.labelQueue.Visible = ((bool)(resources.GetObject("labelQueue.Visible")));
            // 
            // panelBank
            // 
            this.panelBank.AccessibleDescription = resources.GetString("panelBank.AccessibleDescription");
            this.panelBank.AccessibleName = resources.GetString("panelBank.AccessibleName");
            this.panelBank.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelBank.Anchor")));
            this.panelBank.AutoScroll = ((bool)(resources.GetObject("panelBank.AutoScroll")));
            this.panelBank.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelBank.AutoScrollMargin")));
            this.panelBank.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelBank.AutoScrollMinSize")));
            this.panelBank.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelBank.BackgroundImage")));
            this.panelBank.Controls.Add(this.textBoxMandatoryBank);
            this.panelBank.Controls.Add(this.labelBank);
            this.panelBank.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelBank.Dock")));
            this.panelBank.Enabled = ((bool)(resources.GetObject("panelBank.Enabled")));
            this.panelBank.Font = ((System.Drawing.Font)(resources.GetObject("panelBank.Font")));
            this.panelBank.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelBank.ImeMode")));
            this.panelBank.Location = ((System.Drawing.Point)(resources.GetObject("panelBank.Location")));
            this.panelBank.Name = "panelBank";
            this.panelBank.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelBank.RightToLeft")));
            this.panelBank.Size = ((System.Drawing.Size)(resources.GetObject("panelBank.Size")));
            this.panelBank.TabIndex = ((int)(resources.GetObject("panelBank.TabIndex")));
            this.panelBank.Text = resources.GetString("panelBank.Text");
            this.panelBank.Visible = ((bool)(resources.GetObject("panelBank.Visible")));
            // 
            // textBoxMandatoryBank
            // 
            this.textBoxMandatoryBank.AccessibleDescription = resources.GetString("textBoxMandatoryBank.AccessibleDescription");
            this.textBoxMandatoryBank.AccessibleName = resources.GetString("textBoxMandatoryBank.AccessibleName");
            this.textBoxMandatoryBank.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxMandatoryBank.Anchor")));
            this.textBoxMandatoryBank.AutoScroll = ((bool)(resources.GetObject("textBoxMandatoryBank.AutoScroll")));
            this.textBoxMandatoryBank.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryBank.AutoScrollMargin")));
            this.textBoxMandatoryBank.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryBank.AutoScrollMinSize")));
            this.textBoxMandatoryBank.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxMandatoryBank.BackgroundImage")));
            this.textBoxMandatoryBank.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxMandatoryBank.Dock")));
            this.textBoxMandatoryBank.Enabled = ((bool)(resources.GetObject("textBoxMandatoryBank.Enabled")));
            this.textBoxMandatoryBank.Font = ((System.Drawing.Font)(resources.GetObject("textBoxMandatoryBank.Font")));
            this.textBoxMandatoryBank.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxMandatoryBank.ImeMode")));
            this.textBoxMandatoryBank.Location = ((System.Drawing.Point)(resources.GetObject("textBoxMandatoryBank.Location")));
            this.textBoxMandatoryBank.MaxLength = 0;
            this.textBoxMandatoryBank.Name = "textBoxMandatoryBank";
            this.textBoxMandatoryBank.Regex = null;
            this.textBoxMandatoryBank.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxMandatoryBank.RightToLeft")));
            this.textBoxMandatoryBank.Size = ((System.Drawing.Size)(resources.GetObject("textBoxMandatoryBank.Size")));
            this.textBoxMandatoryBank.TabIndex = ((int)(resources.GetObject("textBoxMandatoryBank.TabIndex")));
            this.textBoxMandatoryBank.Visible = ((bool)(resources.GetObject("textBoxMandatoryBank.Visible")));
            // 
            // labelBank
            // 
            this.labelBank.AccessibleDescription = resources.GetString("labelBank.AccessibleDescription");
            this.labelBank.AccessibleName = resources.GetString("labelBank.AccessibleName");
            this.labelBank.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelBank.Anchor")));
            this.labelBank.AutoSize = ((bool)(resources.GetObject("labelBank.AutoSize")));
            this.labelBank.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelBank.Dock")));
            this.labelBank.Enabled = ((bool)(resources.GetObject("labelBank.Enabled")));
            this.labelBank.Font = ((System.Drawing.Font)(resources.GetObject("labelBank.Font")));
            this.labelBank.Image = ((System.Drawing.Image)(resources.GetObject("labelBank.Image")));
            this.labelBank.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBank.ImageAlign")));
            this.labelBank.ImageIndex = ((int)(resources.GetObject("labelBank.ImageIndex")));
            this.labelBank.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelBank.ImeMode")));
            this.labelBank.Location = ((System.Drawing.Point)(resources.GetObject("labelBank.Location")));
            this.labelBank.Name = "labelBank";
            this.labelBank.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelBank.RightToLeft")));
            this.labelBank.Size = ((System.Drawing.Size)(resources.GetObject("labelBank.Size")));
            this.labelBank.TabIndex = ((int)(resources.GetObject("labelBank.TabIndex")));
            this.labelBank.Text = resources.GetString("labelBank.Text");
            this.labelBank.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBank.TextAlign")));
            this.labelBank.Visible = ((bool)(resources.GetObject("labelBank.Visible")));
            // 
            // frmActionWindowFMTAPIExecuteWorkBfiMQ
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.panelBank);
            this.Controls.Add(this.panelQueue);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowFMTAPIExecuteWorkBfiMQ";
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
            this.Controls.SetChildIndex(this.panelQueue, 0);
            this.Controls.SetChildIndex(this.panelBank, 0);
            this.panelTrace.ResumeLayout(false);
            this.panelFileIn.ResumeLayout(false);
            this.panelQueue.ResumeLayout(false);
            this.panelBank.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Action for display summary or error
        /// </summary>
        protected override bool OnAction(IBLEItem item)
        {
            textBoxTrace.Clear();

            // The cast throws InvalidCastException if the item is not a BLEItemFMTAPIWork; this
            // happens before the cursor changes, so nothing needs restoring in that case.
            BLEItemFMTAPIWork apiFMT = (BLEItemFMTAPIWork)item;

            this.Cursor = Cursors.WaitCursor;
            try
            {
            // The three texts are passed as they stand, with no checks here; an empty queue box
            // reaches the call as an empty string.
            long status = apiFMT.ExecuteBfiMq(textBoxFile.Text,
                                              textBoxMandatoryQueue.Text,
                                              textBoxMandatoryBank.Text);

            DisplayTrace(apiFMT, status);
            }
            finally
            {
                // Restored in finally so an exception from the call or from DisplayTrace does not
                // leave the wait cursor showing.
                this.Cursor = Cursors.Arrow;
            }

            // The base action runs only after the call has completed, and its result is what this
            // method returns.
            return base.OnAction(item);
        }
    }
}
