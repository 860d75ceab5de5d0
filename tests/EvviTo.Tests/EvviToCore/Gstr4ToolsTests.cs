/*
 * Checks that GSTR4Tools turns a Gstr4 model into the portal's Gstr4Json shape and, for some
 * sections, reads it back. Each test fills ObservableCollections on a Gstr4, calls one
 * Assign...toJson method per section on a fresh Gstr4Json, then asserts either on the typed result
 * or on a JObject parsed from text serialized with APITools.jsonSettings. Round trips deserialize
 * that same text with the same settings and pass it to the matching Extract...FromJSon method on
 * an empty Gstr4. Rows with an empty ctlUploadFlag are expected in the output, and the rows
 * flagged "U" that appear here are expected to stay out.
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
    public class Gstr4ToolsTests
    {
        private static Gstr4.B2BInv Line(int line, double txval, string upload = "")
        {
            return new Gstr4.B2BInv
            {
                CTIN = "27BBBBB0000B1Z5", InvoiceNum = "P-7", InvoiceDate = new DateTime(2024, 6, 3), InvoiceValue = 1680, POS = "27", ReverseCharge = "Y",
                InvoiceType = "R", LineNo = line, Rate = 12, TaxableValue = txval, CGSTAmt = txval * 0.06, SGSTAmt = txval * 0.06, ctlUploadFlag = upload
            };
        }

        [Fact]
        public void InwardB2bAndTaxOnOutwardSupplies_ModelToPortalJson_AndBack()
        {
            // The third row repeats LineNo 1 but carries the "U" flag, so the expected JSON holds
            // only the first two lines.
            var gstr4 = new Gstr4
            {
                B2BInvs = new ObservableCollection<Gstr4.B2BInv> { Line(1, 1000), Line(2, 500), Line(1, 999, upload: "U") },
                TaxOnOutwardSupply = new ObservableCollection<Gstr4.TXOS>
                {
                    new Gstr4.TXOS { Rate = 1, Turnover = 100000, CGSTAmt = 500, SGSTAmt = 500, ctlUploadFlag = "" },
                    new Gstr4.TXOS { Rate = 6, Turnover = 20000, CGSTAmt = 600, SGSTAmt = 600, ctlUploadFlag = "" },
                },
            };
            var jGstr4 = new Gstr4Json();

            // The expected 1 matches the one invoice the two unflagged lines form, while the TXOS
            // call returns 2 for its two rows.
            Assert.Equal(1, GSTR4Tools.AssignB2BtoJson(gstr4, jGstr4));
            Assert.Equal(2, GSTR4Tools.AssignTXOStoJson(gstr4, jGstr4));
            string text = JsonConvert.SerializeObject(jGstr4, APITools.jsonSettings);
            var json = JObject.Parse(text);

            var inv = json["b2b"].Single()["inv"].Single();
            Assert.Equal("P-7", (string)inv["inum"]);
            Assert.Equal(new[] { 1, 2 }, inv["itms"].Select(i => (int)i["num"]));
            // 60 is 1000 × 0.06; comparing to 2 decimal places absorbs floating-point error from
            // that multiplication.
            Assert.Equal(60.0, (double)inv["itms"][0]["itm_det"]["camt"], 2);
            Assert.Equal(new[] { 100000.0, 20000.0 }, json["txos"]["itms"].Select(i => (double)i["trnovr"]));

            var back = new Gstr4();
            GSTR4Tools.ExtractB2BFromJSon(JsonConvert.DeserializeObject<Gstr4Json>(text, APITools.jsonSettings), back);
            // Reading back gives one row per JSON line item, in line order, and each row gets the
            // invoice's CTIN again.
            Assert.Equal(new double?[] { 1000, 500 }, back.B2BInvs.Select(r => r.TaxableValue));
            Assert.All(back.B2BInvs, r => Assert.Equal("27BBBBB0000B1Z5", r.CTIN));
        }

        [Fact]
        public void AdvancesPaidAndAdjusted_GroupedByPlaceOfSupply()
        {
            // POS 29 has two rows and POS 33 one, so two "at" entries are expected, holding 2 and
            // 1 items in input order. Each IGST amount is the rate applied to the advance: 18% of
            // 1000 is 180, 5% of 100 is 5, 18% of 10 is 1.8.
            var gstr4 = new Gstr4
            {
                AdvTaxPaidForReverseCharge = new ObservableCollection<Gstr4.AdvTaxPaid>
                {
                    new Gstr4.AdvTaxPaid { POS = "29", SupplyType = "INTER", Rate = 18, AdvanceReceivedAmt = 1000, IGSTAmt = 180, ctlUploadFlag = "" },
                    new Gstr4.AdvTaxPaid { POS = "29", SupplyType = "INTER", Rate = 5, AdvanceReceivedAmt = 100, IGSTAmt = 5, ctlUploadFlag = "" },
                    new Gstr4.AdvTaxPaid { POS = "33", SupplyType = "INTER", Rate = 18, AdvanceReceivedAmt = 10, IGSTAmt = 1.8, ctlUploadFlag = "" },
                },
                AdvanceAdjusted = new ObservableCollection<Gstr4.AdvTaxAdj>
                {
                    new Gstr4.AdvTaxAdj { POS = "29", SupplyType = "INTER", Rate = 18, AdvanceAdjustedAmt = 400, IGSTAmt = 72, ctlUploadFlag = "U" },
                },
            };
            var jGstr4 = new Gstr4Json();

            Assert.Equal(2, GSTR4Tools.AssignAdvPaidOnReverseChargetoJson(gstr4, jGstr4));
            // Returns 0 because nothing is written; Assert.Empty below also needs txpd to be an
            // existing collection, not null.
            Assert.Equal(0, GSTR4Tools.AssignAdvAdjustedForReverseChargetoJson(gstr4, jGstr4));

            Assert.Equal(new[] { 2, 1 }, jGstr4.at.Select(a => a.itms.Count));
            Assert.Equal(new[] { 1000.0, 100.0 }, jGstr4.at[0].itms.Select(i => i.ad_amt));
            Assert.Empty(jGstr4.txpd);                                 // the only adjustment is already uploaded
        }

        [Fact]
        public void CreditDebitNotesStoredAsLineRows_ModelToPortalJson_OneNotePerNoteWithNumberedLines()
        {
            // Both registered rows share note number, date and type and differ only in LineNo and
            // value, so one note with items 1 and 2 is expected. NoteValue 1680 is 1500 × 1.12.
            Func<int, double, Gstr4.CreditDebit> regLine = (line, txval) => new Gstr4.CreditDebit
            {
                CTIN = "27BBBBB0000B1Z5", NoteNum = "CN-4", NoteDate = new DateTime(2024, 6, 10), NoteType = "C", NoteValue = 1680,
                LineNo = line, Rate = 12, TaxableValue = txval, ctlUploadFlag = ""
            };
            // Both unregistered rows share every note field; NoteValue 560 is their 300 + 200 plus
            // 12%.
            Func<double, Gstr4.CDNur> unregLine = txval => new Gstr4.CDNur
            {
                NoteNum = "CU-1", NoteDate = new DateTime(2024, 6, 11), NoteType = "D", InvoiceType = "B2CL", NoteValue = 560,
                Rate = 12, TaxableValue = txval, ctlUploadFlag = ""                // LineNo left 0
            };
            var gstr4 = new Gstr4
            {
                CreditDebits = new ObservableCollection<Gstr4.CreditDebit> { regLine(1, 1000), regLine(2, 500) },
                CreditDebitsUnregister = new ObservableCollection<Gstr4.CDNur> { unregLine(300), unregLine(200) },
            };
            var jGstr4 = new Gstr4Json();

            GSTR4Tools.AssignCDNtoJson(gstr4, jGstr4);
            GSTR4Tools.AssignCdnUrtoJson(gstr4, jGstr4);

            var note = jGstr4.cdnr.Single().nt.Single();                      // two line rows are one note
            Assert.Equal(new[] { 1, 2 }, note.itms.Select(i => i.num));
            Assert.Equal(new[] { 1, 2 }, jGstr4.cdnur.Single().itms.Select(i => i.num));   // a zero LineNo takes the running number
        }

        [Fact]
        public void UnregisteredPurchasesAndAmendments_ReadBackFromPortalJson_OneRowPerLine()
        {
            var date = new DateTime(2024, 6, 5);
            // Each invoice's two lines add up to its InvoiceValue: 1000 plus 18% is 1180, 500 plus
            // 12% is 560, together 1740.
            var gstr4 = new Gstr4
            {
                B2burs = new ObservableCollection<Gstr4.B2BUr>
                {
                    new Gstr4.B2BUr { InvoiceNum = "U-1", InvoiceDate = date, InvoiceValue = 1740, POS = "27", SupplyType = "INTRA", LineNo = 1, Rate = 18, TaxableValue = 1000, ctlUploadFlag = "" },
                    new Gstr4.B2BUr { InvoiceNum = "U-1", InvoiceDate = date, InvoiceValue = 1740, POS = "27", SupplyType = "INTRA", LineNo = 2, Rate = 12, TaxableValue = 500, ctlUploadFlag = "" },
                },
                B2burAs = new ObservableCollection<Gstr4.B2BUrA>
                {
                    new Gstr4.B2BUrA { OriginalInvoiceNum = "U-0", OriginalInvoiceDate = date, InvoiceNum = "UA-1", InvoiceDate = date, InvoiceValue = 1740, POS = "27", LineNo = 1, Rate = 18, TaxableValue = 1000, ctlUploadFlag = "" },
                    new Gstr4.B2BUrA { OriginalInvoiceNum = "U-0", OriginalInvoiceDate = date, InvoiceNum = "UA-1", InvoiceDate = date, InvoiceValue = 1740, POS = "27", LineNo = 2, Rate = 12, TaxableValue = 500, ctlUploadFlag = "" },
                },
            };
            var jGstr4 = new Gstr4Json();
            GSTR4Tools.AssignB2BURtoJson(gstr4, jGstr4);
            GSTR4Tools.AssignB2BURAtoJson(gstr4, jGstr4);
            // Serializing and deserializing with APITools.jsonSettings makes the extraction read
            // what those settings write, not the objects held in memory.
            var read = JsonConvert.DeserializeObject<Gstr4Json>(JsonConvert.SerializeObject(jGstr4, APITools.jsonSettings), APITools.jsonSettings);

            var back = new Gstr4();
            GSTR4Tools.ExtractB2BURFromJSon(read, back);
            GSTR4Tools.ExtractB2BURAFromJSon(read, back);

            Assert.Equal(new double?[] { 1000, 500 }, back.B2burs.Select(r => r.TaxableValue));
            Assert.Equal(new double?[] { 1000, 500 }, back.B2burAs.Select(r => r.TaxableValue));
        }

        [Fact]
        public void UnregisteredNoteAtAFractionalRate_IsSentAtThatRate()
        {
            // NoteValue 102.5 is 100 plus 2.5%; rt is expected to keep the fraction.
            var gstr4 = new Gstr4
            {
                CreditDebitsUnregister = new ObservableCollection<Gstr4.CDNur>
                {
                    new Gstr4.CDNur { NoteNum = "CU-2", NoteDate = new DateTime(2024, 6, 12), NoteType = "C", InvoiceType = "B2CL", NoteValue = 102.5, LineNo = 1, Rate = 2.5, TaxableValue = 100, ctlUploadFlag = "" },
                },
            };
            var jGstr4 = new Gstr4Json();

            GSTR4Tools.AssignCdnUrtoJson(gstr4, jGstr4);

            Assert.Equal(2.5, jGstr4.cdnur.Single().itms.Single().itm_det.rt);
        }
    }
}
