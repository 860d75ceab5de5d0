using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// The GST API client (010) against the portal stand-in (stubs/GstApiServer) on 127.0.0.1.
    /// </summary>
    [Collection("GstPortal")]
    public class GstApiTests : GstPortalTestBase
    {
        /// <summary>
        /// The GSTIN handed to the base with User. OneB2bInvoice writes it into every payload, so
        /// saves and later reads by this GSTIN reach the same data.
        /// </summary>
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user01";
        /// <summary>
        /// Return period shared by every save and read; the invoice in OneB2bInvoice is dated 15
        /// April 2024 to fall inside it.
        /// </summary>
        private const string Period = "042024";

        /// <summary>
        /// Hands the one user/GSTIN pair to the base; NewSession and LoggedIn below are always
        /// called with this same pair.
        /// </summary>
        public GstApiTests() : base((User, Gstin))
        {
        }

        /// <summary>
        /// Returns a session that has not signed in; tests that check auth, ASP setup or cancelling
        /// start from here.
        /// </summary>
        private APISession NewSession()
        {
            return NewSession(User, Gstin);
        }

        /// <summary>
        /// Returns the base's signed-in session for the same pair, for tests that only exercise
        /// calls made after sign-in.
        /// </summary>
        private Task<APISession> LoggedInSession()
        {
            return LoggedIn(User, Gstin);
        }

        /// <summary>
        /// Builds a new object on each call, so a test may change its lists without touching
        /// another call's result. One item at 18% on 10000 taxable gives iamt 1800, and the invoice
        /// value 11800 is 10000 + 1800.
        /// </summary>
        private static Gstr1Json OneB2bInvoice()
        {
            return new Gstr1Json
            {
                gstin = Gstin,
                fp = Period,
                b2b = new List<Gstr1Json.B2b>
                {
                    new Gstr1Json.B2b
                    {
                        // This counterparty GSTIN is what the summary test finds again under the
                        // B2B section.
                        ctin = "29AABCR1718E1ZL",
                        inv = new List<Gstr1Json.B2b.Inv>
                        {
                            new Gstr1Json.B2b.Inv
                            {
                                inum = "INV-001", idt = new DateTime(2024, 4, 15), val = 11800, pos = "29", rchrg = "N", inv_typ = "R",
                                itms = new List<Gstr1Json.B2b.Inv.Itm>
                                {
                                    new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 10000, iamt = 1800 } }
                                }
                            }
                        }
                    }
                }
            };
        }

        [Fact]
        public async Task AuthFlow_OtpThenToken_SetsTokenAndSessionKey()
        {
            var session = NewSession();

            // The OTP request must come first, since the token call uses the OTP the server issued
            // to User, read back with Server.OtpFor.
            var otpResp = await AuthAPI.GetOTPAsync(session);
            var tokenResp = await AuthAPI.GetAuthTokenAsync(session, Server.OtpFor(User));

            Assert.True(otpResp.IsSuccess, otpResp.TxnOutcome);
            Assert.True(tokenResp.IsSuccess, tokenResp.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(session.ApiLoginDetails.AuthToken));
            // The session key is stored as base64 text; decoded it must be 32 bytes long.
            Assert.Equal(32, Convert.FromBase64String(session.ApiLoginDetails.SessionEK).Length);
            // The token must be valid for more than 300 minutes after sign-in.
            Assert.True(session.ApiLoginDetails.TokenExp > DateTime.Now.AddMinutes(300));
        }

        [Fact]
        public async Task SaveThenSummary_NamesTheSavedSectionsCounterParty()
        {
            var session = await LoggedInSession();

            var save = await GSTR1API.SaveGstr1Async(session, Period, OneB2bInvoice());
            var summary = await GSTR1API.GetGstr1SummaryAsync(session, Gstin, Period, false);

            Assert.True(save.IsSuccess, save.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(save.ReferenceID));
            Assert.True(summary.IsSuccess, summary.TxnOutcome);
            // As the GSTR-1 screen keeps the summary: in the return's summary model.
            var ret = new Gstr1Return();
            // Each Single call below also asserts a count: exactly one summary, one section named
            // B2B, and one counterparty in it.
            GSTR1ReturnTools.ExtractSummaryFromJSon(summary.RespObj, ret);
            Assert.Equal("29AABCR1718E1ZL", ret.Gstr1Summaries.Single().SectionSummaries.Single(x => x.SectionName == "B2B").CounterPartySummaries.Single().Ctin);
        }

        [Fact]
        public async Task LargeDownload_TokenThenFileGivesTheSavedSection()
        {
            // A threshold of 0 makes the server answer the B2B read with a token rather than
            // inline data, which is why RespObj is asserted null.
            Server.LargeDownloadThreshold = 0;
            var session = await LoggedInSession();
            session.ApiSetting.AspAccountPassword = "asp-secret";
            await GSTR1API.SaveGstr1Async(session, Period, OneB2bInvoice());

            var b2b = await GSTR1API.GetGstr1DataScheduleAsync(session, "B2B", "Get B2B", Gstin, Period, "", "", "");
            // The token read gives the download URLs and ek, the key the downloaded JSON is
            // decrypted with at the end.
            var details = await SharedAPI.GetAllFileDetailsFromToken(session, Gstin, Period, b2b.TokenNumber);
            var url = details.RespObj.urls.Single();
            var file = await AspAPI.DownloadGstrLargeFile(session, url);

            Assert.True(b2b.IsSuccess, b2b.TxnOutcome);
            Assert.Null(b2b.RespObj);
            Assert.True(file.IsSuccess, file.TxnOutcome);
            // The GSTR-1 screen's steps: the archive under its URL name, unpacked, quotes dropped, decrypted with ek, read into the return.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t010_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            try
            {
                // The file name is the sixth '/'-separated piece of the URL with any query string
                // cut off, so a URL of another path depth would yield a different piece.
                string name = url.ul.Split('/')[5].Split('?')[0];
                System.IO.File.WriteAllBytes(System.IO.Path.Combine(dir, name), file.RespObj);
                Tar.ExtractTarGz(System.IO.Path.Combine(dir, name), dir);
                // Looks through all extracted folders for the name with tar.gz changed to json,
                // and reads the first match; if nothing matches, indexing [0] throws.
                string content = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(dir, name.Replace("tar.gz", "json"), System.IO.SearchOption.AllDirectories)[0]).Replace("\"", "");
                var gstr1 = new Gstr1();
                // Decrypts the text with ek, deserialises it with the client's own JSON settings,
                // then fills gstr1 through the same B2B reader the screen uses.
                GSTR1Tools.ExtractB2BFromJSon(Newtonsoft.Json.JsonConvert.DeserializeObject<Gstr1Json>(TPCrypto.AesDecryptData(content, details.RespObj.ek), APITools.jsonSettings), gstr1);
                Assert.Equal("INV-001", gstr1.B2BInvs.Single().InvoiceNum);
            }
            finally
            {
                // Runs in finally and deletes recursively, so the temporary folder goes even when
                // an assertion fails.
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Fact]
        public async Task SaveStatusShowsTheRejectedRow_ThenProceedAndEvcFilingGiveAckTrackedAsFiled()
        {
            var session = await LoggedInSession();
            var payload = OneB2bInvoice();
            // A second counterparty with the same invoice number; the server rejects this row, and
            // the status reply is expected to report it.
            payload.b2b.Add(new Gstr1Json.B2b { ctin = "29AABCR1718E1ZX", inv = OneB2bInvoice().b2b[0].inv });
            var save = await GSTR1API.SaveGstr1Async(session, Period, payload);

            // Looks up the save's status by the ReferenceID the save returned.
            var status = await SharedAPI.GetReturnStatusAsync<Gstr1ReturnStatusJson>(session, "GSTR1", Gstin, Period, save.ReferenceID);
            // The filing steps follow in order: proceed to file, fetch the summary payload, ask
            // for the EVC OTP, file with it, then track the ARN the filing returned.
            var ptf = await SharedAPI.ProceedToFileGSTRAsync(session, "GSTR1", Period, new SubmitGSTR { gstin = Gstin, ret_period = Period });
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(session, Gstin, Period);
            await AuthAPI.GetEVCOTPAsync(session, Gstin, "R1", "AAAPL1234C");
            // The EVC OTP is read from the server by the GSTIN, while the login OTP was read by
            // the user name.
            var filed = await GSTR1API.FileGstr1WithPayloadAsync(session, Period, summary.ResponsePayload, "EVC", "AAAPL1234C", false, Server.OtpFor(Gstin));
            var tracked = await ReturnAPI.TrackARNAsync(session, Gstin, filed.RefOrAckNo);

            Assert.True(status.IsSuccess, status.TxnOutcome);
            var rejected = status.RespObj.error_report.b2b.Single();
            Assert.Equal(("29AABCR1718E1ZX", "INV-001"), (rejected.ctin, rejected.inv.Single().inum));
            Assert.False(string.IsNullOrEmpty(rejected.error_msg));
            Assert.True(ptf.IsSuccess, ptf.TxnOutcome);
            Assert.True(filed.IsSuccess, filed.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(filed.RefOrAckNo));
            Assert.Equal("Filed", tracked.RespObj.ARN_sts.status);
        }

        [Fact]
        public async Task ErrorReply_ReachesCallerAsErrorCodeAndOutcome()
        {
            var session = await LoggedInSession();

            // Nothing was saved under B2CL, so the server sends an error reply instead of data.
            var b2cl = await GSTR1API.GetGstr1DataScheduleAsync(session, "B2CL", "Get B2CL", Gstin, Period, "", "", "");

            Assert.False(b2cl.IsSuccess);
            Assert.Null(b2cl.RespObj);
            Assert.Equal("RET13509", b2cl.ErrorCode);
            // Here the outcome text begins with the error code, then the message.
            Assert.StartsWith("RET13509 No data found for B2CL", b2cl.TxnOutcome);
        }

        [Fact]
        public async Task Gstr3AndTrackArnErrorReplies_ReachCallerAsOutcome()
        {
            var session = await LoggedInSession();

            var gstr3 = await GSTR3API.GetGstr3DataAsync(session, "GET_DATA", "Get GSTR3", Gstin, Period, "GET_DATA", "", "");
            var arn = await ReturnAPI.TrackARNAsync(session, Gstin, "AA270424000001X");

            Assert.Equal((false, "RET13509"), (gstr3.IsSuccess, gstr3.ErrorCode));
            // Unlike the GSTR-1 read, the GSTR-3 outcome is the message alone, with no code in
            // front.
            Assert.StartsWith("No data found for GET_DATA", gstr3.TxnOutcome);
            Assert.Equal((false, "RET11417", "No record found for the ARN AA270424000001X"), (arn.IsSuccess, arn.ErrorCode, arn.TxnOutcome));
        }

        [Fact]
        public async Task Anx2Download_LogFileInAMissingFolder_StillReturnsTheData()
        {
            var session = await LoggedInSession();
            // Saves an ANX2 first so the later read has data to return.
            await ANX2API.SaveAnx2Async(session, Period, new ANX2Json { gstin = Gstin, rtnprd = Period });

            // The log path points inside a new GUID-named folder that is never created; the read
            // must still return its data.
            var got = await ANX2API.GetAnx2DataScheduleAsync(session, "GET", "ANX2 - Get", Gstin, Period, LogResponseJson: true,
                LogFileName: System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"), "anx2.json"));

            Assert.True(got.IsSuccess, got.TxnOutcome);
            Assert.Equal(Gstin, got.RespObj.gstin);
        }

        [Fact]
        public async Task CashLedger_IsReadIntoItsEntries()
        {
            // Seeds one credit entry of 5000 dated 10-04-2024, inside the range queried below.
            Server.SetLedger(Gstin, "CASH", "{\"gstin\":\"" + Gstin + "\",\"tr\":[" +
                "{\"dpt_dt\":\"10-04-2024\",\"desc\":\"Deposit\",\"refNo\":\"CPIN1\",\"tot_tr_amt\":5000,\"tr_typ\":\"Cr\"}]}");
            var session = await LoggedInSession();

            // Both dates are passed as dd-MM-yyyy text.
            var ledger = await LedgerAPI.GetCashLedgerAsync(session, "01-04-2024", "30-04-2024");

            Assert.True(ledger.IsSuccess, ledger.TxnOutcome);
            var tr = ledger.RespObj.tr.Single();
            // tot_tr_amt is compared as a long, so 5000L is needed for the tuple types to match.
            Assert.Equal(("10-04-2024", "CPIN1", 5000L, "Cr"), (tr.dpt_dt, tr.refNo, tr.tot_tr_amt, tr.tr_typ));
        }

        [Fact]
        public async Task SearchTaxpayer_FindsTheRegisteredGstin()
        {
            Server.AddTaxpayer("{\"gstin\":\"29AABCR1718E1ZL\",\"lgnm\":\"RIVERSIDE TRADERS\",\"sts\":\"Active\",\"pradr\":{\"addr\":{\"city\":\"Bengaluru\",\"stcd\":\"Karnataka\"}}}");
            // PublicAPIUrl is a static field, so once set here it keeps pointing at the server's
            // search URL for any later call in the process.
            APITools.PublicAPIUrl = Server.UrlPublicSearch;
            var session = NewSession();

            var found = await PublicAPI.SearchTaxPayerAsync(session, "29AABCR1718E1ZL");
            var missing = await PublicAPI.SearchTaxPayerAsync(session, "29AAAAA0000A1Z5");

            Assert.True(found.IsSuccess, found.TxnOutcome);
            Assert.Equal("RIVERSIDE TRADERS", found.RespObj.lgnm);
            Assert.Equal("Bengaluru", found.RespObj.pradr.addr.city);
            Assert.False(missing.IsSuccess);
            // A GSTIN the server does not hold gives error code SWEB_9035.
            Assert.Equal("SWEB_9035", missing.ErrorCode);
        }

        [Fact]
        public async Task GspSession_IsOpenedWithTheDscBeforeTheFirstCall()
        {
            string aspKey = TPCrypto.GenAesKey();
            // Registers an ASP account with a freshly made AES key; the same key is set as
            // AspPassword below.
            Server.AddAsp("ASPTEST0001", "asp-secret", aspKey, 1000);
            byte[] pfx = Convert.FromBase64String(TestDsc.PfxBase64);
            // Exports only the public certificate from the test PFX, which is then written to a
            // .cer file for SetAspPublicCertAsync.
            byte[] cer = new System.Security.Cryptography.X509Certificates.X509Certificate2(pfx, TestDsc.Password).Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);
            string cerFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t010_" + Guid.NewGuid().ToString("N") + ".cer");
            System.IO.File.WriteAllBytes(cerFile, cer);
            var session = NewSession();
            session.ApiSetting.AspUserId = "ASPTEST0001";
            session.ApiSetting.AspAccountPassword = "asp-secret";
            session.ApiSetting.AspPassword = aspKey;
            bool renewed = false;
            // Set when the session raises RefreshSessionCompleted; the test asserts it was raised
            // during the OTP call.
            session.RefreshSessionCompleted += (s, e) => renewed = true;
            try
            {
                Assert.True((await GspAPI.SetAspPublicCertAsync(session, cerFile)).IsSuccess);
            }
            finally
            {
                System.IO.File.Delete(cerFile);
            }
            // The DSC PFX and password are set after the public certificate; with them,
            // GetOTPAsync opens the GSP session before its own request.
            session.ApiSetting.AspDscPfx = pfx;
            session.ApiSetting.AspDscPassword = TestDsc.Password;

            var otpResp = await AuthAPI.GetOTPAsync(session);

            Assert.True(otpResp.IsSuccess, otpResp.TxnOutcome);
            Assert.True(renewed);
            Assert.False(string.IsNullOrEmpty(session.ApiSetting.AspSessionID));
            // The session key is 32 bytes once decoded, and the session must last more than 300
            // minutes.
            Assert.Equal(32, Convert.FromBase64String(session.ApiSetting.AspEK).Length);
            Assert.True(session.ApiSetting.AspSessionExp > DateTime.Now.AddMinutes(300));
        }

        [Fact]
        public async Task ApiSetting_IsTakenIntoTheSessionsSetting()
        {
            Server.AddAsp("ASPTEST0001", "asp-secret", TPCrypto.GenAesKey(), 1000);
            var session = NewSession();
            session.ApiSetting.AspUserId = "ASPTEST0001";
            session.ApiSetting.AspAccountPassword = "asp-secret";
            // Set false first so that true after the download shows the downloaded setting
            // replaced it.
            session.ApiSetting.IsActive = false;

            var resp = await GspAPI.DownLoadAPISettingsAsync(session);

            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            Assert.Equal(("ASPTEST0001", true, "0.3"), (session.ApiSetting.ASPName, session.ApiSetting.IsActive, session.ApiSetting.ReturnVer));
        }

        [Fact]
        public async Task CancelFlag_StopsTheCallBeforeAnyRequest()
        {
            var session = NewSession();
            // The handler sets the cancel flag and message as the call starts; the unchanged
            // RequestCount then shows no request left the client.
            session.StartingApiTxn += (s, e) => { session.CancelApiMsg = "API not allowed."; session.CancleApiTxn = true; };
            int before = Server.RequestCount;

            var otpResp = await AuthAPI.GetOTPAsync(session);

            Assert.False(otpResp.IsSuccess);
            Assert.Contains("API not allowed.", otpResp.TxnOutcome);
            Assert.Equal(before, Server.RequestCount);
        }

        [Fact]
        public async Task CancelFlag_StopsTheTokenRefreshToo()
        {
            var session = await LoggedInSession();
            string token = session.ApiLoginDetails.AuthToken;
            session.StartingApiTxn += (s, e) => { session.CancelApiMsg = "API not allowed."; session.CancleApiTxn = true; };
            int before = Server.RequestCount;

            // A refresh is cancelled the same way: no request is sent and the stored token stays
            // as it was.
            var refresh = await AuthAPI.RefreshAuthTokenAsync(session);

            Assert.False(refresh.IsSuccess);
            Assert.Equal((before, token), (Server.RequestCount, session.ApiLoginDetails.AuthToken));
        }

        [Fact]
        public void AmendedEcomB2cItem_WithCentralAndStateTax_KeepsItsCess()
        {
            // Both the GSTR-1 and GSTR-1A forms of the item serialise csamt with the client's own
            // JSON settings when CGST and SGST are also set.
            string r1 = Newtonsoft.Json.JsonConvert.SerializeObject(new Gstr1Json.EcomaDetail.EcomB2ca.ItemDetail { rt = 18, txval = 1000, camt = 90, samt = 90, csamt = 12 }, APITools.jsonSettings);
            string r1a = Newtonsoft.Json.JsonConvert.SerializeObject(new Gstr1AJson.EcomaDetail.EcomB2ca.ItemDetail { rt = 18, txval = 1000, camt = 90, samt = 90, csamt = 12 }, APITools.jsonSettings);

            Assert.Contains("\"csamt\":12", r1);
            Assert.Contains("\"csamt\":12", r1a);
        }

        [Fact]
        public async Task Gstr1ADeclaration_CarriesTheGstr1LiabilityThenItsConfirmation()
        {
            var session = await LoggedInSession();
            await GSTR1API.SaveGstr1Async(session, Period, OneB2bInvoice());

            var before = await GSTR1AAPI.GetDeclarationDetailAsync(session, Gstin, Period, false, "");
            // The payload from a fresh declaration read is sent back unchanged as the
            // confirmation.
            var confirm = await GSTR1AAPI.ConfirmDeclarationDetailsAsync(session, Period, (await GSTR1AAPI.GetDeclarationDetailAsync(session, Gstin, Period, false)).ResponsePayload);
            var after = await GSTR1AAPI.GetDeclarationDetailAsync(session, Gstin, Period, false, "");
            var decl = new Gstr1.GSTR1ADeclarationDetails();
            GSTR1ATools.ExtractGSTR1ADeclarationFromJSon(before.RespObj, decl);

            Assert.Equal("GSTR-1", decl.LiabilityDetails.Single().LiabilityType);
            // 1800 is the iamt of the single invoice saved above, carried into the declaration as
            // GSTR-1 liability.
            Assert.Equal(1800, decl.LiabilityDetails.Single().TotalIgst);
            Assert.True(confirm.IsSuccess, confirm.TxnOutcome);
            Assert.False(string.IsNullOrEmpty(confirm.ReferenceID));
            // The reading before confirmation has no declaration timestamp; the reading after it
            // has one.
            Assert.Null(decl.DeclTimeStamp);
            Assert.NotNull(after.RespObj.declared_tmstmp);
        }
    }
}
