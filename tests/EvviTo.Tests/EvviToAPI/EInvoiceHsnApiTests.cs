/*
 * Checks that the e-invoice HSN summary for period 062024 adds up the seeded e-invoices by HSN
 * code. E-invoices with a recipient GSTIN (rtin) go into hsn_b2b, and those without one go into
 * hsn_b2c.
 */
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// GSTR-1 "Autofill EInv HSN Summary": the HSN summary of the period's e-invoices, those to
    /// registered recipients (B2B) apart from the others (B2C), as the screen reads it.
    /// </summary>
    [Collection("GstPortal")]
    public class EInvoiceHsnApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";

        public EInvoiceHsnApiTests() : base(("tp_einv", Gstin))
        {
            // Four e-invoices are seeded: a1 and a2 to one registered recipient in June, a3 with
            // no rtin, and a4 dated in July, outside the period.
            Server.AddRecords(Gstin, "{\"einvoices\":["
                + "{\"irn\":\"a1\",\"rtin\":\"29AABCR1718E1ZL\",\"idt\":\"03-06-2024\",\"itms\":[{\"hsn_sc\":\"8471\",\"desc\":\"Computers\",\"uqc\":\"NOS\",\"qty\":2,\"rt\":18,\"txval\":80000,\"iamt\":14400}]},"
                + "{\"irn\":\"a2\",\"rtin\":\"29AABCR1718E1ZL\",\"idt\":\"19-06-2024\",\"itms\":[{\"hsn_sc\":\"8471\",\"desc\":\"Computers\",\"uqc\":\"NOS\",\"qty\":1,\"rt\":18,\"txval\":40000,\"iamt\":7200}]},"
                + "{\"irn\":\"a3\",\"idt\":\"20-06-2024\",\"itms\":[{\"hsn_sc\":\"4820\",\"desc\":\"Registers\",\"uqc\":\"NOS\",\"qty\":10,\"rt\":12,\"txval\":1000,\"camt\":60,\"samt\":60}]},"
                + "{\"irn\":\"a4\",\"rtin\":\"29AABCR1718E1ZL\",\"idt\":\"01-07-2024\",\"itms\":[{\"hsn_sc\":\"8471\",\"desc\":\"Computers\",\"uqc\":\"NOS\",\"qty\":5,\"rt\":18,\"txval\":200000,\"iamt\":36000}]}]}");
        }

        [Fact]
        public async Task AutofillEInvHsn_AddsUpThePeriodsEInvoicesByHsn()
        {
            var session = await LoggedIn("tp_einv", Gstin);
            var res = await EInvoiceAPI.GetEinvHsnSummaryAsync(session, Gstin, "062024");

            Assert.True(res.IsSuccess, res.TxnOutcome);
            var b2b = res.RespObj.hsn.hsn_b2b.Single();
            var b2c = res.RespObj.hsn.hsn_b2c.Single();
            // HSN 8471 sums a1 and a2 only: qty 2+1=3, txval 80000+40000=120000, iamt
            // 14400+7200=21600. Including a4 would add qty 5 and txval 200000.
            Assert.Equal(("8471", 3.0, 120000.0, 21600.0), (b2b.hsn_sc, b2b.qty.Value, b2b.txval.Value, b2b.iamt.Value));
            // a3 carries only central and state tax, 60 each, so the B2C row has camt 60 and no
            // IGST.
            Assert.Equal(("4820", 60.0), (b2c.hsn_sc, b2c.camt.Value));
        }
    }
}
