/*
 * Describes one product whose database model this library installs or updates: its name, model
 * prefix and DSN name, the database engines it can target, the data packages shipped for it, and a
 * query for the installed model version. Model operations call the GetAvailableProductData
 * overloads. Each overload picks a scripts-folder kind and a factory delegate, and a shared
 * private worker scans the per-language folders and caches the packages it builds. The cache is
 * three fields that change together: the result array, the folder it came from and the delegate
 * that built it. Subclasses override the overloads and the version query.
 */
#region Using Directives
using System;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using log4net;
using UMAPILib;
using MibeVio.Types;
#endregion

namespace MibeVio.Database
{
	public class Product
	{
		/// <summary>
		/// Logger named after the declaring type, which is resolved by reflection when the type is
		/// initialised.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Builds one data package from a language name and its chosen scripts. Passing it to the
		/// worker lets plain and manual packages share the same scan.
		/// </summary>
		delegate ProductDataScript DelegateNewProductDataScript(Product product, string language, ScriptData[] scripts);
		public const string FCS_NAME = "CS";
		public const string U2_NAME = "U2";
		public const string DWH_NAME = "DWH";
		public const string BCP_NAME = "BCP";
		public const string PDS_NAME = "PDS";
		public const string P5_NAME = "P5";
		public const string NEXT_NAME = "NEXT";
		public const string NFS_NAME = "NFS";

		/// <summary>
		/// Model prefixes are given in lower case. ModelPrefix upper-cases them for file patterns
		/// and SQL.
		/// </summary>
		public const string FCS_MODEL_PREFIX = "xrt";
		public const string U2_MODEL_PREFIX = "un2";    
		public const string DWH_MODEL_PREFIX = "dwh";
		public const string BCP_MODEL_PREFIX = "bcp";
		public const string PDS_MODEL_PREFIX = "pds";
		public const string P5_MODEL_PREFIX = "smp";
		public const string NEXT_MODEL_PREFIX = "next";
		public const string NFS_MODEL_PREFIX = "nfs";

		public const string DWH_DSN_NAME = "XUDWH";
		public const string BCP_DSN_NAME = "P5COM";    
		public const string PDS_DSN_NAME = "P5SIGN";
		/// <summary>
		/// Collection filter that keeps database factories whose IsFactoryAvailable is true. An
		/// element of any other type fails the cast with InvalidCastException.
		/// </summary>
		public class FilterIsFactoryAvailable: CollectionFilter
		{
			#region CollectionFilter Members

			public override bool Match(object o)
			{
				return ((DatabaseFactory)o).IsFactoryAvailable;
			}
			#endregion
		}
		/// <summary>
		/// Cache for the private GetAvailableProductData worker. It is valid only for the folder in
		/// productDataDirectory and the delegate in productDataDelegate.
		/// </summary>
		private ProductData[] arProductData;
		private string productDataDirectory;
		private DelegateNewProductDataScript productDataDelegate;
		/// <summary>
		/// Display text. FriendlyName overwrites it on every read.
		/// </summary>
		private string text = "";
		private string name = "";
		private string modelPrefix = "";
		private string dsnName = "";


		public Product(string name, string ModelPrefix, string dsnName)
		{
			this.name = name;
			text = name;
			modelPrefix = ModelPrefix;
			this.dsnName = dsnName;
		}
		public virtual string Name
		{
			get
			{
				return name;
			}
		}

		public virtual string ModelPrefix
		{
			get
			{
				// Example: the CS product passes "xrt", so this returns "XRT" and data files are
				// searched as XRT_*.sql.
				return modelPrefix.ToUpper();
			}
		}

        public String DsnName
        {
            get
            {
                return this.dsnName;
            }
            set
            {
                this.dsnName = value;
            }
        }

		public virtual string FriendlyName
		{
			get
			{
				// Throws when the resource product.<name> is missing, because exceptionIfFailed is
				// true.
				text = ResourceManager.GetString("product." + name, true);
				return text;
			}
		}

		public string Text
		{
			set
			{
				this.text = value;
			}
		}

		public override string ToString()
		{
			return FriendlyName;
		}

