/*
 * Holds the profile wrappers of one kind, roles or sites: either every profile of that kind in the
 * database, or only those linked to one user. Each collection is registered in the BLEUMAPI
 * registry under a key built from the kind and an optional user code, and GetInstance returns the
 * registered one when it exists. AddProfile and RemoveProfile open a UMAPIDatabase for the
 * logged-in user and change the UMAPI profile list inside try/finally, so the database is closed
 * even on failure. They update the wrappers and affected users afterwards. COM errors are rethrown
 * as BLEUMAPIException carrying the error code.
 */
using System;
using System.Collections;
using MibeVio.Types;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;

namespace MibeVio.UMAPI
{
	public class BLEItemUMAPIProfiles : BLEItemCollection, IBLEItem
	{
		public const string ActionUMAPIAddProfile		= "UMAPIAddProfile";
		public const string ActionUMAPISyncProfilesNTGroups	= "UMAPISyncProfilesNTGroups";

		public const string ActionUMAPIAddSite			= "UMAPIAddSite";
		public const string ActionUMAPISyncSitesNTGroups	= "UMAPISyncSitesNTGroups";

		/// <summary>
		/// Null for the kind-wide collection. It is set to the user code only when a per-user
		/// collection is created, and it selects which UMAPI list AddProfile and RemoveProfile
		/// change.
		/// </summary>
		private	string					userFilter;
		private UmapiEnums.UmapiProfileKindEnum	profilesKind;

		/// <summary>
		/// With a user code, the key gets a ".kind.code" suffix; an empty code gives the kind-wide
		/// key. A null code throws NullReferenceException at Length.
		/// </summary>
		public static BLEItemKey GetKey(string user_code,UmapiEnums.UmapiProfileKindEnum profilesKind)
		{
			if (user_code.Length>0)
			{
				return new BLEItemKey(typeof(BLEItemUMAPIProfiles).FullName+"."+profilesKind.ToString()+"."+user_code);
			}
			else
			{
				return new BLEItemKey(typeof(BLEItemUMAPIProfiles).FullName+"."+profilesKind.ToString());
			}
		}
		public static BLEItemUMAPIProfiles GetInstance(UmapiEnums.UmapiProfileKindEnum profilesKind)
		{
			BLEUMAPI						blebase;
			BLEItemKey						itemkey;
			BLEItemUMAPIProfiles			item;

			blebase			= BLEUMAPI.GetInstance();
			// An empty user code selects the kind-wide key. The constructor loads items only on
			// first creation, and every call re-sorts.
			itemkey			= GetKey("",profilesKind);
			item			= (BLEItemUMAPIProfiles)blebase.GetItem(itemkey);
			if (item == null)
			{
				item			= new BLEItemUMAPIProfiles(itemkey,profilesKind);
				// The constructor does not store the kind, so it is assigned here before
				// registration.
				item.profilesKind	= profilesKind;
				blebase.Register(item);
			}
			item.SortItems();
			return item;
		}
		private BLEItemUMAPIProfiles(BLEItemKey key,UmapiEnums.UmapiProfileKindEnum profilesKind) : base(key)
		{
			BLEUMAPI				blebase;
			UMAPIDatabase			db;
			UMAPIProfiles			profiles;
			int						i,l;
			BLEItemUMAPIProfile		profile;

			blebase			= BLEUMAPI.GetInstance();
			db				= new UMAPIDatabase();
			// The database is opened for the logged-in user and closed in finally, even if reading
			// the profiles throws.
			db.Open(blebase.User);
			try
			{
			profiles		= (UMAPIProfiles)db.GetProfilesByKind(profilesKind);
			l				= profiles.Count;
			for (i=0;i<l;i++)
			{
				// Wrappers come from BLEItemUMAPIProfile.GetInstance, so a profile here is the
				// same object found in other collections.
				profile	= BLEItemUMAPIProfile.GetInstance((UMAPIProfile)profiles[i]);
				AddItem(profile);
			}
			}
			finally
			{
				db.Close();
			}
		}
		public static BLEItemUMAPIProfiles GetInstance(string user_code,IBLEItem[] profiles,UmapiEnums.UmapiProfileKindEnum profilesKind)
		{
			BLEUMAPI						blebase;
			BLEItemKey						itemkey;
			BLEItemUMAPIProfiles			item;

			blebase				= BLEUMAPI.GetInstance();
			itemkey				= GetKey(user_code,profilesKind);
			item				= (BLEItemUMAPIProfiles)blebase.GetItem(itemkey);
			if (item == null)
			{
				// userFilter and profilesKind are set only when the collection is first created. A
				// later call with the same key replaces the children with the given array and
				// keeps both fields.
				item			= new BLEItemUMAPIProfiles(itemkey,profiles);
				item.userFilter		= user_code;
				item.profilesKind	= profilesKind;
				blebase.Register(item);
			}
			else
			{
				item.ClearCollection();
				foreach (IBLEItem profile in profiles)
				{
					item.AddItem(profile);
				}
			}
			item.SortItems();
			return item;
		}
		/// <summary>
		/// Only adds the given items; the caller sets userFilter and profilesKind.
		/// </summary>
		private BLEItemUMAPIProfiles(BLEItemKey key,IBLEItem[] profiles) : base(key)
		{
			foreach (IBLEItem profile in profiles)
			{
				AddItem(profile);
			}
		}
		public override BLEItemPropertyString Name
		{
			get
			{
				// Only UmapiProfileRoles is named "Profiles"; every other kind is named "Sites".
				// Each read returns a new property object.
				if (profilesKind == UmapiEnums.UmapiProfileKindEnum.UmapiProfileRoles)
				{
					return new BLEItemPropertyString("Profiles");
				}
				else
				{
					return new BLEItemPropertyString("Sites");
				}
			}
		}
		public UmapiEnums.UmapiProfileKindEnum ProfilesKind
		{
			get
			{
				return profilesKind;
			}
		}




