using MibeVio.Types;
using System.Linq;
using UMAPILib;

namespace MibeVio.UMAPI
{
    public class BLEUMAPI: BLE, IBLE
    {
        // View Constants 
        public  const string cszBLEViewUMAPIProfiles = "MibeVio.UMAPI.BLEViewUMAPIProfiles";
        public const string cszBLEViewUMAPISites = "MibeVio.UMAPI.BLEViewUMAPISites";
        public const string cszBLEViewUMAPIUsers = "MibeVio.UMAPI.BLEViewUMAPIUsers";
        public const string cszBLEViewUMAPISetting = "MibeVio.UMAPI.BLEViewUMAPISetting";
        public const string cszBLEViewUMAPIUsersAudit = "MibeVio.UMAPI.BLEViewUMAPIUsersAudit";
        public const string cszBLEViewUMAPISystemAudit = "MibeVio.UMAPI.BLEViewUMAPISystemAudit";
        public const string cszBLEViewUMAPIDatabaseAudit = "MibeVio.UMAPI.BLEViewUMAPIDatabaseAudit";
        public const string cszBLEViewUMAPIYourAccount = "MibeVio.UMAPI.BLEViewUMAPIYourAccount";

        //  Indicators constants
        public const string cszIndicatorUMAPIProfiles = "IndicatorUMAPIProfiles";
        public const string cszIndicatorUMAPISites = "IndicatorUMAPISites";
        public const string cszIndicatorUMAPIUsers = "IndicatorUMAPIUsers";

        private UMAPIUser user;
        private BLEItemUMAPIUsers users;
        private BLEItemUMAPIProfiles profiles;
        private BLEItemUMAPIProfiles sites;
        private UmapiEnums.UmapiSecurityLevelEnum countSecurityLevel;


        // singleton .............
        private static BLEUMAPI instance = null;

        public event IndicatorChangedHandler IndicatorChanged;
        
        public  static BLEUMAPI GetInstance()
        {
            if (instance == null)
            {
                instance = new BLEUMAPI();
            }
            return instance;
        }

        public static void DeleteInstance()
        {
            instance = null;
        }
    
        private BLEUMAPI()
        {
        }

        public void SetLoggedInUser(IUMAPIUser user, UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel)
        {
            this.user = (UMAPIUser)user;
            countSecurityLevel = CountSecurityLevel;
        }

        public IUMAPIUser User
        {
            get
            {
                return user;
            }
            set
            {
                user = (UMAPIUser)value;
            }
        }

        /// <summary>
        /// Gets a collection of BLEItemUMAPIProfiles.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is a collection the user roles.
        /// </value>
        /// <remarks>
        /// <para>The profiles are gathered from the current BLEUMAPI object.</para>
        /// </remarks>
        [BLEView(cszBLEViewUMAPIProfiles)]
        [UMAPIPermission(10007)]                // view a profile
        public BLEItemUMAPIProfiles Profiles
        {
            get
            {
                if (profiles == null)
                {
                    profiles = BLEItemUMAPIProfiles.GetInstance(UmapiEnums.UmapiProfileKindEnum.upkRole);
                    profiles.ItemAdded += ProfileAdded;
                    profiles.ItemRemoved += ProfileRemoved;
                }
                profiles.SortItems();
                return profiles;
            }
        }

        /// <summary>
        /// Gets a collection of BLEItemUMAPIProfiles.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is a collection the user sites.
        /// </value>
        /// <remarks>
        /// <para>The profiles are gathered from the current BLEUMAPI object.</para>
        /// </remarks>
        [BLEView(cszBLEViewUMAPISites)]
        [UMAPIPermission(10007)]       // view a profile
        public BLEItemUMAPIProfiles Sites
        {
            get
            {
                if (sites == null)
                {
                    sites = BLEItemUMAPIProfiles.GetInstance(UmapiEnums.UmapiProfileKindEnum.upkSite);
                    sites.ItemAdded += SiteAdded;
                    sites.ItemRemoved += SiteRemoved;
                }
                sites.SortItems();
                return sites;
            }
        }

