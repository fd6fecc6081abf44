// Stand-in for UMAPILib's Schema: the names of the tables and columns of the suite's databases that the
// code builds its SQL with, and the SQL forms that differ from server to server, written for the one
// server here (MariaDB).
using System;
using System.Text.RegularExpressions;

namespace UMAPILib
{
	public static class Schema
	{
		public static class TBL_XL_CONFIGURATION
		{
			public const string Name = "XL_CONFIGURATION";
			public const string COL_APPLICATION = "APPLICATION";
			public const string COL_PROPERTIES = "PROPERTIES";

			public static class COL_APPLICATION_VALUES
			{
				// APPLICATION of a logical unit's name: LU_<model prefix>_<type>_NAME.
				public const string LOGICAL_UNIT = "LU";
			}
		}

		public static class TBL_UMAPI_USERS
		{
			public const string Name = "UM_USERS";
			public const string COL_USER_CODE = "USER_CODE";

			public static class COL_LANG_VALUES
			{
				public const string LANG_UNDEFINED = "0";
			}
		}

		public static class TBL_AUDIT_TABLE
		{
			public const string Name = "UM_AUDIT";
			public const string COL_ID = "ID";
			public const string COL_CATEGORY = "CATEGORY";
			public const string COL_DATETIME = "DATETIME";
		}

		public static class TBL_AUDIT_EVENT_DATA
		{
			public const string Name = "UM_AUDIT_EVENT_DATA";
			public const string COL_AUDIT_ID = "AUDIT_ID";
			public const string COL_SCRIPT_NAME = "SCRIPT_NAME";
			public const string COL_SCRIPT_SOURCE = "SCRIPT_SOURCE";
			public const string COL_SCRIPT_LOG = "SCRIPT_LOG";
			public const string COL_SCRIPT_INTERPRETER = "SCRIPT_INTERPRETER";
			public const string COL_SERVER_INFO = "SERVER_INFO";
		}

		public static class PRODUCT_SPECIFIC
		{
			// The model version before which a product's extra logical units are dropped (release 6.75).
			public static class XL_CONFIGURATION_TRASH
			{
				public const string CS_VERSION_TO_CHECK = "06.75.00.00";
				public const string U2_VERSION_TO_CHECK = "06.75.00.00";
				public const string P5_VERSION_TO_CHECK = "06.75.00.00";
				public const string BCP_VERSION_TO_CHECK = "06.75.00.00";
				public const string PDS_VERSION_TO_CHECK = "06.75.00.00";
			}
		}

		public static class SERVER_SPECIFIC
		{
			public static class ORACLE
			{
				public static class TBL_USER_OBJECTS
				{
					public const string Name = "USER_OBJECTS";
					public const string COL_USER_OBJECTS_OBJECT_NAME = "OBJECT_NAME";
					public const string COL_USER_OBJECTS_OBJECT_TYPE = "OBJECT_TYPE";
					public const string COL_STATUS = "STATUS";

					public static class COL_STATUS_VALUES
					{
						public const string VALID = "VALID";
					}

					public static class COL_OBJECT_TYPE_VALUES
					{
						public const string FUNCTION = "FUNCTION";
						public const string PACKAGE = "PACKAGE";
						public const string PACKAGEBODY = "PACKAGEBODY";
						public const string PACKAGE_BODY = "PACKAGE BODY";
						public const string PROCEDURE = "PROCEDURE";
						public const string TRIGGER = "TRIGGER";
						public const string VIEW = "VIEW";
					}
				}
			}
		}

		// The server's function that replaces a null ("" for the data links' server).
		public static string FCT_ISNULL(string provider)
		{
			return "IFNULL";
		}

		public static string SQLDate(DateTime date, string provider)
		{
			return "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
		}

		// Passwords of connection strings and logins written to a log are masked.
		public static void HidePasswords(ref string text)
		{
			text = Regex.Replace(text, @"(password|pwd)(\s*=\s*)[^;""\s]*", "$1$2*****", RegexOptions.IgnoreCase);
		}
	}

	// Column positions in a SELECT * of XL_CONFIGURATION.
	public static class xl_configuration
	{
		public enum column
		{
			APPLICATION,
			APPVALUE
		}
	}
}
