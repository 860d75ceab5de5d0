using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// OTPs by forwarded mail as the program fetches them: the login window asks by the GSTIN and
    /// signs in with the OTP it gets; an EVC screen asks by its OTP request's TxnID from the 11th
    /// character and files with it.
    /// </summary>
    [Collection("GstPortal")]
    public class ForwardedOtpApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Period = "082024";

        public ForwardedOtpApiTests() : base(("tp_mail", Gstin))
        {
            Server.AddAsp("MAILGSP", "secret", Convert.ToBase64String(new byte[32]), 100);
        }

        [Fact]
        public async Task ForwardedOtps_SignInAndFile()
        {
            var session = NewSession("tp_mail", Gstin);
            session.ApiSetting.AspUserId = "MAILGSP";
            session.ApiSetting.AspAccountPassword = "secret";
            Assert.True((await AuthAPI.GetOTPAsync(session)).IsSuccess);
            string loginOtp = await GspAPI.GetEmailFwdOTPAsync(session);
            Assert.Equal(6, loginOtp.Length);
            Assert.True((await AuthAPI.GetAuthTokenAsync(session, loginOtp)).IsSuccess);

            await GSTR1API.SaveGstr1Async(session, Period, new Gstr1Json { gstin = Gstin, fp = Period, b2cs = new List<Gstr1Json.B2cs> { new Gstr1Json.B2cs { sply_ty = "INTRA", pos = "27", typ = "OE", rt = 18, txval = 1000, camt = 90, samt = 90 } } });
            string summary = (await GSTR1API.GetGstr1SummaryPayloadAsync(session, Gstin, Period)).ResponsePayload;
            Assert.True((await AuthAPI.GetEVCOTPAsync(session, Gstin, "R1", "AAAPL1234C")).IsSuccess);
            string evcOtp = await GspAPI.GetEmailFwdOTPAsync(session, session.TxnID.Substring(10));
            var filed = await GSTR1API.FileGstr1WithPayloadAsync(session, Period, summary, "EVC", "AAAPL1234C", false, evcOtp);

            Assert.True(filed.IsSuccess, filed.TxnOutcome);
        }
    }
}
