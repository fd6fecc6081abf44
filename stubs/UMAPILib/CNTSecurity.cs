// Stand-in for the suite's user-management library UMAPILib (CNTSecurity): the directory settings of the
// workgroup (UM_SETTINGS) and the directory look-ups. LDAP goes through System.DirectoryServices; the
// accounts and groups of this machine stand for the Windows ones (/etc/passwd, /etc/group).
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;

namespace UMAPILib
{
	public static class CNTSecurity
	{
		public delegate string OnMultipleEntriesAvailable(string[,] entries);

		#region Settings
		public static bool UseCustomLDAPServer { get { return Store.BoolSetting("UseCustomLDAPServer", false); } set { Store.SetSetting("UseCustomLDAPServer", value); } }
		public static bool UseSecondaryLDAPServer { get { return Store.BoolSetting("UseSecondaryLDAPServer", false); } set { Store.SetSetting("UseSecondaryLDAPServer", value); } }
		public static bool CustomLDAPServerUseSSL { get { return Store.BoolSetting("CustomLDAPServerUseSSL", false); } set { Store.SetSetting("CustomLDAPServerUseSSL", value); } }
		public static bool SecondaryLDAPServerUseSSL { get { return Store.BoolSetting("SecondaryLDAPServerUseSSL", false); } set { Store.SetSetting("SecondaryLDAPServerUseSSL", value); } }
		public static string CustomLDAPServerHost { get { return Store.Setting("CustomLDAPServerHost", ""); } set { Store.SetSetting("CustomLDAPServerHost", value); } }
		public static string CustomLDAPServerBaseDN { get { return Store.Setting("CustomLDAPServerBaseDN", ""); } set { Store.SetSetting("CustomLDAPServerBaseDN", value); } }
		public static string CustomLDAPServerUserIDName { get { return Store.Setting("CustomLDAPServerUserIDName", "uid"); } set { Store.SetSetting("CustomLDAPServerUserIDName", value); } }
		public static string CustomLDAPServerUserObjectClass { get { return Store.Setting("CustomLDAPServerUserObjectClass", "person"); } set { Store.SetSetting("CustomLDAPServerUserObjectClass", value); } }
		public static string CustomLDAPServerGroupMemberAttribute { get { return Store.Setting("CustomLDAPServerGroupMemberAttribute", "member"); } set { Store.SetSetting("CustomLDAPServerGroupMemberAttribute", value); } }
		public static string CustomLDAPServerGroupObjectClass { get { return Store.Setting("CustomLDAPServerGroupObjectClass", "groupOfNames"); } set { Store.SetSetting("CustomLDAPServerGroupObjectClass", value); } }
		public static string CustomLDAPServerBindDN { get { return Store.Setting("CustomLDAPServerBindDN", ""); } set { Store.SetSetting("CustomLDAPServerBindDN", value); } }
		public static string CustomLDAPServerBindPassword { get { return Store.Setting("CustomLDAPServerBindPassword", ""); } set { Store.SetSetting("CustomLDAPServerBindPassword", value); } }
		public static string SecondaryLDAPServerHost { get { return Store.Setting("SecondaryLDAPServerHost", ""); } set { Store.SetSetting("SecondaryLDAPServerHost", value); } }
		public static string SecondaryLDAPServerBindDN { get { return Store.Setting("SecondaryLDAPServerBindDN", ""); } set { Store.SetSetting("SecondaryLDAPServerBindDN", value); } }
		public static string SecondaryLDAPServerBindPassword { get { return Store.Setting("SecondaryLDAPServerBindPassword", ""); } set { Store.SetSetting("SecondaryLDAPServerBindPassword", value); } }
		public static int CustomLDAPServerPort { get { return Store.IntSetting("CustomLDAPServerPort", 389); } set { Store.SetSetting("CustomLDAPServerPort", value); } }
		public static int SecondaryLDAPServerPort { get { return Store.IntSetting("SecondaryLDAPServerPort", 389); } set { Store.SetSetting("SecondaryLDAPServerPort", value); } }

		public static UmapiEnums.CustomLDAPServerCredentialsTypeEnum CustomLDAPServerCredentialsType
		{
			get { return (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)Store.IntSetting("CustomLDAPServerCredentialsType", 1); }
			set { Store.SetSetting("CustomLDAPServerCredentialsType", (int)value); }
		}

		public static UmapiEnums.CustomLDAPServerCredentialsTypeEnum SecondaryLDAPServerCredentialsType
		{
			get { return (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)Store.IntSetting("SecondaryLDAPServerCredentialsType", 1); }
			set { Store.SetSetting("SecondaryLDAPServerCredentialsType", (int)value); }
		}
		#endregion

		#region LDAP
		private static DirectoryEntry Entry(bool secondary, string dn, string user, string password)
		{
			string host = secondary ? SecondaryLDAPServerHost : CustomLDAPServerHost;
			int port = secondary ? SecondaryLDAPServerPort : CustomLDAPServerPort;
			bool ssl = secondary ? SecondaryLDAPServerUseSSL : CustomLDAPServerUseSSL;
			UmapiEnums.CustomLDAPServerCredentialsTypeEnum credentials = secondary ? SecondaryLDAPServerCredentialsType : CustomLDAPServerCredentialsType;
			AuthenticationTypes types = ssl ? AuthenticationTypes.SecureSocketsLayer : AuthenticationTypes.None;
			if (user == null && credentials == UmapiEnums.CustomLDAPServerCredentialsTypeEnum.BindDNAndPassword)
			{
				user = secondary ? SecondaryLDAPServerBindDN : CustomLDAPServerBindDN;
				password = secondary ? SecondaryLDAPServerBindPassword : CustomLDAPServerBindPassword;
			}
			else if (user == null && credentials == UmapiEnums.CustomLDAPServerCredentialsTypeEnum.NTLogonUserNameAndPassword)
				types |= AuthenticationTypes.Secure;
			string path = string.Format("LDAP://{0}:{1}/{2}", host, port, dn ?? CustomLDAPServerBaseDN);
			return user == null ? new DirectoryEntry(path, null, null, types) : new DirectoryEntry(path, user, password, types);
		}

