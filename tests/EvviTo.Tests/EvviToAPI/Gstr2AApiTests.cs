/*
 * Checks the GSTR-2A download of two sections end to end. An ISD saves and files a GSTR-6 that
 * distributes credit to the taxpayer. The taxpayer then downloads the ISD and IMPG sections and
 * extracts both into one Gstr2 model. No party files the IMPG bill of entry; the constructor adds
 * it to the server records for the taxpayer before the test runs.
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
    /// GSTR-2 Download Data of GSTR-2A sections as the screen runs it: ISD from the ITC an ISD
    /// distributed to the taxpayer in its filed GSTR-6, IMPG from the bills of entry the portal holds.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr2AApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        private const string Isd = "29AABCR1718E1ZL";
        private const string Period = "052024";

        public Gstr2AApiTests() : base(("tp_2a", Gstin), ("isd_2a", Isd))
        {
            // Adds one bill of entry against the taxpayer's GSTIN; its benum and iamt of 9000 are
            // what the IMPG assertion expects back.
            Server.AddRecords(Gstin, "{\"boe\":[{\"portcd\":\"INNSA1\",\"benum\":\"1234567\",\"bedt\":\"08-05-2024\",\"refdt\":\"09-05-2024\",\"txval\":50000,\"iamt\":9000,\"csamt\":0}]}");
        }

        [Fact]
        public async Task DownloadIsdAndImpg_TakesTheFiledDistributionAndTheBillsOfEntry()
        {
            var isd = await LoggedIn("isd_2a", Isd);
            var doc = new Gstr6Json.Isd.Elglst.Doclst { isd_docty = "ISD", docnum = "ISD-7", docdt = "31-05-2024", iamti = 100, camtc = 50, samts = 50 };
            // The document sits in an elglst entry of type R whose cpty is the taxpayer, so the
            // filed distribution names that GSTIN as recipient.
            await GSTR6API.SaveGstr6sync(isd, Period, new Gstr6Json { gstin = Isd, fp = Period, isd = new Gstr6Json.Isd { elglst = new List<Gstr6Json.Isd.Elglst> { new Gstr6Json.Isd.Elglst { typ = "R", cpty = Gstin, statecd = "27", doclst = new List<Gstr6Json.Isd.Elglst.Doclst> { doc } } } } });
            var summary = await GSTR6API.GetGstr6SummaryPayloadAsync(isd, Isd, Period);
            // Files with the payload the summary call just returned, so the 2A download below
            // reads a filed GSTR-6 rather than a saved one.
            Assert.True((await FiledByEvc(isd, Isd, otp => GSTR6API.FileGstr6WithPayloadAsync(isd, Period, summary.ResponsePayload, "EVC", "AABCR1718E", false, otp))).IsSuccess);

            var tp = await LoggedIn("tp_2a", Gstin);
            var gstr2 = new Gstr2();
            GSTR2Tools.ExtractISDFromJSon((await GSTR2API.GetGstr2ADataScheduleAsync(tp, "ISD", "Get ISD", Gstin, Period, "", "", "")).RespObj, gstr2);
            // Both extractions write into the same Gstr2 instance, so ISD and IMPG rows are
            // checked side by side.
            GSTR2Tools.ExtractIMPGNewFromJSon((await GSTR2API.GetGstr2ADataScheduleAsync(tp, "IMPG", "Get Impg", Gstin, Period, "", "", "")).RespObj, gstr2);

            var isdDoc = gstr2.IsdDetail.Single();
            // The ISD row carries the distributor's GSTIN, not the taxpayer's, and its three
            // amounts are the iamti, camtc and samts entered on the document.
            Assert.Equal((Isd, "ISD-7", 100.0, 50.0, 50.0), (isdDoc.Gstin, isdDoc.DocNum, isdDoc.IGSTAmt.Value, isdDoc.CGSTAmt.Value, isdDoc.SGSTAmt.Value));
            var boe = gstr2.Impg.Single();
            Assert.Equal(("1234567", 9000.0), (boe.BillOfEntryNumber, boe.IGSTAmt.Value));
        }
    }
}
