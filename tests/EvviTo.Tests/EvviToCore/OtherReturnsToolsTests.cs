/*
 * Checks the JSON builders and readers for GSTR-1A, GSTR-2, the GSTR-2 return summary, GSTR-6 and
 * IMS, working only on in-memory models. The GSTR-1A and IMS methods take a running processed
 * count by ref plus an int of 500, and tests read processed after several calls to see how many
 * entries were written in total. Most cases feed rows that share an invoice or note number and
 * assert how they are grouped into invoices or notes with their line items, and which rows a
 * ctlUploadFlag or ActionFlag keeps out.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    public class OtherReturnsToolsTests
    {
        [Fact]
        public void Gstr1A_DocumentsIssued_NameTheNatureOfDocument_AndExportSummaryLeavesOutRejectedRows()
        {
            // DocumentNo 5 is expected to come out as doc_typ "Credit Note"; NetIssue 8 is the
            // TotalNo of 9 less 1 cancelled.
            var gstr1A = new Gstr1
            {
                DocIssued = new ObservableCollection<Gstr1.DocumentIssued>
                {
                    new Gstr1.DocumentIssued { DocumentNo = 5, SerialNo = 1, FromSerailNo = "CN1", ToSerialNo = "CN9", TotalNo = 9, Cancelled = 1, NetIssue = 8, ctlUploadFlag = "" }
                },
                Export = new ObservableCollection<Gstr1.ExportInv>
                {
                    new Gstr1.ExportInv { ExportType = "WPAY", InvoiceNo = "E-1", InvoiceValue = 1180, Rate = 18, TaxableValue = 1000, IGSTAmt = 180 },
                    new Gstr1.ExportInv { ExportType = "WPAY", InvoiceNo = "E-2", InvoiceValue = 500, Rate = 18, TaxableValue = 420, IGSTAmt = 76, ActionFlag = "R" },
                },
            };
            var jGstr1A = new Gstr1AJson();
            int processed = 0;

            GSTR1ATools.AsignDocIssuedToJson(gstr1A, jGstr1A, ref processed, 500);
            var det = jGstr1A.doc_issue.doc_det.Single();
            Assert.Equal("Credit Note", det.doc_typ);
            Assert.Equal(8, det.docs.Single().net_issue);

            // GSTR1Tools.GetExpSummary runs on the same Gstr1 model; the row with ActionFlag "R"
            // is expected to be left out, so the count and totals come from E-1 alone and are
            // returned as strings: 1 record, 1180 value and 180 IGST.
            var exp = GSTR1Tools.GetExpSummary(gstr1A);
            Assert.Equal("1", exp.NoOfRecords);
            Assert.Equal("1180", exp.TotalInvoiceNoteVoucherValue);
            Assert.Equal("180", exp.TotalIGST);
        }

        [Fact]
        public void Gstr1A_InvoiceLinesDifferingInChecksumOrUploadFlag_AreSentAsOneInvoiceWithItsLines()
        {
            var date = new DateTime(2024, 7, 5);
            // Each section holds rows of one invoice that differ in CheckSum, Checksum or upload
            // flag, empty beside "V"; each group is expected as one invoice with two items. Only
            // the URP2B row for U-0 is flagged "U".
            var gstr1A = new Gstr1
            {
                B2BInvs = new ObservableCollection<Gstr1.B2BInv>
                {
                    new Gstr1.B2BInv { CTIN = "27AAAAA0000A1Z5", InvoiceNum = "A-1", InvoiceDate = date, InvoiceValue = 236, InvoiceType = "R", POS = "27", LineNo = 1, Rate = 18, TaxableValue = 100, CheckSum = "X", ctlUploadFlag = "" },
                    new Gstr1.B2BInv { CTIN = "27AAAAA0000A1Z5", InvoiceNum = "A-1", InvoiceDate = date, InvoiceValue = 236, InvoiceType = "R", POS = "27", LineNo = 2, Rate = 18, TaxableValue = 100, CheckSum = "Y", ctlUploadFlag = "" },
                },
                B2CLInvs = new ObservableCollection<Gstr1.B2CLInv>
                {
                    new Gstr1.B2CLInv { POS = "29", InvoiceNum = "L-1", InvoiceDate = date, InvoiceValue = 300000, LineNo = 1, Rate = 18, TaxableValue = 150000, ctlUploadFlag = "" },
                    new Gstr1.B2CLInv { POS = "29", InvoiceNum = "L-1", InvoiceDate = date, InvoiceValue = 300000, LineNo = 2, Rate = 12, TaxableValue = 100000, ctlUploadFlag = "V" },
                },
                EcomUrpToBDetail = new ObservableCollection<Gstr1.DBEcomUrpToBDetail>
                {
                    new Gstr1.DBEcomUrpToBDetail { RTIN = "29BBBBB0000B1Z5", InvNo = "U-1", InvoiceDate = date, InvoiceType = "R", SrNo = 1, Rate = 18, TaxableValue = 100, Checksum = "X", ctlUploadFlag = "" },
                    new Gstr1.DBEcomUrpToBDetail { RTIN = "29BBBBB0000B1Z5", InvNo = "U-1", InvoiceDate = date, InvoiceType = "R", SrNo = 2, Rate = 5, TaxableValue = 100, Checksum = "Y", ctlUploadFlag = "" },
                    new Gstr1.DBEcomUrpToBDetail { RTIN = "29BBBBB0000B1Z5", InvNo = "U-0", InvoiceDate = date, InvoiceType = "R", SrNo = 1, Rate = 18, TaxableValue = 50, ctlUploadFlag = "U" },
                },
            };
            var jGstr1A = new Gstr1AJson();
            // processed starts at 0 and is shared by all three calls, so it ends holding their
            // combined total.
            int processed = 0;

            GSTR1ATools.AssignB2BtoJson(gstr1A, jGstr1A, ref processed, 500);
            GSTR1ATools.AssignB2CLtoJson(gstr1A, jGstr1A, ref processed, 500);
            GSTR1ATools.AssignEcomURP2BtoJson(gstr1A, jGstr1A, ref processed, 500);

            Assert.Equal(2, jGstr1A.b2b.Single().inv.Single().itms.Count);
            Assert.Equal(2, jGstr1A.b2cl.Single().inv.Single().itms.Count);
            var urp2b = jGstr1A.ecom.urp2b.Single().inv.Single();   // the uploaded invoice U-0 stays out
            Assert.Equal("U-1", urp2b.inum);
            Assert.Equal(2, urp2b.itms.Count);
            // The final 3 matches one per invoice sent, A-1, L-1 and U-1, rather than one per
            // line, which would be 6.
            Assert.Equal(3, processed);
        }

        [Fact]
        public void Gstr1A_AdvancesAndNotes_OneEntryPerGroup_UploadedRowsLeftOut()
        {
            var date = new DateTime(2024, 7, 9);
            // The two POS 29 advance rows differ in rate and upload flag, one empty and one "V",
            // and both are expected in one at entry. Of the tax-paid rows the "U" one is dropped,
            // leaving 200. N-1's two lines differ in CheckSum and form one note, and N-0, flagged
            // "U", is left out.
            var gstr1A = new Gstr1
            {
                TaxLiabilities = new ObservableCollection<Gstr1.TaxLiability>
                {
                    new Gstr1.TaxLiability { POS = "29", SupplyType = "INTER", Rate = 5, AdvanceReceivedAmt = 100, IGSTAmt = 5, ctlUploadFlag = "" },
                    new Gstr1.TaxLiability { POS = "29", SupplyType = "INTER", Rate = 18, AdvanceReceivedAmt = 100, IGSTAmt = 18, ctlUploadFlag = "V" },
                },
                taxPaid = new ObservableCollection<Gstr1.TaxPaid>
                {
                    new Gstr1.TaxPaid { POS = "27", SupplyType = "INTRA", Rate = 5, AdvanceAdjustedAmount = 200, CGSTAmt = 5, SGSTAmt = 5, ctlUploadFlag = "" },
                    new Gstr1.TaxPaid { POS = "27", SupplyType = "INTRA", Rate = 12, AdvanceAdjustedAmount = 300, CGSTAmt = 18, SGSTAmt = 18, ctlUploadFlag = "U" },
                },
                CreditDebitsRegDealer = new ObservableCollection<Gstr1.CreditDebitRegistredDealer>
                {
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = "27AAAAA0000A1Z5", NoteType = "C", NoteNum = "N-1", NoteDate = date, LineNo = 1, Rate = 18, TaxableValue = 100, CheckSum = "X", ctlUploadFlag = "" },
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = "27AAAAA0000A1Z5", NoteType = "C", NoteNum = "N-1", NoteDate = date, LineNo = 2, Rate = 5, TaxableValue = 100, CheckSum = "Y", ctlUploadFlag = "" },
                    new Gstr1.CreditDebitRegistredDealer { CGSTIN = "27AAAAA0000A1Z5", NoteType = "C", NoteNum = "N-0", NoteDate = date, LineNo = 1, Rate = 18, TaxableValue = 50, ctlUploadFlag = "U" },
                },
            };
            var jGstr1A = new Gstr1AJson();
            int processed = 0;

            GSTR1ATools.AssignATtoJson(gstr1A, jGstr1A, ref processed, 500);
            GSTR1ATools.AssignTaxPaidtoJson(gstr1A, jGstr1A, ref processed, 500);
            // The expected return of 2 matches N-1's two lines, while processed ends at 3,
            // matching one at entry, one txpd entry and one note.
            int cdnrLines = GSTR1ATools.AssignCdnrtoJson(gstr1A, jGstr1A, ref processed, 500);

            Assert.Equal(new[] { 5.0, 18.0 }, jGstr1A.at.Single().itms.Select(i => i.rt));   // one entry for POS 29 whatever the upload flags
            Assert.Equal(200.0, jGstr1A.txpd.Single().itms.Single().ad_amt);
            var note = jGstr1A.cdnr.Single().nt.Single();
            Assert.Equal("N-1", note.nt_num);
            Assert.Equal(2, note.itms.Count);
            Assert.Equal(2, cdnrLines);
            Assert.Equal(3, processed);
        }

        [Fact]
        public void Gstr2_EcommerceInvoices_SkipUploadedRowsByTheirLetterFlag()
        {
            var date = new DateTime(2024, 7, 1);
            // Only the B2BInvs row sets line fields, for EC-1 under the same CTIN; the test
            // expects EC-1 with exactly one item, and EC-0, flagged "U", left out.
            var gstr2 = new Gstr2
            {
                EcomInvs = new ObservableCollection<Gstr2.EcomDetails>
                {
                    new Gstr2.EcomDetails { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "EC-1", InvoiceDate = date, InvoiceValue = 118, InvoiceType = "R", POS = "07", ReverseCharge = "N", ctlUploadFlag = "V" },
                    new Gstr2.EcomDetails { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "EC-0", InvoiceDate = date, InvoiceValue = 59, InvoiceType = "R", POS = "07", ReverseCharge = "N", ctlUploadFlag = "U" },
                },
                B2BInvs = new ObservableCollection<Gstr2.B2BInv>
                {
                    new Gstr2.B2BInv { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "EC-1", InvoiceDate = date, InvoiceType = "R", POS = "07", ReverseCharge = "N", ctlUploadFlag = "V", LineNo = 1, Rate = 18, TaxableValue = 100, IGSTAmt = 18 },
                },
            };
            var jGstr2 = new Gstr2Json();

            GSTR2Tools.GenerateEcomtoJson(gstr2, jGstr2);

            var inv = jGstr2.ecom.Single().inv.Single();
            Assert.Equal("EC-1", inv.inum);
            Assert.Single(inv.itms);
        }

        [Fact]
        public void Gstr2_UploadJson_SendsEachInvoiceAndNoteOnceWithItsOwnItems()
        {
            var date = new DateTime(2024, 7, 1);
            // B-1's second line is flagged "U" with ActionFlag "M", yet both the Assign and
            // Generate paths are expected to send two items for B-1. InvoiceValue 236 is two lines
            // of 100 plus 18% IGST each. The two credit notes refer to the same invoice B-1 and
            // must each keep only their own line, 50 and 100.
            var gstr2 = new Gstr2
            {
                B2BInvs = new ObservableCollection<Gstr2.B2BInv>
                {
                    new Gstr2.B2BInv { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "B-1", InvoiceDate = date, InvoiceValue = 236, InvoiceType = "R", POS = "07", ReverseCharge = "N", ctlUploadFlag = "", LineNo = 1, Rate = 18, TaxableValue = 100, IGSTAmt = 18 },
                    new Gstr2.B2BInv { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "B-1", InvoiceDate = date, InvoiceValue = 236, InvoiceType = "R", POS = "07", ReverseCharge = "N", ctlUploadFlag = "U", ActionFlag = "M", LineNo = 2, Rate = 18, TaxableValue = 100, IGSTAmt = 18 },
                },
                B2BAInvs = new ObservableCollection<Gstr2.B2BAInv>
                {
                    new Gstr2.B2BAInv { CTIN = "07CCCCC0000C1Z5", InvoiceNum = "BA-1", InvoiceDate = date, OriginalInvoiceNum = "B-0", OriginalInvoiceDate = date, InvoiceValue = 118, InvoiceType = "R", POS = "07", LineNo = 1, Rate = 18, TaxableValue = 100, IGSTAmt = 18 },
                },
                CreditDebits = new ObservableCollection<Gstr2.CreditDebit>
                {
                    new Gstr2.CreditDebit { CTIN = "07CCCCC0000C1Z5", NoteType = "C", NoteNum = "CN-1", NoteDate = date, InvoiceNum = "B-1", InvoiceDate = date, NoteValue = 59, LineNo = 1, Rate = 18, TaxableValue = 50, IGSTAmt = 9 },
                    new Gstr2.CreditDebit { CTIN = "07CCCCC0000C1Z5", NoteType = "C", NoteNum = "CN-2", NoteDate = date, InvoiceNum = "B-1", InvoiceDate = date, NoteValue = 118, LineNo = 1, Rate = 18, TaxableValue = 100, IGSTAmt = 18 },
                },
            };

            // The Assign and Generate methods fill separate Gstr2Json objects, so each path's
            // output is checked on its own.
            var uploaded = new Gstr2Json();
            GSTR2Tools.AssignB2BtoJson(gstr2, uploaded);
            GSTR2Tools.AssignCDNtoJson(gstr2, uploaded);
            var generated = new Gstr2Json();
            GSTR2Tools.GenerateB2BtoJson(gstr2, generated);
            GSTR2Tools.GenerateB2BAtoJson(gstr2, generated);

            Assert.Equal(2, uploaded.b2b.Single().inv.Single().itms.Count);
            Assert.Equal(2, generated.b2b.Single().inv.Single().itms.Count);
            Assert.Equal(100, generated.b2ba.Single().inv.Single().itms.Single().itm_det.txval);
            var notes = uploaded.cdn.Single().nt;
            Assert.Equal(new[] { "CN-1", "CN-2" }, notes.Select(n => n.nt_num));
            Assert.Equal(new[] { 50.0, 100.0 }, notes.Select(n => n.itms.Single().itm_det.txval));
        }

        [Fact]
        public void Gstr2_UnregisteredInvoiceLinesAndCreditReversals_AreReadBackFromTheJson()
        {
            var date = new DateTime(2024, 7, 1);
            // InvoiceValue 1740 is 1000 + 90 + 90 plus 500 + 30 + 30, each line's taxable value
            // with its CGST and SGST.
            var gstr2 = new Gstr2
            {
                B2burs = new ObservableCollection<Gstr2.B2BUr>
                {
                    new Gstr2.B2BUr { InvoiceNum = "U-1", InvoiceDate = date, InvoiceValue = 1740, POS = "07", SupplyType = "INTRA", ctlUploadFlag = "", LineNo = 1, Rate = 18, TaxableValue = 1000, CGSTAmt = 90, SGSTAmt = 90 },
                    new Gstr2.B2BUr { InvoiceNum = "U-1", InvoiceDate = date, InvoiceValue = 1740, POS = "07", SupplyType = "INTRA", ctlUploadFlag = "", LineNo = 2, Rate = 12, TaxableValue = 500, CGSTAmt = 30, SGSTAmt = 30 },
                },
                ItcReversal = new ObservableCollection<Gstr2.ITCReversal> { new Gstr2.ITCReversal { Rule372CGSTAmt = 40, Rule372SGSTAmt = 40, ctlUploadFlag = "" } },
            };
            var json = new Gstr2Json();
            GSTR2Tools.AssignB2BURtoJson(gstr2, json);
            GSTR2Tools.AssignITCReversaltoJson(gstr2, json);

            var back = new Gstr2();
            // Extraction reads the Gstr2Json object directly, with no serialization between
            // writing and reading.
            GSTR2Tools.ExtractB2BURFromJSon(json, back);

            // The ITC reversal extractor is expected to return 1 for its single row, which keeps
            // its Rule372CGSTAmt of 40.
            Assert.Equal(1, GSTR2Tools.ExtractITCReversalFromJSon(json, back));
            Assert.Equal(new double?[] { 1000, 500 }, back.B2burs.Select(r => r.TaxableValue));   // each line keeps its own row
            Assert.Equal(40, back.ItcReversal.Single().Rule372CGSTAmt);
        }

        [Fact]
        public void Gstr2_UnregisteredNoteAtAFractionalRate_IsSentAtThatRate()
        {
            // NoteValue 102.5 and IGST 2.5 are 100 at the 2.5 rate; rt is expected to stay 2.5,
            // not become a whole number.
            var gstr2 = new Gstr2
            {
                CreditDebitsUnregister = new ObservableCollection<Gstr2.CDNur>
                {
                    new Gstr2.CDNur { NoteType = "C", NoteNum = "CU-1", NoteDate = new DateTime(2024, 7, 2), NoteValue = 102.5, ctlUploadFlag = "", LineNo = 1, Rate = 2.5, TaxableValue = 100, IGSTAmt = 2.5 },
                },
            };
            var json = new Gstr2Json();

            GSTR2Tools.AssignCdnUrtoJson(gstr2, json);

            Assert.Equal(2.5, json.cdnur.Single().itms.Single().itm_det.rt);
        }

        [Fact]
        public void Gstr2_ReturnSummary_NilTotalsSurviveTheJsonAndReadBack()
        {
            // One summary with a B2B section whose CounterPartySummaries list is empty, and one
            // nil section holding nil and exempted totals.
            var gstr2Return = new Gstr2Return
            {
                Gstr2Summaries = new ObservableCollection<Gstr2Return.Gstr2Summary>
                {
                    new Gstr2Return.Gstr2Summary
                    {
                        GSTIN = "07AAAAA0000A1Z5", ReturnPeriod = "072024",
                        SectionSummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.SectionSummary>
                        {
                            new Gstr2Return.Gstr2Summary.SectionSummary { SectionName = "B2B", RecordCount = 1, TotalTaxableValue = 100,
                                CounterPartySummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.SectionSummary.CounterPartySummary>() },
                        },
                        NilSectionSummaries = new ObservableCollection<Gstr2Return.Gstr2Summary.NilSecSummary>
                        {
                            new Gstr2Return.Gstr2Summary.NilSecSummary { RecordCount = 1, TotalNilInwardSupply = 500, TotalExemptedInwardSupply = 200 },
                        },
                    },
                },
            };
            var json = new GSTR2ReturnJson();

            GSTR2ReturnTools.AssignSummarytoJson(gstr2Return, json);
            var readBack = new Gstr2Return();
            // This round trip uses JsonConvert's default settings, not APITools.jsonSettings.
            GSTR2ReturnTools.ExtractSummaryFromJSon(JsonConvert.DeserializeObject<GSTR2ReturnJson>(JsonConvert.SerializeObject(json)), readBack);

            var summary = readBack.Gstr2Summaries.Single();
            Assert.Equal("B2B", summary.SectionSummaries.Single().SectionName);
            var nil = summary.NilSectionSummaries.Single();
            Assert.Equal(500, nil.TotalNilInwardSupply);
            Assert.Equal(200, nil.TotalExemptedInwardSupply);
        }

        [Fact]
        public void Gstr6_AmendedInvoicesAndNotes_SharingANumber_EachCarryOnlyTheirOwnLines()
        {
            var date = new DateTime(2024, 7, 1);
            // Each pair shares an invoice or note number but differs in one field:
            // OriginalInvoiceNum for B2BA, InvoiceNum for CDN, Reason for CDNA. Each pair is
            // expected as two entries under one counterparty, each carrying its single line.
            var gstr6 = new Gstr6
            {
                B2BAInvs = new ObservableCollection<Gstr6.B2BAInv>
                {
                    new Gstr6.B2BAInv { CTIN = "33DDDDD0000D1Z5", InvoiceNum = "A-1", InvoiceDate = date, InvoiceValue = 118, OriginalInvoiceNum = "O-1", LineNo = 1, TaxableValue = 100, IGSTAmt = 18, ctlUploadFlag = "" },
                    new Gstr6.B2BAInv { CTIN = "33DDDDD0000D1Z5", InvoiceNum = "A-1", InvoiceDate = date, InvoiceValue = 118, OriginalInvoiceNum = "O-2", LineNo = 1, TaxableValue = 100, IGSTAmt = 18, ctlUploadFlag = "" },
                },
                CreditDebit = new ObservableCollection<Gstr6.CDN>
                {
                    new Gstr6.CDN { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-1", NoteDate = date, NoteType = "C", InvoiceNum = "I-1", InvoiceValue = 59, LineNo = 1, TaxableValue = 50, IGSTAmt = 9, ctlUploadFlag = "" },
                    new Gstr6.CDN { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-1", NoteDate = date, NoteType = "C", InvoiceNum = "I-2", InvoiceValue = 59, LineNo = 1, TaxableValue = 50, IGSTAmt = 9, ctlUploadFlag = "" },
                },
                CreditDebitAmedment = new ObservableCollection<Gstr6.CDNA>
                {
                    new Gstr6.CDNA { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-2", NoteDate = date, NoteType = "C", Reason = "R1", InvoiceValue = 59, LineNo = 1, TaxableValue = 50, IGSTAmt = 9, ctlUploadFlag = "" },
                    new Gstr6.CDNA { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-2", NoteDate = date, NoteType = "C", Reason = "R2", InvoiceValue = 59, LineNo = 1, TaxableValue = 50, IGSTAmt = 9, ctlUploadFlag = "" },
                },
            };
            var jGstr6 = new Gstr6Json();

            GSTR6Tools.AssignB2BAtoJson(gstr6, jGstr6);
            GSTR6Tools.AssignCDNtoJson(gstr6, jGstr6);
            GSTR6Tools.AssignCDNAtoJson(gstr6, jGstr6);

            Assert.Equal(new[] { 1, 1 }, jGstr6.b2ba.Single().inv.Select(inv => inv.itms.Count));   // no line is sent twice
            Assert.Equal(new[] { 1, 1 }, jGstr6.cdn.Single().nt.Select(nt => nt.itms.Count));
            Assert.Equal(new[] { 1, 1 }, jGstr6.cdna.Single().nt.Select(nt => nt.itms.Count));
        }

        [Fact]
        public void Gstr6_CreditDebitNoteLookup_FallsBackToTheCounterpartysOpenNotes()
        {
            // Neither note has the number N-9 that is asked for; the expected result is N-1, the
            // counterparty's note without the "U" flag, while N-2 is left out.
            var gstr6 = new Gstr6
            {
                CreditDebit = new ObservableCollection<Gstr6.CDN>
                {
                    new Gstr6.CDN { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-1", NoteType = "C", ctlUploadFlag = "" },
                    new Gstr6.CDN { CTIN = "33DDDDD0000D1Z5", NoteNum = "N-2", NoteType = "C", ctlUploadFlag = "U" },
                },
            };

            // Only CTIN, an empty string, NoteType and NoteNum are passed; every other criterion
            // is null.
            var notes = GSTR6Tools.FindCDNnoteItem(gstr6, "33DDDDD0000D1Z5", "", null, null, "C", "N-9", null, null, null, null, null, null);

            Assert.Equal("N-1", notes.Single().NoteNum);
        }

        [Fact]
        public void Ims_DebitNoteGivenItsFirstAction_IsSavedWithPreviousStatusN()
        {
            // DN-1 moves from an empty previous action to "A"; DN-2 has "R" as both current and
            // previous action.
            var ims = new IMSModel
            {
                B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>
                {
                    new IMSModel.B2BCreditDebit { NoteType = "D", NoteNum = "DN-1", ActionFlag = "A", PrevActionFlag = "" },
                    new IMSModel.B2BCreditDebit { NoteType = "D", NoteNum = "DN-2", ActionFlag = "R", PrevActionFlag = "R" },   // unchanged: not sent
                },
            };
            var jIms = new IMSJson { reqtyp = "SAVE" };
            int processed = 0;

            // Returns 1 for DN-1 alone, whose empty PrevActionFlag is expected to come out as
            // prev_status "N".
            Assert.Equal(1, IMSTool.AssignB2BDNToJson(ims, jIms, ref processed, 500));
            var dn = jIms.invdata.b2bdn.Single();
            Assert.Equal(("DN-1", "A", "N"), (dn.nt_num, dn.action, dn.prev_status));
        }
    }
}
