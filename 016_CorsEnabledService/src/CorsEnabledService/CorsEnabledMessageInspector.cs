/*
 * Lets the page of another origin read the answer of a [CorsEnabled] operation: a request that
 * names its Origin gets that origin back in Access-Control-Allow-Origin. Requests of the other
 * operations are answered unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace CorsEnabledService
{
    class CorsEnabledMessageInspector : IDispatchMessageInspector
    {
        private List<UriTemplate> m_templates;

        public CorsEnabledMessageInspector(List<OperationDescription> corsEnabledOperations)
        {
            m_templates = corsEnabledOperations.Select(o => o.Behaviors.Find<WebInvokeAttribute>()).Where(w => w != null).Select(w => new UriTemplate(w.UriTemplate)).ToList();
        }

        // The operation is known by the URI template that the request's address matches.
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            HttpRequestMessageProperty http = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            Uri endpoint = OperationContext.Current.EndpointDispatcher.EndpointAddress.Uri, to = request.Headers.To;
            if (!m_templates.Any(t => t.Match(endpoint, to) != null))
            {
                return null;
            }
            return http.Headers[CorsConstants.Origin];
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            string origin = correlationState as string;
            if (origin == null || reply == null)
            {
                return;
            }
            HttpResponseMessageProperty http;
            if (reply.Properties.ContainsKey(HttpResponseMessageProperty.Name))
            {
                http = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
            }
            else
            {
                http = new HttpResponseMessageProperty();
                reply.Properties.Add(HttpResponseMessageProperty.Name, http);
            }
            http.Headers.Add(CorsConstants.AccessControlAllowOrigin, origin);
        }
    }
}
