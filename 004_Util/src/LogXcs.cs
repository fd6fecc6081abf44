/*
 * Exposes the log file written by a named log4net file appender as a DataTable, through the base
 * Log class.
 */
namespace Util {
	using log4net;
	public class LogXcs : Log {
		//Constructor
		public LogXcs(string loggerName, string appenderName) : base(loggerName, appenderName) { }

		public override System.Data.DataTable GetDataTable() {
			log4net.Appender.FileAppender appender = Appender.GetLog4NetAppenderByName(appenderName) as log4net.Appender.FileAppender;
			// Gives null when the lookup finds no appender or it is not a FileAppender.
			return appender == null ? null : GetDataTable(appender.File);
		}
	}
}
