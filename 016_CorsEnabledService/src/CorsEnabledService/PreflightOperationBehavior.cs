/*
 * Answers the browser's CORS preflight (OPTIONS) request of one operation without calling the
 * service: the operation's HTTP method and the headers the request names are allowed; the origin
 * that asks is allowed by CorsEnabledMessageInspector, as for the operation itself.
 */
using System;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace CorsEnabledService
{
    class PreflightOperationBehavior : IOperationBehavior, IOperationInvoker
    {
        // The method of the preflight operations: the dispatcher makes its default invoker from it before
        // this behaviour puts itself in that invoker's place.
        internal static readonly MethodInfo Method = typeof(PreflightOperationBehavior).GetMethod("Preflight");

        private string m_method;

        public PreflightOperationBehavior(string method)
        {
            m_method = method;
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Invoker = this;
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        public void Preflight()
        {
        }

        public object[] AllocateInputs()
        {
            return new object[0];
        }

        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            outputs = new object[0];
            IncomingWebRequestContext request = WebOperationContext.Current.IncomingRequest;
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            string headers = request.Headers[CorsConstants.AccessControlRequestHeaders];
            response.Headers.Add(CorsConstants.AccessControlAllowMethods, m_method);
            if (headers != null)
            {
                response.Headers.Add(CorsConstants.AccessControlAllowHeaders, headers);
            }
            return null;
        }

        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        public bool IsSynchronous
        {
            get { return true; }
        }
    }
}
