/*
 * Holds the fields of one A67 download request, serialized under root
 * A67CkycDownloadRequestDetail. Every value is plain text, and nothing here checks its format.
 */
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel
{
	[XmlRoot("A67CkycDownloadRequestDetail")]
	public class A67RequestData
	{
        #region Xml Fields
        [XmlElement("RequestId")]
        public string RequestId { get; set; }

        [XmlElement("ParentCompany")]
        public string ParentCompany { get; set; }

        [XmlElement("ApplicationFormNo")]
        public string ApplicationFormNo { get; set; }

        [XmlElement("CKYCNumber")]
        public string CKYCNumber { get; set; }

        [XmlElement("DOB")]
        public string DOB { get; set; }

        [XmlElement("MobileNumber")]
        public string MobileNumber { get; set; }

        [XmlElement("Pincode")]
        public string Pincode { get; set; }

        [XmlElement("BirthYear")]
        public string BirthYear { get; set; }

        /// <summary>
        /// Written as element APITags, although the property is named APITag.
        /// </summary>
        [XmlElement("APITags")]
        public string APITag { get; set; }
        #endregion
        #region No Xml Fields
        /// <summary>
        /// Excluded from the XML, so it is never written to or read from it.
        /// </summary>
        [XmlIgnore]
        public string ErrorMessage { get; set; }
        #endregion
    }
}
