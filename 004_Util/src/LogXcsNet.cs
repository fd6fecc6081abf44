namespace Util {
	using log4net;
	public class LogXcsNet : Log {
	    public LogXcsNet(string loggerName, string appenderName) : base(loggerName, appenderName) { }
	}
}