        /// <summary>
        /// Gets a collection of BLEItemUMAPIUsers.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is a collection of UMAPI users filtered by the BLEUMAPI.
        /// </value>
        /// <remarks>
        /// <para>Since the User Management AP API is static and unique, the users are taken from this object. 
        /// There is no sence in generating a new BLE wrapper for each user request</para>
        /// </remarks>
        [BLEView(cszBLEViewUMAPIUsers)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEItemUMAPIUsers Users
        {
            get
            {
                if (users == null)
                {
                    users = BLEItemUMAPIUsers.GetInstance();
                    users.ItemAdded += UserAdded;
                    users.ItemRemoved += UserRemoved;
                }
                users.SortItems();
                return users;
            }
        }

        /// <summary>
        /// Gets the default settings of the app entity.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the default settings of the app entity.
        /// </value>
        [BLEView(cszBLEViewUMAPISetting)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEUMAPISetting Setting
        {
            get
            {
                return BLEUMAPISetting.GetInstance();
            }
        }

        /// <summary>
        /// Gets the default settings of the app entity.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the default settings of the app entity.
        /// </value>
        [BLEView(cszBLEViewUMAPISetting)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEUMAPISettingLDAP SettingLDAP
        {
            get
            {
                return BLEUMAPISettingLDAP.GetInstance();
            }
        }

/// <summary>
        /// Gets the default settings of the app entity.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the default settings of the app entity.
        /// </value>
        [BLEView(cszBLEViewUMAPISetting)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEUMAPISettingSA SettingSA
        {
            get
            {
                return BLEUMAPISettingSA.GetInstance();
            }
        }

/// <summary>
        /// Gets the default settings of the app entity.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the default settings of the app entity.
        /// </value>
        [BLEView(cszBLEViewUMAPISetting)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEUMAPISettingSageID SettingSageID
        {
            get
            {
                return BLEUMAPISettingSageID.GetInstance();
            }
        }

        #region BLEUMAPI indicators
        [BLEIndicator(cszIndicatorUMAPIProfiles)]
        public int IndicatorUMAPIProfiles
        {
            get
            {
                // need a simpler way to get the roles number, that's why we query the database for the count.
                IUMAPIProfiles umapiProfiles = new UMAPIProfiles(); 

                return umapiProfiles.Count;
            }
        }

        [BLEIndicator(cszIndicatorUMAPIUsers)]
        public int IndicatorUMAPIUsers
        {
            get
            {
                // need a simpler way to get the users number, that's why we query the database for the count.
                IUMAPIUsers umapiUsers = new UMAPIUsers();
                
                return umapiUsers.Count;
            }
        }
        #endregion

        #region Logged in user

        /// <summary>
        /// Gets/sets the count security level of the logged in user.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the count security level of the logged in user.
        /// </value>
        public UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel
        {
            get
            {
                return countSecurityLevel;
            }
            set
            {
                countSecurityLevel = value;
            }
        }
        #endregion


        #region Notifications
        private void UserAdded(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPIUsers));
            }
        }
        private void UserRemoved(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPIUsers));
            }
        }
        private void ProfileAdded(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPIProfiles));
            }
        }
        private void ProfileRemoved(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPIProfiles));
            }
        }
        private void SiteAdded(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPISites));
            }
        }
        private void SiteRemoved(IBLEItem owner, IBLEItem item)
        {
            if (IndicatorChanged != null)
            {
                IndicatorChanged(new BLEIndicator(cszIndicatorUMAPISites));
            }
        }

        public void Refresh()
        {
        }
        #endregion

        public void CheckAvailability()
        {
        }
        #region UMAPIAudits assets
        [BLEView(cszBLEViewUMAPISystemAudit)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEItemUMAPISystemAudit SystemAudit
        {
            get
            {
                return BLEItemUMAPISystemAudit.GetInstance();
            }
        }

        [BLEView(cszBLEViewUMAPIUsersAudit)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEItemUMAPIUsersAudit UsersAudit
        {
            get
            {
                return BLEItemUMAPIUsersAudit.GetInstance();
            }
        }

        [BLEView(cszBLEViewUMAPIDatabaseAudit)]
        [UMAPIPermission(10007)]                // view a user 
        public BLEItemUMAPIDatabaseAudit DatabaseAudit
        {
            get
            {
                return BLEItemUMAPIDatabaseAudit.GetInstance();
            }
        }
        #endregion UMAPIAudits assets

        [BLEView(cszBLEViewUMAPIYourAccount)]
        public BLEItemUMAPIYourAccount YourAccount
        {
            get
            {
                return BLEItemUMAPIYourAccount.GetInstance();
            }
        }

        // because there is a method name in the interface that clashes with a parameter
        // we need to add the interface in the first place   

        #region BLE class members
        string IBLE.Key
        {
            get { return base.Key; }
        }

        BLEShortcut[] IBLE.LinkedTasks
        {
            get { return base.LinkedTasks; }
        }

        BLEIndicator[] IBLE.Indicators
        {
            get { return base.Indicators; }
        }

        BLEView[] IBLE.Views
        {
            get { return base.Views; }
        }
        #endregion
    }
}
