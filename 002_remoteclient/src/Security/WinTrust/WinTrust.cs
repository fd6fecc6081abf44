using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Security.WinTrust
{
    #region enum

    // The result codes returned by the signature verification.
    public enum WinVerifyTrustResult : uint
    {
        // The subject passed all the tests.
        Success = 0,

        // The trust provider is not recognized on this system.
        ProviderUnknown = 0x800b0001,

        // The trust provider does not support the specified action.
        ActionUnknown = 0x800b0002,

        // The trust provider does not support the form specified for the subject.
        SubjectFormUnknown = 0x800b0003,

        // The subject failed the specified verification action.
        SubjectNotTrusted = 0x800b0004,

        // File is not signed
        FileNotSigned = 0x800B0100,

        // The subject is not trusted for the specified action.
        SubjectExplicitlyDistrusted = 0x800B0111,

        // The digital signature of the subject did not verify.
        SignatureOrFileCorrupt = 0x80096010,

        // The signer's certificate has expired
        SubjectCertExpired = 0x800b0101,

        // The subject certificate has been revoked
        SubjectCertificateRevoked = 0x0800B010,

        // The operation failed due to a local security setting
        SecuritySettings = 0x80092026,
    }

    #endregion enum

    public class WinTrustVerify
    {
        #region Enumeration

        // Specifies what action the WinVerifyTrust verification engine should take.
        public enum WinTrustDataStateAction : uint
        {
            // Ignores the state explorer.
            Ignore = 0,

            // Verifies capabilities of the trust provider.
            Verify = 1,

            // Frees resources that are allocated by the verification engine in the WinTrustData structure.
            Close = 2,

            // [Behaviors trust providers only] Uses the provider's default action.
            AutoCache = 3,

            // [Behaviors trust providers only] Clears the persisted information for the subject used for the hWVTStateData member to the pPolicyCallbackData member during the WinTrustDataStateAction.AutoCache default provider action.
            AutoCacheFlush = 4,
        }
        [Flags]
        enum WinTrustDataProvFlags : uint
        {
            // Use IE4 trust flag, this is no longer used.
            UseIe4TrustFlag = 0x00000001,
            // Don't do a chain check.
            NoIe4ChainFlag = 0x00000002,
            // Don't check the policy usage.
            NoPolicyUsageFlag = 0x00000004,
            // No revocation check.
            RevocationCheckNone = 0x00000010,
            // Verify the end certificate only.
            RevocationCheckEndCert = 0x00000020,
            // Verify the entire chain.
            RevocationCheckChain = 0x00000040,
            // Verify the entire chain, except the root certificate.
            RevocationCheckChainExcludeRoot = 0x00000080,
            // Used by the Windows safer policy.
            SaferFlag = 0x00000100,
            // When this member is true, all processing stops after a hashing sequence is established and the signer's certificate chain is bypassed. 
            HashOnlyFlag = 0x00000200,
            // Use the default operating system version check.
            UseDefaultOsverCheck = 0x00000400,
            // The signature becomes invalid when the signing certificate expires.
            LifetimeSigningFlag = 0x00000800,
            // Only use the cache for this download, don't refresh it.
            CacheOnlyUrlRetrieval = 0x00001000,
            // Disable the MD2 and MD4 hashing algorithms.
            DisableMD2andMD4 = 0x00002000
        }

        private enum WinTrustDataUIChoice : uint
        {
            All = 1,
            None = 2,
            NoBad = 3,
            NoGood = 4
        }

        // The trust provider check revocation of certificates if certificates are published.
        private enum WinTrustDataRevocationChecks : uint
        {
            // Do not check for publication revocation.
            None = 0x00000000,
            // Check for publication revocation for the entire certificate chain before verifying the subject.
            WholeChain = 0x00000001
        }

        private enum WinTrustDataUIContext : uint
        {
            // Used when the file is executed.
            Execute,
            // Used when the file is installed.
            Install
        }

        private enum WinTrustDataChoice : uint
        {
            // Path to a file.
            File = 1,
            // Path to a catalog file.
            Catalog,
            // Used for BLOB objects. not supported.
            Blob,
            // Windows' Authenticode Signer.
            Signer,
            // Certificate object.
            Certificate
        }

        #endregion Enumeration

        #region Structures

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CRYPT_BIT_BLOB
        {
            // DWORD->unsigned int
            // Specifies the number of bytes in the byte array.
            public Int32 cbData;

            // BYTE*
            // Pointer to a byte index that begins the byte array. The least significant bit (LSB) in the first byte is the bit at the lowest index.
            public IntPtr pbData;

            // DWORD->unsigned int
            // Specifies the number of bits in the last byte which are not a part of the bit field. The count is in reference to the LSB in the last byte.
            public Int32 cUnusedBits;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class CryptProviderData
        {
            // DWORD->unsigned int
            public uint cbStruct;
            // WINTRUST_DATA*
            private IntPtr pWintrustData;
            // BOOL->int
            private bool fOpenedFile;
            // HWND
            private IntPtr hWndParent;
            // GUID*
            private IntPtr pgActionID;
            // HCRYPTPROV
            private IntPtr hProv;
            // DWORD
            private uint dwError;
            // DWORD
            private uint dwRegSecuritySettings;
            // DWORD
            private uint dwRegPolicySettings;
            // CRYPT_PROVIDER_FUNCTIONS*
            private IntPtr psPfns;
            // DWORD
            private uint cdwTrustStepErrors;
            // DWORD*
            private IntPtr padwTrustStepErrors;
            // DWORD
            private uint chStores;
            // HCERTSTORE*
            private IntPtr pahStores;
            // DWORD
            private uint dwEncoding;
            // HCRYPTMSG
            private IntPtr hMsg;
            // DWORD
            private uint csSigners;
            // CRYPT_PROVIDER_SGNR*
            private IntPtr pasSigners;
            // DWORD
            private uint csProvPrivData;
            // CRYPT_PROVIDER_PRIVDATA*
            private IntPtr pasProvPrivData;
            // DWORD
            private uint dwSubjectChoice;
            // CRYPT_PROVIDER_SIP*
            private IntPtr pPDSip;
            // LPSTR
            private IntPtr pszUsageOID;
            // BOOL
            private bool fRecallWithState;
            // FILETIME
            private ulong sftSystemTime;
            // LPSTR
            private IntPtr pszCTLSignerUsageOID;
            // DWORD
            private uint dwProvFlags;
            // DWORD
            private uint dwFinalError;
            // PCERT_USAGE_MATCH
            private IntPtr pRequestUsage;
            // DWORD
            private uint dwTrustPubSettings;
            // DWORD
            private uint dwUIStateFlags;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
        public class CryptProviderSgnr
        {
            // DWORD->unsigned int
            public uint cbStruct;
            // FILETIME
            public ulong sftVerifyAsOf;
            // DWORD->unsigned int
            public uint csCertChain;
            // CRYPT_PROVIDER_CERT*
            public IntPtr pasCertChain;
            // DWORD->unsigned int
            public uint dwSignerType;
            // CMSG_SIGNER_INFO*
            public IntPtr psSigner;
            // DWORD
            public uint dwError;
            // DWORD
            public uint csCounterSigners;
            // CRYPT_PROVIDER_SGNR*
            public IntPtr pasCounterSigners;
            // CERT_CHAIN_CONTEXT*
            public IntPtr pChainContext;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CryptAlgorithmId
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public String pszObjId;
            // CRYPT_OBJID_BLOB
            CRYPTOAPI_BLOB Parameters;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CryptProviderCert
        {
            // DWORD
            uint cbStruct;
            // PCERT_CONTEXT
            public IntPtr pCert;
            // BOOL->int
            bool fCommercial;
            // BOOL->int
            bool fTrustedRoot;
            // BOOL->int
            bool fSelfSigned;
            // BOOL->int
            bool fTestCert;
            // DWORD
            uint dwRevokedReason;
            // DWORD
            uint dwConfidence;
            // DWORD
            uint dwError;
            // CTL_CONTEXT*
            IntPtr pTrustListConte;
            // BOOL->int
            bool fTrustListSignerCert;
            // CTL_CONTEXT*
            IntPtr pCtlContext;
            // DWORD
            uint dwCtlError;
            // BOOL->int
            bool fIsCyclic;
            // CERT_CHAIN_ELEMENT*
            IntPtr pChainElement;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CertContext
        {
            // DWORD->unsigned int
            uint dwCertEncodingType;
            // BYTE*
            IntPtr pbCertEncoded;
            // DWORD->unsigned int
            uint cbCertEncoded;
            // PCERT_INFO
            public IntPtr pCertInfo;
            // HCERTSTORE
            IntPtr hCertStore;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CertInfo
        {
            // DWORD->unsigned int
            public uint dwVersion;
            // CRYPT_INTEGER_BLOB
            public CRYPTOAPI_BLOB SerialNumber;
            // CRYPT_ALGORITHM_IDENTIFIER
            public CryptAlgorithmId SignatureAlgorithm;
            // CERT_NAME_BLOB
            public CRYPTOAPI_BLOB Issuer;
            // FILETIME
            ulong NotBefore;
            // FILETIME
            ulong NotAfter;
            // CERT_NAME_BLOB
            public CRYPTOAPI_BLOB Subject;
            // CERT_PUBLIC_KEY_INFO
            public CertPublicKeyInfo SubjectPublicKeyInfoAlgo;
            // CRYPT_BIT_BLOB
            CRYPT_BIT_BLOB IssuerUniqueId;
            // CRYPT_BIT_BLOB
            CRYPT_BIT_BLOB SubjectUniqueId;
            // DWORD->unsigned int
            ulong cExtension;
            // PCERT_EXTENSION
            IntPtr rgExtension;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CertPublicKeyInfo
        {
            // CRYPT_ALGORITHM_IDENTIFIER
            public CryptAlgorithmId Algorithm;
            // CRYPT_BIT_BLOB
            CRYPT_BIT_BLOB PublicKey;
        }

        // Crypto API Blob
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class CRYPTOAPI_BLOB
        {
            public int cbData;
            public IntPtr pbData;
        }

        #region Catalog

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class CatalogInfo
        {
            uint cbStruct;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string wszCatalogFile;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class WinTrustFileInfo
        {
            uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
            IntPtr pszFilePath;
            IntPtr hFile = IntPtr.Zero;
            IntPtr pgKnownSubject = IntPtr.Zero;

            public WinTrustFileInfo(string _filePath)
            {
                pszFilePath = Marshal.StringToCoTaskMemAuto(_filePath);
            }

            ~WinTrustFileInfo()
            {
                Marshal.FreeCoTaskMem(pszFilePath);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class WinTrustCatalogInfo
        {
            uint StructSize = (uint)Marshal.SizeOf(typeof(WinTrustCatalogInfo));
            uint dwCatalogVersion;
            IntPtr pcwszCatalogFilePath;
            IntPtr pcwszMemberTag;
            IntPtr pcwszMemberFilePath;
            IntPtr hMemberFile = IntPtr.Zero;
            IntPtr pbCalculatedFileHash = IntPtr.Zero;
            uint cbCalculatedFileHash;
            IntPtr pcCatalogContext = IntPtr.Zero;
            IntPtr hCatAdmin;

            public WinTrustCatalogInfo(string _catalogFilePath, string _memberTag, string _memberFilePath, IntPtr _hCatAdmin)
            {
                pcwszCatalogFilePath = Marshal.StringToCoTaskMemAuto(_catalogFilePath);
                pcwszMemberTag = Marshal.StringToCoTaskMemAuto(_memberTag);
                pcwszMemberFilePath = Marshal.StringToCoTaskMemAuto(_memberFilePath);
                hCatAdmin = _hCatAdmin;
            }

            ~WinTrustCatalogInfo()
            {
                Marshal.FreeCoTaskMem(pcwszCatalogFilePath);
                Marshal.FreeCoTaskMem(pcwszMemberTag);
                Marshal.FreeCoTaskMem(pcwszMemberFilePath);
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class WinTrustData
        {
            uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustData));
            IntPtr pPolicyCallbackData = IntPtr.Zero;
            IntPtr pSIPClientData = IntPtr.Zero;

            WinTrustDataUIChoice dwUIChoice = WinTrustDataUIChoice.None;
            WinTrustDataRevocationChecks fdwRevocationChecks;
            WinTrustDataChoice dwUnionChoice = WinTrustDataChoice.File;

            IntPtr FileInfoPtr;

            public WinTrustDataStateAction dwStateAction;
            public IntPtr hWVTStateData = IntPtr.Zero;
            string URLReference;
            WinTrustDataProvFlags ProvFlags = WinTrustDataProvFlags.CacheOnlyUrlRetrieval;
            WinTrustDataUIContext UIContext;

            public WinTrustData(string _fileName, bool isCatalog, string _hash, string _catalogPath, IntPtr hCatAdmin)
            {
                if (Environment.OSVersion.Version.Major > 6 || 
                    ((Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1) || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 && !String.IsNullOrEmpty(Environment.OSVersion.ServicePack))))
                {
                    ProvFlags |= WinTrustDataProvFlags.DisableMD2andMD4;
                }

                if (isCatalog)
                {
                    dwUnionChoice = WinTrustDataChoice.Catalog;
                    WinTrustCatalogInfo catalogInfo = new WinTrustCatalogInfo(_catalogPath, _hash, _fileName, hCatAdmin);
                    FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustCatalogInfo)));
                    Marshal.StructureToPtr(catalogInfo, FileInfoPtr, false);
                }
                else
                {
                    WinTrustFileInfo fileInfo = new WinTrustFileInfo(_fileName);
                    FileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
                    Marshal.StructureToPtr(fileInfo, FileInfoPtr, false);
                    GC.SuppressFinalize(fileInfo);
                }
            }

            ~WinTrustData()
            {
                if (dwUnionChoice == WinTrustDataChoice.File)
                {
                    Marshal.FreeCoTaskMem(Marshal.ReadIntPtr(FileInfoPtr, Marshal.OffsetOf(typeof(WinTrustFileInfo), "pszFilePath").ToInt32()));
                }
                Marshal.FreeCoTaskMem(FileInfoPtr);
            }
        }

        #endregion Catalog

        #endregion Structures

        #region Methods

        // This class contains methods that wrap calls to wintrust.dll API's.
        public sealed class WinTrust
        {
            // Here are some GUIDS required by various bits of code.
            // We'll need them to call the various API's.
            private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

            [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
            public static extern IntPtr WTHelperProvDataFromStateData([In] IntPtr hStateData);

            [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
            public static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint idxSigner, bool fCounterSigner, uint idxCounterSigner);

            // Here, we declare WinVerifyTrust.for embedded signature
            [DllImport("wintrust.dll", CharSet = CharSet.Unicode, SetLastError = false, ExactSpelling = true)]
            private static extern WinVerifyTrustResult WinVerifyTrust([In] IntPtr hwnd, [In, MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, [In, Out] WinTrustData pWVTData);

            [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = false, ExactSpelling = true)]
            private static extern bool CryptHashPublicKeyInfo(
              [In] IntPtr hCryptProv,
              [In] UInt32 Algid,
              [In] UInt32 dwFlags,
              [In] UInt32 dwCertEncodingType,
              [In] IntPtr pInfo,
              [Out] IntPtr pbComputedHash,
              [In, Out] IntPtr pcbComputedHash
            );

            private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

            #region CheckPublisherCertificate

            static bool CheckPublisherCertificate(IntPtr StateData)
            {
                bool isPublisherCert = false;
                IntPtr pProvData, SignerInfoPtr, pChainPtr, pCert, pCertInfo;
                CryptProviderData ProvData;
                CryptProviderSgnr SignerInfo;
                CertInfo CertInfoTemp;
                CertContext CertContextTemp;
                CryptProviderCert CertTemp;

                CertPublicKeyInfo CertPublicKeyInfoTemp;

                if (StateData == IntPtr.Zero)
                {
                    return false;
                }

                pProvData = WTHelperProvDataFromStateData(StateData);
                if (pProvData == IntPtr.Zero)
                {
                    return false;
                }

                ProvData = (CryptProviderData)Marshal.PtrToStructure(pProvData, typeof(CryptProviderData));

                SignerInfoPtr = WTHelperGetProvSignerFromChain(pProvData, 0, false, 0);
                if (SignerInfoPtr == IntPtr.Zero)
                {
                    return false;
                }

                SignerInfo = (CryptProviderSgnr)Marshal.PtrToStructure(SignerInfoPtr, typeof(CryptProviderSgnr));

                pChainPtr = SignerInfo.pasCertChain;
                if (SignerInfo.csCertChain == 0)
                {
                    return false;
                }

                CertTemp = (CryptProviderCert)Marshal.PtrToStructure(pChainPtr, typeof(CryptProviderCert));
                pCert = CertTemp.pCert;

                CertContextTemp = (CertContext)Marshal.PtrToStructure(pCert, typeof(CertContext));
                pCertInfo = CertContextTemp.pCertInfo;

                CertInfoTemp = (CertInfo)Marshal.PtrToStructure(pCertInfo, typeof(CertInfo));

                if (CertInfoTemp == null)
                {
                    return false;
                }

                CertPublicKeyInfoTemp = CertInfoTemp.SubjectPublicKeyInfoAlgo;

                // try to match the public key
                //
                Int32 ALG_CLASS_HASH = 32768;               // (4 << 13)
                UInt32 ALG_TYPE_ANY = 0;
                UInt32 ALG_SID_SHA1 = 4;

                UInt32 PK_ENCODING = 1; // X509_ASN_ENCODING

                // The CALG_SHA1 value represents the SHA hashing algorithm.
                UInt32 CALG_SHA1 = (UInt32)ALG_CLASS_HASH | ALG_TYPE_ANY | ALG_SID_SHA1;
                IntPtr HashSize = Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(UInt32)));
                Marshal.WriteInt32(HashSize, 20);
                IntPtr pcbComputedHash = Marshal.AllocCoTaskMem(20 * System.Runtime.InteropServices.Marshal.SizeOf(typeof(byte)));
                IntPtr CertPublicKeyInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(CertPublicKeyInfo)));
                Marshal.StructureToPtr(CertPublicKeyInfoTemp, CertPublicKeyInfo, false);

                // call function to hash the public key of the Authenticode certificate
                CryptHashPublicKeyInfo(IntPtr.Zero, CALG_SHA1, 0, PK_ENCODING, CertPublicKeyInfo, pcbComputedHash, HashSize);

                // SHA1 hashes of the known public keys
                byte[][] MicrosoftPublicKeySha1 = new byte[][] {
                    new byte[] { 0x63, 0xC0, 0x1E, 0x33, 0xF9, 0x94, 0xED, 0xDB, 0xEF, 0x36, 0x14, 0xDC, 0x26, 0x19, 0xA6, 0x4C, 0xFA, 0x30, 0xCD, 0x54 },
                    new byte[] { 0xC4, 0x49, 0x91, 0x75, 0xED, 0xDB, 0x9E, 0x46, 0xE4, 0xB2, 0x97, 0x68, 0xC2, 0x4A, 0x38, 0x03, 0x5A, 0x9A, 0x08, 0xD0 }
                };

                byte[] arrBytes = new byte[20];
                Marshal.Copy(pcbComputedHash, arrBytes, 0, 20);

                // match the hashed public key with the known SHA1 hashes
                foreach (var arrMicrosoftPublicKeySha1 in MicrosoftPublicKeySha1)
                {
                    if (arrBytes.SequenceEqual(arrMicrosoftPublicKeySha1))
                    {
                        isPublisherCert = true;
                        break;
                    }
                }

                Marshal.DestroyStructure(CertPublicKeyInfo, typeof(CertPublicKeyInfo));
                Marshal.FreeCoTaskMem(CertPublicKeyInfo);
                Marshal.FreeCoTaskMem(pcbComputedHash);
                Marshal.FreeCoTaskMem(HashSize);

                return isPublisherCert;
            }

            #endregion CheckPublisherCertificate

            #region VerifyEmbeddedSignature

            public static WinVerifyTrustResult VerifyEmbeddedSignature(string FileName)
            {
                WinVerifyTrustResult lStatus = WinVerifyTrustResult.FileNotSigned;

                WinTrustData WVTData = new WinTrustData(FileName, false, null, null, IntPtr.Zero);

                WVTData.dwStateAction = WinTrustDataStateAction.Verify;
                Guid WINTRUST_ACTION_GENERIC_VERIFY_V2_ = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);

                try
                {
                    lStatus = WinVerifyTrust(INVALID_HANDLE_VALUE, WINTRUST_ACTION_GENERIC_VERIFY_V2_, WVTData);
                    if (lStatus == WinVerifyTrustResult.Success)
                    {
                        // if it's valid then check for the correct publisher certificate
                        if (!CheckPublisherCertificate(WVTData.hWVTStateData))
                        {
                            lStatus = WinVerifyTrustResult.SubjectNotTrusted;
                        }
                    }
                }
                catch (Exception)
                {
                    lStatus = WinVerifyTrustResult.SubjectNotTrusted;
                }
                finally
                {
                    WVTData.dwStateAction = WinTrustDataStateAction.Close;
                    try { WinVerifyTrust(INVALID_HANDLE_VALUE, WINTRUST_ACTION_GENERIC_VERIFY_V2_, WVTData); }
                    catch (Exception) { } // no wintrust.dll (Mono): nothing to close, the refusal above stands
                }

                return lStatus;
            }

            #endregion VerifyEmbeddedSignature
        }

        #endregion Methods
    }
}
