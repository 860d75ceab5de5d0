using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using GstApiServer;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-7 against the portal stand-in: the TDS rows saved come back in the section download,
    /// parsed into the return's JSON model.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr7ApiTests : IDisposable
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user7";
        private const string Period = "062024";
        private readonly GstPortalServer Server;

        public Gstr7ApiTests()
        {
            Server = new GstPortalServer();
            Server.Start();
            Server.AddUser(User, Gstin);
            TPCrypto.GstnPublicKeyXml = Server.PublicKeyXml;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        [Fact]
        public async Task SavedTdsRows_ComeBackInSectionDownload()
        {
            var setting = new APISetting { ASPName = "TESTGSP", IsActive = true, IsDefault = true, UrlAuth = Server.UrlAuth, UrlReturn = Server.UrlReturn, UrlLedger = Server.UrlLedger, UrlAspUtil = Server.UrlAspUtil };
            var session = new APISession(setting, new APILoginDetails { GSTIN = Gstin, GstPortalUserID = User });
            await AuthAPI.GetOTPAsync(session);
            Assert.True((await AuthAPI.GetAuthTokenAsync(session, Server.OtpFor(User))).IsSuccess);

            await GSTR7API.SaveGstr7Async(session, Period, new GSTR7Json
            {
                gstin = Gstin,
                fp = Period,
                tds = new List<GSTR7Json.TDS> { new GSTR7Json.TDS { gstin_ded = "29AABCR1718E1ZL", flag = "N" } }
            });
            var got = await GSTR7API.GetGstr7DataScheduleAsync(session, "TDS", "Get TDS Invoices", Gstin, Period, "", "", "");

            Assert.True(got.IsSuccess, got.TxnOutcome);
            Assert.Equal("29AABCR1718E1ZL", got.RespObj.tds.Single().gstin_ded);
            Assert.Null(got.TokenNumber);
        }
    }
}
