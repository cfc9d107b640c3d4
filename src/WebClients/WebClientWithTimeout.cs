/*
 * WebClient that applies an optional timeout, in milliseconds, to each request it creates; with no
 * value, the base request's own timeout is left as is.
 */
using System;
using System.Net;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients
{
    internal class WebClientWithTimeout : WebClient
    {
        private int? Timeout { get; set; }

        internal WebClientWithTimeout() { }

        internal WebClientWithTimeout(int? timeout)
        {
            Timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (Timeout.HasValue)
            {
                request.Timeout = Timeout.Value;
            }

            return request;
        }
    }
}
