/*
 * Checks that an invoice a supplier saved in GSTR-1 reaches the recipient's auto-filled downloads,
 * through the same API and extractor pairs the download screens use. Each test first runs
 * SupplierSavesInvoice as the supplier, then logs in as the recipient. The recipient downloads the
 * period's B2B schedule and reads it into the Gstr2 or GSTR4A model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// The auto-filled side the GSTR-2A and GSTR-4A annual reconciliations match against the
    /// purchase register: the invoices a supplier saved in its GSTR-1 naming the recipient,
    /// downloaded by the recipient through 010 and read into the 014 models as the download
    /// screens do it.
    /// </summary>
    [Collection("GstPortal")]
    public class AutoFillDownloadTests : EvviToAPI.GstPortalTestBase
    {
        private const string Supplier = "27AAAPL1234C1ZV";
        private const string Recipient = "29AABCR1718E1ZL";
        private const string Period = "052024";

        public AutoFillDownloadTests() : base(("sup_user", Supplier), ("rcp_user", Recipient))
        {
        }

        /// <summary>
        /// One invoice with two items at 18%: value 1416 = 1000 + 200 + 180 + 36.
        /// </summary>
        private async Task SupplierSavesInvoice()
        {
            await GSTR1API.SaveGstr1Async(await LoggedIn("sup_user", Supplier), Period, new Gstr1Json
            {
                gstin = Supplier,
                fp = Period,
                b2b = new List<Gstr1Json.B2b>
                {
                    new Gstr1Json.B2b
                    {
                        ctin = Recipient,
                        inv = new List<Gstr1Json.B2b.Inv>
                        {
                            new Gstr1Json.B2b.Inv
                            {
                                inum = "INV-21", idt = new DateTime(2024, 5, 7), val = 1416, pos = "29", rchrg = "N", inv_typ = "R",
                                itms = new List<Gstr1Json.B2b.Inv.Itm>
                                {
                                    new Gstr1Json.B2b.Inv.Itm { num = 1, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 1000, iamt = 180 } },
                                    new Gstr1Json.B2b.Inv.Itm { num = 2, itm_det = new Gstr1Json.B2b.Inv.Itm.ItmDet { rt = 18, txval = 200, iamt = 36 } }
                                }
                            }
                        }
                    }
                }
            });
        }

        [Fact]
        public async Task SupplierInvoice_ReachesRecipientsGstr2AAsOneRowPerItem()
        {
            await SupplierSavesInvoice();

            // The trailing empty strings leave the optional filters of the download unset.
            var got = await GSTR2API.GetGstr2ADataScheduleAsync(await LoggedIn("rcp_user", Recipient), "B2B", "Get B2B Invoices", Recipient, Period, "", "", "");
            var gstr2 = new Gstr2();
            GSTR2Tools.ExtractB2BFromJSon(got.RespObj, gstr2);

            Assert.True(got.IsSuccess, got.TxnOutcome);
            // Each item becomes its own row, so the two taxable values 1000 and 200 come back as
            // two rows in item order.
            Assert.Equal(new double?[] { 1000, 200 }, gstr2.B2BInvs.Select(x => x.TaxableValue));
            // The supplier only saved and never filed here, and every row is expected to show
            // filing status "N".
            Assert.All(gstr2.B2BInvs, x => Assert.Equal((Supplier, "INV-21", "N"), (x.CTIN, x.InvoiceNum, x.CounterPartyFilingStatus)));
        }

        [Fact]
        public async Task SupplierInvoice_ReachesRecipientsGstr4AAsOneRowPerItem()
        {
            await SupplierSavesInvoice();

            var got = await GSTR4AAPI.GetGstr4ADataScheduleAsync(await LoggedIn("rcp_user", Recipient), "B2B", "GSTR4A - Get B2B", Recipient, Period, "");
            Assert.True(got.IsSuccess, got.TxnOutcome);
            var gstr4A = new GSTR4A();
            GSTR4ATool.ExtractB2bFromJSon(got.RespObj, gstr4A);

            // The GSTR-4A rows are checked by IGST, 180 and 36, one per item, with the invoice
            // date carried onto each row.
            Assert.Equal(new[] { 180d, 36d }, gstr4A.B2B.Select(x => (double)x.IgstAmount));
            Assert.All(gstr4A.B2B, x => Assert.Equal((Supplier, "INV-21", new DateTime(2024, 5, 7)), (x.Ctin, x.InvoiceNumber, x.InvoiceDate.Value)));
        }
    }
}
