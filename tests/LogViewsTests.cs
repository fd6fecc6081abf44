using System.Data;
using System.IO;
using System.Xml;
using log4net;
using MibeVio.Log;
using Xunit;

namespace Tests
{
	public class LogViewsTests
	{
		// Configures log4net as a program's configuration would: one FileAppender with XmlLayout per
		// appender name, fed by its own logger.
		static string[] Configure(string dir, params string[] appenders)
		{
			string xml = "<log4net>";
			string[] files = new string[appenders.Length];
			for (int i = 0; i < appenders.Length; i++)
			{
				files[i] = Path.Combine(dir, appenders[i] + ".log");
				xml += "<appender name=\"" + appenders[i] + "\" type=\"log4net.Appender.FileAppender\"><file value=\"" + files[i] + "\"/>"
					+ "<lockingModel type=\"log4net.Appender.FileAppender+MinimalLock\"/><layout type=\"log4net.Layout.XmlLayout\"/></appender>"
					+ "<logger name=\"Tests.LogViews." + appenders[i] + "\" additivity=\"false\"><level value=\"ALL\"/><appender-ref ref=\"" + appenders[i] + "\"/></logger>";
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml + "</log4net>");
			log4net.Config.XmlConfigurator.Configure(doc.DocumentElement);
			return files;
		}

		[Fact]
		public void EachLogSourceReadsItsAppenderFileAndOpensAnother()
		{
			string dir = Path.Combine(Path.GetTempPath(), "logviews-" + System.Guid.NewGuid());
			Directory.CreateDirectory(dir);
			// Each source reads its file once: a fresh BLELog, as in a new process.
			BLELog.DeleteInstance();
			BLELog ble = BLELog.GetInstance();
			BLEItemLog[] sources = { ble.FENVATECLog, ble.UMAPILog, ble.XRTLIBLog, ble.XDLOSvcLog, ble.XDLOLog,
				ble.XDLOClientLog, ble.RALDEVIOProtLog, ble.FMTAPILog, ble.DBInstLog, ble.GarteRiaLog };
			string[] appenders = { "FenvatecAppender", "UMAPIAppender", "RaldevioLibAppender", "XDLOSvcAppender", "XDLOAppender",
				"XDLOClientAppender", "RALDEVIOProtAppender", "FmtAPIAppender", "DatabaseAppender", "GarteRiaAppender" };
			Configure(dir, appenders);
			string other = Configure(dir, "OtherLogAppender")[0];
			LogManager.GetLogger("Tests.LogViews.OtherLogAppender").Warn("event of another file");

			for (int i = 0; i < sources.Length; i++)
			{
				ILog log = LogManager.GetLogger("Tests.LogViews." + appenders[i]);
				log.Info("started " + appenders[i]);
				log.Error("failed " + appenders[i]);

				DataTable events = sources[i].Events;

				Assert.Equal(2, events.Rows.Count);
				Assert.Equal("INFO", events.Rows[0]["level"]);
				Assert.Equal("ERROR", events.Rows[1]["level"]);
				Assert.Equal("failed " + appenders[i], events.Rows[1]["message"]);
				Assert.False(string.IsNullOrEmpty((string)events.Rows[0]["timestamp"]));

				bool notified = false;
				sources[i].StateChanged += delegate { notified = true; };
				sources[i].OpenFile(other);

				Assert.True(notified);
				Assert.Equal("WARN", sources[i].Events.Rows[0]["level"]);
				Assert.Equal("event of another file", sources[i].Events.Rows[0]["message"]);
			}
		}
	}
}
