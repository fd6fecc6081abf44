/*
 * When the host opens an endpoint, picks out the operations carrying CorsEnabledAttribute and
 * registers one CorsEnabledMessageInspector for that list on the endpoint's dispatch runtime; the
 * other IEndpointBehavior methods do nothing.
 */
using System.Linq;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace CorsEnabledService
{
    class EnableCorsEndpointBehavior : IEndpointBehavior
    {
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        /// <summary>
        /// Runs once per endpoint as the host opens, so the operation list is fixed at that point;
        /// one inspector is added even when no operation is marked.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Find all operations having the CorsEnabled attribute
            var corsEndpoints = endpoint.Contract.Operations.Where(o => o.Behaviors.Find<CorsEnabledAttribute>() != null).ToList();

            // Add the inspector for the cors enabled endpoints
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new CorsEnabledMessageInspector(corsEndpoints));
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
