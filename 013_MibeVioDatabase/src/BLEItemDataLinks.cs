/*
 * Keeps the data links of one data links group and mirrors them from the remote XDLO COM object.
 * GetInstance returns the single instance registered in BLEDatabase for a group, and
 * InitializeCollection fills it by wrapping each remote data link of the group with the same name.
 * Add creates a link on the remote side, wraps and stores it, then commits with Update. Products
 * is a fixed catalogue from which AvailableProducts removes the products that already have a link
 * here, matched by name. AvailableProviders lists the providers a new link can be created with.
 */
using System;
using System.Collections;
using remoteclient;
using MibeVio.Types;
using log4net;

namespace MibeVio.Database
{
    /// <summary>
    /// Summary description for BLEItemDataLinks.
    /// </summary>
    public class BLEItemDataLinks:BLEItemCollection, IBLEItem
    {
        public const string ActionDatabaseAddDataLink       = "AddDatabase";
        public const string ActionDatabaseCreateDatabase    = "DatabaseCreateDatabase";
        
        /// <summary>
        /// Built on the first read of Products and then reused, so every caller sees the same
        /// Product objects.
        /// </summary>
        private static Product[] products;
        public static Product[] Products
        {
            get
            {
                if(products == null)
                {
                    products = new Product[]{new ProductCS(),
                                                 new ProductU2(),
                                                 new Product("DWH","dwh","XUDWH"),
                                                 new Product("BCP","bcp","P5COM"),
                                                 new Product("PDS","pds","P5SIGN"),
                                                 new Product("P5","smp",String.Empty),
                                                 new Product("NEXT","next",String.Empty),
                                                 new Product("NFS","nfs",String.Empty)
                                            };
                    
                }
                return BLEItemDataLinks.products;
            }
        }
        
        /// <summary>
        /// Gives the catalogue products that no data link in this collection carries as its name.
        /// For example, if links named after the first two catalogue products exist, the other six
        /// are returned.
        /// </summary>
        public Product[] AvailableProducts
        {
            get
            {
                Product[] toRet = null;
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                foreach(Product prod in Products)
                {
                    bool isInList = false;
                    foreach(BLEItemDataLink dl in this)
                    {
                        if (dl.Name.Equals(prod.Name))
                        {
                            isInList = true;
                            break;
                        }
                    }
                    if (!isInList)
                    {
                        al.Add(prod);
                    }
                }
                // When every product already has a link, the result is null rather than an empty
                // array, and IsAProductAvailable depends on that null.
                if (al.Count>0)
                {
                    toRet= new Product[al.Count];
                    al.CopyTo((Array)toRet);
                }
                return toRet;
            } 
        }
        
        /// <summary>
        /// Builds new Provider objects on each read, so the returned array can be changed without
        /// touching later results.
        /// </summary>
        public static Provider[] AvailableProviders
        {
            get
            {
                return new Provider[]{new ProviderMSSQLServer(),
                                          new ProviderSQLServer2005Native(),
                                          new ProviderSQLServer2008Native(),
                                          new ProviderSQLServer2012Native(),
                                          new ProviderSQLServer2014Native(),
                                          new ProviderOracle()};
            }
        }
        
        /// <summary>
        /// The key joins the group with this type, so each group gets one data links collection. An
        /// instance found in BLEDatabase is reused, and only a miss creates and registers a new
        /// one.
        /// </summary>
        public static BLEItemDataLinks GetInstance(BLEItemDataLinksGroup dataLinksGroup)
        {
            BLEDatabase database = BLEDatabase.GetInstance();
            BLEItemKey iKey = BLEItem.GetKey(dataLinksGroup,typeof(BLEItemDataLinks));
            
            BLEItemDataLinks toRet = (BLEItemDataLinks)database.GetItem(iKey);
            
            if(toRet == null)
            {
                toRet = new BLEItemDataLinks(iKey,dataLinksGroup);
                database.Register(toRet);
            }
            return toRet;
        }
        
        /// <summary>
        /// Takes the group's name, so lookups on the remote side by Name find this group's data
        /// links.
        /// </summary>
        BLEItemDataLinks(BLEItemKey key,BLEItemDataLinksGroup dataLinksGroup):base(key)
        {
            Name = new BLEItemPropertyString(dataLinksGroup.Name);
            this.dataLinksGroup = dataLinksGroup;
        }
        
        private BLEItemDataLinksGroup dataLinksGroup;
        
        public BLEItemDataLinksGroup DataLinksGroup
        {
            get
            {
                return this.dataLinksGroup;
            }
        }
        
