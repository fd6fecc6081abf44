using System;
using System.Linq;

using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    /// <summary>
    /// The condition that checks if the work is a conversion (FMTApi API work type 128)
    /// </summary>
    /// <recommendation>
    /// This class should be used as target type for the attribute BLEActionAttribute
    /// </recommendation>
    public class WorkIsAConversion : IBLEActionCondition, IBLEActionMultipleForms
    {

        public WorkIsAConversion() { }

        /// <summary>
        /// Checks if the condition is true
        /// </summary>
        /// <returns>
        /// True if the work type has the conversion flag (128) set
        /// </returns>
        public bool Check(IBLEItem item)
        {
            if ((((BLEItemFMTAPIWork)item).WorkType.Value & 128) != 128)
            {
                return false;
            }
            return true;
        }

    
        /// <summary>
        /// Gets the extra key extension.
        /// </summary>
        /// <param name="item">The item that corresponds to the target item (the item for which the action will be executed if the condition ActionCondionPermission.Check returns true). </param>
        /// <returns>
        /// An empty string by default, otherwise an extension depending on the work name.
        ///</returns>
        public string GetActionKeyExtension(IBLEItem item)
        {
            //L'item doit être de classe BLEItemFMTAPIWork sinon le transtypage plante!!!
            BLEItemFMTAPIWork item_work = (BLEItemFMTAPIWork)item;

            //A noter qur si on modifie le FMT en changeant des nom il faut réintégrer les action ci dessous
            string sActionKeyExtension = string.Empty;
            if (item_work.Name.ToString().EndsWith("_VIASBE"))
            {
                sActionKeyExtension = "ViaSBE";
            }
            else if (item_work.Name.ToString().Equals("P160_2_SDD_VIA_FRPPAIEMENT"))
            {
                sActionKeyExtension = "ViaFRPPaiement";
            }
            else if (item_work.Name.ToString().EndsWith("_RB7") || item_work.Name.ToString().EndsWith("_RB9"))
            {
                sActionKeyExtension = "Rb7";
            }
            else if (item_work.Name.ToString().Contains("_VIA_"))
            {
                sActionKeyExtension = "Ext";
            }

            return sActionKeyExtension;
        }


       
    }
}
