/*
 * Checks that the DRC-01B and DRC-01C tools can read the same compliance summary twice into one
 * reference object without duplicating rows. It also checks that the DRC-01C reply built from that
 * object lists each DRC-03 payment only once.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.Core;
using EvviTo.JsonModels;
using Xunit;
using static EvviTo.JsonModels.ReturnComplianceDRC01CJsonModel;

namespace EvviTo.Tests.EvviToCore
{
    public class DrcToolsTests
    {
        [Fact]
        public void Drc01BAndDrc01C_SummaryReadTwice_KeepsOneRowEach_AndTheReplySendsEachPaymentOnce()
        {
            // DRC-01B for a quarter: the IFFs of its first two months and the quarter's GSTR-3B.
            var summaryB = new ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson
            {
                rtnprd = "062024",
                mismatch = new List<ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson.MismatchDetails>
                {
                    new ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson.MismatchDetails { rtnprd = "042024", rtntyp = "IFF", igst = 100, ttl = 100 },
                    new ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson.MismatchDetails { rtnprd = "052024", rtntyp = "IFF", igst = 200, ttl = 200 },
                    new ReturnComplianceDRC01BJsonModel.ReturnComplianceSummaryJson.MismatchDetails { rtnprd = "062024", rtntyp = "R3B", igst = 250, ttl = 250 },
                },
            };
            var referenceB = new DRC01BModel.DbReferenceIdDetail { MismatchDetails = new ObservableCollection<DRC01BModel.DbReferenceIdDetail.DbMismatchDetail>() };

            DRC01BTool.ExtractReturnComplianceSummary(summaryB, referenceB);
            // The second read must not append again. Three summary rows still give three rows, and
            // the two IFF rows total 100 + 200 = 300 IGST.
            DRC01BTool.ExtractReturnComplianceSummary(summaryB, referenceB);

            Assert.Equal(3, referenceB.MismatchDetails.Count);
            Assert.Equal(300d, referenceB.MismatchDetails.Where(m => m.FormType == "IFF").Sum(m => m.Igst.Value));

            // DRC-01C: one DRC-03 payment of tax and interest.
            var summaryC = new ReturnComplianceDRC01CSummaryJson
            {
                rtnprd = "062024",
                drc03arn = new List<ReturnComplianceDRC01CSummaryJson.Drc03ArnDetail>
                {
                    new ReturnComplianceDRC01CSummaryJson.Drc03ArnDetail
                    {
                        // Builds one ARN that pays tax IGST 40 and interest IGST 2, each under its
                        // own head.
                        drc03arn = "AD270624000001X", rtnprd = "062024",
                        head = new ReturnComplianceDRC01CSummaryJson.Drc03ArnDetail.PaidUnderHead
                        {
                            tx = new ReturnComplianceDRC01CSummaryJson.Drc03ArnDetail.TaxValue { igst = 40, ttl = 40 },
                            intr = new ReturnComplianceDRC01CSummaryJson.Drc03ArnDetail.TaxValue { igst = 2, ttl = 2 },
                        },
                    },
                },
            };
            var referenceC = new DRC01CModel.DbDRC01CReferenceIdDetail();

            DRC01CTool.ExtractReturnComplianceSummary(summaryC, referenceC);
            // This summary is also read twice. The ARN details must still hold one Tax row and one
            // Interest row, not four.
            DRC01CTool.ExtractReturnComplianceSummary(summaryC, referenceC);
            var reply = new ReplyToReturnComplianceDrc01CJson();
            // The reply names the ARN once, although two heads were paid under it.
            DRC01CTool.AssignDrc01CToReturnComplianceJson("27AAAPL1234C1ZE", referenceC, reply);

            Assert.Equal(new[] { "Tax", "Interest" }, referenceC.ARNDetails.Select(a => a.TaxHead));
            Assert.Equal(new[] { "AD270624000001X" }, reply.drc03arn);
        }
    }
}
