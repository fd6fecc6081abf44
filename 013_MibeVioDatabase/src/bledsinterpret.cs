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
			BLEDatabase.history.ErrorFormat("Exception:{0}", this.message);
		}
		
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
