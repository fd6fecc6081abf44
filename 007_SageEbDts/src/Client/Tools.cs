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
                string v = (string)Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS").GetValue("WebServerURL");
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
                datapath = (string)Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS").GetValue("DataFilePath");
                if (datapath == null ||datapath == "")
                {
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
                path = (String)Registry.LocalMachine.OpenSubKey("Software\\RALDEVIO\\DTS").GetValue("LogFilePath");
                if (path == null || path == "")
                {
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
