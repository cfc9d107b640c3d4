/*
 * Encrypted download reply with the base response fields plus ResponseData, under root
 * A67DownloadCkycResponse.
 */
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.SDK
{
    [XmlRoot("A67DownloadCkycResponse")]
    public class A67CKYCDownloadFromResponseModel : BaseEncryptedResponseModel
    {
        public string ResponseData { get; set; }
    }
}
