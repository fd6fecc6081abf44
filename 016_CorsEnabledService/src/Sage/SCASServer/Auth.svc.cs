/*
 * Exposes the JSON web operations that sign users into workgroups; each creates a fresh UMAPIUser,
 * sets its Workgroup and calls into it. The constructor copies the SageUser, SageWkGrp and
 * SageAuth headers of the current request into fields. The secret-code and session operations pass
 * these on as user, workgroup and session token, while login and prelogin take theirs from the
 * JSON body. A certificate login takes two calls: preloginx509 returns a raw challenge, and login
 * in STRONG_AUTH mode sends it back with its signature as hex. Failures are caught into the
 * response's Erreur with a per-operation number, except verifywebsession, which answers by HTTP
 * status, and loginpage, which answers with a redirect.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.InteropServices; // Marshal
using remoteclient;
using System.Text;
using UMAPILib;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Net;
using System.Collections.Specialized;
using System.Configuration;

namespace Sage.SCASServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class Auth : IAuth
    {
        /// <summary>
        /// Caller identity taken from request headers by the constructor; a missing header leaves
        /// the field null, not the empty initial value.
        /// </summary>
        private string m_user = "";
        private string m_workgroup = "";
        private string m_websession = "";

        /// <summary>
        /// Must run inside a request, because it reads WebOperationContext.Current; the header
        /// values are read once here and never refreshed.
        /// </summary>
        public Auth()
        {
            //user name case sensitive across entire SCAS Configuration framework
            m_user = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
            if (m_user != null)
            {
                // Only the user is upper-cased, so a header of jdoe becomes JDOE, while the
                // workgroup and session token pass unchanged; login and prelogin upper-case the
                // body's user the same way.
                m_user = m_user.ToUpperInvariant(); // always perform comparaison with upper case
            }
            m_workgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
            m_websession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");
        }

        public RetourWorkgroups Workgroups()
        {
            RetourWorkgroups ret = new RetourWorkgroups();
            ret.error = new Erreur();
           
            try
            {
                // The class of CLSID 68E7EE28-1376-45C0-B21C-F445D71ED685, made directly: Mono has no COM activation.
                CDComXDLO dlo = new CDComXDLOClass();
                dlo.GetRemoteXDLO();
                // GetDLGroups yields the workgroup collection, whose items the loop below reads
                // with indexes from 1 to Count.
                IDataLinksGroups workgroups = dlo.GetRemoteXDLO().GetDLGroups();
                int count = workgroups.Count;
                // With no workgroups the array stays null, so the JSON carries a null workgroups
                // value rather than an empty list.
                if (count > 0)
                {
                    ret.workgroups = new string[count];
                }
                for (int i = 0; i < count; i++)
                {
                    // Shifts by one: i of 0 reads item 1, and i of count-1 reads item count.
                    ret.workgroups[i] = workgroups[i + 1].Name;
                }
            }
            catch (Exception oE)
            {
                // Unlike the other operations, the error number here is the HResult itself, and
                // hresult stays 0.
                ret.error.number = oE.HResult;
                ret.error.description = oE.Message;
                return ret;
            }
            return ret;
        }

        public Stream Areyouready()
        {
            // Fixed body with no service calls, so it answers whenever the host is running.
            string response = "Ok";
            return new MemoryStream(Encoding.UTF8.GetBytes(response));
        }

        public RetourLogin Login(DataLogin dl)
        {
            RetourLogin ret = new RetourLogin();
            ret.error = new Erreur();
            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = dl.workgroup;
                // String.Compare is case-sensitive, so only these exact upper-case mode names
                // match; a null mode compares unequal to all three and falls through to error 3.
                if (String.Compare(dl.mode, "SAGEID_AUTH") == 0)
                {
                    // Token login reads only workgroup and sageidtoken from the body.
                    user.LoginSageIDToken(dl.sageidtoken, "CS", "FCS Web");
                }
                else if (String.Compare(dl.mode, "STRONG_AUTH") == 0)
                {
                    // Init certificate
                    String strChallengeSignedBase64 = Convert.ToBase64String(m_HexStringToByteArray(dl.challengesignedhex));
                    // The signature arrives as hex and is turned into Base64 just above before
                    // LoginX509 takes it: hex 0A1F gives bytes 0x0A and 0x1F, which become Ch8=.
                    // Malformed hex throws and is reported as error 3.
                    user.LoginX509(dl.user.ToUpperInvariant(), dl.certificatebase64, dl.challengerawbase64, strChallengeSignedBase64, "CS", "FCS Web");
                }
                else if (String.Compare(dl.mode, "STANDARD_AUTH") == 0)
                {
                    // A null user throws on ToUpperInvariant and is reported as error 3, like any
                    // failed login.
                    user.LoginWeb(dl.user.ToUpperInvariant(), dl.password, true, "CS", "FCS Web");

                }
                else
                {
                    ret.error.number = 3;
                    ret.error.description = "UNKNOWN AUTHENTICATION MODE";
                    return ret;
                }
                // After any successful mode, m_WebSession is returned as authorization; the other
                // operations check a session token read from the SageAuth header against the user
                // and workgroup.
                ret.description = user.Description;
                ret.twofactorauth = user.m_TwoFactorAuth;
                ret.authorization = user.m_WebSession;
                return ret;
            }
            catch (Exception oE)
            {
                // Every login failure, including a malformed body, carries number 3 with the
                // exception's HResult and message.
                ret.error.number = 3;
                ret.error.hresult = oE.HResult;
                ret.error.description = oE.Message;
                return ret;
            }
        }

        public ResponseSecretCode InitSecretCode()
        {
            ResponseSecretCode response = new ResponseSecretCode();
            response.error = new Erreur();

            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                // The session must pass VerifyWebSessionPreConn first; a failed check throws, so
                // no code is generated and the error is number 1.
                user.VerifyWebSessionPreConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
                // The secret and its QR form are written straight into the response fields through
                // ref; the last argument is NO here and YES only in reinitsecretcode.
                user.TFCGenSecretCode(m_user, m_websession, ref response.secretcode, ref response.secretqrcode, "NO");
            }
            catch (Exception oE)
            {
                response.error.number = 1;
                response.error.hresult = oE.HResult;
                response.error.description = oE.Message;
            }

            return response; 
        }

        public ResponseSecretCode ReInitSecretCode()
        {
            ResponseSecretCode response = new ResponseSecretCode();
            response.error = new Erreur();

            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                // Uses VerifyWebSessionConn, unlike initsecretcode, and passes YES to
                // TFCGenSecretCode; otherwise it matches initsecretcodefromsign.
                user.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
                user.TFCGenSecretCode(m_user, m_websession, ref response.secretcode, ref response.secretqrcode, "YES");
            }
            catch (Exception oE)
            {
                response.error.number = 1;
                response.error.hresult = oE.HResult;
                response.error.description = oE.Message;
            }

            return response;
        }

        public ResponseVerifCode VerifyCode(RequestVerifCode p_oReq)
        {
            ResponseVerifCode ret = new ResponseVerifCode();
            ret.error = new Erreur();
            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                user.VerifyWebSessionPreConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
                // TFCVerifyCode fills ret.valid through ref, so a client must read valid as well
                // as error; number 2 is set only when a call throws.
                user.TFCVerifyCode(m_user, m_websession, p_oReq.twoauthcode, ref ret.valid, "CS", "FCS Web");
            }
            catch (Exception oE)
            {
                ret.error.number = 2;
                ret.error.hresult = oE.HResult;
                ret.error.description = oE.Message;
            }
            return ret;
        }

        public void LoginPage(Stream data)
        {
            //Get vars from posted form (not the actual url!)
            NameValueCollection config = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");
            // Reads the raw form body and splits it on & and then on =, so workgroup=W1&strongauth
            // gives workgroup W1 and an empty strongauth. Repeated keys are all kept by Add, and
            // the indexer joins their values with commas.
            string post = new StreamReader(data).ReadToEnd();
            NameValueCollection posted = new NameValueCollection();
            foreach (string parameter in post.Split('&'))
            {
                if (parameter.IndexOf('=') > -1) {
                    var split = parameter.Split(new[] { '=' }, 2);
                    posted.Add(WebUtility.UrlDecode(split[0]), WebUtility.UrlDecode(split[1]));
                }
                else {
                    posted.Add(WebUtility.UrlDecode(parameter), String.Empty);
                }
            }

            // Missing fields become empty strings through m_JsonEscape, and quotes or backslashes
            // are escaped so that a value cannot end the JSON string early.
            string jsondata = "{\"workgroup\":\"" + m_JsonEscape(posted["workgroup"]) + "\",\"product\":\"" + m_JsonEscape(posted["product"]) + "\",\"url\":\"" + m_JsonEscape(posted["url"]) + "\", \"strongauth\":\"" + m_JsonEscape(posted["strongauth"]) + "\"}";
            byte[] jsondataBytes = System.Text.Encoding.UTF8.GetBytes(jsondata);
            WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Found;
            // Answers with a 302 whose Location carries the JSON as Base64 after the fragment's
            // data=; UrlEncode keeps Base64's plus, slash and equals signs from being read as
            // separators. The host part comes from websitehost in the ApplicationSettings section.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Location", config["websitehost"].ToString() + "/SCAS/index.html#/?data=" + WebUtility.UrlEncode(Convert.ToBase64String(jsondataBytes)));
        }

        public void VerifyWebSession()
        {
            try {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                // On success nothing is written, so the default status stands; any failure becomes
                // 403, with the HResult as a decimal HResult header and no body.
                user.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
            }
            catch (Exception oE) {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", oE.HResult.ToString());
            }
        }

        /// <summary>
        /// Error shape shared by every JSON response: number 0 with an empty description means no
        /// error. Field names are the JSON keys, so renaming a field changes the wire format.
        /// </summary>
        public class Erreur
        {
            public int number = 0;
            public int hresult = 0;
            public string description = "";
        }

        public class RetourWorkgroups
        {
            public Erreur error;
            public string[] workgroups;
        }

        public class RetourLogin
        {
            public Erreur error;
            public string authorization;
            public string description;
            public string twofactorauth;
        }

        /// <summary>
        /// Login body for all modes. Every mode reads workgroup; STANDARD_AUTH adds user and
        /// password, SAGEID_AUTH adds sageidtoken, and STRONG_AUTH adds user, certificatebase64,
        /// challengerawbase64 and challengesignedhex.
        /// </summary>
        public class DataLogin
        {
            public string mode;
            public string workgroup;
            public string user;
            public string password;
            public string sageidtoken;
            public string certificatebase64;
            public string challengerawbase64;
            public string challengesignedhex;
            public string origin;
        }

        public class RequestPreLoginX509
        {
            public string workgroup;
            public string user;
            public string certificatebase64;
            public string origin;
        }

        public class ResponsePreLoginX509
        {
            public Erreur error;
            /// <summary>
            /// Filled by PreLoginX509 through out; the same raw challenge is expected back as
            /// challengerawbase64 in a STRONG_AUTH login.
            /// </summary>
            public string challengerawbase64;
        }

        public ResponsePreLoginX509 PreloginX509(RequestPreLoginX509 p_oReq)
        {
            ResponsePreLoginX509 ret = new ResponsePreLoginX509();
            ret.error = new Erreur();
            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = p_oReq.workgroup;
                // A null user throws on ToUpperInvariant and becomes error 4.
                user.PreLoginX509(p_oReq.user.ToUpperInvariant(), p_oReq.certificatebase64, out ret.challengerawbase64);
                return ret;
            }
            catch (Exception oE)
            {
                ret.error.number = 4;
                ret.error.hresult = oE.HResult;
                ret.error.description = oE.Message;
                return ret;
            }
        }

        public class ResponseSecretCode
        {
            public Erreur error;
            public string secretcode;
            public string secretqrcode;
        }

        public class RequestVerifCode
        {
            public string twoauthcode;
        }

        public class ResponseVerifCode
        {
            public Erreur error;
            /// <summary>
            /// Set through ref by TFCVerifyCode; it is a string, not a bool.
            /// </summary>
            public string valid;
        }

        public ResponseSecretCode InitSecretCodeFromSign()
        {
            ResponseSecretCode response = new ResponseSecretCode();
            response.error = new Erreur();

            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                // Same as initsecretcode, except that the session must pass VerifyWebSessionConn
                // rather than VerifyWebSessionPreConn.
                user.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
                user.TFCGenSecretCode(m_user, m_websession, ref response.secretcode, ref response.secretqrcode, "NO");
            }
            catch (Exception oE)
            {
                response.error.number = 1;
                response.error.hresult = oE.HResult;
                response.error.description = oE.Message;
            }

            return response; 
        }

        public ResponseVerifCode VerifyCodeFromSign(RequestVerifCode p_oReq)
        {
            ResponseVerifCode ret = new ResponseVerifCode();
            ret.error = new Erreur();
            try
            {
                UMAPIUser user = new UMAPIUser();
                user.Workgroup = m_workgroup;
                // Same as verifycode, except that the session is checked with
                // VerifyWebSessionConn.
                user.VerifyWebSessionConn(m_user, m_workgroup, m_websession, "CS", "FCS Web");
                user.TFCVerifyCode(m_user, m_websession, p_oReq.twoauthcode, ref ret.valid, "CS", "FCS Web");
            }
            catch (Exception oE)
            {
                ret.error.number = 2;
                ret.error.hresult = oE.HResult;
                ret.error.description = oE.Message;
            }
            return ret;
        }

        private static string m_JsonEscape(string p_strValue)
        {
            if (p_strValue == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(p_strValue.Length);
            foreach (char c in p_strValue)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    default:
                        if (c < 0x20)
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        private byte[] m_HexStringToByteArray(string p_strHexString)
        {
            // Takes each even index and parses two hex digits, so 0A1F reads 0A at index 0 and 1F
            // at index 2. An odd length throws ArgumentOutOfRangeException at the last pair, and a
            // non-hex digit throws FormatException.
            byte[] arrByteStringBinary = Enumerable.Range(0, p_strHexString.Length)
                 .Where(x => x % 2 == 0)
                 .Select(x => Convert.ToByte(p_strHexString.Substring(x, 2), 16))
                 .ToArray();
            return arrByteStringBinary;
        }
    }
}