        /// <summary>
        /// A group that the remote object does not know leaves the collection empty but still
        /// counts as initialized.
        /// </summary>
        protected override bool InitializeCollection()
        {
            CDComXDLO comXDLO = new CDComXDLOClass();
            IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
            IDataLinksGroup dataLinksGroup =  xdlocom.GetDLGroups().Find(this.dataLinksGroup.Name);
            
            if (dataLinksGroup != null)
            {
                IDataLinks dataLinks = dataLinksGroup.GetDataLinks();
                
                // The remote collection is indexed from 1 to Count inclusive.
                for(int i=1;i<=dataLinks.Count;i++)
                {
                    IDataLink iDataLink = dataLinks[i];
                    // Each link goes through DataLinkIncreaseSecurity before it is wrapped, as
                    // links created in Add do.
                    comXDLO.DataLinkIncreaseSecurity(iDataLink);
                    
                    AddItem(iDataLink);
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps a remote link through BLEItemDataLink.GetInstance and stores it only when the
        /// wrapper is not null. The wrapper is returned either way.
        /// </summary>
        private BLEItemDataLink AddItem(IDataLink dataLink)
        {
            BLEItemDataLink toRet = BLEItemDataLink.GetInstance(this,dataLink);
            if (toRet != null)
            {
                base.AddItem(toRet);
            }
            return toRet;
        }

        /// <summary>
        /// Creates a data link named after the product, so a group holds at most one link per
        /// product. The name check runs against BLEDatabase before any remote call, and it throws
        /// _DataLinkAlreadyExists on a repeat.
        /// </summary>
        [BLEAction(ActionDatabaseAddDataLink)]
        [XDLOPermissionAttribute()]
        public BLEItemDataLink Add(
            Product product,
            Provider provider,
            DatabaseProperties databaseProperties)
        {
            BLEItemDataLink toRet = null;

            BLEDatabase database = BLEDatabase.GetInstance();            
            // Loads the existing links first, so they are registered and the duplicate check below
            // can see them.
            CheckIsCollectionInitialized();
            if (database.Contains(BLEItem.GetKey(this, product.Name)))
            {
                throw new BLEDatabaseException(__BLEDatabaseExceptions._DataLinkAlreadyExists);
            }
            CDComXDLO comXDLO = new CDComXDLOClass();
            IXDLOCOM xdlocom = comXDLO.GetRemoteXDLO();
            IDataLinksGroup iDataLinksGroup = xdlocom.GetDLGroups().Find(Name);

            if (iDataLinksGroup != null)
            {
                IDataLinks iDataLinks = iDataLinksGroup.GetDataLinks();
                comXDLO.DataLinksIncreaseSecurity(iDataLinks);
                
                BLEDatabase.history.InfoFormat("New DataLinks {0} in Workgroup {1}",product.Name,Name);
                
                IDataLink iDataLink;
                // The remote link is created with the product name, the provider name, the data
                // source and the initial catalog, and then gets the product's DSN and the server
                // version.
                iDataLink = iDataLinks.AddNew(product.Name,provider.Name,databaseProperties.Datasource,databaseProperties.InitialCatalog);
                iDataLink.DSN = product.DsnName;
                iDataLink.ServerVersion = databaseProperties.ServerVersion;

                // ODBC driver, ODBC flag and availability group are set only for MSSQL properties.
                // Other property types leave them at their remote defaults.
                DatabasePropertiesMSSQL dpMSSQL = databaseProperties as DatabasePropertiesMSSQL;
                if (dpMSSQL != null)
                {
                    iDataLink.ODBCDriver = provider.ODBCDriver;
                    iDataLink.IsODBC = dpMSSQL.IsODBCConnection;
                    iDataLink.IsAvailabilityGroup = dpMSSQL.IsAvailabilityGroup;
                }
                comXDLO.DataLinkIncreaseSecurity(iDataLink);
                
                toRet = BLEItemDataLink.GetInstance(this,iDataLink.Name,provider,databaseProperties);
                AddItem(toRet);
            }
            // Update is called whether or not the group was found. When it was not found, nothing
            // is added and null is returned.
            comXDLO.Update(xdlocom);
            return toRet;
        }
        
        public void CreateDatabase(Product product,string dataSource,string initCatalog)
        {

        }
        
        /// <summary>
        /// The key is built from this collection and the link name. Callers such as XCSConnString
        /// treat a null result as no link with that name.
        /// </summary>
        public BLEItemDataLink Find(string name)
        {
            BLEItemKey iKey = BLEItem.GetKey(this,name);
            return (BLEItemDataLink)GetItem(iKey);
        }
    }
}
