using MibeVio.Types;
using System.Timers;

namespace MibeVio.UMAPI
{
    public class BLEUMAPISettingLDAP : BLEItem, IBLEItem
    {
        #region BLE constants
        public const string ActionUMAPIUpdateSettingLDAP = "UMAPIUpdateSettingLDAP";                    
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
            return new BLEItemKey(typeof(BLEUMAPISettingLDAP).FullName);
        }

        /// <summary>
        /// Gets the instance of BLEUMAPISettingLDAP.
        /// </summary>
        /// <value>
        /// On output, <c>result</c> is the registered setting instance.
        /// </value>
        public static BLEUMAPISettingLDAP GetInstance()
        {
            BLEUMAPI ble = BLEUMAPI.GetInstance();
            BLEItemKey key = GetKey();

            BLEUMAPISettingLDAP setting = (BLEUMAPISettingLDAP)ble.GetItem(key);
            if (setting == null)
            {
                setting = new BLEUMAPISettingLDAP(key);
                ble.Register(setting);
            }
            return setting;
        }

        private BLEUMAPISettingLDAP(BLEItemKey key)
            : base(key)
        {
        }

        [BLEAction(ActionUMAPIUpdateSettingLDAP)]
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
