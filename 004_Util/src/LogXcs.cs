namespace Util {
	using log4net;
	public class LogXcs : Log {
		//Constructor
		public LogXcs(string loggerName, string appenderName) : base(loggerName, appenderName) { }
	}
}
