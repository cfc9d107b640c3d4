using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZALVINIA.LanviTix.SDK.CKYC.Enums;
using ZALVINIA.LanviTix.SDK.CKYC.Models.A66.ClientModel;
using ZALVINIA.LanviTix.SDK.CKYC.WebClients.APIWebClients;

namespace ZALVINIA.LanviTix.SDK.CKYC.Tests
{
    public class FailureResponseTests
    {
        static byte[] Key(string name) => File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "keys", name));

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void TransportFailureComesBackAsUnexpectedError()
        {
            var data = new A66RequestData { RequestId = "R-1", IDType = "PAN", IDNumber = "ABCDE1234F" };
            var model = new A66ClientRequestModel("token", Key("client.pfx"), Key("registry.cer"), data, "stubpass", $"http://127.0.0.1:{FreePort()}/");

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
