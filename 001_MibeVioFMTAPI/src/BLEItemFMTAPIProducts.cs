/*
 * Keeps a registered, cached collection of FMT products and offers add, import and export actions
 * against the FMT runtime. GetInstance returns the single item stored in the BLEFMTAPI container
 * under the type's key, creating and registering it on first use. The constructor fills the
 * collection by enumerating products over a COM connection opened as ADMIN. The methods that talk
 * to FMT open their own ADMIN connection and disconnect when done. AddProduct and Reload keep the
 * cached list in step with FMT, by adding the new item or by re-enumerating after DeleteItems.
 */
using CFFMTMODLib;
using System.Runtime.InteropServices;
using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    /// <summary>
    /// BLE item that represents the FMT API products.
    /// </summary>
    public class BLEItemFMTAPIProducts : BLEItemCollection, IBLEItem
    {
        public const string ActionFMTAPIAddProduct = "FMTAPIAddProduct";
        public const string ActionFMTAPIImport = "FMTAPIImport";
        public const string ActionFMTAPIExport = "FMTAPIExport";

        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFMTAPIProducts).FullName);
        }

        /// <summary>
        /// Lookup-or-create: a later call finds the item the first call registered, so the
        /// constructor, and with it the initial FMT enumeration, runs only when nothing is
        /// registered under the key yet.
        /// </summary>
        public static BLEItemFMTAPIProducts GetInstance()
        {
            BLEFMTAPI container = BLEFMTAPI.GetInstance();
            BLEItemKey key = GetKey();
            BLEItemFMTAPIProducts item = (BLEItemFMTAPIProducts)container.GetItem(key);
            if (item == null)
            {
                item = new BLEItemFMTAPIProducts(key);
                container.Register(item);
            }
            return item;
        }

        private BLEItemFMTAPIProducts(BLEItemKey key): base(key)
        {
            LoadItems();
        }

        private void LoadItems()
        {
            // Get FMT connector 
            CFFmtRun IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");

            // Enumerate the products
            ProductDescr descr = new ProductDescrClass();
            // A positive result is a list handle with descr filled for the first product. The loop
            // refills the same descr through FMTListGetNext until it returns anything other than
            // 1, and the handle is closed only when it was opened.
            int hFmtRC = IFmtRun.FMTProductGetFirst(hFmtConnect, descr);
            long FmtRequest = 0;
            if (hFmtRC > 0)
            {
                do
                {
                    // The product named ADMIN is left out, so it never appears in this collection.
                    if ("ADMIN" != descr.Name)
                    {
                        BLEItemFMTAPIProduct product = BLEItemFMTAPIProduct.GetInstance(descr.ID, descr.OriginID, descr.Name, descr.Comment);
                        this.AddItem(product);
                    }
                    FmtRequest = IFmtRun.FMTListGetNext(hFmtRC, descr);
                } while (1 == FmtRequest);
                IFmtRun.FMTListClose(hFmtRC);
            }

            IFmtRun.FMTDisconnect(hFmtConnect);
        }

        public void Reload()
        {
            // Clearing first means that afterwards the collection holds only what FMT reports now.
            this.DeleteItems();
            LoadItems();
        }

        [BLEAction(BLEItemFMTAPIProducts.ActionFMTAPIAddProduct), UMAPIPermissionAttribute(612)]
        public void AddProduct(string name, string description)
        {
            CFFmtRun IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");

            // An empty description falls back to the name, e.g. AddProduct("X", "") stores comment
            // "X".
            if (description.Length == 0)
                description = name;

            // verify if product name is already taken by a BLEItemFMTAPIProduct
            foreach (BLEItemFMTAPIProduct product in this)
            {
                // Exact, case-sensitive match against the cached products; the connection is
                // closed before throwing.
                if ((string)product.Name == name)
                {
                    IFmtRun.FMTDisconnect(hFmtConnect);
                    throw new BLEFMTAPIException("ProductAlreadyExists");
                }
            }

            // verify if product name is already taken by a fmt product
            ProductDescr descr = new ProductDescrClass();
            // The catch block treats any COMException from this lookup as the name being free,
            // creates the product there and wraps the resulting descr in a BLE item.
            try
            {
                // if no exception is thrown the product name is already taken 
                IFmtRun.FMTGetProductDescr(hFmtConnect, name, descr);
                IFmtRun.FMTDisconnect(hFmtConnect);
                throw new BLEFMTAPIException("ProductAlreadyExists");
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                descr.Name = name;
                descr.Comment = description;
                descr.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;
                IFmtRun.FMTAddProduct(hFmtConnect, descr);
                IFmtRun.FMTDisconnect(hFmtConnect);
                this.AddItem(BLEItemFMTAPIProduct.GetInstance(descr.ID, descr.OriginID, descr.Name, descr.Comment));
            }
        }

        public BLEItemFMTAPIProduct GetProduct(long id)
        {
            foreach (BLEItemFMTAPIProduct product in this)
            {
                // Linear scan of the cached items; returns null when no cached product has the id.
                if (product.Id == id)
                    return product;
            }
            return null;
        }

        [BLEAction(BLEItemFMTAPIProducts.ActionFMTAPIImport), UMAPIPermissionAttribute(613)]
        public void Import(string file)
        {
            CFFmtRunClass IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");
            // After the import, the product, family and format collections are all reloaded so
            // their cached items match what FMT now holds.
            IFmtRun.FMTImport(file, 0);
            IFmtRun.FMTDisconnect(hFmtConnect);
            BLEFMTAPI BLERoot = null;
            BLERoot = BLEFMTAPI.GetInstance();
            Reload();
            BLERoot.Families.Reload();
            BLERoot.Formats.Reload();
        }

        [BLEAction(BLEItemFMTAPIProducts.ActionFMTAPIExport), UMAPIPermissionAttribute(613)]
        public void Export(string file)
        {
            CFFmtRunClass IFmtRun = new CFFmtRunClass();
            int hFmtConnect = IFmtRun.FMTConnect("ADMIN");
            IFmtRun.FMTExport(file);
            IFmtRun.FMTDisconnect(hFmtConnect);
        }

        #region IBLEItem method

        /// <summary>
        /// The explicit IBLEItem members forward to the inherited events and Delete.
        /// </summary>
        event StateChangedHandler IBLEItem.StateChanged
        {
            add { this.StateChanged += value; }
            remove { this.StateChanged -= value; }
        }

        event DeletedHandler IBLEItem.Deleted
        {
            add { this.Deleted += value; }
            remove { this.Deleted -= value; }
        }

        void IBLEItem.Delete()
        {
            this.Delete();
        }
        #endregion
    }
}
