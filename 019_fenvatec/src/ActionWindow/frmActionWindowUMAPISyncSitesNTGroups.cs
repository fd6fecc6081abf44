/*
 * Reuses the profile synchronisation dialog unchanged and reapplies only its own resources for
 * captions, the column header and layout over the inherited controls.
 */
using System.Windows.Forms;

using MibeVio.Types;
using MibeVio.UMAPI;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using static UMAPILib.Schema;
using System.ComponentModel;

namespace fenvatec.ActionWindow
{
    class frmActionWindowUMAPISyncSitesNTGroups
        : frmActionWindowUMAPISyncProfilesNTGroups
    {
        public frmActionWindowUMAPISyncSitesNTGroups()
        {
            this.InitializeComponent();
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(global::fenvatec.ActionWindow.frmActionWindowUMAPISyncSitesNTGroups));
            this.clientSpace.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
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
            // frmActionWindowUMAPISyncSitesNTGroups
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowUMAPISyncSitesNTGroups";
            this.clientSpace.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
 }
