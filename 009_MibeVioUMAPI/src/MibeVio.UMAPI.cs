/*
 * Exposes UMAPI audit records and permission trees as pooled BLE items. The audit base class
 * reads, counts, exports and deletes rows of the audit table, filtered by a category clause chosen
 * from auditType, which each of the three subclasses sets in its private constructor. Connection
 * settings come lazily from the remoteclient cache and are kept per instance. Permission items
 * mirror UMAPIPermission objects for either a profile or a user and build their children on
 * demand. After a grant, revoke or validate they refresh themselves, their ancestors and matching
 * user items, so StateChanged fires wherever a status changed.
 */
using System;
using System.Data;
using System.Data.Common;

using MibeVio.Types;

using UMAPILib;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// Holds the shared audit queries; every query filters by GetAuditQueryCondition, so a subclass
    /// only has to set auditType to choose its category.
    /// </summary>
    public class BLEItemUMAPIAudit : BLEItem
    {

        /// <summary>
        /// Set by each subclass constructor to its Type; the empty default falls through to the
        /// Application/Logon/Logoff clause.
        /// </summary>
        protected string auditType = "";

        public string AuditType
        {
            get
            {
                return auditType;
            }
        }

        protected BLEItemUMAPIAudit(BLEItemKey key)
            : base(key)
        {
        }

        /// <summary>
        /// Overridden by subclasses to reload Events and raise StateChanged; the base does nothing.
        /// </summary>
        public virtual void Refresh()
        {
        }

        /// <summary>
        /// Null means not yet fetched; once GetEx returns a non-null value it is reused for the
        /// life of this item, so a later change in the cache is not seen.
        /// </summary>
        private string connectionString = null;

        public String ConnectionString
        {
            get
            {
                if (connectionString == null)
                {
                    // read the current connectionstring directly from the cache
                    remoteclient.ICSCache tmpCache = new remoteclient.CCSCacheClass();
                    // Same "CS" entry as InitialCatalog, but RVT_VALUE selects the value rather
                    // than the initial catalog.
                    connectionString =
                        tmpCache.GetEx("", "CS", remoteclient.enRetValueType.RVT_VALUE);
                }
                return connectionString;
            }
        }

        /// <summary>
        /// Cached the same way as connectionString, from the same entry with a different return
        /// type.
        /// </summary>
        private string initialCatalog = null;

        public String InitialCatalog
        {
            get
            {
                if (initialCatalog == null)
                {
                    // read the current initial catalog directly from the cache
                    remoteclient.ICSCache tmpCache = new remoteclient.CCSCacheClass();
                    initialCatalog =
                        tmpCache.GetEx("", "CS", remoteclient.enRetValueType.RVT_INITIAL_CATALOG);
                }
                return initialCatalog;
            }
        }

        /// <summary>
        /// Builds the comparison that follows upper(category) in every query. Example: auditType
        /// "System" gives " ='SYSTEM' ", "Database" gives " ='DATABASE' ", and "Users" or any other
        /// value gives " in('APPLICATION','LOGON','LOGOFF') ". Values are upper-cased because the
        /// column side is wrapped in upper().
        /// </summary>
        private string GetAuditQueryCondition()
        {
            string sql = "";
            switch (auditType)
            {
                case BLEItemUMAPISystemAudit.Type:
                    sql = string.Format(" ='{0}' ", BLEItemUMAPISystemAudit.Type.ToUpper());
                    break;
                case BLEItemUMAPIDatabaseAudit.Type:
                    sql = string.Format(" ='{0}' ", BLEItemUMAPIDatabaseAudit.Type.ToUpper());
                    break;
                default:
                    sql = string.Format(" in('{0}','{1}','{2}') ", "Application".ToUpper(), "Logon".ToUpper(), "Logoff".ToUpper());
                    break;
            }

            return sql;
        }

        /// <summary>
        /// Reads every audit row of this category, ordered by date/time, into a fresh table on each
        /// access; the result is not kept by this item.
        /// </summary>
        public DataTable Events
        {
            get
            {
                DbConnection conn = null;
                try
                {
                    conn = UMAPIConnection.CreateAndOpenDbConnection(
                        ConnectionString, InitialCatalog, true);
                    DataSet ds = new DataSet("umapi");
                    DbDataAdapter adapter = UMAPIExtensions.CreateDataAdapter(conn,
                        "select * from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                        + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition()
                        + " order by " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME);
                    // FillSchema runs first so the table gets the source columns' types and keys
                    // before rows are loaded.
                    adapter.FillSchema(ds, SchemaType.Source, "UM_AUDIT");
                    adapter.Fill(ds, "UM_AUDIT");
                    // Closed early on success; the finally block only closes again if an exception
                    // left it open.
                    conn.Close();

                    return ds.Tables["UM_AUDIT"];
                }
                catch (Exception e)
                {
                    throw e;
                }
                finally
                {
                    if (conn != null && conn.State == ConnectionState.Open)
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Counts rows of this category with date/time strictly before date; rows exactly at date
        /// are not counted.
        /// </summary>
        public int GetCountOlderThan(DateTime date)
        {
            DbConnection conn = null;
            try
            {
                conn = UMAPIConnection.CreateAndOpenDbConnection(
                    ConnectionString, InitialCatalog, true);
                DataTable dt = new DataTable("dtAudit");

                // count(*) is wrapped in the schema's null function with 0 and read back through
                // its CNT alias.
                string sql = "select " + UMAPILib.Schema.FCT_ISNULL("") + "(count(*),0) CNT from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                    + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition() +
                    " and " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME + "<" + UMAPILib.Schema.SQLDate(date, "");
                DbDataAdapter adapter = UMAPIExtensions.CreateDataAdapter(conn, sql);
                adapter.Fill(dt);
                conn.Close();
                // An aggregate with no grouping always returns one row, so Rows[0] exists.
                return int.Parse(dt.Rows[0]["CNT"].ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Writes audit rows older than olderThan, plus their event-data rows, to an XML file with
        /// inline schema; it returns false and writes nothing when both sets are empty. Example:
        /// AuditType "System" names the DataSet "SystemAuditDataSet", with tables
        /// "SystemAuditEntry" and "SystemAuditEventEntry".
        /// </summary>
        public bool ExportOlderThan(string fileName, DateTime olderThan)
        {
            DbConnection conn = null;
            try
            {
                conn = UMAPIConnection.CreateAndOpenDbConnection(
                    ConnectionString, InitialCatalog, true);
                DataSet ds = new DataSet(AuditType + "AuditDataSet");
                DataTable dt = new DataTable(AuditType + "AuditEntry");

                string sql = "select * from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                    + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition() +
                        " and " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME + "<" + UMAPILib.Schema.SQLDate(olderThan, "");
                DbDataAdapter adapter = UMAPIExtensions.CreateDataAdapter(conn, sql);
                adapter.Fill(dt);

                DataTable dte = new DataTable(AuditType + "AuditEventEntry");

                // Event data is selected by audit ID through a subquery with the same category and
                // date filter, so it matches exactly the rows fetched above.
                sql = "select * from " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.Name
                    + " where " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_AUDIT_ID
                    + " in (select " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_ID +
                    " from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                    + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition() +
                     " and " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME + "<" + UMAPILib.Schema.SQLDate(olderThan, "") + ")";
                adapter = UMAPIExtensions.CreateDataAdapter(conn, sql);
                adapter.Fill(dte);

                // Closed before merging because the merge and the file write only touch the
                // in-memory tables.
                conn.Close();
                // Merging adds both tables to ds, so WriteXml emits them under the one DataSet
                // element.
                ds.Merge(dt);
                ds.Merge(dte);
                if (0 < dt.Rows.Count || 0 < dte.Rows.Count)
                {
                    ds.WriteXml(fileName, XmlWriteMode.WriteSchema);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Deletes old rows of this category and returns the combined row count of both deletes.
        /// </summary>
        public int DeleteOlderThan(DateTime olderThan)
        {
            DbConnection conn = null;
            try
            {
                conn = UMAPIConnection.CreateAndOpenDbConnection(
                    ConnectionString, InitialCatalog, true);

                // Child event data is deleted first because its subquery finds IDs in the audit
                // table; deleting audit rows first would leave the event data unmatched and in
                // place.
                string sql = "delete from " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.Name
                    + " where " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_AUDIT_ID
                    + " in (select " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_ID +
                    " from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                    + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition() +
                     " and " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME + "<" + UMAPILib.Schema.SQLDate(olderThan, "") + ")";
                DbCommand comm = UMAPIExtensions.CreateCommand(conn, sql);
                int cd1 = comm.ExecuteNonQuery();
                // Only audit rows of this category older than olderThan are removed; other
                // categories in the same table are left.
                sql = "delete from " + UMAPILib.Schema.TBL_AUDIT_TABLE.Name
                    + " where upper(" + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_CATEGORY + ") " + GetAuditQueryCondition() +
                     " and " + UMAPILib.Schema.TBL_AUDIT_TABLE.COL_DATETIME + "<" + UMAPILib.Schema.SQLDate(olderThan, "");
                comm = UMAPIExtensions.CreateCommand(conn, sql);
                // Example: 3 event-data rows and 5 audit rows deleted returns 8.
                int cd2 = cd1 + comm.ExecuteNonQuery();
                conn.Close();
                return cd2;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Loads the script details stored for one audit ID and returns null when no event-data row
        /// exists. Only the first row is used, and no category filter is applied, so the ID is
        /// looked up regardless of auditType.
        /// </summary>
        public UMAPIAuditData GetAuditData(int ID)
        {
            UMAPIAuditData auditData = new UMAPIAuditData();
            DbConnection Connection = null;
            try
            {

                Connection = UMAPIConnection.CreateAndOpenDbConnection(
                    ConnectionString, InitialCatalog, true);
                DataTable dtAuditEntryData = new DataTable(AuditType + "AuditEntryData");

                string sql =
                    "SELECT * FROM " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.Name
                    + " WHERE " + UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_AUDIT_ID
                    + " = " + ID;

                DbDataAdapter adapter = UMAPIExtensions.CreateDataAdapter(Connection, sql);
                adapter.Fill(dtAuditEntryData);

                if (0 < dtAuditEntryData.Rows.Count)
                {
                    auditData.scriptName = dtAuditEntryData.Rows[0][UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_SCRIPT_NAME].ToString();
                    auditData.script = dtAuditEntryData.Rows[0][UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_SCRIPT_SOURCE].ToString();
                    auditData.scriptLog = dtAuditEntryData.Rows[0][UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_SCRIPT_LOG].ToString();
                    auditData.scriptInterpreter = dtAuditEntryData.Rows[0][UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_SCRIPT_INTERPRETER].ToString();
                    auditData.serverInfo = dtAuditEntryData.Rows[0][UMAPILib.Schema.TBL_AUDIT_EVENT_DATA.COL_SERVER_INFO].ToString();
                }
                else
                {
                    // Returning from inside try still runs finally, which closes the connection.
                    return null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if( Connection != null && Connection.State == ConnectionState.Open)
                {
                    Connection.Close();
                }
            }
            return auditData;
        }

        /// <summary>
        /// Plain holder for the event-data columns; fields default to empty strings, and ToString
        /// of a DBNull column also yields an empty string.
        /// </summary>
        public class UMAPIAuditData
        {
            public string script = "";
            public string scriptName = "";
            public string scriptLog = "";
            public string scriptInterpreter = "";
            public string serverInfo = "";
        }
    }

    /// <summary>
    /// Audit item for user events; its Type "Users" matches no case in GetAuditQueryCondition, so
    /// it reads the Application, Logon and Logoff categories.
    /// </summary>
    public class BLEItemUMAPIUsersAudit : BLEItemUMAPIAudit
    {
        public const string ActionRefresh = "UsersAuditRefresh";
        public const string ActionEraseOld = "UMAPIEraseOldUsersAudit";
        /// <summary>
        /// Hides any inherited Type and is the value copied into auditType.
        /// </summary>
        public new const string Type = "Users";

        public event StateChangedHandler StateChanged;

        /// <summary>
        /// One instance per class: the pool is looked up by a key derived from the type, and only
        /// on a miss is a new item created and registered, so later calls return the same object.
        /// </summary>
        public static BLEItemUMAPIUsersAudit GetInstance()
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIUsersAudit));
            BLEItemUMAPIUsersAudit item = (BLEItemUMAPIUsersAudit)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIUsersAudit(key);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPIUsersAudit(BLEItemKey key)
            : base(key)
        {
            auditType = Type;
        }

        /// <summary>
        /// Reads Events and discards the table, so a query failure surfaces as an exception before
        /// StateChanged is raised.
        /// </summary>
        [BLEAction(ActionRefresh)]
        public override void Refresh()
        {
            DataTable tmp = Events;
            if (null != StateChanged) StateChanged(this);
        }

        [BLEAction(ActionEraseOld)]
        public void EraseOld()
        {
        }

    }

    /// <summary>
    /// Audit item for the "System" category, matched by an equality test on SYSTEM.
    /// </summary>
    public class BLEItemUMAPISystemAudit : BLEItemUMAPIAudit
    {
        public const string ActionRefresh = "SystemAuditRefresh";
        public const string ActionEraseOld = "UMAPIEraseOldSystemAudit";
        public new const string Type = "System";

        public event StateChangedHandler StateChanged;

        public static BLEItemUMAPISystemAudit GetInstance()
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPISystemAudit));
            BLEItemUMAPISystemAudit item = (BLEItemUMAPISystemAudit)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPISystemAudit(key);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPISystemAudit(BLEItemKey key)
            : base(key)
        {
            auditType = Type;
        }

        /// <summary>
        /// Same refresh as the other audit items: the query runs before listeners are notified.
        /// </summary>
        [BLEAction(ActionRefresh)]
        public override void Refresh()
        {
            DataTable tmp = Events;
            if (null != StateChanged) StateChanged(this);
        }

        [BLEAction(ActionEraseOld)]
        public void EraseOld()
        {
        }

    }

    /// <summary>
    /// Audit item for the "Database" category, matched by an equality test on DATABASE.
    /// </summary>
    public class BLEItemUMAPIDatabaseAudit : BLEItemUMAPIAudit
    {
        public const string ActionRefresh = "DatabaseAuditRefresh";
        public const string ActionEraseOld = "UMAPIEraseOldDatabaseAudit";
        public new const string Type = "Database";

        public event StateChangedHandler StateChanged;

        public static BLEItemUMAPIDatabaseAudit GetInstance()
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIDatabaseAudit));
            BLEItemUMAPIDatabaseAudit item = (BLEItemUMAPIDatabaseAudit)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIDatabaseAudit(key);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPIDatabaseAudit(BLEItemKey key)
            : base(key)
        {
            auditType = Type;
        }

        [BLEAction(ActionRefresh)]
        public override void Refresh()
        {
            DataTable tmp = Events;
            if (null != StateChanged) StateChanged(this);
        }

        [BLEAction(ActionEraseOld)]
        public void EraseOld()
        {
        }

    }

    /// <summary>
    /// Tree node for one UMAPI permission, seen either through a profile or through a user; only
    /// one of profile and user is set, by whichever constructor was used, and that choice decides
    /// the key suffix and how children are created.
    /// </summary>
    public class BLEItemUMAPIPermission : BLEItemCollection, IComparable, IBLEItem
    {
        public const string ActionUMAPIGrantPermission = "UMAPIGrantPermission";
        public const string ActionUMAPIRevokePermission = "UMAPIRevokePermission";
        public const string ActionUMAPIValidatePermission = "UMAPIValidatePermission";

        private UMAPIProfile profile;
        private UMAPIUser user;
        private BLEItemUMAPIPermission parent;
        private UMAPIPermission permission;
        private Boolean isNode;

        public event StateChangedHandler StateChanged;

        /// <summary>
        /// The key ends in the given name and the function code, so the profile form (code +
        /// ".prof") and the user form (code + ".usr") of the same function are separate pooled
        /// items. Example: profile code "ADM" and function 42 give a key ending ".ADM.prof.42".
        /// </summary>
        public static BLEItemKey GetKey(string profile_name, int function_code)
        {
            return new BLEItemKey(typeof(BLEItemUMAPIPermission).GetType().FullName
                + "." + profile_name + "." + function_code);
        }

        /// <summary>
        /// Returns the pooled item if the key is already registered; parent and permission are then
        /// ignored, so the first caller fixes the item's parent.
        /// </summary>
        public static BLEItemUMAPIPermission GetInstance(UMAPIProfile profile,
            BLEItemUMAPIPermission parent, UMAPIPermission permission)
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(profile.Code + ".prof", permission.FunctionCode);
            BLEItemUMAPIPermission item = (BLEItemUMAPIPermission)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIPermission(key, profile, parent, permission);
                pool.Register(item);
            }
            return item;
        }

        /// <summary>
        /// The -1 cast is overwritten in both constructors by the permission's status; the field
        /// then holds the last status that Refresh compared against.
        /// </summary>
        private UmapiEnums.UmapiPermissionStatusEnum status = (UmapiEnums.UmapiPermissionStatusEnum)(-1);

        private BLEItemUMAPIPermission(BLEItemKey key, UMAPIProfile profile,
            BLEItemUMAPIPermission parent, UMAPIPermission permission)
            : base(key)
        {
            this.profile = profile;
            this.parent = parent;
            this.permission = permission;
            this.status = this.permission.Status;
            this.Name = new BLEItemPropertyString(this.permission.Description);
            isNode = permission.IsNode;
        }


        public static BLEItemUMAPIPermission GetInstance(UMAPIUser user,
            BLEItemUMAPIPermission parent, UMAPIPermission permission)
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(user.Code + ".usr", permission.FunctionCode);
            BLEItemUMAPIPermission item = (BLEItemUMAPIPermission)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIPermission(key, user, parent, permission);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPIPermission(BLEItemKey key, UMAPIUser user,
            BLEItemUMAPIPermission parent, UMAPIPermission permission)
            : base(key)
        {
            this.user = user;
            this.parent = parent;
            this.permission = permission;
            this.status = this.permission.Status;
            this.Name = new BLEItemPropertyString(this.permission.Description);
            isNode = permission.IsNode;
        }

        /// <summary>
        /// Status as an int, or 0 when no permission is attached.
        /// </summary>
        public int State
        {
            get
            {
                int state = 0;
                if (permission != null)
                    state = (int)permission.Status;
                return state;
            }
        }

        public int DisplayOrder
        {
            get
            {
                return permission.DisplayOrder;
            }
        }

        /// <summary>
        /// Loads children lazily from the permission's sub-permissions and gives each this item as
        /// parent, so CheckState can walk upward. Children come from the pool, keyed like this
        /// item, and items is then sorted with CompareTo.
        /// </summary>
        protected override Boolean InitializeCollection()
        {
            if (permission != null)
            {
                UMAPIPermissions permissions = (UMAPIPermissions)permission.Permissions;
                int n = permissions.Count;
                if (n != 0)
                {
                    int i = 0;
                    for (i = 0; i < n; i++)
                    {
                        if (profile != null)
                        {
                            this.AddItem(GetInstance(profile, this, (UMAPIPermission)permissions[i]));
                        }
                        else if (user != null)
                        {
                            this.AddItem(GetInstance(user, this, (UMAPIPermission)permissions[i]));
                        }
                    }
                    items.Sort();
                }
            }
            return true;
        }

        /// <summary>
        /// Orders by DisplayOrder; any other object compares as equal. Example: 3 against 7 gives
        /// -4, so the first sorts before the second.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is BLEItemUMAPIPermission == false)
                return 0;
            return DisplayOrder - ((BLEItemUMAPIPermission)obj).DisplayOrder;
        }

        /// <summary>
        /// The hash follows the function code, so a profile item and a user item for the same
        /// function share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.FunctionCode;
        }

        public int FunctionCode
        {
            get
            {
                return this.permission.FunctionCode;
            }
        }

        /// <summary>
        /// Looks up a direct sub-permission by its function code as a string key; returns null when
        /// no permission is attached.
        /// </summary>
        public UMAPIPermission GetPermission(long function)
        {
            if (this.permission == null)
                return null;
            UMAPIPermissions permissions = (UMAPIPermissions)this.permission.Permissions;
            string szFunction = function.ToString();
            return (UMAPIPermission)permissions[szFunction];
        }

        /// <summary>
        /// Reloads the underlying permission and raises StateChanged only when its status differs
        /// from the cached one, then stores the new status so the next Refresh compares against it.
        /// </summary>
        public void Refresh()
        {
            if (this.permission != null)
            {
                this.permission.Refresh();
                if (status != this.permission.Status && StateChanged != null)
                    StateChanged(this);
                status = (UmapiEnums.UmapiPermissionStatusEnum)this.State;
            }
        }

        public BLEItemUMAPIPermission Parent
        {
            get
            {
                return this.parent;
            }
        }

        public Boolean IsNode
        {
            get
            {
                return this.isNode;
            }
        }

        /// <summary>
        /// Propagates a change. It refreshes this item and its loaded descendants, then each
        /// ancestor up to the root, and for a profile item also the same function under each user
        /// holding that profile.
        /// </summary>
        public void CheckState()
        {
            this._CheckState();
            //Refresh parents
            BLEItemUMAPIPermission parent = this.parent;
            while (parent != null)
            {
                parent.Refresh();
                parent = parent.Parent;
            }

            //Refresh users that have this profile
            if (this.profile != null)
            {
                // User items are looked up only in the pool, by the user's Name plus ".usr", so
                // users whose permission trees were never built are skipped.
                foreach (BLEItemUMAPIUser buser in BLEItemUMAPIUsers.GetUsersOfProfile(this.profile.Code, this.profile.ProfileKind))
                {
                    BLEUMAPI pool = BLEUMAPI.GetInstance();
                    BLEItemKey refreshKey = GetKey((string)buser.Name + ".usr", this.permission.FunctionCode);
                    BLEItemUMAPIPermission bPermission = (BLEItemUMAPIPermission)pool.GetItem(refreshKey);
                    if (bPermission != null)
                    {
                        // This user-side item has no profile, so its CheckState stops after its
                        // own ancestors and does not fan out again.
                        bPermission.CheckState();
                    }
                    else
                    {
                        // When the user has no item for this function, the nearest ancestor
                        // function the user does have is checked instead, which reaches a user
                        // tree loaded only down to a higher node.
                        parent = this.parent;
                        while (parent != null)
                        {
                            refreshKey = GetKey((string)buser.Name + ".usr", parent.permission.FunctionCode);
                            bPermission = (BLEItemUMAPIPermission)pool.GetItem(refreshKey);
                            if (bPermission != null)
                            {
                                bPermission.CheckState();
                                break;
                            }
                            parent = parent.Parent;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes this item and recurses only into children already loaded, so a state check
        /// never forces a collection to be built.
        /// </summary>
        private void _CheckState()
        {
            this.Refresh();
            if (this.IsCollectionInitialized)
            {
                foreach (BLEItemUMAPIPermission perm in this)
                {
                    perm._CheckState();
                }
            }
        }

        /// <summary>
        /// The status is cached before GrantEx, so the Refresh inside CheckState compares against
        /// the pre-grant value and raises StateChanged if it changed.
        /// </summary>
        [BLEAction(ActionUMAPIGrantPermission)]
        [UMAPIPermissionAttribute(10013)]
        public void Grant()
        {
            this.status = permission.Status;
            this.permission.GrantEx();
            this.CheckState();
        }

        /// <summary>
        /// Same order as Grant: cache the status, call RevokeEx, then propagate.
        /// </summary>
        [BLEAction(ActionUMAPIRevokePermission)]
        [UMAPIPermissionAttribute(10015)]
        public void Revoke()
        {
            this.status = permission.Status;
            this.permission.RevokeEx();
            this.CheckState();
        }

        /// <summary>
        /// Same order as Grant: cache the status, call ValidateEx, then propagate.
        /// </summary>
        [BLEAction(ActionUMAPIValidatePermission)]
        [UMAPIPermissionAttribute(10014)]
        public void Validate()
        {
            this.status = permission.Status;
            this.permission.ValidateEx();
            this.CheckState();
        }

        /// <summary>
        /// Re-raises a child's StateChanged with this item as the sender.
        /// </summary>
        void composite_StateChanged(IBLEItem item)
        {
            if (this.StateChanged != null)
            {
                this.StateChanged(this);
            }
        }

        /// <summary>
        /// The explicit IBLEItem.Deleted forwards subscriptions to the base class event.
        /// </summary>
        event DeletedHandler IBLEItem.Deleted
        {
            add { base.Deleted += value; }
            remove { base.Deleted -= value; }
        }
    }

    /// <summary>
    /// Top-level permission list for one profile or one user; its items are created with a null
    /// parent and so form the roots of the trees.
    /// </summary>
    public class BLEItemUMAPIPermissions : BLEItemCollection
    {

        private UMAPIProfile profile;
        private UMAPIUser user;

        /// <summary>
        /// For a BLE user item the list is taken from that user's Permissions property rather than
        /// from the pool.
        /// </summary>
        public static BLEItemUMAPIPermissions GetInstance(BLEItemUMAPIUser user)
        {
            return user.Permissions;
        }

        /// <summary>
        /// Pooled per profile code plus ".prof", the same suffix the permission items use.
        /// </summary>
        public static BLEItemUMAPIPermissions GetInstance(UMAPIProfile profile)
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIPermissions), profile.Code + ".prof");
            BLEItemUMAPIPermissions item = (BLEItemUMAPIPermissions)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIPermissions(key, profile);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPIPermissions(BLEItemKey key, UMAPIProfile profile)
            : base(key)
        {
            this.profile = profile;
        }

        public static BLEItemUMAPIPermissions GetInstance(UMAPIUser user)
        {
            BLEUMAPI pool = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIPermissions), user.Code + ".usr");
            BLEItemUMAPIPermissions item = (BLEItemUMAPIPermissions)pool.GetItem(key);
            if (item == null)
            {
                item = new BLEItemUMAPIPermissions(key, user);
                pool.Register(item);
            }
            return item;
        }

        private BLEItemUMAPIPermissions(BLEItemKey key, UMAPIUser user)
            : base(key)
        {
            this.user = user;
        }

        /// <summary>
        /// Always reports the fixed name "Permissions", built anew on each read.
        /// </summary>
        public override BLEItemPropertyString Name
        {
            get
            {
                return new BLEItemPropertyString("Permissions");
            }
        }

        /// <summary>
        /// Adds a pooled root item for each permission of the profile or, if there is no profile,
        /// of the user; if neither is set the collection stays empty but still reports success.
        /// </summary>
        protected override Boolean InitializeCollection()
        {
            try
            {
                if (this.profile != null)
                {
                    UMAPIPermissions permissions = (UMAPIPermissions)((IUMAPIProfile)this.profile).Permissions;
                    for (int i = 0; i < permissions.Count; i++)
                    {
                        UMAPIPermission permission = (UMAPIPermission)permissions[i];
                        this.AddItem(BLEItemUMAPIPermission.GetInstance(this.profile, null, permission));
                    }
                }
                else if (this.user != null)
                {
                    UMAPIPermissions permissions = (UMAPIPermissions)((IUMAPIUser)this.user).Permissions;
                    for (int i = 0; i < permissions.Count; i++)
                    {
                        UMAPIPermission permission = (UMAPIPermission)permissions[i];
                        this.AddItem(BLEItemUMAPIPermission.GetInstance(this.user, null, permission));
                    }
                }
                // Roots are sorted here; children are sorted separately in each item's
                // InitializeCollection.
                this.SortItems();
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Linear search over the root items only, after forcing them to load; a function code that
        /// exists only deeper in a tree returns null.
        /// </summary>
        public BLEItemUMAPIPermission GetBLEItemUMAPIPermission(long function)
        {
            this.CheckIsCollectionInitialized();
            foreach (BLEItemUMAPIPermission perm in this)
            {
                if (function == perm.FunctionCode)
                    return (BLEItemUMAPIPermission)perm;
            }
            return null;
        }
    }
}
