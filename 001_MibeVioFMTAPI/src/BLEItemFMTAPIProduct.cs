/*
 * Represents a product as a lazily filled collection of its licensed projects, registered in
 * BLEFMTAPI under a key built from its numeric id. Remove, Update and AddProject each open their
 * own "ADMIN" connection to the FMT COM component, change the store and then mirror the change in
 * memory. Remove deletes the item, Update rewrites the description and raises StateChanged, and
 * AddProject adds the new project both here and to its family in the families collection.
 */
using System;
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPIProduct : BLEItemCollection, IBLEItem
    {
        private int id;
        /// <summary>
        /// The origin is kept so that Update can send it back unchanged.
        /// </summary>
        private int origin;
        private BLEItemPropertyString description;
        public static BLEItemFMTAPIProduct GetInstance(int id, int origin, string name, string description)
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            // The key uses the id, so repeated calls with the same id return one object even if
            // the name or description passed in differs.
            BLEItemKey key = BLEItem.GetKey(typeof(BLEItemFMTAPIProduct), id);
            BLEItemFMTAPIProduct bleItemFMTAPIProduct = (BLEItemFMTAPIProduct)bleFMTAPI.GetItem(key);
            if (bleItemFMTAPIProduct == null)
            {
                bleItemFMTAPIProduct = new BLEItemFMTAPIProduct(key, id, origin, name, description);
                bleFMTAPI.Register(bleItemFMTAPIProduct);
            }
            return bleItemFMTAPIProduct;
        }

        private BLEItemFMTAPIProduct(BLEItemKey key, int id, int origin, string name, string description)
            : base(key)
        {
            this.id = id;
            this.origin = origin;
            this.Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);
        }

        protected override bool InitializeCollection()
        {
            CFFmtRun l_clsFmtRun = new CFFmtRunClass();
            int l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            ProjectDescr l_clsProjectDescr = new ProjectDescrClass();
            // Projects are listed by product id, and only those whose Licence equals 1 are added.
            int l_nProject = l_clsFmtRun.FMTListGetFirstProject(l_nKonnect, id, l_clsProjectDescr);
            if (0 < l_nProject)
            {
                do
                {
                    if (1 == l_clsProjectDescr.Licence)
                    {
                        this.AddItem(BLEItemFMTAPIProject.GetInstance(l_clsProjectDescr));
                    }
                } while (1 == l_clsFmtRun.FMTListGetNext(l_nProject, l_clsProjectDescr));
            }
            l_clsFmtRun.FMTListClose(l_nProject);
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
            return true;
        }

        public int Id
        {
            get 
            { 
                return this.id; 
            }
        }

        public BLEItemPropertyString Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// This declaration hides the base event. Because the class lists IBLEItem and declares no
        /// explicit StateChanged, IBLEItem subscribers attach to this event. In this class, only
        /// Update raises it.
        /// </summary>
        public new event StateChangedHandler StateChanged;

        public const string ActionFMTAPIDeleteProduct = "FMTAPIDeleteProduct";
        [BLEAction(ActionFMTAPIDeleteProduct)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void Remove()
        {
            CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

            int l_nKonnect;
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            try
            {
                ProductDescr l_clsProductDescr = new ProductDescrClass();
                long l_nRet = l_clsFmtRun.FMTGetProductDescr(l_nKonnect, (string)this.Name, l_clsProductDescr);
                l_nRet = l_clsFmtRun.FMTDelProduct(l_nKonnect, (object)l_clsProductDescr);
            }
            finally
            {
                // The finally block disconnects even if the lookup or the delete throws. In that
                // case base.Delete is not reached, so the item stays in memory.
                l_clsFmtRun.FMTDisconnect(l_nKonnect);
            }
            base.Delete();
        }

        public const string ActionFMTAPIUpdateProduct = "FMTAPIUpdateProduct";
        [BLEAction(ActionFMTAPIUpdateProduct)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void Update(string description)
        {
            if (!this.description.Equals(description))
            {
                CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

                int l_nKonnect;
                l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
                ProductDescr l_clsProductDescr = new ProductDescrClass();
                // The descriptor is built from this object's cached id, origin and name rather
                // than read from the store, and only Comment carries the new value.
                l_clsProductDescr.ID = id;
                l_clsProductDescr.OriginID = origin;
                l_clsProductDescr.Name = (string)this.Name;
                l_clsProductDescr.Comment = description;
                this.description.Text = description;
                long l_nRet = l_clsFmtRun.FMTUpdateProduct(l_nKonnect, l_clsProductDescr);
                l_clsFmtRun.FMTDisconnect(l_nKonnect);
                // Raised only when the description actually changed, after the store update call
                // has returned.
                if (StateChanged != null)
                {
                    StateChanged(this);
                }
            }
        }

        public const string ActionFMTAPIAddProject = "FMTAPIAddProject";
        [BLEAction(ActionFMTAPIAddProject)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void AddProject(string name, string description, int familyId, int formatId, long projectType)
        {
            // The duplicate check uses a key made from this product's name and the new project
            // name, so the same project name under a different product passes.
            if (BLEFMTAPI.GetInstance().Contains(BLEItemFMTAPIProject.GetKey((string)Name, name)))
            {
                throw new BLEFMTAPIException(BLEFMTAPIException.ProjectAlreadyExists);
            }
            CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

            int l_nKonnect;
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            ProjectDescr l_clsProjectDescr = new ProjectDescrClass();
            try
            {
                ProductDescr l_clsProductDescr = new ProductDescrClass();
                long l_nRet = l_clsFmtRun.FMTGetProductDescr(l_nKonnect, (string)this.Name, l_clsProductDescr);
                l_clsProjectDescr.Name = name;
                l_clsProjectDescr.Comment = description;
                l_clsProjectDescr.FamilyID = familyId;
                l_clsProjectDescr.FormatID = formatId;
                // Convert.ToInt32 throws OverflowException for a projectType outside the int
                // range, such as 3000000000. The finally block still disconnects, and no item is
                // created.
                l_clsProjectDescr.Type = Convert.ToInt32(projectType);
                l_clsProjectDescr.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;
                l_clsProjectDescr.ProductID = id;
                l_nRet = l_clsFmtRun.FMTAddProject(l_nKonnect, l_clsProductDescr, l_clsProjectDescr);
            }
            finally
            {
                l_clsFmtRun.FMTDisconnect(l_nKonnect);
            }

            // The project item is built from the same descriptor that was passed to FMTAddProject.
            BLEItemFMTAPIProject itemProject = BLEItemFMTAPIProject.GetInstance(l_clsProjectDescr);

            this.AddItem(itemProject);
            // The family is looked up by id in the families collection. If no family has that id,
            // the project is added only to this product.
            BLEItemFMTAPIFamily bleItemFMTAPIFamily = BLEFMTAPI.GetInstance().Families.GetFamily(familyId);
            if (bleItemFMTAPIFamily != null)
            {
                bleItemFMTAPIFamily.AddItem(itemProject);
            }
        }

        #region IBLEItem Members

        event DeletedHandler MibeVio.Types.IBLEItem.Deleted
        {
            add { base.Deleted += (DeletedHandler)value; }
            remove { base.Deleted -= (DeletedHandler)value; }
        }

        void MibeVio.Types.IBLEItem.Delete()
        {
            base.Delete();
        }
        #endregion
    }
}
