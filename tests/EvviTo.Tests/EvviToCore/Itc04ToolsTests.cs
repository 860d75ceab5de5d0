/*
 * Tests ITC04Tools for goods returned from a job worker, in table 5A and in the plain
 * job-worker-to-manufacturer list. Both lists are sent to the same Itc04Json, rows flagged "U" are
 * left out, and the job-worker rows are read back into a new model to check that both challan
 * dates survive.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    public class Itc04ToolsTests
    {
        [Fact]
        public void Itc04_GoodsBackFromJobWorker_SendEachRowOnceLeaveOutUploadedRows_AndReadBackTheirDates()
        {
            // Both returns share one original challan, and its date is reused so that the
            // read-back can be compared against it.
            var oChdt = new DateTime(2024, 4, 2);
            var itc04 = new Itc04
            {
                JobWorkertoManufacture = new ObservableCollection<Itc04.JobWorkertoManufacturing>
                {
                    new Itc04.JobWorkertoManufacturing { CTIN = "29AABCR1718E1ZL", StateCode = "29", OriginalChallanNum = "OC-1", OriginalChallanDate = oChdt, JobWorkerChallanNum = "JW-1", JobWorkerChallanDate = new DateTime(2024, 5, 6), GoodsDescription = "Steel", UnitofMeasure = "KGS", Quantity = 4, TaxableValue = 400 },
                    new Itc04.JobWorkertoManufacturing { CTIN = "29AABCR1718E1ZL", StateCode = "29", OriginalChallanNum = "OC-1", OriginalChallanDate = oChdt, JobWorkerChallanNum = "JW-2", JobWorkerChallanDate = new DateTime(2024, 6, 7), GoodsDescription = "Steel", UnitofMeasure = "KGS", Quantity = 6, TaxableValue = 600 },
                },
                JobWorkertoManufacture_Table5A = new ObservableCollection<Itc04.JobWorkertoManufacturingTable5A>
                {
                    new Itc04.JobWorkertoManufacturingTable5A { CTIN = "29AABCR1718E1ZL", StateCode = "29", OriginalChallanNum = "OC-2", JobWorkerChallanNum = "JW-3", GoodsDescription = "Tin", Quantity = 2, ctlUploadFlag = "U" },
                    new Itc04.JobWorkertoManufacturingTable5A { CTIN = "29AABCR1718E1ZL", StateCode = "29", OriginalChallanNum = "OC-2", JobWorkerChallanNum = "JW-3", GoodsDescription = "Tin", Quantity = 3 },
                },
            };
            var json = new Itc04Json();

            ITC04Tools.AssignJobworkertoManufactureJson(itc04, json);
            ITC04Tools.AssignJobworkertoManufactureTable5AJson(itc04, json);

            // The two rows under original challan OC-1 are both sent, and their job-worker
            // challans keep their model order.
            Assert.Equal(new[] { "JW-1", "JW-2" }, json.jw2m.SelectMany(h => h.itms).Select(i => i.jw2_chnum));
            // Both table 5A rows describe JW-3; the one flagged "U" is left out, so only the
            // quantity 3 is sent.
            Assert.Equal(new[] { 3d }, json.table5A.SelectMany(h => h.items).Select(i => i.qty));

            var back = new Itc04();
            ITC04Tools.ExtractJobworkertoManufactureFromJSon(json, back);
            // Each row's job-worker challan date reads back as it was sent.
            Assert.Equal(new[] { new DateTime(2024, 5, 6), new DateTime(2024, 6, 7) }, back.JobWorkertoManufacture.Select(r => r.JobWorkerChallanDate.Value));
            Assert.All(back.JobWorkertoManufacture, r => Assert.Equal(oChdt, r.OriginalChallanDate));
        }
    }
}
