namespace Sage.SCPSServer
{
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using System.IO;


    [ServiceContract]
    public interface IHome
    {
        [OperationContract]
        void HomePage(Stream data);
    }
}
