/*
 * Describes one ID type found for a record, with its status and remarks as text.
 */
namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A66.Common
{
    public class CKYCIDDetails
    {
        public string CKYCAvailableIDType { get; set; }
        public string CKYCAvailableIDTypeStatus { get; set; }
        public string CKYCIDRemarks { get; set; }
    }
}