		public DatabaseFactory[] DatabaseFactories
		{
			get
			{
				// A fresh set of factories is created on every read, listed as SQL Server 2008 to
				// 2022 and then Oracle 10 to 19. AvailableDatabaseFactories keeps this order.
				DatabaseFactory[] databaseFactories =
					{
						new DatabaseFactoryMSSQL2008(this, null),
						new DatabaseFactoryMSSQL2012(this, null),
						new DatabaseFactoryMSSQL2014(this,null),
                        new DatabaseFactoryMSSQL2016(this,null),
						new DatabaseFactoryMSSQL2017(this, null),
						new DatabaseFactoryMSSQL2019(this, null),
						new DatabaseFactoryMSSQL2022(this, null),
						new DatabaseFactoryOracle10(this),
						new DatabaseFactoryOracle11(this),
						new DatabaseFactoryOracle12(this),
						new DatabaseFactoryOracle18(this),
						new DatabaseFactoryOracle19(this)
					};

				return databaseFactories;
			}
		}

		public DatabaseFactory[] AvailableDatabaseFactories
		{
			get
			{
				log.DebugFormat("Available Database Factories:");
				ArrayList     arAvailableDatabaseFactories = new ArrayList();
				foreach (DatabaseFactory databaseFactory in DatabaseFactories)
				{
					log.DebugFormat("The database factory '{0}' {1} available",
						databaseFactory.ToString(),
						databaseFactory.IsFactoryAvailable ? "is" : "isn't");

					// Factories that are not available are only logged. For an available factory
					// derived from DatabaseFactoryOracle9 with its DBA test disabled, that fact is
					// written to both the history and the debug log.
					if (databaseFactory.IsFactoryAvailable)
					{
						arAvailableDatabaseFactories.Add(databaseFactory);
						if (databaseFactory is DatabaseFactoryOracle9 
                            && ((DatabaseFactoryOracle9)databaseFactory).IsDBATestDisabled)
						{
							BLEDatabase.history.Info("Oracle DBA role check is disabled");
							log.Info("Oracle DBA role check is disabled");
						}
					}
				}

				DatabaseFactory[] databaseFactories = new DatabaseFactory[arAvailableDatabaseFactories.Count];
				arAvailableDatabaseFactories.CopyTo(databaseFactories);

				return databaseFactories;
			}
		}

		private static ProductDataScript    NewProductDataScript(Product product, string language, ScriptData[] scripts)
		{
			return new ProductDataScript(product, language, scripts);
		}

		private static ProductDataScript NewProductDataScriptManual(Product product, string language, ScriptData[] scripts)
		{
			return new ProductDataScriptManual(product, language, scripts);
		}

		private ProductData[] GetAvailableProductData(ModelOperation modelOperation, string type, DelegateNewProductDataScript delegateNewProductDataScript)
		{
			string scriptsDirectory = type == null ? null : BLEDatabase.DBMSPath + "\\" + modelOperation.DatabaseFactory.ScriptsFolder + "\\" + type + "database\\Datas";
			// Rescans only when the cache is empty or was built for another folder or delegate.
			// Delegates to the same static method compare equal, so repeated calls with a freshly
			// created delegate still hit the cache.
			if (type != null && (arProductData == null || scriptsDirectory != productDataDirectory || !delegateNewProductDataScript.Equals(productDataDelegate)))
			{
				// The cache is cleared and rekeyed before the folder check. A missing folder
				// therefore returns null, and the next call with the same key scans again.
				arProductData = null;
				productDataDirectory = scriptsDirectory;
				productDataDelegate = delegateNewProductDataScript;
				if (!Directory.Exists(scriptsDirectory))
					return null;
				string[] subDirectoriesPath = Directory.GetDirectories(scriptsDirectory, "*");

				ArrayList productDatas = new ArrayList();
				for (int indexDirectory = 0; indexDirectory < subDirectoriesPath.GetLength(0); indexDirectory++)
				{
					string searchPattern = ModelPrefix + "_*.sql";
					string[] arFilePaths = Directory.GetFiles(subDirectoriesPath[indexDirectory], searchPattern);
					if (arFilePaths.GetLength(0) > 0)
					{
						ArrayList arScriptData = new ArrayList();
						foreach(string path in arFilePaths)
						{
							try
							{
								// Files that ScriptData cannot load are skipped without any
								// report.
								arScriptData.Add(new ScriptData(path));
							}
							catch (Exception)
							{
							}
						}

						if (arScriptData.Count > 0)
						{
							// Only the last file after sorting by ScriptComparer is kept. Each
							// language folder therefore contributes at most one package, holding
							// one script.
							arScriptData.Sort(new ScriptComparer());
							ScriptData[] scriptsData = new ScriptData[1];
							// take last as the most updated
							scriptsData[0] = (ScriptData) arScriptData[arScriptData.Count - 1];
							// get language only
							int index = scriptsDirectory.Length + 1;
							// The language is the subfolder name. For example, with
							// scriptsDirectory ...\Datas, the subfolder ...\Datas\EN gives "EN"
							// once the separator is skipped.
							string language = subDirectoriesPath[indexDirectory].Substring(index, subDirectoriesPath[indexDirectory].Length - index);

							productDatas.Add(delegateNewProductDataScript(this, language, scriptsData));
						}
					}
				}
				// When no language folder yields a script, arProductData stays null and callers
				// get null, not an empty array.
				if (productDatas.Count > 0)
				{
					arProductData = new ProductData[productDatas.Count];
					productDatas.CopyTo(arProductData);
				}
			}
			return arProductData;
		}

