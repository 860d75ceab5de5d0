/*
 * Tests for GSTR2BTools, which copies a downloaded GSTR-2B statement into the Gstr2B model. One
 * statement, parsed with the same serializer settings as the API code, feeds two extraction
 * methods. The January 2024 onwards layout is checked first, row by row through the ITC summary,
 * the supplier totals and the document lines. The same parsed object is then read by the older
 * extractor into a fresh model, whose summary has a different row count and table mapping.
 */
using System;
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    public class Gstr2BToolsTests
    {
        /// <summary>
        /// A statement with one supplier, one invoice of two items and one credit note, so every
        /// list in the model should end up with exactly one entry or one entry per item.
        /// </summary>
        private const string Statement = @"{
  ""chksum"": ""ABC123"",
  ""data"": {
    ""gstin"": ""27AAAAA0000A1Z5"", ""rtnprd"": ""022024"", ""version"": ""1.0"", ""gendt"": ""14-03-2024"", ""fc"": 0,
    ""itcsumm"": {
      ""itcavl"": {
        ""nonrevsup"": { ""igst"": 198, ""cgst"": 0, ""sgst"": 0, ""cess"": 0,
                         ""b2b"": { ""igst"": 216, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 },
                         ""cdnr"": { ""igst"": 0, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 },
                         ""ecom"": { ""igst"": 0, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } },
        ""othersup"": { ""igst"": 18, ""cgst"": 0, ""sgst"": 0, ""cess"": 0, ""cdnr"": { ""igst"": 18, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } }
      }
    },
    ""cpsumm"": {
      ""b2b"": [ { ""ctin"": ""29BBBBB1111B1Z3"", ""trdnm"": ""Supplier One"", ""supfildt"": ""11-03-2024"", ""supprd"": ""022024"", ""ttldocs"": 1, ""txval"": 1200, ""igst"": 216, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } ],
      ""cdnr"": [ { ""ctin"": ""29BBBBB1111B1Z3"", ""trdnm"": ""Supplier One"", ""typ"": ""C"", ""ttldocs"": 1, ""txval"": 100, ""igst"": 18, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } ]
    },
    ""docdata"": {
      ""b2b"": [ { ""ctin"": ""29BBBBB1111B1Z3"", ""trdnm"": ""Supplier One"", ""supfildt"": ""11-03-2024"", ""supprd"": ""022024"",
                   ""inv"": [ { ""inum"": ""INV-7"", ""typ"": ""R"", ""dt"": ""05-02-2024"", ""val"": 1416, ""pos"": ""27"", ""rev"": ""N"", ""itcavl"": ""Y"", ""diffprcnt"": 1,
                                ""items"": [ { ""num"": 1, ""rt"": 18, ""txval"": 1000, ""igst"": 180, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 },
                                             { ""num"": 2, ""rt"": 18, ""txval"": 200, ""igst"": 36, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } ] } ] } ],
      ""cdnr"": [ { ""ctin"": ""29BBBBB1111B1Z3"", ""trdnm"": ""Supplier One"", ""supprd"": ""022024"",
                    ""nt"": [ { ""ntnum"": ""CN-1"", ""typ"": ""C"", ""suptyp"": ""R"", ""dt"": ""20-02-2024"", ""val"": 118, ""pos"": ""27"", ""rev"": ""N"", ""itcavl"": ""Y"",
                                ""items"": [ { ""num"": 1, ""rt"": 18, ""txval"": 100, ""igst"": 18, ""cgst"": 0, ""sgst"": 0, ""cess"": 0 } ] } ] } ]
    }
  }
}";

        [Fact]
        public void DownloadedStatement_ExtractSummary_FillsSummaryRowsSupplierTotalsAndDocumentItems()
        {
            // The summary figures are already netted in the JSON, for example nonrevsup igst 198
            // is the b2b 216 less the credit note's 18, so the extractor is expected to copy them
            // and not recompute them.
            var json = JsonConvert.DeserializeObject<GSTR2BJson>(Statement, APITools.jsonSettings);
            var gstr2B = new Gstr2B { FilingPeriod = "022024", GSTIN = "27AAAAA0000A1Z5" };

            // The model already has its period and GSTIN set, and the call fills the rest of it in
            // place.
            GSTR2BTools.ExtractSummaryFromJSonJan2024Onwards(json, gstr2B);

            Assert.Equal("ABC123", gstr2B.Checksum);
            // gendt "14-03-2024" is read day first, which gives 14 March and not a month of 14.
            Assert.Equal(new DateTime(2024, 3, 14), gstr2B.GenerationDate);

            // The summary keeps the statement's layout: 30 rows with the ECO rows, Part B netted off per row.
            var avl = gstr2B.ItcAvailableSummary.ToList();
            Assert.Equal(30, avl.Count);
            // SrNo "I" with this heading is the net Part A figure of 198, while the B2B invoice
            // row further down still shows the gross 216.
            Assert.Equal(198, avl.Single(r => r.SrNo == "I" && r.Heading.StartsWith("All other ITC")).Igst);
            Assert.Equal(216, avl.First(r => r.Heading == "B2B - Invoices").Igst);
            Assert.Contains(avl, r => r.Heading == "ECO - Documents");
            Assert.Equal("4(A)(5)", avl.Single(r => r.Heading == "B2B - Credit notes").Gstr3BTable);

            var cp = gstr2B.CpB2bSummary.Single();
            // A tuple compare checks the GSTIN, the document count and both amounts in one assert;
            // the amounts are nullable, so .Value is taken.
            Assert.Equal(("29BBBBB1111B1Z3", 1, 1200.0, 216.0), (cp.Ctin, cp.TotalDocuments, cp.TotalTaxableValue.Value, cp.TotalIgst.Value));
            Assert.Equal("C", gstr2B.CpCdnrSummary.Single().NoteType);

            // One row per item, the invoice fields repeated on each.
            var rows = gstr2B.DocB2b.ToList();
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.ItemNumber));
            // Each item row carries its parent invoice's number, value and date, here "05-02-2024"
            // read as 5 February.
            Assert.All(rows, r => Assert.Equal(("INV-7", new DateTime(2024, 2, 5), 1416.0), (r.InvoiceNumber, r.InvoiceDate.Value, r.InvoiceValue.Value)));
            // Item 1: taxable value 1000 plus IGST 180 gives a TotalAmount of 1180, so the total
            // is worked out per item and not taken from the invoice value of 1416.
            Assert.Equal(1180, rows[0].TotalAmount);
            var note = gstr2B.DocCdnr.Single();
            // The credit note's IGST comes through as a positive 18; the type "C" is what marks it
            // as a credit.
            Assert.Equal(("CN-1", "C", new DateTime(2024, 2, 20), 18.0), (note.NoteNumber, note.NoteType, note.NoteDate.Value, note.Igst.Value));

            // Statements before 2023: no ECO rows, and Part B credit notes reversed under 4(B)(2).
            var old = new Gstr2B();
            // The older extractor reads the same object into an empty model that has no period or
            // GSTIN set, and yields two rows fewer.
            GSTR2BTools.ExtractSummaryFromJSon(json, old);
            Assert.Equal(28, old.ItcAvailableSummary.Count);
            Assert.Equal("4(B)(2)", old.ItcAvailableSummary.Single(r => r.SrNo == "I" && r.Heading == "Others").Gstr3BTable);
        }
    }
}
