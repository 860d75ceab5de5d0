/*
 * Saves a GSTR-9C statement built through GSTR9CTools and checks it two ways. It is read back
 * through the RETSUM summary into a fresh model, and it is filed by EVC with the summary payload.
 * Each test signs in first because SaveStatement and every API call use the Session field that
 * SignIn sets. A third test sends a certificate request whose echoed cert_data cannot be read and
 * expects a failed result with no response object.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-9C against the portal stand-in, as the GSTR-9C screens call it: the statement's JSON from
    /// GSTR9CTools is saved, read back through the summary (RETSUM) into the model, and filed by EVC.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr9CApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user9c";
        private const string Period = "032024";
        /// <summary>
        /// Null until SignIn runs; xUnit builds a new instance per test, so each test must call
        /// SignIn before anything else.
        /// </summary>
        private APISession Session;

        public Gstr9CApiTests() : base((User, Gstin))
        {
        }

        private async Task SignIn()
        {
            Session = await LoggedIn(User, Gstin);
        }

        private async Task SaveStatement()
        {
            // Turnover 1000000.456 is expected back as 1000000.46 in the read-back, while 950000
            // and 50000.46 return unchanged.
            var gstr9C = new Gstr9C
            {
                GSTIN = Gstin,
                FilingPeriod = Period,
                Table5_ReconciliationOfGrossTurnover = new ObservableCollection<Gstr9C.Table5ReconciliationOfGrossTurnover>
                {
                    new Gstr9C.Table5ReconciliationOfGrossTurnover { Turnover = 1000000.456, AnnualTurnoverDeclaredInGstr9 = 950000, UnReconciledTurnover = 50000.46 }
                },
                Table6_ReasonsForReconciled = new ObservableCollection<Gstr9C.Table6ReasonsForReconcile>
                {
                    new Gstr9C.Table6ReasonsForReconcile { ReasonNo = "6A", ReasonsDescription = "Unbilled revenue of the earlier year" }
                },
            };
            var json = new GSTR9CJson();
            // Copies the model's tables into the GSTR9CJson request that the save then posts.
            GSTR9CTools.AssignDetailstoJson(gstr9C, json);
            var save = await GSTR9CAPI.SaveGstr9CAsync(Session, Period, json);
            Assert.True(save.IsSuccess, save.TxnOutcome);
        }

        [Fact]
        public async Task SavedStatement_IsLoadedBackThroughTheSummary()
        {
            await SignIn();
            await SaveStatement();

            var got = await GSTR9CAPI.GetGstr9CDataScheduleAsync(Session, "RETSUM", "Get Summary for GSTR-9C", Gstin, Period);
            // Only FilingPeriod is preset on the target model; the tables come from the reply.
            var back = new Gstr9C { FilingPeriod = Period };
            GSTR9CTools.ExtractDetailsFromJson(got.RespObj, back);

            Assert.True(got.IsSuccess, got.TxnOutcome);
            var table5 = back.Table5_ReconciliationOfGrossTurnover.Single();
            Assert.Equal((1000000.46, 950000, 50000.46), (table5.Turnover, table5.AnnualTurnoverDeclaredInGstr9, table5.UnReconciledTurnover));
            Assert.Equal(("6A", "Unbilled revenue of the earlier year"), back.Table6_ReasonsForReconciled.Select(r => (r.ReasonNo, r.ReasonsDescription)).Single());
        }

        [Fact]
        public async Task SavedStatement_IsFiledByEvcWithItsSummaryPayload()
        {
            await SignIn();
            await SaveStatement();

            // The payload variant keeps the raw summary, which is passed unchanged as the filing
            // payload.
            var summary = await GSTR9CAPI.GetGstr9CDataSchedulePayloadAsync(Session, "RETSUM", " Get GSTR9C Summary", Gstin, Period);
            // The OTP is requested for return type R9C before filing, and Server.OtpFor(Gstin)
            // then hands that OTP to the filing call.
            await AuthAPI.GetEVCOTPAsync(Session, Gstin, "R9C", "AAAPL1234C");
            var filed = await GSTR9CAPI.FileGstr9CWithPayloadAsync(Session, Period, summary.ResponsePayload, "EVC", "AAAPL1234C", false, Server.OtpFor(Gstin));

            Assert.True(summary.IsSuccess, summary.TxnOutcome);
            Assert.True(filed.IsSuccess, filed.TxnOutcome);
            // The acknowledgement must begin with "AA27" followed by the period, so here it starts
            // "AA27032024".
            Assert.StartsWith("AA27" + Period, filed.RefOrAckNo);
        }

        [Fact]
        public async Task CertificateReplyThatCannotBeRead_IsAFailure()
        {
            await SignIn();
            // The portal echoes cert_data; an errors value that is no list cannot be read into the certificate.
            var request = new Newtonsoft.Json.Linq.JObject { ["isauditor"] = "N", ["cert_data"] = new Newtonsoft.Json.Linq.JObject { ["errors"] = "none" } };

            // The hand-built request goes out with isauditor N and a cert_data whose errors value
            // is a string.
            var cert = await GSTR9CAPI.GenerateCertificateAsync(Session, "GSTR9C", Period, request);

            // A reply that cannot be read must give IsSuccess false and a null RespObj rather than
            // a partly filled certificate.
            Assert.False(cert.IsSuccess, cert.TxnOutcome);
            Assert.Null(cert.RespObj);
        }
    }
}
