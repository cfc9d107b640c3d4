/*
 * Extends A67CKYCDownloadFromApiResult with a ResponseData string, read and written under root
 * A67CkycDownloadResponseDetail.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.Common;
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.SDK
{
    [XmlRoot("A67CkycDownloadResponseDetail")]
    public class A67InternalResponseModel : A67CKYCDownloadFromApiResult
    {
        public string ResponseData { get; set; }
    }
}
