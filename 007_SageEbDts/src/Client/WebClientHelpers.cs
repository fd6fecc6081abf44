/*
 * Wraps the HTTP calls made to the server. The two lookup methods send a GET, read back a JSON
 * object, take one member that holds base64 text of zipped JSON, and decode it through JsonHelpers
 * into source formats or entry fields; their string overloads only parse the URL into a Uri.
 * ImportBankFile goes the other way: it zips and base64-encodes a bank file into a JSON body,
 * POSTs it with a 20-minute timeout and returns the parsed response. Each method writes its name
 * into Exception.Source before rethrowing.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Web.Script.Serialization;
using Sage.Eb.Dts;

namespace Sage.Eb.Dts.Client
{
    internal class WebClientHelpers : WebClient
    {
        private static ILease SetLifetimeService(WebClient objWebClient)
        {
            var lease = (ILease)objWebClient.InitializeLifetimeService();
            // Lease settings can only be changed while the lease is still Initial, which is why
            // they are guarded here. The caller then sets InitialLeaseTime to zero, which remoting
            // treats as a lease that never expires.
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(40);
                lease.RenewOnCallTime = TimeSpan.FromSeconds(2);
            }
            return lease;
        }

        public static List<ISourceFormat> SupportedSourceFormats(string serverUrl)
        {
            return SupportedSourceFormats(new Uri(serverUrl));
        }

        public static List<ISourceFormat> SupportedSourceFormats(Uri serverUri)
        {
            using (var webClient = new WebClient())
            {
                webClient.Headers.Add("Content-Type", "application/json; charset=utf-8");
                try
                {
                    if (serverUri.ToString().StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        // This assigns the static, process-wide callback, so it governs every
                        // later HTTPS request in the application, not just this one. The callback
                        // accepts a certificate only when there are no SSL policy errors.
                        ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, error) => error == SslPolicyErrors.None;
                    }

                    var jsonString = webClient.DownloadString(serverUri);
                    var serializer = new JavaScriptSerializer();
                    // The limit is set to exactly the payload's length, so responses larger than
                    // the serializer's default limit still parse.
                    serializer.MaxJsonLength = jsonString.Length;
                    var objDico = serializer.Deserialize<Dictionary<string, object>>(jsonString);

                    // The "formats" member is base64 text of zipped JSON, so it is decoded,
                    // unzipped and then parsed into the list. A response without that key throws
                    // KeyNotFoundException, which passes through the catch.
                    return JsonHelpers.FromJsonText2CsSourceFormatList(JsonHelpers.Unzip(JsonHelpers.FromBase64String(objDico["formats"] as string)));
                }
                catch (Exception ex)
                {
                    ex.Source = "[SupportedSourceFormats]";
                    throw ex;
                }
            }
        }

        public static Dictionary<string, IEntryFieldInfo> EntryFields(string serverUrl)
        {
            return EntryFields(new Uri(serverUrl));
        }

        public static Dictionary<string, IEntryFieldInfo> EntryFields(Uri serverUri)
        {
            using (var webClient = new WebClient())
            {
                webClient.Headers.Add("Content-Type", "application/json; charset=utf-8");
                try
                {
                    if (serverUri.ToString().StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, error) => error == SslPolicyErrors.None;
                    }

                    var jsonString = webClient.DownloadString(serverUri);
                    var serializer = new JavaScriptSerializer();
                    serializer.MaxJsonLength = jsonString.Length;
                    var objDico = serializer.Deserialize<Dictionary<string, object>>(jsonString);

                    // Same decode chain as SupportedSourceFormats, but it reads the "fields"
                    // member into a dictionary keyed by name.
                    return JsonHelpers.FromJsonText2CsEntryFieldDico(JsonHelpers.Unzip(JsonHelpers.FromBase64String(objDico["fields"] as string)));
                }
                catch (Exception ex)
                {
                    ex.Source = "[EntryFields]";
                    throw ex;
                }
            }
        }

        public static Dictionary<string, object> ImportBankFile(Uri serverUri, string sageId, string formatName, System.IO.Stream bankFile)
        {
            using (var webclient = new ExtendedWebClient(serverUri))
            {
                webclient.Headers.Add("Content-Type", "application/json; charset=utf-8");
                SetLifetimeService(webclient).InitialLeaseTime = TimeSpan.Zero;
                System.String responseString = null;
                System.String jsonContent = null;
                try
                {
                    var sid = sageId;
                    var fn = formatName;
                    // The body carries sageid, name and the bank file zipped and then
                    // base64-encoded, so the whole file travels as one JSON string.
                    jsonContent = ("{" + String.Format(" \"sageid\":\"{0}\", \"name\":\"{1}\",  \"file\":\"{2}\" ", sid, fn, JsonHelpers.ToBase64String(JsonHelpers.Zip(bankFile)))) + "}";
                    // 1,200,000 ms is 20 minutes, the same value the constructor already sets.
                    webclient.Timeout = 1200000;
                    if (serverUri.ToString().StartsWith("https", StringComparison.OrdinalIgnoreCase))
                    {
                        ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, error) => error == SslPolicyErrors.None;
                    }

                    responseString = webclient.UploadString(serverUri, "POST", jsonContent);
                    if (responseString == null) throw new Exception("The server returns an empty value at [ImportBankFile()]") { Source = "[WebClientHelpers/ImportBankFile()]" };
                    var serializer = new JavaScriptSerializer();
                    serializer.MaxJsonLength = responseString.Length;
                    var objDico = serializer.Deserialize<Dictionary<string, object>>(responseString);
                    return objDico;
                }
                catch (Exception ex)
                {
                    ex.Source = "[WebClientHelpers/ImportBankFile()]";
                    throw ex;
                }
                finally
                {
                    jsonContent = null;
                    responseString = null;
                }
            }
        }
    }


}
