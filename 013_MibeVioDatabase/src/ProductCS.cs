/*
 * Specialises Product for the CS product, whose model prefix is xrt. Its data packages come from
 * the language subfolders of ProductDataCS.ImportDirectory rather than from SQL script folders.
 * Each subfolder yields one ProductDataCS, or a ProductDataCSManual for manual creation, and every
 * operation kind shares one cached list. Its version query falls back to probing a table when the
 * configuration value is blank.
 */
#region Using Directives
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using log4net;
using UMAPILib;
#endregion

namespace MibeVio.Database
{
    public class ProductCS : Product
    {
        public static string  Key
        {
            get
            {
                return FCS_NAME;
            }
        }
        /// <summary>
        /// The cache below is separate from the private fields of the base class. It is keyed only
        /// by the delegate that filled it, not by the operation.
        /// </summary>
        delegate ProductDataCS DelegateNewProductCSDataScript(Product product, string subDirectoryName);
        private ProductData[] arProductData;
        private ProductCS.DelegateNewProductCSDataScript productDataDelegate;
        public ProductCS(): base(FCS_NAME, FCS_MODEL_PREFIX, string.Empty)
        {
        }

        public override   ProductData[] GetAvailableProductData(ModelOperationNone modelOperation)
        {
            return   GetAvailableProductData((ModelOperation) modelOperation, 
                new ProductCS.DelegateNewProductCSDataScript(NewProductCSDataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationCreation modelOperation)
        {
            return   GetAvailableProductData((ModelOperation) modelOperation, 
                new ProductCS.DelegateNewProductCSDataScript(NewProductCSDataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationUpdate modelOperation)
        {
            return   GetAvailableProductData((ModelOperation) modelOperation, 
                new ProductCS.DelegateNewProductCSDataScript(NewProductCSDataScript));
        }

        public override ProductData[] GetAvailableProductData(ModelOperationManualCreation modelOperation)
        {
            return GetAvailableProductData((ModelOperation) modelOperation, 
                new ProductCS.DelegateNewProductCSDataScript(NewProductCSDataScriptManual));
        }

        static ProductDataCS NewProductCSDataScript(Product product, string subDirectoryName)
        {
            return new ProductDataCS(product, subDirectoryName);
        }

        static ProductDataCS NewProductCSDataScriptManual(Product product, string subDirectoryName)
        {
            return new ProductDataCSManual(product, subDirectoryName);
        }

        private ProductData[]   GetAvailableProductData(ModelOperation modelOperation, ProductCS.DelegateNewProductCSDataScript delegateNewProductDataScript)
        {
            // The static Equals accepts the null productDataDelegate of the first call. Switching
            // between plain and manual creation rebuilds the list, while the same delegate reuses
            // it even if the folder contents changed.
            if (arProductData == null || !Equals(productDataDelegate, delegateNewProductDataScript))
            {
                // A missing import folder returns null and leaves any earlier cache in place.
                if (!Directory.Exists(ProductDataCS.ImportDirectory))
                    return null;
                string[] subDirectories = Directory.GetDirectories(ProductDataCS.ImportDirectory, "*");

                // One entry is made per subfolder. With no subfolders the result is an empty
                // array, not null.
                arProductData = new ProductData[subDirectories.GetLength(0)];
                for (int indexDirectory = 0; indexDirectory < subDirectories.GetLength(0); indexDirectory++)
                {
                    // get language only
                    int index = ProductDataCS.ImportDirectory.Length + 1;
                    // The language is the subfolder name after ImportDirectory and its separator;
                    // for example, ...import\FR gives "FR".
                    string language = subDirectories[indexDirectory].Substring(index, subDirectories[indexDirectory].Length - index);
                    arProductData[indexDirectory] = delegateNewProductDataScript(this, language);
                }
                // The delegate is recorded only after the whole list is built.
                productDataDelegate = delegateNewProductDataScript;
            }
            return arProductData;
        }

        public  override   string   ExpectedModelVersion
        {
            get
            {
                return "04.02.00.00";
            }
        }

        public override   string   GetModelVersion(string connectionString, string initialCatalog)
        {
            BLEDatabase.history.DebugFormat("Get version of version XCS");

            string version = "";
            version = base.GetModelVersion(connectionString, initialCatalog);
            // Only a blank result triggers the probe below. An exception from the base query
            // propagates to the caller.
            if (version.Trim().Length == 0)
            {
                try
                {
                    DbDataReader dataReader = UMAPIConnection.CreateAndOpenDbConnection(connectionString, initialCatalog, true).CreateCommand("SELECT COUNT(*) FROM UM_PROD_FUNCTION").ExecuteReader(CommandBehavior.CloseConnection);
                    try
                    {
                        if (dataReader.Read())
                        {
                            version = "00.00.01.09";
                        }
                    }
                    finally
                    {
                        dataReader.Close();
                    }
                }
                catch
                {
                    version = "";
                }
            }

            return version;
        }
    }
}
