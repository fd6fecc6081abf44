/*
 * Lists the NT and Originate profiles of a selected profile collection and aligns each profile the
 * operator picks with its Windows group. OnSelectItem fills the list view, storing each profile in
 * its row's Tag. Check returns false while no row is selected. OnAction walks the selected rows in
 * three stages: it drops profile users missing from the group, creates absent group members as
 * regular users across the whole site, and adds them to the profile. Each creation and addition is
 * audited, and the progress bar advances twice for every processed profile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using MibeVio.Types;
using MibeVio.UMAPI;

using UMAPILib;
using static UMAPILib.UmapiEnums;

namespace fenvatec.ActionWindow
{
    public class frmActionWindowUMAPISyncProfilesNTGroups
        : frmActionWindow
    {
        #region Members
        protected ProgressBar progressBarSyncProfiles;

        protected ListView listViewProfiles;

        protected ColumnHeader columnHeader1;

        protected IContainer components;
        #endregion // Members

        #region Methodes
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (this.components != null)
                    this.components.Dispose();
            base.Dispose(disposing);
        }

        #region Code gĂŠnĂŠrĂŠ par le Concepteur Windows Form
        /// <summary>
        /// MĂŠthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette mĂŠthode avec l'ĂŠditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActionWindowUMAPISyncProfilesNTGroups));
            this.progressBarSyncProfiles = new System.Windows.Forms.ProgressBar();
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
            this.clientSpace.Controls.Add(this.progressBarSyncProfiles);
            resources.ApplyResources(this.clientSpace, "clientSpace");
            // 
            // progressBarSyncProfiles
            // 
            resources.ApplyResources(this.progressBarSyncProfiles, "progressBarSyncProfiles");
            this.progressBarSyncProfiles.Name = "progressBarSyncProfiles";
            // 
            // listViewProfiles
            // 
            this.listViewProfiles.Columns.AddRange(new ColumnHeader[] {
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
            // frmActionWindowUMAPISyncProfilesNTGroups
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "frmActionWindowUMAPISyncProfilesNTGroups";
            this.clientSpace.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion // Code gĂŠnĂŠrĂŠ par le Concepteur Windows Form

        public frmActionWindowUMAPISyncProfilesNTGroups()
        {
            this.InitializeComponent();
        }

        protected override void OnSelectItem(IBLEItem item)
        {
            BLEItemUMAPIProfiles profiles = (BLEItemUMAPIProfiles)item;
            this.listViewProfiles.Items.Clear();
            // Profiles of any other type never appear in the list, so this dialog never
            // synchronises them.
            foreach (BLEItemUMAPIProfile profile in profiles)
            {
                if ((profile.ProfileType == UmapiUserProfileTypeEnum.UmapiUserProfileTypeNT)
                ||  (profile.ProfileType == UmapiUserProfileTypeEnum.UmapiUserProfileTypeOriginate))
                {
                    ListViewItem viewItem;
                    viewItem = this.listViewProfiles.Items.Add(profile.Name);
                    // The Tag carries the profile object itself, so OnAction reads it back without
                    // looking it up by name.
                    viewItem.Tag = profile;
                }
            }
        }

        protected override bool OnAction(IBLEItem item)
        {
            BLEUMAPI umapi = BLEUMAPI.GetInstance();
            ResourceManager manager = new ResourceManager();
            this.progressBarSyncProfiles.Minimum = 0;
            // Each processed row takes two steps: one after removals and one after additions. For
            // example, three listed rows give a maximum of 6.
            this.progressBarSyncProfiles.Maximum = this.listViewProfiles.Items.Count * 2;
            this.progressBarSyncProfiles.Step = 1;
            this.progressBarSyncProfiles.Value = 0;
            foreach (ListViewItem viewItem in this.listViewProfiles.Items)
            {
                if (viewItem.Selected)
                {
                    BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)viewItem.Tag;
                    profile.SyncronizeNTGroup();

                    List<String> groupUsers;
                    // The second argument is true only for Originate profiles. A null result leads
                    // to the warning below.
                    groupUsers = CNTSecurity.GroupUsers(profile.Name, (profile.ProfileType == UmapiUserProfileTypeEnum.UmapiUserProfileTypeOriginate));

                    if (groupUsers == null)
                    {
                        String message = String.Format(manager.GetString("UMAPISyncProfilesNTGroupsRetrievingGroupFailed").Replace("\\n", "\n"), profile.Name);
                        // Answering No skips this profile entirely. Answering Yes continues with
                        // groupUsers still null, so every user of the profile is removed and none is
                        // added.
                        if (DialogResult.No == MessageBox.Show(null, message, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                            continue;
                    }

                    // The loop runs backwards so that, if RemoveUser shrinks profile.Users, the
                    // indices still to visit keep pointing at the same users.
                    for (int i = profile.Users.Count - 1; i >= 0; --i)
                    {
                        BLEItemUMAPIUser user = (BLEItemUMAPIUser)profile.Users[i];
                        // Names are compared upper-cased, as the users made from the group below are.
                        if ((groupUsers == null) || (!groupUsers.Exists(member => member.ToUpper() == user.Name.ToString().ToUpper())))
                        {
                            //     Remove if NOT a member of the NT group and retain if IS a member
                            profile.RemoveUser(user);
                        }
                        // DoEvents processes pending window messages, so the dialog keeps
                        // repainting during long loops.
                        Application.DoEvents();
                    }
                    
                    this.progressBarSyncProfiles.PerformStep();

                    // Users created from the group get NT authentication for NT profiles and
                    // Originate authentication otherwise, always at the regular security level.
                    UmapiUserAuthenticationType authtype = (profile.ProfileType == UmapiUserProfileTypeEnum.UmapiUserProfileTypeNT) ? UmapiUserAuthenticationType.UmapiUserAuthenticationNT : UmapiUserAuthenticationType.UmapiUserAuthenticationOriginate;
                    UmapiSecurityLevelEnum seclevels = UmapiSecurityLevelEnum.UmapiSecurityLevelRegular;
                    
                    // attempt to add only if group was recovered
                    if (groupUsers != null)
                    { 
                     foreach (String username in groupUsers)
                    {
                        // The name is upper-cased before the key is built, so the site lookup, the
                        // new user and the profile check all use the upper-case form; for example,
                        // "abc" becomes "ABC".
                        string username2 = username.ToUpper();
                        BLEItemKey userKey = BLEItem.GetKey(typeof(BLEItemUMAPIUser), username2);

                        if (!umapi.Users.Contains(userKey)) // check entire umapi site for user existence. If not, add pre-user for any group
                        {
                            String message = String.Format("{0} '{1}' ({2}, {3})", manager.GetString("UMAPIAddUser"), username2, manager.GetString(String.Format("{0}.{1}", "SecurityLevel", seclevels.ToString())), authtype.ToString());

                            try
                            {
                                // A failed creation is audited but not rethrown, so the loop goes
                                // on and the profile addition below is still attempted for this
                                // name.
                                umapi.Users.AddUser(username2, DateTime.MinValue, seclevels, authtype, false,
                                    "", false, "", "", UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED,
                                    true, "0");
                                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                            }
                            catch (System.Exception ue)
                            {
                                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", message, ue.Message));
                            }

                            Application.DoEvents();
                        }
                        // This group to be synced regardless of above result
                        if (!profile.Users.Contains(userKey))
                        {
                            // Add user if not in group
                            String message = String.Format(manager.GetString("Audit.UMAPIAddUserToProfile"), username2, profile.Name + " -> " + profile.ProfileKind.ToString());
                            try
                            {
                                // The user is fetched from the site collection by the same key. If
                                // this lookup or AddUser fails, the error is audited and the
                                // exception ends the whole action, leaving the remaining selected
                                // profiles unprocessed.
                                BLEItemUMAPIUser user = (BLEItemUMAPIUser)umapi.Users[new BLEItemKey((String)userKey)];
                                profile.AddUser(user);
                                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemInfoLog(message);
                            }
                            catch (System.Exception ie)
                            {
                                GarteRia.LoggedUser.GetInstance().User.SystemAudit.AddSystemErrorLog(String.Format("{0}: {1}", message, ie.Message));
                                throw ie;
                            }
                        }
                    }

                    }


                    this.progressBarSyncProfiles.PerformStep();
                    // The state change is announced only after both removals and additions for
                    // this profile have finished.
                    profile.NotifyStateChanged();
                }
            }

            return true;
        }

        /// <summary>
        /// With no row selected, false is returned without consulting the base check.
        /// </summary>
        protected override bool Check()
        {
            if (this.listViewProfiles.SelectedItems.Count == 0)
                return false;
            return base.Check();
        }
        #endregion // Methodes
    } 
}
