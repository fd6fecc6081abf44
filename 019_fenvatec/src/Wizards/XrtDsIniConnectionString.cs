/*
 * One connection string of a legacy xrt_ds.ini file: a section named after the product, with the
 * OLE DB keys of the data source and the version of its server:
 *   [CS]
 *   Provider=SQLOLEDB
 *   ServerVersion=10.50
 *   Data Source=server
 *   Initial Catalog=database
 *   User ID=login
 *   Password=password
 * The product and database factory are those of the data links service for these names.
 */
using System.Collections;
using MibeVio.Database;
using MibeVio.Types;

namespace fenvatec
{
	public class XrtDsIniConnectionString
	{
		private string name;
		private Hashtable values;
		private Product product;
		private DatabaseFactory databaseFactory;

		public XrtDsIniConnectionString(string productName, Hashtable values)
		{
			this.name = productName;
			this.values = values;
			this.product = (Product)BLEItemCollection.Find(BLEItemDataLinks.Products, new FindByName(productName));
			if (this.product != null && this["Provider"] != null)
			{
				this.databaseFactory = (DatabaseFactory)BLEItemCollection.Find(this.product.AvailableDatabaseFactories, new FindDatabaseFactory(this["Provider"], this["ServerVersion"] ?? ""));
			}
		}

		private string this[string key]
		{
			get { return (string)values[key.ToUpper()]; }
		}

		public string Name { get { return name; } }

		public Product Product { get { return product; } }

		public DatabaseFactory DatabaseFactory { get { return databaseFactory; } }

		public string DataSource { get { return this["Data Source"] ?? ""; } }

		public string InitialCatalog { get { return this["Initial Catalog"] ?? ""; } }

		public string User { get { return this["User ID"] ?? ""; } }

		public string Password { get { return this["Password"] ?? ""; } }
	}
}
