/*
 * Hosts a service for web pages of other origins: one web (REST) endpoint of the service's contract
 * on each base address (https ones with transport security), the web behaviour, the CORS endpoint
 * behaviour, and for each [CorsEnabled] operation an OPTIONS operation on the same URI template that
 * answers the browser's preflight request.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace CorsEnabledService
{
    public class CorsEnabledServiceHost : ServiceHost
    {
        public CorsEnabledServiceHost(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }

        protected override void OnOpening()
        {
            Type contractType = Description.ServiceType.GetInterfaces().First(i => i.IsDefined(typeof(ServiceContractAttribute), false));
            foreach (Uri baseAddress in BaseAddresses)
            {
                WebHttpBinding binding = new WebHttpBinding(baseAddress.Scheme == Uri.UriSchemeHttps ? WebHttpSecurityMode.Transport : WebHttpSecurityMode.None);
                ServiceEndpoint endpoint = AddServiceEndpoint(contractType, binding, baseAddress);
                foreach (OperationDescription operation in endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList())
                {
                    AddPreflightOperation(endpoint.Contract, operation);
                }
                endpoint.Behaviors.Add(new WebHttpBehavior());
                endpoint.Behaviors.Add(new EnableCorsEndpointBehavior());
            }
            base.OnOpening();
        }

        // The endpoints share one contract description: its preflight operations are added once.
        private static void AddPreflightOperation(ContractDescription contract, OperationDescription operation)
        {
            string name = operation.Name + CorsConstants.PreflightSuffix;
            if (contract.Operations.Find(name) != null)
            {
                return;
            }
            WebInvokeAttribute invoke = operation.Behaviors.Find<WebInvokeAttribute>();
            OperationDescription preflight = new OperationDescription(name, contract);
            preflight.SyncMethod = PreflightOperationBehavior.Method;
            MessageDescription output = new MessageDescription(contract.Namespace + contract.Name + "/" + name + "Response", MessageDirection.Output);
            output.Body.ReturnValue = new MessagePartDescription(name + "Result", contract.Namespace) { Type = typeof(void) };
            preflight.Messages.Add(new MessageDescription(contract.Namespace + contract.Name + "/" + name, MessageDirection.Input));
            preflight.Messages.Add(output);
            preflight.Behaviors.Add(new WebInvokeAttribute { Method = "OPTIONS", UriTemplate = invoke != null && invoke.UriTemplate != null ? invoke.UriTemplate : operation.Name });
            preflight.Behaviors.Add(new PreflightOperationBehavior(invoke != null && invoke.Method != null ? invoke.Method : "POST"));
            contract.Operations.Add(preflight);
        }
    }
}
