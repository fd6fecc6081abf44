/*
 * Lets WCF activation build a CorsEnabledServiceHost, with the same service type and base
 * addresses, instead of a plain ServiceHost.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace CorsEnabledService
{
    class CorsEnabledServiceHostFactory : ServiceHostFactory
    {
        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new CorsEnabledServiceHost(serviceType, baseAddresses);
        }
    }
}
