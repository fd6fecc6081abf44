/*
 * Keeps one registry-wide collection of family items loaded from the FMT COM component.
 * GetInstance looks the collection up in the BLEFMTAPI registry by its type-name key. On first use
 * it builds the collection, which connects as "ADMIN", walks the family list and adds one family
 * item per entry. Families are themselves registered items keyed by name, so loading and AddFamily
 * reuse a family object that is already registered. Reload empties and refills the collection,
 * while MoveProject and AddFamily keep the in-memory families in step with project moves and new
 * families.
 */
using System;
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPIFamilies : BLEItemCollection, IBLEItem
    {
        /// <summary>
        /// The key is the full type name, so the registry holds at most one instance of this
        /// collection.
        /// </summary>
        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFMTAPIFamilies).FullName);
        }

        public static BLEItemFMTAPIFamilies GetInstance()
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            BLEItemKey key = GetKey();
            BLEItemFMTAPIFamilies bleItemFMTAPIFamilies = (BLEItemFMTAPIFamilies)bleFMTAPI.GetItem(key);
            if (bleItemFMTAPIFamilies == null)
            {
                bleItemFMTAPIFamilies = new BLEItemFMTAPIFamilies(key);
                bleFMTAPI.Register(bleItemFMTAPIFamilies);
            }
            return bleItemFMTAPIFamilies;
        }

        private BLEItemFMTAPIFamilies(BLEItemKey key)
            : base(key)
        {
            // Loading runs in the constructor, so the collection is already filled when
            // GetInstance registers it.
            this.LoadItems();
        }

        private void LoadItems()
        {
            int l_nKonnect;
            CFFmtRun l_clsFmtRun = new CFFmtRunClass();
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            Family l_clsFamily = new FamilyClass();
            // FMTFamilyGetFirst fills l_clsFamily with the first entry and returns a list handle.
            // A value of 0 or below means no list was opened, so nothing is added and only the
            // connection is closed.
            int l_nFamily = l_clsFmtRun.FMTFamilyGetFirst(l_nKonnect, (object)l_clsFamily);
            if (0 < l_nFamily)
            {
                do
                {
                    // FMTListGetNext refills the same descriptor object on each pass, and the loop
                    // continues only while that call returns 1. GetInstance returns an already
                    // registered family for a name, so the ID and comment read here only take
                    // effect for names not yet registered.
                    BLEItemFMTAPIFamily itemFamily = BLEItemFMTAPIFamily.GetInstance(l_clsFamily.ID, l_clsFamily.Name, l_clsFamily.Comment);
                    base.AddItem(itemFamily);
                } while (1 == l_clsFmtRun.FMTListGetNext(l_nFamily, (object)l_clsFamily));
                l_clsFmtRun.FMTListClose(l_nFamily);
            }
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
        }

        public void Reload()
        {
            // Items are cleared first, so a family no longer in the store drops out of the
            // collection after the reload.
            base.DeleteItems();
            LoadItems();
        }

        /// <summary>
        /// Linear scan by id that returns null when no loaded family has that id.
        /// </summary>
        public BLEItemFMTAPIFamily GetFamily(long id)
        {
            foreach (BLEItemFMTAPIFamily itemFamily in this)
            {
                if (itemFamily.Id == id)
                {
                    return itemFamily;
                }
            }
            return null;
        }

        /// <summary>
        /// Both ids must belong to loaded families. The project is detached from the old family
        /// before it is added to the new one, and only the in-memory collections change.
        /// </summary>
        public void MoveProject(BLEItemFMTAPIProject project, int oldFamilyId, int newFamilyId)
        {
            BLEItemFMTAPIFamily oldFamily = GetFamily(oldFamilyId);
            BLEItemFMTAPIFamily newFamily = GetFamily(newFamilyId);
            oldFamily.RemoveProject(project);
            newFamily.AddProject(project);
        }

        public const string ActionFMTAPIAddFamily = "FMTAPIAddFamily";
        [BLEAction(ActionFMTAPIAddFamily)]
        [UMAPIPermission(UmsToolBox.UmsPerm.CrPrj_Ed_SEdt_Fmt)]
        public void AddFamily(string name, string description)
        {
            // An empty description falls back to the name, so AddFamily("Base", "") stores the
            // comment "Base". The description must not be null, because its Length is read.
            if (description.Length == 0) description = name;
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            CFFmtRunClass l_clsFmtRun = new CFFmtRunClass();

            int l_nKonnect;
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            Family l_clsFamily = new FamilyClass();
            // Duplicates are detected through the registry key built from the family name, which
            // is the same key BLEItemFMTAPIFamily.GetInstance uses.
            if (bleFMTAPI.Contains(BLEItem.GetKey(typeof(BLEItemFMTAPIFamily), name)))
            {
                throw new BLEFMTAPIException(BLEFMTAPIException.FamilyAlreadyExists);
            }
            l_clsFamily.Name = name;
            l_clsFamily.Comment = description;
            l_clsFamily.OriginID = BLEFMTAPI.GetInstance().DefaultOrigin;
            l_clsFmtRun.FMTAddFamily(l_nKonnect, l_clsFamily);
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
            // The new item is built from the descriptor passed to FMTAddFamily. It is added to
            // this collection so callers see it without calling Reload.
            base.AddItem(BLEItemFMTAPIFamily.GetInstance(l_clsFamily.ID, l_clsFamily.Name, l_clsFamily.Comment));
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
