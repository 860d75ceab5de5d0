/*
 * Tests for GSTR3BTools in both directions. Two tests parse auto-populated GSTR-3B JSON and check
 * the liability, ITC and GSTR-1 breakup rows that ExtractAutoPopulationDetail builds, including
 * which sections give no row at all. A third test turns a mostly empty GSTR3B model into portal
 * JSON and checks that null amounts open no ITC or inward entries.
 */
using System.Linq;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Newtonsoft.Json;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    public class Gstr3BToolsTests
    {
        [Fact]
        public void AutoPopulatedLiabilityAndItc_JsonToModel_RowsTheReturnScreenLooksUp()
        {
            // Only osup_3_1a and isup_3_1d appear under sup_details, and only itc4a5 and itc4d2
            // under elgitc, which sets the row counts asserted below.
            var json = JsonConvert.DeserializeObject<Gstr3bAutoPopulatedJson>(
                "{\"r3bautopop\":{\"r1fildt\":\"11-05-2024\",\"liabitc\":{\"gstin\":\"29AAAAA0000A1Z5\",\"ret_period\":\"042024\"," +
                "\"sup_details\":{\"osup_3_1a\":{\"subtotal\":{\"txval\":1000,\"iamt\":180},\"det\":{\"tbl4a\":{\"txval\":700,\"iamt\":126},\"tbl11_i_a_2\":{\"txval\":300,\"iamt\":54}}," +
                "\"det_q\":{\"tbl4a\":[{\"form\":\"IFF\",\"txval\":100,\"iamt\":18}]}},\"isup_3_1d\":{\"subtotal\":{\"txval\":200,\"camt\":18,\"samt\":18}}}," +
                "\"inter_sup\":{\"osup_unreg_3_2\":{\"subtotal\":[{\"pos\":\"27\",\"txval\":400,\"iamt\":72}],\"det\":{\"tbl5a\":[{\"pos\":\"27\",\"txval\":400,\"iamt\":72}]}}}," +
                "\"elgitc\":{\"itc4a5\":{\"subtotal\":{\"iamt\":50,\"camt\":4,\"samt\":4}},\"itc4d2\":{\"subtotal\":{\"iamt\":7}}}}}}", APITools.jsonSettings);
            var auto = new GSTR3B.Gstr3BAutoPopulationDtls();

            GSTR3BTools.ExtractAutoPopulationDetail(json, auto);

            Assert.Equal("042024", auto.ReturnPeriod);
            // Rows are found by their NatureOfSupply text, so the match is exact, wording and
            // spacing included.
            var outward = auto.OutwardAndInwardSupplyLiableToRevercharge.Single(x => x.NatureOfSupply == "(a)Outward taxable supplies (other than zero rated, nil rated and exempted)");
            Assert.Equal(1000, outward.TaxableValue);
            Assert.Equal(180, outward.Igst);
            Assert.Equal(18, auto.OutwardAndInwardSupplyLiableToRevercharge.Single(x => x.NatureOfSupply == "(d)Inward supplies(liable to revers charge)").Cgst);
            // Two rows, one for osup_3_1a and one for isup_3_1d.
            Assert.Equal(2, auto.OutwardAndInwardSupplyLiableToRevercharge.Count);      // sections absent from the JSON give no row
            Assert.Equal("27", auto.InterStateSupplyToUnRegisteredPerson.Single().PlaceOfSupply);
            Assert.Equal(72, auto.InterStateSupplyToUnRegisteredPerson.Single().Igst);
            // No composition section is in the JSON, yet the list exists and is empty rather than
            // null.
            Assert.Empty(auto.InterStateSupplyToComposition);
            Assert.Equal(50, auto.EligibleItcDetails.Single(x => x.PointNo == "4A5").Igst);
            Assert.Equal(7, auto.EligibleItcDetails.Single(x => x.PointNo == "4D2").Igst);
            // the GSTR-1 tables behind the figures: monthly by table number, quarterly with the form after a dash
            Assert.Equal(new[] { "4A", "11_I_A2", "4A-IFF" }, auto.DetailsOfOutSupplyOtherThanZeroNilExempt.Select(x => x.PointNo));
            // 126 comes from the det tbl4a entry and not from the subtotal of 180.
            Assert.Equal(126, auto.DetailsOfOutSupplyOtherThanZeroNilExempt[0].Igst);
            var unregDetail = auto.DetailsOfInterStateSupplyToUnRegisteredPerson.Single();
            Assert.Equal("5A", unregDetail.PointNo);
            Assert.Equal("27", unregDetail.PlaceOfSupply);
        }

        [Fact]
        public void AutoPopulatedReverseChargeAndItcParts_JsonToModel_BreakupRowsThePreviewSums()
        {
            // Each section here has only det or det_q parts and no subtotal, so only the breakup
            // lists are filled.
            var json = JsonConvert.DeserializeObject<Gstr3bAutoPopulatedJson>(
                "{\"r3bautopop\":{\"liabitc\":{\"ret_period\":\"052024\"," +
                "\"sup_details\":{\"isup_3_1d\":{\"det\":{\"itcavl\":{\"txval\":500,\"igst\":90},\"itcunavl\":{\"txval\":20,\"cgst\":2}}}}," +
                "\"elgitc\":{\"itc4a1\":{\"det\":{\"itcavl\":{\"igst\":40,\"cess\":3}}},\"itc4a3\":{\"det_q\":{\"itcavl\":[{\"form\":\"IFF\",\"igst\":11},{\"form\":\"GSTR1\",\"igst\":12}]}}," +
                "\"itc4a5\":{\"det\":{\"itcavl_cn\":{\"sgst\":-5}}},\"itc4b2\":{\"det\":{\"itcrev\":{\"igst\":6}}}}}}}", APITools.jsonSettings);
            var auto = new GSTR3B.Gstr3BAutoPopulationDtls();

            GSTR3BTools.ExtractAutoPopulationDetail(json, auto);

            // itcavl maps to "3_PartA_III" and itcunavl to "4_PartA_III"; the missing igst on the
            // second row reads as 0.0 rather than null.
            Assert.Equal(new[] { ("3_PartA_III", 500.0, 90.0), ("4_PartA_III", 20.0, 0.0) }, auto.DetailsOfInwardSupplyLiableToRevCharge.Select(x => (x.PointNo, x.TaxableValue.Value, x.Igst.Value)));
            Assert.Equal(2, auto.DetailsOfInwardSupplyLiableToRevCharge[1].Cgst);
            Assert.Equal(("3_Part A_IV", 40.0, 3.0), auto.DetailsEligibleItcImportOfGoods.Select(x => (x.PointNo, x.Igst.Value, x.Cess.Value)).Single());
            // The two det_q entries keep their JSON order, and each form is added after a dash.
            Assert.Equal(new[] { ("3_Part A_III-IFF", 11.0), ("3_Part A_III-GSTR1", 12.0) }, auto.DetailsEligibleItcInSupplyLiableToRevCharge.Select(x => (x.PointNo, x.Igst.Value)));
            // A negative amount under itcavl_cn is kept as it is, with no change of sign.
            Assert.Equal(("3_Part B_I", -5.0), auto.DetailsEligibleItcAllOtherItc.Select(x => (x.PointNo, x.Sgst.Value)).Single());
            // No itc4 ISD section was given, so the list is empty.
            Assert.Empty(auto.DetailsEligibleItcInSupplyISD);
            Assert.Equal(("3_Part A", 6.0), auto.DetailsEligibleItcReversedOther.Select(x => (x.PointNo, x.Igst.Value)).Single());
        }

        [Fact]
        public void ReturnWithUnfilledAmounts_ModelToPortalJson_NullAmountsOpenNoItcOrInwardEntries()
        {
            // Only the import-of-goods IGST and the inter-state GST amount are set.
            var gstr3b = new GSTR3B { IMPGIGSTAmt = 500, GSTInter = 100 };     // every other amount left null, as in an unfilled record
            var jGstr3b = new GSTR3BJson();

            GSTR3BTools.AssignDetailstoJson(gstr3b, jGstr3b);

            // Only IMPG appears; no row is made for an ITC type whose amounts are all null.
            Assert.Equal(new[] { ("IMPG", 500.0) }, jGstr3b.itc_elg.itc_avl.Select(x => (x.ty, x.iamt)));
            // With no amounts to send, itc_rev and itc_inelg stay null rather than becoming empty
            // lists.
            Assert.Null(jGstr3b.itc_elg.itc_rev);
            Assert.Null(jGstr3b.itc_elg.itc_inelg);
            Assert.Equal(new[] { ("GST", 100.0) }, jGstr3b.inward_sup.isup_details.Select(x => (x.ty, x.inter)));
        }
    }
}
