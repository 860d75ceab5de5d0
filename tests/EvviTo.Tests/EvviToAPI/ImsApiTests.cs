/*
 * Drives the recipient's Invoice Management System screens end to end over the portal API. A
 * supplier saves a GSTR-1 or GSTR-1A invoice, or a bill of entry is seeded straight into the
 * server. The recipient then downloads it, marks it accepted in the IMSModel, and builds a SAVE
 * request with IMSTool. It posts the request and reads it back through the recipient's counts and
 * the supplier's own view. The order matters: each download only shows what an earlier save or
 * seed put on the server.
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
    /// IMS against the portal stand-in as the IMS dashboard runs it: a supplier's GSTR-1 invoice to
    /// the recipient is downloaded and extracted, the recipient's accept is built and saved by the
    /// program's own tools, and the next download and count show it accepted.
    /// </summary>
    [Collection("GstPortal")]
    public class ImsApiTests : GstPortalTestBase
    {
        private const string Supplier = "27AAAPL1234C1ZV";
        private const string Recipient = "29AABCR1718E1ZL";

        /// <summary>
        /// Registers both taxpayers with the base class so each test can log in as either side; the
        /// supplier's counterparty GSTIN on each invoice is the recipient's, which is what routes
        /// the invoice into the recipient's IMS.
        /// </summary>
        public ImsApiTests() : base(("sup_user", Supplier), ("rcp_user", Recipient))
        {
        }

        [Fact]
        public async Task SuppliersInvoice_IsListedAndAcceptedInRecipientsIms()
        {
            var sup = await LoggedIn("sup_user", Supplier);
            // The invoice value 1180 is the taxable 1000 plus IGST 180 at 18%, with POS 29
            // matching the recipient's state code so the tax is IGST only.
            await GSTR1API.SaveGstr1Async(sup, "022024", new Gstr1Json
            {
                gstin = Supplier,
                fp = "022024",
                b2b = new List<Gstr1Json.B2b> { new Gstr1Json.B2b { ctin = Recipient, inv = new List<Gstr1Json.B2b.Inv> { new Gstr1Json.B2b.Inv { inum = "INV-9", idt = new DateTime(2024, 2, 5), val = 1180, pos = "29", rchrg = "N", inv_typ = "R",
                    itms = new List<Gstr1Json.B2b.Inv.Itm> { new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 1000, iamt = 180 } } } } } } }
            });
            var rcp = await LoggedIn("rcp_user", Recipient);
            var ims = new IMSModel { GSTIN = Recipient };
            // The IMSModel starts empty and is filled from the B2B download; Single() then
            // requires exactly one invoice for this recipient.
            IMSTool.ExtractB2BFromJSon((await IMSAPI.GetIMSInvoicesAsync(rcp, Recipient, "B2B")).RespObj, ims);
            var inv = ims.B2BInvs.Single();
            // A freshly downloaded invoice is expected to carry an empty action flag, meaning no
            // action has been taken yet.
            Assert.Equal((Supplier, "INV-9", 180.0, ""), (inv.STIN, inv.InvoiceNum, inv.IGSTAmt.Value, inv.ActionFlag));

            // Setting "A" in the model is what AssignB2BtoJson later picks up; nothing reaches the
            // server until SaveIMSAsync.
            inv.ActionFlag = "A";
            var jIms = new IMSJson { rtin = Recipient, reqtyp = "SAVE" };
            int current = 0;
            // current starts at zero for a new request and is passed by ref, so the call can move
            // it on; 500 is passed as the last argument unchanged.
            IMSTool.AssignB2BtoJson(ims, jIms, ref current, 500);
            var save = await IMSAPI.SaveIMSAsync(rcp, "", jIms);
            Assert.True(save.IsSuccess, save.TxnOutcome);
            // The save only returns a reference ID; the request status fetched with that ID is
            // expected to be "P".
            Assert.Equal("P", (await IMSAPI.GetIMSRequestStatusAsync<IMSReturnStatusJson>(rcp, Recipient, save.ReferenceID)).RespObj.status_cd);

            // The same ims object is reused, so Single() below only holds if this second extract
            // does not leave the first download's row beside the new one.
            IMSTool.ExtractB2BFromJSon((await IMSAPI.GetIMSInvoicesAsync(rcp, Recipient, "B2B")).RespObj, ims);
            IMSTool.ExtractAllOtherItcSummaryFromJSon((await IMSAPI.GetIMSInvoiceCountAsync(rcp, Recipient, "ALL_OTH")).RespObj, ims);
            // After the save, both the current and previous action flags read "A".
            Assert.Equal(("A", "A"), (ims.B2BInvs.Single().ActionFlag, ims.B2BInvs.Single().PrevActionFlag));
            // The ALL_OTH count is expected to move the invoice from the no-action count into the
            // accepted count: 1 accepted, 0 pending.
            Assert.Equal((1, 0), (ims.AllOtherItcSummary.Single(s => s.SecName == "B2B").AcceptedCount, ims.AllOtherItcSummary.Single(s => s.SecName == "B2B").NoActionCount));

            var supView = new IMSSUPModel { GSTIN = Supplier, FilingPeriod = "022024", FormName = "GSTR1" };
            // The supplier's own view of its GSTR-1 for the period is expected to report the
            // recipient's acceptance through GetB2bSummary.
            IMSTool.ExtractSupGstr1B2BFromJson((await IMSAPI.GetIMSSupplierInvoicesAsync(sup, Supplier, "022024", "B2B", "GSTR1")).RespObj, supView);
            Assert.Equal((1, 0), (IMSTool.GetB2bSummary(supView).AcceptedCount, IMSTool.GetB2bSummary(supView).NoActionCount));
        }

        [Fact]
        public async Task SuppliersGstr1AInvoice_IsAcceptedAndShownInItsGstr1ASupplierView()
        {
            var sup = await LoggedIn("sup_user", Supplier);
            // Same flow as the GSTR-1 case but through GSTR-1A: 590 is taxable 500 plus IGST 90 at
            // 18%.
            await GSTR1AAPI.SaveGstr1AAsync(sup, "032024", new Gstr1AJson
            {
                gstin = Supplier, fp = "032024",
                b2b = new List<Gstr1AJson.B2b> { new Gstr1AJson.B2b { ctin = Recipient, inv = new List<Gstr1AJson.B2b.Inv> { new Gstr1AJson.B2b.Inv { inum = "A-3", idt = new DateTime(2024, 3, 9), val = 590, pos = "29", rchrg = "N", inv_typ = "R",
                    itms = new List<Gstr1AJson.B2b.Inv.Itm> { new Gstr1AJson.B2b.Inv.Itm { num = 1, itm_det = new Gstr1AJson.B2b.Inv.Itm.ItmDet { rt = 18, txval = 500, iamt = 90 } } } } } } }
            });
            var rcp = await LoggedIn("rcp_user", Recipient);
            var ims = new IMSModel { GSTIN = Recipient };
            IMSTool.ExtractB2BFromJSon((await IMSAPI.GetIMSInvoicesAsync(rcp, Recipient, "B2B")).RespObj, ims);
            // The row is picked by invoice number rather than Single(), so the test does not
            // depend on how many rows the download returns.
            ims.B2BInvs.Single(i => i.InvoiceNum == "A-3").ActionFlag = "A";
            var jIms = new IMSJson { rtin = Recipient, reqtyp = "SAVE" };
            int current = 0;
            IMSTool.AssignB2BtoJson(ims, jIms, ref current, 500);
            Assert.True((await IMSAPI.SaveIMSAsync(rcp, "", jIms)).IsSuccess);

            var supView = new IMSSUPModel { GSTIN = Supplier, FilingPeriod = "032024", FormName = "GSTR1A" };
            // The GSTR-1A supplier view needs its own extractor and form name "GSTR1A"; the
            // acceptance is expected to show there as 1 accepted, 0 pending.
            IMSTool.ExtractSupGstr1AB2BFromJson((await IMSAPI.GetIMSSupplierInvoicesAsync(sup, Supplier, "032024", "B2B", "GSTR1A")).RespObj, supView);
            Assert.Equal((1, 0), (IMSTool.GetB2bSummary(supView).AcceptedCount, IMSTool.GetB2bSummary(supView).NoActionCount));
        }

        [Fact]
        public async Task BillOfEntry_IsListedAcceptedAndCountedInRecipientsIms()
        {
            // A bill of entry is seeded directly into the server's records for the recipient,
            // since no supplier return produces it.
            Server.AddRecords(Recipient, "{\"boe\":[{\"portcd\":\"INMAA1\",\"benum\":\"7654321\",\"bedt\":\"10-02-2024\",\"refdt\":\"12-02-2024\",\"txval\":20000,\"iamt\":3600,\"csamt\":0}]}");
            var rcp = await LoggedIn("rcp_user", Recipient);
            var ims = new IMSModel { GSTIN = Recipient };
            IMSTool.ExtractIMPGFromJSon((await IMSAPI.GetIMSInvoicesAsync(rcp, Recipient, "IMPG")).RespObj, ims);
            var boe = ims.ImpgInvs.Single();
            // The seeded record has no period field; the expected "022024" matches the February
            // 2024 dates the record carries.
            Assert.Equal(("7654321", 3600.0, "022024"), (boe.BoeNo, boe.IGSTAmt.Value, boe.SupplierRetPeriod));

            boe.ActionFlag = "A";
            var jIms = new IMSJson { rtin = Recipient, reqtyp = "SAVE" };
            int current = 0;
            // Import rows go through AssignImpgtoJson rather than the B2B assigner, with the same
            // fresh counter and limit.
            IMSTool.AssignImpgtoJson(ims, jIms, ref current, 500);
            var save = await IMSAPI.SaveIMSAsync(rcp, "", jIms);
            Assert.Equal("P", (await IMSAPI.GetIMSRequestStatusAsync<IMSReturnStatusJson>(rcp, Recipient, save.ReferenceID)).RespObj.status_cd);

            IMSTool.ExtractIMPGSummaryFromJSon((await IMSAPI.GetIMSInvoiceCountAsync(rcp, Recipient, "IMPG")).RespObj, ims);
            // ImpgCount, accepted and no-action counts are expected to be 1, 1 and 0 after the
            // single bill is accepted.
            Assert.Equal((1, 1, 0), (ims.ImpgCount, ims.ImpgSummary.Single(x => x.SecName == "IMPG").AcceptedCount, ims.ImpgSummary.Single(x => x.SecName == "IMPG").NoActionCount));
        }
    }
}
