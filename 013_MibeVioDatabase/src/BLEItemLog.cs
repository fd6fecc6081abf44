/*
 * BLEItemLog keeps one item per logger/appender pair in the memory database. Events loads its
 * DataTable lazily through Util.LogXcsNet. OpenFile loads the table from a given file. Refresh
 * forces a reload but keeps the previous table when the reload yields null. Both OpenFile and
 * Refresh raise StateChanged.
 */
using System.Data;
using System.Reflection;

using log4net;

using MibeVio.Types;
using Util;

namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for BLEItemLog.
	/// </summary>
	public class BLEItemLog : BLEItem, IBLEItem
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		// Actions
		public const string ActionRefresh = "LogRefresh";
		public const string ActionOpen = "LogOpen";

		public static BLEItemLog GetInstance(string appender)
		{
			return GetInstance("", appender);
		}

		public static BLEItemLog GetInstance(string logger, string appender)
		{
			// get this singleton from the memory database
			BLEDatabase database = BLEDatabase.GetInstance();

			// The key joins the two names with a dot, so GetInstance("app") gives the key ".app".
			BLEItemKey key = GetKey(typeof(BLEItemLog), logger + "." + appender);
			BLEItemLog itemLog = (BLEItemLog)database.GetItem(key);

			// if the singleton is not in the database
			if(itemLog == null)
			{
				// create a new instance and register it
				itemLog = new BLEItemLog(key, logger, appender);
				database.Register(itemLog);
			}

			// return the singleton
			return itemLog;
		}

		/// <summary>
		/// The <code>Logger</code> name.
		/// </summary>
		private string logger;

		/// <summary>
		/// This is the <code>Appender</code> name.
		/// </summary>
		private string appender = "";

		private BLEItemLog(BLEItemKey key, string logger, string appender) : base(key)
		{
			this.appender = appender;
			// An empty logger leaves the field null, so LogXcsNet is given null rather than "".
			if (logger != "")
			{
				this.logger = logger;
			}
		}

		private DataTable events;
		private bool isInitialized;

		public DataTable Events
		{
			get
			{
				// The table is loaded on the first read only; later reads reuse it until Refresh
				// or OpenFile.
				if (!isInitialized)
				{
					Util.Log log = new Util.LogXcsNet(logger, appender);
					events = log.GetDataTable();
					isInitialized = true;
				}
				return events;
			}
		}

		[BLEAction(ActionOpen)]
		public void OpenFile(string file)
		{
			Util.Log log = new Util.LogXcsNet(logger, appender);
			events = log.GetDataTable(file);
			// Setting the flag keeps the Events getter from replacing the file table with a
			// default reload.
			isInitialized = true;
			NotifyStateChanged();
		}

		[BLEAction(ActionRefresh)]
		public void Refresh()
		{
			// Clearing the flag makes the Events read below reload; temp holds the old table for
			// the null case.
			isInitialized = false;
			DataTable temp = events;
			events = Events;
			if (events == null)
			{
				events = temp;
			}
			NotifyStateChanged();
		}

		#region IBLEItem interface

		public event StateChangedHandler StateChanged;

		private void NotifyStateChanged()
		{
			// The event is null when nobody has subscribed.
			if(StateChanged != null)
			{
				StateChanged(this);
			}
		}

		#endregion //IBLEItem interface
	}
}
