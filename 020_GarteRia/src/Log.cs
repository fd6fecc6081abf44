/*
 * Sets up log4net the first time any logger is requested through GetLogger. If a .config file sits
 * beside the executing assembly, that file drives the setup; otherwise three named loggers each
 * get their own rolling XML file in the user's application data folder. isConfigured is set only
 * when setup finishes without an exception, so a failed attempt is retried on the next GetLogger
 * call. GetExceptionLocation formats an exception's stack for log messages.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Appender;

namespace GarteRia
{
	[GuidAttribute("CAF75C38-B6C1-3B8D-A2A8-B191FFF20120")]
	public class Log
	{
		private static bool isConfigured = false;
		private static readonly object configureLock = new object();

		private static void Configure()
		{
			string currentPath = Assembly.GetExecutingAssembly().GetName().CodeBase+".config";
			currentPath = new Uri(currentPath).LocalPath;
			FileInfo fileConfig = null;
			try
			{
				fileConfig = new FileInfo(currentPath);
			}
			catch {}
			try
			{
				if (fileConfig != null && fileConfig.Exists)	// Géré à l'aide d'un fichier de configuration
				{
					XmlConfigurator.Configure(fileConfig);
				}
				else	// Création automatique de chaque fichier de log
				{
					Hierarchy hierarchy = (Hierarchy)LogManager.GetLoggerRepository();
					if (hierarchy == null) return;

					// Logger name to file name; a log4net logger name also covers its children, so
					// types in the MibeVio.Database.History namespace write to dbinst.log.
					Hashtable hashAppender = new Hashtable();
					hashAppender.Add("GarteRia", "GarteRia.log");
					hashAppender.Add("fenvatec", "fenvatec.log");
					hashAppender.Add("MibeVio.Database.History", "dbinst.log");
		
					foreach (string cszKey in hashAppender.Keys)
					{
						Logger logger = hierarchy.GetLogger(cszKey, hierarchy.LoggerFactory);
						if (logger != null)
						{
							// A logger gets a file only if the repository is unconfigured or the
							// logger has no appender, so repeated runs do not stack appenders.
							if ((!hierarchy.Configured)||(logger.Appenders.Count == 0))
							{
								// With additivity off these events skip the root logger's
								// appenders; Level.All records every level.
								logger.Additivity = false;

								logger.Level = Level.All;

								RollingFileAppender fileAppender = new RollingFileAppender();
								XmlLayout layout = new XmlLayout();
								layout.ActivateOptions();
								fileAppender.Layout = layout;
								fileAppender.AppendToFile = true;

								string strFileName = (string)hashAppender[cszKey];
								strFileName = @"\XRT\XCS\" + strFileName;
								// For example, this gives "<APPDATA>\XRT\XCS\GarteRia.log".
								string strFinal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + strFileName;
								fileAppender.File = strFinal;
								// MinimalLock opens the file only while writing, so several
								// processes can append to one file.
								fileAppender.LockingModel = new FileAppender.MinimalLock();
				                fileAppender.Encoding = Encoding.UTF8;
								fileAppender.MaximumFileSize = "500KB";
								fileAppender.MaxSizeRollBackups = 2;
								fileAppender.ActivateOptions();
								logger.AddAppender(fileAppender);

								hierarchy.Configured = true;
							}
						}
					}
				}
				isConfigured = true;
			} catch {}
		}

		public static ILog GetLogger(System.Type _type)
		{
			lock (configureLock)
			{
				if (!isConfigured)
					Configure();
			}
			return LogManager.GetLogger(_type);
		}

		public static string GetExceptionLocation(Exception e)
		{
			string globalMsgException = "";
			StackTrace callStack = new StackTrace(e, true);
			string strIndentation = "\r\n   ";
			globalMsgException = strIndentation + "Stack:";
			// Tracing de la stack à l'envers (le départ est situé en fin de trace)
			for (int i=callStack.FrameCount-1; i>=0; i--)
			{
				// Frame 0 is the throw site, so walking backwards lists the outermost caller
				// first; each later frame gets three more dashes, giving "Stack:", "Outer(...)",
				// "---Inner(...)" for two frames.
				StackFrame sf = callStack.GetFrames()[i];
				string msgException = 
					string.Format("{0}{1} ({2} [row {3}, col {4}])", 
					strIndentation,
					sf.GetMethod().ToString(),
					Path.GetFileName(sf.GetFileName()),
					sf.GetFileLineNumber(),
					sf.GetFileColumnNumber());
				strIndentation = strIndentation + "---";
				globalMsgException = globalMsgException + msgException;
			}
			return globalMsgException;
		}
	}
}
