/*
 * Asks the operator to confirm one selected user, then resets that user's two-factor
 * authentication and records the outcome in the audit log. The constructor keeps the label's
 * designer text as a format string. OnSelectItem fills its {0} slot with the user's name. OnAction
 * performs the reset, logs an info entry on success, and on failure logs an error entry before
 * letting the exception propagate.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using System.DirectoryServices;
using MibeVio.Types;
using MibeVio.UMAPI;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowUMAPIReinitTwofactorauthUser
        : frmActionWindow
    {
        private System.Windows.Forms.Label labelConfirmation;

        private System.ComponentModel.IContainer components;

        private String m_ConfirmationFormat;

        public frmActionWindowUMAPIReinitTwofactorauthUser()
        {
            this.InitializeComponent();
            // The designer text is read once, before OnSelectItem overwrites the label. Reading it
            // later would pick up a message whose placeholder was already filled.
            this.m_ConfirmationFormat = this.labelConfirmation.Text;
        }

        protected override void OnSelectItem(IBLEItem item)
        {
            // The cast throws if the selected item is not a BLEItemUMAPIUser.
            BLEItemUMAPIUser reorg = (BLEItemUMAPIUser)item;
            StringBuilder message = new StringBuilder();
            message.AppendFormat(this.m_ConfirmationFormat, reorg.Name);
            this.labelConfirmation.Text = message.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.components != null)
                    this.components.Dispose();
            base.Dispose(disposing);
        }

        #region Code générĂŠ par le Concepteur Windows Form
        /// <summary>
        /// MĂŠthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette mĂŠthode avec l'ĂŠditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(global::fenvatec.ActionWindow.frmActionWindowUMAPIReinitTwofactorauthUser));
            this.labelConfirmation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // panelLeftMargin
            // 
            this.panelLeftMargin.Font = ((System.Drawing.Font)(resources.GetObject("panelLeftMargin.Font")));
            this.panelLeftMargin.Name = "panelLeftMargin";
            this.panelLeftMargin.Size = ((System.Drawing.Size)(resources.GetObject("panelLeftMargin.Size")));
            // 
            // linkLabelCancel
            // 
            this.linkLabelCancel.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelCancel.Font")));
            this.linkLabelCancel.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelCancel.Location")));
            this.linkLabelCancel.Name = "linkLabelCancel";
            this.linkLabelCancel.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelCancel.Size")));
            // 
            // linkLabelApply
            // 
            this.linkLabelApply.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelApply.Font")));
            this.linkLabelApply.LinkText = resources.GetString("linkLabelApply.LinkText");
            this.linkLabelApply.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelApply.Location")));
            this.linkLabelApply.Name = "linkLabelApply";
            this.linkLabelApply.Size = ((System.Drawing.Size)(resources.GetObject("linkLabelApply.Size")));
            // 
            // linkLabelOK
            // 
            this.linkLabelOK.Font = ((System.Drawing.Font)(resources.GetObject("linkLabelOK.Font")));
            this.linkLabelOK.LinkText = resources.GetString("linkLabelOK.LinkText");
            this.linkLabelOK.Location = ((System.Drawing.Point)(resources.GetObject("linkLabelOK.Location")));
            this.linkLabelOK.Name = "linkLabelOK";
            // 
            // labelConfirmation
            // 
            this.labelConfirmation.AccessibleDescription = resources.GetString("labelConfirmation.AccessibleDescription");
            this.labelConfirmation.AccessibleName = resources.GetString("labelConfirmation.AccessibleName");
            this.labelConfirmation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelConfirmation.Anchor")));
            this.labelConfirmation.AutoSize = ((bool)(resources.GetObject("labelConfirmation.AutoSize")));
            this.labelConfirmation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelConfirmation.Dock")));
            this.labelConfirmation.Enabled = ((bool)(resources.GetObject("labelConfirmation.Enabled")));
            this.labelConfirmation.Font = ((System.Drawing.Font)(resources.GetObject("labelConfirmation.Font")));
            this.labelConfirmation.Image = ((System.Drawing.Image)(resources.GetObject("labelConfirmation.Image")));
            this.labelConfirmation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.ImageAlign")));
            this.labelConfirmation.ImageIndex = ((int)(resources.GetObject("labelConfirmation.ImageIndex")));
            this.labelConfirmation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelConfirmation.ImeMode")));
            this.labelConfirmation.Location = ((System.Drawing.Point)(resources.GetObject("labelConfirmation.Location")));
            this.labelConfirmation.Name = "labelConfirmation";
            this.labelConfirmation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelConfirmation.RightToLeft")));
            this.labelConfirmation.Size = ((System.Drawing.Size)(resources.GetObject("labelConfirmation.Size")));
            this.labelConfirmation.TabIndex = ((int)(resources.GetObject("labelConfirmation.TabIndex")));
            this.labelConfirmation.Text = resources.GetString("labelConfirmation.Text");
            this.labelConfirmation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelConfirmation.TextAlign")));
            this.labelConfirmation.Visible = ((bool)(resources.GetObject("labelConfirmation.Visible")));
            // 
            // frmActionWindowUMAPIReinitTwofactorauthUser
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.labelConfirmation);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "frmActionWindowUMAPIReinitTwofactorauthUser";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.Controls.SetChildIndex(this.labelConfirmation, 0);
            this.ResumeLayout(false);

        }
        #endregion // Code gĂŠnĂŠrĂŠ par le Concepteur Windows Form

        protected override bool OnAction(IBLEItem item)
        {
            BLEItemUMAPIUser profile = (BLEItemUMAPIUser)item;
            ResourceManager manager = new ResourceManager();
            String message;
            // Without a profile filter, the audit text is a fixed resource prefix followed by the
            // quoted name. With a filter, a resource format receives the name as {0} and the
            // filter as {1}.
            if (profile.ProfileFilter == null)
                message = String.Format("{0} '{1}'", manager.GetString("UMAPIReinitTwofactorauthUser"), profile.Name);
            else
                message = String.Format(manager.GetString("Audit.UMAPIReinitTwofactorauthUserFromProfile"), profile.Name, profile.ProfileFilter);

            // The message is built before the reset so the same text serves both the info entry
            // and the error entry.
            try
            {
                profile.ReinitTwofactorauth();
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
            }
            catch (System.Exception ie)
            {
                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", message, ie.Message));
                // After the error entry is written, the exception reaches the caller, so true is
                // returned only when the reset succeeded.
                throw ie;
            }

            return true;
        }
    }
}
