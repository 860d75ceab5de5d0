/*
 * Files a GSTR-9 return and then polls the filing status, marking any returned errors on the
 * matching tables and tab headers. FileGSTR9DetailsWithPayloadAsync fetches the saved records
 * payload and may splice extra JSON fields onto the end of that raw text. It then submits the text
 * with the control's signing settings. btnCheckReturnStatus_Click walks the status entries not yet
 * marked checked and calls GetReturnStatusDataAsync for each one. That method resets every table's
 * error fields and tab colour, then hands any error report to MarkErrorInDataSource, which
 * repaints the affected tabs and rows. All of these methods share DataSource, ProgressPanel and
 * the tab controls, so the reset must run before the marking.
 */
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Fetches the saved records payload and, on success, returns the filing call's own
        /// response unchanged. If the fetch fails, it returns a new response that carries the
        /// fetch's success flag and outcome, with an empty reference number.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR9DetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {

            var strResponsePayload = "";
            var strOffsetPayload = "";
            ProgressPanel.progressText = "Communicating with server...";
            var txnResp = await GSTR9API.GetGstr9DataSchedulePayloadAsync(ApiSession, "RECORDS", " Get GSTR9 Details", this.GSTIN, ReturnPeriod, this.LogUploadDownloadJson);
            if (txnResp.IsSuccess)
            {
                strResponsePayload = txnResp.ResponsePayload;
                // The object form is used only to inspect isnil and to build the offset block. The
                // text that is filed is the original payload string with fields appended, not a
                // re-serialisation of this object.
                GSTR9Json gstr9Json = JsonConvert.DeserializeObject<GSTR9Json>(strResponsePayload);
                if (DataSource.TaxPayableAndOffsetLiabilityDetails != null)
                {
                    Gstr9? dr = DataSource;
                    // Counts rows where any CGST or SGST payable column is above zero; no other
                    // tax heads are tested. For example, a row that is all zero except
                    // SgstInterestPayable = 5 counts as 1, and the offset is then attached.
                    Int32? PayableCount = dr != null ? dr.TaxPayableAndOffsetLiabilityDetails?.Where(x=>
                    x.CgstFeesPayable > 0 || x.CgstInterestPayable > 0 || x.CgstOtherPayable > 0 || x.CgstPenaltyPayable > 0 ||
                    x.CgstTaxPayable > 0 || x.CgstTotalPayable > 0 || x.SgstFeesPayable > 0 || x.SgstInterestPayable > 0 ||
                    x.SgstOtherPayable > 0 || x.SgstPenaltyPayable > 0 || x.SgstTaxPayable > 0 || x.SgstTotalPayable > 0
                    ).Count() : 0;
                    if (PayableCount > 0)
                    {
                        // The offset block serialised on the next line is read from gstr9Json
                        // after this call, so the call must stay before the serialisation.
                        GSTR9Tools.AssignOffsetLiability(this.DataSource, gstr9Json);
                        strOffsetPayload = JsonConvert.SerializeObject(gstr9Json.offset, APITools.jsonSettings);
                        // Drops the final character, which is expected to be the closing brace,
                        // then appends the field and closes the object again. For example, {"a":1}
                        // becomes {"a":1,"offset":{...}}. This relies on the payload text ending
                        // exactly in '}', with no trailing whitespace.
                        strResponsePayload = strResponsePayload.Substring(0, strResponsePayload.Length - 1) + ",\"offset\":" + strOffsetPayload + "}";
                        if (string.IsNullOrEmpty(gstr9Json.isnil)) strResponsePayload = strResponsePayload.Substring(0, strResponsePayload.Length - 1) + ",\"isnil\":\"" + this.DataSource?.IsNil + "\"}";
                        // Setting isnil on the object after appending it to the text makes the
                        // check below see a non-empty value, so the field is not appended a second
                        // time.
                        if (string.IsNullOrEmpty(gstr9Json.isnil)) gstr9Json.isnil = this.DataSource?.IsNil ?? "N";
                    }
                }
                // Runs even when no offset was added, so a payload without isnil still gets one,
                // taken from DataSource.IsNil.
                if (string.IsNullOrEmpty(gstr9Json.isnil)) strResponsePayload = strResponsePayload.Substring(0, strResponsePayload.Length - 1) + ",\"isnil\":\"" + this.DataSource?.IsNil + "\"}";
                ProgressPanel.progressText = "Communicating with server...";
                // The filing uses the control's SignType, SignID and EVCOTP, so these must be set
                // before this method runs.
                var txnRespAck = await GSTR9API.FileGstr9WithPayloadAsync(ApiSession, ReturnPeriod, strResponsePayload, this.SignType, this.SignID, this.LogUploadDownloadJson, EVCOTP);
                return txnRespAck;
            }
            else
            {
                return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
            }

        }


        /// <summary>
        /// Queries status only for entries whose CheckedFlag is not 1, one at a time in list order.
        /// It writes each result back onto the entry, then raises the completion and save events
        /// around SaveReturnStatusData. An exception skips the remaining entries and the save, but
        /// InProgress is still cleared.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    var ReturnStatusList = DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1);
                    foreach (ReturnStatusModel RetStatus in ReturnStatusList)
                    {
                        var txnResp = await GetReturnStatusDataAsync(this.GstSession, this.GSTIN, this.FilingPeriod, RetStatus);
                        // After the loop this shows the outcome of the last entry queried.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        if (txnResp.IsSuccess)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // A status code beginning with "P" sets CheckedFlag to 1, so later
                                // clicks skip that entry. Any other code leaves the flag
                                // unchanged, so the entry is queried again next time.
                                if (txnResp.RespObj?.StatusCode?.ToString()?.StartsWith("P") == true) RetStatus.CheckedFlag = 1;
                                RetStatus.StatusCode = txnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnResp.RespObj.ReturnStatusErrorDetails;

                            }
                        }
                        else
                        {
                            // A failed request resets the flag to 0 so the entry is retried on the
                            // next click.
                            RetStatus.CheckedFlag = 0;
                        }

                    }
                }
                // These events fire even when DataSourceReturnStatus is null. The order is
                // completion, save-begin, the awaited save, then save-completed.
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Placed after the catch, which swallows the exception, so the busy state is always
            // cleared.
            InProgress = false;
        }

        /// <summary>
        /// Builds a fresh ReturnStatusModel instead of editing RetStatus; the caller copies the
        /// fields it needs back onto its entry. The response starts as IsSuccess true with an empty
        /// outcome. So if an exception is thrown before the result fields are filled, it comes back
        /// as success with a null RespObj, and the caller then leaves the entry untouched.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // TransID comes from the current session's TxnID, not from the entry being
                // checked.
                ResStatusModel.TransID = this.GstSession.TxnID;
                // Only RefID is taken from RetStatus; GSTIN and the period come from the
                // parameters.
                var txnResp = await SharedAPI.GetReturnStatusAsync<Gstr9ReturnStatusJson>(ApiSession, "GSTR9", GSTIN, ReturnPeriod, RetStatus.RefID, this.LogUploadDownloadJson);
                var ststusCode = txnResp?.RespObj?.status_cd ?? "";
                // Adds the matching description from SharedLists when the code is listed. For
                // example, code "X" with name "Y" becomes "X-Y"; an unlisted code is kept as it
                // is.
                var statusdesc = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (statusdesc != null) ststusCode += @"-" + statusdesc;
                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = txnResp?.TxnOutcome ?? "";
                dbTxnResp.IsSuccess = txnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnResp.TxnOutcome;

                // Clears every table's error fields and resets every tab to black before this
                // response is applied. Without this, errors from an earlier check would remain on
                // tables the new report no longer names. MarkErrorInDataSource depends on this
                // reset, because its else branches only recolour tabs.
                Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorCode = "";
                Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorMessage = "";
                TabTable4.Foreground = System.Windows.Media.Brushes.Black;
                Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorCode = "";
                Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorMessage = "";
                TabTable5.Foreground = System.Windows.Media.Brushes.Black;
                Table6_DetailsOfItcAvailedDuringFY.ErrorCode = "";
                Table6_DetailsOfItcAvailedDuringFY.ErrorMessage = "";
                TabTable6.Foreground = System.Windows.Media.Brushes.Black;
                Table7_DetailsOfItcReversedAndIneligibleItc.ErrorCode = "";
                Table7_DetailsOfItcReversedAndIneligibleItc.ErrorMessage = "";
                TabTable7.Foreground = System.Windows.Media.Brushes.Black;
                Table8_OtherItcRelatedInfo.ErrorCode = "";
                Table8_OtherItcRelatedInfo.ErrorMessage = "";
                TabTable8.Foreground = System.Windows.Media.Brushes.Black;
                Table9_DetailsOfTaxPaid.ErrorCode = "";
                Table9_DetailsOfTaxPaid.ErrorMessage = "";
                TabTable9.Foreground = System.Windows.Media.Brushes.Black;
                Table10_PrevYearTranDeclaredInCurrentFY.ErrorCode = "";
                Table10_PrevYearTranDeclaredInCurrentFY.ErrorMessage = "";
                TabTable10.Foreground = System.Windows.Media.Brushes.Black;
                Table14_DifferentialTaxPaid.ErrorCode = "";
                Table14_DifferentialTaxPaid.ErrorMessage = "";
                TabTable14.Foreground = System.Windows.Media.Brushes.Black;
                Table15_OtherInfoDemandsAndRefunds.ErrorCode = "";
                Table15_OtherInfoDemandsAndRefunds.ErrorMessage = "";
                TabTable15.Foreground = System.Windows.Media.Brushes.Black;
                Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorCode = "";
                Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorMessage = "";
                TabTable16.Foreground = System.Windows.Media.Brushes.Black;
                TabTable17.Foreground = System.Windows.Media.Brushes.Black;
                TabTable18.Foreground = System.Windows.Media.Brushes.Black;
                // Tables 17 and 18 hold errors per row rather than per table, so each row is
                // cleared, and null rows are skipped.
                if (DataSource.Table17_HsnOutSupplySummary != null)
                {
                    foreach (Table17HsnOutSupplySummary item in this.DataSource.Table17_HsnOutSupplySummary)
                    {
                        if (item != null)
                        {
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                if (DataSource.Table18_HsnInSupplySummary != null)
                {
                    foreach (Table18HsnInSupplySummary item in this.DataSource.Table18_HsnInSupplySummary)
                    {
                        if (item != null)
                        {
                            item.ErrorCode = "";
                            item.ErrorMessage = "";
                        }
                    }
                }
                // With no error report, everything stays in the cleared, black state set above.
                if (txnResp.RespObj != null)
                {
                    if (txnResp.RespObj.error_report != null) MarkErrorInDataSource(txnResp.RespObj);
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, this.ProgressPanel);
            }
            return dbTxnResp;
        }

        /// <summary>
        /// For tables 4 to 16, copies a single error code and message onto the table and paints its
        /// tab red when the report names that table, or black when it does not. For tables 17 and
        /// 18, the errors are matched to individual rows. Exceptions are logged and swallowed, so
        /// any table after the failing step keeps its reset state.
        /// </summary>
        private void MarkErrorInDataSource(Gstr9ReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus == null) return;
                var err = ReturnStatus?.error_report;
                if (err?.table4 != null)
                {
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorCode = err.table4.error_cd;
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorMessage = err.table4.error_msg;
                    TabTable4.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    // Only the colour is set here; ErrorCode and ErrorMessage stay as cleared by
                    // GetReturnStatusDataAsync beforehand.
                    TabTable4.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table5 != null)
                {
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorCode = err.table5.error_cd;
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorMessage = err.table5.error_msg;
                    TabTable5.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable5.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table6 != null)
                {
                    Table6_DetailsOfItcAvailedDuringFY.ErrorCode = err.table6.error_cd;
                    Table6_DetailsOfItcAvailedDuringFY.ErrorMessage = err.table6.error_msg;
                    TabTable6.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable6.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table7 != null)
                {
                    Table7_DetailsOfItcReversedAndIneligibleItc.ErrorCode = err.table7.error_cd;
                    Table7_DetailsOfItcReversedAndIneligibleItc.ErrorMessage = err.table7.error_msg;
                    TabTable7.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable7.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table8 != null)
                {
                    Table8_OtherItcRelatedInfo.ErrorCode = err.table8.error_cd;
                    Table8_OtherItcRelatedInfo.ErrorMessage = err.table8.error_msg;
                    TabTable8.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable8.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table9 != null)
                {
                    Table9_DetailsOfTaxPaid.ErrorCode = err.table9.error_cd;
                    Table9_DetailsOfTaxPaid.ErrorMessage = err.table9.error_msg;
                    TabTable9.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable9.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table10 != null)
                {
                    Table10_PrevYearTranDeclaredInCurrentFY.ErrorCode = err.table10.error_cd;
                    Table10_PrevYearTranDeclaredInCurrentFY.ErrorMessage = err.table10.error_msg;
                    TabTable10.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable10.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table14 != null)
                {
                    Table14_DifferentialTaxPaid.ErrorCode = err.table14.error_cd;
                    Table14_DifferentialTaxPaid.ErrorMessage = err.table14.error_msg;
                    TabTable14.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable14.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table15 != null)
                {
                    Table15_OtherInfoDemandsAndRefunds.ErrorCode = err.table15.error_cd;
                    Table15_OtherInfoDemandsAndRefunds.ErrorMessage = err.table15.error_msg;
                    TabTable15.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable15.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table16 != null)
                {
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorCode = err.table16.error_cd;
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorMessage = err.table16.error_msg;
                    TabTable16.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable16.Foreground = System.Windows.Media.Brushes.Black;
                }
                //Table17
                if (err?.table17 != null)
                {
                    // A null items list is treated as empty, but the tab is still painted red
                    // because the table17 entry itself is present.
                    foreach (var hsnsum in (err?.table17?.items ?? new List<GSTR9Json.Table17.HsnSummaryOutSupply>()))
                    {
                        List<Table17HsnOutSupplySummary> dr = new List<Table17HsnOutSupplySummary>();
                        // Codes starting with "99" match rows on HSN and rate only; other codes
                        // must also match the unit of measure, with a null uqc compared as "". For
                        // example, hsn_sc "9983" with rt 18 marks every row where HsnSac is 9983
                        // and Rate is 18, whatever the unit.
                        if (!string.IsNullOrEmpty(hsnsum.hsn_sc) && hsnsum.hsn_sc.StartsWith("99"))
                            dr = DataSource.Table17_HsnOutSupplySummary.Where<Table17HsnOutSupplySummary>(x => x.HsnSac == hsnsum.hsn_sc && x.Rate == hsnsum.rt).ToList();
                        else
                            dr = DataSource.Table17_HsnOutSupplySummary.Where<Table17HsnOutSupplySummary>(x => x.HsnSac == hsnsum.hsn_sc && x.UnitOfMeasure == (hsnsum?.uqc ?? "") && x.Rate == hsnsum.rt).ToList();
                        if (dr != null)
                        {
                            // Every matching row receives the same error, and a report item that
                            // matches no rows marks nothing.
                            foreach (Table17HsnOutSupplySummary item in dr)
                            {
                                // A null error code or message is stored as an empty string.
                                item.ErrorCode = hsnsum?.error_cd ?? "";
                                item.ErrorMessage = hsnsum?.error_msg ?? "";
                            }
                        }
                    }
                    // Red is set whenever table17 appears in the report, even if no rows matched.
                    TabTable17.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable17.Foreground = System.Windows.Media.Brushes.Black;
                }
                if (err?.table18 != null)
                {
                    // Uses the same matching rules as table 17, applied to the inward-supply rows.
                    foreach (var hsnsum in (err?.table18?.items ?? new List<GSTR9Json.Table18.HsnSummaryInwardSupply>()))
                    {
                        List<Table18HsnInSupplySummary> dr = new List<Table18HsnInSupplySummary>();
                        if (!string.IsNullOrEmpty(hsnsum.hsn_sc) && hsnsum.hsn_sc.StartsWith("99"))
                            dr = DataSource.Table18_HsnInSupplySummary.Where<Table18HsnInSupplySummary>(x => x.HsnSac == hsnsum.hsn_sc && x.Rate == hsnsum.rt).ToList();
                        else
                            dr = DataSource.Table18_HsnInSupplySummary.Where<Table18HsnInSupplySummary>(x => x.HsnSac == hsnsum.hsn_sc && x.UnitOfMeasure == (hsnsum?.uqc ?? "") && x.Rate == hsnsum.rt).ToList();
                        if (dr != null)
                        {
                            foreach (Table18HsnInSupplySummary item in dr)
                            {
                                item.ErrorCode = hsnsum?.error_cd ?? "";
                                item.ErrorMessage = hsnsum?.error_msg ?? "";
                            }
                        }
                    }
                    // As with table 17, the tab turns red whenever the report lists table 18,
                    // whether or not any rows matched.
                    TabTable18.Foreground = System.Windows.Media.Brushes.Red;
                }
                else
                {
                    TabTable18.Foreground = System.Windows.Media.Brushes.Black;
                }

            }
            catch (Exception Error)
            {
                // Logged and not rethrown, so a failure here never reaches
                // GetReturnStatusDataAsync, whose return value is unaffected.
                Logger.Error(Error);
            }
        }
    }
}
