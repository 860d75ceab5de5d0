/*
 * Uploads and downloads GSTR-7 data for the TDS and TDSA schedules, which the user picks from
 * dropdown check lists. For an upload, the handler saves the grid data and checks the licence and
 * return status. It then fills lstUploadSchedules and sets _DataSource, and UplaodDataAsync builds
 * a GSTR7Json through GSTR7Tools and sends it with GSTR7API.SaveGstr7Async. After that,
 * SetUploadFlag marks the rows and the return status is recorded, saved and checked again. For a
 * download, GetGstr7FullDataAsync requests each selected schedule, logs every call into
 * DsAPICallingLog and gathers the results into a new GSTR7; the download handler then merges in
 * the schedules that were not downloaded from the stored record, replaces that record and saves.
 * All of these methods share DataSource, the schedule lists, DatabaseContext, ProgressPanel and
 * InProgress.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR7Upload : ApiUCBase
    {
        #region General UI Events

        /// <summary>
        /// Runs when the upload dropdown closes: it saves first, stops on a missing licence or a
        /// filed or submitted return, then uploads the checked schedules and refreshes flags,
        /// return status and saved data.
        /// </summary>
        async private void btnUploadGSTR7_DropDownClosed(object sender, RoutedEventArgs e)
        {
            // Saving before any check means pending grid edits are written even when the licence
            // or status check below ends the upload.
            SaveDataBegin?.Invoke(sender, e);
            await SaveGSTR7Data();
            SaveDataCompleted?.Invoke(sender, e);

            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                return;

            // A null ReturnStatus counts as neither filed nor submitted, so the upload continues.
            if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("You can not upload data now because your Return Status is " + ReturnStatus ?? "");
                return;
            }

            try
            {
                // The dropdown content is taken as a CheckListBox, and each checked item's text
                // ("TDS", "TDSA") becomes a schedule name; if the cast yields null, the resulting
                // exception is logged by the catch below.
                var checkList = (sender as DropDownButtonAdv).Content as CheckListBox;
                if (checkList.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for uploading Invoice Data");
                    return;
                }

                // A new list on every run, so schedules checked in an earlier run do not carry
                // over into UplaodDataAsync or SetUploadFlag.
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem item in checkList.SelectedItems)
                {
                    lstUploadSchedules.Add(item.Content.ToString());
                }

                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    ProgressPanel.progressText = "Uploading Json for Upload...";
                    // UplaodDataAsync reads the filing period and rows from _DataSource, so it
                    // must point at the current DataSource before the call.
                    _DataSource = DataSource;
                    TxnRespWithTransAndRefID txnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    var LastResponse = txnResp.TxnOutcome;
                    await Task.Delay(50);

                    if (txnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, txnResp);
                        ReturnStatus = "Data Uploaded";
                        await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess);
                        // TransID is assigned twice; the later value from GstSession.TxnID is the
                        // one stored, while RefID comes from the upload response.
                        ReturnStatusModel dsReturnStatus = new ReturnStatusModel();
                        dsReturnStatus.ClientId = TaxPayerID;
                        dsReturnStatus.GSTIN = GSTIN;
                        dsReturnStatus.TransID = txnResp.TransactionID;
                        dsReturnStatus.FilingPeriod = FilingPeriod;
                        dsReturnStatus.FormName = "GSTR7";
                        dsReturnStatus.RefID = txnResp.ReferenceID;
                        dsReturnStatus.TransID = GstSession.TxnID;
                        // The new status row is added only when DataSourceReturnStatus exists.
                        DataSourceReturnStatus?.Add(dsReturnStatus);
                    }
                    else
                    {
                        // With IsSuccess false, rows not already marked "U" get a blank flag and
                        // cleared errors, so they stay eligible for the next upload.
                        await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess);
                    }
                    selectedTabIndex = 0;
                    // The return status is saved before the GSTR7 data is saved again, and both
                    // are saved before the status check runs.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
                    SaveDataCompleted?.Invoke(sender, e);
                    btnCheckReturnStatus_Click(sender, e);
                    ProgressPanel.apiLastAction = string.Format("Upload Response : {0}, Return Status Response: {1}", LastResponse, ProgressPanel.apiLastAction);
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // Reached after the upload, after a "No" answer and after a logged exception; the
            // early returns above exit before InProgress is ever set.
            InProgress = false;
        }
        /// <summary>
        /// Works on each schedule named in lstSchedule: for every row whose ctlUploadFlag is not
        /// "U", it clears the error code, message and validation flags, then sets the flag to "U"
        /// on success or blank on failure. Rows already "U" and schedules not listed are left
        /// alone. For example, TDS rows flagged "U", "", "" become "U", "U", "U" after a success
        /// and stay "U", "", "" after a failure. Exceptions are logged, not rethrown.
        /// </summary>
        async private Task SetUploadFlag(List<string> lstSchedule, bool IsSuccess)
        {
            try
            {

                // This 100 ms delay is the only await; the loops after it run synchronously on the
                // caller's context.
                await Task.Delay(100);
                if (lstSchedule.Contains("TDS"))
                {
                    if (DataSource?.Tds != null)
                    {
                        foreach (GSTR7.TDS Tds in DataSource?.Tds)
                        {
                            if (Tds.ctlUploadFlag != "U")
                            {
                                Tds.ErrorCode = "";
                                Tds.ErrorMessage = "";
                                Tds.CGSTAmtValidationFlag = 0;
                                Tds.GSTINValidationFlag = 0;
                                Tds.AmountDeductedValidationFlag = 0;
                                Tds.IGSTAmtValidationFlag = 0;
                                Tds.SGSTAmtValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    Tds.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Tds.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
                // TDSA rows carry the extra original GSTIN, amount and month validation flags,
                // which are also reset here.
                if (lstSchedule.Contains("TDSA"))
                {
                    if (DataSource?.Tdsa != null)
                    {
                        foreach (GSTR7.TDSA Tdsa in DataSource?.Tdsa)
                        {
                            if (Tdsa.ctlUploadFlag != "U")
                            {
                                Tdsa.ErrorCode = "";
                                Tdsa.ErrorMessage = "";
                                Tdsa.CGSTAmtValidationFlag = 0;
                                Tdsa.GSTINValidationFlag = 0;
                                Tdsa.OriginalGSTINValidationFlag = 0;
                                Tdsa.OriginalAmountDeductedValidationFlag = 0;
                                Tdsa.OriginalmonthValidationFlag = 0;
                                Tdsa.AmountDeductedValidationFlag = 0;
                                Tdsa.IGSTAmtValidationFlag = 0;
                                Tdsa.SGSTAmtValidationFlag = 0;
                                if (!IsSuccess)
                                {
                                    Tdsa.ctlUploadFlag = "";
                                }
                                else
                                {
                                    Tdsa.ctlUploadFlag = "U";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Blanks ctlUploadFlag on every row of the listed schedules, whatever its current value,
        /// and leaves error fields and validation flags untouched.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                if (lstSchedule.Contains("TDS"))
                {
                    if (DataSource?.Tds != null)
                    {
                        foreach (GSTR7.TDS Tds in DataSource?.Tds)
                        {
                            Tds.ctlUploadFlag = "";
                        }
                    }
                }
                if (lstSchedule.Contains("TDSA"))
                {
                    if (DataSource?.Tdsa != null)
                    {
                        foreach (GSTR7.TDSA Tdsa in DataSource?.Tdsa)
                        {
                            Tdsa.ctlUploadFlag = "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs when the download dropdown closes: it downloads the checked schedules, merges them
        /// with the stored "Download Data" record, saves the result as a new record and shows the
        /// call log when any call failed.
        /// </summary>
        async private void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;

                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The log is created if needed and then emptied, so the log grid and the error
                    // check at the end reflect only this download's calls added by
                    // LogAPICallingLog.
                    if (DsAPICallingLog == null)
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();

                    DsAPICallingLog.Clear();

                    lstDownloadSchedules = new List<string>();
                    // An empty selection is not rejected: GetGstr7FullDataAsync then requests
                    // nothing and succeeds with an empty GSTR7, and both schedules are copied back
                    // from the stored record below.
                    var checkList = (sender as DropDownButtonAdv).Content as CheckListBox;
                    foreach (CheckListBoxItem item in checkList.SelectedItems)
                    {
                        lstDownloadSchedules.Add(item.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await GetGstr7FullDataAsync(GstSession, GSTIN, FilingPeriod, "", lstDownloadSchedules);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // Setting ViewMode to "Download Data" makes the new record match the query
                        // below, which finds the one stored for this client and filing period.
                        txnResp.RespObj.ViewMode = "Download Data";
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        var dsRet = await DatabaseContext.dbGSTR7.Where(r => r.ClientId == TaxPayerID && r.FilingPeriod == FilingPeriod && r.ViewMode == "Download Data").FirstOrDefaultAsync();
                        if (dsRet != null)
                        {
                            if (txnResp.RespObj != null)
                            {
                                // ITC and cash balance rows come from the current DataSource;
                                // Gstr7Id is reset to 0 so they no longer refer to the record that
                                // is removed below.
                                if (DataSource?.ItcCashBalDetails?.Count > 0)
                                {
                                    txnResp.RespObj.ItcCashBalDetails = new ObservableCollection<GSTR7.ITCCashBalanceDetails>();
                                    foreach (var itc in DataSource?.ItcCashBalDetails)
                                    {
                                        itc.Gstr7Id = 0;
                                        txnResp.RespObj.ItcCashBalDetails.Add(itc);
                                    }
                                }
                                // Schedules that were not downloaded keep their stored rows; e.g.
                                // with only TDS checked, TDS comes from the portal and TDSA is
                                // copied from dsRet.
                                if (!lstDownloadSchedules.Contains("TDS"))
                                {
                                    if (dsRet.Tds != null)
                                    {
                                        txnResp.RespObj.Tds = new ObservableCollection<GSTR7.TDS>();
                                        foreach (var Tds in dsRet.Tds)
                                        {
                                            Tds.Gstr7Id = 0;
                                            txnResp.RespObj.Tds.Add(Tds);
                                        }
                                    }
                                }
                                if (!lstDownloadSchedules.Contains("TDSA"))
                                {
                                    if (dsRet.Tdsa != null)
                                    {
                                        txnResp.RespObj.Tdsa = new ObservableCollection<GSTR7.TDSA>();
                                        foreach (var Tdsa in dsRet.Tdsa)
                                        {
                                            Tdsa.Gstr7Id = 0;
                                            txnResp.RespObj.Tdsa.Add(Tdsa);
                                        }
                                    }
                                }
                                // The removal stays pending in DatabaseContext together with the
                                // Added state set below, and SaveGSTR7Data writes them in the same
                                // step.
                                DatabaseContext.dbGSTR7.Remove(dsRet);
                            }

                            if (txnResp.RespObj != null)
                            {
                                DataSource = txnResp.RespObj;
                                // Downloaded rows are marked "U" with their errors cleared; rows
                                // copied from dsRet for unchecked schedules keep their existing
                                // flags.
                                await SetUploadFlag(lstDownloadSchedules, true);
                                DatabaseContext.Entry<GSTR7>(DataSource).State = System.Data.Entity.EntityState.Added;

                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR7Data();
                            }
                            // SaveDataCompleted fires here even when RespObj is null and
                            // SaveDataBegin was not raised.
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else
                        {
                            // With no stored record, the downloaded data is simply added and
                            // saved, with no merge.
                            if (txnResp.RespObj != null)
                            {
                                DataSource = txnResp.RespObj;
                                await SetUploadFlag(lstDownloadSchedules, true);
                                DatabaseContext.Entry<GSTR7>(DataSource).State = System.Data.Entity.EntityState.Added;
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR7Data();
                                SaveDataCompleted?.Invoke(this, null);
                            }
                        }
                    }
                }

                // Runs whether or not the user confirmed the download, but is skipped when an
                // exception occurred above.
                await LoadNameFromMaster(this);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
            try
            {
                // If any logged call is a GSP-GSTN-Error or an Other-Error, the log grid is
                // grouped by ResponseCategory and tab 7 is selected; errors in this step are
                // swallowed.
                if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                {
                    if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;
                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        selectedTabIndex = 7;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Downloads the checked schedules in the same way but tags the result "Reconcilation
        /// Data", raises GetActionRequiredDataCompleted and replaces DataSource without merging or
        /// saving. DsAPICallingLog is not cleared here, so new log entries are added to the old
        /// ones.
        /// </summary>
        async private void btnGSTR7LateReturn_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;

                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    lstDownloadLateReturnSchedules = new List<string>();
                    var checkList = (sender as DropDownButtonAdv).Content as CheckListBox;
                    foreach (CheckListBoxItem item in checkList.SelectedItems)
                    {
                        lstDownloadLateReturnSchedules.Add(item.Content.ToString());
                    }
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await GetGstr7FullDataAsync(GstSession, GSTIN, FilingPeriod, "", lstDownloadLateReturnSchedules);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        txnResp.RespObj.ViewMode = "Reconcilation Data";
                        GetActionRequiredDataCompleted?.Invoke(this, txnResp);
                        DataSource = txnResp.RespObj;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }
        #endregion
        #region API Call Methods
        /// <summary>
        /// This method generates json  and uploads the Invoice data to the GST Portal
        /// </summary>
        /// <returns>Job status to indicate success or failure</returns>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            // The JSON starts with only gstin and fp; each selected schedule adds its section
            // through GSTR7Tools, and TransactionFound becomes true once a section is non-null.
            GSTR7Json jGSTR7 = new GSTR7Json();
            bool TransactionFound = false;
            try
            {
                jGSTR7.gstin = GSTIN;

                // A null _DataSource throws here, and the catch turns that into a failed response
                // whose TxnOutcome starts with "Error - ".
                jGSTR7.fp = this._DataSource.FilingPeriod;

                if (lstUploadSchedules.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for TDS..";
                    await Task.Delay(100);
                    // JSON generation runs on a worker thread through Task.Run, while the progress
                    // text is set on the calling thread before it.
                    await Task.Run(() => GSTR7Tools.AssignTDStoJson(_DataSource, jGSTR7));
                    if (jGSTR7.tds != null)
                        TransactionFound = true;
                }
                if (lstUploadSchedules.Contains("TDSA"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for TDSA..";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR7Tools.AssignTDSAtoJson(_DataSource, jGSTR7));
                    if (jGSTR7.tdsa != null)
                        TransactionFound = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            // TransactionFound stays false when neither schedule produced JSON. The user can still
            // choose to send an empty (Nil) upload. A JSON generation error stops the upload above.
            if (!TransactionFound)
            {
                // Answering Yes sends the JSON with only gstin and fp, i.e. a Nil upload;
                // answering No returns a failed response without contacting the server.
                if (MessageBox.Show("No Transaction found for upload in selected schedules. Do you want to upload with Nil i.e. No Transaction?" + Environment.NewLine + "Note: Records with Software Upload Flag  blank will be uploaded. Records already marked as uploaded will not be consider for upload. ",
                        "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "No Transaction found for upload in selected schedule." };
                }
            }
            ProgressPanel.progressText = "Communicating with server...";
            // The request uses the GstSession and FilingPeriod members; exceptions from this call
            // are not caught here and reach the caller's handler.
            var txnResp = await GSTR7API.SaveGstr7Async(GstSession, FilingPeriod, jGSTR7, LogUploadDownloadJson);
            return txnResp;
        }
        /// <summary>
        /// This method downloads the selected schedules from the GST Portal
        /// </summary>
        public async Task<TxnRespWithObj<GSTR7>> GetGstr7FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, string ActionRequired, List<string> lstActionList)
        {
            // The combined result starts as successful with an empty outcome. Each failed schedule
            // sets IsSuccess to false and appends "NAME, " to TxnOutcome, and blnSuccess records
            // whether any schedule succeeded.
            TxnRespWithObj<GSTR7> allTxnResp = new TxnRespWithObj<GSTR7>() { IsSuccess = true, TxnOutcome = "" };
            bool blnSuccess = false;
            try
            {
                var TokenOutcomes = "";
                var SuccessSchedule = "";
                // ViewMode here comes from the control's property; the download handlers overwrite
                // it on the returned object.
                GSTR7 dsGetGstr7 = new GSTR7();
                dsGetGstr7.FilingPeriod = ReturnPeriod;
                dsGetGstr7.GSTIN = GSTIN;
                dsGetGstr7.ViewMode = ViewMode;
                dsGetGstr7.ClientId = TaxPayerID;

                if (lstActionList.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Requesting TDS Data...";
                    // The schedule response is logged before it is examined; an exception while
                    // logging is swallowed, so the download goes on.
                    var txnResp = await GSTR7API.GetGstr7DataScheduleAsync(ApiSession, "TDS", "Get TDS Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "TDS");
                    }
                    catch
                    { }
                    // A successful response whose outcome mentions a token counts as a success,
                    // but no rows are extracted; only its text is gathered in TokenOutcomes.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nTDS :" + txnResp.TxnOutcome;
                        SuccessSchedule += "TDS, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR7Tools.ExtractTDSDetailsFromJSon(txnResp.RespObj, dsGetGstr7);
                        SuccessSchedule += "TDS, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "TDS, ";
                    }
                    // An expired taxpayer token ends the download at once: RespObj is never set,
                    // and TxnOutcome may still hold the raw "TDS, " suffix.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }
                }

                if (lstActionList.Contains("TDSA"))
                {
                    ProgressPanel.progressText = "Requesting TDSA Data...";
                    var txnResp = await GSTR7API.GetGstr7DataScheduleAsync(ApiSession, "TDSA", "Get TDSA Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "TDSA");
                    }
                    catch
                    { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nTDSA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "TDSA, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR7Tools.ExtractTDSADetailsFromJSon(txnResp.RespObj, dsGetGstr7);
                        SuccessSchedule += "TDSA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += "TDSA, ";
                    }
                    // The same expired-token check after TDSA also returns before RespObj is set.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                    {
                        return allTxnResp;
                    }

                }
                // The result is attached whether or not any schedule succeeded.
                allTxnResp.RespObj = dsGetGstr7;

                if (allTxnResp.IsSuccess)
                {
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    var str = allTxnResp.TxnOutcome;
                    // Removes the trailing ", " left by the appends; e.g. "TDS, TDSA, " becomes
                    // "TDS, TDSA".
                    str = str.Substring(0, str.Length - 2);

                    // A partial failure is reported as success. For example, TDS succeeds and TDSA
                    // fails, which gives "Download Successful for TDS and Download Failed for
                    // Schedules: TDSA. Check the Activity Logs".
                    if (blnSuccess)
                    {
                        allTxnResp.IsSuccess = true;
                        allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + str + ". Check the Activity Logs";
                    }
                    else
                    {
                        // When every requested schedule failed, IsSuccess stays false and the
                        // outcome lists the failed schedules, e.g. "Get / Download Failed for
                        // Schedules: TDS, TDSA".
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + str;
                    }
                }
            }
            catch (Exception ex)
            {
                // An unexpected exception turns the whole result into a failure that carries the
                // exception message.
                Logger.DBError(ex, ProgressPanel);
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;
        }

        /// <summary>
        /// Adds one row to DsAPICallingLog for a schedule call. A non-empty error code that
        /// contains "GSP" or "GEN5", or equals "504", is a GSP-GSTN-Error with retry advice; any
        /// other code is an Other-Error. A successful call is then marked Success regardless of its
        /// code, and a failure with an empty code leaves the category unset.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<GSTR7Json> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog dsAPILog = new APICallingLog();
                dsAPILog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                dsAPILog.RetPeriod = FilingPeriod;
                dsAPILog.ScheduleName = ScheduleName;
                dsAPILog.ErrorCode = txnResp.ErrorCode;
                // The status code is stored as the text of its Int16 value, e.g. "200".
                dsAPILog.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                dsAPILog.Response = txnResp.TxnOutcome;
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        dsAPILog.ResponseCategory = "GSP-GSTN-Error";
                        dsAPILog.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        dsAPILog.ResponseCategory = "Other-Error";
                        dsAPILog.ActionRequired = "For No record found make sure you have record to upload otherwise ignore it. For other error check it.";
                    }
                }
            
                // Applied after the error classification, so Success overrides any category set
                // from an error code.
                if (txnResp.IsSuccess)
                {
                    dsAPILog.ResponseCategory = "Success";
                    dsAPILog.ActionRequired = "No Action Required";
                }
                // DsAPICallingLog must already exist; if this add throws, the catch swallows it
                // and the entry is lost.
                DsAPICallingLog.Add(dsAPILog);
            }
            catch { }

        }
        #endregion

        /// <summary>
        /// Any validated row in a schedule grid marks the form as changed; nothing in this file
        /// resets the flag.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
    }
}
