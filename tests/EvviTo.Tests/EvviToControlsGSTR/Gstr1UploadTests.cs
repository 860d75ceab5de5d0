/*
 * Runs the GSTR-1 upload and download against the server of GstPortalTestBase, in the GstPortal
 * xUnit collection, so its tests run one at a time with the other classes in that collection
 * rather than in parallel. The sales register goes through the B2B and CDNR builders into one
 * Gstr1Json, which is checked against the GSTR1 schema and saved. It is then read back one
 * schedule at a time and extracted into a fresh Gstr1. The test passes only if the rows that come
 * back match the rows sent.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// The GSTR-1 and GSTR-1A upload screens' upload and download jobs beneath their WPF layer,
    /// through the calls their handlers make: UplaodDataAsync (builders, schema check, save) and the
    /// schedule download (schedule get + extract).
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr1UploadTests : EvviToAPI.GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user01";
        private const string Period = "042024";

        public Gstr1UploadTests() : base((User, Gstin))
        {
            // ValidateJson reads the schema from a fixed place, so the constructor puts it there
            // before any test validates a payload.
            EvviTo.Tests.EvviToControls.JsonValidationTests.PutSchemaWhereTheCodeReadsIt();
        }

        /// <summary>
        /// Builds one invoice, INV-7, split over two lines at 18 and 12 percent, with both lines
        /// carrying the whole invoice value 17700, plus one credit note CN-1 for the same buyer.
        /// </summary>
        private static Gstr1 SalesRegister()
        {
            const string ctin = "29AABCR1718E1ZL";
            return new Gstr1
            {
                GSTIN = Gstin, FilingPeriod = Period,
                B2BInvs = new ObservableCollection<Gstr1.B2BInv>
                {
                    new Gstr1.B2BInv { CTIN = ctin, InvoiceNum = "INV-7", InvoiceDate = new DateTime(2024, 4, 10), InvoiceValue = 17700, InvoiceType = "R", POS = "29", ReverseCharge = "N", LineNo = 1, Rate = 18, TaxableValue = 10000, IGSTAmt = 1800, ctlUploadFlag = "" },
                    new Gstr1.B2BInv { CTIN = ctin, InvoiceNum = "INV-7", InvoiceDate = new DateTime(2024, 4, 10), InvoiceValue = 17700, InvoiceType = "R", POS = "29", ReverseCharge = "N", LineNo = 2, Rate = 12, TaxableValue = 5000, IGSTAmt = 600, ctlUploadFlag = "" },
                },
                CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>
                {
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = ctin, NoteNum = "CN-1", NoteDate = new DateTime(2024, 4, 20), NoteType = "C", InvoiceValue = 1180, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ctlUploadFlag = "" },
                },
            };
        }

        [Fact]
        public async Task UploadThenDownload_GivesBackTheSameInvoicesAndNotes()
        {
            var register = SalesRegister();
            var session = await LoggedIn(User, Gstin);

            // UplaodDataAsync: the builders fill one payload up to MaxPayloadRecords, the schema is checked, then it is saved.
            var payload = new Gstr1Json { gstin = Gstin, fp = Period };
            int processed = 0;
            GSTR1Tools.AssignB2BtoJson(register, payload, ref processed, 3000);
            GSTR1Tools.AssignCdnrtoJson(register, payload, ref processed, 3000);
            // The schema check runs on the payload serialized with APITools.jsonSettings. A
            // failing check stops the test before anything is saved.
            Assert.True(EvviTo.Controls.Shared.ValidateJson("GSTR1", JsonConvert.SerializeObject(payload, Formatting.Indented, APITools.jsonSettings)).Valid);
            var save = await GSTR1API.SaveGstr1Async(session, Period, payload, false);

            // The download handler: one call per schedule, each reply extracted into the downloaded return.
            var downloaded = new Gstr1();
            var b2b = await GSTR1API.GetGstr1DataScheduleAsync(session, "B2B", "Get B2B Invoices", Gstin, Period, "", "", "", false, "");
            var cdnr = await GSTR1API.GetGstr1DataScheduleAsync(session, "CDNR", "Get CDNR", Gstin, Period, "", "", "", false, "");
            GSTR1Tools.ExtractB2BFromJSon(b2b.RespObj, downloaded);
            GSTR1Tools.ExtractCDNRFromJSon(cdnr.RespObj, downloaded);

            Assert.True(save.IsSuccess, save.TxnOutcome);
            // INV-7 counts once despite its two lines, and CN-1 adds one more: 1 + 1 = 2.
            Assert.Equal(2, processed);
            // Both sides are ordered by Rate, so the comparison does not depend on the order in
            // which the lines come back.
            Assert.Equal(register.B2BInvs.Select(x => (x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.Rate, x.TaxableValue, x.IGSTAmt)).OrderBy(x => x.Rate),
                downloaded.B2BInvs.Select(x => (x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.Rate, x.TaxableValue, x.IGSTAmt)).OrderBy(x => x.Rate));
            var note = downloaded.CreditDebitsRegDealer.Single();
            Assert.Equal(("CN-1", "C", new DateTime(2024, 4, 20), 1180.0, 180.0), (note.NoteNum, note.NoteType, note.NoteDate.Value, note.InvoiceValue.Value, note.IGSTAmt.Value));
        }
    }
}
