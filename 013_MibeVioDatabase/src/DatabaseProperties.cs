/*
 * Describes a target database: server, catalog, connection details, the three role accounts and
 * the logical storage units (data, index, temp) with their sizing. Accounts can be reached through
 * DBA, DBO and User, or by role key through GetUser, and the setters keep both views pointing at
 * the same object. Logical units live in an array that subclasses fill in Reset, which the
 * constructor calls last. Lookups by name or type can append a new unit on a miss. Each
 * LogicalUnit keeps a reference to its owner, so its physical name and sizes fall back to the
 * owner's overridable defaults.
 */
using System;
using System.Collections;

namespace MibeVio.Database
{
	public class DatabaseProperties
	{
		#region constants

        public const string DATA = "DATA";
        public const string INDEX = "INDEX";
        public const string TEMP = "TEMP";

		/// <summary>
		/// Replaced rather than resized in place: adding a unit builds a new array one element
		/// longer.
		/// </summary>
		protected LogicalUnit[] logicalUnits;
		#endregion
		#region constructors

		private DBAccount dba;
		private DBAccount dbo;
		private DBAccount user;
		/// <summary>
		/// Maps the role keys "dba", "dbo" and "users" to the account objects; keys compare
		/// case-sensitively, as Hashtable does by default.
		/// </summary>
		private Hashtable htUser;
        private string description;

        /// <summary>
        /// Used whenever a logical unit has no explicit initial size; subclasses override it to
        /// change the unit suffix.
        /// </summary>
        public virtual string GetDefaultLUInitialSize()
        {
            return "20M";
        }
        public virtual string GetDefaultLUFileGrowth()
        {
            return "5M";
        }
        public DatabaseProperties()
        {
            // The default DBA has empty credentials with integrated security and is flagged as
            // DBA; DBO and user get fixed default names with SQL Server authentication.
            this.dba = new DBAccount("", "", remoteclient.enAuthorizationType.clSecure) { IsDBA = true };
            this.dbo = new DBAccount("XRTDBO", "CHANGE_ME", remoteclient.enAuthorizationType.clSQLServer);
            this.user = new DBAccount("XRTUSERS", "", remoteclient.enAuthorizationType.clSQLServer);
		
            htUser = new Hashtable();
            htUser[DBAccount.DBO] = this.dbo;
            htUser[DBAccount.DBA] = this.dba;
            htUser[DBAccount.User] = this.user;
            // Reset is virtual and runs at the end of this base constructor, before any subclass
            // constructor body, so overrides must not rely on fields that a subclass sets in its
            // constructor.
            this.Reset();

		}

        public virtual void Reset()
        {
        }

        private string scenario = "Default";
        /// <summary>
        /// The scenario to use to create the database
        /// </summary>
        public string Scenario
        {
            get { return this.scenario; }
            set { this.scenario = value; }
        }

        public override string ToString()
        {
            return this.Scenario;
        }
        #endregion

        #region general

        private string datasource;
        public string Datasource
        {
            get{return this.datasource;}
            set{this.datasource = value;}
        }

        private string connectionString;
        public string ConnectionString
        {
            get { return this.connectionString; }
            set { this.connectionString = value; }
        }

        protected string initialCatalog;
        public virtual string InitialCatalog
        {
            get{return this.initialCatalog;}
            set{this.initialCatalog = value;}
        }

        public string ExtraParameters
        {
            get;
            set;
        }

        public string ServerVersion
        {
            get;
            set;
        }

		#endregion

		#region accounts

		public DBAccount DBA
		{
			get{return this.dba;}
			set
			{
				// A null assignment is ignored, so this setter never makes DBA null.
				if (value!=null)
				{
					this.dba=value;
					// Whatever account is assigned is marked as DBA and becomes the "dba" entry
					// returned by GetUser.
					this.dba.IsDBA = true;
					this.htUser[DBAccount.DBA]=this.dba;
				}
			}
		}

		public DBAccount DBO
		{
			get{return this.dbo;}
			set
			{
				if (value!=null)
				{
					this.dbo=value;
					this.htUser[DBAccount.DBO]=this.dbo;
				}
			}
		}

		public DBAccount User
		{
			get{return this.user;}
			set
			{
				if (value!=null)
				{
					this.user=value;
					this.htUser[DBAccount.User]=this.user;
				}
			}
		}
		#endregion
		#region logical unit management

