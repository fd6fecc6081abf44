namespace Sage.SCPSServer
{
    using System.ServiceModel;
    using System.ServiceModel.Web;


    [ServiceContract]
    public interface IRights
    {
        [OperationContract]
        Rights.RetourProfileList ProfileList();
        [OperationContract]
        Rights.RetourSiteList SiteList();
        [OperationContract]
        Rights.RetourUserList UserList(Rights.DataUserList data_in);
        [OperationContract]
        Rights.RetourUserList UserDelete(Rights.DataUserDelete data_in);
        [OperationContract]
        Rights.RetourUserInfos UserInfos(Rights.DataUserInfos data_in);
        [OperationContract]
        Rights.RetourUserUpdate UserUpdate(Rights.DataUserUpdate data_in);
    }
}
