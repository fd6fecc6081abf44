// Stand-in for the suite's user-management library UMAPILib (PasswordPolicy): the password and secure
// authentication rules of the workgroup, kept in UM_SETTINGS, and the password checks they make.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace UMAPILib
{
	public static class PasswordPolicy
	{
		public const string MESSAGE_WARNING_PASSWORD_POLICY_FAILED = "Password policy";

		public static int AccountsMinDigitsInPassword
		{
			get { return Store.IntSetting("AccountsMinDigitsInPassword", 0); }
			set { Store.SetSetting("AccountsMinDigitsInPassword", value); }
		}

		public static int AccountsMinCapLettersInPassword
		{
			get { return Store.IntSetting("AccountsMinCapLettersInPassword", 0); }
			set { Store.SetSetting("AccountsMinCapLettersInPassword", value); }
		}

		public static int AccountsMinPasswordLength
		{
			get { return Store.IntSetting("AccountsMinPasswordLength", 0); }
			set { Store.SetSetting("AccountsMinPasswordLength", value); }
		}

		public static int AccountsCheckPasswordsHistoryLength
		{
			get { return Store.IntSetting("AccountsCheckPasswordsHistoryLength", 0); }
			set { Store.SetSetting("AccountsCheckPasswordsHistoryLength", value); }
		}

		public static int AccountsLockoutAfterAttemtsCount
		{
			get { return Store.IntSetting("AccountsLockoutAfterAttemtsCount", 0); }
			set { Store.SetSetting("AccountsLockoutAfterAttemtsCount", value); }
		}

		public static bool AccountsCheckPasswordsDifferFromUserName
		{
			get { return Store.BoolSetting("AccountsCheckPasswordsDifferFromUserName", false); }
			set { Store.SetSetting("AccountsCheckPasswordsDifferFromUserName", value); }
		}

		public static string AccountsDefaultPassword
		{
			get { return Store.Setting("AccountsDefaultPassword", ""); }
			set { Store.SetSetting("AccountsDefaultPassword", value); }
		}

		public static TimeSpan AccountsLockoutPeriod
		{
			get { return Store.SpanSetting("AccountsLockoutPeriod"); }
			set { Store.SetSetting("AccountsLockoutPeriod", value.Ticks); }
		}

		public static TimeSpan AccountsDefaultPasswordValidityPeriod
		{
			get { return Store.SpanSetting("AccountsDefaultPasswordValidityPeriod"); }
			set { Store.SetSetting("AccountsDefaultPasswordValidityPeriod", value.Ticks); }
		}

		public static TimeSpan AccountsPasswordValidityPeriod
		{
			get { return Store.SpanSetting("AccountsPasswordValidityPeriod"); }
			set { Store.SetSetting("AccountsPasswordValidityPeriod", value.Ticks); }
		}

		public static X509RevocationMode SecureAuthenticationCheckCRLMode
		{
			get { return (X509RevocationMode)Store.IntSetting("SecureAuthenticationCheckCRLMode", 0); }
			set { Store.SetSetting("SecureAuthenticationCheckCRLMode", (int)value); }
		}

		public static X509RevocationFlag SecureAuthenticationCheckCRLFlag
		{
			get { return (X509RevocationFlag)Store.IntSetting("SecureAuthenticationCheckCRLFlag", 0); }
			set { Store.SetSetting("SecureAuthenticationCheckCRLFlag", (int)value); }
		}

		public static bool SecureAuthenticationCheckCertificateSignature
		{
			get { return Store.BoolSetting("SecureAuthenticationCheckCertificateSignature", true); }
			set { Store.SetSetting("SecureAuthenticationCheckCertificateSignature", value); }
		}

		public static bool SecureAuthenticationCheckCertificateDates
		{
			get { return Store.BoolSetting("SecureAuthenticationCheckCertificateDates", true); }
			set { Store.SetSetting("SecureAuthenticationCheckCertificateDates", value); }
		}

		public static int SecureAuthenticationPurgePeriod
		{
			get { return Store.IntSetting("SecureAuthenticationPurgePeriod", 0); }
			set { Store.SetSetting("SecureAuthenticationPurgePeriod", value); }
		}

		// Length, digits and capital letters; message tells what is missing.
		public static bool ValidatePasswordComplexity(string password, ref string message)
		{
			password = password ?? "";
			if (password.Length < AccountsMinPasswordLength)
				message = string.Format("The password must have at least {0} characters.", AccountsMinPasswordLength);
			else if (password.Count(char.IsDigit) < AccountsMinDigitsInPassword)
				message = string.Format("The password must have at least {0} digits.", AccountsMinDigitsInPassword);
			else if (password.Count(char.IsUpper) < AccountsMinCapLettersInPassword)
				message = string.Format("The password must have at least {0} capital letters.", AccountsMinCapLettersInPassword);
			else
				return true;
			return false;
		}

		public static bool ValidatePassword(string password, string user, ref string message)
		{
			if (!ValidatePasswordComplexity(password, ref message))
				return false;
			if (AccountsCheckPasswordsDifferFromUserName && string.Compare(password, user, true) == 0)
			{
				message = "The password must differ from the user name.";
				return false;
			}
			return true;
		}
	}
}
