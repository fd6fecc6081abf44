/*
 * Provides a single, lazily created BLEDatabase that exposes data link groups, NT accounts and a
 * log view as attributed properties. It also offers static helpers for the DBMS path read from the
 * registry, the current user's account name and a per-user package folder under APPDATA. Group
 * queries go through a remote XDLO COM object and wrap each returned group name in a
 * BLEItemDataLinksGroup. CheckXDLO starts the local XDLO service when the admin host is this
 * machine. BLEDatabaseException turns message ids into localized text.
 */
using System;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Diagnostics;
using MibeVio.Types;
using remoteclient;
using System.Reflection;
using Microsoft.Win32;
using log4net;

namespace MibeVio.Database
{
	public class BLEDatabase : BLE, IBLE
	{
		/// <summary>
		/// Shared static logger, also used by the product data importers; the Log view below is
		/// built from the History type's full name.
		/// </summary>
		public static History history		= new History();

		public const string cszBLEViewDatabaseDataLinksGroups	= "MibeVio.Database.BLEViewDatabaseDataLinksGroups";
        public const string cszBLEViewDatabaseNTAccounts		= "MibeVio.Database.BLEViewDatabaseNTAccounts";
        public const string cszBLEViewDatabaseLog				= "MibeVio.Database.BLEViewDatabaseLog";

		/// <summary>
		/// Singleton instance, created on the first GetInstance call and reused afterwards; the
		/// private constructor stops other code from creating more.
		/// </summary>
		static BLEDatabase	ble = null;
        static string		dbmsPath = null;

		private BLEDatabase() : base() {}

		public static BLEDatabase GetInstance()
		{
			if(ble == null)
			{
				ble = new BLEDatabase();
			}
			return ble;
		}

		[BLEView(BLEDatabase.cszBLEViewDatabaseDataLinksGroups), XDLOPermission()]
		public BLEItemDataLinksGroups DataLinksGroups
		{
			get 
            {
                return BLEItemDataLinksGroups.GetInstance();
            }
		}
        [BLEView(BLEDatabase.cszBLEViewDatabaseNTAccounts), XDLOPermission()]
        public BLEItemNTAccounts NTAccounts
        {
            get
            {
                return BLEItemNTAccounts.GetInstance();
            }
        }

        [BLEView(BLEDatabase.cszBLEViewDatabaseLog), XDLOPermission()]
        public BLEItemLog Log
        {
            get { return BLEItemLog.GetInstance(typeof(History).FullName, "DatabaseAppender"); }
        }

		public void Refresh()
		{
		}

        public static string DBMSPath
        {
            get
            {
                // Only a null cache triggers the registry read, so a found value is read once,
                // while a missing key or value leaves null and every later read queries the
                // registry and logs again.
                if(dbmsPath == null)
                {
                    RegistryKey commonKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALDEVIO\Common");
                    if(commonKey != null)
                    {
                        dbmsPath = (string)commonKey.GetValue("DBMS");
                        commonKey.Close();
                    }
                    history.DebugFormat("DBMS Path:{0}", dbmsPath);
                }
                return dbmsPath;
            }
        }

        public static string LoggedUserNTAccount
        {
            get 
            {
                // A local account reports the machine name as its domain, so the two are compared
                // ignoring case: machine PC1, domain pc1 and user bob give bob, while domain CORP
                // gives CORP\bob.
                if(CaseInsensitiveComparer.Default.Compare(Environment.MachineName, Environment.UserDomainName) == 0)
                {
                    return Environment.UserName;
                }
                return String.Format("{0}\\{1}", Environment.UserDomainName, Environment.UserName);
            }
        }

        public static string LoggedUserWorkgroupName 
        {
			get { return new CCSCacheClass().GetEx(LoggedUserNTAccount, "CS", enRetValueType.retvoCODE); }
		}

        public void CheckXDLO()
        {
            log.Debug("CheckXDLO");
            //Vérifier que XDLO est démarré en local
            string host = new CDComXDLOClass().AdminHost.ToLower();
            // Both sides are lowercased so the host matches this computer whatever its case; for
            // any other host nothing is checked or started.
            if(host == "(local)" || host.Equals(SystemInformation.ComputerName.ToLower()))
            {
                using(ServiceController xdloService = new ServiceController())
                {
                xdloService.ServiceName = "XDLO.Service";
                history.DebugFormat("XDLO.Service status:{0}",	xdloService.Status.ToString());
                // Only a Stopped service is started; pending or paused states are left alone.
                // WaitForStatus without a timeout blocks until the service reports Running.
                if(xdloService.Status == ServiceControllerStatus.Stopped)
                {
                    history.Info("Start XDLO.Service...");
                    xdloService.Start();
                    xdloService.WaitForStatus(ServiceControllerStatus.Running);
                    history.Info("XDLO.Service started");
                }
                }
            }
        }

