/*
 * Defines an exception type that carries a caller-supplied Source, plus a helper that formats an
 * exception's stack frames as indented text, outermost caller first.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace fenvatec
{
    /// <summary>
    /// Exception with additional source and location.
    /// </summary>
    public class Exception : System.Exception
    {
		public Exception(string source, string message) : base(message)
		{
			this.Source = source;
		}

		/// <summary>
		/// Returns the location from which this exception happens.
		/// </summary>
		/// <param name="e">the exception</param>
		public static string GetExceptionLocation(System.Exception e) 
		{
			string error = "";

			// Enumeration throwable
			StackTrace stackTrace = new StackTrace(e, true);

			// Enumeration line per line
			string stackTraceHeader = "\r\n   ";
			error = stackTraceHeader + "Stack:";
			// Frames are walked from the last index down to 0. After each frame "---" is added to
			// the indent, so the first frame line starts with a newline and three spaces and the
			// second adds "---". File names and positions come from debug info and may be empty
			// without it.
			for(int i = (stackTrace.FrameCount-1); i >= 0; i--)
			{
				StackFrame sf = stackTrace.GetFrames()[i];
				string line = String.Format("{0}{1} ({2} [row {3}, col {4}])"
					, stackTraceHeader
					, sf.GetMethod()
					, Path.GetFileName(sf.GetFileName())
					, sf.GetFileLineNumber()
					, sf.GetFileColumnNumber());

				stackTraceHeader += "---";
				error = error + line;
			}

			return error;
		}
    }
}
