/*
 * Files an annual GSTR-4 return in two server calls. It first fetches the summary payload, then,
 * if the local summary has offset rows with amounts payable, adds an "offset" section to that
 * JSON. It then submits the result with the control's sign settings. The export and print buttons
 * share one preview routine.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using EvviTo.API;
using EvviTo.JsonModels;
using EvviTo.Controls.Common;
namespace EvviTo.Controls.GSTR {
	public partial class GSTR4AnnualUpload : ApiUCBase {
		public async Task<TxnRespWithRefAck> FileGSTR4AnnualWithPayloadAsync(APISession ApiSession, string ReturnPeriod) {
			string gstr4SummaryJson = "";
			string gstr4OffsetJson = "";
			ProgressPanel.progressText = "Communicating with server...";
			TxnRespWithPayload txnResp = await GSTR4AnnualAPI.GetGstr4AnnualSummaryPayloadAsync(ApiSession, GSTIN, ReturnPeriod, LogUploadDownloadJson);
			if(txnResp.IsSuccess) {
				gstr4SummaryJson = txnResp.ResponsePayload;
				GSTR4AnnualSummaryJson gstr4SummaryJSONObj = Newtonsoft.Json.JsonConvert.DeserializeObject<GSTR4AnnualSummaryJson>(gstr4SummaryJson);
				Core.GSTR4AnnualReturnSummary gstr4Summary = DataSource?.Gstr4Summary?.FirstOrDefault();
				if(gstr4Summary?.OffsetDetails != null) {
					// A row counts only if at least one of the listed balance, interest or
					// late-fee fields is positive. With zero such rows, the fetched summary is
					// filed unchanged.
					int offsetRecordsCount = gstr4Summary?.OffsetDetails?.Where(x => (x.CgstBalancePayable > 0 || x.CgstInterestPayable > 0 || x.CgstLateFeePayable > 0 || x.SgstBalancePayable > 0 || x.SgstInterestPayable > 0 || x.SgstLateFeePayable > 0 || x.IgstBalancePayable > 0 || x.IgstInterestPayable > 0 || x.CessBalancePayable > 0 || x.CessInterestPayable > 0))?.Count() ?? 0;
					if(offsetRecordsCount > 0) {
						Core.GSTR4AnnualTool.AssignOffsetForFileToJson(gstr4Summary, gstr4SummaryJSONObj);
						gstr4OffsetJson = Newtonsoft.Json.JsonConvert.SerializeObject(gstr4SummaryJSONObj.offset, APITools.jsonSettings);
						// The last character of the raw payload is replaced, so the payload must
						// end with "}". For example, {"a":1} becomes {"a":1,"offset":[...]}.
						gstr4SummaryJson = gstr4SummaryJson.Substring(0, gstr4SummaryJson.Length - 1) + ",\"offset\":" + gstr4OffsetJson + "}";
					}
				}
				ProgressPanel.progressText = "Communicating with server...";
				return await GSTR4AnnualAPI.FileGstr4WithPayloadAsync(ApiSession, ReturnPeriod, gstr4SummaryJson, SignType, SignID, EVCOTP, LogUploadDownloadJson);
			}
			// Reached only when fetching the summary fails. It returns that failure's outcome with
			// an empty reference number.
			return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
		}
		/// <summary>
		/// Uses the same preview routine as printing, passing true instead of false.
		/// </summary>
		private void btnExportGstr4ToWord_Click(System.Object sender, System.Windows.RoutedEventArgs e) {
			PreviewPrintForm(true);
		}

		private void btnPrint_Click(object sender, RoutedEventArgs e) {
			PreviewPrintForm(false);
		}
	}
}
