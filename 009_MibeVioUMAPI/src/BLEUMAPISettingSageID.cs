using MibeVio.Types;
using System.Timers;

namespace MibeVio.UMAPI
{
    public class BLEUMAPISettingSageID : BLEItem, IBLEItem
    {
        #region BLE constants
        public const string ActionUMAPIUpdateSettingSageID = "UMAPIUpdateSettingSageID";                    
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
            return new BLEItemKey(typeof(BLEUMAPISettingSageID).FullName);
        }

        /// <summary>
        /// Gets the instance of BLEUMAPISettingSageID.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the registered setting instance.
        /// </value>
        public static BLEUMAPISettingSageID GetInstance()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey();

            BLEUMAPISettingSageID setting = (BLEUMAPISettingSageID)ble.GetItem(key);
            if (setting == null)
            {
                setting = new BLEUMAPISettingSageID(key);
                ble.Register(setting);
            }
            return setting;
        }

        private BLEUMAPISettingSageID(BLEItemKey key)
            : base(key)
        {
        }

        [BLEAction(ActionUMAPIUpdateSettingSageID)]
        [UMAPIPermission(10007)]                // view a user 
        public void Update()
        {
            if (StateChanged != null)
            {
                StateChanged(this);
            }
        }
    }
}
