/*
 * Takes a form-encoded POST body and splits it into name/value pairs. It answers with a 302
 * redirect to a fixed local page and copies three of the posted values into custom response
 * headers.
 */
namespace Sage.SCPSServer
{
    using System;
    using System.Collections.Specialized;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.IO;

    using System.Net;

    public class Home : IHome
    {
        public void HomePage(Stream data)
        {
            StreamReader sr = new StreamReader(data);
            string webstring = sr.ReadToEnd();
            NameValueCollection nvHeaderResp = new NameValueCollection();

            // Pairs are split on '&' and then only on the first '=', so a value may itself contain
            // '='. For "a=b=c" the key is "a" and the value is "b=c". Only values are URL-decoded;
            // keys stay raw.
            string[] sNvVal = webstring.Split('&');
            for (int i = 0; i < sNvVal.Length; i++)
            {
                if (sNvVal[i].IndexOf('=') > -1)
                {
                    string[] s = sNvVal[i].Split(new[] { '=' }, 2);
                    nvHeaderResp.Add(s[0], WebUtility.UrlDecode(s[1]));
                }
                else
                {
                    nvHeaderResp.Add(sNvVal[i], string.Empty);
                }
            }
            WebOperationContext ctx = WebOperationContext.Current;
            ctx.OutgoingResponse.StatusCode = HttpStatusCode.Found;
            ctx.OutgoingResponse.Headers.Add("SageUser", nvHeaderResp["redirectusr"]);
            ctx.OutgoingResponse.Headers.Add("SageWkGrp", nvHeaderResp["redirectwkgrp"]);
            ctx.OutgoingResponse.Headers.Add("SageAuth", nvHeaderResp["redirectauth"]);
            ctx.OutgoingResponse.Headers.Add("Location", "http://localhost/SCPS/index.html");
        }         
    }
}
