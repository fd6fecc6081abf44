/*
 * Declares the WCF contract that maps a raw POST to "homepage" onto one operation, which receives
 * the unparsed body stream.
 */
namespace Sage.SCPSServer
{
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.IO;


    [ServiceContract]
    public interface IHome
    {
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "homepage")]
        void HomePage(Stream data);
    }
}
