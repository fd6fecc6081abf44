/*
 * Reads and writes the security level stored in the UMAPI configuration section, opening, editing
 * and closing an XlConfiguration object on each call. GetSecurityLevel asks the user through a
 * dialog when reading fails, then saves the answer so later reads find it. SetSecurityLevel
 * overwrites the stored value directly.
 */
using System;
using System.Windows.Forms;
using UMAPILib;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace GarteRia
{
    public class UMAPIOperatingMode
    {
        private const string cszCountSecurityLevel = "CountSecurityLevel";
        private const string cszUMAPI = "UMAPI";
        private const string cszSA = "sa";
        public UMAPIOperatingMode()
        {
        }
        public UmapiEnums.UmapiSecurityLevelEnum GetSecurityLevel()
        {
            UmapiEnums.UmapiSecurityLevelEnum countSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.UmapiGroupSecurityLevel;
            // On tente de récupère le mode d'authentification
            // Pas besoin de faire un CloseHandle plus loin.
            XRTLIBLib.XlConfiguration config = new XRTLIBLib.XlConfiguration();
            try
            {
                config.Open(cszUMAPI);
                countSecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)Convert.ToInt32(config.get_Property(cszCountSecurityLevel));
                // A stored value of zero is treated as the group security level, so reading "0"
                // returns UmapiGroupSecurityLevel.
                countSecurityLevel = (countSecurityLevel == 0) ? UmapiEnums.UmapiSecurityLevelEnum.UmapiGroupSecurityLevel : countSecurityLevel;
            }
            catch
            {
                // Any failure to open or parse the setting ends up here. The level chosen in the
                // dialog is written back as integer text, and Update commits it.
                dlgSetSecurityLevel rtMode = new dlgSetSecurityLevel();
                // On demande à l'utilisateur de saisir l'architecture ss laquelle fonctionne 
                rtMode.ShowDialog();
                countSecurityLevel = rtMode.CountSecurityLevel;
                rtMode.Dispose();
                int i = (int)countSecurityLevel;
                config.set_Property(cszCountSecurityLevel, i.ToString());
                config.set_Property(cszSA, "");
                config.Update();
            }
            config.Close();
            return countSecurityLevel;
        }
        public void SetSecurityLevel(UmapiEnums.UmapiSecurityLevelEnum countSecurityLevel)
        {
            XRTLIBLib.XlConfiguration config = new XRTLIBLib.XlConfiguration();
            // Exceptions from opening or writing are swallowed, so callers get no sign the level
            // was not saved, and Close still runs afterward.
            try
            {
                config.Open(cszUMAPI);
                int i = (int)countSecurityLevel;
                config.set_Property(cszCountSecurityLevel, i.ToString());
                config.Update();
            }
            catch
            {
            }
            config.Close();
        }
    }
}
