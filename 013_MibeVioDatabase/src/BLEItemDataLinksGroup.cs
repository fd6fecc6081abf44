/*
 * Represents one workgroup (data links group) and owns two child collections: its NT accounts and
 * its data links. GetInstance keeps one registered instance per group name in BLEDatabase, and the
 * constructor creates both children, which register themselves under this group. Remove and Rename
 * change the group on the remote XDLO object, commit with Update and keep the local registry in
 * step. UMAPIUsers and CheckDatabase query the databases behind the group's links.
 * IsConfiguredForUser decides from the two child collections whether a given NT account can work
 * with this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using remoteclient;
using MibeVio.Types;
using System.Data;
using UMAPILib;
using static UMAPILib.Schema;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;


namespace MibeVio.Database
{
	/// <summary>
	/// Summary description for BLEItemDataLinksGroup.
	/// </summary>
	public class BLEItemDataLinksGroup:BLEItemCollection, IBLEItem
	{
        /// <summary>
        /// Condition for the delete action. It is true for any group other than the logged user's
        /// own group, and in database admin mode it is true for every group. The item must be a
        /// BLEItemDataLinksGroup, or the cast throws.
        /// </summary>
        public class IsNotMyBLEItemDataLinksGroup : IBLEActionCondition
        {
            public IsNotMyBLEItemDataLinksGroup() { }

            public bool Check(IBLEItem item)
            {
                BLEItemDataLinksGroup iDataLinksGroup = (BLEItemDataLinksGroup)item;
                BLEDatabase database = BLEDatabase.GetInstance();
                BLEItemDataLinksGroup loggedUserDataLinks = database.DataLinksGroups.GetLoggedUserDataLinksGroup();
                return iDataLinksGroup != loggedUserDataLinks || database.isDBAdminMode;
            }
        }

		public const string ActionDatabaseDeleteDataLinksGroup		= "DatabaseDeleteDataLinksGroup";
        public const string ActionDatabaseRenameDataLinksGroup      = "DatabaseRenameDataLinksGroup";
        public const string ActionCheckDatabases                    = "CheckDatabases";

        private BLEItemNTAccounts ntAccounts;
        private BLEItemDataLinks dataLinks;

        public event ReferenceRemovedHandler ReferenceRemoved;
		
		/// <summary>
		/// Groups are keyed by name alone. Rename therefore has to move the key with ChangeKey, or
		/// later lookups by the new name would miss.
		/// </summary>
		public static BLEItemDataLinksGroup GetInstance(string name)
		{
		    BLEDatabase database = BLEDatabase.GetInstance();
			BLEItemKey iKey = BLEItem.GetKey(name);
            BLEItemDataLinksGroup toRet = (BLEItemDataLinksGroup)database.GetItem(iKey);
			
			if(toRet == null)
			{
				toRet = new BLEItemDataLinksGroup(iKey,name);
				database.Register(toRet);
			}
			return toRet;
		}

        private BLEItemDataLinksGroup(BLEItemKey key, string name)
            : base(key)
		{
			Name = new BLEItemPropertyString(name);
            // Both children are created through their GetInstance methods, so they register in
            // BLEDatabase keyed by this group, and they are also added as items of this
            // collection.
            this.AddItem(ntAccounts = BLEItemNTAccounts.GetInstance(this));
            this.AddItem(dataLinks = BLEItemDataLinks.GetInstance(this));
		}

        public BLEItemNTAccounts NTAccounts
        {
            get
            {
                return this.ntAccounts;
            }
        }

        public BLEItemDataLinks DataLinks
        {
            get
            {
                return this.dataLinks;
            }
        }

        /// <summary>
        /// Taken from the data link named "CS". An empty string when there is no such link, and
        /// UMAPIUsers then skips its query.
        /// </summary>
        public string XCSConnString
        {
            get
            {
                BLEItemDataLink xcsDB = dataLinks.Find("CS");
                if (xcsDB != null)
                    return xcsDB.ConnectionString;
                return "";
            }
        }

        public string XCSInitialCatalog
        {
            get
            {
                BLEItemDataLink xcsDB = dataLinks.Find("CS");
                if (xcsDB != null)
                    return xcsDB.InitialCatalog;
                return "";
            }
        }

        /// <summary>
        /// Reads every user code from the users table of the "CS" database, ordered by user code.
        /// The third argument asks for the catalog only when one is set. Any exception is
        /// swallowed, so the result holds the codes read before the failure, or none at all.
        /// </summary>
        public string[] UMAPIUsers
        {
            get
            {
                System.Collections.ArrayList users = new System.Collections.ArrayList();
                System.Data.Common.DbConnection dbCon = null;
                try
                {
                    string cs = this.XCSConnString;
                    string catalog = this.XCSInitialCatalog;
                    if (cs.Length > 0)
                    {
                        dbCon = UMAPIConnection.CreateAndOpenDbConnection(cs, catalog, !string.IsNullOrEmpty(catalog));
                        string sqlUsers = " SELECT ";
                        sqlUsers += TBL_UMAPI_USERS.COL_USER_CODE;
                        sqlUsers += " FROM ";
                        sqlUsers += TBL_UMAPI_USERS.Name;
                        sqlUsers += " ORDER BY ";
                        sqlUsers += TBL_UMAPI_USERS.COL_USER_CODE;
                        DataTable tot = new DataTable("dtUsers");

                        UMAPIExtensions.CreateDataAdapter(dbCon, sqlUsers).Fill(tot);

                        foreach (DataRow drUser in tot.Rows)
                        {
                            users.Add(drUser[TBL_UMAPI_USERS.COL_USER_CODE].ToString());
                        }
                    }
                }
                catch { }
                finally
                {
                    // The connection is closed only if it reached the Open state.
                    if (dbCon != null && (dbCon.State == System.Data.ConnectionState.Open))
                    {
                        dbCon.Close();
                    }
                }
                string[] toRet = new string[users.Count];
                users.CopyTo(toRet);
                return toRet;
            }
        }
		
		[BLEAction(ActionDatabaseDeleteDataLinksGroup,typeof(IsNotMyBLEItemDataLinksGroup))]
        [XDLOPermissionAttribute()]
		public void Remove()
		{
			// The remote group is removed and the local item deleted before Update commits the
			// change. If the remote removal throws, the local item stays.
			CDComXDLOClass comXDLO = new CDComXDLOClass();
			IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();

            BLEDatabase bleDatabase = BLEDatabase.GetInstance();
            xdlocom.GetDLGroups().Remove(Name);
            base.Delete();
            comXDLO.Update(xdlocom);
		}
		
		[BLEAction("AddUser")]
        [XDLOPermissionAttribute()]
		public BLEItemNTAccount AddNTAccount(string name,Boolean access)
		{
			return ntAccounts.Add(name,access);
		}

        /// <summary>
        /// Unlike the action overload, this one passes the group name and an NT group flag to the
        /// accounts collection.
        /// </summary>
        public BLEItemNTAccount AddNTAccount(string name, Boolean access, Boolean ntgroup)
        {
            return ntAccounts.Add(name, access, Name, ntgroup);
        }
	
		[BLEAction(ActionDatabaseRenameDataLinksGroup)]
        [XDLOPermissionAttribute()]
		public void Rename(string newName)
		{
		    BLEDatabase database = BLEDatabase.GetInstance();
		    // Throws when any item is already registered under the new name's key, which includes
		    // other groups.
		    if (database.Contains(BLEItem.GetKey(newName)))
			{
				throw new BLEDatabaseException(__BLEDatabaseExceptions._DataLinksGroupAlreadyExists);
			}
		    
			CDComXDLOClass comXDLO = new CDComXDLOClass();
			IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
			// The remote rename is committed first. The local key and the displayed name change
			// only if the remote steps succeed.
			xdlocom.GetDLGroups().Rename(Name,newName);
			comXDLO.Update(xdlocom);
			
			database.ChangeKey(Key,BLEItem.GetKey(newName));
			Name.Text = newName;
		}
		
		[BLEAction(ActionCheckDatabases)]
        [XDLOPermissionAttribute()]
		public void CheckDatabases()
        {
        }

        /// <summary>
        /// Checks that the product's data model is installed and at the expected version. Server
        /// and database name come from the cache for the product name.
        /// </summary>
        public void CheckDatabase(Product product)
        {
            remoteclient.CCSCacheClass cachedCS = new CCSCacheClass();
            string sqlServer = cachedCS.GetEx("",product.Name,enRetValueType.enCSDatabaseServer);
            string dbName = cachedCS.GetEx("", product.Name, enRetValueType.enCSDatabase);
            try
            {
                System.Data.Common.DbConnection dbconnection = UMAPIConnection.CreateAndOpenDbConnection(sqlServer, dbName, true);
                // The prefix is upper-cased, single quotes are doubled, and "_%" is appended. For
                // a prefix "abc" this gives LIKE 'ABC_%'. In LIKE the underscore also matches any
                // single character.
                string query = String.Format("SELECT PROPERTIES FROM {0} WHERE APPLICATION LIKE '{1}'"
                    , TBL_XL_CONFIGURATION.Name, product.ModelPrefix.ToUpper().Replace("'", "''") + "_%");
                // CloseConnection means closing the reader also closes the connection. Only the
                // first row's PROPERTIES value is read.
                System.Data.Common.DbDataReader dataReader = UMAPIExtensions.CreateCommand(dbconnection, query).ExecuteReader(CommandBehavior.CloseConnection);
                string currentModelVersion = null;
                
                if (dataReader.Read())
                {
                    currentModelVersion = dataReader.GetString(0);
                }
                dataReader.Close();

                if (currentModelVersion == null)
                {
                    BLEDatabase.history.InfoFormat("The model {0} isn't installed", product.ModelPrefix);
                    throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseNotValid,new object[]{product.FriendlyName});
                }
                else
                {
                    BLEDatabase.history.InfoFormat("Model Current Version:{0}, Expected Version:{1}",currentModelVersion,product.ExpectedModelVersion);
                    // Versions are compared without regard to case, so "v1" and "V1" match. The
                    // error carries the product name, the application version, both model versions
                    // and a newline for its message.
                    if ((new System.Collections.CaseInsensitiveComparer()).Compare(currentModelVersion, product.ExpectedModelVersion) != 0)
                    {
                        throw new BLEDatabaseException(__BLEDatabaseExceptions._DatabaseNotUpToDate,
                            new object[] { product.FriendlyName
                        ,Application.ProductVersion
                        ,currentModelVersion
                        ,product.ExpectedModelVersion
                        ,"\n"
                        });
                    }
                }
            }
            catch(System.Data.Common.DbException)
            {
                throw;
            }
        }

	    /// <summary>
	    /// False when the group has no data links. True when the account is a member of this
	    /// group's NT accounts. Otherwise every data link must hold a DB account whose Find locates
	    /// the account name. For example, with two links where only the first has such an account,
	    /// the result is false.
	    /// </summary>
	    public bool IsConfiguredForUser(BLEItemNTAccount _nta)
	    {
	        if(dataLinks.Count==0)
            {
                // databases no instalada
                return false;
            }
	        if (this.NTAccounts.Contains(_nta.Key))
	        {
	            return true;
	        }
	        foreach(BLEItemDataLink dl in dataLinks)
            {
                if (dl.Count == 0)
                {
                    // Si unDL no tiene usuarios sobre ella entonces es como cuando no podría chekearse la base (con DL no instaladas)
                    // puede que esto no alcanze para cubrirse de un escenario de error.
                    // error detectado cuando se quita un DL ya instalado
                    return false;
                }
                bool hasUser = false;
                foreach (BLEItemDBAccount dba in dl)
                {
                    if (dba.Find(_nta.Name.ToString()) != null)
                    {
                        hasUser = true;
                        break;
                    }
                }
                if(!hasUser)
                {
                    // databases instalada sin acceso del usuario
                    return false;
                }
            }
            return true;
	    }

        /// <summary>
        /// Passes the removed reference to the subscribers of ReferenceRemoved, if there are any.
        /// </summary>
        public void ProcessReferenceRemoved(BLEItemReference _ref)
        {
            if (this.ReferenceRemoved != null)
                this.ReferenceRemoved(_ref);
        }
    }
}
