/*
 * Implements the rights service on top of the UMAPILib user-management objects. Each call gets a
 * new instance whose constructor reads the web session headers and checks them. Each operation
 * then builds a UMAPIUser for the caller from the stored user and workgroup, and through it opens
 * profile, site or user collections. Those collections are copied into plain nested classes that
 * WCF serializes to JSON. Every public operation returns a result object whose Erreur part is
 * filled from any caught exception, instead of letting the exception leave the operation.
 */
namespace Sage.SCPSServer
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    using System.Collections.Generic;
    using UMAPILib;
    using UmapiEnums = UMAPILib.UmapiEnums;

    /// <summary>
    /// PerCall makes WCF build a fresh instance for every request. The header fields below
    /// therefore belong to the request being served, and the session check in the constructor runs
    /// each time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class Rights : IRights
    {
        /// <summary>
        /// Set from the SageUser, SageWkGrp and SageAuth request headers, the same names Home
        /// writes into its redirect. Headers.Get yields null for a header that was not sent.
        /// </summary>
        private string m_strWebUser = "";
        private string m_strWebWorkgroup = "";
        private string m_strWebsession = "";

        public Rights()
        {
            WebOperationContext ctx = WebOperationContext.Current;
            m_strWebUser        = ctx.IncomingRequest.Headers.Get("SageUser");
            m_strWebWorkgroup   = ctx.IncomingRequest.Headers.Get("SageWkGrp");
            m_strWebsession     = ctx.IncomingRequest.Headers.Get("SageAuth");

            // Any failure of the session check is rethrown out of the constructor, so no operation
            // runs for that request.
            try
            {
                UMAPIUser us_curr = new UMAPIUser();
                us_curr.Workgroup = m_strWebWorkgroup;

                us_curr.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
            }
            catch (Exception e)
            {
                throw e;
            }            
        }

        // classe embarquée pour le type de retour
        public class Erreur
        {
            /// <summary>
            /// A successful response carries the defaults, 0 and an empty description. On failure
            /// the operations copy the exception's HResult and Message here.
            /// </summary>
            public int number = 0;
            public string description = "";
        }
        #region profil list         
        public class Profile
        {
            public string name;
            public string description;
            public int type;
        }
        public class RetourProfileList
        {
            public Erreur error;

            /// <summary>
            /// Stays null when the workgroup has no profiles, because GetProfileList allocates only
            /// when the count is positive.
            /// </summary>
            public Profile[] profiles;
        }
        /// <summary>
        /// Copies a profile collection into a new array indexed like the collection. For example,
        /// three UMAPIProfile entries become profiles[0..2], each with code, description and the
        /// profile type as an int. With a count of zero, the passed reference is left unchanged.
        /// </summary>
        private void GetProfileList(UMAPIProfiles um_profiles, ref Profile[] profiles)
        {
            int size = um_profiles.Count;
            if (size > 0)
            {
                profiles = new Profile[size];
            }

            UMAPIProfile profile_temp;
            for (int x = 0; x < size; x++)
            {
                profile_temp = (UMAPIProfile)um_profiles[x];
                profiles[x] = new Profile();
                profiles[x].name = profile_temp.Code;
                profiles[x].description = profile_temp.Description;
                profiles[x].type = (int)profile_temp.ProfileType;
            }
        }
        /// <summary>
        /// Opens the profile collection for the workgroup stored on the given user, passing that
        /// user as the opener, then converts it.
        /// </summary>
        private void GetProfileList(UMAPIUser um_user, ref Profile[] profiles)
        {
            UMAPIProfiles um_profiles = new UMAPIProfiles();
            um_profiles.Workgroup = um_user.Workgroup;
            um_profiles.Open(um_user.Database, um_user);

            GetProfileList(um_profiles, ref profiles);
        }

        /// <summary>
        /// A failure ends up in error, while profiles keeps whatever was assigned before the throw.
        /// </summary>
        public RetourProfileList ProfileList()
        {
            RetourProfileList retour = new RetourProfileList();
            retour.error = new Erreur();
            try
            {
                UMAPIUser us_curr = new UMAPIUser();
                us_curr.Workgroup = m_strWebWorkgroup;
                us_curr.Code = m_strWebUser;

                GetProfileList(us_curr, ref retour.profiles);
            }
            catch(Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
                return retour;
            }
            return retour;
        }
        #endregion

        #region site list         
        public class Site
        {
            public string name;
            public string description;
            public int type;
        }
        public class RetourSiteList
        {
            public Erreur error;

            public Site[] sites;
        }
        /// <summary>
        /// Same conversion as for profiles; the site type is read from the ProfileType property of
        /// UMAPISite.
        /// </summary>
        private void GetSiteList(UMAPISites um_sites, ref Site[] sites)
        {
            int size = um_sites.Count;
            if (size > 0)
            {
                sites = new Site[size];
            }

            UMAPISite site_temp;
            for (int x = 0; x < size; x++)
            {
                site_temp = (UMAPISite)um_sites[x];
                sites[x] = new Site();
                sites[x].name = site_temp.Code;
                sites[x].description = site_temp.Description;
                sites[x].type = (int)site_temp.ProfileType;
            }
        }
        /// <summary>
        /// Opens the workgroup's sites the same way profiles are opened, then converts them.
        /// </summary>
        private void GetSiteList(UMAPIUser um_user, ref Site[] sites)
        {
            UMAPISites um_sites = new UMAPISites();
            um_sites.Workgroup = um_user.Workgroup;
            um_sites.Open(um_user.Database, um_user);

            GetSiteList(um_sites, ref sites);
        }

        public RetourSiteList SiteList()
        {
            RetourSiteList retour = new RetourSiteList();
            retour.error = new Erreur();
            try
            {
                UMAPIUser us_curr = new UMAPIUser();
                us_curr.Workgroup = m_strWebWorkgroup;
                us_curr.Code = m_strWebUser;

                GetSiteList(us_curr, ref retour.sites);
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
                return retour;
            }
            return retour;
        }
        #endregion

        #region user list         
        /// <summary>
        /// Shared by the list and info operations. The list fills only name, description, security
        /// level, profiles and sites; lang, email and the authentication fields are set only by
        /// UserInfos.
        /// </summary>
        public class User
        {
            public string name;
            public string description;
            public int securitylevel;
            public string lang;
            public string email;
            public int authenticationtype;
            public bool authenticatex509;
            public Profile[] profiles;
            public Site[] sites;
        }
        /// <summary>
        /// UserList can fill all three arrays; UserDelete fills only users.
        /// </summary>
        public class RetourUserList
        {
            public Erreur error;

            public User[] users;
            public Profile[] profiles;
            public Site[] sites;
        }
        /// <summary>
        /// Flags that choose whether the workgroup-wide profile and site lists are added to the
        /// response.
        /// </summary>
        public class DataUserList
        {
            public bool bGetProfileList;
            public bool bGetSiteList;
        }
        /// <summary>
        /// Converts each user together with that user's own profiles and sites, reusing the two
        /// collection converters, so each entry nests its own arrays.
        /// </summary>
        private void GetUserList(UMAPIUsers um_users, ref User[] users)
        {
            int size = um_users.Count;
            if (size > 0)
            {
                users = new User[size];
            }

            UMAPIUser user_temp;
            for (int x = 0; x < size; x++)
            {
                user_temp = (UMAPIUser)um_users[x];
                users[x] = new User();
                users[x].name = user_temp.Code;
                users[x].description = user_temp.Description;
                users[x].securitylevel = (int)user_temp.SecurityLevel;
                GetProfileList((UMAPIProfiles)user_temp.Profiles, ref users[x].profiles);
                GetSiteList((UMAPISites)user_temp.Sites, ref users[x].sites);
            }
        }
        private void GetUserList(UMAPIUser um_user, ref User[] users)
        {
            UMAPIUsers um_users = new UMAPIUsers();
            um_users.Workgroup = um_user.Workgroup;
            um_users.Open(um_user.Database, um_user, "");

            GetUserList(um_users, ref users);
        }
        /// <summary>
        /// All three lists are read through the same caller object, and each list reopens its own
        /// collection.
        /// </summary>
        public RetourUserList UserList(DataUserList data_in)
        {
            RetourUserList retour = new RetourUserList();
            retour.error = new Erreur();
            try
            {
                UMAPIUser us_curr = new UMAPIUser();
                us_curr.Workgroup = m_strWebWorkgroup;
                us_curr.Code = m_strWebUser;

                GetUserList(us_curr, ref retour.users);
                // With no body (data_in is null), both optional lists are returned. With a body,
                // each list is returned only if its flag is true.
                if (data_in == null || data_in.bGetProfileList)
                    GetProfileList(us_curr, ref retour.profiles);
                if (data_in == null || data_in.bGetSiteList)
                    GetSiteList(us_curr, ref retour.sites);
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
                return retour;
            }
            return retour;
        }
        #endregion

        #region user delete

        public class DataUserDelete
        {
            public List<string> userstodelete;
        }

        public RetourUserList UserDelete(DataUserDelete data_in)
        {
            RetourUserList retour = new RetourUserList();
            retour.error = new Erreur();
            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_strWebWorkgroup;
                user.Code = m_strWebUser;
                UMAPIUsers users = new UMAPIUsers();
                users.Workgroup = m_strWebWorkgroup;

                // Loads only the calling user's own record and takes element 0. It then reopens
                // the whole collection with that loaded record as opener, so removals are made
                // under the caller's stored account instead of the bare object built from headers.
                users.OpenSingleUser(user.Database, user, m_strWebUser);
                UMAPIUser us_superAdmin = new UMAPIUser();
                us_superAdmin = (UMAPIUser)users[0];

                users.Open(user.Database, us_superAdmin, null);

                // Names are removed one at a time in list order. If one removal throws, the rest
                // are skipped, the earlier ones are not undone here, and the user list is not
                // rebuilt.
                for (int x = 0; x < data_in.userstodelete.Count; x++)
                {
                    users.Remove(data_in.userstodelete[x]);
                }

                // The list is rebuilt from the same collection after the removals, so the response
                // shows what is left.
                GetUserList(users, ref retour.users);
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
            }
            return retour;
        }
        #endregion

        #region user infos
        public class DataUserInfos
        {
            public string workgroup;
            public string username;
        }
        public class RetourUserInfos
        {
            public Erreur error;

            public User user;
        }
        public RetourUserInfos UserInfos(DataUserInfos data_in)
        {
            RetourUserInfos retour = new RetourUserInfos();
            retour.error = new Erreur();
            try
            {
                // The caller's object opens the lookup of the user named in the request. user is
                // then replaced by element 0 of the loaded collection, so every field below comes
                // from the target user, not the caller.
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_strWebWorkgroup;
                user.Code = m_strWebUser;
                UMAPIUsers users = new UMAPIUsers();
                users.Workgroup = m_strWebWorkgroup;

                users.OpenSingleUser(user.Database, user, data_in.username);
                user = (UMAPIUser)users[0];

                retour.user = new User();
                retour.user.name = user.Code;
                retour.user.description = user.Description;
                retour.user.securitylevel = (int)user.SecurityLevel;
                retour.user.lang = user.Lang;
                retour.user.email = user.EMail;
                // Enum values are sent as their integer codes; UserUpdate casts the same integers
                // back.
                retour.user.authenticationtype = (int)user.AuthenticationType;
                retour.user.authenticatex509 = user.AuthenticateX509;

                GetProfileList((UMAPIProfiles)user.Profiles, ref retour.user.profiles);
                GetSiteList((UMAPISites)user.Sites, ref retour.user.sites);
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
            }
            return retour;
        }
        #endregion

        #region user update
        public class DataUserUpdate
        {
            public bool update; //si update == false => create
            public string user_name;
            public string user_description;
            public int user_securitylevel;
            public string user_lang;
            public string user_email;
            public int user_authenticationtype;
            public bool user_authenticatex509;
            /// <summary>
            /// When true, the password field is overwritten with the policy default before it is
            /// applied.
            /// </summary>
            public bool user_isdefaultpassword;
            public string user_password;
            public List<Profile> user_profiles;
            public List<Site> user_sites;           
        }
        
        public class RetourUserUpdate
        {
            public Erreur error;
        }
        /// <summary>
        /// Copies every request field onto the UMAPI user, casting the integer codes straight to
        /// the UMAPI enums. If the default password is chosen, it replaces user_password. A new
        /// CPassword is set when the default is chosen, when creating, or when a non-empty password
        /// is sent. So an update with an empty password and the flag off leaves the stored password
        /// untouched. A create with an empty password still sets one, built from the empty string.
        /// </summary>
        private void PutUserInfos(DataUserUpdate data_in, ref UMAPIUser user)
        {
            user.Code = data_in.user_name;
            user.Description = data_in.user_description;
            user.SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)data_in.user_securitylevel;
            user.Lang = data_in.user_lang;
            user.EMail = data_in.user_email;
            user.AuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)data_in.user_authenticationtype;
            user.AuthenticateX509 = data_in.user_authenticatex509;
            user.IsDefaultPassword = data_in.user_isdefaultpassword;
            if(data_in.user_isdefaultpassword)
            {
                data_in.user_password = PasswordPolicy.AccountsDefaultPassword;
            }
            if (data_in.user_isdefaultpassword || !data_in.update || !string.IsNullOrEmpty(data_in.user_password))
            {
                user.m_Password = new CPassword(data_in.user_password, true);
            }
        }
        /// <summary>
        /// The caller's own record, loaded by OpenSingleUser and taken at index 0, opens the next
        /// step in both branches.
        /// </summary>
        public RetourUserUpdate UserUpdate(DataUserUpdate data_in)
        {            
            RetourUserUpdate retour = new RetourUserUpdate();
            retour.error = new Erreur();
            try
            {
                UMAPIUser us_current = new UMAPIUser();
                us_current.Workgroup = m_strWebWorkgroup;
                us_current.Code = m_strWebUser;
                UMAPIUsers us_users = new UMAPIUsers();
                us_users.Workgroup = m_strWebWorkgroup;
                us_users.OpenSingleUser(us_current.Database, us_current, m_strWebUser);

                UMAPIUser us_superAdmin = new UMAPIUser();
                us_superAdmin = (UMAPIUser)us_users[0];

                // Update loads the named existing user, applies the fields and saves it with
                // Update. Create reopens the collection on the caller's record, builds a fresh
                // UMAPIUser and adds it to that collection.
                if(data_in.update)
                {                
                    //update
                    us_users.OpenSingleUser(us_current.Database, us_superAdmin, data_in.user_name);
                    UMAPIUser us_user = (UMAPIUser)us_users[0];
                    
                    PutUserInfos(data_in, ref us_user);

                    us_user.Update();
                }
                else
                {
                    //create
                    us_users.OpenSingleUser(us_current.Database, us_superAdmin, m_strWebUser);
                    UMAPIUser us_user = new UMAPIUser();
                    PutUserInfos(data_in, ref us_user);

                    us_users.Add(us_user);
                }
            }
            catch(Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;
            }
            
            // The response carries only error, so a caller detects success by number staying 0.
            return retour;
        }        
        #endregion
    }

}
