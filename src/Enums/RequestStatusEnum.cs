/*
 * Numbers each request outcome status from one; no member is zero.
 */
namespace ZALVINIA.LanviTix.SDK.CKYC.Enums
{
    public enum RequestStatusEnum
    {
        Accepted_By_LanviTix = 1,
        Rejected_By_LanviTix = 2,
        Unexpected_Error = 3,
        Processed = 4,
    }
}
