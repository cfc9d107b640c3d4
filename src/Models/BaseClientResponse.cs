/*
 * Plain property bag for response data: token, request id, rejection code and description,
 * application reference, session key, error message and an enum status, with no logic.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Enums;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models
{
    public class BaseClientResponse
    {
      public string ApiToken { get; set; }
      public string RequestId { get; set; }
      public string RequestRejectionCode { get; set; }
      public string RequestRejectionDescription { get; set; }
      public string ApplicationReferenceNumber{ get; set; }
      public string SessionKey { get; set; }

      public string ErrorMessage { get; set; }

      public RequestStatusEnum RequestStatus { get; set; }
    }
}
