/*
 * Runs a DRC-01B case end to end against the test portal: it files a GSTR-1 that owes 900 IGST,
 * then files a GSTR-3B that declares 500. It then lists the compliance references, reads the
 * mismatch summary, saves and files a reply, and reads the summary again. The steps must run in
 * this order: the reference appears only after both returns are filed, and the summary and reply
 * need the ReferenceID taken from the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;
using static EvviTo.JsonModels.ReturnComplianceDRC01BJsonModel;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// DRC-01B as its screen runs it: a period whose filed GSTR-3B declares less tax than its filed
    /// GSTR-1 is listed, its summary gives the difference, and the reply saved and filed closes it.
    /// </summary>
    [Collection("GstPortal")]
    public class Drc01BApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Period = "062024";

        public Drc01BApiTests() : base(("tp_drc", Gstin))
        {
        }

        [Fact]
        public async Task Gstr3BShortOfGstr1_IsListedSummarisedAndClosedByTheFiledReply()
        {
            // FiledByEvc hands each filing delegate an otp and returns the filing reply, which is
            // checked with IsSuccess.
            var tp = await LoggedIn("tp_drc", Gstin);
            // Taxable value 5000 at rate 18 gives iamt 900, which becomes the GSTR1 row of the
            // mismatch summary.
            var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 5000, iamt = 900 } };
            await GSTR1API.SaveGstr1Async(tp, Period, new Gstr1Json { gstin = Gstin, fp = Period, b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = "29AABCR1718E1ZL", inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "S-1", idt = new DateTime(2024, 6, 3), val = 5900, pos = "29", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } } } });
            // The filed GSTR-1 is the summary payload of what was just saved, so it carries the
            // 900.
            var r1 = await GSTR1API.GetGstr1SummaryPayloadAsync(tp, Gstin, Period);
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR1API.FileGstr1WithPayloadAsync(tp, Period, r1.ResponsePayload, "EVC", "AAAPL1234C", false, otp))).IsSuccess);
            // Same taxable value but only 500 IGST declared, so the shortfall is 900 - 500 = 400.
            var g3b = new GSTR3BJson { gstin = Gstin, ret_period = Period, sup_details = new GSTR3BJson.SupDetails { osup_det = new GSTR3BJson.SupDetails.OsupDet { txval = 5000, iamt = 500 } } };
            await GSTR3BAPI.SaveGstr3BAsync(tp, Period, g3b);
            // The return is filed from the same object that was saved, serialized with
            // APITools.jsonSettings.
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR3BAPI.FileReturn3BAsync(tp, "GSTR3B", Period, JsonConvert.SerializeObject(g3b, APITools.jsonSettings), "EVC", "AAAPL1234C", false, otp))).IsSuccess);

            var drc = new DRC01BModel { FormType = "DRC01B" };
            DRC01BTool.ExtractReturnComplianceReferenceList((await ReturnComplianceAPI.GetReturnComplianceList(tp, "List", Gstin, "", "DRC01B")).RespObj, drc);
            // Single requires exactly one flagged period; it stays PENDING until a reply is filed.
            var reference = drc.ReferenceIDList.Single();
            Assert.Equal((Period, "PENDING"), (reference.FilingPeriod, reference.Status));

            // The reference gets an empty mismatch collection before its summary is read into it.
            reference.MismatchDetails = new ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbMismatchDetail>();
            DRC01BTool.ExtractReturnComplianceSummary((await ReturnComplianceAPI.GetReturnComplianceSummaryDRC01B(tp, "Summary", Gstin, Period, reference.ReferenceID)).RespObj, reference);
            // Rows are told apart by FormType: GSTR1 900, GSTR3B 500, and DIFFERENCE 400, which is
            // 900 - 500.
            Assert.Equal((900.0, 500.0, 400.0), (reference.MismatchDetails.Single(m => m.FormType == "GSTR1").Igst.Value, reference.MismatchDetails.Single(m => m.FormType == "GSTR3B").Igst.Value, reference.MismatchDetails.Single(m => m.FormType == "DIFFERENCE").Igst.Value));

            // The reason flag and its explanation are copied by both Assign methods into the saved
            // reply and the filing, and are read back after filing.
            reference.IsReasonOther05Selected = true;
            reference.Other05Explaination = "Invoice S-1 amended in July";
            var reply = new ReplyToReturnComplianceJson();
            // The reply is saved before it is filed; both payloads are built from the same
            // reference.
            DRC01BTool.AssignDrc01BToReturnComplianceJson(Gstin, reference, reply);
            Assert.True((await ReturnComplianceAPI.SaveDRC01BAsync(tp, Period, reply)).IsSuccess);
            var filing = new FileReturnCompliance();
            DRC01BTool.AssignDrc01BToFileReturnComplianceJson(Gstin, reference, filing);
            var filed = await FiledByEvc(tp, Gstin, otp => ReturnComplianceAPI.FileDrc01BWithPayloadAsync(tp, Period, JsonConvert.SerializeObject(filing, APITools.jsonSettings), "EVC", "AAAPL1234C", false, otp));
            Assert.True(filed.IsSuccess, filed.TxnOutcome);

            // Reading the summary again for the same ReferenceID shows the filed state: COMPLT,
            // with the chosen reason kept.
            DRC01BTool.ExtractReturnComplianceSummary((await ReturnComplianceAPI.GetReturnComplianceSummaryDRC01B(tp, "Summary", Gstin, Period, reference.ReferenceID)).RespObj, reference);
            Assert.Equal(("COMPLT", true, "Invoice S-1 amended in July"), (reference.Status, reference.IsReasonOther05Selected.Value, reference.Other05Explaination));
        }
    }
}
