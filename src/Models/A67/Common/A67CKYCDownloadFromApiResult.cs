/*
 * Carries a download result with every record field as a string, three lists of ID, related-person
 * and image entries, and RequestId and RequestStatus as plain strings. The record members match
 * A67ClientResponseModel name for name and use the same A67.Common element types. That class,
 * however, takes its request id and status from BaseClientResponse.
 */
using System.Collections.Generic;

namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.Common
{
    /// <summary>
    /// Download result as the registry returns it. With no attributes on the members, XML element
    /// names equal the property names.
    /// </summary>
    public class A67CKYCDownloadFromApiResult
    {
        public A67CKYCDownloadFromApiResult()
        {
            // Starts with empty lists, so a reply with no detail elements leaves them empty rather
            // than null.
            this.CKYCIDDetails = new List<CKYCIDDetails>();
            this.CKYCRelatedPersonDetails = new List<CKYCRelatedPersonDetails>();
            this.CKYCImageDetails = new List<CKYCImageDetails>();
        }

        /// <summary>
        /// Present here but not declared in A67ClientResponseModel, whose RequestId comes from
        /// BaseClientResponse.
        /// </summary>
        public string RequestId { get; set; }
        public string ParentCompany { get; set; }
        public string CKYCStatus { get; set; }
        /// <summary>
        /// Code and text of a record-level refusal; this class has no members for a refusal of the
        /// request as a whole.
        /// </summary>
        public string CKYCRejectionCode { get; set; }
        public string CKYCRejectionDescription { get; set; }
        public string ApplicationFormNo { get; set; }
        public string CKYCConstiType { get; set; }
        public string CKYCAccType { get; set; }
        public string CKYCNumber { get; set; }
        public string CKYCNamePrefix { get; set; }
        public string CKYCFirstName { get; set; }
        public string CKYCMiddleName { get; set; }
        public string CKYCLastName { get; set; }
        public string CKYCFullName { get; set; }
        public string CKYCMaidenNamePrefix { get; set; }
        public string CKYCMaidenFirstName { get; set; }
        public string CKYCMaidenMiddleName { get; set; }
        public string CKYCMaidenLastName { get; set; }
        public string CKYCMaidenFullName { get; set; }
        public string CKYCSpouseNamePrefix { get; set; }
        public string CKYCSpouseFirstName { get; set; }
        public string CKYCSpouseMiddleName { get; set; }
        public string CKYCSpouseLastName { get; set; }
        public string CKYCSpouseFullName { get; set; }
        public string CKYCMotherNamePrefix { get; set; }
        public string CKYCMotherFirstName { get; set; }
        /// <summary>
        /// With no XmlElement attribute, this spelling is the element name read from the reply, so
        /// renaming the property changes which element it binds to.
        /// </summary>
        public string CKYCMotherMiddletName { get; set; }
        public string CKYCMotherLastName { get; set; }
        public string CKYCMotherFullName { get; set; }
        public string CKYCGender { get; set; }
        /// <summary>
        /// Kept as the reply's text; with no date parsing here, any format passes through and a
        /// malformed value raises no error at this point.
        /// </summary>
        public string CKYCDOB { get; set; }
        public string CKYCPAN { get; set; }
        public string CKYCFormSixty { get; set; }
        public string CKYCPerAdd1 { get; set; }
        public string CKYCPerAdd2 { get; set; }
        public string CKYCPerAdd3 { get; set; }
        public string CKYCPerAddCity { get; set; }
        public string CKYCPerAddDistrict { get; set; }
        public string CKYCPerAddState { get; set; }
        public string CKYCPerAddCountry { get; set; }
        public string CKYCPerAddPin { get; set; }
        public string CKYCPerAddPOA { get; set; }
        public string CKYCPerAddSameasCorAdd { get; set; }
        public string CKYCCorAdd1 { get; set; }
        public string CKYCCorAdd2 { get; set; }
        public string CKYCCorAdd3 { get; set; }
        public string CKYCCorAddCity { get; set; }
        public string CKYCCorAddDistrict { get; set; }
        public string CKYCCorAddState { get; set; }
        public string CKYCCorAddCountry { get; set; }
        public string CKYCCorAddPin { get; set; }
        public string CKYCCorAddPOA { get; set; }
        public string CKYCResTelSTD { get; set; }
        public string CKYCResTelNumber { get; set; }
        public string CKYCOffTelSTD { get; set; }
        public string CKYCOffTelNumber { get; set; }
        public string CKYCMobileISD { get; set; }
        public string CKYCMobileNumber { get; set; }
        public string CKYCEmailAdd { get; set; }
        public string CKYCRemarks { get; set; }
        public string CKYCDateofDeclaration { get; set; }
        public string CKYCPlaceofDeclaration { get; set; }
        public string CKYCKYCVerificationDate { get; set; }
        public string CKYCTypeofDocSubmitted { get; set; }
        public string CKYCKYCVerificationName { get; set; }
        public string CKYCKYCVerificationDesg { get; set; }
        public string CKYCKYCVerificationBranch { get; set; }
        public string CKYCKYCVerificationEmpcode { get; set; }
        /// <summary>
        /// These counts arrive as text; nothing here checks them against the number of entries in
        /// the lists.
        /// </summary>
        public string CKYCNumberofIds { get; set; }
        public string CKYCNumberofRelatedPersons { get; set; }
        public string CKYCNumberofImages { get; set; }
        /// <summary>
        /// The list element types are the same A67.Common classes that A67ClientResponseModel uses,
        /// so entries from one can go into the other's lists as they are.
        /// </summary>
        public List<CKYCIDDetails> CKYCIDDetails { get; set; }
        public List<CKYCRelatedPersonDetails> CKYCRelatedPersonDetails { get; set; }
        public List<CKYCImageDetails> CKYCImageDetails { get; set; }
        /// <summary>
        /// A string here, whereas the tests compare A67ClientResponseModel.RequestStatus with
        /// RequestStatusEnum values.
        /// </summary>
        public string RequestStatus { get; set; }
    }
}
