/*
 * Carries the same A66 result fields as the client response, plus request id, request status and
 * application reference number. A66InternalResponseModel reuses all of them under its own XML
 * root.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.Common
{
    public class A66CKYCSearchInApiResult
    {
        public A66CKYCSearchInApiResult()
        {
            // Starting with an empty list means readers can loop without a null check unless
            // someone sets the property to null.
            this.CKYCIDDetails = new List<CKYCIDDetails>();
        }

        public string RequestId { get; set; }
        public string CKYCStatus { get; set; }
        public string CKYCAccType { get; set; }
        public string CKYCID { get; set; }
        public string CKYCAge { get; set; }
        /// <summary>
        /// Read and written as a Tags element rather than APITags.
        /// </summary>
        [XmlElement("Tags")]
        public string APITags { get; set; }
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
        public byte[] CKYCPhotoBytes { get; set; }
        public string CKYCRemarks { get; set; }
        public List<CKYCIDDetails> CKYCIDDetails { get; set; }
        public string ApplicationReferenceNumber { get; set; }
        public string RequestStatus { get; set; }
    }
}
