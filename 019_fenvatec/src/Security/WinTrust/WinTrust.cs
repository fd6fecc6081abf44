/*
 * Checks the running executable's signature first and then the signature of each listed library
 * found in the same folder, stopping at the first failure. Each check goes through the static
 * VerifyEmbeddedSignature helper, which asks the WinTrustVerify class for a result and turns any
 * non-success result into a message for the user in the caller's Erreur string. Success leaves
 * Erreur unchanged.
 */
using System;

namespace Security.WinTrust
{
	/// <summary>
	/// Managed handler to deal with wintrust.dll operations
	/// </summary>
	sealed class WinTrust
	{
		//-------------------
		// Constants
		//-------------------
		static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
		/// <summary>
		/// File names relative to the executable's folder; a name that has no file beside the
		/// executable is skipped rather than treated as a failure.
		/// </summary>
		static string[] arrModules = new string[] 
			{
				"apifmtloc0a.dll",
				"apifmtloc0c.dll",
				"apifmtloc07.dll",
				"apifmtloc09.dll",
				"apifmtloc10.dll",
				"apifmtloc16.dll",
				"cffmtmod.dll",
				"cffmtmod0a.dll",
				"cffmtmod07.dll",
				"cffmtmod09.dll",
				"cffmtmod10.dll",
				"cffmtmod16.dll",
				"crnet.dll",
				"DTSANTIFRAUDE.dll",
				"DTSAPIBANK.dll",
				"DTSBANKSTATEMENT.dll",
				"DTSCOMMONPAY.dll",
				"DTSPAYMENT.dll",
				"DTSSXACLIENT.dll",
				"DTSTRANSPORT.dll",
				"rem_client.dll",
				"Sage.Eb.Dts.Client.dll",
				"Sage.fcs.client.dll",
				"Sage.fcs.xdlo.dll",
				"Sage.SCASServer.dll",
				"Sage.SCDTSServer.dll",
				"Sage.SCPSServer.dll",
				"fentelindage.dll",
				"xcsm.dll",
				"xdlo_com.dll",
				"xdlo_com_server.dll",
				"xmail.dll",
				"xmail.ocx",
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
				"xclib.dll",
				"Sage.fcs.client.dll",

			};

		/// <summary>
		/// Private so the class cannot be created; it is used only through its static methods.
		/// </summary>
		private WinTrust()
		{
		}

		/// <summary>
		/// Verify the embedded signature of an EXE file
		/// </summary>
		/// <returns>True if the verification was successful, false if not.</returns>
		public static bool VerifyEmbeddedSignatureForEXE(ref string Erreur)
		{
			// CodeBase is a file URI, so UriBuilder.Path returns it percent-escaped, for example
			// C:/My%20App/x.exe, which UnescapeDataString turns back into C:/My App/x.exe.
			System.UriBuilder uri = new System.UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
			string fullPath = System.Uri.UnescapeDataString(uri.Path);
			// GetFullPath normalises the URI path's forward slashes into a Windows path before the
			// executable is verified, ahead of any library.
			if (!VerifyEmbeddedSignature(System.IO.Path.GetFullPath(fullPath), ref Erreur))
			{
				return false;
			}
			string BasePath = System.IO.Path.GetDirectoryName(fullPath);
			for (int i = 0; i < arrModules.Length; i++)
			{
				// The directory from GetDirectoryName has no trailing separator, so one is added
				// by hand.
				string Module = BasePath + @"\" + arrModules[i];
				if (System.IO.File.Exists(Module))
				{
					// The first library that fails ends the loop, so Erreur describes only that
					// file and later libraries go unchecked.
					if (!VerifyEmbeddedSignature(Module, ref Erreur))
					{
						return false;
					}
				}
			}
			// Reached only when the executable and every library present have returned Success.
			return true;
		}
		//-------------------
		// Inner methods
		//-------------------

		private static bool VerifyEmbeddedSignature(string sFileName, ref string Erreur)
		{
			// Calls the same-named class nested in WinTrustVerify (part 002's WinTrust.cs, compiled
			// in), not this class, and gets back a WinVerifyTrustResult.
			WinVerifyTrustResult lStatus = WinTrustVerify.WinTrust.VerifyEmbeddedSignature(sFileName); 
			
			// Each known failure status sets a message naming the file, and then the switch falls
			// through to return false.
			switch (lStatus)
			{
				case WinVerifyTrustResult.Success :
					{
						return true;
					}
				case WinVerifyTrustResult.ProviderUnknown:
					{
						Erreur = string.Format("The file {0} have an unknown trust provider. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				case WinVerifyTrustResult.SubjectFormUnknown:
					{
						Erreur = string.Format("The file {0} have a subject not supported or known by the specified trust provider. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				case WinVerifyTrustResult.SubjectNotTrusted:
					{
						Erreur = string.Format("The file {0} have signature not signed by Contoso. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				case WinVerifyTrustResult.FileNotSigned:
					{
						Erreur = string.Format("The file {0} is not signed or have a signature that was not valid. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				case WinVerifyTrustResult.SubjectExplicitlyDistrusted:
					{
						Erreur = string.Format("The file {0} is not allowed by the admin or user. A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				case WinVerifyTrustResult.SecuritySettings:
					{
						Erreur = string.Format("The file {0} have hash that represents the subject or the publisher was not explicitly trusted by the admin and the admin policy has disabled user trust. No signature, publisher or time stamp errors.A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName);
						break;
					}
				default:
					{
						// Any status without its own case, such as a corrupted image, puts the raw
						// enum value into the message so it can still be identified.
						Erreur = string.Format("Image integrity of the file {0} is corrupted ({1}). A recent hardware or software change might have installed a file that is signed incorrectly or damaged, or that might be malicious software from an unknown source.", sFileName, lStatus);
						break;
					}
			}
			// Every branch except Success ends here, after Erreur has been set.
			return false;
		}
	}
}
