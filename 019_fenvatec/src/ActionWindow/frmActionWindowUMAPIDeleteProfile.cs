/*
 * Asks for confirmation and then deletes a profile. The constructor keeps the designer's label
 * text as a format template in m_ConfirmationFormat, and OnSelectItem fills in the profile's name.
 * OnAction removes the profile and writes an info entry to the logged user's system audit. If
 * removal or logging throws, it writes an error entry with the exception message and passes the
 * exception on. The site deletion window derives from this class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using log4net;
using MibeVio.Fentelin;
using MibeVio.Log;
using MibeVio.Types;
using MibeVio.Database;

using MibeVio.UMAPI;
using GarteRia;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowUMAPIDeleteProfile : frmActionWindow
    {

        protected System.Windows.Forms.Label labelConfirmation;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Confirmation template with {0} for the name. It is protected so a subclass can capture
        /// its own label text into it.
        /// </summary>
        protected string m_ConfirmationFormat;

        #region ConstructorsAndDestructors
        public frmActionWindowUMAPIDeleteProfile()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because that call loads the label text from
            // resources.
            m_ConfirmationFormat = this.labelConfirmation.Text;
        }
        #endregion

        #region ActionBarProcessing
        protected override void OnSelectItem(IBLEItem item)
        {
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

            StringBuilder confirmationMsg = new StringBuilder();
            // Formatting from the saved template rather than from the label keeps {0} available
            // for every later selection.
            confirmationMsg.AppendFormat(m_ConfirmationFormat, profile.Name);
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


        #endregion

        /// <summary>
        /// Removes the selected profile and records the deletion in the system audit.
        /// </summary>
        /// <param name="item">The IBLEItem that you have to use in the Action to do</param>
        /// <returns>True if the Action Window must be closed, False if the Action Window must not be closed</returns>
        protected override bool OnAction(IBLEItem item)
        {
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;
            ResourceManager setRes = new ResourceManager();
            // The message is built before removal so both audit outcomes share it: the resource
            // text, then the name in quotes, then the profile kind in brackets.
            string msg = String.Format("{0} '{1}' ({2})", setRes.GetString("UMAPIDeleteProfile"), profile.Name, profile.ProfileKind.ToString());
            try
            {
                // The info entry is written only after Remove returns. If the logging call itself
                // throws, the catch block records an error even though removal already happened.
                profile.Remove();
                LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(msg);
            }
            catch (Exception ex)
            {
                LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", msg, ex.Message));
                // After the error is logged, the exception goes on to the caller and the window
                // does not report success.
                throw ex;
            }

            return true;
        }

        #endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIDeleteProfile));
            this.labelConfirmation = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            // labelConfirmation
            // 
            resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
            this.labelConfirmation.Name = "labelConfirmation";
            // 
            // frmActionWindowUMAPIDeleteProfile
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelConfirmation);
            this.Name = "frmActionWindowUMAPIDeleteProfile";
            this.Controls.SetChildIndex(this.clientSpace, 0);
            this.Controls.SetChildIndex(this.panelLeftMargin, 0);
            this.Controls.SetChildIndex(this.labelConfirmation, 0);
            this.Controls.SetChildIndex(this.linkLabelCancel, 0);
            this.Controls.SetChildIndex(this.linkLabelApply, 0);
            this.Controls.SetChildIndex(this.linkLabelOK, 0);
            this.ResumeLayout(false);

        }
    }
}
