/*
 * SQL Server variant of the database properties. It has two default logical units, PRIMARY for
 * data and INDEX for indexes, builds file names from the catalog with .mdf or .ndf, and gives
 * default sizes in MB. IsDatabaseContained is a three-state cache that resets to unknown whenever
 * the catalog changes.
 */
namespace MibeVio.Database
{
	/// <summary>
	/// SQL Server database properties.
	/// </summary>
	public class DatabasePropertiesMSSQL : DatabaseProperties
	{
        public bool? IsDatabaseContained
        {
            get;
            set;
        }

		public DatabasePropertiesMSSQL() : base()
		{
            // Runs after the base constructor has already called Reset.
            IsDatabaseContained = null;
		}

        public const string csPRIMARY = "PRIMARY";
        public const string csINDEX = "INDEX";

		#region logical unit management
        public override string GetDefaultLUInitialSize()
        {
            return "20MB";
        }
        public override string GetDefaultLUFileGrowth()
        {
            return "5MB";
        }
        public override void Reset()
        {
            this.logicalUnits = new LogicalUnit[2];
            this.logicalUnits[0] = new LogicalUnit(this, DATA, csPRIMARY);
            // Type and name both use the inherited INDEX constant.
            this.logicalUnits[1] = new LogicalUnit(this, DatabasePropertiesMSSQL.INDEX, DatabasePropertiesMSSQL.INDEX);
        }



		public override string GetDefaultPhysicalName(LogicalUnit logicalUnit)
		{
			// The test is case-sensitive, but units created through the lookup methods have
			// upper-cased names, so "primary" passed there still matches. Example with catalog
			// Sales: PRIMARY gives Sales.mdf and INDEX gives Sales_INDEX.ndf.
			if (logicalUnit.Name == DatabasePropertiesMSSQL.csPRIMARY)
			{
				return this.InitialCatalog + ".mdf";
			}
			else
			{
				return this.InitialCatalog + "_" + logicalUnit.Name + ".ndf";
			}
		}

		#endregion


        private string collation = "";
        public string Collation
        {
            get { return this.collation; }
            set { this.collation = value; }
        }

        public bool IsODBCConnection
        {
            get;
            set;
        }

        public bool IsAvailabilityGroup
        {
            get;
            set;
        }

        public override string InitialCatalog
        {
            get
            {
                return base.InitialCatalog;
            }
            set
            {
                // Assigning the same catalog keeps the cached containment flag; only a real change
                // resets it to null.
                if (value != base.InitialCatalog)
                {
                    this.IsDatabaseContained = null;
                    base.InitialCatalog = value;
                }
            }
        }
	}
}
