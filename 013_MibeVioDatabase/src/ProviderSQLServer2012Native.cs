/*
 * SQL Server Native Client 11 provider SQLNCLI11. Its connection string adds
 * MultiSubnetFailover=Yes for availability groups, and the later SQL Server providers derive from
 * it.
 */
#region Using directives
#endregion

namespace MibeVio.Database
{
    public class ProviderSQLServer2012Native : ProviderMSSQLServer
    {
        public ProviderSQLServer2012Native()
        {
        }

        public override string Name
        {
            get
            {
                return "SQLNCLI11";
            }
        }

        public override string FriendlyName
        {
            get
            {
                return "Microsoft SQL Server 2012";
            }
        }

        public override string ODBCDriver
        {
            get
            {
                return "SQL Server Native Client 11.0";
            }
        }

        // MultiSubnetFailover is only added for availability groups
        public override string BuildConnectionString(DatabaseProperties databaseProperties, DBAccount dbAccount)
        {
            // Properties of any other type give null here and so never get the flag.
            DatabasePropertiesMSSQL databasePropertiesMSSQL = databaseProperties as DatabasePropertiesMSSQL;

            bool isAvailabilityGroupMSSQL = (databasePropertiesMSSQL != null) && databasePropertiesMSSQL.IsAvailabilityGroup;

            string connectionString = base.BuildConnectionString(databaseProperties, dbAccount);

            if(!isAvailabilityGroupMSSQL)
            {
                return connectionString;
            }

            // The flag goes after any extra parameters, as in ...Integrated
            // Security=SSPI;MultiSubnetFailover=Yes;
            return string.Format("{0}MultiSubnetFailover=Yes;", connectionString);
        }
    }
}
