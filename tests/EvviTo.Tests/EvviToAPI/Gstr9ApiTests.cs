/*
 * Runs the GSTR-9 and GSTR-9C API calls against the test portal server that GstPortalTestBase
 * starts, with two portal users: the taxpayer and one supplier. Each test signs in by OTP and
 * saves and files the source returns through the same API classes the program uses. It then
 * fetches an annual schedule and converts the response into the screen model with GSTR9Tools or
 * GSTR9CTools, and asserts on the resulting table rows. FileGstr1 is the shared step that saves,
 * summarises and EVC-files a GSTR-1 holding one B2B invoice for Period. Because the class is in
 * the GstPortal collection, xUnit runs it one test at a time with the other portal tests.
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

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-9 as its screen runs it: Auto Fill takes the year's filed GSTR-1 and GSTR-3B into tables
    /// 4 and 6, Get 8A Details lists the invoices a supplier filed naming the taxpayer; GSTR-9C's Auto
    /// Fill takes the filed GSTR-9.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr9ApiTests : GstPortalTestBase
    {
        /// <summary>
        /// The taxpayer's GSTIN. FileGstr1 and FiledByEvc pass its characters 2 to 11 as the EVC
        /// argument, which is the same text as the literal "AAAPL1234C" used where a test files
        /// directly.
        /// </summary>
        private const string Gstin = "27AAAPL1234C1ZE";
        /// <summary>
        /// The second portal user. In Get8ADetails it files a GSTR-1 naming Gstin as the
        /// counterparty, and its first two characters make that invoice's number "I-29".
        /// </summary>
        private const string Supplier = "29AABCR1718E1ZL";
        /// <summary>
        /// Every GSTR-1 and GSTR-3B here is filed for this month. The annual calls query it through
        /// the year given as "032025" or "2024-25".
        /// </summary>
        private const string Period = "052024";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a freshly started server
        /// with both users registered.
        /// </summary>
        public Gstr9ApiTests() : base(("tp_9", Gstin), ("sup_9", Supplier))
        {
        }

        /// <summary>
        /// The summary payload is fetched after the save and is the body that gets filed, so it
        /// reflects the invoice just saved. The filing must succeed, or the test fails here.
        /// </summary>
        private async Task FileGstr1(APISession session, string gstin, string ctin, double txval, double iamt)
        {
            // Only IGST is set on the single 18% line, and txval and iamt pass through unchanged,
            // e.g. 5000 and 900 in the auto-fill test.
            var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = txval, iamt = iamt } };
            // The invoice value is txval + iamt (5000 + 900 = 5900). The place of supply is the
            // counterparty's first two characters, and the invoice number is "I-" plus the filer's
            // first two, so filings by different users get different numbers.
            await GSTR1API.SaveGstr1Async(session, Period, new Gstr1Json { gstin = gstin, fp = Period, b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = ctin, inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "I-" + gstin.Substring(0, 2), idt = new DateTime(2024, 5, 6), val = txval + iamt, pos = ctin.Substring(0, 2), rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } } } });
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(session, gstin, Period);
            // The OTP that FiledByEvc reads from the server after its EVC OTP request is passed
            // last. The sixth argument is the same ten characters used for that request.
            Assert.True((await FiledByEvc(session, gstin, otp => GSTR1API.FileGstr1WithPayloadAsync(session, Period, summary.ResponsePayload, "EVC", gstin.Substring(2, 10), false, otp))).IsSuccess);
        }

        [Fact]
        public async Task AutoFill_TakesTheYearsFiledGstr1AndGstr3B()
        {
            // LoggedIn already asserts that the OTP and the token steps succeeded, so later
            // failures point at the return calls themselves.
            var tp = await LoggedIn("tp_9", Gstin);
            // Here the supplier is only the recipient, so the taxpayer's outward B2B supply is
            // 5000 taxable with 900 IGST.
            await FileGstr1(tp, Gstin, Supplier, 5000, 900);
            // The 3B declares the same 5000/900 outward supply and 300 of net IGST credit, which
            // is expected to reappear in table 6.
            var g3b = new GSTR3BJson { gstin = Gstin, ret_period = Period, sup_details = new GSTR3BJson.SupDetails { osup_det = new GSTR3BJson.SupDetails.OsupDet { txval = 5000, iamt = 900 } }, itc_elg = new GSTR3BJson.ItcElg { itc_net = new GSTR3BJson.ItcElg.ItcNet { iamt = 300 } } };
            await GSTR3BAPI.SaveGstr3BAsync(tp, Period, g3b);
            // The body filed is the 3B object itself serialized with APITools.jsonSettings. The
            // EVC argument is Gstin's characters 2 to 11 written out.
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR3BAPI.FileReturn3BAsync(tp, "GSTR3B", Period, JsonConvert.SerializeObject(g3b, APITools.jsonSettings), "EVC", "AAAPL1234C", false, otp))).IsSuccess);

            // CALRCDS asks for the auto-calculated details of the year ending with return period
            // 032025. The expected figures below are derived from the two filings above.
            var resp = await GSTR9API.GetGstr9DataScheduleAsync(tp, "CALRCDS", "Get Autocalculated Details", Gstin, "032025");
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            var gstr9 = new Gstr9 { GSTIN = Gstin, FilingPeriod = "032025" };
            // Extraction writes the tables into the Gstr9 model passed in, rather than returning a
            // new one.
            GSTR9Tools.ExtractDetailsFromJson(resp.RespObj, gstr9);

            // Table 4 has a single row. Its B2B taxable value and IGST come from the GSTR-1, and
            // with no other supplies the A-to-G subtotal equals the B2B 5000.
            var t4 = gstr9.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Single();
            Assert.Equal((5000.0, 900.0, 5000.0), (t4.B2bTaxableValue.Value, t4.B2bIgst.Value, t4.SubTotalAtoGTaxableValue.Value));
            // Table 6's 3B IGST credit is the 300 given in itc_net.
            Assert.Equal(300.0, gstr9.Table6_DetailsOfItcAvailedDuringFY.Single().Itc3BIgst.Value);
        }

        [Fact]
        public async Task Gstr9CAutoFill_TakesTheFiledGstr9_KeepingTheAuditedFigures()
        {
            var tp = await LoggedIn("tp_9", Gstin);
            // The filed GSTR-9 has turnover 100000, net ITC across the four heads (50.25, 100, 100
            // and 1), and tax payable per head in table 9.
            var gstr9 = new GSTR9Json
            {
                gstin = Gstin, fp = "032025",
                table5 = new GSTR9Json.Table5 { total_tover = new GSTR9Json.TaxValWithIgstCgstSgstAndCess { txval = 100000 }, tover_tax_np = new GSTR9Json.TaxValWithoutTax { txval = 10000 } },
                table7 = new GSTR9Json.Table7 { net_itc_aval = new GSTR9Json.TaxWithIgstCgstSgstAndCess { iamt = 50.25, camt = 100, samt = 100, csamt = 1 } },
                table9 = new GSTR9Json.Table9 { iamt = new GSTR9Json.Table9.Iamt { fp = "032025", txpyble = 16200, total_tax_paid = 16200 }, camt = new GSTR9Json.Table9.Camt { txpyble = 9000 }, samt = new GSTR9Json.Table9.Samt { txpyble = 9000 }, csamt = new GSTR9Json.Table9.Csamt { txpyble = 10 } }
            };
            await GSTR9API.SaveGstr9Async(tp, "032025", gstr9);
            Assert.True((await FiledByEvc(tp, Gstin, otp => GSTR9API.FileGstr9WithPayloadAsync(tp, "032025", JsonConvert.SerializeObject(gstr9, APITools.jsonSettings), "EVC", "AAAPL1234C", false, otp))).IsSuccess);

            // RECDS returns the filed GSTR-9 reshaped for GSTR-9C, under gstr9_to_gstr9c.
            var resp = await GSTR9CAPI.GetGstr9RecordsForGstr9CAsync(tp, "RECDS", "Get 9 Records for 9C", Gstin, "032025");
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            // The screen's statement, with the audited turnover already entered.
            var gstr9C = new Gstr9C
            {
                Gstr9CId = 7,
                Table5_ReconciliationOfGrossTurnover = new ObservableCollection<Gstr9C.Table5ReconciliationOfGrossTurnover> { new Gstr9C.Table5ReconciliationOfGrossTurnover { Turnover = 1000000 } },
            };
            // Extraction fills the existing statement, so the Turnover already entered and the
            // Gstr9CId of 7 must survive it.
            GSTR9CTools.ExtractGstr9ToGstr9CJsonData(resp.RespObj, gstr9C);

            var t5 = gstr9C.Table5_ReconciliationOfGrossTurnover.Single();
            Assert.Equal((1000000.0, 100000.0), (t5.Turnover.Value, t5.AnnualTurnoverDeclaredInGstr9.Value));     // the audited turnover stays
            // Table 7 is compared with the response's own field rather than a fixed number, so the
            // test holds whatever value the server derives from table 5.
            Assert.Equal(resp.RespObj.gstr9_to_gstr9c.table7.tax_turn_annul, gstr9C.Table7_ReconciliationOfTaxableTurnover.Single().TaxableTurnoverDeclaredInGstr9);
            var t9 = gstr9C.Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.Single();
            // Table 9's paid amounts equal the table-9 figures of the filed return, 9000, 9000,
            // 16200 and 10. The row also carries the statement's Gstr9CId of 7.
            Assert.Equal((9000.0, 9000.0, 16200.0, 10.0, 7), (t9.TotalAmtPaidCgst.Value, t9.TotalAmtPaidSgst.Value, t9.TotalAmtPaidIgst.Value, t9.TotalAmtPaidCess.Value, t9.Gstr9CId));
            // 50.25 + 100 + 100 + 1 = 251.25.
            Assert.Equal(251.25, gstr9C.Table12_ReconciliationOfNetItc.Single().ItcClaimInGstr9);                  // the four heads summed
        }

        [Fact]
        public async Task Gstr9AndGstr9ADownloadsAnsweredWithAToken_ReturnTheTokenAndItsWait()
        {
            // A threshold of 0 makes the server answer these downloads with a token instead of
            // data, which is the path this test checks.
            Server.LargeDownloadThreshold = 0;
            var tp = await LoggedIn("tp_9", Gstin);
            await GSTR9AAPI.SaveGstr9AAsync(tp, "032025", new GSTR9AJson { gstin = Gstin, fp = "032025", table5 = new GSTR9AJson.Table5() });
            await GSTR9API.SaveGstr9Async(tp, "032025", new GSTR9Json { gstin = Gstin, fp = "032025", table5 = new GSTR9Json.Table5() });

            var r9A = await GSTR9AAPI.GetGstr9ADataScheduleAsync(tp, "TABLE5", "Get Table 5", Gstin, "032025");
            var r9 = await GSTR9API.GetGstr9DataScheduleAsync(tp, "TABLE5", "Get Table 5", Gstin, "032025");

            // The two responses are of different types, so their fields are packed into tuples,
            // with RespObj cast to object, and checked by one loop.
            foreach (var (ok, outcome, obj, token, wait) in new[] { (r9A.IsSuccess, r9A.TxnOutcome, (object)r9A.RespObj, r9A.TokenNumber, r9A.EstimatedTime), (r9.IsSuccess, r9.TxnOutcome, r9.RespObj, r9.TokenNumber, r9.EstimatedTime) })
            {
                Assert.True(ok, outcome);
                // A token answer carries no data object, only the token and the wait, here "1".
                Assert.Null(obj);
                Assert.False(string.IsNullOrEmpty(token));
                Assert.Equal("1", wait);
            }
        }

        [Fact]
        public async Task Get8ADetails_ListsTheInvoicesSuppliersFiledForTheYear()
        {
            // The supplier signs in and files first, and its GSTR-1 names Gstin as the recipient.
            var sup = await LoggedIn("sup_9", Supplier);
            await FileGstr1(sup, Supplier, Gstin, 1000, 180);
            var tp = await LoggedIn("tp_9", Gstin);

            // Get 8A takes the year as "2024-25", while the other annual calls here take the
            // return period "032025".
            var resp = await GSTR9API.Gstr9Get8ADetailsAsync(tp, "Get 8A Details", Gstin, "2024-25");
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            var details = new Gstr9.Get8ADetails();
            // Extraction fills details.B2B from the response object.
            GSTR9Tools.ExtractGet8ADetailFromJSon(resp.RespObj, details);

            var inv = details.B2B.Single();
            // "I-29" is the number FileGstr1 builds from the supplier's first two characters, and
            // 1000 and 180 are the amounts it filed.
            Assert.Equal((Supplier, Period, "I-29", 1000.0, 180.0), (inv.SupplierGstin, inv.ReturnPeriod, inv.InvoiceNo, inv.TaxableValue.Value, inv.IgstAmount.Value));
        }
    }
}
