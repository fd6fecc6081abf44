using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using UMAPILib;
using System.ServiceModel.Web;

namespace Sage.SCASServer
{
    [ServiceContract]
    public interface IAuth
    {
        [OperationContract]
        Auth.RetourWorkgroups Workgroups();

        [OperationContract]
        Auth.RetourLogin Login(Auth.DataLogin dl);

        [OperationContract]
        Auth.ResponseSecretCode InitSecretCode();

        [OperationContract]
        Auth.ResponseSecretCode InitSecretCodeFromSign();

        [OperationContract]
        Auth.ResponseSecretCode ReInitSecretCode();

        [OperationContract]
        void VerifyWebSession();

        [OperationContract]
        Auth.ResponseVerifCode VerifyCode(Auth.RequestVerifCode p_oReq);

        [OperationContract]
        Auth.ResponseVerifCode VerifyCodeFromSign(Auth.RequestVerifCode p_oReq);

        [OperationContract]
        void LoginPage(Stream data);

        [OperationContract]
        Auth.ResponsePreLoginX509 PreloginX509(Auth.RequestPreLoginX509 p_oReq);

        [OperationContract]
        Stream Areyouready();
    }
}
