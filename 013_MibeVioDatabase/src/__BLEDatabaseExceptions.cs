/*
 * Wraps a ResourceManager over the BLEDatabaseExceptions resources embedded in this assembly and
 * exposes each message text by its key. Each message has a public static key constant and either a
 * property that looks its text up or, for messages with a parameter, a method that formats the
 * looked-up template with one argument. Lookups happen on every access, so the text follows the
 * current UI culture at the time of the call. The only shared state is the one manager created in
 * the constructor.
 */
namespace MibeVio.Database
{
	/// <summary>
	/// Database Exceptions
	/// </summary>
	public class __BLEDatabaseExceptions
	{
		/// <summary>
		/// The constructor creates the manager that every lookup goes through. The base name must
		/// match the embedded resource's name, or lookups fail when they are called.
		/// </summary>
		public __BLEDatabaseExceptions()
		{
			_rm = new System.Resources.ResourceManager("MibeVio.Database.BLEDatabaseExceptions", typeof(__BLEDatabaseExceptions).Assembly);
		}
		
		/// <summary>
		/// Lets callers pass one of the static key constants, or any other key, directly. An
		/// unknown key returns null rather than throwing.
		/// </summary>
		public string GetString(string id)
		{
			return _rm.GetString(id);
		}
		
		private System.Resources.ResourceManager _rm;
		
		/// <summary>
		/// The key constants are public so callers can use the same names without typing the
		/// strings. Each property name is its key without the underscore.
		/// </summary>
		public static readonly string _source = "source";
		public string source { get { return _rm.GetString(_source); } }
		
		public static readonly string _NTAccountAlreadyExists = "NTAccountAlreadyExists";
		public string NTAccountAlreadyExists { get { return _rm.GetString(_NTAccountAlreadyExists); } }
		
		public static readonly string _DataLinkAlreadyExists = "DataLinkAlreadyExists";
		public string DataLinkAlreadyExists { get { return _rm.GetString(_DataLinkAlreadyExists); } }
		
		public static readonly string _DBAccountAlreadyExists = "DBAccountAlreadyExists";
		public string DBAccountAlreadyExists { get { return _rm.GetString(_DBAccountAlreadyExists); } }
		
		public static readonly string _SQLDMO = "SQLDMO";
		public string SQLDMO { get { return _rm.GetString(_SQLDMO); } }
		
		public static readonly string _SQLSMO = "SQLSMO";
		public string SQLSMO { get { return _rm.GetString(_SQLSMO); } }
		
		public static readonly string _DatabaseAlreadyExists = "DatabaseAlreadyExists";
		public string DatabaseAlreadyExists { get { return _rm.GetString(_DatabaseAlreadyExists); } }
		
		public static readonly string _LoginFailed = "LoginFailed";
		/// <summary>
		/// The looked-up template is used as a composite format string, with arg0 at index 0. A
		/// null template makes string.Format throw ArgumentNullException.
		/// </summary>
		public string LoginFailed(string arg0)
		{
			return string.Format(_rm.GetString(_LoginFailed), new object[]{arg0});
		}
		
		public static readonly string _DBAccountUndefinedDBA = "DBAccountUndefinedDBA";
		public string DBAccountUndefinedDBA { get { return _rm.GetString(_DBAccountUndefinedDBA); } }
		
		public static readonly string _DBAccountUndefinedDBO = "DBAccountUndefinedDBO";
		public string DBAccountUndefinedDBO { get { return _rm.GetString(_DBAccountUndefinedDBO); } }
		
		public static readonly string _DBAccountUndefined = "DBAccountUndefined";
		public string DBAccountUndefined { get { return _rm.GetString(_DBAccountUndefined); } }
		
		public static readonly string _DataLinksGroupAlreadyExists = "DataLinksGroupAlreadyExists";
		public string DataLinksGroupAlreadyExists { get { return _rm.GetString(_DataLinksGroupAlreadyExists); } }
		
		public static readonly string _NotAuthorized = "NotAuthorized";
		public string NotAuthorized { get { return _rm.GetString(_NotAuthorized); } }
		
		public static readonly string _DatabaseNotUpToDate = "DatabaseNotUpToDate";
		public string DatabaseNotUpToDate(string arg0)
		{
			return string.Format(_rm.GetString(_DatabaseNotUpToDate), new object[]{arg0});
		}
		
		public static readonly string _DatabaseNotValid = "DatabaseNotValid";
		public string DatabaseNotValid(string arg0)
		{
			return string.Format(_rm.GetString(_DatabaseNotValid), new object[]{arg0});
		}
		
		public static readonly string _DBMSNotCompatibleMSSQL = "DBMSNotCompatibleMSSQL";
		public string DBMSNotCompatibleMSSQL(string arg0)
		{
			return string.Format(_rm.GetString(_DBMSNotCompatibleMSSQL), new object[]{arg0});
		}
		
		public static readonly string _DBMSNotCompatibleOracle = "DBMSNotCompatibleOracle";
		public string DBMSNotCompatibleOracle(string arg0)
		{
			return string.Format(_rm.GetString(_DBMSNotCompatibleOracle), new object[]{arg0});
		}
		
	}
}
