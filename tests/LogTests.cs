/*
 * Logs two events through a log4net file appender that writes XML, then checks that
 * Util.LogXcsNet, given the logger and appender names, reads them back as table rows with level,
 * message and timestamp.
 */
using System.Data;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Xunit;

namespace Tests
{
	public class LogTests
	{
		[Fact]
		public void AppenderLogFileIsReadBackAsRows()
		{
			// A new GUID in the name keeps the file empty of earlier runs, so exactly two rows are
			// expected.
			string file = Path.Combine(Path.GetTempPath(), "util-log-test-" + System.Guid.NewGuid() + ".log");
			FileAppender appender = new FileAppender();
			appender.Name = "TestUtilAppender";
			appender.File = file;
			XmlLayout layout = new XmlLayout();
			layout.ActivateOptions();
			appender.Layout = layout;
			// MinimalLock opens the file only while each event is written, so the reader can open
			// it while the appender is still configured.
			appender.LockingModel = new FileAppender.MinimalLock();
			appender.ActivateOptions();
			// Attaches the appender to the root logger, so "Tests.Util" writes to it as well.
			BasicConfigurator.Configure(appender);
			ILog log = LogManager.GetLogger("Tests.Util");
			log.Info("first event");
			log.Error("second event");

			DataTable table = new Util.LogXcsNet("Tests.Util", "TestUtilAppender").GetDataTable();

			Assert.Equal(2, table.Rows.Count);
			Assert.Equal("INFO", table.Rows[0]["level"]);
			Assert.Equal("second event", table.Rows[1]["message"]);
			Assert.False(string.IsNullOrEmpty((string)table.Rows[1]["timestamp"]));
		}
	}
}
