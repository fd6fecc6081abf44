using System;
using MibeVio.Types;
using UMAPILib;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// The users of the workgroup, or the members of one profile (GetUsersOfProfile).
    /// </summary>
    public class BLEItemUMAPIUsers : BLEItemCollection, IBLEItem
    {
        public const string ActionUMAPIAddUser = "UMAPIAddUser";

        private string profileCode;
        private UmapiEnums.UmapiProfileKindEnum profileKind;

        public static BLEItemUMAPIUsers GetInstance()
        {
            return GetInstance(GetKey(typeof(BLEItemUMAPIUsers)), null, 0);
        }

        public static BLEItemUMAPIUsers GetUsersOfProfile(string profileCode, UmapiEnums.UmapiProfileKindEnum profileKind)
        {
            BLEItemUMAPIUsers users = GetInstance(GetKey(typeof(BLEItemUMAPIUsers), profileCode + "." + profileKind.ToString()), profileCode, profileKind);
            // Read now: RemoveProfile goes through the members after the profile is gone.
            users.CheckIsCollectionInitialized();
            return users;
        }

        private static BLEItemUMAPIUsers GetInstance(BLEItemKey key, string profileCode, UmapiEnums.UmapiProfileKindEnum profileKind)
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemUMAPIUsers users = (BLEItemUMAPIUsers)ble.GetItem(key);
            if (users == null)
            {
                users = new BLEItemUMAPIUsers(key);
                users.profileCode = profileCode;
                users.profileKind = profileKind;
                // Read when made, as the profiles are: a view that hooks ItemAdded and then walks the users sees each once.
                users.CheckIsCollectionInitialized();
                ble.Register(users);
            }
            return users;
        }

        private BLEItemUMAPIUsers(BLEItemKey key)
            : base(key)
        {
        }

        public override BLEItemPropertyString Name
        {
            get { return new BLEItemPropertyString(profileCode == null ? "Users" : profileCode); }
        }

        // The library's list behind this collection: all users, or the profile's members.
        private UMAPIUsers OpenUsers()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            UMAPIDatabase db = new UMAPIDatabase();
            db.Open(ble.User);
            UMAPIUsers users;
            if (profileCode == null)
            {
                users = new UMAPIUsers();
                users.Open(db, ble.User, null);
            }
            else
            {
                UMAPIProfiles profiles = (UMAPIProfiles)db.GetProfilesByKind(profileKind);
                users = (UMAPIUsers)((UMAPIProfile)profiles[profileCode]).Users;
            }
            db.Close();
            return users;
        }

        protected override bool InitializeCollection()
        {
            foreach (UMAPIUser user in OpenUsers())
            {
                AddItem(BLEItemUMAPIUser.GetInstance(user));
            }
            return true;
        }

        /// <summary>
        /// Creates a user (bNotify: raised for every new user through ItemAdded).
        /// </summary>
        [BLEAction(ActionUMAPIAddUser)]
        [UMAPIPermission(10007)]  // view a user 
        [UMAPIPermission(10017)]  // add a user
        public BLEItemUMAPIUser AddUser(string code, DateTime validTillDate, UmapiEnums.UmapiSecurityLevelEnum securityLevel,
            UmapiEnums.UmapiUserAuthenticationType authenticationType, bool authenticateX509, string password, bool isDefaultPassword,
            string description, string email, string lang, bool notify, string twoFactorAuth)
        {
            UMAPIUser user = new UMAPIUser();
            user.Code = code;
            user.ValidTillDate = validTillDate;
            user.SecurityLevel = securityLevel;
            user.AuthenticationType = authenticationType;
            user.AuthenticateX509 = authenticateX509;
            if (isDefaultPassword && string.IsNullOrEmpty(password))
            {
                password = PasswordPolicy.AccountsDefaultPassword;
            }
            user.m_Password = new CPassword(password, true);
            user.IsDefaultPassword = isDefaultPassword;
            user.Description = description;
            user.EMail = email;
            user.Lang = lang;
            user.TwoFactorAuth = twoFactorAuth;
            user.Virtual = securityLevel == UmapiEnums.UmapiSecurityLevelEnum.eUNDEFINED;
            OpenUsers().Add(user);

            BLEItemUMAPIUser item = BLEItemUMAPIUser.GetInstance(user);
            item.Password = password;
            AddItem(item);
            return item;
        }

        public void AddUser(BLEItemUMAPIUser user)
        {
            AddUser(user, user.Virtual);
        }

        /// <summary>
        /// Links the user to the profile of this collection.
        /// </summary>
        public void AddUser(BLEItemUMAPIUser user, bool isVirtual)
        {
            OpenUsers().Add(user.User);
            AddItem(user);
        }

        /// <summary>
        /// Takes the user out of the profile of this collection, or deletes it from the workgroup.
        /// </summary>
        public bool RemoveUser(BLEItemUMAPIUser user)
        {
            OpenUsers().Remove((string)user.Name);
            RemoveItem(user);
            return true;
        }

        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            base.Delete();
        }
    }
}
