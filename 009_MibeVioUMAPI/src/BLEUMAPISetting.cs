/*
 * Exposes the logged-in user's trusted-connection flag as a registered setting item. GetInstance
 * keeps one instance under a fixed key in the BLEUMAPI registry. TrustedConnection reads and
 * writes the flag directly on BLEUMAPI.User, and Update sets it and then raises StateChanged.
 */
using MibeVio.Types;
using System.Timers;

namespace MibeVio.UMAPI
{
    public class BLEUMAPISetting : BLEItem, IBLEItem
    {
        #region BLE constants
        public const string ActionUMAPIUpdateSetting = "UMAPIUpdateSetting";                    
        #endregion

        #region state change notification
        public event StateChangedHandler StateChanged;
        #endregion

        /// <summary>
        /// Gets the user's setting key.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the user's setting key.
        /// </value>
        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEUMAPISetting).FullName);
        }

        /// <summary>
        /// Gets the instance of BLEUMAPISetting.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the registered setting instance.
        /// </value>
        public static BLEUMAPISetting GetInstance()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey();

            // Created and registered only on the first request.
            BLEUMAPISetting setting = (BLEUMAPISetting)ble.GetItem(key);
            if (setting == null)
            {
                setting = new BLEUMAPISetting(key);
                ble.Register(setting);
            }
            return setting;
        }

        private BLEUMAPISetting(BLEItemKey key)
            : base(key)
        {
        }


        public bool TrustedConnection
        {
            get
            {
                // Not cached: each read goes to the current BLEUMAPI.User, so a logged-in user
                // must be set. With none, the access throws NullReferenceException.
                return BLEUMAPI.GetInstance().User.TrustedConnection;
            }
            set
            {
                BLEUMAPI.GetInstance().User.TrustedConnection = value;   
            }
        }


        [BLEAction(ActionUMAPIUpdateSetting)]
        [UMAPIPermission(10007)]                // view a user 
        public void Update(bool trustedConnection)
        {
            TrustedConnection = trustedConnection;
            // Handlers are notified only after the flag has been written.
            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }
    }
}
