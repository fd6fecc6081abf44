// Stand-in for the suite's user-management library UMAPILib (UMAPIProfile, UMAPISite, their lists and
// UMAPIDatabase): roles and sites of the workgroup database (UM_PROFILES) and their members (UM_USER_PROFILES).
using System;
using System.Collections;
using System.Data;

namespace UMAPILib
{
	public interface IUMAPIProfile
	{
		object Permissions { get; }
		UmapiEnums.UmapiUserProfileLinkStatusEnum Link2UserStatus { get; }
	}

	public class UMAPIProfile : IUMAPIProfile
	{
		internal UMAPIUser Owner;
		protected UmapiEnums.UmapiProfileKindEnum kind = UmapiEnums.UmapiProfileKindEnum.upkRole;

		public UMAPIProfile()
		{
			Code = "";
			Description = "";
			DefaultLang = "";
			Active = "1";
		}

		public string Code { get; set; }
		public string Description { get; set; }
		public string DefaultLang { get; set; }
		public string Active { get; set; }
		public UmapiEnums.UmapiUserProfileTypeEnum ProfileType { get; set; }
		public UmapiEnums.UmapiSecurityLevelEnum DefaultSecurityLevel { get; set; }
		public UmapiEnums.UmapiPermissionStatusEnum GrantStatusC { get; set; }
		public UmapiEnums.UmapiUserProfileLinkStatusEnum Link2UserStatus { get; internal set; }

		public UmapiEnums.UmapiProfileKindEnum ProfileKind
		{
			get { return kind; }
		}

		public object Permissions
		{
			get { return new UMAPIPermissions(this, null, 0); }
		}

		public object Users
		{
			get
			{
				UMAPIUsers users = new UMAPIUsers();
				users.Profile = this;
				return users;
			}
		}

		internal static UMAPIProfile FromRow(DataRow row)
		{
			UMAPIProfile profile = Convert.ToInt32(row["PROFILE_KIND"]) == (int)UmapiEnums.UmapiProfileKindEnum.upkSite ? new UMAPISite() : new UMAPIProfile();
			profile.Code = Store.Text(row, "PROFILE_CODE");
			profile.Description = Store.Text(row, "DESCRIPTION");
			profile.DefaultLang = Store.Text(row, "DEFAULT_LANG");
			profile.Active = Store.Text(row, "ACTIVE");
			profile.ProfileType = (UmapiEnums.UmapiUserProfileTypeEnum)Convert.ToInt32(row["PROFILE_TYPE"]);
			profile.DefaultSecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)Convert.ToInt32(row["DEFAULT_SECURITY_LEVEL"]);
			profile.GrantStatusC = (UmapiEnums.UmapiPermissionStatusEnum)Convert.ToInt32(row["GRANT_STATUS"]);
			return profile;
		}

		// Changes made by a restricted administrator under two administrator levels wait for validation.
		internal bool ChangesPending
		{
			get
			{
				return Owner != null && Owner.CountSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.Admin2
					&& Owner.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.Admin2;
			}
		}

		internal void Link(string user)
		{
			Store.Exec("DELETE FROM UM_USER_PROFILES WHERE USER_CODE = ? AND PROFILE_CODE = ? AND PROFILE_KIND = ?", user, Code, (int)kind);
			Store.Exec("INSERT INTO UM_USER_PROFILES (USER_CODE, PROFILE_CODE, PROFILE_KIND, LINK_STATUS) VALUES (?, ?, ?, ?)", user, Code, (int)kind,
				(int)(ChangesPending ? UmapiEnums.UmapiUserProfileLinkStatusEnum.Detached : UmapiEnums.UmapiUserProfileLinkStatusEnum.Attached));
		}

		public void Update()
		{
			Store.Exec("UPDATE UM_PROFILES SET DESCRIPTION = ?, DEFAULT_LANG = ?, ACTIVE = ?, PROFILE_TYPE = ?, DEFAULT_SECURITY_LEVEL = ?, GRANT_STATUS = ?"
				+ " WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?",
				Description, DefaultLang, Active, (int)ProfileType, (int)DefaultSecurityLevel, (int)GrantStatusC, Code, (int)kind);
		}

		// Validates the pending changes of the role: its permissions and its members' links.
		public void Validate()
		{
			Update();
			Store.Exec("UPDATE UM_PROFILE_PERMISSIONS SET PENDING = 0 WHERE PROFILE_CODE = ?", Code);
			Store.Exec("UPDATE UM_USER_PROFILES SET LINK_STATUS = ? WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?",
				(int)UmapiEnums.UmapiUserProfileLinkStatusEnum.Attached, Code, (int)kind);
		}

		public void ValidateSite()
		{
			Validate();
		}

		// The stand-in keeps no copy of the directory group: its members are read by the caller.
		public void SyncronizeNTGroup()
		{
		}

		// Replaces the role's permissions by those of another role.
		public bool CopyPermissionsFromProfile(string code)
		{
			Store.Exec("DELETE FROM UM_PROFILE_PERMISSIONS WHERE PROFILE_CODE = ?", Code);
			return Store.Exec("INSERT INTO UM_PROFILE_PERMISSIONS (PROFILE_CODE, FUNCTION_CODE, STATUS, PENDING)"
				+ " SELECT ?, FUNCTION_CODE, STATUS, ? FROM UM_PROFILE_PERMISSIONS WHERE PROFILE_CODE = ?", Code, ChangesPending ? 1 : 0, code) > 0;
		}

