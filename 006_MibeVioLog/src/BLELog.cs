/*
 * Exposes a set of log sources as singleton items whose event tables are built lazily by LogXcs or
 * LogXcsNet readers and cached until refreshed or replaced. The log owner's properties return
 * items through per-type GetInstance factories, which look up an existing item by a key built from
 * logger and appender and register a new one only on a miss, so repeated property reads share one
 * instance. Each item also reads and writes a Y/N debug switch under a registry key named after
 * the item's Name. Changes to an item's table are announced through its StateChanged event.
 */
using System;
using Microsoft.Win32;
using System.Data;
using Util;
using MibeVio.Types;
using MibeVio.Database;

namespace MibeVio.Log
{
	/// <summary>
	/// The Setup action offered by the log items is gated on this check. It passes for every
	/// BLEItemLogXcs, whose logger is always "xcLib.Tracer", and for the UMAPI item.
	/// </summary>
	public class IsConfiguredFromRegistry : IBLEActionCondition
	{
		public bool Check(IBLEItem item)
		{
			// A direct cast, so an item that is not a BLEItemLog throws InvalidCastException
			// instead of returning false.
			BLEItemLog itemLog = (BLEItemLog)item;
			return itemLog.Logger == "UMAPILib.Tracer" || itemLog.Logger == "xcLib.Tracer";
		}
	}

	/// <summary>
	/// Holds the logger/appender pair an item reads, its cached event table, and the registry
	/// access for its debug switch. Subclasses supply the reader in Events, OpenFile and Refresh.
	/// </summary>
	public abstract class BLEItemLog : BLEItem, IBLEItem
	{
		protected const string registryCommonPath = @"Software\RALDEVIO\Common\";
		protected const string cszDebug = "Debug";
		protected const string cszDebugRemoteClient = "DebugRC";
		protected const string cszYes = "Y";
		protected const string cszNo = "N";
		public const string ActionRefresh = "LogRefresh";
		public const string ActionOpen = "LogOpen";
		public const string ActionSetup = "LogSetup";
		protected string logger;
		protected string appender = "";
		protected DataTable events;
		protected bool isInitialized;

		protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		protected BLEItemLog(BLEItemKey key, string logger, string appender) : base(key)
		{
			this.appender = appender;
			// An empty logger leaves the field null, so the overload that passes "" ends up with a
			// null logger, the same as passing null directly.
			if (logger != "")
				this.logger = logger;
		}

		/// <summary>
		/// Defaults to off: a missing key, a missing value (ToString on null throws and the catch
		/// swallows it) or any registry error leaves "N". Only the first character is compared
		/// after upper-casing, so "yes" or "y" also count as enabled.
		/// </summary>
		public bool IsLoggingEnabled
		{
			get
			{
				string debug = cszNo;
				try
				{
					// Name "XDLO" gives HKLM\Software\RALDEVIO\Common\XDLO.
					string path = registryCommonPath + (string)this.Name;
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false))
					if (key != null)
					{
						// distinguish if current client side logging occurs
						if ("XDLOClientAppender" == appender)
						{
							debug = key.GetValue(cszDebugRemoteClient).ToString();
						}
						else
						{
							debug = key.GetValue(cszDebug).ToString();
						}
						debug = debug.ToUpper();
						key.Close();
					}
				}
				catch {}

