/*
 * Declares a client that sends an A66 request model and returns its response model, blocking or as
 * a task.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using System.Threading.Tasks;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients
{
    public interface IA66WebClient
    {
        A66ClientResponseModel Execute(A66ClientRequestModel a66ClientRequestModel);
        Task<A66ClientResponseModel> ExecuteAsync(A66ClientRequestModel a66ClientRequestModel);
    }
}