		public LogicalUnit[] LogicalUnits
		{
			get
			{
				return this.logicalUnits;
			}
		}



		/// <summary>
		/// Get a logical unit by its name
		/// If the logical unit is not yet defined it is defaulted if defaultType is not null
		/// </summary>
		/// <param name="name"></param>
		/// <param name="defaultType"></param>
		public LogicalUnit GetLogicalUnitByName(string name, string defaultType = null)
		{
			// The name match ignores case, using CaseInsensitiveComparer with the current culture.
			foreach(LogicalUnit logicalUnit in this.logicalUnits)
			{
				if (new CaseInsensitiveComparer().Compare(name, logicalUnit.Name)==0)
				{
					return logicalUnit;
				}
			}
			LogicalUnit logicalUnitToReturn = null;
			// On a miss, a new unit is appended only when defaultType is given; otherwise the
			// result is null and the array is unchanged. Example: with units PRIMARY and INDEX,
			// GetLogicalUnitByName("log", "data") adds a third unit with type DATA and name LOG
			// and returns it.
			if (defaultType!=null)
			{
				ArrayList arrLogicalUnits = new ArrayList(this.logicalUnits);
				// Type and name are stored upper-cased, so later case-sensitive comparisons, such
				// as the PRIMARY test in the SQL Server subclass, still match.
				logicalUnitToReturn = new LogicalUnit(this, defaultType!=null ? defaultType.ToUpper() : "", name.ToUpper());
				arrLogicalUnits.Add(logicalUnitToReturn);
				this.logicalUnits = new LogicalUnit[arrLogicalUnits.Count];
				arrLogicalUnits.CopyTo(this.logicalUnits);
			}
			return logicalUnitToReturn;
		}


		/// <summary>
		/// Get a logical unit by its type
		/// The type is the key
		/// If the logical unit is not yet defined it is defaulted if defaultName is not null
		/// </summary>
		/// <param name="type"></param>
		/// <param name="defaultName"></param>
        public LogicalUnit GetLogicalUnit(string type, string defaultName)
        {
            return this.GetLogicalUnitByType(type, defaultName);
        }
		/// <summary>
		/// Works like GetLogicalUnitByName but is keyed on Type. The first unit whose type matches
		/// wins, and on a miss a unit named defaultName is appended when defaultName is given.
		/// Example: GetLogicalUnitByType("temp", "tmp") on the SQL Server defaults adds type TEMP
		/// with name TMP.
		/// </summary>
		public LogicalUnit GetLogicalUnitByType(string type, string defaultName = null)
		{
			foreach(LogicalUnit logicalUnit in this.logicalUnits)
			{
				if (new CaseInsensitiveComparer().Compare(type, logicalUnit.Type)==0)
				{
					return logicalUnit;
				}
			}
			LogicalUnit logicalUnitToReturn = null;
			if (defaultName!=null)
			{
				ArrayList arrLogicalUnits = new ArrayList(this.logicalUnits);
				logicalUnitToReturn = new LogicalUnit(this,  type.ToUpper(), defaultName!=null ? defaultName.ToUpper() : "");
				arrLogicalUnits.Add(logicalUnitToReturn);
				this.logicalUnits = new LogicalUnit[arrLogicalUnits.Count];
				arrLogicalUnits.CopyTo(this.logicalUnits);
			}
			return logicalUnitToReturn;
		}

		/// <summary>
		/// Get a logical unit by its index
		/// </summary>
		/// <param name="i"></param>
		public LogicalUnit GetLogicalUnitByIndex(int i)
		{
			// An index outside the array throws IndexOutOfRangeException.
			return(this.logicalUnits[i]);
		}

		/// <summary>
		/// Base rule: the physical name equals the logical name; subclasses add the catalog and a
		/// file extension.
		/// </summary>
		public virtual string GetDefaultPhysicalName(LogicalUnit logicalUnit)
		{
			return logicalUnit.Name;
		}

		/// <summary>
		/// Get a user by its type "dba" "dbo" "users"
		/// </summary>
		/// <param name="type"></param>
		public DBAccount GetUser(string type)
		{
			// Returns null for a key not in the table, including a differently cased key such as
			// "DBO".
			return (DBAccount)this.htUser[type];
		}



		#endregion

