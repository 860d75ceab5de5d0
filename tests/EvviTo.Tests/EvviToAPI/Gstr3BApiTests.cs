/*
 * Tests three GSTR-3B downloads as the taxpayer's screen consumes them. Auto-fill pairs the
 * taxpayer's own saved GSTR-1, which gives the liability, with a supplier's filed GSTR-1, which
 * gives the credit. It checks the extracted rows against the raw reply rather than fixed numbers.
 * The added-back liability test starts from the taxpayer's credit note, has the counterparty
 * reject it through IMS, and expects it listed under rejected CDNR. The last test saves a
 * past-liability breakup next to a bare 3B and reads it back through RETSUM.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-3B "Auto Fill From GSTN": the liability of the GSTR-1 saved and the ITC of a
    /// supplier's filed GSTR-1.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr3BApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Supplier = "29AABCR1718E1ZL";
        private const string Period = "052024";

        public Gstr3BApiTests() : base(("tp_3b", Gstin), ("sup_3b", Supplier))
        {
        }

        /// <summary>
        /// Builds a one-invoice B2B entry at 18%. val is txval plus iamt, and pos is the first two
        /// characters of ctin, so Invoice(Gstin, "P-7", 1000, 180) gives val 1180 and pos "27".
        /// </summary>
        private static Gstr1Json.B2b Invoice(string ctin, string inum, double txval, double iamt)
        {
            var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = txval, iamt = iamt } };
            return new Gstr1Json.B2b { ctin = ctin, inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = inum, idt = new DateTime(2024, 5, 6), val = txval + iamt, pos = ctin.Substring(0, 2), rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } };
        }

        [Fact]
        public async Task AutoFillFromGstn_TakesGstr1LiabilityAndGstr2BItc()
        {
            var tp = await LoggedIn("tp_3b", Gstin);
            // The taxpayer's own GSTR-1 is only saved, never filed. Its B2B to the supplier and
            // its inter-state B2CS to pos 24 make up the liability side.
            await GSTR1API.SaveGstr1Async(tp, Period, new Gstr1Json
            {
                gstin = Gstin, fp = Period, b2b = new List<Gstr1Json.B2b> { Invoice(Supplier, "S-1", 5000, 900) },
                b2cs = new List<Gstr1Json.B2cs> { new Gstr1Json.B2cs { sply_ty = "INTER", pos = "24", typ = "OE", rt = 18, txval = 2000, iamt = 360 } }
            });
            var sup = await LoggedIn("sup_3b", Supplier);
            // The supplier's invoice names the taxpayer as ctin, so once filed it feeds the ITC
            // side of the reply.
            await GSTR1API.SaveGstr1Async(sup, Period, new Gstr1Json { gstin = Supplier, fp = Period, b2b = new List<Gstr1Json.B2b> { Invoice(Gstin, "P-7", 1000, 180) } });
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Supplier, Period);
            await AuthAPI.GetEVCOTPAsync(sup, Supplier, "R1", "AABCR1718E");
            Assert.True((await GSTR1API.FileGstr1WithPayloadAsync(sup, Period, summary.ResponsePayload, "EVC", "AABCR1718E", false, Server.OtpFor(Supplier))).IsSuccess);

            var resp = await GSTR3BAPI.GetGstr1LiabilityAndItcAutoCalcDetailsAsync(tp, "Get GSTR1 Liability and ITC Auto Calc Details", Gstin, Period);
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            var auto = new GSTR3B.Gstr3BAutoPopulationDtls();
            // Fills the auto-population model from the reply; the asserts below compare against
            // resp.RespObj itself, so they hold for whatever totals the portal computes.
            GSTR3BTools.ExtractAutoPopulationDetail(resp.RespObj, auto);

            // The figures of the reply reach the rows the 3B screen fills from.
            var liab = resp.RespObj.r3bautopop.liabitc;
            // The 3.1(a) row is found by the "(a)" prefix of its NatureOfSupply text, so changing
            // that label breaks this lookup.
            var outward = auto.OutwardAndInwardSupplyLiableToRevercharge.Single(x => x.NatureOfSupply.StartsWith("(a)"));
            Assert.Equal<double?>(liab.sup_details.osup_3_1a.subtotal.txval, outward.TaxableValue);
            Assert.Equal<double?>(liab.sup_details.osup_3_1a.subtotal.iamt, outward.Igst);
            // Exactly one unregistered inter-state subtotal is expected, from the single B2CS
            // entry to pos 24.
            var unreg = liab.inter_sup.osup_unreg_3_2.subtotal.Single();
            Assert.Equal<(string, double?)>((unreg.pos, unreg.txval), (auto.InterStateSupplyToUnRegisteredPerson.Single().PlaceOfSupply, auto.InterStateSupplyToUnRegisteredPerson.Single().TaxableValue));
            // The 4A5 eligible-ITC row is the one carrying the credit from the supplier's filed
            // invoice.
            Assert.Equal<double?>(liab.elgitc.itc4a5.subtotal.iamt, auto.EligibleItcDetails.Single(x => x.PointNo == "4A5").Igst);
        }

        [Fact]
        public async Task GetAddedBackLiability_ListsTheCreditNoteTheRecipientRejected()
        {
            var tp = await LoggedIn("tp_3b", Gstin);
            var itm = new Gstr1Json.Cdnr.Nt.Itm3 { num = 1, itm_det = new Gstr1Json.Cdnr.Nt.Itm3.ItmDet3 { rt = 18, txval = 500, iamt = 90 } };
            var note = new Gstr1Json.Cdnr.Nt { ntty = "C", nt_num = "CN-1", nt_dt = new DateTime(2024, 5, 20), val = 590, pos = "29", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.Cdnr.Nt.Itm3> { itm } };
            await GSTR1API.SaveGstr1Async(tp, Period, new Gstr1Json { gstin = Gstin, fp = Period, cdnr = new List<Gstr1Json.Cdnr> { new Gstr1Json.Cdnr { ctin = Supplier, nt = new List<Gstr1Json.Cdnr.Nt> { note } } } });
            // Roles reverse here: the sup_3b user receives the taxpayer's credit note, so it
            // downloads its IMS credit notes as recipient.
            var rcp = await LoggedIn("sup_3b", Supplier);
            var ims = new IMSModel { GSTIN = Supplier };
            IMSTool.ExtractB2BCNFromJSon((await IMSAPI.GetIMSInvoicesAsync(rcp, Supplier, "CN")).RespObj, ims);
            // Setting ActionFlag to R on the single downloaded note marks it rejected before it is
            // copied into the save request.
            ims.B2BCDNR.Single().ActionFlag = "R";
            var jIms = new IMSJson { rtin = Supplier, reqtyp = "SAVE" };
            // current is passed by ref, so AssignB2BCNToJson reads it and can change it; it starts
            // at 0 for the first note.
            int current = 0;
            IMSTool.AssignB2BCNToJson(ims, jIms, ref current, 500);
            Assert.True((await IMSAPI.SaveIMSAsync(rcp, "", jIms)).IsSuccess);

            // The request passes B2BA as its section, yet the rejected note is expected in the
            // CDNR list after extraction.
            var resp = await IMSAPI.GetIMSSupplierAddedBackLiabilityRecordsAsync(tp, Gstin, Period, "B2BA");
            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            // The four rejected collections are created up front, so the extractor receives a
            // model whose lists already exist.
            var gstr3b = new GSTR3B { SupB2BARejectedInvs = new ObservableCollection<GSTR3B.B2BARejInv>(), SupCDNRRejected = new ObservableCollection<GSTR3B.CDNRRejDetail>(), SupCDNRARejected = new ObservableCollection<GSTR3B.CDNRARejDetail>(), SupEcomaRejectedInvs = new ObservableCollection<GSTR3B.EcomaRejInv>() };
            GSTR3BTools.ExtractIMSAddedBackLiabilityDetails(resp.RespObj, gstr3b);
            var rejected = gstr3b.SupCDNRRejected.Single();
            Assert.Equal((Supplier, "CN-1", 90.0), (rejected.Ctin, rejected.NoteNo, rejected.Igst.Value));
        }

        [Fact]
        public async Task PastLiabilityBreakup_ComesBackWithTheReturn()
        {
            var session = await LoggedIn("tp_3b", Gstin);
            // A bare 3B carrying only gstin and ret_period is saved before the breakup save.
            await GSTR3BAPI.SaveGstr3BAsync(session, Period, new GSTR3BJson { gstin = Gstin, ret_period = Period });
            // The breakup puts 1200.5 IGST against period 042024, the month before the return
            // period.
            var saved = await GSTR3BAPI.SavePastLiabilityBreakup(session, Period, new Gstr3BPastLiabilityJson
            {
                gstin = Gstin, ret_period = Period,
                breakup = new List<Gstr3BPastLiabilityJson.LiabilityBreakupDetail> { new Gstr3BPastLiabilityJson.LiabilityBreakupDetail { ret_period = "042024", liability = new Gstr3BPastLiabilityJson.LiabilityBreakupDetail.LiabilityDetail { iamt = 1200.5 } } }
            });
            var got = await GSTR3BAPI.GetGstr3BDataScheduleAsync(session, GSTR3BAPI.APIAction.RETSUM, "Get GSTR3B Details", Gstin, Period);
            var gstr3b = new GSTR3B();
            GSTR3BTools.ExtractLiabilityBreakupFromJSon(got.RespObj, gstr3b);

            Assert.True(saved.IsSuccess, saved.TxnOutcome);
            // CGST was never set in the breakup, yet .Value is read without a null check, so the
            // extractor must supply 0.0 rather than null.
            Assert.Equal(("042024", 1200.5, 0.0), (gstr3b.Gstr3BPastLiabilityBreakupDetails.Single().ReturnPeriod, gstr3b.Gstr3BPastLiabilityBreakupDetails.Single().IGSTAmt.Value, gstr3b.Gstr3BPastLiabilityBreakupDetails.Single().CGSTAmt.Value));
        }
    }
}
