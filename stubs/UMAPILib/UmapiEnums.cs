// Stand-in for the suite's user-management library UMAPILib (UmapiEnums): its enumerations.
// The callers name one value under several names; the aliases share the value.
namespace UMAPILib
{
	public static class UmapiEnums
	{
		public enum UmapiProfileKindEnum
		{
			upkRole = 1, UmapiProfileRoles = 1, Profile = 1, ePROFILE = 1, PROFILEKIND_SINGLE = 1,
			upkSite = 2, Site = 2, eSITE = 2, PROFILEKIND_SITE = 2,
			ntgroup = 3
		}

		public enum UmapiUserProfileTypeEnum
		{
			uptUser = 0, Users = 0, undef = 0,
			ntgroup = 1, UmapiUserProfileTypeNT = 1, USER_PROFILE_TYPE_PRIVILEGED = 1, eLOCKED = 1,
			ldapgroup = 2, UmapiUserProfileTypeOriginate = 2, USER_PROFILE_TYPE_LOCADMIN = 2, eDEFAULT = 2
		}

		public enum UmapiSecurityLevelEnum
		{
			eUNDEFINED = 0, undef = 0, ushorts_START = 0,
			Admin1 = 1, SECURITY_LEVEL_ADMIN_1 = 1, eADMINISTRATOR = 1, ushorts_ADMIN_GROUP = 1, UmapiSecurityLevelAdministrator = 1,
			SECURITY_LEVEL_SYSTEM = 1, SECURITY_ON_LOCAL = 1, UmapiSecurityLevel0Or1 = 1, UmapiGroupSecurityLevel = 1,
			Admin2 = 2, SECURITY_LEVEL_ADMIN_2 = 2, eADMINISTRATOR_RESTRICTED = 2, ushorts_SUPER_USER = 2,
			SECURITY_LEVEL_ADMIN = 2, SECURITY_ON_EXJOB = 2, UmapiSecurityLevel2 = 2,
			User = 3, SECURITY_LEVEL_USER = 3, eUSER = 3, ushorts_NORMAL = 3, UmapiSecurityLevelRegular = 3,
			Model = 4,
			SECURITY_USER_DEFINED = 5
		}

		public enum UmapiUserAuthenticationType
		{
			Undefined = 0,
			USER_AUTHENTICATION_SSO = 1, nt = 1, UAT_NT_USERS = 1, UmapiUserAuthenticationNT = 1, UMAPI_AUTHTYPE_NT_CURRENT = 1,
			eEMPLOYEE_BLE = 1, UmapiUserAuthenticationEnterprise = 1,
			USER_AUTHENTICATION_UMADMIN = 2, eSTANDARD = 2, DatabasePassword = 2, UmapiUserAuthenticationDatabase = 2, UMAPI_AUTHTYPE_reserved = 2,
			USER_AUTHENTICATION_LDAP = 3, ldap = 3, eLDAP = 3, UMAPI_Secu_Domain_Group = 3, UmapiUserAuthenticationOriginate = 3,
			USER_AUTHENTICATION_SAGE_ID = 4, UMAPI_AUTHTYPE_SageID = 4
		}

		public enum UmapiUserProfileLinkStatusEnum
		{
			None = 0,
			Attached = 1, eLINKED_ALL = 1, Ok = 1, UmapiUserProfileLinkIsvalid = 1,
			Detached = 2, eLINKED = 2,
			Forbidden = 3
		}

		// Status of a permission (0 undefined, 1 granted, 2 denied, 3 function node) and of a profile's grants.
		public enum UmapiPermissionStatusEnum
		{
			Undefined = 0, UmapiPermissionStatusInherit = 0,
			Green = 1, PERMISSION_ALLOWED = 1, UMAPI_STATUS_VALIDATED = 1, MemberRight = 1, UmapiPermissionStatusAllow = 1, UmapiPermissionStatusEnable = 1,
			Red = 2, UmapiPermissionStatusDeny = 2,
			Node = 3,
			Orange = 4,
			LoginNotChecked = 5,
			Own = 6
		}

		public enum CustomLDAPServerCredentialsTypeEnum
		{
			None = 0, Anonymous = 1, NTLogonUserNameAndPassword = 2, BindDNAndPassword = 3
		}

		public enum ExceptionMessagesEnum
		{
			InvalidPassword = 1, PASSWORD_MISMATCH = 1, UMAPI_EXC_MSG_INV_PASSWORD = 1,
			UMAPI_EXC_MSG_PSWD_EXPIRED = 2,
			UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED = 3,
			UMAPI_EXC_MSG_ACCOUNT_LOCKED = 4,
			UMAPI_EXC_MSG_INV_SESSION = 5,
			UMAPI_EXC_MSG_UNKNOWN_OBJECT = 6,
			UMAPI_EXC_MSG_PSWD_POLICY = 7,
			UMAPI_EXC_MSG_SIGNIN_SERVICE = 8,
			UMAPI_EXC_MSG_OBJECT_EXISTS = 9
		}

		// Function codes of the permission tree; the callers cast their codes to it.
		public enum UmapiFunctionsEnum
		{
		}
	}

	// Function codes that guard the profile actions (attribute arguments).
	public static class UmapiProfilePermissionEnum
	{
		public const int UmapiAddProfile = 10004;
		public const int UmapiSyncNtDomainProfiles = 10018;
		public const int UmapiManageSecurityLevels = 10019;
		public const int UmapiManageSelectedSecurityLevel = 10022;
	}
}
