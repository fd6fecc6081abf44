/*
 * Exposes a WCF REST service with JSON routes for listing supported conversion formats, returning
 * entry-field definitions, importing bank or ledger files, and building payment files. Each
 * response carries an Erreur whose number is 0 on success and a route-specific code otherwise.
 * File payloads travel as gzip-compressed, base64-encoded text. The import route unpacks the
 * upload to a temp file, runs clint4 on a script chosen by format name, and returns its JSON
 * output and log. It then checks and decrements the caller's quota in the history database. The
 * payfile route hands the same kind of work to PAY.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Reflection;
using System.Web.Hosting;
using System.Data.OleDb;

using GarteRia;

namespace Sage.DTSServer
{
    /// <summary>
    /// Routes are relative to the service base address. The three GET routes take no input, and the
    /// two WebInvoke routes without a Method use POST and read a bare JSON body mapped onto
    /// DataImport or DataPayIntFile.
    /// </summary>
    [ServiceContract]
    public interface IDTS
    {
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "sourceformat")]
        [OperationContract]
        RetourSourceFormat GetSourceFormat();

        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "entryfields/bs")]
        [OperationContract]
        RetourEntryFields GetEntryFieldsBS();

        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "entryfields/gl")]
        [OperationContract]
        RetourEntryFields GetEntryFieldsGL();

        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "import")]
        [OperationContract]
        RetourImport PostImport(DTS.DataImport di);

        [WebInvoke(RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "payfile")]
        [OperationContract]
        RetourPayFile IntFileToPayFile(DataPayIntFile p_oDPIF);
    }

    /// <summary>
    /// Serialized to JSON as an object with a formatlist array before being zipped into
    /// RetourSourceFormat.formats.
    /// </summary>
    public class FormatsList
    {
        public List<Format> formatlist;
    }

    public class RetourSourceFormat
    {
        public Erreur error;
        public string formats; // json zip base64
    }

    /// <summary>
    /// fields holds the matching entries JSON file, gzip-compressed and base64-encoded. Error
    /// number 4 is set when that file cannot be read.
    /// </summary>
    public class RetourEntryFields 
    {
        public Erreur error;
        public string fields;
    }

    /// <summary>
    /// file and filelog hold the converter's JSON output and log. Both are null when conversion
    /// fails or the quota check refuses the call.
    /// </summary>
    public class RetourImport
    {
        public Erreur error;
        public string file;
        public string filelog;
    }

    /// <summary>
    /// Number 0 means success. description starts empty, so success responses carry an empty string
    /// rather than null.
    /// </summary>
    public class Erreur
    {
        public int number;
        public string description = "";
    }

    /// <summary>
    /// Name values match the labels ClintExecute switches on to pick a conversion script.
    /// </summary>
    public class Format
    {
        public string Name;
        public string Description;
        public string Version;
    }

    public class DTS : IDTS
    {
        public DTS()
        {
            m_oPay = new PAY();
        }

        ~DTS()
        {
            m_oPay = null;
        }

        /// <summary>
        /// Returns a fixed list of six formats. Nothing is read from disk, so the error number
        /// stays 0.
        /// </summary>
        public RetourSourceFormat GetSourceFormat()
        {
            RetourSourceFormat rsf = new RetourSourceFormat();
            rsf.error = new Erreur();

            FormatsList fl = new FormatsList();

            fl.formatlist = new List<Format>()
            {
                new Format()
                {
                    Name = "DTS_BS_CONVERT_AFB120",
                    Description = "Conversion AFB120",
                    Version = "1.0.0"
                },
                new Format()
                {
                    Name = "DTS_BS_CONVERT_AEB43",
                    Description = "Conversion AEB43",
                    Version = "1.0.0"
                },
                new Format()
                {
                    Name = "DTS_BS_CONVERT_MT940",
                    Description = "Conversion MT940",
                    Version = "1.0.0"
                },
                new Format()
                {
                    Name = "DTS_BS_CONVERT_CAMT053",
                    Description = "Conversion CAMT053",
                    Version = "1.0.0"
                },
                new Format()
                {
                    Name = "DTS_BS_CONVERT_XRTCERG",
                    Description = "Conversion XRTCERG",
                    Version = "1.0.0"
                },
                new Format()
                {
                    Name = "DTS_GL_CONVERT",
                    Description = "Conversion GL",
                    Version = "1.0.0"
                }
            };


            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            // To read the list, a client must base64-decode, then gunzip, then parse the JSON.
            rsf.formats = Convert.ToBase64String(jsSerializer.Serialize(fl).Zip());

            return rsf;
        }

        /// <summary>
        /// Reads &lt;app root&gt;\entries\&lt;type&gt;-entries.json, such as
        /// entries\bs-entries.json, and returns it zipped as UTF-8. Any failure, not only a missing
        /// file, is reported as error 4.
        /// </summary>
        private RetourEntryFields GetEntryFields(string strType)
        {
            RetourEntryFields ref_ = new RetourEntryFields();
            ref_.error = new Erreur();

            try
            {
                // Under ASP.NET hosting the application's physical path is used; outside it, the
                // folder of the entry executable is used instead.
                string strPath = HostingEnvironment.ApplicationPhysicalPath == null ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) : HostingEnvironment.ApplicationPhysicalPath;

                // recupere le nom/description
                string json = File.ReadAllText(strPath + string.Format("\\entries\\{0}-entries.json", strType));

                ref_.fields = Convert.ToBase64String(json.Zip());
            }
            catch (Exception)
            {
                ref_.error.number = 4;
                ref_.error.description = "Entry fields file not found";
            }

            return ref_;
        }

        public RetourEntryFields GetEntryFieldsBS()
        {
            return GetEntryFields("bs");
        }

        public RetourEntryFields GetEntryFieldsGL()
        {
            return GetEntryFields("gl");
        }

        /// <summary>
        /// Body of the import route. sageid identifies the caller for the quota (an empty value
        /// maps to "default"), name is one of the format names, and file is the gzip-compressed
        /// upload in base64.
        /// </summary>
        public class DataImport
        {
            public string sageid;

            public string name;
            
            public string file;
        }

        /// <summary>
        /// Runs clint4.exe on the script for the given format, passing the input and output paths,
        /// and waits for it to finish. The result is 0 unless the launch fails, in which case
        /// number is 2 and the description ends with the step trail. The interpreter's exit code is
        /// not checked.
        /// </summary>
        private Erreur ClintExecute(string strTraitement, string strFileBANK, string strFileJSON)
        {
            Erreur err = new Erreur();

            // DROITS : écriture dans les dossiers temporaires et de l'application
            // si l'utilisateur "NETWORK SERVICE" ou "SYSTEM" sont mis en tant que
            //   contrôleur totale sur le dossier "%SystemDrive%\Users\%CurrentUser%\AppData\Local\Temp"
            //   et ses sous-dossiers, puis redémarrez IIS, celà devrait fonctionner
            //
            // ATTENTION : cette methode surchargera tous les droits pour ces dossiers (héritage bloqué),
            //             ce qui peut avoir pour effet de bloquer l'accès de l'utilisateur connecté à ses
            //             propres fichiers. Pour restaurer les droits utilisateur, en tant qu'Admin, ouvrez
            //             une ligne de commande, et tapez "icacls /reset /t ."

            string strDebug = "";

            // strDebug gains a marker before each step, so the error text shows how far the method
            // got. If the registry key is absent, OpenSubKey returns null and GetValue throws,
            // giving " OpenSubKey  GetValue: CLINT4_PATH ".
            try
            {
                strDebug += " OpenSubKey ";

                RegistryKey rkSetting = Registry.LocalMachine.OpenSubKey("Software\\XRT\\CLINT\\Setting");

                strDebug += " GetValue: CLINT4_PATH ";
                string strPathClint4 = (string)rkSetting.GetValue("CLINT4_PATH");
                strDebug += " GetValue: SCRIPT_PRODUCT ";
                string strPathScripts = (string)rkSetting.GetValue("SCRIPT_PRODUCT");
                rkSetting.Close();

                strDebug += " Format Path ";
                string strFilPaths = strPathScripts;
                // An unknown format name matches no case, so the script path becomes
                // SCRIPT_PRODUCT followed only by "_Main.cli".
                switch(strTraitement)
                {
                    case "DTS_BS_CONVERT_AFB120": strFilPaths = strFilPaths + "e_rel120\\AFB120E_2_NEXTBKMVT"; break;
                    case "DTS_BS_CONVERT_AEB43": strFilPaths = strFilPaths + "aeb43\\AEB43_2_NEXTBKMVT"; break;
                    case "DTS_BS_CONVERT_CAMT053": strFilPaths = strFilPaths + "XML_CAMT053\\CAMT053_2_NEXTBKMVT"; break;
                    case "DTS_BS_CONVERT_MT940": strFilPaths = strFilPaths + "mt940\\MT940_2_NEXTBKMVT"; break;
                    case "DTS_GL_CONVERT": strFilPaths = strFilPaths + "GL\\COMPTA_2_RAPPRO"; break;
                    case "DTS_BS_CONVERT_XRTCERG": strFilPaths = strFilPaths + "XRTCERG\\XRTCERG_2_NEXTBKMVT"; break;
                }
                // For example, DTS_BS_CONVERT_MT940 gives
                // <scripts>mt940\MT940_2_NEXTBKMVT_Main.cli.
                strFilPaths = strFilPaths + "_Main.cli";  
                
                string strClintExe = strPathClint4 + "clint4.exe";
                // -i points the interpreter at the Common script folder. The script receives the
                // input file and the JSON output path; the log path is not passed to it.
                string strArgs = "-i\"" + strPathScripts + "Common\" \"" + strFilPaths + "\"" + " \"" + strFileBANK + "\" \"" + strFileJSON + "\"";

                strDebug += " ProcessStartInfo ";

                // lance calcul
                using (Process p = Process.Start(new ProcessStartInfo(strClintExe, strArgs) { CreateNoWindow = true, UseShellExecute = true }))
                {
                    // Blocking until exit means PostImport reads the output files only after the
                    // interpreter has stopped.
                    p.WaitForExit();
                }
            }
            catch (Exception e)
            {
                err.number = 2;
                err.description = e.Message + "[" + strDebug + "]";
            }

            return err;
        }

        /// <summary>
        /// Same quota logic as PAY.Histo, but reported through Erreur instead of exceptions. It
        /// returns 998 for an unknown user, 999 when CPTCOUR is zero or less, and 5 for any
        /// registry or database failure. It returns 0 after the history row is written and CPTCOUR
        /// is decremented, for example from 10 to 9.
        /// </summary>
        private Erreur Histo(DataImport di)
        {
            OleDbConnection poDb = null;
            OleDbDataReader poDr = null;
            Erreur err = new Erreur();

            try
            {
                string strSageId = di.sageid.Length == 0 ? "default" : di.sageid;

                // parametres worgroup xcs (base histo)
                RegistryKey rkWebServ = Registry.LocalMachine.OpenSubKey("Software\\XRT\\DTS");
                string strConnWGp = (string)rkWebServ.GetValue("WebServerWorkGroup");

                // base histo
                Login loginwgp = new Login();
                poDb = new OleDbConnection(loginwgp.getWorkgroupXCSConnString(strConnWGp));
                poDb.Open();

                // recupere le droit de l'utilisateur
                OleDbCommand oDbSelectCommand = new OleDbCommand(string.Format("SELECT CPTDEB, CPTCOUR FROM DTS_ACCESS WHERE USERID = ?", strSageId), poDb);
                oDbSelectCommand.Parameters.Add("@p1", OleDbType.WChar).Value = strSageId;
                poDr = oDbSelectCommand.ExecuteReader();

                if (poDr.Read())
                {
                    decimal cptdeb = poDr.GetDecimal(0);
                    decimal cptcour = poDr.GetDecimal(1);

                    if(cptcour > 0)
                    {
                        // insert histo
                        OleDbCommand oDbInsertCommand = new OleDbCommand("INSERT INTO DTS_HISTO(DATEHST,SESSIONID,WEBROUTE,DATA,USERID) VALUES (?,?,?,?,?)", poDb);
                        oDbInsertCommand.Parameters.Add("@p1", OleDbType.Date).Value = DateTime.Now;
                        oDbInsertCommand.Parameters.Add("@p2", OleDbType.WChar).Value = System.Guid.NewGuid().ToString();
                        oDbInsertCommand.Parameters.Add("@p3", OleDbType.WChar).Value = "import";
                        oDbInsertCommand.Parameters.Add("@p4", OleDbType.LongVarWChar).Value = new JavaScriptSerializer().Serialize(di);
                        oDbInsertCommand.Parameters.Add("@p5", OleDbType.WChar).Value = strSageId;
                        poDr.Close();
                        poDr = oDbInsertCommand.ExecuteReader();

                        // update compteur
                        OleDbCommand oDbUpdateCommand = new OleDbCommand("UPDATE DTS_ACCESS SET CPTCOUR = ? WHERE USERID = ?", poDb);
                        oDbUpdateCommand.Parameters.Add("@p1", OleDbType.Decimal).Value = --cptcour;
                        oDbUpdateCommand.Parameters.Add("@p2", OleDbType.WChar).Value = strSageId;
                        poDr.Close();
                        poDr = oDbUpdateCommand.ExecuteReader();
                    } else
                    {
                        err.number = 999;
                        err.description = string.Format("Access expired for {0} : {1}/{2}", strSageId, cptcour, cptdeb);
                        // Returning from inside try still runs the finally block, so the reader
                        // and connection are closed on this path too.
                        return err;
                    }
                }
                else
                {
                    err.number = 998;
                    err.description = string.Format("Access denied for {0}", strSageId);
                    return err;
                }
            }
            catch (Exception e)
            {
                err.number = 5;
                err.description = e.Message;
            }
            finally
            {
                if (poDr != null)
                    poDr.Close();

                if (poDb != null)
                    poDb.Close();
            }

            return err;
        }

        /// <summary>
        /// The order matters here. The input file is deleted right after conversion, the outputs
        /// are read only when conversion reports 0, and the quota is charged last, so a refused
        /// quota blanks results already read.
        /// </summary>
        public RetourImport PostImport(DataImport di)
        {
            RetourImport ri = new RetourImport();
            ri.error = new Erreur();

            try
            {
                // recupere le fichier
                byte[] bytes = Convert.FromBase64String(di.file);

                // extrait dans un fichier temporaire
                string strInputFile = bytes.UnzipInFile();
                // Output names derive from the temp name: tmp1A.tmp gives tmp1A.tmp.JSON and
                // tmp1A.tmp.JSON.LOG.
                string strOutputFile = strInputFile + ".JSON";
                string strLogFile = strOutputFile + ".LOG";

                // processing avec convertion
                ri.error = ClintExecute(di.name, strInputFile, strOutputFile);

                // supprime le fichier temporaire
                File.Delete(strInputFile);

                try
                {
                    if(ri.error.number == 0)
                    {
                        // recupere les fichiers
                        ri.file = Convert.ToBase64String(File.ReadAllText(strOutputFile).Zip());
                        // ReadAllText followed by Zip re-encodes the text as UTF-8 without a byte
                        // order mark.
                        ri.filelog = Convert.ToBase64String(File.ReadAllText(strLogFile).Zip());

                        // historise le resultat
                        ri.error = Histo(di);

                        // A failed quota check clears the outputs, so the caller receives only the
                        // error.
                        if(ri.error.number != 0)
                        {
                            ri.file = null;
                            ri.filelog = null;
                        }
                    }
                }
                finally
                {
                    // supprime les fichiers temporaires
                    File.Delete(strOutputFile);
                    // Deletion runs even when reading fails. File.Delete does not throw for a file
                    // that is absent, so a missing log does not raise here.
                    File.Delete(strLogFile);
                }
            }
            catch (Exception e)
            {
                // Catches errors outside ClintExecute and Histo, such as bad base64, a corrupt
                // gzip stream or a missing output file. It overwrites any earlier result with
                // number 1.
                ri.error.number = 1;
                ri.error.description = e.Message;
            }

            return ri;
        }

        /// <summary>
        /// Created by the constructor, one per DTS instance. The PAY code shown has no fields, so
        /// it keeps no state between calls.
        /// </summary>
        private PAY m_oPay;

        /// <summary>
        /// Wraps PAY.IntFileToPayFile. Success yields error 0, and any exception, including a quota
        /// refusal from PAY.Histo, becomes error 10 with its message. In that case any outputs
        /// already placed on oRPF are still returned.
        /// </summary>
        public RetourPayFile IntFileToPayFile(DataPayIntFile p_oDPIF)
        {
            RetourPayFile oRPF = new RetourPayFile();
            oRPF.error = new Erreur();

            try
            {
                m_oPay.IntFileToPayFile(ref oRPF, p_oDPIF);

                oRPF.error.number = 0;
                oRPF.error.description = "";
            }
            catch (Exception e)
            {
                oRPF.error.number = 10;
                oRPF.error.description = e.Message;
            }

            return oRPF;
        }
    }
}
