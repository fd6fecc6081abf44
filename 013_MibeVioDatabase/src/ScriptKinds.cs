using System;
using System.IO;
using System.Collections.Generic;

namespace MibeVio.Database
{
	/// <summary>
	/// What a script needs to be prepared: the database, the operation, the account that runs it,
	/// lines to add before and after it, and whether it runs in a transaction.
	/// </summary>
	public class ScriptPreparationParameters
	{
		public DatabaseProperties DatabaseProperties;
		public ModelOperation ModelOperation;
		public DBAccount DBAccount;
		public bool Transaction;
		public List<string> ScriptHeader = new List<string>();
		public List<string> ScriptFooter = new List<string>();

		public ScriptPreparationParameters(DatabaseProperties databaseProperties, ModelOperation modelOperation, DBAccount dbAccount, bool transaction)
		{
			DatabaseProperties = databaseProperties;
			ModelOperation = modelOperation;
			DBAccount = dbAccount;
			Transaction = transaction;
		}
	}

	/// <summary>
	/// A script of the DBMS tools folder (CreateUser.sql, SetModelVersion.sql, ...): no version in its name.
	/// </summary>
	public class ScriptTool : Script
	{
		private string executedBy;

		public ScriptTool(string path) : this(path, DBAccount.DBA)
		{
		}

		public ScriptTool(string path, string executedBy)
		{
			this.path = path;
			this.executedBy = executedBy;
		}

		public override string Path
		{
			get { return path; }
			set { path = value; }
		}

		public override string ToBeExecutedBy
		{
			get { return executedBy; }
		}

		public static ScriptTool GetScript(string folder, string file, string executedBy)
		{
			string path = String.Format("{0}\\{1}\\Tools\\{2}", BLEDatabase.DBMSPath, folder, file);
			return File.Exists(path) ? new ScriptTool(path, executedBy) : null;
		}
	}

	/// <summary>
	/// A script of the Users folder: accounts and grants of a model version.
	/// </summary>
	public class ScriptUser : Script
	{
		public ScriptUser(string path)
		{
			Path = path;
		}

		public override string ToBeExecutedBy
		{
			get { return DBAccount.DBA; }
		}
	}

	/// <summary>
	/// A script of the Models folder: the schema of a model version.
	/// </summary>
	public class ScriptModel : Script
	{
		public ScriptModel(string path)
		{
			Path = path;
		}

		public override string ToBeExecutedBy
		{
			get { return DBAccount.DBO; }
		}
	}

	/// <summary>
	/// A program of the Models folder run by the custom tool interpreter; it is run as it is.
	/// </summary>
	public class ScriptModelCustomTool : ScriptModel
	{
		// Path of fenvatec's library, set by the wizards for the custom tools.
		public static string fenvateclibPath;

		public new static string ScriptFileExtention
		{
			get { return "exe"; }
		}

		public ScriptModelCustomTool(string path) : base(path)
		{
		}

		public override void PrepareForExecution(ScriptPreparationParameters parameters)
		{
		}
	}
}
