using Drareren.Taltatro.ActivexSmsHelper;
using Drareren.Taltatro.ConnectorLib;
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Drareren.Taltatro.Tests
{
    // Every test that sets TALTATRO_API_URL runs in this one collection, never beside another.
    [Collection(Connector.API_URL_VARIABLE)]
    public class TaltatroHelperTests
    {
        readonly ITaltatroHelper helper = new TaltatroHelper();

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void TestEchoesItsParameter()
        {
            Assert.Equal("Parameter value was: abc", helper.test("abc"));
        }

        [Fact]
        public void SendMultiSmsRefusesMismatchedCountsBeforeAnyWebCall()
        {
            Assert.StartsWith("Error: 4002 - ", helper.SendMultiSms("token", "Sender", "306912345678|306912345679", "a|b|c"));
        }

        [Fact]
        public void SendSingleSmsWithoutApiUrlFailsInit()
        {
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, null);
            var res = helper.SendSingleSms("token", "Sender", "306912345678", "Hello");
            Assert.StartsWith("Error: 4001 - ", res);
            Assert.Contains(Connector.API_URL_VARIABLE, res);
        }

        [Fact]
        public void SendSingleSmsToClosedPortFailsTheWebRequest()
        {
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, $"http://localhost:{FreePort()}/");
            Assert.StartsWith("Error: 1003 - ", helper.SendSingleSms("token", "Sender", "306912345678", "Hello"));
        }
    }
}
