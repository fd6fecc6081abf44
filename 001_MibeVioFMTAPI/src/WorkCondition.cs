/*
 * Conditions that decide whether a BLE action applies to a given work. Most compare the work's
 * name exactly and case-sensitively; others test its project's product name, its work-type bits or
 * its Writable flag. Each Check casts the item to BLEItemFMTAPIWork, so passing any other item
 * type throws InvalidCastException.
 */
using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    public class WorkIsARemittanceSlip : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;

            // Either of the two names qualifies; any other name, including a different letter
            // case, returns false.
            if ((string)work.Name != "REMITTANCESLIP" && (string)work.Name != "BORDEREAU")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsAVisualization : IBLEActionCondition, IBLEActionMultipleForms
    {
        public bool Check(IBLEItem item)
        {
            // Tests bit 32 of the work type: 33 & 32 is 32, so true; 16 & 32 is 0, so false.
            if ((((BLEItemFMTAPIWork)item).WorkType.Value & 32) != 32)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns "Ebics" for the three listed work names and an empty string for every other
        /// name.
        /// </summary>
        public string GetActionKeyExtension(IBLEItem item)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;
            string actionKey = string.Empty;
            switch (work.Name.ToString())
            {
                case ("HAA_VISU"):
                case ("HKD_VISU"):
                case ("HTD_VISU"):
                    actionKey = "Ebics";
                    break;
                default:
                    break;
            }
            return actionKey;
        }
    }

    public class WorkIsAPrepa : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            // The Prepa, DelRejet, DelSigne, UPDATEFILE and BFI_MQ checks each match exactly one
            // name.
            if ((string)((BLEItemFMTAPIWork)item).Name != "Prepa")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsADelRejet : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            if ((string)((BLEItemFMTAPIWork)item).Name != "DelRejet")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsADelSigne : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            if ((string)((BLEItemFMTAPIWork)item).Name != "DelSigne")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsABcpGenCerg : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;

            if ((string)work.Name != "BCP_GEN_CERG" && (string)work.Name != "CONV_FMT_CERG")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsAUpdateFile : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            if ((string)((BLEItemFMTAPIWork)item).Name != "UPDATEFILE")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsABfiMq : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            if ((string)((BLEItemFMTAPIWork)item).Name != "BFI_MQ")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsAPayment : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            BLEItemFMTAPIWork work = (BLEItemFMTAPIWork)item;

            // Goes through the work's project to its product, so it depends on both Project and
            // Product resolving for this work.
            if ((string)work.Project.Product.Name != "U2" && (string)work.Project.Product.Name != "XES")
            {
                return false;
            }

            return true;
        }
    }

    public class WorkIsWritable : IBLEActionCondition
    {
        public bool Check(IBLEItem item)
        {
            // Delegates to the work's own Writable flag.
            return ((BLEItemFMTAPIWork)item).Writable;
        }
    }
}
