/*
 * Declares a client that sends an A67 request model and returns its response model, blocking or as
 * a task.
 */
using ZALVINIA.LanviTix.SDK.CKYC.Models.A67.ClientModel;
using System.Threading.Tasks;

namespace ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients
{
    public interface IA67WebClient
    {
        A67ClientResponseModel Execute(A67ClientRequestModel a67ClientRequestModel);
        Task<A67ClientResponseModel> ExecuteAsync(A67ClientRequestModel a67ClientRequestModel);
    }
}
