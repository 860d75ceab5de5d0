/*
 * Tests TDS (GSTR-7), TDS credit (GSTR-2X) and composition (CMP-08) conversions between models and
 * portal JSON. Several tests serialise with APITools.jsonSettings and read the text through
 * JObject. This fixes the property names on the wire and which values get written, not just the
 * model properties. Where an Extract method exists, the same text is read back into a fresh model
 * to check the values survive the round trip.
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
    public class TdsTcsAndCompositionToolsTests
    {
        [Fact]
        public void Gstr7_TdsDeducted_GroupedPerDeducteeWithItsInvoices()
        {
            var gstr7 = new GSTR7
            {
                Tds = new ObservableCollection<GSTR7.TDS>
                {
                    new GSTR7.TDS { GSTIN = "29EEEEE0000E1Z5", InvoiceNum = "T-1", InvoiceDate = new DateTime(2024, 8, 2), InvoiceValue = 300000, AmountDeducted = 250000, CGSTAmt = 2500, SGSTAmt = 2500, ctlUploadFlag = "" },
                    new GSTR7.TDS { GSTIN = "29EEEEE0000E1Z5", InvoiceNum = "T-2", InvoiceDate = new DateTime(2024, 8, 9), InvoiceValue = 100000, AmountDeducted = 90000, CGSTAmt = 900, SGSTAmt = 900, ctlUploadFlag = "U" },
                },
            };
            var jGstr7 = new GSTR7Json();

            // T-2, flagged "U", is left out. T-1 is kept under its deductee, whose GSTIN is
            // written as gstin_ded.
            GSTR7Tools.AssignTDStoJson(gstr7, jGstr7);
            var ded = JObject.Parse(JsonConvert.SerializeObject(jGstr7, APITools.jsonSettings))["tds"].Single();

            Assert.Equal("29EEEEE0000E1Z5", (string)ded["gstin_ded"]);
            var inv = ded["inv"].Single();                              // the uploaded invoice stays out
            Assert.Equal("T-1", (string)inv["inum"]);
            Assert.Equal(250000.0, (double)inv["amt_ded"]);
        }

        [Fact]
        public void Gstr7_TdsAmendments_GroupedPerDeductee_KeepTheOriginalAmountAndMonth()
        {
            var gstr7 = new GSTR7
            {
                Tdsa = new ObservableCollection<GSTR7.TDSA>
                {
                    new GSTR7.TDSA { GSTIN = "29EEEEE0000E1Z5", OriginalGSTIN = "29EEEEE0000E1Z5", Originalmonth = "072024", OriginalAmountDeducted = 200000, InvoiceNum = "T-1", InvoiceValue = 300000, AmountDeducted = 250000, CGSTAmt = 2500, SGSTAmt = 2500, ctlUploadFlag = "" },
                },
            };
            var jGstr7 = new GSTR7Json();

            // The original amount and month must be written as oamt_ded and omonth. After the
            // round trip through the text, they must come back into OriginalAmountDeducted and
            // Originalmonth unchanged.
            GSTR7Tools.AssignTDSAtoJson(gstr7, jGstr7);
            string text = JsonConvert.SerializeObject(jGstr7, APITools.jsonSettings);
            var inv = JObject.Parse(text)["tdsa"].Single()["inv"].Single();
            Assert.Equal(200000.0, (double)inv["oamt_ded"]);
            Assert.Equal("072024", (string)inv["omonth"]);

            var back = new GSTR7();
            GSTR7Tools.ExtractTDSADetailsFromJSon(JsonConvert.DeserializeObject<GSTR7Json>(text, APITools.jsonSettings), back);
            Assert.Equal(200000, back.Tdsa.Single().OriginalAmountDeducted);
            Assert.Equal("072024", back.Tdsa.Single().Originalmonth);
        }

        [Fact]
        public void Gstr2X_TdsCreditsDownloaded_BecomeOneRowEach()
        {
            // There are two downloaded credits: one with central and state amounts, and one with
            // integrated tax only. Each becomes one row, in input order, with its amounts in the
            // matching fields.
            var json = JsonConvert.DeserializeObject<GSTR2XJson>(
                "{\"tds\":[{\"ctin\":\"29EEEEE0000E1Z5\",\"month\":\"082024\",\"amt_ded\":250000,\"camt\":2500,\"samt\":2500},{\"ctin\":\"07FFFFF0000F1Z5\",\"month\":\"082024\",\"amt_ded\":10000,\"iamt\":200}]}", APITools.jsonSettings);
            var gstr2x = new Gstr2x();

            GSTR2XTool.ExtractTDSFromJSon(json, gstr2x);

            Assert.Equal(new[] { "29EEEEE0000E1Z5", "07FFFFF0000F1Z5" }, gstr2x.TDS.Select(t => t.Ctin));
            Assert.Equal(2500, gstr2x.TDS[0].CgstAmount);
            Assert.Equal(200, gstr2x.TDS[1].IgstAmount);
        }

        [Fact]
        public void Cmp08_StatementOfTax_ModelToPortalJson_AndBack()
        {
            var cmp08 = new CMP08
            {
                Table3_AmountLiableToPayDetails = new ObservableCollection<CMP08.Table3AmountLiableToPay>
                {
                    new CMP08.Table3AmountLiableToPay { OutSupplyTaxableValue = 400000.456, OutSupplyCgst = 2000, OutSupplySgst = 2000 }
                },
            };
            var jCmp08 = new CMP08Json();

            // 400000.456 is written as 400000.46, at two decimals. The services part of the row is
            // all zero, so out_ser does not appear in the text.
            CMP08Tool.AssignDetailstoJson(cmp08, jCmp08);
            string text = JsonConvert.SerializeObject(jCmp08, APITools.jsonSettings);
            var json = JObject.Parse(text);

            Assert.Equal(400000.46, (double)json["table3"]["out_sup"]["tax_val"]);   // amounts go out rounded to paise
            Assert.Null(json["table3"]["out_ser"]);                                 // an all-zero row is not sent

            var back = new CMP08();
            // Reading the text back gives the state tax of 2000 unchanged.
            CMP08Tool.ExtractDetailFromJson(JsonConvert.DeserializeObject<CMP08Json>(text, APITools.jsonSettings), back);
            Assert.Equal(2000, back.Table3_AmountLiableToPayDetails.Single().OutSupplySgst);
        }

        [Fact]
        public void Cmp08_DeemedSupplierServicesAlone_AreSent()
        {
            var cmp08 = new CMP08
            {
                Table3_AmountLiableToPayDetails = new ObservableCollection<CMP08.Table3AmountLiableToPay>
                {
                    new CMP08.Table3AmountLiableToPay { OutServiceTaxableValue = 50000, OutServiceSupplyCgst = 250, OutServiceSupplySgst = 250 }
                },
            };
            var jCmp08 = new CMP08Json();

            // Only the services part is non-zero, and it must still be sent. So zero parts are
            // left out one part at a time, not for the table as a whole.
            CMP08Tool.AssignDetailstoJson(cmp08, jCmp08);

            Assert.Equal(50000.0, jCmp08.table3.out_ser.tax_val);
        }
    }
}
