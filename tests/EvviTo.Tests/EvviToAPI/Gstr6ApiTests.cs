/*
 * Runs the GSTR-6 credit cycle for an ISD. A supplier files a GSTR-1 invoice naming the ISD. The
 * ISD saves a distribution, generates ITC and saves cross ITC, then downloads the ITC section into
 * a Gstr6 model. The ITC figures asserted draw on both the supplier's filed invoice and the saved
 * distribution, so all those steps precede the download. The late fee is read from the portal
 * reply and compared field by field with what the extractor copied into the same model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-6 as its screen runs it: Generate ITC and Save Cross ITC on the ISD's saved return,
    /// then Download ITC gives the ITC of its suppliers' invoices and the ITC it distributed; Get
    /// Late Fee takes the portal's late fee and its date.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr6ApiTests : GstPortalTestBase
    {
        private const string Isd = "27AAAPL1234C1ZE";
        private const string Supplier = "29AABCR1718E1ZL";
        private const string Period = "052024";

        public Gstr6ApiTests() : base(("isd_6", Isd), ("sup_6", Supplier))
        {
        }

        [Fact]
        public async Task GenerateAndCrossItc_AreDownloadedAsTheIsdsItc_LateFeeIsTaken()
        {
            var sup = await LoggedIn("sup_6", Supplier);
            var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 1000, iamt = 180 } };
            // The invoice names the ISD as ctin, so the filed GSTR-1 supplies the ISD's inward
            // credit: 180 IGST on 1000.
            await GSTR1API.SaveGstr1Async(sup, Period, new Gstr1Json { gstin = Supplier, fp = Period, b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = Isd, inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "S-6", idt = new DateTime(2024, 5, 6), val = 1180, pos = "27", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } } } });
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Supplier, Period);
            Assert.True((await FiledByEvc(sup, Supplier, otp => GSTR1API.FileGstr1WithPayloadAsync(sup, Period, summary.ResponsePayload, "EVC", "AABCR1718E", false, otp))).IsSuccess);

            var isd = await LoggedIn("isd_6", Isd);
            // The document distributes iamti 100, iamtc 40 and iamts 40.
            var doc = new Gstr6Json.Isd.Elglst.Doclst { isd_docty = "ISD", docnum = "D-1", docdt = "31-05-2024", iamti = 100, iamtc = 40, iamts = 40 };
            // The distribution goes to a third GSTIN in statecd 24, not to the supplier or the
            // ISD.
            await GSTR6API.SaveGstr6sync(isd, Period, new Gstr6Json { gstin = Isd, fp = Period, isd = new Gstr6Json.Isd { elglst = new List<Gstr6Json.Isd.Elglst> { new Gstr6Json.Isd.Elglst { typ = "R", cpty = "24AAACE1234F1ZC", statecd = "24", doclst = new List<Gstr6Json.Isd.Elglst.Doclst> { doc } } } } });
            // Generate ITC runs on the saved return; only its success is checked here, and its
            // effect shows in the download below.
            Assert.True((await GSTR6API.CalculateGstr6ToGenerateITC(isd, Period, new GenerateITCJson { gstin = Isd, ret_period = Period })).IsSuccess);
            Assert.True((await GSTR6API.SaveCrossITCDetailsAsync(isd, Period, new Gstr6SaveCrossItcDetailsJson { gstin = Isd, fp = Period })).IsSuccess);

            var gstr6 = new Gstr6();
            GSTR6Tools.ExtractITCFromJson((await GSTR6API.GetGstr6DataScheduleAsync(isd, "ITC", "Get ITC", Isd, Period, "", "", "")).RespObj, gstr6);
            // 180 is the IGST on the supplier's invoice, 18% of 1000, and it shows as eligible,
            // total and cross ITC; the 100 utilised against IGST matches the iamti on the saved
            // document.
            Assert.Equal((180.0, 180.0, 100.0, 180.0), (gstr6.EligibleItcIGSTAmt.Value, gstr6.TotalItcIGSTAmt.Value, gstr6.ItcIgstUtilizeAgainstIgst.Value, gstr6.CrossItcIgstAmt.Value));

            var fee = (await GSTR6API.GetGstr6LateFeeScheduleAsync(isd, "LATEFEE", "Get Late Fee", Isd, Period, "")).RespObj;
            GSTR6Tools.ExtractLateFeeFromJson(fee, gstr6);
            // The check compares against the reply itself, so it holds for whatever fee amounts
            // and date the portal returns.
            Assert.Equal((fee.latefee.cLamt, fee.latefee.sLamt, fee.latefee.date), (gstr6.latefeesCGST.Value, gstr6.latefeesSGST.Value, gstr6.LateFeeDate.Value));
        }
    }
}
