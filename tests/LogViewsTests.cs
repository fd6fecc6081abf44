using System.Data;
using System.Linq;
using log4net;
using log4net.Appender;
using MibeVio.Log;
using Xunit;

namespace Tests
{
	public class LogViewsTests
	{
		// The events of this run among those a log file already holds.
		static DataRow[] Run(DataTable events, string run)
		{
			return events.Rows.Cast<DataRow>().Where(r => ((string)r["message"]).EndsWith(run)).ToArray();
		}

		// The start-up lines the fenvatec log holds.
		static int Starts()
		{
			GarteRia.Log.GetLogger(typeof(LogViewsTests));
			BLELog.DeleteInstance();
			return BLELog.GetInstance().FENVATECLog.Events.Rows.Cast<DataRow>().Count(r => ((string)r["message"]).StartsWith("fenvatec started by"));
		}

		static void Start()
		{
			fenvatec.frmMain.GetInstance();
		}

		// The main window made as Main makes it, in a new application domain as in a new process, where nothing set log4net up.
		[Fact]
		public void TheProgramsStartWritesItsStartUpLine()
		{
			int before = Starts();
			System.AppDomain domain = System.AppDomain.CreateDomain("start", null, System.AppDomain.CurrentDomain.SetupInformation);
			domain.DoCallBack(Start);
			System.AppDomain.Unload(domain);
			Assert.Equal(before + 1, Starts());
		}

		[Fact]
		public void EachLogSourceReadsItsAppenderFileAndOpensAnother()
		{
			// log4net set up as in the program, by GarteRia's first logger, from the GarteRia.dll.config beside GarteRia.dll.
			GarteRia.Log.GetLogger(typeof(LogViewsTests));
			string run = " " + System.Guid.NewGuid();
			// Each source reads its file once: a fresh BLELog, as in a new process.
			BLELog.DeleteInstance();
			BLELog ble = BLELog.GetInstance();
			BLEItemLog[] sources = { ble.FENVATECLog, ble.UMAPILog, ble.XRTLIBLog, ble.XDLOSvcLog, ble.XDLOLog,
				ble.XDLOClientLog, ble.RALDEVIOProtLog, ble.FMTAPILog, ble.DBInstLog, ble.GarteRiaLog };
			string[] appenders = { "FenvatecAppender", "UMAPIAppender", "RaldevioLibAppender", "XDLOSvcAppender", "XDLOAppender",
				"XDLOClientAppender", "RALDEVIOProtAppender", "FmtAPIAppender", "DatabaseAppender", "GarteRiaAppender" };
			// The logger the configuration sends to each appender.
			string[] loggers = { "fenvatec.frmMain", "UMAPILib.Tracer", "xcLib.Tracer", "xcLib.Tracer", "xcLib.Tracer",
				"xcLib.Tracer", "xcLib.Tracer", "xcLib.Tracer", "MibeVio.Database.History", "GarteRia.Login" };
			foreach (string logger in loggers.Distinct())
			{
				LogManager.GetLogger(logger).Info("started " + logger + run);
				LogManager.GetLogger(logger).Error("failed " + logger + run);
			}

			for (int i = 0; i < sources.Length; i++)
			{
				DataRow[] events = Run(sources[i].Events, run);

				Assert.Equal(2, events.Length);
				Assert.Equal("INFO", events[0]["level"]);
				Assert.Equal("ERROR", events[1]["level"]);
				Assert.Equal("failed " + loggers[i] + run, events[1]["message"]);
				Assert.False(string.IsNullOrEmpty((string)events[0]["timestamp"]));

				// The next source's file, opened by name.
				int next = (i + 1) % sources.Length;
				bool notified = false;
				sources[i].StateChanged += delegate { notified = true; };
				sources[i].OpenFile(((FileAppender)Util.Appender.GetLog4NetAppenderByName(appenders[next])).File);

				Assert.True(notified);
				Assert.Equal("started " + loggers[next] + run, Run(sources[i].Events, run)[0]["message"]);
			}

			// A source opened before its first read shows the opened file, not its own.
			BLELog.DeleteInstance();
			foreach (BLEItemLog source in new[] { BLELog.GetInstance().FENVATECLog, BLELog.GetInstance().XRTLIBLog })
			{
				source.OpenFile(((FileAppender)Util.Appender.GetLog4NetAppenderByName("UMAPIAppender")).File);
				Assert.Equal("started UMAPILib.Tracer" + run, Run(source.Events, run)[0]["message"]);
			}
		}
	}
}
