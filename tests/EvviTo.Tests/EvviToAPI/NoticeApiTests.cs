/*
 * Exercises the notice calls in the order the dashboard chains them. The notice list yields a
 * reference ID, and that ID fetches the details naming each document. A document ID from the
 * details then downloads the content. Each step feeds its result into NoticeMgmtTool's shared
 * NoticeMasterMain, and the next step reads it from there.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.Core;
using Xunit;

namespace EvviTo.Tests.EvviToAPI
{
    /// <summary>
    /// The Notice Dashboard as it runs: Get Notices lists the notices the portal holds for the
    /// GSTIN, Get Details names their documents, View downloads a document's content.
    /// </summary>
    [Collection("GstPortal")]
    public class NoticeApiTests : GstPortalTestBase
    {
        private const string Gstin = "27AAAPL1234C1ZE";
        /// <summary>
        /// The document content is a tiny PDF text encoded as Base64, the form in which the seeded
        /// record and the download both carry it.
        /// </summary>
        private static readonly string Pdf = Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4\n% notice\n%%EOF\n"));

        public NoticeApiTests() : base(("tp_notice", Gstin))
        {
            // xUnit builds a new instance for every test, so the notice record is seeded once per
            // test into a server the base class provides.
            Server.AddRecords(Gstin, "{\"notices\":[{\"refId\":\"ZA2707240012345\",\"arn\":\"AD270724001234X\",\"moduleCd\":\"RET\",\"alertCd\":\"ASMT10\",\"dateOfIssue\":\"15-07-2024\",\"dateOfRespond\":\"14-08-2024\",\"noticeType\":\"ASMT-10\",\"dueDateOfReply\":\"14-08-2024\","
                + "\"taxPeriod\":{\"fromYear\":\"2023\",\"fromMonth\":\"April\",\"toYear\":\"2024\",\"toMonth\":\"March\"},\"maindocs\":[\"DOC1\"],\"suppdocs\":[]}],"
                + "\"documents\":{\"DOC1\":{\"doc_nam\":\"ASMT-10 notice\",\"ct\":\"application/pdf\",\"data\":\"" + Pdf + "\"}}}");
        }

        [Fact]
        public async Task GetNoticesDetailsAndView_ReachTheNoticeAndItsDocument()
        {
            var session = await LoggedIn("tp_notice", Gstin);
            var notices = new NoticeMasterMain();
            NoticeMgmtTool.ExtractNoticesFromJSon((await NoticeAPI.GetListOfNoticesAsync(session)).RespObj, notices);
            var notice = notices.Notices.Single();
            Assert.Equal(("ZA2707240012345", "AD270724001234X"), (notice.ReferenceId, notice.ARN));

            // Details are merged into the notice already held in notices, looked up by the
            // reference ID, so this call needs the list extracted first.
            NoticeMgmtTool.ExtractNoticeDetailsFromJSon((await NoticeAPI.GetNoticeDetailsAsync(session, notice.ReferenceId)).RespObj, notices, notice.ReferenceId);
            var doc = notice.NoticeDetails.Single().MainDocDetails.Single();
            Assert.Equal(("DOC1", "application/pdf", "ASMT-10 notice"), (doc.DocumentID, doc.ContentTypes, doc.DocumentName));

            var view = await DocumentAPI.DownloadDocumentAsync<UploadDocumentJson>(session, doc.DocumentID, false, "NA");
            Assert.True(view.IsSuccess, view.TxnOutcome);
            // The downloaded data must equal the seeded Base64 string exactly, so the content
            // passes through the download without being decoded or re-encoded.
            Assert.Equal((Pdf, "ASMT-10 notice"), (view.RespObj.data, view.RespObj.doc_nam));
        }
    }
}
