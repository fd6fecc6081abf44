// Stand-in for the suite's user-management library UMAPILib (UMAPIAudit): audit states and their names,
// and the audit rows (UM_AUDIT) that the library and its callers write.
using System;

namespace UMAPILib
{
	public class UMAPIAudit
	{
		public enum eAuditState { Information = 0, Warning = 1, Error = 2 }

		public const string AUDIT_INTERPRETER_QUERY = "QUERY";

		public static string AuditState(eAuditState state)
		{
			return state.ToString();
		}

		// A log level name (INFO, WARN, WARNING, ERROR, FATAL) read as an audit state.
		public static eAuditState AuditState(string level)
		{
			string name = (level ?? "").Trim().ToUpperInvariant();
			if (name == "ERROR" || name == "FATAL")
				return eAuditState.Error;
			if (name.StartsWith("WARN"))
				return eAuditState.Warning;
			return eAuditState.Information;
		}

		internal static void Write(string category, eAuditState state, UMAPIUser user, string product, string component, string description)
		{
			Store.Exec("INSERT INTO UM_AUDIT (DATETIME, CATEGORY, EVENTSTATUS, SOURCE, COMPONENT, WORKGROUP, USERNAME, USERSACCOUNT, COMPUTER, DESCRIPTION)"
				+ " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				DateTime.Now, category, (int)state, product ?? "", component ?? "", user.Workgroup ?? "", user.Code ?? "",
				Environment.UserName, Environment.MachineName, description ?? "");
		}
	}

	// Application lines of the users audit (category Application).
	public class ApplicationAudit
	{
		private UMAPIUser user;

		internal ApplicationAudit(UMAPIUser user)
		{
			this.user = user;
		}

		public void AddApplicationInfoLog(string product, string component, string description)
		{
			UMAPIAudit.Write("Application", UMAPIAudit.eAuditState.Information, user, product, component, description);
		}

		public void AddApplicationWarningLog(string product, string component, string description)
		{
			UMAPIAudit.Write("Application", UMAPIAudit.eAuditState.Warning, user, product, component, description);
		}

		public void AddApplicationErrorLog(string product, string component, string description)
		{
			UMAPIAudit.Write("Application", UMAPIAudit.eAuditState.Error, user, product, component, description);
		}
	}

	// Lines of the system audit (category System).
	public class SystemAudit
	{
		private UMAPIUser user;

		internal SystemAudit(UMAPIUser user)
		{
			this.user = user;
		}

		public void AddSystemInfoLog(string description)
		{
			UMAPIAudit.Write("System", UMAPIAudit.eAuditState.Information, user, user.Product, user.Component, description);
		}

		public void AddSystemErrorLog(string description)
		{
			UMAPIAudit.Write("System", UMAPIAudit.eAuditState.Error, user, user.Product, user.Component, description);
		}
	}
}
