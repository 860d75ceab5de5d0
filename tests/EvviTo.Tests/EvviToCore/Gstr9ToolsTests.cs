/*
 * Tests for GSTR9Tools with one round trip of the GSTR-9 annual return. A model with tables 4, 6
 * and 17 filled is turned into JSON, whose field names, row order and left-out tables are checked.
 * The text is then read back into a new model, and the same amounts are expected to come back.
 */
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
    public class Gstr9ToolsTests
    {
        [Fact]
        public void AnnualReturn_ModelToPortalJson_ReadsBackTheSameFigures()
        {
            var gstr9 = new Gstr9
            {
                FilingPeriod = "032024",
                IsNil = "N",
                Table4_DetailsOfAdvInOutDuringFyTaxPayable = new ObservableCollection<Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable>
                {
                    new Gstr9.Table4DetailsOfAdvInOutDuringFyTaxPayable { B2cTaxableValue = 1000, B2cIgst = 180, B2bTaxableValue = 5000, B2bCgst = 450, B2bSgst = 450 }
                },
                Table6_DetailsOfItcAvailedDuringFY = new ObservableCollection<Gstr9.Table6DetailsOfItcAvailedDuringFY>
                {
                    new Gstr9.Table6DetailsOfItcAvailedDuringFY { SuppNonRchrgInputsIgst = 50, SuppNonRchrgCapitalGoodsCgst = 9, ImportOfGoodsInputsIgst = 12 }
                },
                Table17_HsnOutSupplySummary = new ObservableCollection<Gstr9.Table17HsnOutSupplySummary>
                {
                    new Gstr9.Table17HsnOutSupplySummary { HsnSac = "8471", UnitOfMeasure = "NOS", Quantity = 3, TaxableValue = 6000, Rate = 18, Igst = 1080 }
                },
            };
            var jGstr9 = new GSTR9Json();

            // Table 5 has no collection in the model, so nothing is built for it.
            GSTR9Tools.AssignDetailstoJson(gstr9, jGstr9);
            string text = JsonConvert.SerializeObject(jGstr9, APITools.jsonSettings);
            var json = JObject.Parse(text);

            Assert.Equal(1000.0, (double)json["table4"]["b2c"]["txval"]);
            // The three flat input, capital goods and input services fields of table 6 become
            // three supp_non_rchrg rows, in the order ip, cg, is.
            Assert.Equal(new[] { "ip", "cg", "is" }, json["table6"]["supp_non_rchrg"].Select(r => (string)r["itc_typ"]));
            Assert.Equal(50.0, (double)json["table6"]["supp_non_rchrg"][0]["iamt"]);
            Assert.Equal("8471", (string)json["table17"]["items"].Single()["hsn_sc"]);
            Assert.Null(json["table5"]);                               // an empty table is not sent

            var back = new Gstr9 { FilingPeriod = "032024" };
            // Only the filing period is set before reading back, and the tables are created by the
            // extraction.
            GSTR9Tools.ExtractDetailsFromJson(JsonConvert.DeserializeObject<GSTR9Json>(text, APITools.jsonSettings), back);
            var t4 = back.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Single();
            Assert.Equal(180, t4.B2cIgst);
            Assert.Equal(450, t4.B2bSgst);
            var t6 = back.Table6_DetailsOfItcAvailedDuringFY.Single();
            Assert.Equal(50, t6.SuppNonRchrgInputsIgst);
            Assert.Equal(9, t6.SuppNonRchrgCapitalGoodsCgst);
            Assert.Equal(12, t6.ImportOfGoodsInputsIgst);
            Assert.Equal(1080, back.Table17_HsnOutSupplySummary.Single().Igst);
        }
    }
}
