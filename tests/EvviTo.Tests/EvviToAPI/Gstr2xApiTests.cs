/*
 * Checks the GSTR-2X TDS credit cycle. A deductor saves and files a GSTR-7 naming the taxpayer.
 * The taxpayer downloads and extracts its TDS credits, then saves an accept and downloads again.
 * The same Gstr2x model takes both extractions, and the final Single shows that the second
 * extraction leaves one row carrying the new flag, not two rows.
 */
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
    /// GSTR-2X (TDS / TCS credits) as its screen runs it: the TDS a deductor filed in GSTR-7 for
    /// the taxpayer is downloaded, and the taxpayer's accept comes back with it.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr2xApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Deductor = "29AABCR1718E1ZL";
        private const string User = "tp_user2x";
        private const string Period = "052024";

        public Gstr2xApiTests() : base((User, Gstin), ("ded_2x", Deductor))
        {
        }

        [Fact]
        public async Task DeductorsFiledTds_IsDownloadedWithTheTaxpayersAccept()
        {
            var ded = await LoggedIn("ded_2x", Deductor);
            // gstin_ded names the taxpayer as the party deducted from, with camt 100 and samt 100
            // on 10000 deducted.
            await GSTR7API.SaveGstr7Async(ded, Period, new GSTR7Json { gstin = Deductor, fp = Period, tds = new List<GSTR7Json.TDS> { new GSTR7Json.TDS { gstin_ded = Gstin, amt_ded = 10000, camt = 100, samt = 100 } } });
            var summary = await GSTR7API.GetGstr7SummaryPayloadAsync(ded, Deductor, Period);
            // FiledByEvc is handed a lambda that takes the OTP, so the filing call receives
            // whatever OTP the helper obtains for the deductor.
            Assert.True((await FiledByEvc(ded, Deductor, otp => GSTR7API.FileGstr7WithPayloadAsync(ded, Period, summary.ResponsePayload, "EVC", "AABCR1718E", false, otp))).IsSuccess);

            var session = await LoggedIn(User, Gstin);
            var gstr2x = new Gstr2x();
            GSTR2XTool.ExtractTDSFromJSon((await GSTR2XAPI.GetGstr2xDataScheduleAsync(session, "Get TDS-TCS Credit", Gstin, Period, "", "")).RespObj, gstr2x);
            var tds = gstr2x.TDS.Single();
            // A freshly filed credit comes back with action flag N before the taxpayer has acted
            // on it.
            Assert.Equal((Deductor, 10000.0, 100.0, "N"), (tds.Ctin, (double)tds.AmountDedctedByDeductor, (double)tds.CgstAmount, tds.ActionFlag));

            // The accept names the credit only by its ctin, the deductor, and flag A; no amounts
            // are sent with it.
            await GSTR2XAPI.SaveGstr2xAsync(session, Period, new GSTR2XJson { gstin = Gstin, fp = Period, tds = new List<GSTR2XJson.TdsJson> { new GSTR2XJson.TdsJson { ctin = Deductor, flag = "A" } } });
            GSTR2XTool.ExtractTDSFromJSon((await GSTR2XAPI.GetGstr2xDataScheduleAsync(session, "Get TDS-TCS Credit", Gstin, Period, "", "")).RespObj, gstr2x);
            Assert.Equal("A", gstr2x.TDS.Single().ActionFlag);
        }
    }
}
