/*
 * Round-trips ITC-04 manufacturer-to-job-worker rows. ITC04Tools assigns them into an Itc04Json,
 * ITC04API saves and downloads it, and the extractor turns the reply back into rows. The test
 * checks which rows are sent, how challan lines are grouped, and how values are normalised on the
 * way back.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToControlsGSTR
{
    /// <summary>
    /// ITC-04 upload and download as the ITC04Upload screen does them: its rows go to the portal
    /// stand-in through ITC04Tools and ITC04API, and the download brings them back as rows.
    /// </summary>
    [Collection("GstPortal")]
    public class Itc04UploadTests : EvviToAPI.GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_itc04";
        private const string Period = "062024";

        public Itc04UploadTests() : base((User, Gstin))
        {
        }

        [Fact]
        public async Task UploadedChallanRows_ComeBackGroupedByChallan()
        {
            var session = await LoggedIn(User, Gstin);
            // CH1 has two lines, each with a trailing space in the challan number. CH2 is flagged
            // U.
            var itc04 = new Itc04
            {
                MandufacturetoJobWorker = new ObservableCollection<Itc04.ManufacturingtoJobWorker>
                {
                    new Itc04.ManufacturingtoJobWorker { CTIN = "29AABCR1718E1ZL", ChallanNum = "CH1 ", ChallanDate = new DateTime(2024, 5, 2), GoodsType = "7b", DescriptionOfGoods = "Steel", UnitofMeasure = "KGS", Quantity = 10, TaxableValue = 1000, IGSTTaxRate = 18 },
                    new Itc04.ManufacturingtoJobWorker { CTIN = "29AABCR1718E1ZL", ChallanNum = "CH1 ", ChallanDate = new DateTime(2024, 5, 2), GoodsType = "7b", DescriptionOfGoods = "Tin", UnitofMeasure = "KGS", Quantity = 5, TaxableValue = 200, IGSTTaxRate = 18 },
                    new Itc04.ManufacturingtoJobWorker { CTIN = "29AABCR1718E1ZL", ChallanNum = "CH2", ChallanDate = new DateTime(2024, 5, 3), ctlUploadFlag = "U", TaxableValue = 50 },
                }
            };
            var json = new Itc04Json { gstin = Gstin, fp = Period };
            // Only CH1 is written, with its two lines under one challan, so the assigner gives 1.
            // The U-flagged CH2 row is left out.
            Assert.Equal(1, ITC04Tools.AssignMaufacturetoJobworkerJson(itc04, json));

            var save = await ITC04API.SaveItc04Async(session, Period, json);
            var got = await ITC04API.GetItc04DataScheduleAsync(session, "Get Invoices", Gstin, Period);
            var back = new Itc04();
            ITC04Tools.ExtractMaufacturetoJobworkerFromJSon(got.RespObj, back);

            Assert.True(save.IsSuccess, save.TxnOutcome);
            // Only CH1's two lines come back, in order. The trailing space is gone from the
            // challan number, and the job worker state code is "29", the same digits that begin
            // the CTIN.
            Assert.Equal(new[] { 1000d, 200d }, back.MandufacturetoJobWorker.Select(r => r.TaxableValue.Value));
            Assert.All(back.MandufacturetoJobWorker, r => Assert.Equal("CH1", r.ChallanNum));
            Assert.All(back.MandufacturetoJobWorker, r => Assert.Equal("29", r.JobWorkerStateCode));
            Assert.Equal(new DateTime(2024, 5, 2), back.MandufacturetoJobWorker[0].ChallanDate);
        }
    }
}
