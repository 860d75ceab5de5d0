/*
 * Files the annual return and polls the status of filed returns for this user control. The file
 * button checks the license, signing inputs, summary agreement, filing state and nil-return
 * choice, asks the user to confirm, then calls FileGSTR9DetailsWithPayloadAsync. That method
 * downloads the saved records payload, splices offset liability and isnil into the raw JSON text,
 * and submits it with the chosen signature. The status button calls GetReturnStatusDataAsync for
 * each status row not yet flagged as checked, copies the results into the row, then raises events
 * around saving the rows. InProgress, ProgressPanel, DataSource and the signing fields are shared
 * across these paths.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        #region Event Handlers
        /// <summary>
        /// Passes the financial-year selection change on to FYChanged subscribers with the same
        /// sender and arguments.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// Passes the view-mode selection change on to ViewModeChanged subscribers with the same
        /// sender and arguments.
        /// </summary>
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }
        #endregion
        /// <summary>
        /// Runs its checks in order and stops at the first one that fails, showing a message;
        /// nothing is sent to the server until every check passes and the user answers Yes.
        /// </summary>
        private async void btnGSTR9Return_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // An OTP is required only when signing by EVC; other sign types skip this check.
            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }
            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }

            // A summary mismatch blocks filing unless the agree checkbox is ticked; the tab index
            // is reset to 0 before returning.
            if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == false)
            {
                MessageBox.Show("Saved Data and Download Data Summary is not Match. Kindly Check the Saved Data and Download Data Summary.", "File Return",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                selectedTabIndex = 0;
                return;
            }
            else if (ReturnStatus?.Contains("Return Filed") == true)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            else if (DataSource?.IsNil == null)
            {
                MessageBox.Show("Please select the Whether Return is Nil Return ?  (Yes or No) in Basic Details before filing the Return.");
                return;
            }
            try
            {
                // If the license check fails, the handler returns without its own message.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    return;
                }
                string msg = "";

                // The stronger warning is shown only when the summaries differ and the user has
                // ticked agreement anyway.
                if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == true)
                {
                    msg = "It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File " +
                        "Return  with Mismatch of Software Summary in Saved Data and Download Data?? once submitted, no modification will be allowed.";
                }
                else
                {
                    msg = "It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return?";
                }

                if (MessageBox.Show(msg, "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // InProgress is set only after the user confirms; it is cleared after the
                    // try/catch, so answering No, failing or succeeding all end with it false.
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";

                    var txnResp = await FileGSTR9DetailsWithPayloadAsync(GstSession, FilingPeriod);
                    // Subscribers get the response whether the filing succeeded or failed.
                    FileGstr9Completed?.Invoke(this, txnResp);

                    // ReturnAckNo and ReturnDate are overwritten even on failure, when the ack
                    // number is empty; the status changes to filed only when an ack number came
                    // back.
                    ReturnAckNo = txnResp.RefOrAckNo;
                    ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged to the progress panel and not rethrown, because an async void
                // handler has no caller to receive them.
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Downloads the saved records, adds offset and isnil data to the raw JSON when needed,
        /// then submits it for filing; a failed download is returned as a failed result without
        /// submitting.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR9DetailsWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string jsonSaveData = "";
            string offset = "";
            ProgressPanel.progressText = "Communicating with server...";
            var txnResp = await GSTR9API.GetGstr9DataSchedulePayloadAsync(ApiSession, "RECORDS", " Get GSTR9 Details",GSTIN, ReturnPeriod, LogUploadDownloadJson);
            if (txnResp.IsSuccess)
            {
                jsonSaveData = txnResp.ResponsePayload;
                GSTR9Json dJson = JsonConvert.DeserializeObject<GSTR9Json>(jsonSaveData);
                // Only the CGST and SGST payable columns are tested; a null liability list makes
                // the comparison false, so the offset block is skipped.
                if (DataSource.TaxPayableAndOffsetLiabilityDetails?.Where(x => x.CgstFeesPayable > 0 || x.CgstInterestPayable > 0 || x.CgstOtherPayable > 0
                    || x.CgstPenaltyPayable > 0 || x.CgstTaxPayable > 0 || x.CgstTotalPayable > 0
                    || x.SgstFeesPayable > 0 || x.SgstInterestPayable > 0 || x.SgstOtherPayable > 0 || x.SgstPenaltyPayable > 0 || x.SgstTaxPayable > 0
                    || x.SgstTotalPayable > 0
                    )?.Count() > 0)
                {
                    GSTR9Tools.AssignOffsetLiability(DataSource, dJson);
                    offset = JsonConvert.SerializeObject(dJson.offset, APITools.jsonSettings);
                    // Drops the payload's last character and appends the offset before a new
                    // closing brace; for example {"a":1} becomes {"a":1,"offset":{...}}.
                    jsonSaveData = jsonSaveData.Substring(0, jsonSaveData.Length - 1) + ",\"offset\":" + offset + "}";
                    // isnil is appended only if the downloaded payload had none.
                    if (String.IsNullOrEmpty(dJson.isnil))
                    {
                        jsonSaveData = jsonSaveData.Substring(0, jsonSaveData.Length - 1) + ",\"isnil\":\"" + DataSource?.IsNil + "\"}";
                    }
                    // Setting dJson.isnil here keeps the check below from appending isnil a second
                    // time.
                    if (String.IsNullOrEmpty(dJson.isnil))
                    {
                        dJson.isnil = DataSource?.IsNil ?? "N";
                    }
                }
                // Also covers payloads with no positive liability; a null IsNil is written as an
                // empty string, which the file button's nil-return check prevents.
                if (String.IsNullOrEmpty(dJson.isnil))
                {
                    jsonSaveData = jsonSaveData.Substring(0, jsonSaveData.Length - 1) + ",\"isnil\":\"" + DataSource?.IsNil + "\"}";
                }

                ProgressPanel.progressText = "Communicating with server...";
                var FR9Resp = await GSTR9API.FileGstr9WithPayloadAsync(ApiSession, ReturnPeriod, jsonSaveData, SignType, SignID, LogUploadDownloadJson, EVCOTP);
                return FR9Resp;

            }
            else
            {
                // Keeps the download's outcome text and an empty ack number, so the caller leaves
                // the return status unchanged.
                return new TxnRespWithRefAck() { IsSuccess = txnResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnResp.TxnOutcome };
            }
        }
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            // Clears the last action first, so after the loop it shows the outcome of the last row
            // queried.
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    // Rows with CheckedFlag 1 are skipped, so repeated clicks query only rows that
                    // are still pending or have failed.
                    foreach (var RetStatus in DataSourceReturnStatus.Where(x => x.CheckedFlag != 1))
                    {
                        var txnResp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        if (txnResp.IsSuccess)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // StatusCode here has the form code-description built by
                                // GetReturnStatusDataAsync, so this tests the first character of
                                // the server code.
                                if (txnResp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                RetStatus.StatusCode = txnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = txnResp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed query leaves the row unchecked so the next click retries
                            // it.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }
                // The events fire in order: status check completed, save begins, then save
                // completed after SaveReturnStatusData finishes; all carry null arguments.
                CheckReturnStatusCompleted?.Invoke(this, null);

                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                // A failure here, including in the save, is logged without the progress panel and
                // skips the remaining events.
                Logger.Error(ex);
            }
            InProgress = false;

        }
        /// <summary>
        /// Queries the server status for one status row, clears earlier error markers on every
        /// table and tab, and marks new errors from the error report.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as a success with an empty outcome; only an exception raised before RespObj
            // is set turns it into a failure.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };

            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                // A new record is built and the caller's row is not changed here; TransID comes
                // from the current session, not from the row.
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                ResStatusModel.TransID = GstSession.TxnID;

                // The lookup uses the row's RefID but the method's GSTIN and ReturnPeriod
                // arguments.
                var txnResp = await SharedAPI.GetReturnStatusAsync<Gstr9ReturnStatusJson>(ApiSession, "GSTR9", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

                var resObj = txnResp;
                string ststusCode = resObj?.RespObj?.status_cd ?? "";
                // A known code gets its list description added, so code X with description D
                // becomes X-D; an unknown or missing code is stored as it is.
                var statusDesc = (SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name)).FirstOrDefault();
                if (statusDesc != null)
                {
                    ststusCode = ststusCode + "-" + statusDesc;
                }

                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = resObj?.TxnOutcome ?? "";
                
                // RespObj is filled even when the API call failed; the status button reads it only
                // when IsSuccess is true.
                dbTxnResp.IsSuccess = txnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnResp.TxnOutcome;

                // Error markers and black tab colours are reset before any new errors are applied,
                // even when the query failed, so earlier errors do not linger.
                Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorCode = ""; Table4_DetailsOfAdvInOutDuringFyTaxPayable.ErrorMessage = "";
                TabTable4.Foreground = System.Windows.Media.Brushes.Black;
                Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorCode = ""; Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.ErrorMessage = "";
                TabTable5.Foreground = System.Windows.Media.Brushes.Black;
                Table6_DetailsOfItcAvailedDuringFY.ErrorCode = ""; Table6_DetailsOfItcAvailedDuringFY.ErrorMessage = "";
                TabTable6.Foreground = System.Windows.Media.Brushes.Black;
                Table7_DetailsOfItcReversedAndIneligibleItc.ErrorCode = ""; Table7_DetailsOfItcReversedAndIneligibleItc.ErrorMessage = "";
                TabTable7.Foreground = System.Windows.Media.Brushes.Black;
                Table8_OtherItcRelatedInfo.ErrorCode = ""; Table8_OtherItcRelatedInfo.ErrorMessage = "";
                TabTable8.Foreground = System.Windows.Media.Brushes.Black;
                Table9_DetailsOfTaxPaid.ErrorCode = ""; Table9_DetailsOfTaxPaid.ErrorMessage = "";
                TabTable9.Foreground = System.Windows.Media.Brushes.Black;
                Table10_PrevYearTranDeclaredInCurrentFY.ErrorCode = ""; Table10_PrevYearTranDeclaredInCurrentFY.ErrorMessage = "";
                TabTable10.Foreground = System.Windows.Media.Brushes.Black;
                Table14_DifferentialTaxPaid.ErrorCode = ""; Table14_DifferentialTaxPaid.ErrorMessage = "";
                TabTable14.Foreground = System.Windows.Media.Brushes.Black;
                Table15_OtherInfoDemandsAndRefunds.ErrorCode = ""; Table15_OtherInfoDemandsAndRefunds.ErrorMessage = "";
                TabTable15.Foreground = System.Windows.Media.Brushes.Black;
                Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorCode = ""; Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.ErrorMessage = "";
                TabTable16.Foreground = System.Windows.Media.Brushes.Black;
                TabTable17.Foreground = System.Windows.Media.Brushes.Black;
                TabTable18.Foreground = System.Windows.Media.Brushes.Black;

                // Tables 17 and 18 are row lists, so their errors are cleared row by row, skipping
                // null rows and null lists.
                if (DataSource.Table17_HsnOutSupplySummary != null)
                {
                    foreach(var gstr4IT3 in DataSource.Table17_HsnOutSupplySummary)
                    {
                        if (gstr4IT3 != null)
                        {
                            gstr4IT3.ErrorCode = ""; gstr4IT3.ErrorMessage = "";
                        }
                    }
                }

                if (DataSource.Table18_HsnInSupplySummary != null)
                {
                    foreach (var gstr4IT3 in DataSource.Table18_HsnInSupplySummary)
                    {
                        if (gstr4IT3 != null)
                        {
                            gstr4IT3.ErrorCode = ""; gstr4IT3.ErrorMessage = "";
                        }
                    }
                }

                // Errors are marked only when the server response carries an error report.
                if (resObj.RespObj != null && resObj.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(resObj.RespObj);
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                // If the exception comes after RespObj was assigned, the API's own success flag
                // and outcome are kept.
                if (dbTxnResp.RespObj == null)
                {
                    dbTxnResp.IsSuccess = false;
                    dbTxnResp.TxnOutcome = ex.Message;
                }
            }
            // An exception before the status record is built makes the result report IsSuccess
            // false with the exception message.
            return dbTxnResp;
        }
    }
}
