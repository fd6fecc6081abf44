/*
 * WebClient subclass that gives every request it builds a settable Timeout, starting at 1,200,000
 * ms (20 minutes), by overriding GetWebRequest.
 */
using System;
using System.Net;

namespace Sage.Eb.Dts.Client
{
    internal class ExtendedWebClient : WebClient
    {
        // Timeout in milliseconds, default = 1,200,000 msec
        private int timeout;
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        public ExtendedWebClient(Uri address)
            : base()
        {
            this.timeout = 1200000;
            var objWebClient = GetWebRequest(address);
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var objWebRequest = base.GetWebRequest(address);
            // The field is read each time a request is built, so changing Timeout after
            // construction still affects later uploads and downloads.
            objWebRequest.Timeout = this.timeout;
            return objWebRequest;
        }
    }
}
