using System.IO;

namespace fenvatec
{
	// Help files of the windows: help\<class name>.htm beside the program; null where there is none.
	public class OnlineHelp
	{
		private static OnlineHelp instance;

		public static OnlineHelp GetInstance()
		{
			if (instance == null)
				instance = new OnlineHelp();
			return instance;
		}

		public string GetFile(object o)
		{
			string file = Path.Combine(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "help"), o.GetType().Name + ".htm");
			return File.Exists(file) ? file : null;
		}
	}
}
