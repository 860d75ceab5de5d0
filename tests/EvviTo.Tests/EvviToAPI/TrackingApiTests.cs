/*
 * Checks the return-tracking queries against filings made through the same API. The first test
 * files a deductor's GSTR-7 naming the taxpayer, then reads the taxpayer's TDS details. It then
 * files the taxpayer's GSTR-2X accepting that TDS and reads the details and the filed-returns list
 * again. The second test files a supplier's GSTR-1 and the taxpayer's GSTR-3B, then reads how the
 * availed ITC is spread across the inward invoices. Each filing goes through FiledByEvc, which
 * hands the OTP to the filing call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// The tracking calls as their controls make them: Get TDS Details lists the TDS a deductor filed
    /// for the taxpayer, claimed once its GSTR-2X accepting it is filed; the return-file Auto Fill
    /// lists the taxpayer's filings of the period; Get Partial ITC sets the ITC the filed GSTR-3B availed
    /// against the period's inward invoices.
    /// </summary>
    [Collection("GstPortal")]
    public class TrackingApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Deductor = "29AABCR1718E1ZL";
        private const string Period = "092024";

        public TrackingApiTests() : base(("tp_track", Gstin), ("ded_track", Deductor))
        {
        }

        [Fact]
        public async Task TdsDetailsAndFiledReturns_FollowTheFilings()
        {
            var ded = await LoggedIn("ded_track", Deductor);
            // The TDS entry deducts CGST 200 and SGST 200 on an amount of 20000 paid to the
            // taxpayer.
            await GSTR7API.SaveGstr7Async(ded, Period, new GSTR7Json { gstin = Deductor, fp = Period, tds = new List<GSTR7Json.TDS> { new GSTR7Json.TDS { gstin_ded = Gstin, amt_ded = 20000, camt = 200, samt = 200 } } });
            var r7 = await GSTR7API.GetGstr7SummaryPayloadAsync(ded, Deductor, Period);
            // The filing reuses the summary payload just fetched; the PAN argument matches
            // characters three to twelve of the deductor's GSTIN.
            Assert.True((await FiledByEvc(ded, Deductor, otp => GSTR7API.FileGstr7WithPayloadAsync(ded, Period, r7.ResponsePayload, "EVC", "AABCR1718E", false, otp))).IsSuccess);

            var tp = await LoggedIn("tp_track", Gstin);
            var before = (await ReturnAPI.GetTDSDetailsAsync(tp, Gstin, Period)).RespObj.tds_dtls.Single();
            // Before the GSTR-2X is filed, the 200 CGST is expected as credit available (cgac)
            // with nothing claimed (cgcl = 0).
            Assert.Equal((Deductor, 200L, 0L), (before.gstin, before.cgac, before.cgcl));

            // Flag "A" accepts the deductor's TDS entry in the taxpayer's GSTR-2X.
            await GSTR2XAPI.SaveGstr2xAsync(tp, Period, new GSTR2XJson { gstin = Gstin, fp = Period, tds = new List<GSTR2XJson.TdsJson> { new GSTR2XJson.TdsJson { ctin = Deductor, flag = "A" } } });
            var r2x = await SharedAPI.GetReturnSummaryAsync(tp, "GSTR2X", Gstin, Period);
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR2XAPI.FileGstr2xWithPayloadAsync(tp, Period, r2x.ResponsePayload, "EVC", "AAAPL1234C", otp))).IsSuccess);

            var after = (await ReturnAPI.GetTDSDetailsAsync(tp, Gstin, Period)).RespObj.tds_dtls.Single();
            // Filing the accepting GSTR-2X is expected to move both heads to claimed: CGST 200 and
            // SGST 200.
            Assert.Equal((200L, 200L), (after.cgcl, after.sgcl));
            // Only the GSTR-2X was filed by the taxpayer in this test, so the filed list for the
            // period holds exactly that one entry.
            var filed = (await ReturnAPI.ViewAndTrackReturnAsync(tp, Period)).RespObj.EFiledlist.Single();
            Assert.Equal(("GSTR2X", Period, "Filed"), (filed.rtntype, filed.ret_prd, filed.status));
        }

        [Fact]
        public async Task PartialItc_SetsTheFiledGstr3BsItcAgainstTheInwardInvoices()
        {
            var sup = await LoggedIn("ded_track", Deductor);
            // Builds a one-item invoice whose value is taxable plus IGST, with POS 27 matching the
            // taxpayer's state so the tax is IGST.
            Gstr1Json.B2b.Inv Inv(string inum, double txval, double iamt) => new Gstr1Json.B2b.Inv { inum = inum, idt = new DateTime(2024, 9, 4), val = txval + iamt, pos = "27", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = txval, iamt = iamt } } } };
            await GSTR1API.SaveGstr1Async(sup, Period, new Gstr1Json { gstin = Deductor, fp = Period, b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = Gstin, inv = new List<Gstr1Json.B2b.Inv> { Inv("P-1", 1000, 180), Inv("P-2", 500, 90) } } } });
            var r1 = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Deductor, Period);
            Assert.True((await FiledByEvc(sup, Deductor, otp => GSTR1API.FileGstr1WithPayloadAsync(sup, Period, r1.ResponsePayload, "EVC", "AABCR1718E", false, otp))).IsSuccess);
            var tp = await LoggedIn("tp_track", Gstin);
            // The GSTR-3B avails IGST 200, less than the 270 (180 + 90) on the two inward
            // invoices, which is what makes the ITC partial.
            var g3b = new GSTR3BJson { gstin = Gstin, ret_period = Period, itc_elg = new GSTR3BJson.ItcElg { itc_avl = new List<GSTR3BJson.ItcElg.ItcDetails> { new GSTR3BJson.ItcElg.ItcDetails { ty = "OTH", iamt = 200 } } } };
            await GSTR3BAPI.SaveGstr3BAsync(tp, Period, g3b);
            // The file call takes the serialised 3B itself rather than a summary payload, using
            // the API's shared JSON settings.
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR3BAPI.FileReturn3BAsync(tp, "GSTR3B", Period, Newtonsoft.Json.JsonConvert.SerializeObject(g3b, APITools.jsonSettings), "EVC", "AAAPL1234C", false, otp))).IsSuccess);

            var partial = (await ReturnAPI.GetPartialITCDetailsAsync(tp, Gstin, Period)).RespObj.partial_itc;
            // Expected spread in invoice order: P-1 gets its full 180 with 0 left; P-2 gets the
            // remaining 200 − 180 = 20, leaving 90 − 20 = 70.
            Assert.Equal(new[] { ("P-1", 180L, 0L), ("P-2", 20L, 70L) }, partial.Select(p => (p.inv_num, p.igav, p.igbl)).ToArray());
        }
    }
}
