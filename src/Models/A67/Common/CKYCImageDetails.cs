namespace ZALVINIA.LanviTix.SDK.CKYC.Models.A67.Common
{
    /// <summary>
    /// One image of the KYC record, such as the photograph, as base64 text.
    /// </summary>
    public class CKYCImageDetails
    {
        public string CKYCImageType { get; set; }
        public string CKYCImageData { get; set; }
    }
}
