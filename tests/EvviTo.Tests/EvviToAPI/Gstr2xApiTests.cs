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
    /// GSTR-2X (TDS / TCS credits) against the portal stand-in: the accept / reject choices saved
    /// come back in the one download that carries every credit section.
    /// </summary>
    [Collection("GstPortal")]
    public class Gstr2xApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZV";
        private const string User = "tp_user2x";
        private const string Period = "052024";

        public Gstr2xApiTests() : base((User, Gstin))
        {
        }

        [Fact]
        public async Task SavedCreditChoices_ComeBackInOneDownload()
        {
            var session = await LoggedIn(User, Gstin);

            await GSTR2XAPI.SaveGstr2xAsync(session, Period, new GSTR2XJson
            {
                gstin = Gstin,
                fp = Period,
                tds = new List<GSTR2XJson.TdsJson> { new GSTR2XJson.TdsJson { ctin = "29AABCR1718E1ZL", flag = "A", chksum = "c1" } },
                tcs = new List<GSTR2XJson.TcsJson> { new GSTR2XJson.TcsJson { ctin = "07AAACF1234K1ZW", flag = "R", chksum = "c2" } }
            });
            var got = await GSTR2XAPI.GetGstr2xDataScheduleAsync(session, "Get TDS-TCS Credit", Gstin, Period, "", "");

            Assert.True(got.IsSuccess, got.TxnOutcome);
            Assert.Equal("29AABCR1718E1ZL", got.RespObj.tds.Single().ctin);
            Assert.Equal("A", got.RespObj.tds.Single().flag);
            Assert.Equal("R", got.RespObj.tcs.Single().flag);
        }
    }
}
