// Stand-in for the online-ID sign-in service that UMAPILib logins call (SageIDSecurity). The service is
// not rebuilt: no sign-in answers here, so these logins are refused with the library's message. Its settings
// (client ID, service enabled, production environment) are kept in UM_SETTINGS with the library's others.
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

		public static bool SageIDEnabled
		{
			get { return Store.BoolSetting("SageIDEnabled", false); }
			set { Store.SetSetting("SageIDEnabled", value); }
		}

		public static bool SageIDProductionEnvironment
		{
			get { return Store.BoolSetting("SageIDProductionEnvironment", true); }
			set { Store.SetSetting("SageIDProductionEnvironment", value); }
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
