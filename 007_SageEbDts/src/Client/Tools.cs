/*
 * Resolves client settings from string values under one fixed HKEY_LOCAL_MACHINE registry key: the
 * server URL, the data file folder and the log file folder. Each method returns a built-in default
 * when its value is missing or empty, or when the lookup throws. The defaults are a localhost URL
 * on port 6969 and two folders under the user's temp path.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Sage.Eb.Dts.Client
{
    public static class Tools
    {
        internal enum ConnectorTyeEnum
        {
            uri,
            strg,
            memstr,
            filestr,
            iset,
            nil
        }


        public static string GetServerAddress()
        {
            try
            {
                string uri = "http://localhost:6969";
                string v;
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS"))
                {
                    // When the key is absent, OpenSubKey returns null and GetValue then throws a
                    // NullReferenceException, which the catch turns into the default. A value that
                    // is not a string fails the cast and ends in the default the same way.
                    v = (string)key.GetValue("WebServerURL");
                }
                if (v != null && v != "")
                {
                    return v;
                }
                else
                {
                    return uri;
                }
            }
            catch  
            {
                return "http://localhost:6969";
            }

        }

        public static string GetDataFilePath()
        {
            try
            {
                string datapath = "";
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS"))
                {
                    datapath = (string)key.GetValue("DataFilePath");
                }
                if (datapath == null ||datapath == "")
                {
                    // GetTempPath ends with a separator, so a temp folder of C:\Temp\ gives
                    // C:\Temp\DTS\DataFile.
                    datapath = Path.GetTempPath() + "DTS\\DataFile";
                }
                return datapath;
            }
            catch
            {
                return Path.GetTempPath() + "DTS\\DataFile";
            }
        }

        public static string GetLogFilePath()
        {
            try
            {
                String path = "";
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS"))
                {
                    path = (String)key.GetValue("LogFilePath");
                }
                if (path == null || path == "")
                {
                    // This follows the same fallback rule as the data path, ending in DTS\LogFile.
                    path = Path.GetTempPath() + "DTS\\LogFile";
                }
                return path;
            }
            catch
            {
                return Path.GetTempPath() + "DTS\\LogFile";
            }
        }
    }

}
