/*
 * Specialises Product for U2, whose model prefix is un2, with sys as the default Oracle DBA
 * account. Its data packages are found by the presence of UN2_umapi37.xml in
 * ProductDataU2.ImportDirectory rather than by script folders, and they are cached per factory
 * delegate. When the configuration query throws, its version query falls back to a DB_VERSION
 * table and rewrites that value into the two-digit, four-part form.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using UMAPILib;
#endregion

namespace MibeVio.Database
{
    public class ProductU2 : Product
    {
        public static string  Key
        {
            get
            {
                return U2_NAME;
            }
        }

        delegate ProductDataU2 DelegateNewProductU2DataScript(Product product, string subDirectoryName);
        private ProductData[] arProductData;
        private DelegateNewProductU2DataScript arProductDataDelegate;
        public ProductU2(): base(U2_NAME, U2_MODEL_PREFIX, string.Empty)
        {
        }

        public override string  OracleDefaultDBAName
        {
            get
            {
                // ProviderOracle adds DBA Privilege=SYSDBA when the account name is sys.
                return "sys";
            }
        }

        public override string   GetModelVersion(string connectionString, string initialCatalog)
        {
            BLEDatabase.history.DebugFormat("Get version of version U2");

            string version = "";
            // Unlike ProductCS, only an exception triggers the fallback here; an empty
            // configuration value is returned as is.
            try
            {
                version = base.GetModelVersion(connectionString, initialCatalog);
            }
            catch
            {
                // The fallback query has no catch of its own, so its exceptions leave this method.
                DbDataReader dataReader = UMAPIConnection.CreateAndOpenDbConnection(connectionString, initialCatalog, true).CreateCommand("SELECT VERSION FROM DB_VERSION").ExecuteReader(CommandBehavior.CloseConnection);
                try
                {
                    if (dataReader.Read())
                    {
                        version = dataReader.GetString(0);
                    }
                }
                finally
                {
                    dataReader.Close();
                }

                int[] arInt = new int[4];

                for (int index = arInt.GetLength(0) - 1; index >= 0; index--)
                {
                    int point = -1;
                    point = version.LastIndexOf('.');
                    if (point != -1)
                    {
                        point ++;
                        string subVersion = version.Substring(point, version.Length - point);
                        arInt[index] = Convert.ToInt32(subVersion);
                        version = version.Substring(0, point - 1);
                    }
                    else
                    {
                        arInt[index] = Convert.ToInt32(version);
                        break;
                    }
                }
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("{0:00}.{1:00}.{2:00}.{3:00}", arInt[0], arInt[1], arInt[2], arInt[3]);
                version = stringBuilder.ToString();
            }
            return version;
        }

        public override ProductData[] GetAvailableProductData(ModelOperationNone modelOperation)
        {
            return GetAvailableProductData((ModelOperation) modelOperation, new ProductU2.DelegateNewProductU2DataScript(NewProductU2DataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationCreation modelOperation)
        {
            return GetAvailableProductData((ModelOperation) modelOperation, new ProductU2.DelegateNewProductU2DataScript(NewProductU2DataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationUpdate modelOperation)
        {
            return GetAvailableProductData((ModelOperation) modelOperation, new ProductU2.DelegateNewProductU2DataScript(NewProductU2DataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationManualCreation modelOperation)
        {
            return GetAvailableProductData((ModelOperation) modelOperation, new ProductU2.DelegateNewProductU2DataScript(NewProductU2DataScriptManual));
        }

        static ProductDataU2 NewProductU2DataScript(Product product, string subDirectoryName)
        {
            return new ProductDataU2(product, subDirectoryName);
        }

        static ProductDataU2 NewProductU2DataScriptManual(Product product, string subDirectoryName)
        {
            return new ProductDataU2Manual(product, subDirectoryName);
        }

        private ProductData[] GetAvailableProductData(ModelOperation modelOperation, ProductU2.DelegateNewProductU2DataScript delegateNewProductDataScript)
        {
            // The list is rebuilt when it is empty or was made by the other delegate. A missing
            // folder returns null before the delegate is stored, leaving both cache fields
            // untouched.
            if (arProductData == null || !delegateNewProductDataScript.Equals(arProductDataDelegate))
            {
                if (!Directory.Exists(ProductDataU2.ImportDirectory))
                    return null;
                arProductDataDelegate = delegateNewProductDataScript;
                // This lists files, not folders, and only UN2_umapi37.xml directly in the folder.
                // The result holds one package when that file is present and is empty otherwise.
                string[] subDirectories = Directory.GetFiles(ProductDataU2.ImportDirectory, "UN2_umapi37.xml");
                arProductData = new ProductData[subDirectories.GetLength(0)];
                for (int indexDirectory = 0; indexDirectory < subDirectories.GetLength(0); indexDirectory++)
                {
                    // U2 packages carry an empty language, so the resource key built by
                    // ProductData.Name ends in a bare dot.
                    arProductData[indexDirectory] = delegateNewProductDataScript(this, "");
                }
            }
            return arProductData;
        }
    }
}