		public void Grant(int function, UmapiEnums.UmapiPermissionStatusEnum status)
		{
			Store.Exec("DELETE FROM UM_PROFILE_PERMISSIONS WHERE PROFILE_CODE = ? AND FUNCTION_CODE = ?", Code, function);
			if (status != UmapiEnums.UmapiPermissionStatusEnum.Undefined)
				Store.Exec("INSERT INTO UM_PROFILE_PERMISSIONS (PROFILE_CODE, FUNCTION_CODE, STATUS, PENDING) VALUES (?, ?, ?, ?)",
					Code, function, (int)status, ChangesPending ? 1 : 0);
		}
	}

	public class UMAPISite : UMAPIProfile
	{
		public UMAPISite()
		{
			kind = UmapiEnums.UmapiProfileKindEnum.upkSite;
		}
	}

	public interface IUMAPIProfiles
	{
		int Count { get; }
		object this[int index] { get; }
	}

	// Roles (or sites) of the workgroup, or those of one user.
	public class UMAPIProfiles : IUMAPIProfiles, IEnumerable
	{
		private ArrayList profiles;
		private UmapiEnums.UmapiProfileKindEnum kind = UmapiEnums.UmapiProfileKindEnum.upkRole;
		private UMAPIUser owner;
		private UMAPIUser member;

		public UMAPIProfiles()
		{
		}

		public string Workgroup { get; set; }

		public void Open(UMAPIDatabase database, IUMAPIUser user)
		{
			owner = user as UMAPIUser;
			profiles = null;
		}

		internal void Load(UmapiEnums.UmapiProfileKindEnum kind, UMAPIUser member)
		{
			this.kind = kind;
			this.member = member;
			profiles = null;
		}

		internal void SetKind(UmapiEnums.UmapiProfileKindEnum kind, UMAPIUser owner)
		{
			this.kind = kind;
			this.owner = owner;
		}

		private ArrayList List
		{
			get
			{
				if (profiles == null)
				{
					profiles = new ArrayList();
					DataTable table = member == null
						? Store.Query("SELECT p.*, 0 AS LINK_STATUS FROM UM_PROFILES p WHERE p.PROFILE_KIND = ? ORDER BY p.PROFILE_CODE", (int)kind)
						: Store.Query("SELECT p.*, l.LINK_STATUS FROM UM_PROFILES p, UM_USER_PROFILES l WHERE p.PROFILE_CODE = l.PROFILE_CODE"
							+ " AND p.PROFILE_KIND = l.PROFILE_KIND AND p.PROFILE_KIND = ? AND l.USER_CODE = ? ORDER BY p.PROFILE_CODE", (int)kind, member.Code);
					foreach (DataRow row in table.Rows)
					{
						UMAPIProfile profile = UMAPIProfile.FromRow(row);
						profile.Owner = owner ?? member;
						profile.Link2UserStatus = (UmapiEnums.UmapiUserProfileLinkStatusEnum)Convert.ToInt32(row["LINK_STATUS"]);
						profiles.Add(profile);
					}
				}
				return profiles;
			}
		}

		public int Count
		{
			get { return List.Count; }
		}

		public object this[int index]
		{
			get { return List[index]; }
		}

		public object this[string code]
		{
			get
			{
				foreach (UMAPIProfile profile in List)
					if (string.Compare(profile.Code, code, true) == 0)
						return profile;
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_UNKNOWN_OBJECT);
			}
		}

		// Creates the profile when it is new; on a user's list, links the user to it.
		public void Add(UMAPIProfile profile)
		{
			profile.Owner = owner ?? member;
			if (Store.Query("SELECT PROFILE_CODE FROM UM_PROFILES WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?", profile.Code, (int)profile.ProfileKind).Rows.Count == 0)
				Store.Exec("INSERT INTO UM_PROFILES (PROFILE_CODE, PROFILE_KIND, DESCRIPTION, DEFAULT_LANG, ACTIVE, PROFILE_TYPE, DEFAULT_SECURITY_LEVEL, GRANT_STATUS)"
					+ " VALUES (?, ?, ?, ?, ?, ?, ?, ?)", profile.Code, (int)profile.ProfileKind, profile.Description, profile.DefaultLang, profile.Active,
					(int)profile.ProfileType, (int)profile.DefaultSecurityLevel, (int)profile.GrantStatusC);
			else if (member == null)
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_OBJECT_EXISTS);
			if (member != null)
				profile.Link(member.Code);
			profiles = null;
		}

		// On a user's list the user leaves the profile; otherwise the profile is deleted.
		public void Remove(string code)
		{
			if (member == null)
			{
				Store.Exec("DELETE FROM UM_PROFILE_PERMISSIONS WHERE PROFILE_CODE = ?", code);
				Store.Exec("DELETE FROM UM_PROFILES WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?", code, (int)kind);
			}
			Store.Exec("DELETE FROM UM_USER_PROFILES WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?" + (member == null ? "" : " AND USER_CODE = ?"),
				member == null ? new object[] { code, (int)kind } : new object[] { code, (int)kind, member.Code });
			profiles = null;
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class UMAPISites : UMAPIProfiles
	{
		public UMAPISites()
		{
			SetKind(UmapiEnums.UmapiProfileKindEnum.upkSite, null);
		}
	}

	// The workgroup database as the logged user opens it.
	public class UMAPIDatabase
	{
		private UMAPIUser user;

		public void Open(IUMAPIUser user)
		{
			this.user = user as UMAPIUser;
		}

		public void Close()
		{
		}

		public object Profiles
		{
			get { return GetProfilesByKind(UmapiEnums.UmapiProfileKindEnum.upkRole); }
		}

		public object GetProfilesByKind(UmapiEnums.UmapiProfileKindEnum kind)
		{
			UMAPIProfiles profiles = kind == UmapiEnums.UmapiProfileKindEnum.upkSite ? new UMAPISites() : new UMAPIProfiles();
			profiles.SetKind(kind, user);
			return profiles;
		}
	}
}
