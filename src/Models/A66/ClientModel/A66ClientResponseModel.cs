/*
 * Holds the A66 search result returned to a client, on top of the BaseClientResponse fields. With
 * XmlSerializer, APITags maps to a Tags element and the timing value is left out of the XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.Common;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel
{
    public class A66ClientResponseModel : BaseClientResponse
    {
        public A66ClientResponseModel()
        {
            // Starting with an empty list lets callers add to or loop over ID details without a
            // null check.
            CKYCIDDetails = new List<Common.CKYCIDDetails>();
        }

        [XmlElement("Tags")]
        public string APITags { get; set; }
        public string CKYCAccType { get; set; }
        public string CKYCID { get; set; }
        public string CKYCAge { get; set; }
        public string CKYCStatus { get; set; }
        public string CKYCRejectionDescription { get; set; }
        public string CKYCAvailable { get; set; }
        public string CKYCFatherName { get; set; }
        public string CKYCPhotoImageType { get; set; }
        public string CKYCGenDate { get; set; }
        public string CKYCName { get; set; }
        public string CKYCPhoto { get; set; }
        public string CKYCRequestId { get; set; }
        public string CKYCRequestDate { get; set; }
        public string CKYCUpdatedDate { get; set; }
        /// <summary>
        /// XmlSerializer writes a byte array as base64 text.
        /// </summary>
        public byte[] CKYCPhotoBytes { get; set; }
        public string CKYCRemarks { get; set; }
        public List<Common.CKYCIDDetails> CKYCIDDetails { get; set; }
        /// <summary>
        /// Kept in memory only, because XmlSerializer neither writes nor reads this value.
        /// </summary>
        [XmlIgnore]
        public long TotalTimeTakenForCKYC { get; set; }
    }
}
