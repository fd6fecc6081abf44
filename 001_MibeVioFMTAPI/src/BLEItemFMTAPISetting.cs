/*
 * Exposes FMT-related machine settings stored under HKEY_LOCAL_MACHINE as a single registered BLE
 * item, with actions that write them back. The constructor reads the script product and path, the
 * DTS web server workgroup and the disabled extensions once, and caches them. The two debug flags
 * and the ODBC separator are instead read from the registry on every property access through
 * GetRegistryString. The update actions write the registry, refresh the cached fields they hold
 * and raise StateChanged. Each of them names ControlRegistryPermission in its BLEAction attribute.
 */
using System;
using MibeVio.Types;
using Microsoft.Win32;
using System.Security;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPISetting : BLEItem, IBLEItem
    {
        public const string ActionFMTAPIUpdateClintSetting = "FMTAPIUpdateClintSetting";
        public const string ActionFMTAPIUpdateSetting = "FMTAPIUpdateSetting";
        public const string ActionFMTAPIUpdateDTSSetting = "FMTAPIUpdateDTSSetting";

        /// <summary>
        /// All four paths are opened under Registry.LocalMachine.
        /// </summary>
        private const string registryDTSPath = @"Software\RALDEVIO\DTS";
        private const string cszWebServerWorkGroup = "WebServerWorkGroup";
        private const string registryClintPath = @"Software\RALDEVIO\Clint\setting";
        private const string registryFmtApiPath = @"Software\RALDEVIO\Common\apifmt";
        private const string registryJet = @"SOFTWARE\Microsoft\Office\16.0\Access Connectivity Engine\Engines\Text";
        private const string cszSCRIPT_PRODUCT = "SCRIPT_PRODUCT";
        private const string cszSCRIPT_PATH = "SCRIPT_PATH";
        private const string cszDisabledExtensions = "DisabledExtensions";
        private const string cszDebug = "Debug";
        private const string cszDebugClint = "DebugClint";
        private const string cszFormat = "Format";

        private string script_product;
        private string script_path;
        private string _dts_workgroup;
        private string disabledExtensions;

        public event StateChangedHandler StateChanged;

        public static BLEItemKey GetKey()
        {
            return new BLEItemKey(typeof(BLEItemFMTAPISetting).FullName);
        }

        public static BLEItemFMTAPISetting GetInstance()
        {
            BLEFMTAPI container = BLEFMTAPI.GetInstance();
            BLEItemKey key = GetKey();
            BLEItemFMTAPISetting item = (BLEItemFMTAPISetting)container.GetItem(key);
            if (item == null)
            {
                item = new BLEItemFMTAPISetting(key);
                container.Register(item);
            }
            return item;
        }

        private BLEItemFMTAPISetting(BLEItemKey key): base(key)
        {
            // Name is overridden below to build a fresh property from the type name on each get,
            // so this assignment only sets the base copy.
            base.Name = new BLEItemPropertyString(this.GetType().FullName);
            
            // Each key is opened read-only and skipped when it does not exist, which leaves the
            // matching fields null. A value of a non-string type makes the string cast throw
            // InvalidCastException.
            RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(registryClintPath, false);
            if (OpenRegKey != null)
            {
                script_product = (string)OpenRegKey.GetValue(cszSCRIPT_PRODUCT);
                script_path = (string)OpenRegKey.GetValue(cszSCRIPT_PATH);
                OpenRegKey.Close();
            }

            OpenRegKey = Registry.LocalMachine.OpenSubKey(registryDTSPath, false);
            if (OpenRegKey != null)
            {
                _dts_workgroup = (string)OpenRegKey.GetValue(cszWebServerWorkGroup);
                OpenRegKey.Close();
            }

            OpenRegKey = Registry.LocalMachine.OpenSubKey(registryFmtApiPath, false);
            if (OpenRegKey != null)
            {
                disabledExtensions = (string)OpenRegKey.GetValue(cszDisabledExtensions);
                OpenRegKey.Close();
            }
        }

        public override BLEItemPropertyString Name
        {
            get
            {
                // A new property object is returned on each get.
                return new BLEItemPropertyString(this.GetType().FullName);
            }
        }

        public string SCRIPT_PRODUCT
        {
            get
            {
                return script_product;
            }
        }

        public string SCRIPT_PATH
        {
            get
            {
                return script_path;
            }
        }

        public string DisabledExtensions
        {
            get
            {
                return disabledExtensions;
            }
        }

        [BLEAction(BLEItemFMTAPISetting.ActionFMTAPIUpdateClintSetting, typeof(ControlRegistryPermission)), UMAPIPermissionAttribute(612)]
        public void UpdateClintSetting(string script_product, string script_path)
        {
            // The fields are updated even when the key is missing, but the registry write and
            // StateChanged happen only when the key opens.
            this.script_product = script_product;
            this.script_path = script_path;

            RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(registryClintPath, true);
            if (OpenRegKey != null)
            {
                OpenRegKey.SetValue(cszSCRIPT_PRODUCT, this.script_product);
                OpenRegKey.SetValue(cszSCRIPT_PATH, this.script_path);
                OpenRegKey.Close();

                if (StateChanged != null)
                    StateChanged(this);
            }
        }

        [BLEAction(BLEItemFMTAPISetting.ActionFMTAPIUpdateSetting, typeof(ControlRegistryPermission)), UMAPIPermissionAttribute(612)]
        public void UpdateFmtApiSetting(string disabledExtensions, bool fmtapiDebug, bool clintDebug, string ODBCSeparator)
        {
            RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(registryFmtApiPath, true);
            if (OpenRegKey != null)
            {
                // The finally block closes the key even if a SetValue throws.
                try
                {
                    OpenRegKey.SetValue(cszDisabledExtensions, disabledExtensions);

                    // The flags are stored as "y" or "n", which IsApiFmtOnDebug and IsClintOnDebug
                    // read back by their first letter.
                    OpenRegKey.SetValue(cszDebug, fmtapiDebug ? "y": "n");
                    OpenRegKey.SetValue(cszDebugClint, clintDebug ? "y" : "n");
                }
                finally
                {
                    OpenRegKey.Close();
                }
            }
            this.disabledExtensions = disabledExtensions;
            // The ODBC separator goes to a separate key. Unlike the other updates, StateChanged is
            // raised here whether or not either key opened.
            OpenRegKey = Registry.LocalMachine.OpenSubKey(registryJet, true);
            if (OpenRegKey != null)
            {
                OpenRegKey.SetValue(cszFormat, ODBCSeparator);
                OpenRegKey.Close();
            }

            if (StateChanged != null)
                StateChanged(this);
        }

        [BLEAction(BLEItemFMTAPISetting.ActionFMTAPIUpdateDTSSetting, typeof(ControlRegistryPermission)), UMAPIPermissionAttribute(612)]
        public void UpdateDTSSetting(string dts_workgroup)
        {
            // As in UpdateClintSetting, the cached value changes even when the key is absent, and
            // in that case the event is not raised.
            this._dts_workgroup = dts_workgroup;

            RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(registryDTSPath, true);
            if (OpenRegKey != null)
            {
                OpenRegKey.SetValue(cszWebServerWorkGroup, _dts_workgroup);
                OpenRegKey.Close();

                if (StateChanged != null)
                    StateChanged(this);
            }
        }

        public string WebServerWorkGroup
        {
            get
            {
                return _dts_workgroup;
            }
        }

        /// <summary>
        /// Returns "" when the key or value is missing or when reading throws anything, so callers
        /// never get null.
        /// </summary>
        private string GetRegistryString(string key, string name)
        {
            try
            {
                string val = "";
                RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(key, false);
                if (OpenRegKey != null)
                {
                    val = OpenRegKey.GetValue(name, "").ToString();
                    OpenRegKey.Close();
                }
                return val;
            }
            catch { }
            return "";
        }

        public bool IsApiFmtOnDebug
        {
            get
            {
                // Case-insensitive test of the first character: "Yes" becomes "yes" and gives
                // true, while "n" or an empty value gives false.
                string val = this.GetRegistryString(registryFmtApiPath, cszDebug).ToLower();
                return val.Length > 0 && val[0] == 'y';
            }
        }

        public bool IsClintOnDebug
        {
            get
            {
                string val = this.GetRegistryString(registryFmtApiPath, cszDebugClint).ToLower();
                return val.Length > 0 && val[0] == 'y';
            }
        }

        public string ODBCSeparator
        {
            get
            {
                // Read live from registryJet, so a value changed outside this item is seen on the
                // next access.
                return this.GetRegistryString(registryJet, cszFormat);
            }
        }

        /// <summary>
        /// Define ControlRegistryPermission as a class to control Registry access permission
        /// </summary>
        public class ControlRegistryPermission : IBLEActionCondition
        {
            /// <summary>
            /// Opening the FMT API key for writing is the probe: a SecurityException means no write
            /// permission and returns false. A missing key returns true, and other exceptions are
            /// not caught here.
            /// </summary>
            public bool Check(IBLEItem item)
            {
                try
                {
                    RegistryKey OpenRegKey = Registry.LocalMachine.OpenSubKey(registryFmtApiPath, true);
                    if (OpenRegKey != null)
                    {
                        OpenRegKey.Close();
                    }
                }
                catch (SecurityException e)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
