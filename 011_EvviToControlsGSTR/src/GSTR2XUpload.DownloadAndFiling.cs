/*
 * Downloads, freezes and files the GSTR2X return for this control. The download handler fetches
 * one period, or each month of the financial year up to the current month when Month is "00",
 * through GetGstr2xFullDataAsync. That method calls the TDS-TCS credit schedule API, records the
 * call through LogAPICallingLog into DsAPICallingLog, and builds a new Gstr2x object, which the
 * handler stores in place of the existing record and saves. The freeze handler submits through
 * FreezeGSTR2XAsync, adds a return-status row, checks status and saves. The file handler signs and
 * files through FileGSTR2XWithPayloadAsync, which fetches the data again to build its payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using System.Data.Entity;
using EvviTo.API;
using System.IO;
using System.Data;
using System.Collections.ObjectModel;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Globalization;
using System.IO.Compression;
using Syncfusion.XlsIO;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2XUpload.xaml
    /// </summary>
    public partial class GSTR2XUpload : ApiUCBase
    {
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves more than one button; only the button named btnAutoFillGSTR2X
            // switches on auto-fill, which later skips the SetUploadFlag call.
            ButtonAdv btn = sender as ButtonAdv;
            Boolean blnAutoFill = false;
            if (btn.Name == "btnAutoFillGSTR2X") { blnAutoFill = true; }
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // Both last-action texts are cleared first so the progress panel does not show the
            // outcome of an earlier action.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";

            try
            {
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                {
                    return;
                }
                // The log is created if missing and emptied, so the error check after the download
                // sees only the calls made in this run.
                if (DsAPICallingLog == null) { DsAPICallingLog = new ObservableCollection<APICallingLog>(); }
                DsAPICallingLog.Clear();
                if (Month == "00")
                {
                    ProgressPanel.apiLastAction = ""; InProgress = true;
                    // For an FY such as "2023-2024", Substring(0, 4) gives "2023" and Substring(5,
                    // 4) gives "2024", so the periods run from "042023" through "122023" and then
                    // "012024" to "032024", April to March in order.
                    String[] R1Periods = new string[12] { "04" + FY.Substring(0, 4), "05" + FY.Substring(0, 4),
                    "06" + FY.Substring(0, 4), "07" + FY.Substring(0, 4), "08" + FY.Substring(0, 4), "09" + FY.Substring(0, 4),
                    "10" + FY.Substring(0, 4), "11" + FY.Substring(0, 4), "12" + FY.Substring(0, 4),
                    "01" + FY.Substring(5, 4), "02" + FY.Substring(5, 4), "03" + FY.Substring(5, 4) };
                    foreach (String strFilingPeriod in R1Periods)
                    {
                        // "01" + "042023" parses as 1 April 2023; once a month starts after today
                        // the loop stops, because every later entry in the ordered array is also
                        // in the future.
                        if (DateTime.ParseExact("01" + strFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture) > DateTime.Now)
                        {
                            break;
                        }
                        // Month is moved to each period in turn while the loop runs and is set
                        // back to "00" after it.
                        Month = strFilingPeriod.Substring(0, 2);
                        await Task.Delay(20);
                        // A failed month does not end the loop; its outcome text only replaces
                        // apiLastAction and the next month is requested.
                        TxnRespWithObj<Gstr2x> allTxnResp = await GetGstr2xFullDataAsync(GstSession, GSTIN, strFilingPeriod, blnAutoFill);
                        ProgressPanel.apiLastAction = allTxnResp.TxnOutcome;
                        if (allTxnResp.IsSuccess)
                        {
                            allTxnResp.RespObj.ViewMode = ViewMode;
                            DownloadDataCompleted?.Invoke(this, allTxnResp);
                            ProgressPanel.apiLastAction = allTxnResp.TxnOutcome;
                            selectedTabIndex = 6;
                            if (allTxnResp.RespObj != null)
                            {
                                // Any stored row for the same client, period and view mode is
                                // removed before the new object is attached as Added, so the save
                                // replaces the record instead of adding a second one.
                                var dsGSTR = DatabaseContext.dbGstr2x.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == ViewMode).FirstOrDefault();
                                if (dsGSTR != null)
                                {
                                    DatabaseContext.dbGstr2x.Remove(dsGSTR);
                                }
                                // blnFormLoad stays true through the assignment and save and is
                                // only reset after the whole download, whether it succeeded or
                                // failed.
                                blnFormLoad = true;
                                DataSource = allTxnResp.RespObj;
                                MarkSchedulesWithData(DataSource);
                                DatabaseContext.Entry(DataSource).State = EntityState.Added; // for new record it should be added
                                if (blnAutoFill == false)
                                {
                                    // Only a manual download sets the upload flag; an auto-fill
                                    // run leaves it as it is.
                                    await SetUploadFlag(true, false);
                                }
                                // The save is wrapped in begin and completed events so listeners
                                // can react around it.
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR2XData();
                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                    Month = "00";
                }
                else
                {
                    ProgressPanel.apiLastAction = ""; InProgress = true;
                    // The single-period branch uses FilingPeriod directly and does the same
                    // replace-and-save steps as one pass of the yearly loop.
                    TxnRespWithObj<Gstr2x> allTxnResp = await GetGstr2xFullDataAsync(GstSession, GSTIN, FilingPeriod, blnAutoFill);
                    ProgressPanel.apiLastAction = allTxnResp.TxnOutcome;
                    if (allTxnResp.IsSuccess)
                    {
                        allTxnResp.RespObj.ViewMode = ViewMode;

                        DownloadDataCompleted?.Invoke(this, allTxnResp);
                        ProgressPanel.apiLastAction = allTxnResp.TxnOutcome;
                        selectedTabIndex = 6;
                        if (allTxnResp.RespObj != null)
                        {
                            var dsGSTR = DatabaseContext.dbGstr2x.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == ViewMode).FirstOrDefault();
                            if (dsGSTR != null)
                            {
                                DatabaseContext.dbGstr2x.Remove(dsGSTR);
                            }
                            blnFormLoad = true;
                            DataSource = allTxnResp.RespObj;
                            MarkSchedulesWithData(DataSource);
                            DatabaseContext.Entry(DataSource).State = EntityState.Added; // for new record it should be added
                            if (blnAutoFill == false)
                            {
                                await SetUploadFlag(true, false);
                            }
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR2XData();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                    }
                }
                // The trade name is reloaded only when no exception was thrown above.
                await LoadTradeName(this);
            }
            catch (System.Exception ex)
            {
                // Errors are logged, not shown, and control falls through to the resets below.
                Logger.Error(ex);
            }

            // These resets run after success, failure or a caught exception alike.
            blnFormLoad = false;
            InProgress = false;
            try
            {
                if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                {

                    // If any logged call was categorised as a GSP-GSTN error or another error, the
                    // log grid is grouped by category and tab index 8 is selected in place of tab
                    // index 6, so the failed schedules are shown.
                    if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        // Existing groupings are cleared first so the grid is grouped only by
                        // ResponseCategory.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        selectedTabIndex = 8;
                    }
                }
            }
            catch
            {
            }
        }
        public async Task<TxnRespWithObj<Gstr2x>> GetGstr2xFullDataAsync(APISession ApiSession, String GSTIN, String ReturnPeriod, Boolean blnAuto)
        {
            // The result starts as a failure with empty outcome text; only a successful API call
            // turns it into a success, so an exception returns this default.
            TxnRespWithObj<Gstr2x> allTxnResp = new TxnRespWithObj<Gstr2x>() { IsSuccess = false, TxnOutcome = "" };

            try
            {
                // The new object carries the period, GSTIN, client id and view mode, plus an empty
                // summary list, before any data is extracted into it.
                Gstr2x dsGetGstr2x = new Gstr2x();
                dsGetGstr2x.FilingPeriod = ReturnPeriod;
                dsGetGstr2x.GSTIN = GSTIN;
                dsGetGstr2x.ClientId = TaxPayerID;
                dsGetGstr2x.ViewMode = ViewMode;
                dsGetGstr2x.Gstr2xSummary = new ObservableCollection<GSTR2XSummary>();

               
                ProgressPanel.progressText = "Requesting  Data for " + ReturnPeriod + "...";

                {
                    // One request fetches the "Get TDS-TCS Credit" schedule; all four extractions
                    // below read from this single response.
                    TxnRespWithObj<EvviTo.JsonModels.GSTR2XJson> respTCS = await GSTR2XAPI.GetGstr2xDataScheduleAsync(ApiSession, "Get TDS-TCS Credit", GSTIN, ReturnPeriod, "", "", LogUploadDownloadJson, "");
                    try
                    {
                        // A failure while logging is swallowed so that it cannot stop the response
                        // from being processed.
                        LogAPICallingLog(respTCS, "Get TDS-TCS Credit");
                    }
                    catch
                    {
                    }
                    if (respTCS.IsSuccess)
                    {
                        
                        // TCS, TCS amendment, TDS and TDS amendment data are each copied from the
                        // same JSON into dsGetGstr2x.
                        GSTR2XTool.ExtractTCSFromJSon(respTCS.RespObj, dsGetGstr2x);
                        GSTR2XTool.ExtractTCSAFromJSon(respTCS.RespObj, dsGetGstr2x);
                        GSTR2XTool.ExtractTDSFromJSon(respTCS.RespObj, dsGetGstr2x);
                        GSTR2XTool.ExtractTDSAFromJSon(respTCS.RespObj, dsGetGstr2x);
                        // The summary list is created again after extraction and gets at most one
                        // row, added only when the response has a summary.
                        dsGetGstr2x.Gstr2xSummary = new ObservableCollection<GSTR2XSummary>();
                        if (respTCS.RespObj.summary != null)
                        {
                            GSTR2XSummary summary = new GSTR2XSummary();
                            summary.GSTIN = respTCS.RespObj.summary.gstin;
                            // The summary row takes its Gstr2xId from the current DataSource,
                            // since this method does not set an id on the new object.
                            summary.Gstr2xId = DataSource.Gstr2xId;
                            Gstr2XSummaryTool.ExtractSummaryFromJSon(respTCS.RespObj.summary, summary);
                            dsGetGstr2x.Gstr2xSummary.Add(summary);
                        }

                        allTxnResp.IsSuccess = true;
                        allTxnResp.RespObj = dsGetGstr2x;
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else
                    {
                        // On failure the API's own outcome text is passed back so the caller can
                        // show it.
                        allTxnResp.TxnOutcome = respTCS.TxnOutcome;
                    }


                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged to the progress panel and the default failed result is
                // returned.
                Logger.APIError(ex, ProgressPanel);
            }

            return allTxnResp;

        }


        /// <summary>
        /// Builds one log row per API call and sorts it into a category with an action hint for the
        /// download log grid.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<EvviTo.JsonModels.GSTR2XJson> txnResp, String ScheduleName)
        {
            try
            {
                APICallingLog log = new APICallingLog();
                // The success flag is stored as a byte, 1 for true and 0 for false.
                log.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                log.RetPeriod = FilingPeriod;
                log.ScheduleName = ScheduleName;
                log.ErrorCode = txnResp.ErrorCode;
                // The status code is stored as its number in text form.
                log.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                log.Response = txnResp.TxnOutcome;
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    // An error code containing "GSP" or "GEN5", or equal to "504", counts as a
                    // GSP-GSTN error; for example "504" gets that category and a hint to retry the
                    // schedule, while any other non-empty code is filed as Other-Error.
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        log.ResponseCategory = "GSP-GSTN-Error";
                        log.ActionRequired = "Try to download Schedule " + ScheduleName + " again or try after some time.";
                    }
                    else
                    {
                        log.ResponseCategory = "Other-Error";
                        log.ActionRequired = "For No record found can ignore as no records. For other error check it.";
                    }
                }
                // This check comes after the error check, so a successful response is marked
                // Success even when an error code was also returned; a failure with no error code
                // keeps no category.
                if (txnResp.IsSuccess)
                {
                    log.ResponseCategory = "Success";
                    log.ActionRequired = "No Action Required";
                }
                DsAPICallingLog.Add(log);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Freezes the return after checks made in order: licence, pending status checks, FY
        /// licence, already-filed status, then user confirmation.
        /// </summary>
        private async void btnProceedToFile_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Any status row whose CheckedFlag is not 1 blocks the freeze; with no status
                // list, the null comparison is false and the freeze goes on.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then freeze.");
                    return;
                }
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                {
                    return;
                }
                // The null-conditional compare treats a missing status as not filed.
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("You can not Freeze the Return because your Return Status is " + ReturnStatus);
                    return;
                }

                if (MessageBox.Show("Do you want to Freeze return? once submitted, no modification will be allowed.(API Charges will be applicable).", "Freeze Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // InProgress is set only after confirmation, so the early returns above leave
                    // nothing to reset.
                    ProgressPanel.apiLastAction = ""; InProgress = true;
                    var txnResp = await FreezeGSTR2XAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR2XDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Submitted";
                        // The new status row records the client, GSTIN, period, form name and the
                        // reference id from the response.
                        ReturnStatusModel stsModel = new ReturnStatusModel();
                        stsModel.ClientId = TaxPayerID;
                        stsModel.GSTIN = GSTIN;
                        stsModel.TransID = txnResp.TransactionID;
                        stsModel.FilingPeriod = FilingPeriod;
                        stsModel.FormName = "GSTR2X";
                        stsModel.RefID = txnResp.ReferenceID;
                        // This later assignment leaves TransID holding the session's TxnID instead
                        // of the response's transaction id.
                        stsModel.TransID = GstSession.TxnID;


                        DataSourceReturnStatus?.Add(stsModel);
                        // The status check runs straight after the new status row is added, when
                        // there is a list, so the new submission is included in the check.
                        btnCheckReturnStatus_Click(sender, e);
                        // The return status is saved before the GSTR2X data, each save wrapped in
                        // its own begin and completed events.
                        selectedTabIndex = 0;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR2XData();
                        SaveDataCompleted?.Invoke(sender, e);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            // Reached after success, cancellation or a caught exception, but not after the early
            // returns.
            InProgress = false;
        }

        /// <summary>
        /// Sends a SubmitGSTR body with the GSTIN and DataSource's period to the shared
        /// proceed-to-file API under the form name "GSTR2X" and returns its transaction and
        /// reference ids; it is virtual, so a subclass can replace how the submission is made.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> FreezeGSTR2XAsync(APISession ApiSesssion, String ReturnPeriod)
        {
            SubmitGSTR dsGSTR = new SubmitGSTR();
            dsGSTR.gstin = GSTIN;
            dsGSTR.ret_period = DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            TxnRespWithTransAndRefID res = await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "GSTR2X", FilingPeriod, dsGSTR, LogUploadDownloadJson);
            return res;
        }

        private async void btnGSTR2XReturn_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }

            // Any sign type needs SignID; the EVC sign type also needs an OTP, which is checked
            // first.
            if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
            {
                MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                return;
            }
            else if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }
            else if (ReturnStatus?.Contains("Return Filed") == true)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }
            try
            {
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion) == false)
                {
                    return;
                }
                if (MessageBox.Show("It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return? (API Charges will be applicable)", "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    // The ack number and date are taken from the response whether or not filing
                    // succeeded, but the status becomes read-only only when a non-empty ack number
                    // came back.
                    TxnRespWithRefAck filResp = await FileGSTR2XWithPayloadAsync(GstSession, FilingPeriod);
                    FileGstr2xDataCompleted?.Invoke(this,filResp);
                    ReturnAckNo = filResp.RefOrAckNo;
                    // The return date is today's local date in dd/MM/yyyy form, not a date read
                    // from the response.
                    ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");
                    if (!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = filResp.TxnOutcome;
                }
            }
            catch (System.Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Fetches the current GSTR2X data, serialises its summary with Newtonsoft.Json as the
        /// filing payload, then files with the control's sign type, sign id and EVC OTP.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR2XWithPayloadAsync(APISession ApiSession, String ReturnPeriod)
        {
            String strResponsePayload = "";
            ProgressPanel.progressText = "Communicating with server...";
            TxnRespWithObj<EvviTo.JsonModels.GSTR2XJson> txnSubResp = await GSTR2XAPI.GetGstr2xDataScheduleAsync(ApiSession, "Get GSTR2X Data", GSTIN, ReturnPeriod, "", "", LogUploadDownloadJson, "");
            if (txnSubResp.IsSuccess)
            {
                if (txnSubResp.RespObj != null && txnSubResp.RespObj.summary != null)
                {
                    // Without a summary the payload stays an empty string and is still sent for
                    // filing.
                    strResponsePayload = Newtonsoft.Json.JsonConvert.SerializeObject(txnSubResp.RespObj.summary);
                }
                ProgressPanel.progressText = "Communicating with server...";
                TxnRespWithRefAck resp = await GSTR2XAPI.FileGstr2xWithPayloadAsync(ApiSession, ReturnPeriod, strResponsePayload, SignType, SignID, EVCOTP, LogUploadDownloadJson);
                return resp;
            }
            // Reached only when the fetch failed, so IsSuccess is false here and the fetch's
            // outcome text is returned with an empty ack number, without any filing call.
            return new TxnRespWithRefAck() { IsSuccess = txnSubResp.IsSuccess, RefOrAckNo = "", TxnOutcome = txnSubResp.TxnOutcome };
        }
    }
    
}