		#region Actions
		/// <summary>
		/// Add profile
		/// </summary>
		[BLEAction(ActionUMAPIAddProfile,typeof(ProfilesAreRoles))]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiAddProfile)]
		public BLEItemUMAPIProfile AddProfile(string code,string description,
									UmapiEnums.UmapiUserProfileTypeEnum profileType,
									string defaultLang,
									UmapiEnums.UmapiSecurityLevelEnum defaultSecurityLevel)
		{
			try
			{
				BLEUMAPI						blebase;
				UMAPIDatabase					db;
				UMAPIProfiles					profiles	= null;
				UMAPIProfile					profile;
				BLEItemUMAPIProfile				blei;
				blebase	= BLEUMAPI.GetInstance();
				db		= new UMAPIDatabase();
				db.Open(blebase.User);
				try
				{
				// Unfiltered, the profile goes into the full list of this kind; filtered, it goes
				// into that user's own list. An unknown user throws BLEUMAPIException, which is
				// not a COMException and so passes through the outer catch unchanged.
				if (userFilter==null)
				{
					profiles = (UMAPIProfiles)db.GetProfilesByKind(this.profilesKind);
				}
				else
				{
					UMAPIUsers			users;
					UMAPIUser			user;
					users = new UMAPIUsers();
					users.OpenSingleUser(db,blebase.User,userFilter);
					user = (UMAPIUser)users[userFilter];
					if (user != null)
					{
						profiles = (UMAPIProfiles)user.GetProfilesByKind(this.profilesKind);
					}
					else
					{
						throw new BLEUMAPIException("User " + userFilter + " not found");
					}
				}
				// Roles create a UMAPIProfile, and every other kind creates a UMAPISite.
				if (this.profilesKind == UmapiEnums.UmapiProfileKindEnum.UmapiProfileRoles)
				{
					profile		= new UMAPIProfile();
				}
				else
				{
					profile		= new UMAPISite();
				}
				profile.Code				= code;
				profile.Description			= description;
				profile.ProfileType			= profileType;
				profile.DefaultLang			= defaultLang;
				profile.DefaultSecurityLevel= defaultSecurityLevel;
				// When the count security level is Level0Or1 and the logged-in user has a
				// non-empty code, a Level2 user gives Allow and any other level gives Deny. In
				// every other case the status is Inherit.
				if ((blebase.CountSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevel0Or1)
					&& !string.IsNullOrEmpty(blebase.User.Code))
				{
					if (blebase.User.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevel2)
					{
						profile.GrantStatusC	= UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow;
					}
					else
					{
						profile.GrantStatusC	= UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusDeny;
					}
				}
				else 
				{
					profile.GrantStatusC	= UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusInherit;
				}
				// Added while the database is still open; the wrapper is created only after the
				// database is closed.
				profiles.Add(profile);
				}
				finally
				{
					db.Close();
				}
				blei	= BLEItemUMAPIProfile.GetInstance(profile);
				AddItem(blei);
				return blei;
			}
			catch (System.Runtime.InteropServices.COMException ce)
			{
				throw new BLEUMAPIException(ce.ErrorCode);
			}
		}
		[BLEAction(ActionUMAPIAddSite,typeof(ProfilesAreSites))]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiAddProfile)]
		public void AddSite()
		{
		}
		[BLEAction(ActionUMAPISyncProfilesNTGroups,typeof(ProfilesAreRoles))]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiSyncNtDomainProfiles)]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiManageSecurityLevels)]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiManageSelectedSecurityLevel)]
		public void SyncProfilesNTGroups()
		{
		}
		[BLEAction(ActionUMAPISyncSitesNTGroups,typeof(ProfilesAreSites))]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiSyncNtDomainProfiles)]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiManageSecurityLevels)]
		[UMAPIPermission(UmapiProfilePermissionEnum.UmapiManageSelectedSecurityLevel)]
		public void SyncSitesNTGroups()
		{
		}
		#endregion

		public void RemoveProfile(BLEItemUMAPIProfile profile)
		{
			try
			{
				BLEUMAPI						blebase;
				UMAPIDatabase					db;
				UMAPIProfiles					profiles	= null;
				BLEItemUMAPIUser				blei_user	= null;
				BLEItemUMAPIUsers				blei_users	= null;
				bool							fRemove		= true;
			
				blebase	= BLEUMAPI.GetInstance();
				db		= new UMAPIDatabase();
				db.Open(blebase.User);
				try
				{
				// Unfiltered, the affected users are gathered by profile Name before the profile
				// is removed. Filtered, only that user's wrapper is kept for the update below.
				if (userFilter==null)
				{
					profiles	= (UMAPIProfiles)db.GetProfilesByKind(this.profilesKind);
					blei_users	= BLEItemUMAPIUsers.GetUsersOfProfile((string)profile.Name,this.profilesKind);

				}
				else
				{
					UMAPIUsers			users;
					UMAPIUser			user;
					users			= new UMAPIUsers();
					users.OpenSingleUser(db,blebase.User,userFilter);
					user			= (UMAPIUser)users[userFilter];
					if (user != null)
					{
						profiles	= (UMAPIProfiles)user.GetProfilesByKind(this.profilesKind);
						blei_user	= BLEItemUMAPIUser.GetInstance(user);
					}
					else
					{
						throw new BLEUMAPIException("User " + userFilter + " not found");
					}
				}
				// Profiles are removed by their code, which is the wrapper's Name.
				profiles.Remove((string)profile.Name);
				// For a user's list, the profile is looked up again. If it is still there with a
				// valid link status, the wrapper stays in this collection. A UMAPIException on the
				// lookup means it is gone, so the wrapper is removed.
				if (userFilter != null)
				{
					try
					{
						UMAPIProfile	userProfile;
						userProfile		= (UMAPIProfile)profiles[(string)profile.Name];
						if (UmapiEnums.UmapiUserProfileLinkStatusEnum.UmapiUserProfileLinkIsvalid== ((IUMAPIProfile)userProfile).Link2UserStatus)
						{
							fRemove	= false;
						}
					}
					catch (UMAPILib.UMAPIException)
					{
						//Profile does not exist in collection
					}
				}
				}
				finally
				{
					db.Close();
				}
				if (blei_users!=null)
				{
					
					// Users to delete are gathered first and removed after the loop, so the loop
					// over blei_users completes before any user is removed.
					ArrayList			remove_users	= new ArrayList();

					foreach (BLEItemUMAPIUser user in blei_users)
					{
						// A virtual user with no profiles or sites left is removed. For roles, the
						// remaining users get their permissions refreshed, and virtual ones are
						// also notified.
						if (user.Virtual)
						{
							if (user.Profiles.Count == 0 
								&& user.Sites.Count == 0)
							{
								remove_users.Add(user);
							}
							else
							{
								if (this.profilesKind == UmapiEnums.UmapiProfileKindEnum.UmapiProfileRoles)
								{
									user.RefreshPermissions();
									user.NotifyStateChanged();
								}
							}
						}
						else
						{
							if (this.profilesKind == UmapiEnums.UmapiProfileKindEnum.UmapiProfileRoles)
							{
								user.RefreshPermissions();
							}
						}
					}
					foreach (BLEItemUMAPIUser user in remove_users)
					{
						user.ResetProfileFilter();
						user.Remove();
					}
				}
				else
				{
					// In the filtered case, the single user always gets its permissions refreshed,
					// for roles and sites alike, and is notified if virtual.
					if (blei_user!=null)
					{
						blei_user.RefreshPermissions();
						if (blei_user.Virtual)
						{
							blei_user.NotifyStateChanged();
						}
					}
				}
				if (fRemove)
				{
					RemoveItem(profile);
				}
			}
			catch (System.Runtime.InteropServices.COMException ce)
			{
				throw new BLEUMAPIException(ce.ErrorCode);
			}
		}

		/// <summary>
		/// Builds or refills the per-user collection for userCode with wrappers of every profile of
		/// the given kind linked to that user; an unknown user gives an empty collection. Any
		/// exception, including COM errors, is rethrown as BLEUMAPIException with the original
		/// message as its message id.
		/// </summary>
		static public BLEItemUMAPIProfiles GetProfilesOfUser(string userCode,UmapiEnums.UmapiProfileKindEnum profilesKind)
		{
			try
			{
				ArrayList					arr				= new ArrayList();
				UMAPIUsers					users			= new UMAPIUsers();
				UMAPIUser					luser;
				IUMAPIProfiles				profiles;
				UMAPIProfile				profile;
				UMAPIDatabase				db				= new UMAPIDatabase();
				BLEUMAPI					blebase			= BLEUMAPI.GetInstance();
				
				db.Open(blebase.User);
				try
				{
				users.OpenSingleUser(db,blebase.User,userCode);
				luser	= (UMAPIUser)users[userCode];
				if (luser != null)
				{
					profiles	= (IUMAPIProfiles)luser.GetProfilesByKind(profilesKind);
					for (int i=0;i<profiles.Count;i++)
					{
						profile = (UMAPIProfile)profiles[i];
						arr.Add(BLEItemUMAPIProfile.GetInstance(profile));
					}
				}
				}
				finally
				{
					db.Close();
				}
				IBLEItem[]			items;
				items	= new BLEItemUMAPIProfile[arr.Count];
				arr.CopyTo(items);
				return BLEItemUMAPIProfiles.GetInstance(userCode,items,profilesKind);
			}
			catch (System.Exception e)
			{
				throw new BLEUMAPIException(e.Message);
			}
		}
		#region Events
		/// <summary>
		/// These explicit IBLEItem members forward to the inherited StateChanged and Deleted events
		/// and the Delete method.
		/// </summary>
		event StateChangedHandler IBLEItem.StateChanged
		{
			add
			{
				StateChanged += value;
			}
			remove
			{
				StateChanged -= value;
			}
		}
		event DeletedHandler IBLEItem.Deleted
		{
			add
			{
				Deleted += value;
			}
			remove
			{
				Deleted -= value;
			}
		}
		#endregion Events

		#region Methods
		void IBLEItem.Delete()
		{
			Delete();
		}
		#endregion
	}
}
