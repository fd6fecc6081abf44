/*
 * Declares the WCF service contract for a JSON-over-HTTP authentication endpoint, mapping each
 * operation to a relative URI through UriTemplate and marking every one with CorsEnabled. All
 * operations use POST, either stated outright or through the WebInvoke default. Because BodyStyle
 * is Bare, most of them exchange a single JSON object as the whole request or response body.
 * LoginPage and Areyouready work with raw streams instead, and VerifyWebSession and LoginPage
 * return nothing.
 */
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using UMAPILib;
using System.ServiceModel.Web;

namespace Sage.SCASServer
{
    /// <summary>
    /// ServiceContract exposes the interface to WCF, while the WebInvoke attributes below only take
    /// effect when the endpoint uses web HTTP behavior.
    /// </summary>
    [ServiceContract]
    public interface IAuth
    {
        /// <summary>
        /// No Method is given, so WebInvoke's default of POST applies even though this operation
        /// only returns data.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "workgroups")]
        [CorsEnabledService.CorsEnabled]
        Auth.RetourWorkgroups Workgroups();

        /// <summary>
        /// With Bare body style the JSON body is deserialized directly into DataLogin, with no
        /// wrapper object named after the parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "login")]
        [CorsEnabledService.CorsEnabled]
        Auth.RetourLogin Login(Auth.DataLogin dl);

        /// <summary>
        /// InitSecretCode, InitSecretCodeFromSign and ReInitSecretCode take no request body and
        /// share the ResponseSecretCode result type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "initsecretcode")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponseSecretCode InitSecretCode();

        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "initsecretcodefromsign")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponseSecretCode InitSecretCodeFromSign();

        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "reinitsecretcode")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponseSecretCode ReInitSecretCode();

        /// <summary>
        /// No formats are set, so the defaults apply; the operation takes no input and sends back
        /// no response object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
           BodyStyle = WebMessageBodyStyle.Bare,
           UriTemplate = "verifywebsession")]
        [CorsEnabledService.CorsEnabled]
        void VerifyWebSession();

        /// <summary>
        /// VerifyCode and VerifyCodeFromSign accept the same RequestVerifCode body and return
        /// ResponseVerifCode.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "verifycode")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponseVerifCode VerifyCode(Auth.RequestVerifCode p_oReq);

        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "verifycodefromsign")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponseVerifCode VerifyCodeFromSign(Auth.RequestVerifCode p_oReq);

        /// <summary>
        /// The request body arrives as a raw Stream, so WCF does no JSON deserialization and
        /// reading the content is left to the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "loginpage")]
        [CorsEnabledService.CorsEnabled]
        void LoginPage(Stream data);

        [OperationContract]
        [WebInvoke(Method = "POST",
                   RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "preloginx509")]
        [CorsEnabledService.CorsEnabled]
        Auth.ResponsePreLoginX509 PreloginX509(Auth.RequestPreLoginX509 p_oReq);

        /// <summary>
        /// Returning Stream lets the implementation write the response bytes itself instead of
        /// having WCF serialize an object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST",
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "areyouready")]
        [CorsEnabledService.CorsEnabled]
        Stream Areyouready();
    }
}