        /// <summary>
        /// Marks the LogicalUnit properties that LogicalUnitAttributes collects.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class LogicalUnitAttribute : Attribute
        {
            public LogicalUnitAttribute()
            {
            }
        }
        /// <summary>
        /// One storage unit: Type is fixed at construction, while the other settings can be edited.
        /// </summary>
        public class LogicalUnit
        {

            private string type;
            public string Type
            {
                get { return this.type; }
            }

            private string name;
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }
            private string location = "";
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string Location
            {
                get { return this.location; }
                set
                {
                    // A trailing backslash is added unless the value is null or empty, starts with
                    // '+' or already ends with one. Example: "D:\Data" becomes "D:\Data\", while
                    // "+DG" and "D:\Data\" are kept as given.
                    if (value != null && value.Length > 0 && value[0] != '+' && value[value.Length - 1] != '\\')
                    {
                        this.location = value + @"\";
                    }
                    else
                    {
                        this.location = value;
                    }
                }
            }

            private bool updatable = true;
            public bool Updatable
            {
                get { return this.updatable; }
                set { this.updatable = value; }
            }

            private string physicalName;
            private DatabaseProperties databaseProperties;
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public virtual string Physical_Name
            {
                get
                {
                    // The name is derived lazily from the owner once InitialCatalog is non-blank,
                    // and the result is cached in the field. Changing the catalog later therefore
                    // leaves an already derived name unchanged; setting an empty string forces the
                    // name to be derived again.
                    if ((this.physicalName == null) || ("" == this.physicalName))
                    {
                        // Until the catalog is set, the getter returns null or the empty string.
                        if (this.databaseProperties.InitialCatalog != null && this.databaseProperties.InitialCatalog.Trim().Length > 0) this.physicalName = this.databaseProperties.GetDefaultPhysicalName(this);
                    }
                    return this.physicalName;
                }
                set { this.physicalName = value; }
            }

            private string initialSize;
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string Initial_Size
            {
                // Unlike Physical_Name, this default is not cached: it is read from the owner on
                // every access until a value is set.
                get { return this.initialSize == null ? this.databaseProperties.GetDefaultLUInitialSize() : this.initialSize; }
                set { this.initialSize = value; }
            }

            private string fileGrowth;
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string File_Growth
            {
                get { return this.fileGrowth == null ? this.databaseProperties.GetDefaultLUFileGrowth() : this.fileGrowth; }
                set { this.fileGrowth = value; }
            }

            /// <summary>
            /// Fixed defaults, independent of the owner's subclass.
            /// </summary>
            private string maxSize = "UNLIMITED";
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string Max_Size
            {
                get { return this.maxSize; }
                set { this.maxSize = value; }
            }

            private string logging = "LOGGING";
            [MibeVio.Database.DatabaseProperties.LogicalUnitAttribute]
            public string Logging
            {
                get { return this.logging; }
                set { this.logging = value; }
            }

            public LogicalUnit(DatabaseProperties databaseProperties, string type, string name)
            {
                this.databaseProperties = databaseProperties;
                this.type = type;
                this.Name = name;
            }



            /// <summary>
            /// Uses reflection on the unit's runtime type to collect the public members that carry
            /// LogicalUnitAttribute. For this class those are Name, Location, Physical_Name,
            /// Initial_Size, File_Growth, Max_Size and Logging, in the order GetMembers yields
            /// them; Type and Updatable are left out.
            /// </summary>
            public static System.Reflection.MemberInfo[] LogicalUnitAttributes(LogicalUnit o)
            {
                ArrayList aMemberInfo = new ArrayList();

                System.Reflection.MemberInfo[] allProperties = o.GetType().GetMembers();
                foreach (System.Reflection.MemberInfo memberInfo in allProperties)
                {
                    object[] customAttributes = memberInfo.GetCustomAttributes(false);
                    if (customAttributes.Length > 0)
                    {
                        foreach (object customAttribute in customAttributes)
                        {
                            // Only the exact attribute type counts; a subclass of
                            // LogicalUnitAttribute would not match.
                            if (customAttribute.GetType().Equals(typeof(MibeVio.Database.DatabaseProperties.LogicalUnitAttribute)))
                            {
                                aMemberInfo.Add(memberInfo);
                            }
                        }
                    }
                }
                System.Reflection.MemberInfo[] rResult = new System.Reflection.MemberInfo[aMemberInfo.Count];
                aMemberInfo.CopyTo(rResult);
                return rResult;
            }

        }


    }
}