				return debug[0] == cszYes[0];
			}
		}
		public string Logger
		{
			get { return logger; }
		}

		[BLEAction(ActionSetup, typeof(IsConfiguredFromRegistry))]
		public void Setup(bool isLoggingEnabled)
		{
			// Open / Create key
			string path = registryCommonPath + (string)this.Name;
			// Opened writable because values are set below. CreateSubKey runs only when the key
			// does not exist yet.
			RegistryKey key = Registry.LocalMachine.OpenSubKey(path, true);
			if (key == null)
				key = Registry.LocalMachine.CreateSubKey(path);

			// The client appender writes "DebugRC" and every other appender writes "Debug",
			// matching the value IsLoggingEnabled reads.
			if (key != null)
			{
				// distinguish if current client side logging occurs
				if ("XDLOClientAppender" == appender)
				{
					key.SetValue(cszDebugRemoteClient, isLoggingEnabled ? cszYes : cszNo);
				}
				else
				{
					key.SetValue(cszDebug, isLoggingEnabled ? cszYes : cszNo);
				}
				key.Close();
			}
		}

		/// <summary>
		/// Implementations read the table lazily on first access and reuse it until isInitialized
		/// is cleared.
		/// </summary>
		public abstract DataTable Events
		{
			get;
		}
		public abstract void OpenFile(string file);
		public abstract void Refresh();

		/// <summary>
		/// Raised after OpenFile and Refresh so that listeners can re-read Events.
		/// </summary>
		public event StateChangedHandler StateChanged;
		protected void NotifyStateChanged()
		{
			if (StateChanged != null)
				StateChanged(this);
		}
	}

	/// <summary>
	/// The factory fixes the logger to "xcLib.Tracer", so each instance is told apart only by its
	/// appender.
	/// </summary>
	public class BLEItemLogXcs : BLEItemLog
	{
		public static BLEItemLogXcs GetInstance(string name, string appender)
		{
			BLELog ble = BLELog.GetInstance();
			string logger = "xcLib.Tracer";
			// The key is "xcLib.Tracer." plus the appender, and the name plays no part in it. Two
			// calls with the same appender but different names return the first item with its
			// first name.
			BLEItemKey key = GetKey(typeof(BLEItemLogXcs), logger + "." + appender);
			BLEItemLogXcs item = (BLEItemLogXcs)ble.GetItem(key);
			if (item == null)
			{
				item = new BLEItemLogXcs(key, logger, name, appender);
				ble.Register(item);
			}
			return item;
		}
		private BLEItemLogXcs(BLEItemKey key, string logger, string name, string appender) : base(key, logger, appender)
		{
			this.Name = new BLEItemPropertyString(name);
		}

		public override DataTable Events
		{
			get
			{
				// Built from the default source only once. Refresh clears isInitialized to force a
				// re-read.
				if (!isInitialized)
				{
					LogXcs logImpl = new LogXcs(logger, appender);
					events = logImpl.GetDataTable();
					isInitialized = true;
				}
				return events;
			}
		}

		[BLEAction(ActionOpen)]
		public override void OpenFile(string file)
		{
			LogXcs logImpl = new LogXcs(logger, appender);
			// Replaces the cached table with the contents of the chosen file. The flag is set so
			// that the next Events read does not overwrite it with the default source.
			events = logImpl.GetDataTable(file);
			isInitialized = true;
			NotifyStateChanged();
		}
		[BLEAction(ActionRefresh)]
		public override void Refresh()
		{
			isInitialized = false;
			// Keeps the old table so that, if the re-read yields null, the previous events stay
			// visible instead of an empty view.
			DataTable events = this.events;
			this.events = Events;
			if (this.events == null)
				this.events = events;
			NotifyStateChanged();
		}
	}

	/// <summary>
	/// Same lazy read, file open and refresh cycle as BLEItemLogXcs, but it reads through LogXcsNet
	/// and takes the logger from the caller.
	/// </summary>
	public class BLEItemLogXcsNet : BLEItemLog
	{
		public static BLEItemLog GetInstance(string appender)
		{
			return GetInstance("", appender);
		}
		public static BLEItemLogXcsNet GetInstance(string logger, string appender)
		{
			BLELog ble = BLELog.GetInstance();
			// With a null or empty logger the key becomes ".FenvatecAppender", because string
			// concatenation treats null as empty.
			BLEItemKey key = GetKey(typeof(BLEItemLogXcsNet), logger + "." + appender);
			BLEItemLogXcsNet item = (BLEItemLogXcsNet)ble.GetItem(key);
			if (item == null)
			{
				item = new BLEItemLogXcsNet(key, logger, appender);
				ble.Register(item);
			}
			return item;
		}
		protected BLEItemLogXcsNet(BLEItemKey key, string logger, string appender) : base(key, logger, appender)
		{
		}

		public override DataTable Events
		{
			get
			{
				if (!isInitialized)
				{
					LogXcsNet logImpl = new LogXcsNet(logger, appender);
					events = logImpl.GetDataTable();
					isInitialized = true;
				}
				return events;
			}
		}

		[BLEAction(ActionOpen)]
		public override void OpenFile(string file)
		{
			LogXcsNet logImpl = new LogXcsNet(logger, appender);
			events = logImpl.GetDataTable(file);
			isInitialized = true;
			NotifyStateChanged();
		}
		[BLEAction(ActionRefresh)]
		public override void Refresh()
		{
			isInitialized = false;
			DataTable events = this.events;
			this.events = Events;
			if (this.events == null)
				this.events = events;
			NotifyStateChanged();
		}
	}

	/// <summary>
	/// The owner and registry of every log item. Each view property resolves to a shared item
	/// through the factories above.
	/// </summary>
	public class BLELog : BLE, IBLE
	{
        public event IndicatorChangedHandler IndicatorChanged;

        public const string cszBLEViewFENVATECLog = "MibeVio.Log.BLEViewFENVATECLog";
		public const string cszBLEViewUMAPILog = "MibeVio.Log.BLEViewUMAPILog";
		public const string cszBLEViewXRTLIBLog = "MibeVio.Log.BLEViewXRTLIBLog";
		public const string cszBLEViewXDLOSvcLog = "MibeVio.Log.BLEViewXDLOSvcLog";
		public const string cszBLEViewXDLOClientLog = "MibeVio.Log.BLEViewXDLOClientLog";
		public const string cszBLEViewXDLOLog = "MibeVio.Log.BLEViewXDLOLog";
		public const string cszBLEViewRALDEVIOProtLog = "MibeVio.Log.BLEViewRALDEVIOProtLog";
		public const string cszBLEViewFMTAPILog = "MibeVio.Log.BLEViewFMTAPILog";
		public const string cszBLEViewDBInstLog = "MibeVio.Log.BLEViewDBInstLog";
		public const string cszBLEViewGarteRiaLog = "MibeVio.Log.BLEViewGarteRiaLog";

		/// <summary>
		/// Lazily created on the first GetInstance call. DeleteInstance drops it, so the next call
		/// builds a new owner whose registry holds none of the earlier items.
		/// </summary>
		private static BLELog instance = null;
        public static BLELog GetInstance()
        {
            if (instance == null)
                instance = new BLELog();
            return instance;
        }
        public static void DeleteInstance()
        {
            instance = null;
        }
        public BLELog()
        {
        }

        #region inner state
        public void Refresh()
        {
        }
		#endregion

		#region refreshable

		#region method: RereadFMTAPILog
		[BLEView(cszBLEViewFMTAPILog)]
		[UMAPIPermission(600)]
		public BLEItemLog FMTAPILog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("APIFMT", "FmtAPIAppender");
			}
		}
		#endregion

		#region method: RereadUMAPILog
		[BLEView(cszBLEViewUMAPILog)]
		[UMAPIPermission(600)]
		public BLEItemLog UMAPILog
		{
			get
			{
				// The name is reassigned on every read. It matters because this item's registry
				// path and the Setup check depend on it, and the two-argument factory does not set
				// it.
				BLEItemLogXcsNet item = BLEItemLogXcsNet.GetInstance("UMAPILib.Tracer", "UMAPIAppender");
				item.Name = new BLEItemPropertyString("UMAPI");
				return item;
			}
		}
		#endregion

		#region method: RereadDBInstLog
		[BLEView(cszBLEViewDBInstLog)]
		[UMAPIPermission(600)]
		public BLEItemLog DBInstLog
		{
			get
			{
				// The logger is the full type name of History, so the cache key is that name
				// followed by ".DatabaseAppender".
				return BLEItemLogXcsNet.GetInstance(typeof(History).FullName, "DatabaseAppender");
			}
		}
		#endregion

		#region method: RereadFENVATECLog
		[BLEView(cszBLEViewFENVATECLog)]
		[UMAPIPermission(600)]
		public BLEItemLog FENVATECLog
		{
			get
			{
				return BLEItemLogXcsNet.GetInstance(null, "FenvatecAppender");
			}
		}
        #endregion

        #region method: RereadXDLOClientLog
        /// <summary>
        /// The three XDLO views share the name "XDLO" and so one registry key. Only the client
        /// appender uses the "DebugRC" value instead of "Debug".
        /// </summary>
        [BLEView(cszBLEViewXDLOClientLog)]
		[UMAPIPermission(600)]
		public BLEItemLog XDLOClientLog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("XDLO", "XDLOClientAppender");
			}
		}
		#endregion

		#region method: RereadXDLOLog
		[BLEView(cszBLEViewXDLOLog)]
		[UMAPIPermission(600)]
		public BLEItemLog XDLOLog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("XDLO", "XDLOAppender");
			}
		}
		#endregion

		#region method: RereadXDLOSvcLog
		[BLEView(cszBLEViewXDLOSvcLog)]
		[UMAPIPermission(600)]
		public BLEItemLog XDLOSvcLog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("XDLO", "XDLOSvcAppender");
			}
		}
		#endregion

		#region method: RereadXRTLIBLog
		[BLEView(cszBLEViewXRTLIBLog)]
		[UMAPIPermission(600)]
		public BLEItemLog XRTLIBLog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("RALDEVIOLib", "RaldevioLibAppender");
			}
		}
		#endregion

		#region method: RereadRALDEVIOProtLog
		[BLEView(cszBLEViewRALDEVIOProtLog)]
		[UMAPIPermission(600)]
		public BLEItemLog RALDEVIOProtLog
		{
			get
			{
				return BLEItemLogXcs.GetInstance("RALDEVIOProt", "RALDEVIOProtAppender");
			}
		}
		#endregion

		#region method: RereadGarteRiaLog
		[BLEView(cszBLEViewGarteRiaLog)]
		[UMAPIPermission(600)]
		public BLEItemLog GarteRiaLog
		{
			get
			{
				return BLEItemLogXcsNet.GetInstance("GarteRia", "GarteRiaAppender");
			}
		}
		#endregion

		#endregion

		#region availability check
		/// <summary>
		/// Left empty, so this owner does no availability check of its own.
		/// </summary>
		public void CheckAvailability()
		{
		}
		#endregion
	}
}
