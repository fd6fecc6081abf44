/*
 * Mirrors one data link entry of the remote XDLO configuration, found by its group name and its
 * own name, as a registered item whose children are DB accounts. Objects come from GetInstance,
 * which registers each new one in BLEDatabase so later calls with the same key return it. Most
 * members open a fresh remote XDLO, locate the entry through GetDataLink, change it and commit
 * with Update, while provider, databaseProperties and databaseFactory are kept locally. The
 * factory is picked lazily from the product's factories by provider and server version, which is
 * read from the stored properties or by opening a connection. Model operations, imports and user
 * creation pass through that factory with DBProperties, refreshed from the dbo, dba and users
 * accounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Reflection;
using System.Security.Principal;


using MibeVio.Types;
using UMAPILib;
using remoteclient;
using Util;
using Microsoft.Win32;

namespace MibeVio.Database {
	public class BLEItemDataLink : BLEItemCollection, IBLEItem {
		public const String ActionDatabaseDeleteDataLink = "DatabaseDeleteDataLink";
		public const String ActionDatabaseUpdateDataLink = "DatabaseUpdateDataLink";
		public const String ActionDatabaseAddDBAccount = "DatabaseAddDBAccount";
		public const String ActionDatabaseUpdateDsnName = "DatabaseUpdateDsnName";
		public const String ActionCheckDatabase = "CheckDatabase";

		/// <summary>
		/// Owning collection; its DataLinksGroup name and this item's Name together locate the
		/// remote entry in GetDataLink.
		/// </summary>
		private BLEItemDataLinks dataLinks;
		private Provider provider;
		private Product product;
		/// <summary>
		/// Cached factory; filled lazily by DatabaseFactory or GetDatabaseFactory and replaced by
		/// UpdateDatalinkProperties or the setter.
		/// </summary>
		private DatabaseFactory databaseFactory;

		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public event MessageHandler Message;

		/// <summary>
		/// Shared with the factory when built from one, so changes made through either are seen by
		/// both.
		/// </summary>
		public DatabaseProperties databaseProperties;

		/// <summary>
		/// returns the registered DataLink object, creating it when needed
		/// </summary>
		public static BLEItemDataLink GetInstance(BLEItemDataLinks dataLinks, string name, Provider provider, DatabaseProperties databaseProperties) {
			BLEDatabase database = BLEDatabase.GetInstance();
			BLEItemKey key = BLEItem.GetKey(dataLinks, name);
			BLEItemDataLink dataLink = (BLEItemDataLink)database.GetItem(key);
			if (dataLink == null) {
				dataLink = new BLEItemDataLink(key, dataLinks, name, provider, databaseProperties);
				database.Register(dataLink);
			}
			return dataLink;
		}

		/// <summary>
		/// returns the registered DataLink object, creating it when needed
		/// </summary>
		public static BLEItemDataLink GetInstance(BLEItemDataLinks dataLinks, IDataLink dataLink) {
			// A blank ServerVersion takes the provider path, where the factory is found later. A
			// known version picks the factory at once, and when none matches and nothing is
			// registered, null is returned. Any failure, including a missing provider or product,
			// is rethrown wrapped in BLEDatabaseException.
			try {
				String serverversion = dataLink.ServerVersion;
				if (String.IsNullOrWhiteSpace(serverversion)) {
					Provider provider = (Provider)BLEItemCollection.Find(BLEItemDataLinks.AvailableProviders, new FindByName(dataLink.Provider));
					DatabaseProperties databaseProperties = provider.NewDatabaseProperties;
					SetDatabaseProperties(databaseProperties, dataLink);
					return GetInstance(dataLinks, dataLink.Name, provider, databaseProperties);
				}
				string name = dataLink.Name;
				BLEDatabase database = BLEDatabase.GetInstance();
				BLEItemKey key = BLEItem.GetKey(dataLinks, name);
				BLEItemDataLink blei = (BLEItemDataLink)database.GetItem(key);
				if (blei == null) {
					// The product is matched by the data link's name, so the link name must equal
					// a product name.
					Product product = (Product)BLEItemCollection.Find(BLEItemDataLinks.Products, new FindByName(name));
					DatabaseFactory factory = (DatabaseFactory)BLEItemCollection.Find(product.AvailableDatabaseFactories, new FindDatabaseFactory(dataLink.Provider, serverversion));
					if (factory != null) {
						SetDatabaseProperties(factory.DatabaseProperties, dataLink);
						blei = new BLEItemDataLink(key, dataLinks, product, factory);
						database.Register(blei);
					}
				}

				return blei;
			} catch (Exception ex) {
				throw new BLEDatabaseException(ex);
			}
		}

		/// <summary>
		/// The product is looked up by name here as well, so Product can be null when no product
		/// matches.
		/// </summary>
		private BLEItemDataLink(BLEItemKey key, BLEItemDataLinks dataLinks, string name, Provider provider, DatabaseProperties databaseProperties)
			: base(key) {

			Name = new BLEItemPropertyString(name);

			this.dataLinks = dataLinks;
			this.databaseProperties = databaseProperties;
			this.provider = provider;

			this.product = (Product)BLEItemCollection.Find(BLEItemDataLinks.Products, new FindByName(name));

		}

		/// <summary>
		/// Provider and properties come from the factory, so this object and the factory share one
		/// DatabaseProperties.
		/// </summary>
		private BLEItemDataLink(BLEItemKey key, BLEItemDataLinks dataLinks, Product product, DatabaseFactory factory)
			: base(key) {

			Name = new BLEItemPropertyString(product.Name);

			this.dataLinks = dataLinks;

			this.databaseFactory = factory;

			this.databaseProperties = factory.DatabaseProperties;
			this.provider = factory.Provider;
			this.product = product;


		}

		/// <summary>
		/// Copies the remote entry's connection fields into the given properties; the ODBC and
		/// availability group flags apply only to MSSQL properties.
		/// </summary>
		private static void SetDatabaseProperties(DatabaseProperties databaseProperties, IDataLink dataLink) {
			databaseProperties.Datasource = dataLink.DataSource;
			databaseProperties.InitialCatalog = dataLink.InitCatalog;
			databaseProperties.ExtraParameters = dataLink.ExtraParameters;
			databaseProperties.ServerVersion = dataLink.ServerVersion;
			if (databaseProperties is DatabasePropertiesMSSQL) {
				((DatabasePropertiesMSSQL)databaseProperties).IsODBCConnection = dataLink.IsODBC;
				((DatabasePropertiesMSSQL)databaseProperties).IsAvailabilityGroup = dataLink.IsAvailabilityGroup;
			}
		}

		/// <summary>
		/// Fills the children from the remote entry's accounts. The remote collection is indexed
		/// from 1 to Count inclusive, and each account goes through DBAccountIncreaseSecurity
		/// before its fields are read. A missing entry leaves the collection empty but still
		/// reports success.
		/// </summary>
		protected override bool InitializeCollection() {
			CDComXDLO xdlo = new CDComXDLOClass();
			IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

			IDataLink dataLink = GetDataLink(remoteXDLO);
			if (dataLink != null) {
				IDBAccounts dbaccounts = dataLink.GetDBAccounts();
				for (int i = 1; i <= dbaccounts.Count; i++) {
					IDBAccount accountData = dbaccounts[i];
					xdlo.DBAccountIncreaseSecurity(accountData);
					AddItem(accountData);
				}
			}
			return true;
		}

		/// <summary>
		/// Registers the account as a child and, when its name matches "dba" or "dbo" ignoring
		/// case, also stores it as the DBA or DBO of the properties. A name like "DBO" therefore
		/// still sets DBO.
		/// </summary>
		private BLEItemDBAccount AddItem(IDBAccount DBAccount) {
			BLEItemDBAccount dbaccount = BLEItemDBAccount.GetInstance(this, DBAccount.Name, DBAccount.User, DBAccount.Password, DBAccount.AuthorizationType);
			base.AddItem(dbaccount);

			if (!(new CaseInsensitiveComparer().Compare(DBAccount.Name, "dba") != 0)) {
				databaseProperties.DBA = (DBAccount)dbaccount;
			} else if (!(new CaseInsensitiveComparer().Compare(DBAccount.Name, "dbo") != 0)) {
				databaseProperties.DBO = (DBAccount)dbaccount;
			}

			return dbaccount;
		}

		#region Public properties

		public Product Product { get { return this.product; } }

		public Provider Provider {
			get {
				return this.provider;
			}
			// Sets the local value first; the remote entry, when found, gets the provider name and
			// ODBC driver and is committed. If the entry is missing, only the local value changes.
			set {
				this.provider = value;
				CDComXDLO xdlo = new CDComXDLOClass();
				IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

				IDataLink dataLink = GetDataLink(remoteXDLO);
				if (dataLink != null) {
					dataLink.Provider = provider.Name;
					dataLink.ODBCDriver = provider.ODBCDriver;
					xdlo.Update(remoteXDLO);
				}

			}
		}

		public String InitialCatalog { get { return this.databaseProperties.InitialCatalog; } }
		public String DataSource { get { return this.DBProperties.Datasource; } }
		public BLEItemDataLinksGroup DataLinksGroup { get { return this.dataLinks.DataLinksGroup; } }

		#endregion Public properties



		#region Public methods

		[BLEAction(ActionDatabaseDeleteDataLink)]
		[XDLOPermission]
		public void Remove() {
			CDComXDLO xdlo = new CDComXDLOClass();
			IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

			IDataLinksGroup dataLinksGroup = remoteXDLO.GetDLGroups().Find((string)DataLinksGroup.Name);
			if (dataLinksGroup != null) {
				dataLinksGroup.GetDataLinks().Remove((string)Name);
				Delete();
			}
			xdlo.Update(remoteXDLO);
		}

		[BLEAction(ActionDatabaseAddDBAccount)]
		[XDLOPermission]
		public BLEItemDBAccount Add(string name, DBAccount dbAccount) {
			// Stays null if the remote entry or its account list is missing, and is then returned
			// as null.
			BLEItemDBAccount dbaccount = null;

			BLEDatabase database = BLEDatabase.GetInstance();
			// Duplicate names are rejected before any remote change is made.
			if (Contains(BLEItem.GetKey(this, name))) {
				log.ErrorFormat("The DBAccount {0} already exists in the datalink {1} collection", name, Name);
				throw new BLEDatabaseException(__BLEDatabaseExceptions._DBAccountAlreadyExists);
			}

			CDComXDLO xdlo = new CDComXDLOClass();
			IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

			IDataLink dataLink = GetDataLink(remoteXDLO);
			if (dataLink != null) {
				IDBAccounts dbAccounts = dataLink.GetDBAccounts();
				if (dbAccounts != null) {
					BLEDatabase.history.InfoFormat("New DBAccount {0} in datalink {1}", name, Name);
					xdlo.DBAccountsIncreaseSecurity(dbAccounts);
					IDBAccount IDBAccount = dbAccounts.AddNew(name, dbAccount.Name, dbAccount.Password, dbAccount.AuthorizationType);

					xdlo.DBAccountIncreaseSecurity(IDBAccount);
					dbaccount = AddItem(IDBAccount);

					xdlo.Update(remoteXDLO);
				}
			}
			try {
				// Se for autenticação windows (NT) não espere erro... o usuario deve ja existir
				if (dbAccount.AuthorizationType == enAuthorizationType.DBMS && "dba" != name && "dbo" != name && "users" != name) {
					AddDatabaseUser(dbaccount, null);
				}
			} catch (Exception e) {
				BLEDatabase.history.ErrorFormat(e, "The database user for the db account {0} could not be added", name);
			}
			return dbaccount;
		}

		/// <summary>
		/// Copies each remote account's user, password and authorization type into the matching
		/// DBProperties user, runs the operation, then creates the "users" account from
		/// DBProperties.User if it is absent and links it to the "XRTUsers" NT account when that
		/// exists. Progress messages are forwarded through Message only while the operation runs.
		/// </summary>
		public void Execute(ModelOperation modelOperation, bool transaction) {
			BLEDatabase.history.InfoFormat("Execute operation {0}", modelOperation.GetType().Name);
			modelOperation.Message += messageHandler;
			try {
				// ConnectionString is read from the remote entry each time, so the operation sees
				// the current stored value.
				DBProperties.ConnectionString = ConnectionString;
				IXDLOCOM xdlo = new CDComXDLOClass().GetRemoteXDLO();
				IDataLink dl = GetDataLink(xdlo);
				if (dl != null) {
					IDBAccounts accounts = dl.GetDBAccounts();
					for (int i = 1; i <= accounts.Count; i++) {
						DBAccount dbAccount = DBProperties.GetUser(accounts[i].Name);
						if (dbAccount != null) {
							dbAccount.Name = accounts[i].User;
							dbAccount.Password = accounts[i].Password;
							dbAccount.AuthorizationType = accounts[i].AuthorizationType;
						}
					}
				}
				modelOperation.Execute(transaction, DBProperties);
				// Runs after the operation, so the "users" account is created only once the
				// operation has succeeded.
				if (Find("users") == null) {
					BLEItemDBAccount bleAccount = Add("users", DBProperties.User);
					BLEItemNTAccount ntaccount = BLEItemNTAccounts.GetInstance().Find("XRTUsers");
					if (ntaccount != null && bleAccount != null) {
						bleAccount.AddReference(ntaccount);
					}
				}
			} catch (Exception) {
				throw;
			} finally {
				modelOperation.Message -= messageHandler;
			}
		}

		/// <summary>
		/// The handler is detached in finally, so a failed import leaves no subscription on
		/// productData.
		/// </summary>
		public void ImportProductData(ProductData productData, bool transaction) {
			productData.Message += messageHandler;
			try {
				productData.Import(DatabaseFactory, DBProperties, transaction);
			} catch (Exception) {
				throw;
			} finally {
				productData.Message -= messageHandler;
			}
		}

		/// <summary>
		/// Relays operation and import messages to this object's Message subscribers; with no
		/// subscribers they are dropped.
		/// </summary>
		private void messageHandler(string message) {
			if (Message != null) {
				Message(message);
			}
		}

		/// <summary>
		/// Null when the remote entry is missing; otherwise the entry builds the string for the
		/// logged-on user's NT account.
		/// </summary>
		public string ConnectionString {
			get {
				string connString = null;
				CDComXDLO xdlo = new CDComXDLOClass();
				IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

				IDataLink dataLink = GetDataLink(remoteXDLO);
				if (dataLink != null) {
					xdlo.DataLinkIncreaseSecurity(dataLink);
					connString = dataLink.GetConnStr(BLEDatabase.LoggedUserNTAccount);
				}
				return connString;
			}
		}

		/// <summary>
		/// Same lookup as ConnectionString, but returns the DBA account's string.
		/// </summary>
		public string ConnectionStringDBA {
			get {
				string connString = null;
				CDComXDLO xdlo = new CDComXDLOClass();
				IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

				IDataLink dataLink = GetDataLink(remoteXDLO);
				if (dataLink != null) {
					xdlo.DataLinkIncreaseSecurity(dataLink);
					connString = dataLink.GetConnStrDBA();
				}
				return connString;
			}
		}

		/// <summary>
		/// Same lookup as ConnectionString, but returns the DBO account's string.
		/// </summary>
		public string ConnectionStringDBO {
			get {
				string connString = null;
				CDComXDLO xdlo = new CDComXDLOClass();
				IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

				IDataLink dataLink = GetDataLink(remoteXDLO);
				if (dataLink != null) {
					xdlo.DataLinkIncreaseSecurity(dataLink);
					connString = dataLink.GetConnStrDBO();
				}
				return connString;
			}
		}

		/// <summary>
		/// Same lookup as ConnectionString, but returns the DSN-based string for the logged-on NT
		/// account.
		/// </summary>
		public string ODBCConnectionString {
			get {
				string connString = null;
				CDComXDLO xdlo = new CDComXDLOClass();
				IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();

				IDataLink dataLink = GetDataLink(remoteXDLO);
				if (dataLink != null) {
					xdlo.DataLinkIncreaseSecurity(dataLink);
					connString = dataLink.GetDSNCS(BLEDatabase.LoggedUserNTAccount);
				}
				return connString;
			}
		}

		/// <summary>
		/// Returns the stored version when not blank; otherwise opens a connection with the DBA
		/// string, then with the DBO string, stores the first version read through the setter, and
		/// returns null if both attempts fail.
		/// </summary>
		private string ServerVersion {
			get {
				if (!String.IsNullOrWhiteSpace(databaseProperties.ServerVersion))
					return databaseProperties.ServerVersion;

				try {
					DbConnection con = UMAPIConnection.CreateAndOpenDbConnection(ConnectionStringDBA, "", false);
					ServerVersion = con.ServerVersion;
					con.Close();
					return databaseProperties.ServerVersion;
				} catch { }
				try {
					DbConnection con = UMAPIConnection.CreateAndOpenDbConnection(ConnectionStringDBO, "", false);
					ServerVersion = con.ServerVersion;
					con.Close();
					return databaseProperties.ServerVersion;
				} catch { }

				return null;
			}
			// Only a changed value is saved, both locally and to the remote entry, so repeated
			// reads of the same version cause no remote update.
			set {
				IDataLink dataLink;
				if ((value != databaseProperties.ServerVersion)) {
					databaseProperties.ServerVersion = value;
					CDComXDLO xdlo = new CDComXDLOClass();
					IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();
					dataLink = GetDataLink(remoteXDLO);
					if (dataLink != null) {
						dataLink.ServerVersion = value;
						xdlo.Update(remoteXDLO);
					}
				}
			}
		}

		/// <summary>
		/// Tries the connection string built from the given account before falling back to the DBA
		/// and DBO attempts in ServerVersion. This lets a version be found with credentials that
		/// are not yet stored.
		/// </summary>
		private string GetServerVersion(DBAccount dbAccount) {
			if (!String.IsNullOrWhiteSpace(databaseProperties.ServerVersion))
				return databaseProperties.ServerVersion;

			try {
				DbConnection con = UMAPIConnection.CreateAndOpenDbConnection(Provider.BuildConnectionString(databaseProperties, dbAccount) , "", false);
				ServerVersion = con.ServerVersion;
				con.Close();
				return databaseProperties.ServerVersion;
			} catch { }

			return ServerVersion;
		}

		/// <summary>
		/// Lazy: while the version is unknown or no factory matches, the field stays null and the
		/// lookup is retried on the next read.
		/// </summary>
		public DatabaseFactory DatabaseFactory {
			get {
				if (databaseFactory == null) {
					string serverversion = ServerVersion;
					if (serverversion != null) {
						this.databaseFactory = (DatabaseFactory)BLEItemCollection.Find(product.AvailableDatabaseFactories, new FindDatabaseFactory(provider, serverversion));
					}
				}
				return databaseFactory;
			}
			set { databaseFactory = value; }
		}


		/// <summary>
		/// Like DatabaseFactory but detects the version with the given account. When a generic
		/// MSSQL provider resolves to a factory using the SQL Server 2005 native provider, the
		/// Provider setter switches to it and writes it to the remote entry.
		/// </summary>
		public DatabaseFactory GetDatabaseFactory(DBAccount dbAccount) {
			if (databaseFactory == null) {
				string serverversion = GetServerVersion(dbAccount);
				if (serverversion != null) {
					this.databaseFactory = (DatabaseFactory)BLEItemCollection.Find(product.AvailableDatabaseFactories, new FindDatabaseFactory(provider, serverversion));
					if (databaseFactory != null && provider.GetType().Equals(typeof(ProviderMSSQLServer)) && databaseFactory.Provider.GetType().Equals(typeof(ProviderSQLServer2005Native))) {
						Provider = databaseFactory.Provider;
					}
				}
			}
			return databaseFactory;
		}

		/// <summary>
		/// Converts to text and doubles each single quote so the value can sit inside a quoted SQL
		/// literal; null becomes "".
		/// </summary>
		private static string SqlLiteral(object value) {
			string text = Convert.ToString(value);
			return text == null ? "" : text.Replace("'", "''");
		}

		/// <summary>
		/// Returns null when no factory can be found. Otherwise it checks the properties, asks the
		/// factory which model operation is pending, and marks the operation's scripts against the
		/// audit table.
		/// </summary>
		public ModelOperation GetModelOperationToBeExecuted() {
			DatabaseFactory factory = DatabaseFactory;
			ModelOperation modelOperation = null;
			if (factory != null) {
				factory.CheckDatabaseProperties(ConnectionString, databaseProperties);
				modelOperation = factory.CheckModel(ConnectionString, Product.ModelPrefix, InitialCatalog);
				
				if (modelOperation != null && modelOperation.Scripts != null) {
					// The audit query uses the cache's own connection string and client name, not
					// this data link's connection.
					ICSCache xrt_cache = new CCSCacheClass();
					string codClient = xrt_cache.GetEx("", "CS", enRetValueType.enRetValueType_CustomerUnleashedName);
					DbConnection con = UMAPIConnection.CreateAndOpenDbConnection(xrt_cache.GetEx("", "CS", enRetValueType.enRetValueType_ConnectionString), "", false);
					DbCommand comm = con.CreateCommand();
					foreach (Script script in modelOperation.Scripts) {
						script.WasExecuted = false;
						// Only scripts named with the model prefix and an underscore are checked;
						// e.g. prefix "ABC" matches "abc_001.sql" because case is ignored. Other
						// scripts stay WasExecuted false.
						if (script.FileName.StartsWith(Product.ModelPrefix + "_", StringComparison.InvariantCultureIgnoreCase)) {
							// One or more audit rows with status 0 whose description contains the
							// file name mark the script as already executed.
							comm.CommandText = "SELECT COUNT(*) AS CNT FROM UM_AUDIT WHERE EVENTSTATUS = 0 AND SOURCE = '" + SqlLiteral(Product) + "' AND WORKGROUP='" + SqlLiteral(codClient) + "' AND CATEGORY = 'Database' AND DESCRIPTION LIKE '%" + SqlLiteral(script.FileName) + "%'";
							DbDataReader reader = comm.ExecuteReader();
							if (reader.Read()) {
								if (Int32.Parse(reader.GetValue(0).ToString()) > 0) {
									script.WasExecuted = true;
								}
							}
							reader.Close();
						}
					}
					comm.Dispose();
					con.Close();
					con.Dispose();
				}
			}
			return modelOperation;
		}

		public string ModelVersion {
			get {
				return Product.GetModelVersion(ConnectionStringDBO, InitialCatalog);
			}
		}

		/// <summary>
		/// Walks group, link list and entry, returning false as soon as any level is missing.
		/// </summary>
		public bool IsDBO() {
			bool isDBO = false;
			IXDLOCOM remoteXDLO = new CDComXDLOClass().GetRemoteXDLO();
			if (remoteXDLO != null) {
				IDataLinksGroups dataLinksGroups = remoteXDLO.GetDLGroups();
				if (dataLinksGroups != null) {
					IDataLinksGroup dataLinksGroup = dataLinksGroups.Find(((BLEItem)DataLinksGroup).Name.ToString());
					if (dataLinksGroup != null) {
						IDataLinks dataLinks = dataLinksGroup.GetDataLinks();
						if (dataLinks != null) {
							IDataLink dataLink = dataLinks.Find(Name.ToString());
							if (dataLink != null) {
								isDBO = dataLink.IsClientDBO;
							}
						}
					}
				}
			}
			return isDBO;
		}

		/// <summary>
		/// Account keys are built from this item and the name, matching the keys used when accounts
		/// were added.
		/// </summary>
		public BLEItemDBAccount Find(string dbAccountName) {
			CheckIsCollectionInitialized();
			return (BLEItemDBAccount)this[BLEItem.GetKey(this, dbAccountName)];
		}

		/// <summary>
		/// Does nothing unless the DBO and DBA accounts are known. The shared User is temporarily
		/// set to the new account (DBMS) or to an NT account with an empty password; CreateUser
		/// errors are ignored, and the previous User is put back afterwards.
		/// </summary>
		public void AddDatabaseUser(BLEItemDBAccount dbAccount, BLEItemNTAccount ntAccount) {
			DatabaseProperties databaseProperties = DBProperties;
			if (databaseProperties != null && databaseProperties.DBO != null && databaseProperties.DBA != null) {
				DBAccount persistDBUser = databaseProperties.User;
				if (dbAccount.AuthorizationType == enAuthorizationType.DBMS) {
					databaseProperties.User = (DBAccount)dbAccount;
				} else {
					databaseProperties.User = new DBAccount((string)ntAccount.Name, "", enAuthorizationType.NT);
				}
				try {
					DatabaseFactory.CreateUser(databaseProperties, (DBAccount)dbAccount, ntAccount != null ? (string)ntAccount.Name : "");
				} catch {
				}
				databaseProperties.User = persistDBUser;
			}
		}

		/// <summary>
		/// Refreshes DBO, DBA and User from the "dbo", "dba" and "users" accounts, updating
		/// existing objects in place so that anyone holding them sees the new values. Roles without
		/// an account keep their current value.
		/// </summary>
		public DatabaseProperties DBProperties {
			get {
				BLEItemDBAccount bleaccount = Find("dbo");
				if (bleaccount != null) {
					if (databaseProperties.DBO == null)
						databaseProperties.DBO = new DBAccount((string)bleaccount.User, (string)bleaccount.Password, bleaccount.AuthorizationType);
					else {
						databaseProperties.DBO.Name = (string)bleaccount.User;
						databaseProperties.DBO.Password = (string)bleaccount.Password;
						databaseProperties.DBO.AuthorizationType = bleaccount.AuthorizationType;
					}
				}

				bleaccount = Find("dba");
				if (bleaccount != null) {
					if (databaseProperties.DBA == null)
						databaseProperties.DBA = new DBAccount((string)bleaccount.User, (string)bleaccount.Password, bleaccount.AuthorizationType);
					else {
						databaseProperties.DBA.Name = (string)bleaccount.User;
						databaseProperties.DBA.Password = (string)bleaccount.Password;
						databaseProperties.DBA.AuthorizationType = bleaccount.AuthorizationType;
					}
				}

				bleaccount = Find("users");
				if (bleaccount != null) {
					if (databaseProperties.User == null)
						databaseProperties.User = new DBAccount((string)bleaccount.User, (string)bleaccount.Password, bleaccount.AuthorizationType);
					else {
						databaseProperties.User.Name = (string)bleaccount.User;
						databaseProperties.User.Password = (string)bleaccount.Password;
						databaseProperties.User.AuthorizationType = bleaccount.AuthorizationType;
					}
				}

				return databaseProperties;
			}
		}


		/// <summary>
		/// Returns null if either the group or the data link is not found in the remote
		/// configuration.
		/// </summary>
		private IDataLink GetDataLink(IXDLOCOM xdlo) {
			IDataLinksGroup xDLDataLinksGroup = xdlo.GetDLGroups().Find((string)DataLinksGroup.Name);
			if (xDLDataLinksGroup != null) {
				IDataLink xDLDataLink = xDLDataLinksGroup.GetDataLinks().Find((string)Name);
				if (xDLDataLink != null) {
					return xDLDataLink;
				}

			}

			return null;
		}

		/// <summary>
		/// Empty string when the remote entry is missing.
		/// </summary>
		public String DsnName {
			get {
				string val = "";
				IXDLOCOM remoteXDLO = new CDComXDLOClass().GetRemoteXDLO();
				IDataLink dlXDLO = GetDataLink(remoteXDLO);
				if (dlXDLO != null) {
					return dlXDLO.DSN;
				}

				return val;
			}
		}

		[BLEAction(ActionDatabaseUpdateDsnName)]
		[XDLOPermission]
		public void UpdateDatalinkProperties(string dsnName, DatabaseProperties dbProps) {
			CDComXDLO xdlo = new CDComXDLOClass();
			IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();
			IDataLink dataLink = GetDataLink(remoteXDLO);
			if (dataLink != null) {
				dataLink.DSN = dsnName;
				dataLink.ExtraParameters = dbProps.ExtraParameters;
				DatabasePropertiesMSSQL xrtpromssql = dbProps as DatabasePropertiesMSSQL;
				if (xrtpromssql != null) {
					dataLink.IsODBC = xrtpromssql.IsODBCConnection;
					dataLink.IsAvailabilityGroup = xrtpromssql.IsAvailabilityGroup;
					dataLink.ODBCDriver = Provider.ODBCDriver;
				}
				xdlo.Update(remoteXDLO);
			}
		}

		/// <summary>
		/// Updates the remote entry, including the dbo credentials when both sides have a dbo. The
		/// local provider, properties and factory are then replaced even if the entry was not
		/// found, and the factory is given the same properties object.
		/// </summary>
		public void UpdateDatalinkProperties(DatabaseProperties dbProps, Provider provider, DatabaseFactory factory) {
			CDComXDLO xdlo = new CDComXDLOClass();
			IXDLOCOM remoteXDLO = ((IDComXDLO)xdlo).GetRemoteXDLO();
			IDataLink dataLink = GetDataLink(remoteXDLO);
			if (dataLink != null) {
				dataLink.Provider = provider.Name;
				dataLink.ODBCDriver = provider.ODBCDriver;
				dataLink.DataSource = dbProps.Datasource;
				dataLink.InitCatalog = dbProps.InitialCatalog;
				dataLink.ServerVersion = dbProps.ServerVersion;
				IDBAccount dbo = dataLink.GetDBAccounts().Find("dbo");
				if (dbo != null && dbProps.DBO != null) {
					xdlo.DBAccountIncreaseSecurity(dbo);
					dbo.User = dbProps.DBO.Name;
					dbo.Password = dbProps.DBO.Password;
				}
				xdlo.Update(remoteXDLO);
			}
			this.provider = provider;
			this.databaseProperties = dbProps;
			this.databaseFactory = factory;
			if (factory != null)
				factory.DatabaseProperties = dbProps;
		}

		[BLEAction(ActionCheckDatabase)]
		[XDLOPermission]
		public void CheckDatabase() {
		}

		/// <summary>
		/// Any failure, including a null factory, falls back to reporting support.
		/// </summary>
		public Boolean IsNTAuthenticationSupported {
			get {
				try {
					return DatabaseFactory.IsNTAuthenticationSupported;
				} catch { }
				return true;
			}
		}

		public Boolean IsDBMSAuthenticationSupported {
			get {
				try {
					return DatabaseFactory.IsDBMSAuthenticationSupported;
				} catch { }
				return true;
			}
		} 

		/// <summary>
		/// Resolves the factory with the given account so the version can be detected with
		/// credentials still being tested, then lets the factory test the connection.
		/// </summary>
		public void CheckConnection(DBAccount dbAccount) {
			DatabaseFactory factory = GetDatabaseFactory(dbAccount);
			if (factory == null) {
				throw new Exception(ResourceManager.GetString("message.db_factory_failed", true));
			}
			factory.CheckConnection(databaseProperties, dbAccount);
		}

		/// <summary>
		/// Checks through the DBO connection and returns the same properties object, which the
		/// factory may have updated.
		/// </summary>
		public DatabaseProperties CheckDatabaseProperties() {
			if (DatabaseFactory != null) {
				DatabaseFactory.CheckDatabaseProperties(ConnectionStringDBO, databaseProperties);
			}
			return databaseProperties;
		}

		#endregion Public methods

	}
}
