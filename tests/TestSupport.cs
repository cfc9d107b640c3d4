/*
 * Test helpers read key files from a keys folder beside the test binaries and pick a loopback URL,
 * which RegistryFixture uses to host a RegistryServer in-process, with a fixed token, until it is
 * disposed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Stubs.Registry;

namespace ZALVINIA.LanviTix.SDK.CKYC.Tests
{
    internal static class TestSupport
    {
        internal const string Password = RegistryServer.KeyPassword;

        internal static byte[] Key(string name) => File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "keys", name));

        internal static string FreeLoopbackUrl()
        {
            // Port 0 lets the OS assign a free port; stopping the listener releases it for the
            // server to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return $"http://127.0.0.1:{port}/";
        }
    }

    /// <summary>
    /// The stand-in registry service, started in-process on a free loopback port.
    /// </summary>
    public sealed class RegistryFixture : IDisposable
    {
        internal const string Token = "test-token";
        internal readonly string Url = TestSupport.FreeLoopbackUrl();
        private readonly RegistryServer _server;

        public RegistryFixture()
        {
            _server = new RegistryServer(Url, Token);
        }

        public void Dispose() => _server.Dispose();
    }
}