		/// <summary>
		/// Creation and manual creation both read the "new" folders. They differ only in the
		/// package type their delegate builds.
		/// </summary>
		public virtual ProductData[]    GetAvailableProductData(ModelOperationCreation modelOperation)
		{
			return GetAvailableProductData
				((ModelOperation) modelOperation, 
				"new", 
				new Product.DelegateNewProductDataScript(NewProductDataScript));
		}

		public virtual ProductData[]    GetAvailableProductData(ModelOperationUpdate modelOperation)
		{
			return GetAvailableProductData
				((ModelOperation) modelOperation, 
				"update", 
				new Product.DelegateNewProductDataScript(NewProductDataScript));
		}

		/// <summary>
		/// No scripts-folder kind is given, so this only returns the cache left by an earlier call.
		/// </summary>
		public virtual ProductData[]    GetAvailableProductData(ModelOperationNone modelOperation)
		{
			return GetAvailableProductData
				((ModelOperation) modelOperation, null, 
				new Product.DelegateNewProductDataScript(NewProductDataScript));
		}

		public virtual ProductData[] GetAvailableProductData(ModelOperationManualCreation modelOperation)
		{
			return GetAvailableProductData
				((ModelOperation) modelOperation, 
				"new", 
				new Product.DelegateNewProductDataScript(NewProductDataScriptManual));
		}

		public virtual string ExpectedModelVersion
		{
			get
			{
				return "";
			}
		}

		public virtual string OracleDefaultDBAName
		{
			get
			{
				return "system";
			}
		}

        public virtual string GetModelVersion(string connectionString, string initialCatalog)
        {
            string version = "";
            // Reads the properties column of the configuration rows whose application starts with
            // the prefix. In LIKE, '_' matches any one character, so 'XRT_%' matches XRT followed
            // by at least one more character.
            string sSQL = string.Format("SELECT {0} FROM {1} WHERE {2} LIKE '{3}_%'", 
                Schema.TBL_XL_CONFIGURATION.COL_PROPERTIES, 
                Schema.TBL_XL_CONFIGURATION.Name, 
                Schema.TBL_XL_CONFIGURATION.COL_APPLICATION, 
                this.modelPrefix.ToUpper());

            BLEDatabase.history.DebugFormat("Get version of:{0}", this.modelPrefix);

            // CloseConnection ties the connection to the reader, so closing the reader in finally
            // also closes the connection. Only the first row is read; with no rows the result
            // stays empty.
            DbDataReader dataReader = UMAPIConnection.CreateAndOpenDbConnection(connectionString, initialCatalog, true).CreateCommand(sSQL).ExecuteReader(CommandBehavior.CloseConnection);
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
            return version;
        }


	}
}
