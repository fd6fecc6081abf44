/*
 * Gives the users audit purge its own window type with no added behaviour. The shared base does
 * all the work, driven by the selected item's audit type.
 */
using System.Windows.Forms;
using MibeVio.Types;
using MibeVio.UMAPI;
using GarteRia;
using fenvatec.Controls;
using System.Resources;


namespace fenvatec.ActionWindow
{
    internal class frmActionWindowUMAPIEraseOldUsersAudit : frmActionWindowUMAPIEraseOldAudit
    {

        #region Constructors and Destructor

        public frmActionWindowUMAPIEraseOldUsersAudit()
            : base()
        {

        }

        #endregion

    }
}
