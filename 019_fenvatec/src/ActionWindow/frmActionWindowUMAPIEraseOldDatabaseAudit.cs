/*
 * Separate window type for purging the database audit. The shared base supplies all behaviour, and
 * the item's audit type selects the messages.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.UMAPI;
using GarteRia;
using fenvatec.Controls;

namespace fenvatec.ActionWindow
{
    internal class frmActionWindowUMAPIEraseOldDatabaseAudit : frmActionWindowUMAPIEraseOldAudit
    {

        #region Constructors and Destructor
        public frmActionWindowUMAPIEraseOldDatabaseAudit()
            : base()
        {
        }
        #endregion

    }
}
