using MibeVio.Types;
using System.Timers;

namespace MibeVio.UMAPI
{
    public class BLEUMAPISettingSA : BLEItem, IBLEItem
    {
        #region BLE constants
        public const string ActionUMAPIUpdateSettingSA = "UMAPIUpdateSettingSA";                    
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
            return new BLEItemKey(typeof(BLEUMAPISettingSA).FullName);
        }

        /// <summary>
        /// Gets the instance of BLEUMAPISettingSA.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the registered setting instance.
        /// </value>
        public static BLEUMAPISettingSA GetInstance()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey();

            BLEUMAPISettingSA setting = (BLEUMAPISettingSA)ble.GetItem(key);
            if (setting == null)
            {
                setting = new BLEUMAPISettingSA(key);
                ble.Register(setting);
            }
            return setting;
        }

        private BLEUMAPISettingSA(BLEItemKey key)
            : base(key)
        {
        }

        [BLEAction(ActionUMAPIUpdateSettingSA)]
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
