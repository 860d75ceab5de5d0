/*
 * Follows one B2B invoice from a supplier's GSTR-1 into the recipient's GSTR-2B and then into a
 * JSON file on disk. The supplier saves the invoice with the recipient as ctin. It then fetches
 * the summary payload and files it by EVC with the OTP the server issued. The recipient session
 * calls GetAllDetails with a temp file path. The file is read back with the same jsonSettings the
 * API tools use, and the test checks that the recipient sees the supplier as ctin with the
 * per-item igst values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-2B download against the portal stand-in: a supplier files its GSTR-1 naming the
    /// recipient, the recipient downloads its GSTR-2B and the statement is saved to the file the
    /// screen names, as received.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr2BApiTests : GstPortalTestBase
    {
        private const string Supplier = "27AAAPL1234C1ZV";
        private const string Recipient = "29AABCR1718E1ZL";
        private const string Period = "022024";

        public Gstr2BApiTests() : base(("sup_user", Supplier), ("rcp_user", Recipient))
        {
        }

        [Fact]
        public async Task FiledSupplierInvoice_ReachesRecipientsGstr2BAndItsFile()
        {
            var sup = await LoggedIn("sup_user", Supplier);
            await GSTR1API.SaveGstr1Async(sup, Period, new Gstr1Json
            {
                gstin = Supplier,
                fp = Period,
                b2b = new List<Gstr1Json.B2b>
                {
                    new Gstr1Json.B2b
                    {
                        // In the GSTR-1 the ctin is the receiving party, so this entry addresses
                        // the invoice to the recipient.
                        ctin = Recipient,
                        inv = new List<Gstr1Json.B2b.Inv>
                        {
                            new Gstr1Json.B2b.Inv
                            {
                                // val 1416 is the total of both items: 1000 + 180 plus 200 + 36.
                                inum = "INV-9", idt = new DateTime(2024, 2, 5), val = 1416, pos = "29", rchrg = "N", inv_typ = "R",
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
            var rcp = await LoggedIn("rcp_user", Recipient);
            var summary = await GSTR1API.GetGstr1SummaryPayloadAsync(sup, Supplier, Period);
            // The EVC OTP is requested before filing, and Server.OtpFor(Supplier) hands that OTP
            // to the filing call.
            await AuthAPI.GetEVCOTPAsync(sup, Supplier, "R1", "AAAPL1234C");
            Assert.True((await GSTR1API.FileGstr1WithPayloadAsync(sup, Period, summary.ResponsePayload, "EVC", "AAAPL1234C", false, Server.OtpFor(Supplier))).IsSuccess);
            // A new GUID in the name keeps repeated or parallel runs from sharing one file in the
            // temp folder.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "t010_" + Guid.NewGuid().ToString("N") + ".json");
            // The last argument is the path the statement is written to; the test reads this file,
            // not resp, for its content checks.
            var resp = await GSTR2BAPI.GetAllDetails(rcp, "Get GSTR-2B Data", Recipient, Period, "", false, file);

            Assert.True(resp.IsSuccess, resp.TxnOutcome);
            try
            {
                var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTR2BJson>(System.IO.File.ReadAllText(file), APITools.jsonSettings);
                var b2b = saved.data.docdata.b2b.Single();
                // In the recipient's GSTR-2B the ctin is the counterparty, so it holds the
                // supplier here even though the GSTR-1 entry carried the recipient.
                Assert.Equal((Supplier, "INV-9"), (b2b.ctin, b2b.inv.Single().inum));
                // The igst values come back per item in order, 180 then 36, not summed into one
                // figure.
                Assert.Equal(new[] { 180.0, 36.0 }, b2b.inv.Single().items.Select(i => (double)i.igst));
            }
            finally
            {
                // Runs whether or not the assertions above pass, so the temp file is removed after
                // a read.
                System.IO.File.Delete(file);
            }
        }
    }
}
