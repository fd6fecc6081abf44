/*
 * Wraps a UMAPI role or site profile as a registered collection of its users, and supplies the
 * action conditions that decide which profile actions are offered. GetInstance keeps one wrapper
 * per profile code and kind in the BLEUMAPI registry. Users and Permissions are built on first
 * access. AddUser, RemoveUser and Remove keep the UMAPI profile, the user wrappers and this item's
 * children in step, and raise StateChanged so listeners can refresh. Edits are written to the
 * UMAPI object first, and then its Update, Validate or ValidateSite method is called.
 */
using MibeVio.Types;
using System.Collections.Generic;
using System.Linq;
using UMAPILib;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// Passes only role profiles of type uptUser that are not named "Recycle users"; sites and
    /// other profile types fail. The cast throws InvalidCastException for any item that is not a
    /// BLEItemUMAPIProfile.
    /// </summary>
    public class ProfileIsNotTrashAndIsNotNTGroup : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;
            
            // Cannot remove "RecycleUser" profile.
            if ("Recycle users" == (string)profile.Name || profile.ProfileKind != UmapiEnums.UmapiProfileKindEnum.upkRole)
                return false;

            // NT Group cannot be removed from the app.
            return profile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.uptUser;
        }
    }

    /// <summary>
    /// Passes any role profile except the one named "Recycle users"; every site fails. It is the
    /// condition for the delete, update, validate, permission and copy actions.
    /// </summary>
    public class ProfileIsNotTrash : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

            // Cannot remove "RecycleUser" profile.
            if ("Recycle users" == (string)profile.Name || profile.ProfileKind != UmapiEnums.UmapiProfileKindEnum.upkRole)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Passes when the profile type is uptUser, whatever the profile kind.
    /// </summary>
    public class ProfileIsNotNTGroup : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            return ((BLEItemUMAPIProfile)item).ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.uptUser;
        }
    }

    /// <summary>
    /// Passes only site profiles, the opposite kind to the one ProfileIsNotTrash accepts.
    /// </summary>
    public class ProfileIsSite : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)item;

            return UmapiEnums.UmapiProfileKindEnum.upkSite == profile.ProfileKind;
        }
    }

    /// <summary>
    /// Its child items are the user wrappers of this profile. InitializeCollection and AddUser add
    /// them, and RemoveUser removes them.
    /// </summary>
    public class BLEItemUMAPIProfile : BLEItemCollection, IBLEItem
    {
        public event StateChangedHandler StateChanged;

        #region BLE constants
        public const string ActionUMAPIDeleteProfile = "UMAPIDeleteProfile";                    // need to pass the profile's name as "path"
        public const string ActionUMAPIDeleteSite = "UMAPIDeleteSite";                    // need to pass the profile's name as "path"
        public const string ActionUMAPIUpdateProfile = "UMAPIUpdateProfile";                        // need to pass the profile's name as "path"
        public const string ActionUMAPIUpdateSite = "UMAPIUpdateSite";              // need to pass the profile's name as "path"
        public const string ActionUMAPIUpdatePermissions = "UMAPIUpdatePermissions";             // need to pass the profile's name as "path"
        public const string ActionUMAPIAddUser = "UMAPIAddUser";
        public const string ActionUMAPICopyPermissions = "UMAPICopyProfilePermissions";
        public const string ActionUMAPIValidateProfile = "UMAPIValidateProfile";
        public const string ActionUMAPIValidateSite = "UMAPIValidateSite";
        #endregion


        #region statistics members
        public UmapiEnums.UmapiPermissionStatusEnum grantStatusC;       // Denotes the number of not validated permissions the current profile has. This value is updated when the GrantStatusC is set.
        #endregion

        /// <summary>
        /// The wrapped UMAPI object; every property and action reads or writes through it.
        /// </summary>
        private UMAPIProfile profile;
        /// <summary>
        /// Both are built on first use, by Permissions and Users. Remove deletes them only if they
        /// were built.
        /// </summary>
        private BLEItemUMAPIPermissions permissions;
        private BLEItemUMAPIUsers users;
        private BLEItemPropertyString description;


        /// <summary>
        /// Gets the users from a user role.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is a collection of users within the current role.
        /// </value>
        public BLEItemUMAPIUsers Users
        {
            // InitializeCollection runs only while users is still null, so later reads return the
            // same wrapper and the child items are added only once.
            get
            {
                // this is very important. Since we are working with wrapped object ID's as locators.
                // we need to initialize the UMAPI wrapped collection for any action outside the scope of this method.
                // at the same type we may need to supply the wrapped collection with the current BLE object as filter.
                // since the UMAPI code does not clear all the requested filter values when requested the second time.
                if (users == null)
                {
                    InitializeCollection();
                }
                return users; 
            }
        }

        public UmapiEnums.UmapiUserProfileTypeEnum ProfileType
        {
            get
            {
               return profile.ProfileType;
            }
        }

        public UmapiEnums.UmapiProfileKindEnum ProfileKind
        {
            get
            {
               return  profile.ProfileKind;
            }
        }


        public UmapiEnums.UmapiSecurityLevelEnum DefaultSecurityLevel 
        {
            get
            {
                return  profile.DefaultSecurityLevel;
            }
        }

        public UmapiEnums.UmapiPermissionStatusEnum GrantStatusC
        {
            get
            {
                return profile.GrantStatusC;
            }
        }

        /// <summary>
        /// Converts the stored two-digit uppercase hexadecimal text to a number by comparing it
        /// with each value from 0 to 255 formatted the same way. For example, "1A" matches at 26.
        /// Sites, lowercase text such as "1a", and unmatched text all give 0.
        /// </summary>
        public int DefaultLang
        {
            get
            {
                if (UmapiEnums.UmapiProfileKindEnum.upkSite == ProfileKind) return 0;
                
                for(int i=0;i<256;i++)
                    if (string.Format("{0:X2}", i) ==  profile.DefaultLang)
                    {
                        return i;
                    }
                return 0;
            }
        }

		public void SyncronizeNTGroup()
		{
            profile.SyncronizeNTGroup();
		}

        /// <summary>
        /// The key text joins the name and the kind. For example, code Admin as a role gives
        /// "Admin.upkRole", so a role and a site with the same code get different keys.
        /// </summary>
        public static BLEItemKey GetKey(string profileName, UmapiEnums.UmapiProfileKindEnum profileKind)
        {
            return GetKey(typeof(BLEItemUMAPIProfile), profileName + "." + profileKind.ToString());
        }

        /// <summary>
        /// Gets an instance of BLEItemUMAPIProfile.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is an instance of BLEItemUMAPIProfile object.
        /// </value>
        public static BLEItemUMAPIProfile GetInstance(UMAPIProfile profile)
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(profile.Code, profile.ProfileKind);

            // Reuses the registered wrapper for this code and kind. Only when none exists is a new
            // one created and registered, so all callers share one instance.
            BLEItemUMAPIProfile bleProfile = (BLEItemUMAPIProfile)ble.GetItem(key);
            if (bleProfile == null)
            {
                bleProfile = new BLEItemUMAPIProfile(key, profile);
                ble.Register(bleProfile);
            }
            return bleProfile;
        }

        // usage of object Key for further values
        protected BLEItemUMAPIProfile(BLEItemKey key, UMAPIProfile profile)
            : base(key)
        {
            this.profile = profile;

            // Description and Name are copied once here; Update later changes both the copy and
            // the UMAPI object.
            description = new BLEItemPropertyString(profile.Description);
            Name = new BLEItemPropertyString(this.profile.Code);
            // Snapshot taken at construction; Validate and ValidateSite set profile.GrantStatusC
            // but not this field.
            grantStatusC = this.profile.GrantStatusC;
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        public string SecurityLevel
        {
            get
            {
                return DefaultSecurityLevel.ToString();
            }
        }

        /// <summary>
        /// Sites have no permissions and give null. The function number is looked up by its decimal
        /// text, so 10005 becomes "10005".
        /// </summary>
        public UMAPIPermission GetPermission(long function)
        {
            if (UmapiEnums.UmapiProfileKindEnum.upkSite == ProfileKind) return null;

            UMAPIPermissions permissions = (UMAPIPermissions)profile.Permissions;

            string strFunction = function.ToString();

            return (UMAPIPermission)permissions[strFunction];
        }

        /// <summary>
        /// Loads the users linked to this profile code and kind, keeps the collection in users and
        /// adds each user as a child item. Always returns true.
        /// </summary>
        protected override bool InitializeCollection()
        {
            users = BLEItemUMAPIUsers.GetUsersOfProfile(profile.Code, profile.ProfileKind);
            foreach (BLEItemUMAPIUser user in users)
            {
                AddItem(user);
            }

            return true;
        }

        public BLEItemUMAPIPermissions Permissions
        {
            get
            {
                // Sites give null. For roles, the permissions wrapper is fetched once and cached.
                if (UmapiEnums.UmapiProfileKindEnum.upkSite == ProfileKind) return null;

                if (permissions == null)
                {
                    permissions = BLEItemUMAPIPermissions.GetInstance(profile);
                }
                return permissions;
            }
        }

        [BLEAction(ActionUMAPIDeleteProfile, typeof(ProfileIsNotTrash))]                           
        [UMAPIPermission(10005)]                                         // delete profile              
        public void Remove()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();

            // The parent role or site collection is told first, while this wrapper is not yet
            // deleted, because RemoveProfile looks up the profile and its users by this item's
            // Name.
            if (ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
                ble.Profiles.RemoveProfile(this);
            else
                ble.Sites.RemoveProfile(this);
            
            // 'clear' the users first 
            if (users != null)
            {
                users.ClearCollection();
                users.Delete();
            }
            // This exists only if the Permissions property was read for a role.
            if (permissions != null)
            {
                permissions.Delete();
            }
            ClearCollection();
            Delete();
        }


        [BLEAction(ActionUMAPIDeleteSite, typeof(ProfileIsSite))]
        [UMAPIPermission(10005)]                                         // delete site              
        public void RemoveSite()
        {
                
        }

        /// <summary>
        /// Updates the profiles description.
        /// </summary>
        /// <remarks>
        /// <para>Updates the underling profile object.</para>
        /// </remarks>
        [BLEAction(ActionUMAPIUpdateProfile, typeof(ProfileIsNotTrash))]                           
        [UMAPIPermission(10006)]                        // update a user profile
        public void Update(string description, string defaultLang, UmapiEnums.UmapiSecurityLevelEnum defaultSecurityLevel)
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();

            // The description is set on both the displayed property and the UMAPI object before
            // profile.Update is called.
            Description.Text = description;
            profile.Description = description;

            // Language and security level are written only for role profiles whose type is not
            // uptUser. For uptUser roles and for sites, the passed values are ignored.
            if (ProfileType != UmapiEnums.UmapiUserProfileTypeEnum.uptUser && ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
            {
                profile.DefaultLang = defaultLang;
                profile.DefaultSecurityLevel = defaultSecurityLevel;
            }
            profile.Update();

            // notify the virtual users of the profile
            if (ProfileType != UmapiEnums.UmapiUserProfileTypeEnum.uptUser && ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
            {
                // Reading Users here builds the collection if needed. Only virtual members are
                // notified, and only after profile.Update has run.
                foreach (BLEItemUMAPIUser user in Users)
                {
                    if (user.Virtual)
                    {
                        user.NotifyStateChanged();
                    }
                }
            }

            NotifyStateChanged();
        }


        [BLEAction(ActionUMAPIValidateProfile, typeof(ProfileIsNotTrash))]                           
        [UMAPIPermission(10020)]                         // validate profile
        public void Validate(UmapiEnums.UmapiPermissionStatusEnum grantstatusC)
        {
            // The new status is assigned first, so Validate runs with it already on the profile.
            profile.GrantStatusC = grantstatusC;
            profile.Validate();
        }


        [BLEAction(ActionUMAPIValidateSite, typeof(ProfileIsSite))]                           
        [UMAPIPermission(10021)]                        // validate a site
        public void ValidateSite(UmapiEnums.UmapiPermissionStatusEnum grantstatusC)
        {
            // As in Validate, the status is placed on the profile before ValidateSite is called.
            profile.GrantStatusC = grantstatusC;
            profile.ValidateSite();
        }

        [BLEAction(ActionUMAPIUpdateSite, typeof(ProfileIsSite))]                           
        [UMAPIPermission(10006)]                        // update a user profile
        public void UpdateSite()
        {
        }

        [BLEAction(ActionUMAPIUpdatePermissions, typeof(ProfileIsNotTrash))]                           
        [UMAPIPermission(10016)]                        // edit profile permissions
        public void UpdatePermissions()
        {
        }

        [BLEAction(ActionUMAPICopyPermissions, typeof(ProfileIsNotTrash))]
        [UMAPIPermission(10013)]                        // edit profile permissions
        public void CopyPermissionsFromProfile(BLEItemUMAPIProfile sourceProfile)
        {
            // The source profile is identified by its Name. Each permission wrapper re-checks its
            // state only when the copy reports success. As an action this runs only for roles,
            // whose Permissions is not null.
            if (profile.CopyPermissionsFromProfile((string)sourceProfile.Name))
            {
                // update affected permissions. All current permissions are directly copied.
                foreach(BLEItemUMAPIPermission permission in Permissions)
                {
                    permission.CheckState();
                }
            }

        }

        public void RemoveUser(BLEItemUMAPIUser user)
        {
            // Called before the users field is used.
            CheckIsCollectionInitialized();

            // This result decides below whether the child item is removed.
            bool result = users.RemoveUser(user);
         
            // ..... notify application feature..
            if (user.Virtual)
            {
                if (user.Profiles.Count == 0 && user.Sites.Count == 0)
                {
                    user.ResetProfileFilter();
                    user.Remove();
                }
                else
                {
                    if (ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
                    {
                        user.RefreshPermissions();
                        user.NotifyStateChanged();
                    }
                }
            }
            else
            {
                // A non-virtual user only gets its permissions refreshed, and only when it left a
                // role.
                if (ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
                {
                    user.RefreshPermissions();
                }
                 
            }
            // The child item is removed only if the UMAPI collection reported the removal.
            if (result)
            {
                RemoveItem(user);
            }

            NotifyStateChanged(); 
        }

        /// <summary>
        /// Adds the user to the UMAPI profile and notifies virtual users only for roles. It
        /// refreshes the user's permissions for both kinds, then adds the child item and raises
        /// StateChanged.
        /// </summary>
        public void AddUser(BLEItemUMAPIUser user)
        {
            CheckIsCollectionInitialized();

            users.AddUser(user);

            if (user.Virtual && ProfileKind == UmapiEnums.UmapiProfileKindEnum.upkRole)
            {
                user.NotifyStateChanged();
            }
            user.RefreshPermissions();

            AddItem(user);

            NotifyStateChanged();
        }

        /// <summary>
        /// Same as AddUser, but it passes isVirtual to the UMAPI collection and never notifies the
        /// user itself.
        /// </summary>
        public void AddUser(BLEItemUMAPIUser user, bool isVirtual)
        {
            CheckIsCollectionInitialized();

            users.AddUser(user, isVirtual);

            user.RefreshPermissions();

            AddItem(user);

            NotifyStateChanged();
        }

        /// <summary>
        /// Raises StateChanged with this item only when a handler is attached; with no subscribers
        /// nothing happens.
        /// </summary>
        public void NotifyStateChanged()
        {
            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }


        #region UILess methods */by action manager */
        [BLEAction(ActionUMAPIAddUser, typeof(ProfileIsNotNTGroup))]
        [UMAPIPermission(10007)]  // view a user 
        [UMAPIPermission(10017)]  // add a user
        public void BLEActionAddUser()
        {
        }

        /// <summary>
        /// These explicit IBLEItem members forward to the inherited Deleted event and Delete
        /// method.
        /// </summary>
        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            base.Delete();
        } 
        #endregion
    }
}
