/*
 * Covers two GSTR-4 annual downloads. The first saves one outward supply row and reads it back
 * through the inward-outward supply call into a GSTR4Annual model. The second has a supplier file
 * a GSTR-1 for 052023 naming the taxpayer, then reads the 4A/4B auto-population for the return
 * period 032024. That test builds both sessions by hand with the OTP and token calls. It must
 * register the supplier user first, because the constructor registers only the taxpayer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-4 annual against the portal stand-in: the outward supplies saved come back in the
    /// "Inward Outward Supply" download (TXIOS) and reach the return's model as the screen extracts them.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr4AnnualApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string User = "tp_user4x";
        private const string Period = "032024";

        public Gstr4AnnualApiTests() : base((User, Gstin))
        {
        }

        [Fact]
        public async Task SavedOutwardSupply_ComesBackInInwardOutwardSupplyDownload()
        {
            var session = await LoggedIn(User, Gstin);

            // One outsupply row at rate 1 on taxable value 50000, the pair the assertion expects
            // to come back.
            await GSTR4AnnualAPI.SaveGstr4AnnualAsync(session, Period, new GSTR4AnnualJson
            {
                gstin = Gstin,
                fp = Period,
                outsupply = new List<GSTR4AnnualJson.OutSupplyJson> { new GSTR4AnnualJson.OutSupplyJson { rt = 1, txval = 50000 } }
            });
            var got = await GSTR4AnnualAPI.GetInwardOutwardSupplyAsync(session, "GSTR4Annual - Get Inward Outward Supply Data", Gstin, Period);
            var ds = new GSTR4Annual();
            GSTR4AnnualTool.ExtractOutSupplyFromJSon(got.RespObj, ds);

            Assert.True(got.IsSuccess, got.TxnOutcome);
            // Rate and TaxableValue are read from the single extracted row and must equal the
            // saved 1 and 50000.
            Assert.Equal((1.0, 50000.0), (ds.OutSupply.Single().Rate, ds.OutSupply.Single().TaxableValue));
        }

        [Fact]
        public async Task SupplierFiledB2bInvoices_AreAutoPopulatedInto4A()
        {
            const string Supplier = "29AABCR1718E1ZL";
            // The supplier user has to be added here before its session can request an OTP.
            Server.AddUser("sup_4x", Supplier);
            // The setting points every endpoint at the test server's URLs; the same setting serves
            // both sessions.
            var setting = new APISetting { ASPName = "TESTGSP", IsActive = true, IsDefault = true, UrlAuth = Server.UrlAuth, UrlReturn = Server.UrlReturn, UrlLedger = Server.UrlLedger, UrlAspUtil = Server.UrlAspUtil };
            var sup = new APISession(setting, new APILoginDetails { GSTIN = Supplier, GstPortalUserID = "sup_4x" });
            await AuthAPI.GetOTPAsync(sup);
            // The token is taken with the OTP the server issued for this user ID, completing the
            // login that LoggedIn performs elsewhere.
            await AuthAPI.GetAuthTokenAsync(sup, Server.OtpFor("sup_4x"));
            var itm = new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 12, txval = 4000, iamt = 480 } };
            // The filing period 052023 falls inside the year that ends with the 032024 return
            // period the download asks for.
            await GSTR1API.SaveGstr1Async(sup, "052023", new Gstr1Json { gstin = Supplier, fp = "052023", b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = Gstin, inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "S-9", idt = new DateTime(2023, 5, 2), val = 4480, pos = "27", rchrg = "N", inv_typ = "R", itms = new List<Gstr1Json.B2b.Inv.Itm> { itm } } } } } });
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Supplier, "052023");
            await AuthAPI.GetEVCOTPAsync(sup, Supplier, "R1", "AABCR1718E");
            // Unlike the other filings in these tests, the result is not asserted; a failed filing
            // would show only as an empty B2BOR list below.
            await GSTR1API.FileGstr1WithPayloadAsync(sup, "052023", summary.ResponsePayload, "EVC", "AABCR1718E", false, Server.OtpFor(Supplier));
            var tp = new APISession(setting, new APILoginDetails { GSTIN = Gstin, GstPortalUserID = User });
            await AuthAPI.GetOTPAsync(tp);
            await AuthAPI.GetAuthTokenAsync(tp, Server.OtpFor(User));

            var got = await GSTR4AnnualAPI.Get4A4BAutoPopDetailAsync(tp, "GSTR4Annual - Get 4A-4B Autopop Details", Gstin, Period);
            var ds = new GSTR4Annual();
            GSTR4AnnualTool.ExtractB2borFromJSon(got.RespObj, ds);
            // Both B2B extractors read the same reply. The invoice had rchrg N, so it lands in
            // B2BOR and B2BR stays empty.
            GSTR4AnnualTool.ExtractB2brFromJSon(got.RespObj, ds);

            Assert.True(got.IsSuccess, got.TxnOutcome);
            // Rate 12 and IGST 480 are 12 percent of 4000, carried through unchanged.
            Assert.Equal((Supplier, 12.0, 4000.0, 480.0), (ds.B2BOR.Single().Ctin, ds.B2BOR.Single().Rate.Value, ds.B2BOR.Single().TaxableValue.Value, ds.B2BOR.Single().IgstAmount.Value));
            Assert.Empty(ds.B2BR);
        }
    }
}
