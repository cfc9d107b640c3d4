/*
 * Plain holder for an API token, session key and request data.
 */
namespace ZALVINIA.LanviTix.SDK.CKYC.Models
{
    public class BaseEncryptedRequestModel
    {
        public string ApiToken { get; set; }
        public string SessionKey { get; set; }
        public string RequestData { get; set; }
    }
}
