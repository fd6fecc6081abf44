/*
 * Reuses the profile deletion window for sites, keeping its confirmation, removal and audit steps.
 * Only the localized layout and the confirmation template differ.
 */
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
    class frmActionWindowUMAPIDeleteSite : frmActionWindowUMAPIDeleteProfile
    {
        #region ConstructorsAndDestructors
        public frmActionWindowUMAPIDeleteSite()
        {
            // The base constructor has already run its own InitializeComponent. This one reapplies
            // the site resources to the inherited label, so the template is captured again
            // afterwards.
            InitializeComponent();
            m_ConfirmationFormat = this.labelConfirmation.Text;
        }
        #endregion

        #region Cµdigo generado por el Diseþador de Windows Forms
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPIDeleteSite));
            this.SuspendLayout();
            // 
            // labelConfirmation
            // 
            resources.ApplyResources(this.labelConfirmation, "labelConfirmation");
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
            // frmActionWindowUMAPIDeleteSite
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowUMAPIDeleteSite";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
