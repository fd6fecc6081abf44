// Stand-in for the suite's user-management library UMAPILib (UMAPIException): errors of the library,
// worded from its resources (under each name of the code), with the message code in Data["ErrorMessageCode"].
using System;
using System.Resources;

namespace UMAPILib
{
	public class UMAPIException : Exception
	{
		public static ResourceManager resourceManager = new ResourceManager("UMAPILib.UMAPIException", typeof(UMAPIException).Assembly);

		public UMAPIException(UmapiEnums.ExceptionMessagesEnum code)
			: base(resourceManager.GetString(code.ToString()) ?? code.ToString())
		{
			Data["ErrorMessageCode"] = (int)code;
			HResult = unchecked((int)0x80040000) + (int)code;
		}

		public override string Source
		{
			get { return resourceManager.GetString("PROJNAME"); }
		}
	}
}
