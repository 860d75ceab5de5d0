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
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user4x";
        private const string Period = "032024";

        public Gstr4AnnualApiTests() : base((User, Gstin))
        {
        }

        [Fact]
        public async Task SavedOutwardSupply_ComesBackInInwardOutwardSupplyDownload()
        {
            var session = await LoggedIn(User, Gstin);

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
            Assert.Equal((1.0, 50000.0), (ds.OutSupply.Single().Rate, ds.OutSupply.Single().TaxableValue));
        }
    }
}
