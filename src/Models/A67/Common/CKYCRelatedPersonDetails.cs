namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.Common
{
    /// <summary>
    /// One person related to the customer, such as the father, by relation, name and CKYC number.
    /// </summary>
    public class CKYCRelatedPersonDetails
    {
        public string CKYCRelationType { get; set; }
        public string CKYCFullName { get; set; }
        public string CKYCNumber { get; set; }
    }
}
