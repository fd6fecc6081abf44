/*
 * Declares the WCF REST contract for the rights service: six operations, each mapped by
 * UriTemplate to a path and exchanging JSON in bare form. The request and response bodies are the
 * nested Rights types themselves, with no wrapper object. The profile and site listings take no
 * body; the other operations take one data object.
 */
namespace Sage.SCPSServer
{
    using System.ServiceModel;
    using System.ServiceModel.Web;


    [ServiceContract]
    public interface IRights
    {
        /// <summary>
        /// WebInvoke without a Method defaults to POST, so every operation here, the listings
        /// included, is reached by POST.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json, 
                   ResponseFormat = WebMessageFormat.Json, 
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "profilelist")]
        Rights.RetourProfileList ProfileList();
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                    ResponseFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare,
                    UriTemplate = "sitelist")]
        Rights.RetourSiteList SiteList();
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                    ResponseFormat = WebMessageFormat.Json,
                    BodyStyle = WebMessageBodyStyle.Bare,
                    UriTemplate = "userlist")]
        Rights.RetourUserList UserList(Rights.DataUserList data_in);
        /// <summary>
        /// Deletion answers with the same list type as userlist, holding the users left after
        /// removal.
        /// </summary>
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "userdelete")]
        Rights.RetourUserList UserDelete(Rights.DataUserDelete data_in);
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                   ResponseFormat = WebMessageFormat.Json,
                   BodyStyle = WebMessageBodyStyle.Bare,
                   UriTemplate = "userinfos")]
        Rights.RetourUserInfos UserInfos(Rights.DataUserInfos data_in);
        [OperationContract]
        [WebInvoke(RequestFormat = WebMessageFormat.Json,
                  ResponseFormat = WebMessageFormat.Json,
                  BodyStyle = WebMessageBodyStyle.Bare,
                  UriTemplate = "userupdate")]
        Rights.RetourUserUpdate UserUpdate(Rights.DataUserUpdate data_in);
    }
}
