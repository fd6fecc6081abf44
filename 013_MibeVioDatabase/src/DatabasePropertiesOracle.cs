/*
 * Oracle variant of the database properties, with three default logical units: USERS for data,
 * INDX for index, and TEMP. Physical names are built from the catalog and the unit name, with a
 * .dbf extension except when storage is ASM.
 */
namespace MibeVio.Database
{
	/// <summary>
	/// Oracle database properties.
	/// </summary>
	public class DatabasePropertiesOracle : DatabaseProperties
	{
        public DatabasePropertiesOracle() : base()
        {
        }

        /// <summary>
        /// Defines the Oracle environment
        /// </summary>
        private string oracleHome="";
        public string OracleHome
        {
            get{return this.oracleHome;}
            set{this.oracleHome = value;}
        }

		private bool isASM = false;
		public bool IsASM
		{
            get
            {
                return this.isASM;
            }
            set
            {
                this.isASM = value;
            }
		}
        public override void Reset()
        {
            this.logicalUnits = new LogicalUnit[3];
            this.logicalUnits[0] = new LogicalUnit(this, DatabaseProperties.DATA, "USERS");
            this.logicalUnits[1] = new LogicalUnit(this, DatabaseProperties.INDEX, "INDX");
            this.logicalUnits[2] = new LogicalUnit(this, DatabaseProperties.TEMP, DatabaseProperties.TEMP);
        }
        public override string GetDefaultPhysicalName(LogicalUnit logicalUnit)
        {
			// Read when a unit's physical name is first derived; because LogicalUnit caches that
			// name, changing IsASM later only affects units not yet derived. Example with catalog
			// Sales: USERS gives Sales_USERS.dbf, or Sales_USERS under ASM.
			if (isASM)
			{
				return this.InitialCatalog + "_" + logicalUnit.Name;
			}
			else
			{
				return this.InitialCatalog + "_" + logicalUnit.Name + ".dbf";
			}
        }
	}
}
