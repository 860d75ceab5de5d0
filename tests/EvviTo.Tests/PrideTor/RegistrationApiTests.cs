using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using global::PrideTor;
using Xunit;

namespace EvviTo.Tests.PrideTor
{
    public sealed class LicenceServerFixture : IDisposable
    {
        private readonly LicenceServer.Server server;

        public LicenceServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new LicenceServer.Server(port);
            server.Start();
            RegistrationApi.ApiBaseUrl = RegistrationApi.AuthApiBaseUrl = "http://127.0.0.1:" + port;
        }

        public void Dispose() => server.Stop();
    }

    public class RegistrationApiTests : IClassFixture<LicenceServerFixture>
    {
        [Fact]
        public async Task EachRefusedCall_FailsWithoutARegistration()
        {
            RegistrationApi.CrmAuthToken = "";

            var byTpcrn = await RegistrationApi.GetLicenseByTPCRN("TP1001", "site", "Office", "EvviTo", "PC1");
            var byUser = await RegistrationApi.GetLicenseByUserID("user", "pwd", "site", "Office", "EvviTo", false, "PC1");
            var surrender = await RegistrationApi.SurrenderLicense("user", "pwd", "EvviTo", "site", "Office");

            Assert.False(byTpcrn.IsSuccess || byUser.IsSuccess || surrender.isSuccess);
            Assert.Null(byUser.RespObj);
        }

        [Fact]
        public async Task Unauthorized_ClearsTheToken()
        {
            RegistrationApi.CrmAuthToken = "stale";
            var byUser = await RegistrationApi.GetLicenseByUserID("user", "pwd", "site", "Office", "EvviTo", false, "PC1");
            Assert.Equal("", RegistrationApi.CrmAuthToken);

            RegistrationApi.CrmAuthToken = "stale";
            var surrender = await RegistrationApi.SurrenderLicense("user", "pwd", "EvviTo", "site", "Office");
            Assert.Equal("", RegistrationApi.CrmAuthToken);

            Assert.False(byUser.IsSuccess || surrender.isSuccess);
            Assert.EndsWith("Auth Token Expired. Please try again.", byUser.TxnOutcome);
            Assert.EndsWith("Auth Token Expired. Please try again.", surrender.txnOutCome);
        }
    }
}
