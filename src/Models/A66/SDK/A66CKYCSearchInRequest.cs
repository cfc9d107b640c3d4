/*
 * Adds nothing but the XML root name for an encrypted search request.
 */
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.SDK
{
    [XmlRoot("A66SearchInCkycRequest")]
    public class A66CKYCSearchInRequest : BaseEncryptedRequestModel
    {
    }
}
