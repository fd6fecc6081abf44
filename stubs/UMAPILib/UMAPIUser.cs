// Stand-in for the suite's user-management library UMAPILib (UMAPIUser, UMAPIUsers): the users of the
// workgroup database (UM_USERS), their logins, password changes, web sessions and two-factor codes.
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using OtpNet;
using QRCoder;
using remoteclient;

namespace UMAPILib
{
	// A password given in clear text (hashed when stored) or as the stored hash.
	public class CPassword
	{
		internal string Value;
		internal bool IsClearText;

		public CPassword(string password, bool isClearText)
		{
			Value = password ?? "";
			IsClearText = isClearText;
		}

		internal string Hash()
		{
			return IsClearText ? HashOf(Value, Convert.ToBase64String(Guid.NewGuid().ToByteArray())) : Value;
		}

		internal static string HashOf(string password, string salt)
		{
			using (SHA256 sha = SHA256.Create())
				return salt + "$" + Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
		}

		internal static bool Matches(string stored, string password)
		{
			int i = (stored ?? "").IndexOf('$');
			return i > 0 && HashOf(password ?? "", stored.Substring(0, i)) == stored;
		}
	}

	public class UMAPIUserDesc
	{
		public CPassword m_Password;
	}

	public interface IUMAPIUser
	{
		string Code { get; set; }
		string Password { get; }
		UmapiEnums.UmapiSecurityLevelEnum SecurityLevel { get; set; }
		UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel { get; set; }
		UmapiEnums.UmapiUserAuthenticationType AuthenticationType { get; set; }
		bool TrustedConnection { get; set; }
		object Permissions { get; }
		SystemAudit SystemAudit { get; }
		ApplicationAudit ApplicationAudit { get; }
	}

	public class UMAPIUser : UMAPIUserDesc, IUMAPIUser
	{
		public string m_Code = "";
		public string m_TwoFactorAuth = "0";
		public string m_WebSession = "";

		private Hashtable allowed;
		internal string Product = "";
		internal string Component = "";

		public UMAPIUser()
		{
			Description = "";
			EMail = "";
			Lang = "";
			Active = "1";
			Workgroup = "";
			ValidTillDate = DateTime.MinValue;
			LockedTillDate = DateTime.MinValue;
			TwoFactorAuth = "0";
			TFASecretCodeValid = "0";
		}

		#region Properties
		public string Code { get { return m_Code; } set { m_Code = value; } }
		public string Description { get; set; }
		public string EMail { get; set; }
		public string Lang { get; set; }
		public string Active { get; set; }
		public string Workgroup { get; set; }
		public UMAPIUser User { get; set; }
		public UmapiEnums.UmapiSecurityLevelEnum SecurityLevel { get; set; }
		public UmapiEnums.UmapiSecurityLevelEnum CountSecurityLevel { get; set; }
		public UmapiEnums.UmapiUserAuthenticationType AuthenticationType { get; set; }
		public bool AuthenticateX509 { get; set; }
		public bool IsDefaultPassword { get; set; }
		public DateTime ValidTillDate { get; set; }
		public DateTime LockedTillDate { get; set; }
		public bool Virtual { get; set; }
		public string TwoFactorAuth { get; set; }
		public string TFASecretCodeValid { get; private set; }

		public string Password
		{
			get { return m_Password == null ? "" : m_Password.Value; }
		}

		public bool TrustedConnection
		{
			get { return Store.BoolSetting("TrustedConnection", false); }
			set { Store.SetSetting("TrustedConnection", value); }
		}

		public bool SOXCompliance
		{
			get { return Store.BoolSetting("SOXCompliance", false); }
			set { Store.SetSetting("SOXCompliance", value); }
		}

		public UMAPIDatabase Database
		{
			get
			{
				UMAPIDatabase database = new UMAPIDatabase();
				database.Open(this);
				return database;
			}
		}

		public object Copy
		{
			get { return MemberwiseClone(); }
		}

		public object Profiles
		{
			get { return GetProfilesByKind(UmapiEnums.UmapiProfileKindEnum.upkRole); }
		}

		public object Sites
		{
			get { return GetProfilesByKind(UmapiEnums.UmapiProfileKindEnum.upkSite); }
		}

		public object Permissions
		{
			get { return new UMAPIPermissions(null, this, 0); }
		}

