/*
 * Adds nothing but the XML root name for an encrypted download request.
 */
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.SDK
{
    [XmlRoot("A67DownloadFromCkycRequest")]
    public class A67CKYCDownloadFromRequestModel : BaseEncryptedRequestModel
    {
    }
}
