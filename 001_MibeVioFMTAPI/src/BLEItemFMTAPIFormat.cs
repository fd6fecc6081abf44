/*
 * Represents a format as a lazily built collection of work items. The items are gathered by
 * pairing each registered product with the projects listed for this format id, then walking each
 * project's works. A work is kept only when the product already holds a project with the same name
 * and id. A COM error while handling one product is swallowed and the next product is tried.
 * Format objects are registered in BLEFMTAPI by name, and AddWork appends a work item directly.
 */
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPIFormat : BLEItemCollection, IBLEItem
    {
        protected long id;
        protected BLEItemPropertyString description;
        protected int license;
        public static BLEItemFMTAPIFormat GetInstance(long id, string name, string description, int license)
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            // The key uses only the name, so repeated calls with the same name return the first
            // object with its original id, description and license.
            BLEItemKey key = BLEItem.GetKey(typeof(BLEItemFMTAPIFormat), name);
            BLEItemFMTAPIFormat bleItemFMTAPIFormat = (BLEItemFMTAPIFormat)bleFMTAPI.GetItem(key);
            if (bleItemFMTAPIFormat == null)
            {
                bleItemFMTAPIFormat = new BLEItemFMTAPIFormat(key, id, name, description, license);
                bleFMTAPI.Register(bleItemFMTAPIFormat);
            }
            return bleItemFMTAPIFormat;
        }

        private BLEItemFMTAPIFormat(BLEItemKey key, long id, string name, string description, int license)
            : base(key)
        {
            this.id = id;
            this.Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);
            this.license = license;
        }

        public long Id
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

        public int License
        {
            get { return this.license; }
        }

        protected override bool InitializeCollection()
        {
            CFFmtRun l_clsFmtRun = new CFFmtRunClass();

            int l_nKonnect;
            // A single connection serves the walks for all products.
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");

            foreach (BLEItemFMTAPIProduct product in BLEFMTAPI.GetInstance().Products)
            {
                try
                {
                    ProductDescr l_clsProductDescr = new ProductDescrClass();
                    // The product descriptor supplies the product name used to build the project
                    // key below.
                    l_clsFmtRun.FMTGetProductDescr(l_nKonnect, (string)product.Name, l_clsProductDescr);
                    ProjectDescr l_clsProjectDescr = new ProjectDescrClass();
                    // The project list depends only on this format's id, so the same projects are
                    // listed again for each product. The key and id check below decides which
                    // product each project belongs to.
                    int l_nProject = l_clsFmtRun.FMTFormatListGetFirstProject(l_nKonnect, (int)id, l_clsProjectDescr);
                    try
                    {
                    if (0 < l_nProject)
                    {
                        do
                        {
                            WorkDescr workDescr = new WorkDescrClass();
                            // Works are listed per project id, and the work descriptor is refilled
                            // by each FMTListGetNext call.
                            int l_nWork = l_clsFmtRun.FMTListGetFirstWork(l_nKonnect, l_clsProjectDescr.ID, workDescr);
                            try
                            {
                            if (0 < l_nWork)
                            {
                                do
                                {
                                    BLEItemFMTAPIProject itemFMTAPIProject = (BLEItemFMTAPIProject)product.GetItem(BLEItemFMTAPIProject.GetKey((string)l_clsProductDescr.Name, l_clsProjectDescr.Name));
                                    // The project must already be loaded in this product under
                                    // (product name, project name) and must have the same id. For
                                    // example, a listed project "P" with id 7 is skipped when this
                                    // product's "P" has id 9.
                                    if ((itemFMTAPIProject != null) && (l_clsProjectDescr.ID == itemFMTAPIProject.Id))
                                    {
                                        BLEItemFMTAPIWork project = BLEItemFMTAPIWork.GetInstance(
                                            itemFMTAPIProject,
                                            workDescr.Name,
                                            workDescr.Comment,
                                            workDescr.ExeName,
                                            workDescr.WorkType,
                                            workDescr.Projects, false);
                                       this.AddItem(project);
                                    }
                                } while (1 == l_clsFmtRun.FMTListGetNext(l_nWork, workDescr));
                            }
                            }
                            finally
                            {
                                // Closing in finally releases the work list even if building a
                                // work item throws, before the outer list is closed.
                                l_clsFmtRun.FMTListClose(l_nWork);
                            }
                        } while (1 == l_clsFmtRun.FMTListGetNext(l_nProject, l_clsProjectDescr));
                    }
                    }
                    finally
                    {
                        l_clsFmtRun.FMTListClose(l_nProject);
                    }
                }
                catch (System.Runtime.InteropServices.COMException comEx)
                {
                    // A COMException ends processing for the current product only, and its message
                    // is read and dropped. Works already added from that product remain in the
                    // collection.
                    string blank = comEx.Message;
                }
            }

            l_clsFmtRun.FMTDisconnect(l_nKonnect);

            // Reports success in every case that returns.
            return true;
        }

        public void AddWork(BLEItemFMTAPIWork workToAdd)
        {
            this.AddItem(workToAdd);
        }

        #region IBLEItem Members

        event StateChangedHandler MibeVio.Types.IBLEItem.StateChanged
        {
            add { base.StateChanged += (StateChangedHandler)value; }
            remove { base.StateChanged -= (StateChangedHandler)value; }
        }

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
