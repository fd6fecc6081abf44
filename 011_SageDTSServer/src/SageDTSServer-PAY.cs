/*
 * Turns an uploaded file into a payment file by running an external clint4 interpreter twice, then
 * logs the request in a history database and decrements the caller's remaining quota.
 * IntFileToPayFile unpacks the base64 gzip input into a temp file and reads its first six bytes as
 * a regime code. It passes that code to m_ClintExecutePay, which first runs a script that names
 * the script for that code (m_GetClintName). It then runs the named script to write a .fin file,
 * and optionally a .lin file, in the temp folder (m_GetClintPay). The outputs are zipped and
 * base64-encoded into the RetourPayFile and all temp files are deleted. Histo runs only after
 * that, so a quota refusal is raised after the conversion has already run.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Data.OleDb;
using GarteRia;

namespace Sage.DTSServer
{
    /// <summary>
    /// Response of the payfile route. file and linkfile carry gzip-compressed, base64-encoded
    /// outputs, and linkfile stays null when no link file was requested.
    /// </summary>
    public class RetourPayFile
    {
        public Erreur error;
        public string file;
        public string linkfile;
    }

    /// <summary>
    /// Request body of the payfile route. file is base64 gzip data. cset is passed to the script
    /// with its quotes stripped. encodage equal to UTF8 (in any case) makes the output start with a
    /// byte order mark. A non-empty linkfile asks for a second output file.
    /// </summary>
    public class DataPayIntFile
    {
        public string sageid;
        public string file;
        public string cset;
        public string encodage;
        public string linkfile;
    }

    class PAY
    {
        /// <summary>
        /// Checks the caller's quota in DTS_ACCESS. When CPTCOUR is above zero, it logs the request
        /// in DTS_HISTO and stores CPTCOUR minus one: for example, 3 becomes 2, while 0 raises
        /// "Access expired" and an unknown user raises "Access denied". Any failure reaches the
        /// caller as an ApplicationException carrying only the inner message.
        /// </summary>
        private void Histo(DataPayIntFile p_oDPIF)
        {
            OleDbConnection oCnn = null;
            OleDbDataReader poDr = null;

            try
            {
                // recupere sageid
                string strSageId = p_oDPIF.sageid.Length == 0 ? "default" : p_oDPIF.sageid;

                // parametres worgroup xcs (base histo)
                RegistryKey rkWebServ = Registry.LocalMachine.OpenSubKey("Software\\XRT\\DTS");
                // The workgroup setting is read from HKLM\Software\XRT\DTS, and Login turns it
                // into the OLE DB connection string for the history base.
                string strConnWGp = (string)rkWebServ.GetValue("WebServerWorkGroup");

                // base histo
                Login loginwgp = new Login();
                oCnn = new OleDbConnection(loginwgp.getWorkgroupXCSConnString(strConnWGp));
                oCnn.Open();

                // recupere le droit de l'utilisateur
                OleDbCommand oCmd = new OleDbCommand(string.Format("SELECT CPTDEB, CPTCOUR FROM DTS_ACCESS WHERE USERID = ?", strSageId), oCnn);
                // The user id is bound as a positional parameter. The Format call has no
                // placeholder in its text, so the query string it produces is unchanged.
                oCmd.Parameters.Add("@p1", OleDbType.WChar).Value = strSageId;
                poDr = oCmd.ExecuteReader();

                if (poDr.Read())
                {
                    decimal cptdeb = poDr.GetDecimal(0);
                    decimal cptcour = poDr.GetDecimal(1);

                    if (cptcour > 0)
                    {
                        // insert histo
                        OleDbCommand oDbInsertCommand = new OleDbCommand("INSERT INTO DTS_HISTO(DATEHST,SESSIONID,WEBROUTE,DATA,USERID) VALUES (?,?,?,?,?)", oCnn);
                        oDbInsertCommand.Parameters.Add("@p1", OleDbType.Date).Value = DateTime.Now;
                        oDbInsertCommand.Parameters.Add("@p2", OleDbType.WChar).Value = System.Guid.NewGuid().ToString();
                        oDbInsertCommand.Parameters.Add("@p3", OleDbType.WChar).Value = "payfile";
                        oDbInsertCommand.Parameters.Add("@p4", OleDbType.LongVarWChar).Value = new JavaScriptSerializer().Serialize(p_oDPIF);
                        oDbInsertCommand.Parameters.Add("@p5", OleDbType.WChar).Value = strSageId;
                        // The open reader must be closed before another command can run on the
                        // same connection.
                        poDr.Close();
                        poDr = oDbInsertCommand.ExecuteReader();

                        // update compteur
                        OleDbCommand oDbUpdateCommand = new OleDbCommand("UPDATE DTS_ACCESS SET CPTCOUR = ? WHERE USERID = ?", oCnn);
                        // The prefix decrement stores one less than the value read.
                        oDbUpdateCommand.Parameters.Add("@p1", OleDbType.Decimal).Value = --cptcour;
                        oDbUpdateCommand.Parameters.Add("@p2", OleDbType.WChar).Value = strSageId;
                        poDr.Close();
                        poDr = oDbUpdateCommand.ExecuteReader();
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("Access expired for {0} : {1}/{2}", strSageId, cptcour, cptdeb));
                    }
                }
                else
                {
                    throw new ApplicationException(string.Format("Access denied for {0}", strSageId));
                }
            }
            catch (Exception e)
            {
                // Only the message survives the rewrap; the original exception type and stack are
                // not passed up.
                throw new ApplicationException(e.Message);
            }
            finally
            {
                // Runs on both success and error paths, closing the reader before its connection.
                if (poDr != null)
                    poDr.Close();

                if (oCnn != null)
                    oCnn.Close();
            }
        }

        /// <summary>
        /// Drains the redirected standard output before waiting, so the child cannot stall on a
        /// full pipe. The text itself is discarded, and the exit code is not checked.
        /// </summary>
        private void m_GetClintPay(string p_strClintExe, string p_strArgs)
        {
            Process oProcess = new Process { StartInfo = { FileName = p_strClintExe, Arguments = p_strArgs, UseShellExecute = false, RedirectStandardOutput = true } };

            oProcess.Start();
            oProcess.StandardOutput.ReadToEnd();
            oProcess.WaitForExit();

            oProcess.Close();
        }

        /// <summary>
        /// Same launch as m_GetClintPay, but the trimmed standard output is returned; here it is
        /// the script name for a regime code. Null or empty output is returned unchanged.
        /// </summary>
        private string m_GetClintName(string p_strClintExe, string p_strArgs)
        {
            Process oProcess = new Process { StartInfo = { FileName = p_strClintExe, Arguments = p_strArgs, UseShellExecute = false, RedirectStandardOutput = true } };

            oProcess.Start();
            string strRetour = oProcess.StandardOutput.ReadToEnd();

            if (!string.IsNullOrEmpty(strRetour))
            {
                strRetour = strRetour.Trim();
            }

            oProcess.WaitForExit();

            oProcess.Close();

            return strRetour;
        }

        /// <summary>
        /// Both output paths come from one GUID in the temp folder, so they share a base name, such
        /// as X.fin and X.lin. The .lin path is assigned only when a link file was requested;
        /// otherwise p_strResLinkFileName keeps the value it came in with.
        /// </summary>
        private void m_ClintExecutePay(string p_strCset, string p_strEncode, string p_strFile, string p_strLinkFileName, string p_strCodeRegime, ref string p_strResFinalFileName, ref string p_strResLinkFileName)
        {
            Guid uid = Guid.NewGuid();

            p_strResFinalFileName = Path.GetTempPath() + uid.ToString() + ".fin";
            if (!string.IsNullOrEmpty(p_strLinkFileName))
            {
                p_strResLinkFileName = Path.GetTempPath() + uid.ToString() + ".lin";
            }

            // For UTF8, the .fin file is created beforehand holding only the UTF-8 byte order
            // mark, so it exists and starts with that mark before the script runs.
            if (String.Compare(p_strEncode, "UTF8", true) == 0)
            {
                var preamble = new UTF8Encoding(true).GetPreamble();

                using (var fs = File.Create(p_strResFinalFileName))
                {
                    if (fs != null)
                    {
                        fs.Write(preamble, 0, preamble.Length);
                        fs.Close();
                    }
                }
            }

            // get path clint
            RegistryKey rkSetting = Registry.LocalMachine.OpenSubKey("Software\\XRT\\CLINT\\Setting");
            string strPathClint4 = (string)rkSetting.GetValue("CLINT4_PATH");
            string strPathScripts = (string)rkSetting.GetValue("SCRIPT_PRODUCT");
            rkSetting.Close();

            // The registry values are concatenated without separators, so they must end with a
            // backslash.
            string strClintExe = strPathClint4 + "clint4.exe";
            // int.Parse normalises the six-character regime code, so "000042" is passed as "42".
            // Non-numeric text throws a FormatException, which ends the whole call.
            string strArgs = "-i\"" + strPathScripts + "Payment\" " + "\"GetClintFile.cli\" " + "\"" + int.Parse(p_strCodeRegime).ToString() + "\"";
            string strFilPaths = m_GetClintName(strClintExe, strArgs);

            // Quotes are removed so the value cannot close its quoted -cset: argument early; a
            // null cset becomes empty.
            string strCset = (p_strCset ?? "").Replace("\"", "");
            // The second run gives the named script the input file, the temp folder without its
            // trailing backslash, and the output, link and charset options. With no link file
            // requested, -linkfile: is passed with an empty path.
            strArgs = "-i\"" + strPathScripts + "Payment\" " + "\"" + strFilPaths + "\"" + " " + "\"" + p_strFile + "\"" + " \"" + Path.GetTempPath().TrimEnd('\\') + "\" \"-outputfile:" + p_strResFinalFileName + "\" \"-linkfile:" + p_strResLinkFileName + "\" \"-cset:" + strCset + "\"";

            m_GetClintPay(strClintExe, strArgs);
        }

        public void IntFileToPayFile(ref RetourPayFile p_oRPF, DataPayIntFile p_oDPIF)
        {
            string strInputFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDPIF.file));
            string strCset = p_oDPIF.cset;
            string strEncode = p_oDPIF.encodage;
            string strLinkFile = p_oDPIF.linkfile;

            string codeRegime = "";

            using (FileStream fs = File.OpenRead(strInputFile))
            {
                // Read may return fewer than six bytes; any unread positions in the buffer stay
                // zero.
                byte[] buffer = new byte[6];
                fs.Read(buffer, 0, buffer.Length);
                codeRegime = Encoding.UTF8.GetString(buffer);
            }

            string strResFinalFileName = null;
            string strResLinkFileName = null;

            try
            {
                // strResLinkFileName stays null unless a link file name was supplied, and that
                // decides whether linkfile is returned.
                m_ClintExecutePay(strCset, strEncode, strInputFile, strLinkFile, codeRegime, ref strResFinalFileName, ref strResLinkFileName);

                p_oRPF.file = Convert.ToBase64String(File.ReadAllBytes(strResFinalFileName).Zip());
                p_oRPF.linkfile = strResLinkFileName == null ? null : Convert.ToBase64String(File.ReadAllBytes(strResLinkFileName).Zip());
            }
            finally
            {
                // The input and output temp files are removed whether or not the conversion
                // succeeded.
                File.Delete(strInputFile);
                if (strResFinalFileName != null)
                    File.Delete(strResFinalFileName);
                if (strResLinkFileName != null)
                    File.Delete(strResLinkFileName);
            }

            // Quota and history are updated only after a successful conversion. If Histo throws,
            // p_oRPF already holds the outputs.
            Histo(p_oDPIF);
        }
    }
}