		public BLEItemDataLinksGroup[]	GetUserDataLinksGroup(string NTAccountName)
		{
			log.DebugFormat("GetUserDataLinksGroup for {0}", NTAccountName);
			ArrayList BLEItems						= new ArrayList();
			IXDLOCOM remoteXDLO						= new CDComXDLOClass().GetRemoteXDLO();
			IDataLinksGroups dataLinksGroupsForUser	= remoteXDLO.GetUserDLGroups(NTAccountName);
			// The COM collection is indexed from 1 to Count inclusive, and the index is boxed to
			// object to reach the collection's object-keyed indexer.
			for(int iIndex = 1; iIndex <= dataLinksGroupsForUser.Count; iIndex++ )
			{
				BLEItemDataLinksGroup BLEItem= BLEItemDataLinksGroup.GetInstance(dataLinksGroupsForUser[(object)iIndex].Name);
				log.DebugFormat("Workgroup:{0}", dataLinksGroupsForUser[(object)iIndex].Name);
				BLEItems.Add(BLEItem);
			}
			// The array is sized from the list count, so a user with no groups gets an empty
			// array, not null.
			BLEItemDataLinksGroup[]	BLEItemDataLinksGroups = new BLEItemDataLinksGroup[BLEItems.Count];
			BLEItems.CopyTo(BLEItemDataLinksGroups);
			return BLEItemDataLinksGroups;
		}

		public BLEItemDataLinksGroup[]	GetProductDataLinksGroups(string productName)
		{
			log.DebugFormat("GetProductDataLinksGroups for '{0}'", productName);
			ArrayList BLEItems						= new ArrayList();
			IXDLOCOM remoteXDLO						= new CDComXDLOClass().GetRemoteXDLO();
			// Fetches every group, not only one user's, and keeps those whose DataLinks return an
			// entry from Find(productName).
			IDataLinksGroups dataLinksGroupsForUser	= remoteXDLO.GetDLGroups();
			for(int iIndex = 1; iIndex <= dataLinksGroupsForUser.Count; iIndex++ )
			{
				BLEItemDataLinksGroup BLEItem= BLEItemDataLinksGroup.GetInstance(dataLinksGroupsForUser[(object)iIndex].Name);
				log.DebugFormat("Workgroup:{0}", dataLinksGroupsForUser[(object)iIndex].Name);
				if(BLEItem.DataLinks.Find(productName) != null)
					BLEItems.Add(BLEItem);
			}
			BLEItemDataLinksGroup[]	BLEItemDataLinksGroups = new BLEItemDataLinksGroup[BLEItems.Count];
			BLEItems.CopyTo(BLEItemDataLinksGroups);

			return BLEItemDataLinksGroups;
		}

        public event IndicatorChangedHandler IndicatorChanged;

		/// <summary>
		/// Per-class log4net logger, separate from the shared history logger.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        public bool isDBAdminMode;

		public void CheckAvailability()
		{
		}
        private static string packagePath = null;
        public static string PackagePath
        {
            get
            {
                // Built once from the APPDATA variable with XRT\DBMS appended; the folder is
                // created on first read so callers can write into it directly.
                if(packagePath == null)
                {
                    packagePath = Environment.GetEnvironmentVariable("APPDATA") + @"\XRT\DBMS";
                    if(!Directory.Exists(packagePath))
                        Directory.CreateDirectory(packagePath);
                }
                return packagePath;
            }
            // A set value replaces the cached path without creating the folder; setting null makes
            // the next read rebuild and create the default.
            set { packagePath = value; }
        }
    }

	public class BLEDatabaseException : Exception
    {
 		private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		private string	messageId;
		private string	message;
        public BLEDatabaseException(string messageId)
        {
            this.messageId  = messageId;
            this.message    = GetString(this.messageId);
			log.ErrorFormat("Exception:{0}", message);
        }
        /// <summary>
        /// Delegates to the three-argument constructor, which already logs the formatted message,
        /// then logs the raw id as a second entry.
        /// </summary>
        public BLEDatabaseException(string messageId, params object[] args) : this(messageId, args, null) { log.ErrorFormat("Exception:{0}", messageId); }
        public BLEDatabaseException(string messageId, object[] args, string _message)
        {
            this.messageId = messageId;
            string baseMessage = GetString(this.messageId);
            // The localized text is the format string for args: text "Cannot open {0}" with args {
            // "db1" } yields "Cannot open db1".
            this.message = String.Format(baseMessage, args);
            if (_message != null)
                this.message += " " + _message;
			log.ErrorFormat("Exception:{0}", message);
        }
        /// <summary>
        /// Wrapping another exception keeps only its message; messageId stays null and nothing is
        /// logged.
        /// </summary>
        public BLEDatabaseException(Exception e)
        {
            this.message = e.Message;
        }

		/// <summary>
		/// Returns the localized string for id when it is non-empty, otherwise the id itself, so an
		/// unknown id still yields a message.
		/// </summary>
		private string GetString(string id)
        {
            __BLEDatabaseExceptions messagesFR = new __BLEDatabaseExceptions();
            if (messagesFR != null)
            {
                string localizedMessage = messagesFR.GetString(id);                
                if (localizedMessage != null && localizedMessage.Length > 0)
                    return localizedMessage;
            }
            return id;
        }

        public override string Message
        {
            get { return message; }
        }
        public string MessageId
        {
            get { return messageId; }
        }

        public override string Source
        {
            get
            {
                // Looked up on every read as the localized "source" entry, falling back to the
                // literal word source.
                return GetString("source");
            }
        }
	}
}
