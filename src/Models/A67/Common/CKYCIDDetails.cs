namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.Common
{
    /// <summary>
    /// One ID held in the KYC record, with its number and status; a record can hold zero or more.
    /// </summary>
    public class CKYCIDDetails
    {
        public string CKYCIDType { get; set; }
        public string CKYCIDNumber { get; set; }
        public string CKYCIDStatus { get; set; }
    }
}
