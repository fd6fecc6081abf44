/*
 * Exposes the logged-in user's own account as one registered item. GetInstance looks it up in the
 * BLEUMAPI registry and creates and registers it only on first use. Name reads the current user's
 * code on each call, and ChangePassword forwards to the library user and then raises StateChanged.
 */
using MibeVio.Types;
using UMAPILib;

namespace MibeVio.UMAPI
{
    /// <summary>
    /// The account of the logged in user.
    /// </summary>
    public class BLEItemUMAPIYourAccount : BLEItem, IBLEItem
    {
        public const string ActionUMAPIChangePassword = "UMAPIChangePassword";

        public event StateChangedHandler StateChanged;

        public static BLEItemUMAPIYourAccount GetInstance()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey(typeof(BLEItemUMAPIYourAccount));

            // A registered instance is reused, so every caller shares one object and its
            // StateChanged subscribers.
            BLEItemUMAPIYourAccount account = (BLEItemUMAPIYourAccount)ble.GetItem(key);
            if (account == null)
            {
                account = new BLEItemUMAPIYourAccount(key);
                ble.Register(account);
            }
            return account;
        }

        private BLEItemUMAPIYourAccount(BLEItemKey key)
            : base(key)
        {
        }

        public override BLEItemPropertyString Name
        {
            get { return new BLEItemPropertyString(BLEUMAPI.GetInstance().User.Code); }
        }

        [BLEAction(ActionUMAPIChangePassword)]
        public void ChangePassword(string oldPassword, string newPassword)
        {
            ((UMAPIUser)BLEUMAPI.GetInstance().User).ChangePassword(oldPassword, newPassword);
            // Reached only when the library call returns without throwing, so subscribers are not
            // told of a failed change.
            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }
    }
}
