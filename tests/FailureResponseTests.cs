/*
 * Checks that failures come back from the web clients as a response with RequestStatus
 * Unexpected_Error rather than as an exception. The cases are a refused connection during a search
 * and a null request model given to both the search and the download client.
 */
using Xunit;
using ZALVINIA.LanviTix.SDK.CKYC.Enums;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients;

namespace ZALVINIA.LanviTix.SDK.CKYC.Tests
{
    public class FailureResponseTests
    {
        [Fact]
        public void TransportFailureComesBackAsUnexpectedError()
        {
            var data = new A66RequestData { RequestId = "R-1", IDType = "PAN", IDNumber = "ABCDE1234F" };
            // FreeLoopbackUrl is expected to name a loopback port with no listener, so the
            // connection fails with a message containing "refused"; RequestId must still be copied
            // from the request data into the failed response.
            var model = new A66ClientRequestModel("token", TestSupport.Key("client.pfx"), TestSupport.Key("registry.cer"), data, TestSupport.Password, TestSupport.FreeLoopbackUrl());

            var response = new A66WebClient().Execute(model);

            Assert.Equal(RequestStatusEnum.Unexpected_Error, response.RequestStatus);
            Assert.Equal("R-1", response.RequestId);
            Assert.Contains("refused", response.ErrorMessage);
        }

        [Fact]
        public void NullRequestModelComesBackAsUnexpectedError()
        {
            var search = new A66WebClient().Execute(null);
            var download = new A67WebClient().Execute(null);

            Assert.Equal(RequestStatusEnum.Unexpected_Error, search.RequestStatus);
            Assert.Equal("Input parameter object cannot be empty", search.ErrorMessage);
            Assert.Equal(RequestStatusEnum.Unexpected_Error, download.RequestStatus);
            Assert.Equal("Input parameter object cannot be empty", download.ErrorMessage);
        }
    }
}
