// Stand-in for the online-ID sign-in service that UMAPILib logins call (SageIDSecurity). The service is
// not rebuilt: no sign-in answers here, so these logins are refused with the library's message.
using System;
using System.Net.Mail;

namespace UMAPILib
{
	public static class SageIDSecurity
	{
		public static string SageIDFCSClientID
		{
			get { return Store.Setting("SageIDFCSClientID", ""); }
			set { Store.SetSetting("SageIDFCSClientID", value); }
		}

		public static bool IsValidEmailAddress(string address)
		{
			try
			{
				return new MailAddress(address).Address == address;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal static string SignIn(string clientId, string user, string token)
		{
			throw new UMAPIException(UmapiEnums.ExceptionMessagesEnum.UMAPI_EXC_MSG_SIGNIN_SERVICE);
		}
	}
}
