/*
 * Exercises GSTR1Tools and GSTR1ATools directly, with no portal. It covers the Assign…toJson
 * builders that turn the screen's row collections into Gstr1Json or Gstr1AJson, and the extract
 * and summary helpers that go the other way. Each builder takes the model, the JSON to fill, a
 * running processed count by ref and a limit. The tests pin down how rows are grouped into
 * invoices, notes or entries, which rows are left out because ctlUploadFlag is "U", which rows get
 * PayLoadGeneratedFlag 1, and what the returned and ref counts add up to. Serialize shows the JSON
 * as the settings write it, including the fields they drop.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    /// <summary>
    /// There is no fixture: each test builds its own model and JSON, so no state is shared between
    /// tests.
    /// </summary>
    public class Gstr1ToolsTests
    {
        /// <summary>
        /// Builds one intra-state B2B line for a fixed counterparty. CGST and SGST are each 9% of
        /// txval (1000 gives 90 each), and IGST is left unset. The upload argument lets a test mark
        /// the line "U", meaning already uploaded.
        /// </summary>
        private static Gstr1.B2BInv B2bRow(string inum, int line, double txval, string upload = "")
        {
            return new Gstr1.B2BInv
            {
                CTIN = "27AAAAA0000A1Z5", InvoiceNum = inum, InvoiceDate = new DateTime(2024, 4, 5), InvoiceValue = 2360, InvoiceType = "R",
                POS = "27", ReverseCharge = "N", LineNo = line, Rate = 18, TaxableValue = txval, CGSTAmt = txval * 0.09, SGSTAmt = txval * 0.09,
                ctlUploadFlag = upload, ActionFlag = ""
            };
        }

        /// <summary>
        /// JObject's indexer gives null only for a key that is absent, so Assert.Null on the result
        /// means the settings did not write that key at all.
        /// </summary>
        private static JObject Serialize(object json)
        {
            return JObject.Parse(JsonConvert.SerializeObject(json, APITools.jsonSettings));
        }

        [Fact]
        public void B2b_ModelToPortalJson_OneInvoicePerHeaderWithItsLines()
        {
            // INV-1 has two lines not yet uploaded, and INV-2 is marked "U", so the builder should
            // leave it out.
            var gstr1 = new Gstr1 { B2BInvs = new ObservableCollection<Gstr1.B2BInv> { B2bRow("INV-1", 1, 1000), B2bRow("INV-1", 2, 1000), B2bRow("INV-2", 1, 500, upload: "U") } };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            // The limit of 500 is far above the row count, so nothing is cut.
            GSTR1Tools.AssignB2BtoJson(gstr1, jGstr1, ref processed, 500);
            // Single() on inv proves that INV-2 produced no invoice and that INV-1's two lines
            // were not split into two invoices.
            var inv = Serialize(jGstr1)["b2b"].Single()["inv"].Single();

            // The processed count is in invoices, not lines: INV-1's two lines make 1.
            Assert.Equal(1, processed);
            Assert.Equal("INV-1", (string)inv["inum"]);
            Assert.Equal(2, inv["itms"].Count());
            var det = inv["itms"][0]["itm_det"];
            // 1000 × 0.09 = 90, compared to two decimal places.
            Assert.Equal(90.0, (double)det["camt"], 2);
            Assert.Null(det["iamt"]);                 // intra-state: IGST is not sent beside CGST/SGST
            Assert.Null(inv["diff_percent"]);         // no differential percentage
            // Only INV-1's two sent lines are checked for the mark of 1.
            Assert.All(gstr1.B2BInvs.Take(2), r => Assert.Equal(1, r.PayLoadGeneratedFlag));
        }

        [Fact]
        public void B2bSummary_OfTheDownloadedInvoices_CountsTheInvoiceValueOnce()
        {
            // One invoice, S-9, with value 1770 and two lines of 1000/180 and 500/90.
            var jGstr1 = JsonConvert.DeserializeObject<Gstr1Json>(
                "{\"b2b\":[{\"ctin\":\"27AAAAA0000A1Z5\",\"inv\":[{\"inum\":\"S-9\",\"idt\":\"05-04-2024\",\"val\":1770,\"pos\":\"29\",\"rchrg\":\"N\",\"inv_typ\":\"R\"," +
                "\"itms\":[{\"num\":1,\"itm_det\":{\"rt\":18,\"txval\":1000,\"iamt\":180}},{\"num\":2,\"itm_det\":{\"rt\":18,\"txval\":500,\"iamt\":90}}]}]}]}", APITools.jsonSettings);
            var gstr1 = new Gstr1();

            // The two lines become separate model rows, so the summary has to avoid adding the
            // invoice value twice.
            GSTR1Tools.ExtractB2BFromJSon(jGstr1, gstr1);

            var summary = GSTR1Tools.GetB2bSummary(gstr1);
            // NoOfRecords counts distinct invoices, here 1, and the summary returns every figure
            // as a string.
            Assert.Equal("1", summary.NoOfRecords);
            Assert.Equal("1770", summary.TotalInvoiceNoteVoucherValue);   // the invoice value counts once, not per line
            // Taxable value and IGST do add up per line: 1000 + 500 = 1500, and 180 + 90 = 270.
            Assert.Equal("1500", summary.TotalTaxableValue);
            Assert.Equal("270", summary.TotalIGST);
        }

        [Fact]
        public void AdvanceAmendments_TaxPaidAndHsn_ModelToPortalJson()
        {
            // There are two advance amendments with different original months, and two tax-paid
            // rows of which the second is already uploaded. The one HSN row has a code with a
            // trailing space.
            var gstr1 = new Gstr1
            {
                FilingPeriod = "052024",
                TaxLiabilitiesAmedment = new ObservableCollection<Gstr1.TaxLiabilityAmedment>
                {
                    new Gstr1.TaxLiabilityAmedment { OriginalMonth = "042024", POS = "29", SupplyType = "INTER", Rate = 18, AdvanceReceivedAmt = 1000, IGSTAmt = 180, ctlUploadFlag = "" },
                    new Gstr1.TaxLiabilityAmedment { OriginalMonth = "032024", POS = "29", SupplyType = "INTER", Rate = 18, AdvanceReceivedAmt = 50, IGSTAmt = 9, ctlUploadFlag = "" },
                },
                taxPaid = new ObservableCollection<Gstr1.TaxPaid>
                {
                    new Gstr1.TaxPaid { POS = "27", SupplyType = "INTRA", Rate = 5, AdvanceAdjustedAmount = 200, CGSTAmt = 5, SGSTAmt = 5, ctlUploadFlag = "" },
                    new Gstr1.TaxPaid { POS = "27", SupplyType = "INTRA", Rate = 5, AdvanceAdjustedAmount = 300, CGSTAmt = 7.5, SGSTAmt = 7.5, ctlUploadFlag = "U" },
                },
                HsnB2BSummary = new ObservableCollection<Gstr1.HsnB2BSummaryDetail>
                {
                    new Gstr1.HsnB2BSummaryDetail { SNo = 1, HsnSac = "8471 ", Description = "Computers", UnitOfMeasure = "NOS", Quantity = 2, TotalValue = 1180, TaxableValue = 1000, Rate = 18, IGSTAmt = 180, ctlUploadFlag = "" },
                },
            };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            // Two rows with different original months give two ata entries, and the builder
            // returns 2.
            Assert.Equal(2, GSTR1Tools.AssignATAtoJson(gstr1, jGstr1, ref processed, 500));
            // Only the tax-paid row without "U" is counted.
            Assert.Equal(1, GSTR1Tools.AssignTaxPaidtoJson(gstr1, jGstr1, ref processed, 500));
            // The final true sends the row under hsn_b2b rather than data, as the assertions below
            // check.
            Assert.Equal(1, GSTR1Tools.AssignHsnSactoJson(gstr1, jGstr1, ref processed, 500, true));
            var json = Serialize(jGstr1);

            // The entries keep the model's row order, 042024 before 032024, and are not sorted.
            Assert.Equal(new[] { "042024", "032024" }, json["ata"].Select(a => (string)a["omon"]));
            Assert.Equal(180.0, (double)json["ata"][0]["itms"].Single()["iamt"]);
            Assert.Equal(200.0, (double)json["txpd"].Single()["itms"].Single()["ad_amt"]);   // the uploaded row stays out
            var hsn = json["hsn"]["hsn_b2b"].Single();
            // The trailing space of "8471 " is trimmed in the JSON.
            Assert.Equal("8471", (string)hsn["hsn_sc"]);
            Assert.Equal(18.0, (double)hsn["rt"]);                                            // rate is sent after April 2021
            Assert.Null(json["hsn"]["data"]);
        }
        [Fact]
        public void Expa_AnExportTypeWhoseRowsAreAllUploaded_IsNotSent()
        {
            // WPAY's only row is already uploaded, while WOPAY's row is new.
            var gstr1 = new Gstr1 { ExportAmedment = new ObservableCollection<Gstr1.ExportInvAmedment>
            {
                new Gstr1.ExportInvAmedment { ExportType = "WPAY", InvoiceNo = "E-1", OriginalInvoiceNo = "O-1", Rate = 18, TaxableValue = 100, ctlUploadFlag = "U" },
                new Gstr1.ExportInvAmedment { ExportType = "WOPAY", InvoiceNo = "E-2", OriginalInvoiceNo = "O-2", Rate = 0, TaxableValue = 200, ctlUploadFlag = "" },
            } };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            // Rows are grouped by ExportType, and an expa entry is written only for a group that
            // has a row to send.
            GSTR1Tools.AssignExpatoJson(gstr1, jGstr1, ref processed, 500);

            Assert.Equal("WOPAY", jGstr1.expa.Single().exp_typ);   // no WPAY group without invoices
        }

        [Fact]
        public void EcomB2ca_GroupCutAtTheLimit_SendsTheRowsItMarked()
        {
            // The three rows share STIN, POS, supply type and month and differ only by rate, so
            // they fall into one b2ca group.
            var gstr1 = new Gstr1 { EcomB2caDetail = new ObservableCollection<Gstr1.DBEcomB2caDetail>(
                new[] { 5.0, 12, 18 }.Select(rt => new Gstr1.DBEcomB2caDetail { STIN = "27AAAAA0000A1Z5", POS = "27", SupplyType = "INTRA", OriginalMonth = "042024", Rate = rt, TaxableValue = 100, ctlUploadFlag = "" })) };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            // A limit of 2 cuts the group after its second item.
            GSTR1Tools.AssignEcomaB2CatoJson(gstr1, jGstr1, ref processed, 2);

            // The cut group is still sent with the items it reached. Exactly those two rows are
            // marked, and the third stays unmarked for the next part.
            Assert.Equal(2, jGstr1.ecoma.b2ca.Single().itms.Count);
            Assert.Equal(2, gstr1.EcomB2caDetail.Count(x => x.PayLoadGeneratedFlag == 1));
        }

        [Fact]
        public void CdnrAndCdnra_NoteLineAddedAfterDownload_EachLineSentOnceAndCounted()
        {
            const string ctin = "29AABCR1718E1ZL";
            var gstr1 = new Gstr1
            {
                CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>
                {
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = ctin, NoteNum = "CN-1", NoteDate = new DateTime(2024, 4, 20), NoteType = "C", InvoiceValue = 1770, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, CheckSum = "A1", ctlUploadFlag = "" },
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = ctin, NoteNum = "CN-1", NoteDate = new DateTime(2024, 4, 20), NoteType = "C", InvoiceValue = 1770, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 2, Rate = 18, TaxableValue = 500, IGSTAmt = 90, CheckSum = "", ctlUploadFlag = "" },
                },
                CreditDebitsRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitRegistredDealerAmendment>
                {
                    new Gstr1.CreditDebitRegistredDealerAmendment { CGSTIN = ctin, OriginalNoteNum = "CN-0", OriginalNoteDate = new DateTime(2024, 3, 5), NoteNum = "CN-2", NoteDate = new DateTime(2024, 4, 22), NoteType = "C", InvoiceValue = 1770, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, CheckSum = "B1", ctlUploadFlag = "" },
                    new Gstr1.CreditDebitRegistredDealerAmendment { CGSTIN = ctin, OriginalNoteNum = "CN-0", OriginalNoteDate = new DateTime(2024, 3, 5), NoteNum = "CN-2", NoteDate = new DateTime(2024, 4, 22), NoteType = "C", InvoiceValue = 1770, PlaceOfSupply = "29", ReverseCharge = "N", InvoiceType = "R", LineNo = 2, Rate = 18, TaxableValue = 500, IGSTAmt = 90, CheckSum = "", ctlUploadFlag = "" },
                },
            };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            Assert.Equal(2, GSTR1Tools.AssignCdnrtoJson(gstr1, jGstr1, ref processed, 500));     // lines written
            Assert.Equal(2, GSTR1Tools.AssignCdnratoJson(gstr1, jGstr1, ref processed, 500));

            Assert.Single(jGstr1.cdnr.Single().nt);                                              // one note CN-1, not one per checksum
            var cdnrItems = jGstr1.cdnr.Single().nt.SelectMany(n => n.itms).ToList();
            Assert.Equal(2, cdnrItems.Count);                                                    // no line under two notes
            // 1000 + 500 = 1500, so both lines sit under the single note.
            Assert.Equal(1500.0, cdnrItems.Sum(i => i.itm_det.txval));
            Assert.Single(jGstr1.cdnra.Single().nt);
            var cdnraItems = jGstr1.cdnra.Single().nt.SelectMany(n => n.itms).ToList();
            Assert.Equal(2, cdnraItems.Count);
            // 180 + 90 = 270 for the amended note's two lines.
            Assert.Equal(270.0, cdnraItems.Sum(i => i.itm_det.iamt));
        }

        [Fact]
        public void EcomB2bUrp2bB2ba_EachInvoiceOnceUnderItsOwnRecipientAndSupplier()
        {
            // E-1 has two lines and only the first has a checksum. The two URP2B invoices go to
            // different recipients. In B2BA one recipient has two suppliers that both issue A-1,
            // and the second supplier also issues A-2.
            var gstr1 = new Gstr1
            {
                EcomB2bDetail = new ObservableCollection<Gstr1.DBEcomB2bDetail>
                {
                    new Gstr1.DBEcomB2bDetail { RTIN = "29AABCR1718E1ZL", STIN = "27AAAAA0000A1Z5", InvNo = "E-1", InvoiceDate = new DateTime(2024, 4, 5), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 1770, SrNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, Checksum = "A1", ActionFlag = "", ctlUploadFlag = "" },
                    new Gstr1.DBEcomB2bDetail { RTIN = "29AABCR1718E1ZL", STIN = "27AAAAA0000A1Z5", InvNo = "E-1", InvoiceDate = new DateTime(2024, 4, 5), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 1770, SrNo = 2, Rate = 18, TaxableValue = 500, IGSTAmt = 90, Checksum = "", ActionFlag = "", ctlUploadFlag = "" },
                },
                EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>
                {
                    new Gstr1.DBEcomUrpToBDetail { RTIN = "29AABCR1718E1ZL", InvNo = "U-1", InvoiceDate = new DateTime(2024, 4, 6), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 1180, SrNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ActionFlag = "", ctlUploadFlag = "" },
                    new Gstr1.DBEcomUrpToBDetail { RTIN = "33AABCT3518Q1ZW", InvNo = "U-2", InvoiceDate = new DateTime(2024, 4, 7), InvoiceType = "R", SupplyType = "INTER", POS = "33", SupplierInvoiceVal = 590, SrNo = 1, Rate = 18, TaxableValue = 500, IGSTAmt = 90, ActionFlag = "", ctlUploadFlag = "" },
                },
                EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>
                {
                    new Gstr1.DBEcomB2baDetail { RTIN = "29AABCR1718E1ZL", STIN = "27AAAAA0000A1Z5", InvNo = "A-1", OriginalInvNo = "O-1", InvoiceDate = new DateTime(2024, 4, 8), OriginalInvoiceDate = new DateTime(2024, 3, 8), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 1180, SrNo = 1, Rate = 18, TaxableValue = 1000, IGSTAmt = 180, ActionFlag = "", ctlUploadFlag = "" },
                    new Gstr1.DBEcomB2baDetail { RTIN = "29AABCR1718E1ZL", STIN = "24AAACB1234F1Z5", InvNo = "A-1", OriginalInvNo = "O-1", InvoiceDate = new DateTime(2024, 4, 8), OriginalInvoiceDate = new DateTime(2024, 3, 8), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 1180, SrNo = 1, Rate = 18, TaxableValue = 500, IGSTAmt = 90, ActionFlag = "", ctlUploadFlag = "" },
                    new Gstr1.DBEcomB2baDetail { RTIN = "29AABCR1718E1ZL", STIN = "24AAACB1234F1Z5", InvNo = "A-2", OriginalInvNo = "O-2", InvoiceDate = new DateTime(2024, 4, 8), OriginalInvoiceDate = new DateTime(2024, 3, 8), InvoiceType = "R", SupplyType = "INTER", POS = "29", SupplierInvoiceVal = 295, SrNo = 1, Rate = 18, TaxableValue = 250, IGSTAmt = 45, ActionFlag = "", ctlUploadFlag = "" },
                },
            };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            GSTR1Tools.AssignEcomB2BtoJson(gstr1, jGstr1, ref processed, 500);
            GSTR1Tools.AssignEcomURP2BtoJson(gstr1, jGstr1, ref processed, 500);
            GSTR1Tools.AssignEcomaB2BatoJson(gstr1, jGstr1, ref processed, 500);

            var b2bInv = jGstr1.ecom.b2b.Single().inv.Single();                                 // one invoice E-1, not one per checksum
            Assert.Equal(2, b2bInv.itms.Count);
            // URP2B writes one entry per invoice, in row order.
            Assert.Equal(new[] { "U-1", "U-2" }, jGstr1.ecom.urp2b.Select(r => r.inv.Single().inum));
            // one recipient, two suppliers, both with an invoice numbered A-1: each keeps only its own invoices and lines
            Assert.Equal(new[] { "A-1:180", "A-1:90 A-2:45" }, jGstr1.ecoma.b2ba.Select(r => string.Join(" ", r.inv.Select(i => i.inum + ":" + string.Join("/", i.itms.Select(t => t.itm_det.iamt))))));
            // E-1 gives 1, U-1 and U-2 give 2, and the three B2BA invoices give 3, for a total of
            // 6.
            Assert.Equal(6, processed);                                                          // each invoice counted once
        }

        [Fact]
        public void DocIssued_TwoGroups_BothSent()
        {
            // Two document groups, of which only the first has a checksum.
            var gstr1 = new Gstr1 { DocIssued = new ObservableCollection<Gstr1.DocumentIssued>
            {
                new Gstr1.DocumentIssued { DocumentNo = 1, SerialNo = 1, FromSerailNo = "1", ToSerialNo = "10", TotalNo = 10, CheckSum = "A", ctlUploadFlag = "" },
                new Gstr1.DocumentIssued { DocumentNo = 5, SerialNo = 1, FromSerailNo = "1", ToSerialNo = "3", TotalNo = 3, CheckSum = "", ctlUploadFlag = "" },
            } };
            var jGstr1 = new Gstr1Json();
            int processed = 0;

            GSTR1Tools.AsignDocIssuedToJson(gstr1, jGstr1, ref processed, 500);

            // Both doc_num values are written, in row order.
            Assert.Equal(new[] { 1, 5 }, jGstr1.doc_issue.doc_det.Select(d => d.doc_num));
        }

        [Fact]
        public void B2csa_TwoRatesOfOneAmendedEntry_SentOnceWithBothItems()
        {
            // Every row shares the month, POS, supply type, e-commerce fields and CheckSum C1, so
            // the rows form one amended entry. IGST is txval × rate / 100, e.g. 1000 × 5 / 100 =
            // 50.
            Func<double, double, Gstr1.B2CSAInv> row = (rt, txval) => new Gstr1.B2CSAInv
            {
                OriginalMonth = "042024", POS = "29", SupplyType = "INTER", EcomType = "OE", EcomCTIN = "", DifferentialPercent = 0,
                CheckSum = "C1", ActionFlag = "", Rate = rt, TaxableValue = txval, IGSTAmt = txval * rt / 100, ctlUploadFlag = ""
            };
            var gstr1 = new Gstr1 { B2CSA = new ObservableCollection<Gstr1.B2CSAInv> { row(5, 1000), row(18, 500) } };
            // GSTR1ATools gets its own copy of the rows, because the builders set
            // PayLoadGeneratedFlag on the rows they send.
            var gstr1A = new Gstr1 { B2CSA = new ObservableCollection<Gstr1.B2CSAInv> { row(5, 1000), row(18, 500) } };
            var jGstr1 = new Gstr1Json();
            var jGstr1A = new Gstr1AJson();
            int processed = 0, processedA = 0;

            // The return value counts entries, so it is 1 for the two rows.
            Assert.Equal(1, GSTR1Tools.AssignB2CSAtoJson(gstr1, jGstr1, ref processed, 500));
            Assert.Equal(1, GSTR1ATools.AssignB2CSAtoJson(gstr1A, jGstr1A, ref processedA, 500));

            Assert.Equal(new[] { 5.0, 18.0 }, jGstr1.b2csa.Single().itms.Select(i => i.rt));    // one entry holding both rates
            Assert.Equal(new[] { 5.0, 18.0 }, jGstr1A.b2csa.Single().itms.Select(i => i.rt));
            Assert.All(gstr1.B2CSA.Concat(gstr1A.B2CSA), r => Assert.Equal(1, r.PayLoadGeneratedFlag));
        }

        [Fact]
        public void AmendedAndEcomLines_UploadedLineBesideANewOne_OnlyTheNewLineIsSent()
        {
            // Each invoice or note holds line 1 already uploaded ("U", 1000) and line 2 added since (500).
            DateTime d = new DateTime(2024, 4, 5), od = new DateTime(2024, 3, 5);
            Func<int, string> up = line => line == 1 ? "U" : "";
            Func<int, double> tx = line => line == 1 ? 1000 : 500;
            var lines = new[] { 1, 2 };
            var gstr1 = new Gstr1
            {
                B2BAInvs = new ObservableCollection<Gstr1.B2BAInv>(lines.Select(l => new Gstr1.B2BAInv { CTIN = "29AABCR1718E1ZL", InvoiceNum = "A-1", InvoiceDate = d, OriginalInvoiceNum = "O-1", OriginalInvoiceDate = od, InvoiceType = "R", POS = "29", LineNo = l, Rate = 18, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
                Export = new ObservableCollection<Gstr1.ExportInv>(lines.Select(l => new Gstr1.ExportInv { ExportType = "WPAY", InvoiceNo = "E-1", InvoiceDate = d, Rate = l == 1 ? 18 : 12, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
            };
            // The four GSTR-1A schedules use a separate model and JSON, with their own counter.
            var gstr1A = new Gstr1
            {
                CreditDebitsUnRegDealerAmedment = new ObservableCollection<Gstr1.CreditDebitUnRegistredDealerAmedment>(lines.Select(l => new Gstr1.CreditDebitUnRegistredDealerAmedment { OriginalNoteNum = "CN-0", OriginalNoteDate = od, NoteNum = "CN-1", NoteDate = d, NoteType = "C", Type = "B2CL", LineNo = l, Rate = 18, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
                EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>(lines.Select(l => new Gstr1.DBEcomUrpToBDetail { RTIN = "29AABCR1718E1ZL", InvNo = "U-1", InvoiceDate = d, InvoiceType = "R", SrNo = l, Rate = 18, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
                EcomB2baDetail = new ObservableCollection<Gstr1.DBEcomB2baDetail>(lines.Select(l => new Gstr1.DBEcomB2baDetail { RTIN = "29AABCR1718E1ZL", STIN = "27AAAAA0000A1Z5", InvNo = "A-1", OriginalInvNo = "O-1", InvoiceDate = d, OriginalInvoiceDate = od, InvoiceType = "R", SrNo = l, Rate = 18, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
                EcomUrpToBaDetail = new ObservableCollection<Gstr1.DBEcomUrpToBaDetail>(lines.Select(l => new Gstr1.DBEcomUrpToBaDetail { RTIN = "29AABCR1718E1ZL", OriginalRTIN = "29AABCR1718E1ZL", InvNo = "A-2", InvoiceDate = d, InvoiceType = "R", SrNo = l, Rate = 18, TaxableValue = tx(l), ctlUploadFlag = up(l) })),
            };
            var jGstr1 = new Gstr1Json();
            var jGstr1A = new Gstr1AJson();
            int processed = 0, processedA = 0;

            GSTR1Tools.AssignB2BAtoJson(gstr1, jGstr1, ref processed, 500);
            GSTR1Tools.AssignExptoJson(gstr1, jGstr1, ref processed, 500);
            GSTR1ATools.AssignCdnUrAtoJson(gstr1A, jGstr1A, ref processedA, 500);
            GSTR1ATools.AssignEcomURP2BtoJson(gstr1A, jGstr1A, ref processedA, 500);
            GSTR1ATools.AssignEcomaB2BatoJson(gstr1A, jGstr1A, ref processedA, 500);
            GSTR1ATools.AssignEcomaURP2BatoJson(gstr1A, jGstr1A, ref processedA, 500);

            // Each schedule holds one invoice or note with one item, the new 500 line, and the
            // uploaded 1000 line is not carried along.
            Assert.Equal(new[] { 500.0, 500.0 }, new[] { jGstr1.b2ba.Single().inv.Single().itms.Single().itm_det.txval, jGstr1.exp.Single().inv.Single().itms.Single().txval });
            Assert.Equal(new[] { 500.0, 500.0, 500.0, 500.0 }, new[]
            {
                jGstr1A.cdnura.Single().itms.Single().itm_det.txval, jGstr1A.ecom.urp2b.Single().inv.Single().itms.Single().itm_det.txval,
                jGstr1A.ecoma.b2ba.Single().inv.Single().itms.Single().itm_det.txval, jGstr1A.ecoma.urp2ba.Single().inv.Single().itms.Single().itm_det.txval,
            });
        }

        [Fact]
        public void NilSummary_TwoSupplyTypesWithTheSameAmounts_BothAddToTheTotal()
        {
            // Two supply types with the same amounts, 1000 each.
            var ret = new Gstr1 { Nil = new ObservableCollection<Gstr1.NilSupply>
            {
                new Gstr1.NilSupply { SupplyType = "INTRB2B", NilRatedOutSuppAmount = 1000, ExemptedOutSuppAmount = 0, NonGstOutSuppAmount = 0, ActionFlag = "" },
                new Gstr1.NilSupply { SupplyType = "INTRB2C", NilRatedOutSuppAmount = 1000, ExemptedOutSuppAmount = 0, NonGstOutSuppAmount = 0, ActionFlag = "" },
            } };

            // Both tool classes are checked, with rejected and deleted rows both left out and
            // taken in.
            foreach (var includeRejectedDeleted in new[] { false, true })
            {
                // 1000 + 1000 = 2000, so equal amounts under different supply types are not merged
                // into one.
                Assert.Equal("2000", GSTR1Tools.GetNilSummary(ret, includeRejectedDeleted).TotalInvoiceNoteVoucherValue);
                Assert.Equal("2000", GSTR1ATools.GetNilSummary(ret, includeRejectedDeleted).TotalInvoiceNoteVoucherValue);
            }
        }
    }
}
