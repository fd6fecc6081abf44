/*
 * Runs prepared scripts through external database tools and decides whether they failed.
 * ScriptInterpreter.PrepareAndExecute wraps a script in the tool's adaptors, prepares it, starts
 * the tool, reads the output file and tests each line against the tool's error expressions. A
 * matching line, or a nonzero exit code, becomes the error message. It then writes an audit record
 * and throws a ScriptInterpreterException on failure. Subclasses supply the tool name, adaptors,
 * command line and error expressions.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;

namespace MibeVio.Database
{
	/// <summary>
	/// Class to parse executable output and check if it was correctly ran
	/// </summary>
	public class ScriptInterpreterError
	{
		protected ScriptInterpreter scriptInterpreter;
        protected Regex regexError;
		protected string errorExpression;
		
		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="scriptInterpreter"></param>
		/// <param name="errorExpression"></param>
		public ScriptInterpreterError(ScriptInterpreter scriptInterpreter, string errorExpression)
		{
			this.scriptInterpreter = scriptInterpreter;
			this.errorExpression = errorExpression;
            this.regexError = new System.Text.RegularExpressions.Regex(errorExpression);
		}

		/// <summary>
		/// An empty expression matches every line, so an instance built this way reports any line
		/// it is given.
		/// </summary>
		public ScriptInterpreterError(ScriptInterpreter scriptInterpreter)
			: this(scriptInterpreter, "")
		{
		}

		/// <summary>
		/// Check if the line return an execution error and store it if yes
		/// </summary>
		/// <param name="line"> Results from the executable</param>
		/// <returns> True if result without error, false otherwise </returns>
		public virtual bool CheckExecutedLine(string line)
		{
            // Each match overwrites the interpreter's message, so the last matching line of the
            // output is the one reported.
            if (regexError.Match(line).Success)
            {
                scriptInterpreter.ErrorMessage = line;
                BLEDatabase.history.Error( line );
                return false;
            }
            return true;
		}
	}
	
	/// <summary>
	/// Exception raised when a script interpreter fails
	/// </summary>
	public class ScriptInterpreterException : System.Exception
	{
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private string executable;
		private string message;

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="executable">Executable that failed</param>
		/// <param name="message">Error message</param>
		public ScriptInterpreterException(string executable, string message)
		{
			this.executable = executable;
            this.message = message;
			// Logged to the history as soon as the exception is built, so the failure is recorded
			// even if the caller swallows the exception.
			BLEDatabase.history.ErrorFormat("Exception:{0}", this.message);
		}
		
		/// <summary>
		/// Overridden because the base constructor is not given the message or the executable.
		/// </summary>
		public override string Message
		{
			get { return message; }
		}
		public override string Source
		{
			get { return executable; }
		}
	}
}

namespace MibeVio.Database
{
	using System.IO;
	using System.Data.Common;
	using System.Diagnostics;
	using System.Collections.Generic;
	using remoteclient;
	using UMAPILib;

	/// <summary>
	/// Runs a script through a DBMS command-line tool: prepares it through the adaptors,
	/// runs the tool, reads its output file and writes the audit of the execution
	/// (UM_AUDIT / UM_AUDIT_EVENT_DATA of the workgroup's CS database).
	/// </summary>
	public abstract class ScriptInterpreter
	{
		/// <summary>
		/// Receives the file name before preparation and again with (Executed) after a successful
		/// run.
		/// </summary>
		public event MessageHandler Message;

		private string errorMessage;
		/// <summary>
		/// Filled by subclass constructors; every output line is tested against each entry.
		/// </summary>
		protected List<ScriptInterpreterError> stopOnErrors = new List<ScriptInterpreterError>();

		public string ErrorMessage
		{
			get { return errorMessage; }
			set { errorMessage = value; }
		}

		public IEnumerable<ScriptInterpreterError> StopOnErrors
		{
			get { return stopOnErrors; }
		}

		/// <summary>The tool, looked for beside the program first, as Windows does, then on the path</summary>
		public virtual string Executable
		{
			get
			{
				string beside = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ToolName);
				return File.Exists(beside) ? beside : ToolName;
			}
		}

		protected abstract string ToolName { get; }

		public abstract string GetCommandLine(DatabaseProperties databaseProperties, DBAccount dbAccount, string script, string outFile);

		/// <summary>The adaptors that turn the script into what the tool runs</summary>
		protected virtual Script Adapt(Script script)
		{
			return script;
		}

		/// <summary>
		/// Adapt may return a new wrapper, so the returned object, not the argument, holds the
		/// runnable Path.
		/// </summary>
		public Script Prepare(Script script, ModelOperation modelOperation, DatabaseProperties databaseProperties, DBAccount dbAccount, bool transaction)
		{
			Script prepared = Adapt(script);
			prepared.PrepareForExecution(new ScriptPreparationParameters(databaseProperties, modelOperation, dbAccount, transaction));
			return prepared;
		}

		public void PrepareAndExecute(Script script, ModelOperation modelOperation, DatabaseProperties databaseProperties, DBAccount dbAccount, bool transaction)
		{
			PrepareAndExecute(script, modelOperation, databaseProperties, null, dbAccount, transaction, null);
		}

		public void PrepareAndExecute(Script script, ModelOperation modelOperation, DatabaseProperties databaseProperties, DatabaseFactory databaseFactory, DBAccount dbAccount, bool transaction)
		{
			PrepareAndExecute(script, modelOperation, databaseProperties, databaseFactory, dbAccount, transaction, null);
		}

		/// <summary>
		/// readOutput, when given, replaces the error expressions; it can mark failure only through
		/// ErrorMessage, apart from the exit code.
		/// </summary>
		public void PrepareAndExecute(Script script, ModelOperation modelOperation, DatabaseProperties databaseProperties, DatabaseFactory databaseFactory, DBAccount dbAccount, bool transaction, Action<StreamReader> readOutput)
		{
			// Cleared first, because the error checks and readOutput report through this field.
			errorMessage = null;
			SendMessage(script.FileName);
			Script prepared = Prepare(script, modelOperation, databaseProperties, dbAccount, transaction);
			string outFile = prepared.Path + ".out";
			// Removes the output of an earlier run, so the check below can tell whether this run
			// of the tool wrote the file.
			File.Delete(outFile);

			string arguments = GetCommandLine(databaseProperties, dbAccount, prepared.Path, outFile);
			ProcessStartInfo startInfo = new ProcessStartInfo(Executable, arguments);
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			startInfo.RedirectStandardOutput = true;
			BLEDatabase.history.DebugFormat("{0} {1}", startInfo.FileName, System.IO.Path.GetFileName(prepared.Path));
			int exitCode;
			using (Process process = Process.Start(startInfo))
			{
				// Standard output is read to the end before waiting, so the tool cannot block on a
				// full pipe.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				exitCode = process.ExitCode;
				// A tool that writes no output file, such as sqlplus given only the script, has
				// its standard output saved there instead.
				if (!File.Exists(outFile))
					File.WriteAllText(outFile, output);
			}

			string log = File.ReadAllText(outFile);
			using (StreamReader reader = new StreamReader(outFile))
			{
				// The break below leaves only the inner loop, so the remaining lines are still
				// checked.
				if (readOutput != null)
					readOutput(reader);
				else
					for (string line; (line = reader.ReadLine()) != null; )
						foreach (ScriptInterpreterError error in stopOnErrors)
							if (!error.CheckExecutedLine(line))
								break;
			}
			// Trace: exit code 1 with no matching line gives the trimmed log, or "sqlcmd.exe exit
			// code 1" when the log is blank.
			if (exitCode != 0 && errorMessage == null)
				errorMessage = log.Trim().Length > 0 ? log.Trim() : String.Format("{0} exit code {1}", ToolName, exitCode);

			// The product comes from the model operation first, then from the factory; with
			// neither, no audit is written.
			Product product = modelOperation != null ? modelOperation.Product : databaseFactory != null ? databaseFactory.Product : null;
			if (product != null)
				Audit(product, script, prepared, log, databaseProperties, databaseFactory != null ? databaseFactory : modelOperation.DatabaseFactory);

			// Set on the caller's script, not on the adaptor that was run.
			script.WasExecuted = errorMessage == null;
			if (errorMessage != null)
				throw new ScriptInterpreterException(ToolName, errorMessage);
			SendMessage(String.Format("{0} (Executed)", script.FileName));
		}

		protected void SendMessage(string message)
		{
			if (Message != null)
				Message(message);
		}

		/// <summary>
		/// One UM_AUDIT row (category Database, status 0 when the script ran without error)
		/// and its UM_AUDIT_EVENT_DATA row, in the CS database of the logged user's workgroup
		/// </summary>
		private void Audit(Product product, Script script, Script prepared, string log, DatabaseProperties databaseProperties, DatabaseFactory databaseFactory)
		{
			// Any failure is logged as a warning and dropped, so auditing never changes the
			// outcome of the run.
			try
			{
				ICSCache cache = new CCSCacheClass();
				// The workgroup name and the connection string both come from the CS cache entry.
				string workgroup = cache.GetEx("", "CS", enRetValueType.enRetValueType_CustomerUnleashedName);
				DbConnection connection = UMAPIConnection.CreateAndOpenDbConnection(cache.GetEx("", "CS", enRetValueType.enRetValueType_ConnectionString), "", false);
				try
				{
					string description = String.Format("{0} {1}", script.FileName, errorMessage == null ? "executed" : "failed");
					Execute(connection, "INSERT INTO UM_AUDIT (DATETIME, SOURCE, WORKGROUP, CATEGORY, DESCRIPTION, EVENTSTATUS) VALUES (?, ?, ?, 'Database', ?, ?)",
						DateTime.Now, product.ToString(), workgroup, description, errorMessage == null ? 0 : 1);
					// The new row's ID is recovered as the highest ID with the same workgroup and
					// description, and is then used as AUDIT_ID.
					DbCommand select = connection.CreateCommand("SELECT MAX(ID) FROM UM_AUDIT WHERE CATEGORY = 'Database' AND WORKGROUP = ? AND DESCRIPTION = ?");
					AddParameters(select, workgroup, description);
					object id = select.ExecuteScalar();
					string serverInfo = String.Format("PROVIDER={0};DATASOURCE={1};CATALOG={2};DBMS={3}",
						databaseFactory != null ? databaseFactory.Provider.Name : "", databaseProperties.Datasource, databaseProperties.InitialCatalog,
						databaseFactory != null ? databaseFactory.FriendlyName : "");
					// SCRIPT_SOURCE stores the prepared file after all adaptors, not the template.
					Execute(connection, "INSERT INTO UM_AUDIT_EVENT_DATA (AUDIT_ID, SCRIPT_NAME, SCRIPT_SOURCE, SCRIPT_LOG, SCRIPT_INTERPRETER, SERVER_INFO) VALUES (?, ?, ?, ?, ?, ?)",
						id, script.FileName, File.ReadAllText(prepared.Path), log, GetType().ToString(), serverInfo);
				}
				finally
				{
					connection.Close();
				}
			}
			catch (Exception e)
			{
				BLEDatabase.history.WarnFormat("No audit of {0}: {1}", script.FileName, e.Message);
			}
		}

		private static void Execute(DbConnection connection, string sql, params object[] values)
		{
			DbCommand command = connection.CreateCommand(sql);
			AddParameters(command, values);
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Parameters are unnamed and added in order, so they match the ? placeholders by position.
		/// </summary>
		private static void AddParameters(DbCommand command, params object[] values)
		{
			foreach (object value in values)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.Value = value;
				command.Parameters.Add(parameter);
			}
		}
	}

	/// <summary>sqlcmd (SQL Server 2005 and later client tools)</summary>
	public class ScriptInterpreterSqlCmd : ScriptInterpreter
	{
		public ScriptInterpreterSqlCmd()
		{
			// Matches messages of severity 11 to 29, for example Msg 208, Level 16; levels 10 and
			// below pass.
			stopOnErrors.Add(new ScriptInterpreterError(this, "^Msg \\d+, Level (1[1-9]|2\\d)"));
		}

		protected override string ToolName { get { return "sqlcmd.exe"; } }

		protected override Script Adapt(Script script)
		{
			// Only model scripts get the GO checks and the transaction wrapper.
			return script is ScriptModel ? new ScriptAdaptorMSSQLModel(script) : script;
		}

		public override string GetCommandLine(DatabaseProperties databaseProperties, DBAccount dbAccount, string script, string outFile)
		{
			// No account, or a secure login, uses -E; otherwise the account's actual name and
			// password are passed. Example: -S "srv" -d "db" -E -b -i "x.sql" -o "x.sql.out".
			string login = dbAccount == null || dbAccount.LoginSecure ? "-E" : String.Format("-U \"{0}\" -P \"{1}\"", dbAccount.ActualName, dbAccount.ActualPassword);
			string database = String.IsNullOrEmpty(databaseProperties.InitialCatalog) ? "" : String.Format(" -d \"{0}\"", databaseProperties.InitialCatalog);
			return String.Format("-S \"{0}\"{1} {2} -b -i \"{3}\" -o \"{4}\"", databaseProperties.Datasource, database, login, script, outFile);
		}
	}

	/// <summary>osql (SQL Server 2000 client tools, command line)</summary>
	public class ScriptInterpreterOsql : ScriptInterpreterSqlCmd
	{
		protected override string ToolName { get { return "osql.exe"; } }

		protected override Script Adapt(Script script)
		{
			// The OEM conversion wraps whatever the sqlcmd rules chose, so it runs last, after the
			// SQL Server model adaptor when that applies.
			return new ScriptAdaptorAnsiToOem(base.Adapt(script));
		}
	}

	/// <summary>isqlw (SQL Server 2000 query analyzer, run in batch)</summary>
	public class ScriptInterpreterIsqlw : ScriptInterpreterSqlCmd
	{
		/// <summary>
		/// Uses the same adaptors, error expression and command line as sqlcmd; only the tool
		/// differs.
		/// </summary>
		protected override string ToolName { get { return "isqlw.exe"; } }
	}

	/// <summary>sqlplus (Oracle client tools): the script connects itself</summary>
	public class ScriptInterpreterSqlPlus : ScriptInterpreter
	{
		public ScriptInterpreterSqlPlus()
		{
			// Lines starting with ORA- or SP2- followed by digits count as errors.
			stopOnErrors.Add(new ScriptInterpreterError(this, "^(ORA|SP2)-\\d+"));
		}

		protected override string ToolName { get { return "sqlplus.exe"; } }

		protected override Script Adapt(Script script)
		{
			// Every script is wrapped, because the Oracle adaptors write the CONNECT line that the
			// /NOLOG start relies on.
			return script is ScriptModel ? new ScriptAdaptorOracleModel(script) : new ScriptAdaptorOracle(script);
		}

		public override string GetCommandLine(DatabaseProperties databaseProperties, DBAccount dbAccount, string script, string outFile)
		{
			// The account and the output file are not passed, so PrepareAndExecute takes the
			// output from standard output.
			return String.Format("-S -L /NOLOG \"@{0}\"", script);
		}
	}

	/// <summary>A program of the model run with the connection string; its log is XML</summary>
	public class ScriptInterpreterCustomTool : ScriptInterpreter
	{
		private string tool;

		/// <summary>
		/// Null until GetCommandLine has run.
		/// </summary>
		protected override string ToolName { get { return tool; } }

		public override string Executable { get { return tool; } }

		public override string GetCommandLine(DatabaseProperties databaseProperties, DBAccount dbAccount, string script, string outFile)
		{
			// The prepared script path is the program itself. PrepareAndExecute calls
			// GetCommandLine before reading Executable, which this order requires.
			tool = script;
			// No error expressions are registered, so only the exit code or readOutput can mark a
			// failure.
			return String.Format("\"{0}\" \"{1}\" \"{2}\"", databaseProperties.Datasource, databaseProperties.InitialCatalog, outFile);
		}
	}
}
