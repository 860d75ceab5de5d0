using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.GSTR.Tools;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;
using Shared = EvviTo.Controls.Shared;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// The jobs of the GSTR-1A screen (GSTR1AUpload) beneath its WPF handlers, called as the
    /// handlers call them: the saved return goes through the upload's payload builders
    /// (BulidPayload), GSTR1AAPI and the portal stand-in, and back through GSTR1ATools.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr1AUploadTests : EvviToAPI.GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string Pan = "AAAPL1234C";
        private const string Period = "052025";

        public Gstr1AUploadTests() : base(("tp_1au", Gstin))
        {
        }

        private static Gstr1.B2BInv B2b(string inum, int line, double txval)
        {
            return new Gstr1.B2BInv
            {
                CTIN = "29AAACB1234C1ZB", InvoiceNum = inum, InvoiceDate = new DateTime(2025, 5, 6), InvoiceValue = 1180, InvoiceType = "R",
                POS = "29", ReverseCharge = "N", LineNo = line, Rate = 18, TaxableValue = txval, IGSTAmt = txval * 0.18
            };
        }

        /// <summary>The saved return of the period: two B2B invoices (one of two lines) and the HSN-B2B summary.</summary>
        private static Gstr1 Saved()
        {
            return new Gstr1
            {
                GSTIN = Gstin, FilingPeriod = Period, FormName = "GSTR1A",
                B2BInvs = new ObservableCollection<Gstr1.B2BInv> { B2b("A-1", 1, 600), B2b("A-1", 2, 400), B2b("A-2", 1, 1000) },
                HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>
                {
                    new Gstr1.HsnB2BSummaryDetail { SNo = 1, HsnSac = "8471", Description = "Computers", UnitOfMeasure = "NOS", Quantity = 3, Rate = 18, TaxableValue = 2000, IGSTAmt = 360, TotalValue = 2360 }
                }
            };
        }

        /// <summary>The payload UplaodDataAsync builds for the B2B and HSN schedules (HSN split into B2B / B2C).</summary>
        private static Gstr1AJson Payload(Gstr1 dataSource, ref int currentProcessRecords)
        {
            var jGSTR1 = new Gstr1AJson { gstin = Gstin, fp = dataSource.FilingPeriod, gt = 0, cur_gt = 0 };
            BulidPayload.GSTR1ABulidRegB2BJson(Period, dataSource, ref jGSTR1, ref currentProcessRecords);
            BulidPayload.GSTR1ABulidHsnBoJsonV1_3(Period, dataSource, ref jGSTR1, ref currentProcessRecords);
            return jGSTR1;
        }

        [Fact]
        public async Task Upload_ThenDownload_BringsBackTheInvoicesAndTheHsnSummary()
        {
            var session = await LoggedIn("tp_1au", Gstin);
            int records = 0;
            var save = await GSTR1AAPI.SaveGstr1AAsync(session, Period, Payload(Saved(), ref records), false);

            var b2b = await GSTR1AAPI.GetGstr1ADataScheduleAsync(session, "R1AB2B", "Get B2B Invoices", Gstin, Period, "", "", "", false);
            var hsn = await GSTR1AAPI.GetGstr1ADataScheduleAsync(session, "R1AHSNSUM", "Get HSN Summary", Gstin, Period, "", "", "", false);
            var downloaded = new Gstr1();
            GSTR1ATools.ExtractB2BFromJSon(b2b.RespObj, downloaded);
            GSTR1ATools.ExtractHSNFromJSon(hsn.RespObj, downloaded);

            Assert.True(save.IsSuccess, save.TxnOutcome);
            Assert.Equal(2, records);                                // invoices, not lines
            Assert.Equal(new[] { ("A-1", 600d, 108d), ("A-1", 400d, 72d), ("A-2", 1000d, 180d) },
                downloaded.B2BInvs.OrderBy(x => x.InvoiceNum).ThenBy(x => x.LineNo).Select(x => (x.InvoiceNum, x.TaxableValue ?? 0, x.IGSTAmt ?? 0)));
            Assert.All(downloaded.B2BInvs, x => Assert.Equal(("29AAACB1234C1ZB", "29"), (x.CTIN, x.POS)));
            var h = downloaded.HsnB2BSummary.Single();
            Assert.Equal(("8471", "NOS", 3d, 2000d, 360d), (h.HsnSac, h.UnitOfMeasure, h.Quantity ?? 0, h.TaxableValue ?? 0, h.IGSTAmt ?? 0));
        }

        /// <summary>
        /// The File handler compares the summary's B2B record count with the downloaded invoices
        /// before it files the summary payload.
        /// </summary>
        [Fact]
        public async Task Summary_CountsTheUploadedInvoices_AndFilingWithEvcGivesTheAcknowledgement()
        {
            var session = await LoggedIn("tp_1au", Gstin);
            int records = 0;
            await GSTR1AAPI.SaveGstr1AAsync(session, Period, Payload(Saved(), ref records), false);

            var summary = await GSTR1AAPI.GetGstr1ASummaryAsync(session, Gstin, Period, false, "L");
            var gstr1AReturn = new Gstr1Return();
            GSTR1AReturnTools.ExtractSummaryFromJSon(summary.RespObj, gstr1AReturn);
            var b2bSummary = gstr1AReturn.Gstr1Summaries.Single().SectionSummaries.Single(x => x.SectionName.ToLower() == "b2b");

            var payload = await GSTR1AAPI.GetGstr1ASummaryPayloadAsync(session, Gstin, Period, false, "S");
            Assert.True((await AuthAPI.GetEVCOTPAsync(session, Gstin, "R1A", Pan)).IsSuccess);
            var evc = await GSTR1AAPI.FileGstr1AWithPayloadAsync(session, Period, payload.ResponsePayload, "EVC", Pan, false, Server.OtpFor(Gstin));

            Assert.True(summary.IsSuccess, summary.TxnOutcome);
            Assert.Equal(records, b2bSummary.TotalRecordCount);          // the invoices the builders sent
            Assert.Equal(summary.RespObj.sec_sum.Single(x => x.sec_nm.ToLower() == "b2b").ttl_val, b2bSummary.TotalRecordsValue);
            Assert.True(evc.IsSuccess, evc.TxnOutcome);
            Assert.StartsWith("AA27" + Period, evc.RefOrAckNo);
        }

        /// <summary>
        /// A return larger than one payload is sent in parts: the builders stop at 3000 invoices,
        /// which tells the upload loop to build another part, and leave the rest unmarked for it.
        /// </summary>
        [Fact]
        public void LargeReturn_FirstPayloadStopsAtTheLimit_AndLeavesTheRestForTheNextPart()
        {
            var saved = Saved();
            saved.B2BInvs = new ObservableCollection<Gstr1.B2BInv>(Enumerable.Range(1, 3001).Select(i => B2b("L-" + i.ToString("D4"), 1, 100)));
            int records = 0;

            var jGSTR1 = Payload(saved, ref records);

            Assert.Equal(3000, records);
            Assert.Equal(3000, jGSTR1.b2b.Single().inv.Count);
            Assert.Equal("L-3001", saved.B2BInvs.Single(x => x.PayLoadGeneratedFlag != 1).InvoiceNum);
        }
    }
}
