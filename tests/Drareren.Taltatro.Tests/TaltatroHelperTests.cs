using Drareren.Taltatro.ActivexSmsHelper;
using Drareren.Taltatro.ConnectorLib;
using System;
using System.Net;
using System.Net.Sockets;
using TaltatroGateway;
using Xunit;

namespace Drareren.Taltatro.Tests
{
    /// <summary>
    /// The gateway stand-in, served in the test process on a free loopback port.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        public const string Token = "test-token";

        readonly SmsGateway gateway;

        public GatewayFixture()
        {
            // The trailing slash makes this both a valid HttpListener prefix and a base that the
            // connector can resolve SendSms and GetSMSStatus against.
            Url = $"http://localhost:{FreePort()}/";
            gateway = new SmsGateway(Url, Token);
            gateway.Start();
        }

        public string Url { get; }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port; stopping the listener frees
            // that port for the gateway, or leaves it unserved for a failure test.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            gateway.Dispose();
        }
    }

    // Every test that sets TALTATRO_API_URL runs in this one collection, never beside another.
    [Collection(Connector.API_URL_VARIABLE)]
    public class TaltatroHelperTests : IClassFixture<GatewayFixture>
    {
        const string Token = GatewayFixture.Token;

        readonly ITaltatroHelper helper = new TaltatroHelper();
        readonly GatewayFixture gateway;

        public TaltatroHelperTests(GatewayFixture gateway)
        {
            this.gateway = gateway;
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, gateway.Url);
        }

        static long UnixNow()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        [Fact]
        public void TestEchoesItsParameter()
        {
            Assert.Equal("Parameter value was: abc", helper.test("abc"));
        }

        [Fact]
        public void SendSingleSmsIsAcceptedOnlyWithTheGatewaysToken()
        {
            Assert.Matches(@"^OK ID:\d+ - Num:306912345678$", helper.SendSingleSms(Token, "MySender", "306912345678", "Hello"));
            Assert.StartsWith("Error: 44 - ", helper.SendSingleSms("other-token", "MySender", "306912345678", "Hello"));
        }

        [Fact]
        public void SendMultiSmsSendsOneTextToEachNumberInOrder()
        {
            var res = helper.SendMultiSms(Token, "MySender", "306900000001|306900000002|306900000003", "Hi all");
            Assert.Matches(@"^OK ID:\d+ - Num:306900000001\|OK ID:\d+ - Num:306900000002\|OK ID:\d+ - Num:306900000003$", res);
        }

        [Fact]
        public void SendMultiSmsRefusesMismatchedCountsBeforeAnyWebCall()
        {
            // With the URL cleared the answer is still 4002, not the 4001 that a missing URL gives
            // below, so two numbers against three texts are refused before the gateway is needed.
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, null);
            Assert.StartsWith("Error: 4002 - ", helper.SendMultiSms(Token, "MySender", "306912345678|306912345679", "a|b|c"));
        }

        [Fact]
        public void CheckSmsStatusGivesOneRecordForEachId()
        {
            var before = UnixNow();
            var sent = helper.SendMultiSms(Token, "MySender", "306900000011|306900000012", "Hello|" + new string('x', 161)).Split('|');
            // Each answer reads OK ID:<id> - Num:<number>, so the id starts at index 6 and ends at
            // the next space.
            var ids = Array.ConvertAll(sent, ok => ok.Substring(6, ok.IndexOf(' ', 6) - 6));

            var records = helper.CheckSmsStatus(Token, string.Join("|", ids)).Split('|');
            var after = UnixNow();

            Assert.Equal(2, records.Length);
            var expected = new[] { "306900000011:100001:Sent:1:0.04", "306900000012:100001:Sent:2:0.08" };
            for (var i = 0; i < 2; i++)
            {
                var fields = records[i].Split(':');
                Assert.Equal(ids[i], fields[0]);
                Assert.InRange(long.Parse(fields[1]), before, after);
                Assert.InRange(long.Parse(fields[2]), before, after);
                Assert.Equal(expected[i], string.Join(":", fields, 3, 5));
            }

            // One non-numeric id fails the whole call, even though id 1 exists.
            Assert.StartsWith("Error: 42 - ", helper.CheckSmsStatus(Token, "1|x"));
        }

        [Fact]
        public void SendSingleSmsWithoutApiUrlFailsInit()
        {
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, null);
            var res = helper.SendSingleSms(Token, "MySender", "306912345678", "Hello");
            Assert.StartsWith("Error: 4001 - ", res);
            Assert.Contains(Connector.API_URL_VARIABLE, res);
        }

        [Fact]
        public void SendSingleSmsReportsFailedWebCalls()
        {
            // Nothing listens on a fresh free port, so the request itself fails; under nowhere/
            // the gateway answers with a not-found status, which gives a different code.
            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, $"http://localhost:{GatewayFixture.FreePort()}/");
            Assert.StartsWith("Error: 1003 - ", helper.SendSingleSms(Token, "MySender", "306912345678", "Hello"));

            Environment.SetEnvironmentVariable(Connector.API_URL_VARIABLE, gateway.Url + "nowhere/");
            Assert.StartsWith("Error: 1001 - ", helper.SendSingleSms(Token, "MySender", "306912345678", "Hello"));
        }
    }
}