		public SystemAudit SystemAudit
		{
			get { return new SystemAudit(this); }
		}

		public ApplicationAudit ApplicationAudit
		{
			get { return new ApplicationAudit(this); }
		}
		#endregion

		// An NT account name as stored: upper case, without the domain when it is this machine.
		public static string NTName(string name)
		{
			string result = (name ?? "").Trim().ToUpperInvariant();
			string local = Environment.MachineName.ToUpperInvariant() + "\\";
			return result.StartsWith(local) ? result.Substring(local.Length) : result;
		}

		internal static string CurrentNTAccount()
		{
			return string.Compare(Environment.UserDomainName, Environment.MachineName, true) == 0
				? NTName(Environment.UserName) : NTName(Environment.UserDomainName + "\\" + Environment.UserName);
		}

		internal void Load(DataRow row)
		{
			m_Code = Store.Text(row, "USER_CODE");
			Description = Store.Text(row, "DESCRIPTION");
			EMail = Store.Text(row, "EMAIL");
			Lang = Store.Text(row, "LANG");
			Active = Store.Text(row, "ACTIVE");
			SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)Convert.ToInt32(row["SECURITY_LEVEL"]);
			AuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)Convert.ToInt32(row["AUTH_TYPE"]);
			AuthenticateX509 = Convert.ToInt32(row["AUTH_X509"]) != 0;
			IsDefaultPassword = Convert.ToInt32(row["IS_DEFAULT_PASSWORD"]) != 0;
			m_Password = new CPassword(Store.Text(row, "PASSWORD"), false);
			ValidTillDate = Store.Date(row, "VALID_TILL", DateTime.MinValue);
			LockedTillDate = Store.Date(row, "LOCKED_TILL", DateTime.MinValue);
			TwoFactorAuth = Store.Text(row, "TWOFACTORAUTH");
			TFASecretCodeValid = Store.Text(row, "TFA_SECRET_VALID");
			Virtual = Convert.ToInt32(row["IS_VIRTUAL"]) != 0;
		}

		internal static DataRow Row(string code)
		{
			DataTable table = Store.Query("SELECT * FROM UM_USERS WHERE USER_CODE = ?", code);
			return table.Rows.Count == 0 ? null : table.Rows[0];
		}

		internal static object Date(DateTime date)
		{
			return date == DateTime.MinValue ? null : (object)date;
		}

		internal void Insert()
		{
			Store.Exec("INSERT INTO UM_USERS (USER_CODE, DESCRIPTION, EMAIL, LANG, ACTIVE, SECURITY_LEVEL, AUTH_TYPE, AUTH_X509, PASSWORD,"
				+ " IS_DEFAULT_PASSWORD, PASSWORD_DATE, VALID_TILL, LOCKED_TILL, FAILED_LOGINS, TWOFACTORAUTH, TFA_SECRET_VALID, IS_VIRTUAL)"
				+ " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, 0, ?, '0', ?)",
				Code, Description, EMail, Lang, Active, (int)SecurityLevel, (int)AuthenticationType, AuthenticateX509 ? 1 : 0,
				m_Password == null ? "" : m_Password.Hash(), IsDefaultPassword ? 1 : 0, DateTime.Now, Date(ValidTillDate), Date(LockedTillDate),
				TwoFactorAuth, Virtual ? 1 : 0);
		}

		// Writes the user's fields back; a password given in clear text replaces the stored one.
		public void Update()
		{
			Store.Exec("UPDATE UM_USERS SET DESCRIPTION = ?, EMAIL = ?, LANG = ?, ACTIVE = ?, SECURITY_LEVEL = ?, AUTH_TYPE = ?, AUTH_X509 = ?,"
				+ " IS_DEFAULT_PASSWORD = ?, VALID_TILL = ?, LOCKED_TILL = ?, TWOFACTORAUTH = ? WHERE USER_CODE = ?",
				Description, EMail, Lang, Active, (int)SecurityLevel, (int)AuthenticationType, AuthenticateX509 ? 1 : 0,
				IsDefaultPassword ? 1 : 0, Date(ValidTillDate), Date(LockedTillDate), TwoFactorAuth, Code);
			if (m_Password != null && m_Password.IsClearText && m_Password.Value.Length > 0)
				Store.Exec("UPDATE UM_USERS SET PASSWORD = ?, PASSWORD_DATE = ?, FAILED_LOGINS = 0 WHERE USER_CODE = ?", m_Password.Hash(), DateTime.Now, Code);
			if (TwoFactorAuth != "1")
				Store.Exec("UPDATE UM_USERS SET TFA_SECRET = NULL, TFA_SECRET_VALID = '0' WHERE USER_CODE = ?", Code);
		}

		#region Logins
		public void Login(string user, string password)
		{
			// A new workgroup database holds no user yet: the session that seeds it opens without one.
			if (Convert.ToInt32(Store.Scalar("SELECT COUNT(*) FROM UM_USERS")) == 0)
			{
				m_Code = user;
				return;
			}
			LoginEx3(user, password, true, "", "");
		}

		public void LoginEx3(string user, string password, bool checkPassword, string product, string component)
		{
			Product = product;
			Component = component;
			string code = (user ?? "").Trim();
			if (code.Length == 0 && AuthenticationType == UmapiEnums.UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT)
				code = CurrentNTAccount();
			DataRow row = Row(code);
			m_Code = code;
			if (row == null)
				Refuse(UmapiEnums.ExceptionMessagesEnum.InvalidPassword, "Logon");
			LoadAccount(row);
			if (checkPassword && !PasswordIsRight(password))
			{
				int count = PasswordPolicy.AccountsLockoutAfterAttemtsCount;
				Store.Exec("UPDATE UM_USERS SET FAILED_LOGINS = FAILED_LOGINS + 1 WHERE USER_CODE = ?", Code);
				if (count > 0 && Convert.ToInt32(row["FAILED_LOGINS"]) + 1 >= count)
				{
					TimeSpan period = PasswordPolicy.AccountsLockoutPeriod;
					Store.Exec("UPDATE UM_USERS SET LOCKED_TILL = ?, FAILED_LOGINS = 0 WHERE USER_CODE = ?",
						period == TimeSpan.MaxValue || period == TimeSpan.MinValue ? DateTime.MaxValue : DateTime.Now + period, Code);
				}
				Refuse(UmapiEnums.ExceptionMessagesEnum.InvalidPassword, "Logon");
			}
			Store.Exec("UPDATE UM_USERS SET FAILED_LOGINS = 0 WHERE USER_CODE = ?", Code);
			if (PasswordHasExpired(row))
				Refuse(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_EXPIRED, "Logon");
			Opened();
		}

		public void LoginWeb(string user, string password, bool checkPassword, string product, string component)
		{
			LoginEx3(user, password, checkPassword, product, component);
		}

		public void LoginSageIDNative(string clientId, string user, string product, string component)
		{
			Product = product;
			Component = component;
			m_Code = SageIDSecurity.SignIn(clientId, user, null);
		}

		public void LoginSageIDToken(string token, string product, string component)
		{
			Product = product;
			Component = component;
			m_Code = SageIDSecurity.SignIn(SageIDSecurity.SageIDFCSClientID, null, token);
		}

		// Sends a random challenge that the holder of the user's certificate signs for LoginX509.
		public void PreLoginX509(string user, string certificateBase64, out string challengeRawBase64)
		{
			byte[] challenge = new byte[32];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
				random.GetBytes(challenge);
			challengeRawBase64 = Convert.ToBase64String(challenge);
			Store.Exec("UPDATE UM_USERS SET X509_CHALLENGE = ? WHERE USER_CODE = ?", challengeRawBase64, user);
		}

		public void LoginX509(string user, string certificateBase64, string challengeRawBase64, string challengeSignedBase64, string product, string component)
		{
			Product = product;
			Component = component;
			m_Code = user;
			DataRow row = Row(user);
			if (row == null || Convert.ToInt32(row["AUTH_X509"]) == 0 || Store.Text(row, "X509_CHALLENGE") != challengeRawBase64)
				Refuse(UmapiEnums.ExceptionMessagesEnum.InvalidPassword, "Logon");
			Store.Exec("UPDATE UM_USERS SET X509_CHALLENGE = NULL WHERE USER_CODE = ?", user);
			LoadAccount(row);
			// The certificate names the user.
			X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(certificateBase64));
			if (string.Compare(certificate.GetNameInfo(X509NameType.SimpleName, false), user, true) != 0)
				Refuse(UmapiEnums.ExceptionMessagesEnum.InvalidPassword, "Logon");
			// The certificate's chain is checked as the policy says (signatures, revocation), then the challenge's signature.
			X509Chain chain = new X509Chain();
			chain.ChainPolicy.RevocationMode = PasswordPolicy.SecureAuthenticationCheckCRLMode;
			chain.ChainPolicy.RevocationFlag = PasswordPolicy.SecureAuthenticationCheckCRLFlag;
			if (!PasswordPolicy.SecureAuthenticationCheckCertificateDates)
				chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreNotTimeValid;
			using (RSA rsa = certificate.GetRSAPublicKey())
			{
				if (rsa == null || !rsa.VerifyData(Convert.FromBase64String(challengeRawBase64), Convert.FromBase64String(challengeSignedBase64),
						HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
					|| (PasswordPolicy.SecureAuthenticationCheckCertificateSignature && !chain.Build(certificate))
					|| (PasswordPolicy.SecureAuthenticationCheckCertificateDates && (certificate.NotAfter < DateTime.Now || certificate.NotBefore > DateTime.Now)))
					Refuse(UmapiEnums.ExceptionMessagesEnum.InvalidPassword, "Logon");
			}
			Opened();
		}

		public void Logoff2(string product, string component)
		{
			if (string.IsNullOrEmpty(Code))
				return;
			Store.Exec("DELETE FROM UM_WEB_SESSIONS WHERE SESSION_ID = ?", m_WebSession);
			UMAPIAudit.Write("Logoff", UMAPIAudit.eAuditState.Information, this, product, component, "Logoff " + Code);
			m_Code = "";
			m_WebSession = "";
			allowed = null;
		}

		// The account must be active, valid and not locked, and the workgroup asked for the one whose database this is.
		private void LoadAccount(DataRow row)
		{
			string workgroup = new CCSCacheClass().GetEx("", "CS", enRetValueType.retvoCODE);
			Load(row);
			if (!string.IsNullOrEmpty(Workgroup) && string.Compare(Workgroup, workgroup, true) != 0)
				Refuse(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED, "Logon");
			Workgroup = workgroup;
			if (Active != "1" || (ValidTillDate != DateTime.MinValue && ValidTillDate < DateTime.Now))
				Refuse(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED, "Logon");
			if (LockedTillDate > DateTime.Now)
				Refuse(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_ACCOUNT_LOCKED, "Logon");
		}

		private bool PasswordIsRight(string password)
		{
			switch (AuthenticationType)
			{
				case UmapiEnums.UmapiUserAuthenticationType.UMAPI_AUTHTYPE_NT_CURRENT:
					// The operating system has signed this account in.
					return Code == CurrentNTAccount();
				case UmapiEnums.UmapiUserAuthenticationType.ldap:
					return CNTSecurity.Authenticate(Code, password);
				case UmapiEnums.UmapiUserAuthenticationType.UMAPI_AUTHTYPE_SageID:
					return false;
				default:
					// With trusted connections, the process's own account needs no password.
					return (TrustedConnection && Code == CurrentNTAccount()) || CPassword.Matches(m_Password.Value, password);
			}
		}

		private bool PasswordHasExpired(DataRow row)
		{
			if (AuthenticationType != UmapiEnums.UmapiUserAuthenticationType.DatabasePassword)
				return false;
			TimeSpan period = IsDefaultPassword ? PasswordPolicy.AccountsDefaultPasswordValidityPeriod : PasswordPolicy.AccountsPasswordValidityPeriod;
			return period != TimeSpan.MinValue && period != TimeSpan.MaxValue && Store.Date(row, "PASSWORD_DATE", DateTime.MinValue) + period < DateTime.Now;
		}

		private void Refuse(UmapiEnums.ExceptionMessagesEnum code, string category)
		{
			UMAPIException exception = new UMAPIException(code);
			UMAPIAudit.Write(category, UMAPIAudit.eAuditState.Error, this, Product, Component, "Logon " + Code + ": " + exception.Message);
			throw exception;
		}

		// The login succeeded: a web session is issued (to be verified by a code first when two-factor is on).
		private void Opened()
		{
			m_TwoFactorAuth = TwoFactorAuth == "1" ? (TFASecretCodeValid == "1" ? "2" : "1") : "0";
			m_WebSession = Guid.NewGuid().ToString("N");
			// Sessions older than the purge period (days; 0: kept) are dropped.
			if (PasswordPolicy.SecureAuthenticationPurgePeriod > 0)
				Store.Exec("DELETE FROM UM_WEB_SESSIONS WHERE CREATED < ?", DateTime.Now.AddDays(-PasswordPolicy.SecureAuthenticationPurgePeriod));
			Store.Exec("INSERT INTO UM_WEB_SESSIONS (SESSION_ID, USER_CODE, WORKGROUP, CONNECTED, CREATED) VALUES (?, ?, ?, ?, ?)",
				m_WebSession, Code, Workgroup ?? "", m_TwoFactorAuth == "0" ? 1 : 0, DateTime.Now);
			UMAPIAudit.Write("Logon", UMAPIAudit.eAuditState.Information, this, Product, Component, "Logon " + Code);
			ReloadPermissions();
		}

		// Changes the password after checking the old one and the password policy.
		public void ChangePassword(string oldPassword, string newPassword)
		{
			DataRow row = Row(Code);
			if (row == null || !CPassword.Matches(Store.Text(row, "PASSWORD"), oldPassword))
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.PASSWORD_MISMATCH);
			string message = "";
			if (!PasswordPolicy.ValidatePassword(newPassword, Code, ref message))
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_POLICY);
			// The last passwords (as many as the policy checks, of the 24 kept) may not come back.
			string[] history = (Store.Text(row, "PASSWORD") + " " + Store.Text(row, "PASSWORD_HISTORY")).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Take(24).ToArray();
			if (history.Take(PasswordPolicy.AccountsCheckPasswordsHistoryLength).Any(stored => CPassword.Matches(stored, newPassword)))
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_PSWD_POLICY);
			m_Password = new CPassword(newPassword, true);
			Store.Exec("UPDATE UM_USERS SET PASSWORD = ?, PASSWORD_DATE = ?, IS_DEFAULT_PASSWORD = 0, PASSWORD_HISTORY = ? WHERE USER_CODE = ?",
				m_Password.Hash(), DateTime.Now, string.Join(" ", history), Code);
			IsDefaultPassword = false;
		}
		#endregion

		#region Web sessions and two-factor codes
		private void VerifyWebSession(string user, string workgroup, string session, bool connected)
		{
			DataTable table = Store.Query("SELECT * FROM UM_WEB_SESSIONS WHERE SESSION_ID = ? AND USER_CODE = ?", session ?? "", user ?? "");
			if (table.Rows.Count == 0 || (connected && Convert.ToInt32(table.Rows[0]["CONNECTED"]) == 0))
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_INV_SESSION);
			if (string.Compare(Store.Text(table.Rows[0], "WORKGROUP"), workgroup ?? "", true) != 0)
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_WORGROUP_NOT_ALLOWED);
			m_Code = user;
			m_WebSession = session;
		}

		// A session issued at login, whether or not its two-factor code is verified yet.
		public void VerifyWebSessionPreConn(string user, string workgroup, string session, string product, string component)
		{
			VerifyWebSession(user, workgroup, session, false);
		}

		// A session of a completed login.
		public void VerifyWebSessionConn(string user, string workgroup, string session, string product, string component)
		{
			VerifyWebSession(user, workgroup, session, true);
		}

		// New two-factor secret of the session's user, with its QR picture as a PNG data URI.
		// "NO" refuses when the user's secret is already verified; "YES" replaces it.
		public void TFCGenSecretCode(string user, string session, ref string secret, ref string qrBase64, string reinit)
		{
			DataRow row = Row(user);
			if (row == null || Store.Query("SELECT SESSION_ID FROM UM_WEB_SESSIONS WHERE SESSION_ID = ? AND USER_CODE = ?", session ?? "", user).Rows.Count == 0)
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_INV_SESSION);
			if (reinit != "YES" && Store.Text(row, "TFA_SECRET_VALID") == "1")
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_INV_SESSION);
			secret = Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20));
			Store.Exec("UPDATE UM_USERS SET TFA_SECRET = ?, TFA_SECRET_VALID = '0' WHERE USER_CODE = ?", secret, user);
			string uri = string.Format("otpauth://totp/{0}:{1}?secret={2}&issuer={0}", Uri.EscapeDataString(Workgroup ?? ""), Uri.EscapeDataString(user), secret);
			using (QRCodeGenerator generator = new QRCodeGenerator())
			using (QRCodeData data = generator.CreateQrCode(uri, QRCodeGenerator.ECCLevel.M))
				qrBase64 = "data:image/png;base64," + Convert.ToBase64String(new PngByteQRCode(data).GetGraphic(4));
		}

		// The user enrols again at the next login: the secret is dropped.
		public void ReinitTwofactorauth()
		{
			Store.Exec("UPDATE UM_USERS SET TFA_SECRET = NULL, TFA_SECRET_VALID = '0' WHERE USER_CODE = ?", Code);
			TFASecretCodeValid = "0";
		}

		// "1" when the code fits the user's secret now; the session is then connected and the secret verified.
		public void TFCVerifyCode(string user, string session, string code, ref string isValid, string product, string component)
		{
			DataRow row = Row(user);
			if (row == null || Store.Query("SELECT SESSION_ID FROM UM_WEB_SESSIONS WHERE SESSION_ID = ? AND USER_CODE = ?", session ?? "", user).Rows.Count == 0)
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_INV_SESSION);
			string secret = Store.Text(row, "TFA_SECRET");
			long step;
			isValid = secret.Length > 0 && new Totp(Base32Encoding.ToBytes(secret)).VerifyTotp((code ?? "").Trim(), out step, VerificationWindow.RfcSpecifiedNetworkDelay) ? "1" : "0";
			if (isValid == "1")
			{
				Store.Exec("UPDATE UM_USERS SET TFA_SECRET_VALID = '1' WHERE USER_CODE = ?", user);
				Store.Exec("UPDATE UM_WEB_SESSIONS SET CONNECTED = 1 WHERE SESSION_ID = ?", session);
			}
		}
		#endregion

		#region Permissions and profiles
		public bool IsAllowedTo(UmapiEnums.UmapiFunctionsEnum function)
		{
			if (allowed == null)
				ReloadPermissions();
			return allowed.Contains((int)function);
		}

		// Loads the functions the user's validated roles grant (a granted node grants what it holds, a denial wins).
		public void ReloadPermissions()
		{
			allowed = new Hashtable();
			DataTable functions = Store.Query("SELECT FUNCTION_CODE, PARENT_CODE FROM UM_PROD_FUNCTION");
			DataTable rights = Store.Query("SELECT p.FUNCTION_CODE, p.STATUS FROM UM_PROFILE_PERMISSIONS p, UM_USER_PROFILES u"
				+ " WHERE p.PROFILE_CODE = u.PROFILE_CODE AND p.PENDING = 0 AND u.PROFILE_KIND = ? AND u.LINK_STATUS = ? AND u.USER_CODE = ?",
				(int)UmapiEnums.UmapiProfileKindEnum.upkRole, (int)UmapiEnums.UmapiUserProfileLinkStatusEnum.Attached, Code ?? "");
			Hashtable parents = new Hashtable();
			foreach (DataRow function in functions.Rows)
				parents[Convert.ToInt32(function["FUNCTION_CODE"])] = function["PARENT_CODE"] == DBNull.Value ? 0 : Convert.ToInt32(function["PARENT_CODE"]);
			foreach (int code in parents.Keys)
			{
				int status = 0;
				for (int f = code; f != 0 && status == 0; f = parents.Contains(f) ? (int)parents[f] : 0)
				{
					foreach (DataRow right in rights.Select("FUNCTION_CODE = " + f))
						status = Math.Max(status, Convert.ToInt32(right["STATUS"]));
				}
				if (status == (int)UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionStatusAllow)
					allowed[code] = true;
			}
		}

		// The item's grant status decides nothing more here: the permissions are read again.
		public void ReloadPermissionsFromItem(UmapiEnums.UmapiPermissionStatusEnum status)
		{
			ReloadPermissions();
		}

		public object GetProfilesByKind(UmapiEnums.UmapiProfileKindEnum kind)
		{
			UMAPIProfiles profiles = kind == UmapiEnums.UmapiProfileKindEnum.upkSite ? new UMAPISites() : new UMAPIProfiles();
			profiles.Load(kind, this);
			return profiles;
		}

		public string getUserXMLInfo(string user)
		{
			DataRow row = Row(user);
			if (row == null)
				return "";
			UMAPIUser info = new UMAPIUser();
			info.Load(row);
			StringBuilder xml = new StringBuilder();
			xml.AppendFormat("<user code=\"{0}\" description=\"{1}\" email=\"{2}\" lang=\"{3}\" workgroup=\"{4}\">", Xml(info.Code), Xml(info.Description), Xml(info.EMail), Xml(info.Lang), Xml(Workgroup));
			foreach (UMAPIProfile profile in (UMAPIProfiles)info.Profiles)
				xml.AppendFormat("<profile code=\"{0}\"/>", Xml(profile.Code));
			foreach (UMAPIProfile site in (UMAPIProfiles)info.Sites)
				xml.AppendFormat("<site code=\"{0}\"/>", Xml(site.Code));
			return xml.Append("</user>").ToString();
		}

		public string getUsersListXMLInfo(string profile)
		{
			StringBuilder xml = new StringBuilder("<users>");
			foreach (DataRow row in Store.Query("SELECT USER_CODE, DESCRIPTION FROM UM_USER_PROFILES l, UM_USERS u WHERE l.USER_CODE = u.USER_CODE AND l.PROFILE_CODE = ? ORDER BY USER_CODE", profile).Rows)
				xml.AppendFormat("<user code=\"{0}\" description=\"{1}\"/>", Xml(Store.Text(row, "USER_CODE")), Xml(Store.Text(row, "DESCRIPTION")));
			return xml.Append("</users>").ToString();
		}

		private static string Xml(string text)
		{
			return System.Security.SecurityElement.Escape(text ?? "");
		}
		#endregion
	}

	public interface IUMAPIUsers
	{
		int Count { get; }
	}

	// Users of the workgroup, or of one profile when opened from it.
	public class UMAPIUsers : IUMAPIUsers, IEnumerable
	{
		private ArrayList users;
		internal UMAPIProfile Profile;
		private string filter;

		public string Workgroup { get; set; }

		public void Open(UMAPIDatabase database, IUMAPIUser user, string filter)
		{
			this.filter = filter;
			users = null;
		}

		public void OpenSingleUser(UMAPIDatabase database, IUMAPIUser user, string code)
		{
			filter = code;
			users = null;
		}

		private ArrayList List
		{
			get
			{
				if (users == null)
				{
					users = new ArrayList();
					string sql = "SELECT u.* FROM UM_USERS u WHERE u.USER_CODE LIKE ?";
					object[] args = { string.IsNullOrEmpty(filter) ? "%" : filter.Replace('*', '%') };
					if (Profile != null)
					{
						sql += " AND u.USER_CODE IN (SELECT USER_CODE FROM UM_USER_PROFILES WHERE PROFILE_CODE = ? AND PROFILE_KIND = ?)";
						args = new object[] { args[0], Profile.Code, (int)Profile.ProfileKind };
					}
					foreach (DataRow row in Store.Query(sql + " ORDER BY u.USER_CODE", args).Rows)
					{
						UMAPIUser user = new UMAPIUser();
						user.Load(row);
						user.Workgroup = Workgroup;
						users.Add(user);
					}
				}
				return users;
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
				foreach (UMAPIUser user in List)
					if (string.Compare(user.Code, code, true) == 0)
						return user;
				return null;
			}
		}

		// Creates the user when it is new; on a profile's list, links it to the profile.
		public void Add(UMAPIUser user)
		{
			if (UMAPIUser.Row(user.Code) == null)
				user.Insert();
			else if (Profile == null)
				throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_OBJECT_EXISTS);
			if (Profile != null)
				Profile.Link(user.Code);
			users = null;
		}

		// On a profile's list the user leaves the profile; otherwise the user is deleted.
		public void Remove(string code)
		{
			if (Profile != null)
				Store.Exec("DELETE FROM UM_USER_PROFILES WHERE USER_CODE = ? AND PROFILE_CODE = ? AND PROFILE_KIND = ?", code, Profile.Code, (int)Profile.ProfileKind);
			else
			{
				Store.Exec("DELETE FROM UM_USER_PROFILES WHERE USER_CODE = ?", code);
				Store.Exec("DELETE FROM UM_WEB_SESSIONS WHERE USER_CODE = ?", code);
				Store.Exec("DELETE FROM UM_USERS WHERE USER_CODE = ?", code);
			}
			users = null;
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}
}
