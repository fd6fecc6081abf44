/*
 * Represents one family as a lazily filled collection of its licensed projects, registered in
 * BLEFMTAPI under a key made from the family name. InitializeCollection reads the projects from
 * the FMT COM component, and IsItemsRead reports that this read has started. Remove and Update
 * each open their own "ADMIN" connection, fetch the family descriptor by name and then apply the
 * change to the store. RemoveProject, AddProject and UpdateProject change only the in-memory
 * collection, letting the families and product code mirror project moves and additions.
 */
using System;
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPIFamily : BLEItemCollection, IBLEItem
    {
        /// <summary>
        /// The key uses only the name, so a later call with the same name returns the first object
        /// and ignores the id and description it is given.
        /// </summary>
        public static BLEItemFMTAPIFamily GetInstance(int id, string name, string description)
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            BLEItemKey key = BLEItem.GetKey(typeof(BLEItemFMTAPIFamily), name);
            BLEItemFMTAPIFamily bleItemFMTAPIFamily = (BLEItemFMTAPIFamily)bleFMTAPI.GetItem(key);
            if (bleItemFMTAPIFamily == null)
            {
                bleItemFMTAPIFamily = new BLEItemFMTAPIFamily(key, id, name, description);
                bleFMTAPI.Register(bleItemFMTAPIFamily);
            }
            return bleItemFMTAPIFamily;
        }

        private int id;
        private BLEItemPropertyString description;
        /// <summary>
        /// Becomes true once InitializeCollection starts.
        /// </summary>
        private bool isItemsRead;
        private BLEItemFMTAPIFamily(BLEItemKey key, int id, string name, string description)
            : base(key)
        {
            this.id = id;
            this.Name = new BLEItemPropertyString(name);
            this.description = new BLEItemPropertyString(description);
            this.isItemsRead = false;
        }

        protected override bool InitializeCollection()
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();

            // The flag is set before any COM call, so it stays true even if loading throws partway
            // through.
            isItemsRead = true;
            CFFmtRun l_clsFmtRun = new CFFmtRunClass();
            int l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            ProjectDescr l_clsProjectDescr = new ProjectDescrClass();
            // Projects are listed by this family's stored id. A handle of 0 or below means no list
            // was opened.
            int l_nProject = l_clsFmtRun.FMTFamilyListGetFirstProject(l_nKonnect, id, l_clsProjectDescr);
            if (0 < l_nProject)
            {
                do
                {
                    BLEItemFMTAPIProduct product = bleFMTAPI.Products.GetProduct(l_clsProjectDescr.ProductID);
                    // Only projects whose Licence field equals 1 are added. Any other value skips
                    // that entry, but the walk continues.
                    if (1 == l_clsProjectDescr.Licence)
                    {
                        BLEItemFMTAPIProject project = BLEItemFMTAPIProject.GetInstance(l_clsProjectDescr);
                        this.AddItem(project);
                    }
                } while (1 == l_clsFmtRun.FMTListGetNext(l_nProject, l_clsProjectDescr));
            }
            l_clsFmtRun.FMTListClose(l_nProject);
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
            return true;
        }

        public bool IsItemsRead
        {

            get { return this.isItemsRead; }
        }


        public BLEItemPropertyString Description
        {
            get { return this.description; }
        }

        public int Id
        {
            get { return this.id; }
        }

        public const string ActionFMTAPIDeleteFamily = "FMTAPIDeleteFamily";
        [BLEAction(ActionFMTAPIDeleteFamily)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void Remove()
        {
            CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

            int l_nKonnect;
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            Family l_clsFamily = new FamilyClass();
            // The descriptor is looked up by the current Name, so the store entry that gets
            // deleted is the one matching the name. base.Delete runs only after both COM calls
            // have returned.
            long l_nRet = l_clsFmtRun.FMTGetFamilyDescr(l_nKonnect, (string)this.Name, l_clsFamily);
            l_nRet = l_clsFmtRun.FMTDelFamily(l_nKonnect, (object)l_clsFamily);
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
            base.Delete();
        }

        public const string ActionFMTAPIUpdateFamily = "FMTAPIUpdateFamily";
        [BLEAction(ActionFMTAPIUpdateFamily)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void Update(string description)
        {
            // When the new text equals the current description, nothing is sent to the store.
            if (!this.description.Equals(description))
            {
                CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

                int l_nKonnect;
                l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
                Family l_clsFamily = new FamilyClass();
                // The stored descriptor is read first, so only its Comment changes and all other
                // fields are written back as they were read.
                long l_nRet = l_clsFmtRun.FMTGetFamilyDescr(l_nKonnect, (string)this.Name, l_clsFamily);
                l_clsFamily.Comment = description;
                // The local description is changed before FMTUpdateFamily is called.
                this.description.Text = description;
                l_nRet = l_clsFmtRun.FMTUpdateFamily(l_nKonnect, (object)l_clsFamily);
                l_clsFmtRun.FMTDisconnect(l_nKonnect);
            }
        }

        public void RemoveProject(BLEItemFMTAPIProject itemProject)
        {
            base.RemoveItem((IBLEItem)itemProject);
        }

        public void UpdateProject(BLEItemFMTAPIProject updatedProject)
        {
            // Replaces whatever this collection holds under the project's key with the given
            // object.
            base[updatedProject.Key] = (IBLEItem)updatedProject;
        }

        public void AddProject(BLEItemFMTAPIProject itemProject)
        {
            base.AddItem(itemProject);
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
