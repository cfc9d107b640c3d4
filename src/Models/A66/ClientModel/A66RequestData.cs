using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel
{
    /// <summary>
    /// Request payload for a search by ID type and number. Element names are pinned by attribute,
    /// so renaming a property does not change the XML.
    /// </summary>
    [XmlRoot("A66CkycSearchRequestDetail")]
    public class A66RequestData
    {
        [XmlElement("RequestId")]
        public string RequestId { get; set; }

        [XmlElement("IDType")]
        public string IDType { get; set; }

        [XmlElement("IDNumber")]
        public string IDNumber { get; set; }

        /// <summary>
        /// Echoed back in the search result.
        /// </summary>
        [XmlElement("ApplicationReferenceNumber")]
        public string ApplicationReferenceNumber { get; set; }

        /// <summary>
        /// Echoed back in the search result's "Tags" element.
        /// </summary>
        [XmlElement("APITags")]
        public string APITag { get; set; }
    }
}
