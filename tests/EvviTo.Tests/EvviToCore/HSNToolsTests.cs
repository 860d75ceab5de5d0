/*
 * Tests the HSN/SAC lookup against a local server started in the test. The search URL is pointed
 * at that server. A search by code then returns the matching codes with a count message, and a
 * chapter that matches nothing returns a failed result whose message carries the server's error
 * text.
 */
using System.Linq;
using EvviTo.Core;
using GstApiServer;
using Xunit;

namespace EvviTo.Tests.EvviToCore
{
    /// <summary>
    /// The online HSN/SAC lookup of the "Find HSN or SAC" screen against the GST API stand-in.
    /// </summary>
    [Collection("GstPortal")]
    public class HSNToolsTests
    {
        [Fact]
        public void Lookup_KeepsTheCodesFound_AndReportsWhenNoneIs()
        {
            using (var server = new GstPortalServer())
            {
                // The server must be running before HsnSacSearchUrl is set and the lookups are
                // made.
                server.Start();
                HSNTools.HsnSacSearchUrl = server.UrlHsnSacSearch;

                var byNumber = HSNTools.GetHsnSacDetailFromHsnSacNumber("0901", false);
                Assert.True(byNumber.IsSuccess, byNumber.TxnOutcome);
                Assert.Equal(new[] { "0901", "09011111", "09012100" }, byNumber.HsnSacCollection.Select(h => h.Code));
                Assert.StartsWith("Coffee", byNumber.HsnSacCollection[0].Description);
                // The outcome message carries the number of codes returned, 3 here.
                Assert.Equal("3 HSN/SAC code(s) found.", byNumber.TxnOutcome);

                var missing = HSNTools.GetHsnSacDetailFromChapterNumber("55");
                Assert.False(missing.IsSuccess);
                // On failure the error code and message are joined with a space into TxnOutcome.
                Assert.Equal("HSN_9002 No HSN/SAC code found for 55", missing.TxnOutcome);
            }
        }
    }
}
