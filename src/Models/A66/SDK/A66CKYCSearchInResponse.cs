/*
 * Encrypted search reply with the base response fields plus ResponseData, under root
 * A66SearchInCkycResponse.
 */
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.SDK
{
    [XmlRoot("A66SearchInCkycResponse")]
    public class A66CKYCSearchInResponse : BaseEncryptedResponseModel
    {
        public string ResponseData { get; set; }
    }
}