		private static List<string[]> Search(string filter, string attribute)
		{
			List<string[]> found = new List<string[]>();
			using (DirectoryEntry root = Entry(false, null, null, null))
			using (DirectorySearcher searcher = new DirectorySearcher(root, filter, new string[] { attribute }))
			{
				foreach (SearchResult result in searcher.FindAll())
				{
					string value = result.Properties.Contains(attribute) ? result.Properties[attribute][0].ToString() : result.Path;
					found.Add(new string[] { value, result.Path });
				}
			}
			return found;
		}

		private static bool Test(bool secondary, ref string output)
		{
			try
			{
				using (DirectoryEntry entry = Entry(secondary, null, null, null))
					output = entry.Name;
				return true;
			}
			catch (Exception e)
			{
				output = e.Message;
				return false;
			}
		}

		public static bool TestLDAPConnection(ref string output)
		{
			return Test(false, ref output);
		}

		public static bool TestSecondaryLDAPConnection(ref string output)
		{
			return Test(true, ref output);
		}

		// The user's password is checked by binding as that user on the primary, then the secondary server.
		internal static bool Authenticate(string user, string password)
		{
			if (!UseCustomLDAPServer || string.IsNullOrEmpty(password))
				return false;
			foreach (bool secondary in UseSecondaryLDAPServer ? new bool[] { false, true } : new bool[] { false })
			{
				try
				{
					string dn = string.Format("{0}={1},{2}", CustomLDAPServerUserIDName, user, CustomLDAPServerBaseDN);
					using (DirectoryEntry entry = Entry(secondary, null, dn, password))
						return entry.NativeObject != null;
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		public static List<string> FindLDAPObjects(string filter, string objectClass)
		{
			try
			{
				string attribute = objectClass == CustomLDAPServerUserObjectClass ? CustomLDAPServerUserIDName : "cn";
				return Search(string.Format("(&(objectClass={0})({1}=*{2}*))", objectClass, attribute, filter), attribute).Select(e => e[0]).ToList();
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion

		// Members of a group: an LDAP group, or a group of this machine; null when it can't be read.
		public static List<string> GroupUsers(string group, bool ldap)
		{
			try
			{
				if (!ldap)
				{
					string line = File.ReadAllLines("/etc/group").FirstOrDefault(l => string.Compare(l.Split(':')[0], group, true) == 0);
					return line == null ? null : line.Split(':')[3].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(UMAPIUser.NTName).ToList();
				}
				List<string> users = new List<string>();
				foreach (string[] entry in Search(string.Format("(&(objectClass={0})(cn={1}))", CustomLDAPServerGroupObjectClass, group), CustomLDAPServerGroupMemberAttribute))
				{
					string member = entry[0];
					string prefix = CustomLDAPServerUserIDName + "=";
					users.Add(member.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? member.Substring(prefix.Length).Split(',')[0] : member);
				}
				return users;
			}
			catch (Exception)
			{
				return null;
			}
		}

		// Looks a user or group up; with several matches the caller picks one (name, path), or none.
		public static bool ValidateEntryName(ref string name, bool ldap, bool isUser, OnMultipleEntriesAvailable onMultipleEntriesAvailable)
		{
			List<string[]> entries = new List<string[]>();
			string wanted = name;
			try
			{
				if (ldap)
					entries = Search(string.Format("(&(objectClass={0})({1}={2}))", isUser ? CustomLDAPServerUserObjectClass : CustomLDAPServerGroupObjectClass,
						isUser ? CustomLDAPServerUserIDName : "cn", wanted), isUser ? CustomLDAPServerUserIDName : "cn");
				else
					entries = File.ReadAllLines(isUser ? "/etc/passwd" : "/etc/group").Select(l => l.Split(':')[0])
						.Where(n => UMAPIUser.NTName(n) == UMAPIUser.NTName(wanted)).Select(n => new string[] { UMAPIUser.NTName(n), n }).ToList();
			}
			catch (Exception)
			{
				return false;
			}
			if (entries.Count == 1)
				name = entries[0][0];
			else if (entries.Count > 1 && onMultipleEntriesAvailable != null)
			{
				string[,] choices = new string[entries.Count, 2];
				for (int i = 0; i < entries.Count; i++)
				{
					choices[i, 0] = entries[i][0];
					choices[i, 1] = entries[i][1];
				}
				string chosen = onMultipleEntriesAvailable(choices);
				if (chosen == null)
					return false;
				name = chosen;
			}
			return entries.Count > 0;
		}

		// The short domain name of a directory path (LDAP://.../CN=x,DC=corp,DC=local gives CORP).
		public static string GetShortDomainName(string adsPath)
		{
			int i = (adsPath ?? "").IndexOf("DC=", StringComparison.OrdinalIgnoreCase);
			return i < 0 ? "" : adsPath.Substring(i + 3).Split(',')[0].ToUpperInvariant();
		}
	}
}
