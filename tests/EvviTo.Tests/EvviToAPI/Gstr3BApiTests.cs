using System;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using GstApiServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-3B save against the portal stand-in: the saved outward supplies come back in the
    /// period's summary (RETSUM) that the filing payload is taken from.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr3BApiTests : IDisposable
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string Period = "052024";
        private readonly GstPortalServer Server;

        public Gstr3BApiTests()
        {
            Server = new GstPortalServer();
            Server.Start();
            Server.AddUser("tp_3b", Gstin);
            TPCrypto.GstnPublicKeyXml = Server.PublicKeyXml;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        [Fact]
        public async Task Save_ThenSummaryOfThePeriodHoldsTheSavedSupplies()
        {
            var setting = new APISetting { ASPName = "TESTGSP", IsActive = true, IsDefault = true, UrlAuth = Server.UrlAuth, UrlReturn = Server.UrlReturn, UrlLedger = Server.UrlLedger, UrlAspUtil = Server.UrlAspUtil };
            var session = new APISession(setting, new APILoginDetails { GSTIN = Gstin, GstPortalUserID = "tp_3b" });
            await AuthAPI.GetOTPAsync(session);
            Assert.True((await AuthAPI.GetAuthTokenAsync(session, Server.OtpFor("tp_3b"))).IsSuccess);
            var jGSTR3B = new GSTR3BJson
            {
                gstin = Gstin,
                ret_period = Period,
                sup_details = new GSTR3BJson.SupDetails { osup_det = new GSTR3BJson.SupDetails.OsupDet { txval = 10000, iamt = 1800 } }
            };

            var save = await GSTR3BAPI.SaveGstr3BAsync(session, Period, jGSTR3B);
            var summary = await GSTR3BAPI.GetGstr3BDataSchedulePayloadAsync(session, GSTR3BAPI.APIAction.RETSUM, "Get GSTR3B Details", Gstin, Period);

            Assert.True(save.IsSuccess, save.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(save.ReferenceID));
            Assert.True(summary.IsSuccess, summary.TxnOutcome);
            var sec = (JObject)JObject.Parse(summary.ResponsePayload)["sec_sum"][0];
            Assert.Equal("SUP_DETAILS", (string)sec["sec_nm"]);
            Assert.Equal(1800, (double)sec["ttl_igst"]);
        }
    }
}
