/*
 * Asks for confirmation and then deletes a user, working like the profile deletion window. The
 * constructor saves the label text as a template, and OnSelectItem fills in the user's name.
 * OnAction removes the user and writes an info or error entry to the logged user's system audit.
 * The audit wording changes when the user carries a profile filter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using log4net;
using MibeVio.Fentelin;
using MibeVio.Log;
using MibeVio.Types;
using MibeVio.Database;

using MibeVio.UMAPI;
using GarteRia;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowUMAPIDeleteUser : frmActionWindow
    {
        private System.Windows.Forms.Label labelConfirmation;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Template with {0} for the user name, taken once in the constructor after the designer
        /// text has loaded.
        /// </summary>
        private string m_ConfirmationFormat;

        #region ConstructorsAndDestructors
        public frmActionWindowUMAPIDeleteUser()
        {
            InitializeComponent();
            m_ConfirmationFormat = this.labelConfirmation.Text;
        }
        #endregion

        #region ActionBarProcessing
        protected override void OnSelectItem(IBLEItem item)
        {
            BLEItemUMAPIUser user = (BLEItemUMAPIUser)item;

            StringBuilder confirmationMsg = new StringBuilder();
            confirmationMsg.AppendFormat(m_ConfirmationFormat, user.Name);
            this.labelConfirmation.Text = confirmationMsg.ToString();
        }

        #region C¢digo generado por el Dise±ador de Windows Forms
        /// <summary>
        /// Clean up any resources being used.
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

        /// <summary>
        /// Each property is read from the resource manager one at a time. The confirmation label's
        /// Text loaded here becomes the template.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmActionWindowUMAPIDeleteUser));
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
            // frmActionWindowUMAPIDeleteUser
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
            this.Name = "frmActionWindowUMAPIDeleteUser";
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
        #endregion

        /// <summary>
        /// Removes the selected user and records the deletion in the system audit.
        /// </summary>
        /// <param name="item">The IBLEItem that you have to use in the Action to do</param>
        /// <returns>True if the Action Window must be closed, False if the Action Window must not be closed</returns>
        protected override bool OnAction(IBLEItem item)
        {
            BLEItemUMAPIUser user = (BLEItemUMAPIUser)item;
            ResourceManager setRes = new ResourceManager();
            string msg;
            // Without a profile filter, the message is the resource text followed by the quoted
            // name. With a filter, the resource string is itself the format, taking the name as
            // {0} and the filter as {1}.
            if (user.ProfileFilter == null)
            {
                msg = String.Format("{0} '{1}'", setRes.GetString("UMAPIDeleteUser"), user.Name);
            }
            else
            {
                msg = String.Format(setRes.GetString("Audit.UMAPIDeleteUserFromProfile"), user.Name, user.ProfileFilter);
            }
            try
            {
                // The info entry follows a successful Remove only. Any exception is logged as an
                // error with the message and then passed to the caller.
                user.Remove();
                LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
            }
            catch (Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", msg, ex.Message));
                throw ex;
            }

            return true;
        }

        #endregion

    }
}
