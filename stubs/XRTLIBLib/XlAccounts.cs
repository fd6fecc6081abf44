// Stand-in for the XRTLIBLib COM library (domains, user accounts, system): this machine is the one
// local domain; its user accounts are those of the system (/etc/passwd), selected by the regex Filter.
using System;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;

namespace XRTLIBLib
{
	public enum PermissionStateConstants
	{
		psUndefined = 0,
		psGrant = 1,
		psDeny = 2,
		psFunction = 3
	}

	public class XlSystemClass
	{
		public string UserDomain { get { return System.Environment.UserDomainName; } }
	}

	public class XlDomain
	{
		public string Name { get { return System.Environment.MachineName; } }
		// -1 (COM true): the domain is the local computer.
		public int IsLocalComputer { get { return -1; } }
	}

	public interface XlDomains : IEnumerable
	{
	}

	public class XlDomainsClass : XlDomains
	{
		public IEnumerator GetEnumerator()
		{
			return new XlDomain[] { new XlDomain() }.GetEnumerator();
		}
	}

	public class XlUserAccount
	{
		public XlUserAccount(string name, string fullName)
		{
			Name = name;
			FullName = fullName;
		}

		public string Name { get; private set; }
		public string FullName { get; private set; }
	}

	public interface XlUserAccounts : IEnumerable
	{
		string Filter { get; set; }
		void EnumUsersAccount(string domain);
	}

	public class XlUserAccountsClass : XlUserAccounts
	{
		private ArrayList accounts = new ArrayList();

		public string Filter { get; set; }

		// Lists the accounts of the local domain whose name matches the whole Filter (case ignored).
		public void EnumUsersAccount(string domain)
		{
			accounts.Clear();
			if (!string.IsNullOrEmpty(domain) && string.Compare(domain, new XlDomain().Name, true) != 0)
				return;
			Regex filter = new Regex("^(?:" + (string.IsNullOrEmpty(Filter) ? ".*" : Filter) + ")$", RegexOptions.IgnoreCase);
			foreach (string line in File.ReadAllLines("/etc/passwd"))
			{
				string[] fields = line.Split(':');
				if (fields.Length > 4 && filter.IsMatch(fields[0]))
					accounts.Add(new XlUserAccount(fields[0], fields[4].Split(',')[0]));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return accounts.GetEnumerator();
		}
	}
}
