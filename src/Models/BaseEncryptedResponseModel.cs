/*
 * Fields shared by the encrypted reply classes, all held as plain strings: token, report data,
 * session key, status, rejection code and text, request id and error message.
 */
namespace ZALVINIA.LanviTix.SDK.CKYC.Models
{
    public class BaseEncryptedResponseModel
    {
        public string ApiToken { get; set; }
        public string ReportData { get; set; }
        public string RequestStatus { get; set; }
        public string SessionKey { get; set; }
        public string RequestRejectionCode { get; set; }
        public string RequestRejectionDescription { get; set; }
        public string RequestId { get; set; }
        public string ErrorMessage { get; set; }
    }
}
