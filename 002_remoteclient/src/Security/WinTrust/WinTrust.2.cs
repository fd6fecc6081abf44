/*
 * Checks the Authenticode signature of the running executable, then of each listed module found
 * beside it, stopping at the first failure. VerifyEmbeddedSignatureForEXE derives the executable's
 * path and directory and calls VerifyEmbeddedSignature for the executable and then for each
 * existing module in arrModules order. VerifyEmbeddedSignature delegates to
 * WinTrustVerify.WinTrust.VerifyEmbeddedSignature, which also requires a matching publisher key,
 * and turns each failing result into a readable message written to the caller's ref string. The
 * class has only static members and cannot be instantiated.
 */
using System;
using System.Linq;
using System.Reflection;
using System.IO;

namespace Security.WinTrust
{
	internal sealed class WinTrust
	{
		// Here are some GUIDS required by various bits of code.
		// We'll need them to call the various API's.
		private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private WinTrust()
        {
        }

        /// <summary> 
        /// Verifies the signature of the running executable and of the installed modules.
        /// </summary>
        public static bool VerifyEmbeddedSignatureForEXE (ref string Erreur)
        {
            // CodeBase is a file URI with escaped characters; UriBuilder extracts its path part,
            // and UnescapeDataString restores sequences such as %20 to spaces before the result is
            // used as a file name.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            string pathName = Uri.UnescapeDataString(uri.Path);

            // The executable is checked first; if it fails, no module is examined and Erreur
            // describes the executable.
            if (!VerifyEmbeddedSignature(Path.GetFullPath(pathName), ref Erreur))
                return false;

            // Modules are expected in the executable's directory and are joined with a backslash,
            // so the paths take Windows form.
            string Dir = Path.GetDirectoryName(pathName);

            for (int i = 0; i < arrModules.Length; i++)
            {
                string fileName = Dir + @"\" + arrModules[i];
                // File.Exists short-circuits the check: a listed module that is not installed is
                // skipped, while one that is present must verify or the whole check fails with its
                // message.
                if (File.Exists(fileName) && !VerifyEmbeddedSignature(fileName, ref Erreur))
                {
                    return false;
                }
            }
            // Reached only when the executable and every present module verified; Erreur is then
            // left as the caller passed it.
            return true;
        }

        // Verify a file signed with the publisher's digital certificate
        static bool VerifyEmbeddedSignature (string sFileName, ref string Erreur)
        {
            // The wrapper reports Success only when WinVerifyTrust succeeds and the first signer's
            // public-key hash matches one of its known values; a mismatch or an exception comes
            // back as SubjectNotTrusted.
            WinVerifyTrustResult result = WinTrustVerify.WinTrust.VerifyEmbeddedSignature(sFileName);

            // Each named failure gets its own message naming the file; results without a case,
            // such as ActionUnknown, SubjectCertExpired or SignatureOrFileCorrupt, fall to the
            // default, which also prints the result value through {1}.
            switch (result)
            {
                case WinVerifyTrustResult.Success:
                    return true;

                case WinVerifyTrustResult.ProviderUnknown:
                    Erreur = String.Format("The file {0} have an unknown trust provider. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                case WinVerifyTrustResult.SubjectFormUnknown:
                    Erreur = String.Format("The file {0} have a subject not supported or known by the specified trust provider. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                case WinVerifyTrustResult.SubjectNotTrusted:
                    Erreur = String.Format("The file {0} have signature not signed by Fabrikam. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                case WinVerifyTrustResult.FileNotSigned:
                    Erreur = String.Format("The file {0} is not signed or have a signature that was not valid. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                case WinVerifyTrustResult.SubjectExplicitlyDistrusted:
                    Erreur = String.Format("The file {0} is not allowed by the admin or user. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                case WinVerifyTrustResult.SecuritySettings:
                    Erreur = String.Format("The file {0} have hash that represents the subject or the publisher was not explicitly trusted by the admin and the admin policy has disabled user trust. No signature, publisher or time stamp errors.A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
                    return false;

                default:
                    Erreur = String.Format("Image integrity of the file {0} is corrupted ({1}). A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName, result);
                    return false;
            }
        }

		/// <summary>
		/// File names checked relative to the executable's directory, in this order; the regions
		/// only group them, and the first present file that fails decides the reported error.
		/// </summary>
		static string[] arrModules = new string[] {	
													#region AudittraceOracle
													"apifmtloc0a.dll",
													"apifmtloc0c.dll",
													#endregion
													#region AudittraceSybase
													"apifmtloc07.dll",
													"apifmtloc09.dll",
													"apifmtloc10.dll",
													"apifmtloc16.dll",
													#endregion
													#region AudittraceSybaseDataLight
													"cffmtmod.dll",
													#endregion
													#region AudittraceDB2
													"cffmtmod0a.dll",
													"cffmtmod07.dll",
													"cffmtmod09.dll",
													"cffmtmod10.dll",
													"cffmtmod16.dll",
													#endregion
													#region Base technique
													"crnet.dll",
													"rem_client.dll",
													"Sage.Eb.Dts.Client.dll",
													"Sage.SCASServer.dll",
													"Sage.SCDTSServer.dll",
													"Sage.SCPSServer.dll",
													"fentelindage.dll",
													"xcsm.dll",
													"xdlo_com.dll",
													#endregion
													#region EmailServer
													"xmail.dll",
													"xmail0a.dll",
													"xmail07.dll",
													"xmail09.dll",
													"xmail10.dll",
													"xmail16.dll",
													"xmail.ocx",
													"xmail0a.ocx",
													"xmail07.ocx",
													"xmail09.ocx",
													"xmail10.ocx",
													"xmail16.ocx",
													#endregion
													#region Socle
													"xrtlib.dll",
													"xrtprot.dll",
													"mibevio.database.dll",
													"mibevio.environment.dll",
													"mibevio.fmtapi.dll",
													"mibevio.log.dll",
													"mibevio.fentelin.dll",
													"mibevio.types.dll",
													"mibevio.umapi.dll",
													"controls.dll",
													"umapilib.dll",
													"util.dll",
													"garteria.dll",
													#endregion
													#region WinLib
													"clint_ftp.dll",
													"clicom.dll",
													"clicrypt.dll",
													"clijava.dll",
													"clintdll.dll",
													"clitcp.dll",
													"clitrace.dll",
													"clitrans.dll",
													"clixml.dll",
													"setuplic.dll",
													"xclib.dll"
													#endregion
												};
	}
}
