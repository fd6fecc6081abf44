using System;
using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    /// <summary>
    /// Root of the FMT API business layer: products, families, formats and settings of the format run-time.
    /// </summary>
    public class BLEFMTAPI : BLE, IBLE
    {
        public const string cszBLEViewFMTAPIProducts = "MibeVio.FMTAPI.BLEViewFMTAPIProducts";
        public const string cszBLEViewFMTAPIFamilies = "MibeVio.FMTAPI.BLEViewFMTAPIFamilies";
        public const string cszBLEViewFMTAPIFormats = "MibeVio.FMTAPI.BLEViewFMTAPIFormats";
        public const string cszBLEViewFMTAPISetting = "MibeVio.FMTAPI.BLEViewFMTAPISetting";

        // Origin of the products, families, projects and works made here
        public const int OriginUser = 1;

        private static BLEFMTAPI ble = null;

        public event IndicatorChangedHandler IndicatorChanged;

        public static BLEFMTAPI GetInstance()
        {
            if (null == ble)
                ble = new BLEFMTAPI();
            return ble;
        }

        public static void DeleteInstance()
        {
            ble = null;
        }

        public BLEFMTAPI()
        {
        }

        public int DefaultOrigin
        {
            get { return OriginUser; }
        }

        [BLEView(BLEFMTAPI.cszBLEViewFMTAPIProducts)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPIProducts Products { get { return BLEItemFMTAPIProducts.GetInstance(); } }

        [BLEView(BLEFMTAPI.cszBLEViewFMTAPIFamilies)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPIFamilies Families { get { return BLEItemFMTAPIFamilies.GetInstance(); } }

        [BLEView(BLEFMTAPI.cszBLEViewFMTAPIFormats)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPIFormats Formats { get { return BLEItemFMTAPIFormats.GetInstance(); } }

        [BLEView(BLEFMTAPI.cszBLEViewFMTAPISetting)]
        [UMAPIPermission(612)]
        public BLEItemFMTAPISetting Setting { get { return BLEItemFMTAPISetting.GetInstance(); } }

        public void Refresh()
        {
        }

        public void CheckAvailability()
        {
        }
    }

    /// <summary>
    /// Permission codes of the FMT API actions.
    /// </summary>
    public class UMAPCode
    {
        // update or run a work: the code of the project's update actions
        public const int UPDT = 612;
    }
}

namespace MibeVio.FMTAPI.Stds
{
    /// <summary>
    /// Namespace of the standard works, imported by the execute windows.
    /// </summary>
    public class Std
    {
    }
}
