/*
 * Separate window type for purging the system audit. Everything, including the messages chosen by
 * the item's audit type, comes from the shared base.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.UMAPI;
using GarteRia;
using fenvatec.Controls;
using System.Resources;

namespace fenvatec.ActionWindow
{
    internal class frmActionWindowUMAPIEraseOldSystemAudit : frmActionWindowUMAPIEraseOldAudit
    {

        #region Constructors and Destructor
        public frmActionWindowUMAPIEraseOldSystemAudit()
            : base()
        {
        }
        #endregion
    }
}
