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
    /// GSTR-3B filing as the 3B screen does it: the period's summary (RETSUM) is downloaded as
    /// plain JSON and filed by EVC as the payload.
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
        public async Task SummaryPayload_IsFiledByEvc()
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

            await GSTR3BAPI.SaveGstr3BAsync(session, Period, jGSTR3B);

            var summary = await GSTR3BAPI.GetGstr3BDataSchedulePayloadAsync(session, GSTR3BAPI.APIAction.RETSUM, "Get GSTR3B Details", Gstin, Period);
            await AuthAPI.GetEVCOTPAsync(session, Gstin, "R3B", "AAAPL1234C");
            var filed = await GSTR3BAPI.FileReturn3BAsync(session, "GSTR3B", Period, summary.ResponsePayload, "EVC", "AAAPL1234C", false, Server.OtpFor(Gstin));

            Assert.True(summary.IsSuccess, summary.TxnOutcome);
            Assert.Equal(Gstin, (string)JObject.Parse(summary.ResponsePayload)["gstin"]);
            Assert.True(filed.IsSuccess, filed.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(filed.RefOrAckNo));
        }
    }
}
