/*
 * Wraps one UMAPIUser as a registered BLE item, with one instance per user code, obtained through
 * GetInstance. Most properties read straight through to the wrapped user. Lang and SecurityLevel
 * fall back to the first value found in the user's profiles when the user's own value is
 * undefined. Actions marked with BLEAction and UMAPIPermission change the wrapped user and then
 * raise StateChanged through NotifyStateChanged. The profile filter set by SetProfileFilter
 * decides whether Remove only unlinks the user from that profile or takes it out of the users list
 * and deletes it.
 */
using System;
using System.Globalization;
using MibeVio.Types;
using UMAPILib;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// One user of the workgroup, as a member of the users list or of a profile.
    /// </summary>
    public class BLEItemUMAPIUser : BLEItem, IBLEItem
    {
        #region BLE constants
        public const string ActionUMAPIDeleteUser = "UMAPIDeleteUser";
        public const string ActionUMAPIUpdateUser = "UMAPIUpdateUser";
        public const string ActionUMAPIReinitTwofactorauthUser = "UMAPIReinitTwofactorauthUser";
        #endregion

        /// <summary>
        /// Raised with this item as argument after ReinitTwofactorauth or Update. Outside code can
        /// also raise it through NotifyStateChanged.
        /// </summary>
        public event StateChangedHandler StateChanged;

        // Languages a user may choose (the language keys of GarteRia.LoggedUser).
        public static int[] AvailableLangs = { 0x09, 0x0c, 0x0a, 0x07, 0x10, 0x16, 0x05, 0x06 };

        /// <summary>
        /// The single object that every read-through property and action uses.
        /// </summary>
        private UMAPIUser user;
        private BLEItemPropertyString description;
        private BLEItemUMAPIPermissions permissions;
        /// <summary>
        /// Starts empty and changes only through the internal Password setter. Update replaces the
        /// user's stored password but leaves this field as it was.
        /// </summary>
        private string password = "";
        private string profileFilter;
        /// <summary>
        /// Kept even after ResetProfileFilter, but read only while profileFilter is non-null.
        /// </summary>
        private UmapiEnums.UmapiProfileKindEnum profileFilterKind;

        /// <summary>
        /// Builds a key from the type and the user code and creates and registers a wrapper only
        /// when none is found. Later calls for the same code return the first wrapper, which keeps
        /// the UMAPIUser it was created with, even when a different object is passed.
        /// </summary>
        public static BLEItemUMAPIUser GetInstance(UMAPIUser user)
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIUser), user.Code);

            BLEItemUMAPIUser bleUser = (BLEItemUMAPIUser)ble.GetItem(key);
            if (bleUser == null)
            {
                bleUser = new BLEItemUMAPIUser(key, user);
                ble.Register(bleUser);
            }
            return bleUser;
        }

        /// <summary>
        /// Private, so wrappers come only from GetInstance, which registers them. Name and
        /// description are copied once from the user; afterwards only Update changes description.
        /// </summary>
        private BLEItemUMAPIUser(BLEItemKey key, UMAPIUser user)
            : base(key)
        {
            this.user = user;
            Name = new BLEItemPropertyString(user.Code);
            description = new BLEItemPropertyString(user.Description);
        }

        internal UMAPIUser User
        {
            get { return user; }
        }

        #region Properties
        public UmapiEnums.UmapiUserAuthenticationType AuthenticationType
        {
            get { return user.AuthenticationType; }
        }

        public BLEItemPropertyString Description
        {
            get { return description; }
        }

        public string Email
        {
            get { return user.EMail; }
        }

        /// <summary>
        /// The password given when the user was added in this session.
        /// </summary>
        public string Password
        {
            get { return password; }
            internal set { password = value; }
        }

        public bool Virtual
        {
            get { return user.Virtual; }
        }

        public bool IsLanguageDefined
        {
            // Counts as undefined when the text is empty or equals the schema's LANG_UNDEFINED
            // value.
            get { return user.Lang.Length > 0 && user.Lang != UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED; }
        }

        public bool IsSecurityLevelDefined
        {
            get { return user.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED; }
        }

        /// <summary>
        /// The user's language, or the one its group roles give it.
        /// </summary>
        public int Lang
        {
            // Uses the user's own language text, or, when that is undefined, the first profile
            // with a non-empty DefaultLang. It then parses the text as hexadecimal, so "0c" gives
            // 12. If every profile's DefaultLang is empty, the last empty value is parsed,
            // TryParse fails and 0 is returned.
            get
            {
                int lang = 0;
                string hexLang = user.Lang;
                if (!IsLanguageDefined)
                {
                    foreach (UMAPIProfile profile in (UMAPIProfiles)user.Profiles)
                    {
                        hexLang = profile.DefaultLang;
                        if (hexLang.Length > 0) break;
                    }
                }
                // HexNumber accepts no "0x" prefix, so "0x0c" also fails and yields 0.
                int.TryParse(hexLang, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lang);
                return lang;
            }
        }

        /// <summary>
        /// The user's security level, or the one its group roles give it.
        /// </summary>
        public UmapiEnums.UmapiSecurityLevelEnum SecurityLevel
        {
            // Same fallback order as Lang: the user's own level if defined, then the first profile
            // whose default level is defined, then eUNDEFINED.
            get
            {
                if (IsSecurityLevelDefined) return user.SecurityLevel;
                foreach (UMAPIProfile profile in (UMAPIProfiles)user.Profiles)
                {
                    if (profile.DefaultSecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED) return profile.DefaultSecurityLevel;
                }
                return UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED;
            }
        }

        public DateTime ValidTillDate
        {
            get { return user.ValidTillDate; }
        }

        public DateTime LockedTillDate
        {
            get { return user.LockedTillDate; }
        }

        public string TwoFactorAuth
        {
            get { return user.TwoFactorAuth; }
        }

        public string TFASecretCodeValid
        {
            get { return user.TFASecretCodeValid; }
        }

        public BLEItemUMAPIProfiles Profiles
        {
            // Not kept in a field, unlike Permissions; each read calls GetProfilesOfUser with the
            // role kind, and Sites does the same with the site kind.
            get { return BLEItemUMAPIProfiles.GetProfilesOfUser(user.Code, UmapiEnums.UmapiProfileKindEnum.upkRole); }
        }

        public BLEItemUMAPIProfiles Sites
        {
            get { return BLEItemUMAPIProfiles.GetProfilesOfUser(user.Code, UmapiEnums.UmapiProfileKindEnum.upkSite); }
        }

        public BLEItemUMAPIPermissions Permissions
        {
            get
            {
                // Created on first read and kept afterwards. RefreshPermissions then rechecks
                // these cached items instead of replacing them.
                if (permissions == null)
                {
                    permissions = BLEItemUMAPIPermissions.GetInstance(user);
                }
                return permissions;
            }
        }
        #endregion

        #region Profile filter
        /// <summary>
        /// The profile the user is shown in (null: the users list).
        /// </summary>
        public string ProfileFilter
        {
            get { return profileFilter; }
        }

        public void SetProfileFilter(string profile, UmapiEnums.UmapiProfileKindEnum profileKind)
        {
            profileFilter = profile;
            profileFilterKind = profileKind;
        }

        public void ResetProfileFilter()
        {
            profileFilter = null;
        }
        #endregion

        /// <summary>
        /// Compares profile codes case-insensitively among the user's profiles of the given kind.
        /// Returns the first match's link status, or None when none matches.
        /// </summary>
        public UmapiEnums.UmapiUserProfileLinkStatusEnum GetProfileLinkStatus(string profile, UmapiEnums.UmapiProfileKindEnum profileKind)
        {
            foreach (UMAPIProfile userProfile in (UMAPIProfiles)user.GetProfilesByKind(profileKind))
            {
                if (string.Compare(userProfile.Code, profile, true) == 0) return userProfile.Link2UserStatus;
            }
            return UmapiEnums.UmapiUserProfileLinkStatusEnum.None;
        }

        public void NotifyStateChanged()
        {
            // With no subscribers the event is null, so raising it without this check would throw
            // NullReferenceException.
            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }

        public void RefreshPermissions()
        {
            user.ReloadPermissions();
            // If Permissions was never read, only the user's permissions are reloaded; there are
            // no wrapper items to recheck.
            if (permissions != null)
            {
                foreach (BLEItemUMAPIPermission permission in permissions)
                {
                    permission.CheckState();
                }
            }
        }

        #region Actions
        [BLEAction(ActionUMAPIReinitTwofactorauthUser)]
        [UMAPIPermission(10006)]                        // update a user profile
        public void ReinitTwofactorauth()
        {
            // StateChanged is raised only after the call returns; if it throws, no notification
            // goes out.
            user.ReinitTwofactorauth();
            NotifyStateChanged();
        }

        /// <summary>
        /// Takes the user out of the profile it is shown in, or deletes it.
        /// </summary>
        [BLEAction(ActionUMAPIDeleteUser)]
        [UMAPIPermission(10005)]                        // delete a user profile
        public void Remove()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            // With a filter set, the user is only unlinked from the profile found in the registry
            // by code and kind, and the method returns before any delete. Without a filter, the
            // user leaves the users list and Delete runs.
            if (profileFilter != null)
            {
                BLEItemUMAPIProfile profile = (BLEItemUMAPIProfile)ble.GetItem(BLEItemUMAPIProfile.GetKey(profileFilter, profileFilterKind));
                profile.RemoveUser(this);
                return;
            }
            ble.Users.RemoveUser(this);
            Delete();
        }

        [BLEAction(ActionUMAPIUpdateUser)]
        [UMAPIPermission(10006)]                        // update a user profile
        public void Update(DateTime validTillDate, DateTime lockedTillDate, UmapiEnums.UmapiSecurityLevelEnum securityLevel,
            string password, string description, string email, string lang, string twoFactorAuth)
        {
            // Every field is overwritten, the password included, which is replaced by a new
            // CPassword built from the argument. Callers must pass the current values for anything
            // they do not mean to change.
            user.ValidTillDate = validTillDate;
            user.LockedTillDate = lockedTillDate;
            user.SecurityLevel = securityLevel;
            user.m_Password = new CPassword(password, true);
            user.Description = description;
            user.EMail = email;
            user.Lang = lang;
            user.TwoFactorAuth = twoFactorAuth;
            user.Update();

            // Reached only if user.Update() returns. A failing save leaves the wrapper's
            // Description and StateChanged untouched, although the user object already holds the
            // new values.
            Description.Text = description;
            NotifyStateChanged();
        }
        #endregion
    }
}
