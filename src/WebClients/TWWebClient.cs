/*
 * Posts a string body to a URL and returns the reply text, synchronously or asynchronously, with a
 * generic variant that also deserializes the XML reply. Each post first changes process-wide
 * ServicePointManager settings, so they apply to other connections in the process too.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ZALVINIA.LanviTix.SDK.CKYC.EncryptionHelpers;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients
{
    internal class TWWebClient
    {
        /// <summary>
        /// Whatever TryParse yields, the last assignment leaves TLS 1.2 as the only enabled
        /// protocol.
        /// </summary>
        internal void SetSecurityProtocol()
        {
            SecurityProtocolType tempProtocol;
            if (Enum.TryParse<SecurityProtocolType>("Tls12", out tempProtocol))
            {
                ServicePointManager.SecurityProtocol = tempProtocol;
            }
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        }
        internal string WebClientPost(string data, string url)
        {
            try
            {
                String xmlRespone = string.Empty;
                SetSecurityProtocol();
                // int.MaxValue milliseconds is about 24.8 days, so in practice the request does
                // not time out.
                using (var client = new WebClientWithTimeout(int.MaxValue))
                {
                    xmlRespone = client.UploadString(url, data);
                }
                return xmlRespone;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        internal async Task<string> WebClientPostAsync(string data, string url)
        {
            String xmlRespone = string.Empty;
            try
            {
                SetSecurityProtocol();
                using (var client = new WebClientWithTimeout(int.MaxValue))
                {
                    xmlRespone = await client.UploadStringTaskAsync(url, data);
                }
                return xmlRespone;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Posts first, then deserializes; a network failure and a parse failure both reach the
        /// caller as exceptions.
        /// </summary>
        internal T WebClientPost<T>(string data, string url)
        {
            var xmlRespone = WebClientPost(data, url);
            try
            {
                XMLUtils _xmlUtils = new XMLUtils();
                return _xmlUtils.DeserializeToObject<T>(xmlRespone);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
