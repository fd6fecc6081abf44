/*
 * Holds the single registry-wide collection of formats read from the FMT COM component. Like the
 * families collection, it is keyed by its type name, filled in its constructor and refilled by
 * Reload after its items are cleared. GetFormat finds a loaded format by id.
 */
using System;
using MibeVio.Types;
using CFFMTMODLib;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPIFormats : BLEItemCollection, IBLEItem
    {
        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFMTAPIFormats).FullName);
        }

        public static BLEItemFMTAPIFormats GetInstance()
        {
            BLEFMTAPI bleFMTAPI = BLEFMTAPI.GetInstance();
            BLEItemKey key = GetKey();
            BLEItemFMTAPIFormats bleItemFMTAPIFormats = (BLEItemFMTAPIFormats)bleFMTAPI.GetItem(key);
            if (bleItemFMTAPIFormats == null)
            {
                bleItemFMTAPIFormats = new BLEItemFMTAPIFormats(key);
                bleFMTAPI.Register(bleItemFMTAPIFormats);
            }
            return bleItemFMTAPIFormats;
        }

        private BLEItemFMTAPIFormats(BLEItemKey key)
            : base(key)
        {
            this.LoadItems();
        }

        private void LoadItems()
        {
            int l_nKonnect;
            CFFmtRun l_clsFmtRun = new CFFmtRunClass();
            l_nKonnect = l_clsFmtRun.FMTConnect("ADMIN");
            FormatDescr l_clsFormatDescr = new FormatDescrClass();
            int l_nFormat = l_clsFmtRun.FMTListGetFirstFormat(l_nKonnect, l_clsFormatDescr);
            long l_nRet;
            if (0 < l_nFormat)
            {
                // The loop runs while FMTListGetNext returns 1, and that return value is also kept
                // in l_nRet.
                do
                {
                    // The format named exactly "ADMIN" is left out of the collection, and the
                    // comparison is case-sensitive.
                    if (!("ADMIN".Equals(l_clsFormatDescr.Name)))
                    {
                        // Format items come from the name-keyed registry, so a name that is
                        // already known reuses its existing object and the fields read here are
                        // ignored.
                        this.AddItem(BLEItemFMTAPIFormat.GetInstance(l_clsFormatDescr.ID, l_clsFormatDescr.Name, l_clsFormatDescr.Description, l_clsFormatDescr.Licence));
                    }
                } while (1 == (l_nRet = l_clsFmtRun.FMTListGetNext(l_nFormat, l_clsFormatDescr)));
                l_clsFmtRun.FMTListClose(l_nFormat);
            }
            l_clsFmtRun.FMTDisconnect(l_nKonnect);
        }

        public void Reload()
        {
            // Clearing first means formats removed from the store disappear from the collection
            // after the reload.
            base.DeleteItems();
            LoadItems();
        }

        /// <summary>
        /// Linear scan by id that returns null when no loaded format matches.
        /// </summary>
        public BLEItemFMTAPIFormat GetFormat(long id)
        {
            foreach (BLEItemFMTAPIFormat itemFormat in this)
            {
                if (itemFormat.Id == id)
                {
                    return itemFormat;
                }
            }
            return null;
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
