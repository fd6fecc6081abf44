/*
 * Lets the user copy the chosen profile's permissions onto any number of other profiles.
 * OnSelectItem fills a one-column list with every profile from the BLEUMAPI instance except the
 * chosen one, and keeps each profile object in its row's Tag. Check refuses the action until at
 * least one row is selected. OnAction then calls CopyPermissionsFromProfile on each selected
 * target, passing the chosen profile as the source.
 */
using System;
using System.Collections.Generic;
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
    public class frmActionWindowUMAPICopyProfilePermissions : frmActionWindow
    {

        protected System.Windows.Forms.ListView listViewProfiles;
        protected System.Windows.Forms.ColumnHeader columnHeader1;
        private string columnHeader1Format;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        protected System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPICopyProfilePermissions));
            this.listViewProfiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.clientSpace.SuspendLayout();
            this.SuspendLayout();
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
            this.clientSpace.Controls.Add(this.listViewProfiles);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // listViewProfiles
            // 
            this.listViewProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            resources.ApplyResources(this.listViewProfiles, "listViewProfiles");
            this.listViewProfiles.GridLines = true;
            this.listViewProfiles.Name = "listViewProfiles";
            this.listViewProfiles.UseCompatibleStateImageBehavior = false;
            this.listViewProfiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // frmActionWindowUMAPICopyProfilePermissions
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowUMAPICopyProfilePermissions";
            this.clientSpace.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region ConstructorsAndDestructors
        public frmActionWindowUMAPICopyProfilePermissions()
        {
            InitializeComponent();
            columnHeader1Format = columnHeader1.Text;
        }
        #endregion

        #region ActionBarProcessing
        protected override void OnSelectItem(IBLEItem item)
        {
            BLEItemUMAPIProfiles profiles = BLEUMAPI.GetInstance().Profiles;
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

            // The header text loaded from resources is used as a format string, and {0} becomes
            // the source profile's name.
            columnHeader1.Text = String.Format(columnHeader1Format, profile.Name);
            listViewProfiles.Items.Clear();
            foreach (BLEItemUMAPIProfile pro in profiles)
            {
                // Equals filters out the source profile, so it can never appear as a copy target.
                if (!profile.Equals(pro))
                {
                    System.Windows.Forms.ListViewItem lvItem = listViewProfiles.Items.Add(pro.Name);
                    // Tag holds the profile object, so OnAction can reach the target straight from
                    // the row without looking it up by name.
                    lvItem.Tag = pro;
                }
            }
        }

        protected override bool OnAction(IBLEItem item)
        {
            BLEUMAPI main = BLEUMAPI.GetInstance();
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;
            ResourceManager setRes = new ResourceManager();
            // Rows are visited in list order and unselected rows are skipped. An exception from
            // any copy ends the loop, and targets earlier in the list have already been changed.
            foreach (ListViewItem profileItem in listViewProfiles.Items)
            {
                if (profileItem.Selected)
                {
                    ((BLEItemUMAPIProfile)profileItem.Tag).CopyPermissionsFromProfile(profile);
                }
            }
            return true;
        }

        protected override bool Check() {
            // With no target selected the action is refused; otherwise the base class's checks
            // decide.
            if (listViewProfiles.SelectedItems.Count == 0) {
                return false;
            }

            return base.Check();
        }
        #endregion

    }
}
