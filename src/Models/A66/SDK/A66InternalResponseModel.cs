/*
 * Reuses every A66CKYCSearchInApiResult field unchanged, serialized under the XML root
 * A66ResponseData.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.Common;
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.SDK
{
    [XmlRoot("A66ResponseData")]
    public class A66InternalResponseModel : A66CKYCSearchInApiResult
    {
    }
}
