/*
 * Downloads GSTR-4A auto-filled data from the API for the schedules the user ticks, stores it
 * locally, and reports how each schedule call went. The drop-down handler asks for confirmation
 * and gathers the schedule codes. It then calls GetGSTR4AFullDataAsync once for a single month, or
 * once per quarter when Month is "00". That method requests B2B, B2BA, CDNR, CDNRA and TDS in this
 * order, records each response through LogAPICallingLog into DsAPICallingLog, and merges the
 * parsed rows into one GSTR4A. Back in the handler, the stored "Auto Filled Data" record is
 * replaced, with schedules that were not requested carried over from it. Month,
 * lstAutoFillSchedules, DsAPICallingLog and DataSource are shared across these steps.
 */
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using System;
using EvviTo.Core;
using EvviTo.JsonModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using GenerateUDIN;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Form for GSTR-4A Upload.
    /// </summary>
    public partial class GSTR4AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when the schedule drop-down closes and performs the whole download-and-store cycle.
        /// Errors in the main part are logged and do not skip the cleanup below, which resets
        /// InProgress and may group the call log when any call failed.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // The download is billed, so nothing is reset or requested unless the user answers
                // Yes.
                var Result = MessageBox.Show("Do you want to download the data? (API Charges will be applicable)", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (Result == MessageBoxResult.Yes)
                {
                    // A new list is built on each run, so the schedules ticked last time do not
                    // carry over.
                    lstAutoFillSchedules = new List<string>();
                    // The log collection is created on first use and cleared here, so the error
                    // check at the end only sees calls made during this run.
                    if (DsAPICallingLog == null)
                    {
                        DsAPICallingLog = new System.Collections.ObjectModel.ObservableCollection<APICallingLog>();
                    }
                    DsAPICallingLog.Clear();
                    // The sender must be a DropDownButtonAdv whose content is a CheckListBox, or
                    // the cast yields null and the loop throws into the outer catch. The text of
                    // each ticked item must match the codes "B2B", "B2BA", "CDNR", "CDNRA" or
                    // "TDS" that the download method checks for.
                    var x = ((sender as DropDownButtonAdv).Content) as CheckListBox;
                    foreach (CheckListBoxItem y in x.SelectedItems)
                    {
                        lstAutoFillSchedules.Add(y.Content.ToString());
                    };
                    // The previous outcome is cleared before InProgress is set, so a stale message
                    // does not show while the new calls run.
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    TxnRespWithObj<GSTR4A> apiTxnResp;
                    // "00" selects quarterly mode, where the four quarter-end periods of the
                    // financial year are fetched and stored one after another.
                    if (Month == "00")
                    {
                        docTopPanel.IsEnabled = false;
                        // Each period is month plus four-digit year, taken from FY by position:
                        // characters 0-3 give the year for June, September and December, and
                        // characters 5-8 give the year for March. For an FY of the form AAAA-BBBB
                        // this gives 06AAAA, 09AAAA, 12AAAA and 03BBBB, so FY must be at least
                        // nine characters long.
                        var fieldPeriods = new[]
                            {
                           "06" + FY.Substring(0,4) ,
                           "09" + FY.Substring(0, 4) ,
                           "12" + FY.Substring(0, 4) ,
                           "03" + FY.Substring(5, 4)
                                    };
                        foreach (var strFilingPeriod in fieldPeriods)
                        {

                            // Month is overwritten with each quarter's month before the call.
                            // It is set back to "00" after the loop, so the next download by
                            // this control still runs in quarterly mode.
                            Month = strFilingPeriod.Substring(0, 2);
                            // Awaiting a short delay gives the UI thread a moment between quarters
                            // before the next series of API calls begins.
                            await Task.Delay(20);
                            // The quarter's own period string is passed, not FilingPeriod. Because
                            // Month holds the quarter's month during this call, the download
                            // method builds its per-schedule success or failure text instead of
                            // its "00" message.
                            TxnRespWithObj<GSTR4A> apiTxnResp1 = await GetGSTR4AFullDataAsync(GstSession, GSTIN, strFilingPeriod, lstAutoFillSchedules);
                            apiTxnResp = apiTxnResp1;
                            ProgressPanel.apiLastAction = apiTxnResp.TxnOutcome;
                            // A failed quarter is not saved, but AutoFillCompleted is still raised
                            // for it below, and the loop goes on to the next quarter.
                            if (apiTxnResp.IsSuccess)
                            {
                                // The record is tagged so that the lookup below, and the next
                                // download, find it as the auto-filled copy for this client and
                                // period.
                                apiTxnResp.RespObj.ViewMode = "Auto Filled Data";
                                // As a standard process we are checking the local database for the complete GSTR-4A
                                // if found then we are replacing the existing record with the new objects.
                                // When user is not working with the GSTR-4A without saving, we are following this process.
                                // Removing old record and inserting new record.
                                // User will get the working record which he has not saved causion for lose of data.
                                var gstr4aOld = await DatabaseContext.dbGstr4A.FirstOrDefaultAsync(
                                    s => s.ClientId == TaxPayerID && s.FilingPeriod == strFilingPeriod && s.ViewMode == "Auto Filled Data");
                                // When an earlier auto-filled record exists for this quarter, its
                                // data for schedules not chosen this time is kept by moving those
                                // rows onto the new record.
                                if (gstr4aOld != null)
                                {
                                    if (apiTxnResp.RespObj is not null)
                                    {
                                        // B2B rows come from the old record only when B2B was not
                                        // requested. Gstr4AId is set to 0 on each row before the
                                        // row is added to the new record's collection. For
                                        // example, if only B2B and TDS were ticked, the old B2BA,
                                        // CDNR and CDNRA rows are copied across and the freshly
                                        // downloaded B2B and TDS rows are kept.
                                        if (!lstAutoFillSchedules.Contains("B2B") && gstr4aOld.B2B != null)
                                        {
                                            apiTxnResp.RespObj.B2B = new ObservableCollection<GSTR4A.B2b>();
                                            foreach (var records in gstr4aOld.B2B)
                                            {
                                                records.Gstr4AId = 0;
                                                apiTxnResp.RespObj.B2B.Add(records);
                                            }
                                        }
                                        // The B2BA amendments are carried over from the old record
                                        // in the same way as B2B.
                                        if (!lstAutoFillSchedules.Contains("B2BA") && gstr4aOld.B2BA != null)
                                        {
                                            apiTxnResp.RespObj.B2BA = new ObservableCollection<GSTR4A.B2ba>();
                                            foreach (var records in gstr4aOld.B2BA)
                                            {
                                                records.Gstr4AId = 0;
                                                apiTxnResp.RespObj.B2BA.Add(records);
                                            }
                                        }
                                        // Credit and debit note rows (CDNR) are carried over the
                                        // same way when they were not requested.
                                        if (!lstAutoFillSchedules.Contains("CDNR") && gstr4aOld.CDNR != null)
                                        {
                                            apiTxnResp.RespObj.CDNR = new ObservableCollection<GSTR4A.Cdnr>();
                                            foreach (var records in gstr4aOld.CDNR)
                                            {
                                                records.Gstr4AId = 0;
                                                apiTxnResp.RespObj.CDNR.Add(records);
                                            }
                                        }
                                        // CDNRA amendment rows are carried over when they were not
                                        // requested.
                                        if (!lstAutoFillSchedules.Contains("CDNRA") && gstr4aOld.CDNRA != null)
                                        {
                                            apiTxnResp.RespObj.CDNRA = new ObservableCollection<GSTR4A.Cdnra>();
                                            foreach (var records in gstr4aOld.CDNRA)
                                            {
                                                records.Gstr4AId = 0;
                                                apiTxnResp.RespObj.CDNRA.Add(records);
                                            }
                                        }
                                        // TDS rows are carried over when they were not requested,
                                        // after which every unrequested schedule has its old data.
                                        if (!lstAutoFillSchedules.Contains("TDS") && gstr4aOld.TDS != null)
                                        {
                                            apiTxnResp.RespObj.TDS = new ObservableCollection<GSTR4A.Tds>();
                                            foreach (var records in gstr4aOld.TDS)
                                            {
                                                records.Gstr4AId = 0;
                                                apiTxnResp.RespObj.TDS.Add(records);
                                            }
                                        }
                                        // The old record is marked for deletion only after its
                                        // rows have been copied. The delete and the insert of the
                                        // new record are then written by the same save.
                                        DatabaseContext.dbGstr4A.Remove(gstr4aOld);
                                    }
                                    if (apiTxnResp.RespObj != null)
                                    {
                                        // Return this data now
                                        DataSource = apiTxnResp.RespObj;
                                        // Marking the new graph as Added makes the save insert it
                                        // as a fresh record rather than try to update an existing
                                        // one.
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        // SaveDataBegin is raised before SaveGSTR4AData so that
                                        // listeners can react before the write starts.
                                        SaveDataBegin?.Invoke(this, null);
                                        await SaveGSTR4AData();
                                    }
                                    // When an old record existed, SaveDataCompleted is raised here
                                    // and raised again after the if/else below.
                                    SaveDataCompleted?.Invoke(this, null);
                                }
                                else
                                {
                                    if (apiTxnResp.RespObj != null)
                                    {
                                        DataSource = apiTxnResp.RespObj;
                                        DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                        // Without an earlier record, the new data is written with
                                        // a plain SaveChangesAsync, and SaveDataBegin and
                                        // SaveGSTR4AData are not used.
                                        await DatabaseContext.SaveChangesAsync();
                                    }
                                }
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            // Raised once per quarter with that quarter's response, whether it
                            // succeeded or not.
                            AutoFillCompleted?.Invoke(this, apiTxnResp);
                        }
                        Month = "00";
                    }
                    else
                    {

                        // Monthly mode makes a single call using the control's FilingPeriod.
                        TxnRespWithObj<GSTR4A> apiTxnResp1 = await GetGSTR4AFullDataAsync(GstSession, GSTIN, FilingPeriod, lstAutoFillSchedules);
                        apiTxnResp = apiTxnResp1;
                        ProgressPanel.apiLastAction = apiTxnResp.TxnOutcome;
                        if (apiTxnResp.IsSuccess)
                        {
                            apiTxnResp.RespObj.ViewMode = "Auto Filled Data";
                            // Listeners get the downloaded data before it is merged with stored
                            // data and saved.
                            DownloadDataCompleted?.Invoke(this, apiTxnResp);
                            ProgressPanel.apiLastAction = apiTxnResp.TxnOutcome;
                            // As a standard process we are checking the local database for the complete GSTR-4A
                            // if found then we are replacing the existing record with the new objects.
                            // When user is not working with the GSTR-4A without saving, we are following this process.
                            // Removing old record and inserting new record.
                            // User will get the working record which he has not saved casuion for lose of data.
                            List<GSTR4A> lstGstr4A = await DatabaseContext.dbGstr4A.Where(
                                s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Auto Filled Data").OrderByDescending(x => x.Gstr4AId)
                                .ToListAsync();
                            // Every stored auto-filled record for the period is loaded, newest
                            // first by Gstr4AId. The newest one is used as the source of the
                            // schedules that are carried over.
                            if (lstGstr4A != null)
                            {
                                var gstr4aOld = lstGstr4A.FirstOrDefault();
                                // Carrying rows over and removing old records only happens when
                                // both a new response object and a stored record exist. With no
                                // stored record, the new data is inserted as it is.
                                if (apiTxnResp.RespObj != null && gstr4aOld != null)
                                {
                                    //Copy the schedules those are not requested from Database
                                    if (!lstAutoFillSchedules.Contains("B2B") && gstr4aOld.B2B != null)
                                    {
                                        apiTxnResp.RespObj.B2B = new ObservableCollection<GSTR4A.B2b>();
                                        foreach (var records in gstr4aOld.B2B)
                                        {
                                            records.Gstr4AId = 0;
                                            apiTxnResp.RespObj.B2B.Add(records);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("B2BA") && gstr4aOld.B2BA != null)
                                    {
                                        apiTxnResp.RespObj.B2BA = new ObservableCollection<GSTR4A.B2ba>();
                                        foreach (var records in gstr4aOld.B2BA)
                                        {
                                            records.Gstr4AId = 0;
                                            apiTxnResp.RespObj.B2BA.Add(records);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("CDNR") && gstr4aOld.CDNR != null)
                                    {
                                        apiTxnResp.RespObj.CDNR = new ObservableCollection<GSTR4A.Cdnr>();
                                        foreach (var records in gstr4aOld.CDNR)
                                        {
                                            records.Gstr4AId = 0;
                                            apiTxnResp.RespObj.CDNR.Add(records);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("CDNRA") && gstr4aOld.CDNRA != null)
                                    {
                                        apiTxnResp.RespObj.CDNRA = new ObservableCollection<GSTR4A.Cdnra>();
                                        foreach (var records in gstr4aOld.CDNRA)
                                        {
                                            records.Gstr4AId = 0;
                                            apiTxnResp.RespObj.CDNRA.Add(records);
                                        }
                                    }
                                    if (!lstAutoFillSchedules.Contains("TDS") && gstr4aOld.TDS != null)
                                    {
                                        apiTxnResp.RespObj.TDS = new ObservableCollection<GSTR4A.Tds>();
                                        foreach (var records in gstr4aOld.TDS)
                                        {
                                            records.Gstr4AId = 0;
                                            apiTxnResp.RespObj.TDS.Add(records);
                                        }
                                    }
                                    // When several auto-filled records exist for the period, all
                                    // of them are removed, including the newest one the rows were
                                    // copied from. Afterwards only the record inserted below
                                    // remains.
                                    if (lstGstr4A.Count > 1)
                                    {
                                        DatabaseContext.dbGstr4A.RemoveRange(lstGstr4A);
                                    }
                                    else
                                    {
                                        DatabaseContext.dbGstr4A.Remove(gstr4aOld);
                                    }
                                }
                                // The merged record replaces DataSource and is inserted and saved
                                // through SaveGSTR4AData, the same path the quarterly branch
                                // takes.
                                if (apiTxnResp.RespObj != null)
                                {
                                    // Return this data now
                                    DataSource = apiTxnResp.RespObj;
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR4AData();
                                    // LoadTotal runs only after the save has finished, so the
                                    // totals are worked out from the data just stored.
                                    LoadTotal(this);
                                }
                                SaveDataCompleted?.Invoke(this, null);
                            }
                            else
                            {
                                // This path inserts the new record without merging anything from
                                // earlier records.
                                if (apiTxnResp.RespObj != null)
                                {
                                    // Return this data now
                                    DataSource = apiTxnResp.RespObj;
                                    DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                    SaveDataBegin?.Invoke(this, null);
                                    await SaveGSTR4AData();
                                    SaveDataCompleted?.Invoke(this, null);
                                    LoadTotal(this);
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception during download or save is logged to the progress panel. Execution
                // then continues to the cleanup below, so InProgress is still reset.
                Logger.DBError(ex, ProgressPanel);
            }

            // InProgress is cleared here on every path, whether the user answered No, the run
            // succeeded, or an exception was thrown.
            InProgress = false;
            try
            {
                // The grid is regrouped only when at least one call in this run was put in one of
                // the two error categories that LogAPICallingLog assigns.
                if (DsAPICallingLog is not null && DsAPICallingLog.Count()>0)
                {
                    if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0
                  || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                    {
                        // Old grouping is removed first so that ResponseCategory ends up the only
                        // group column, with groups expanded and visible.
                        sfDownloadLog.GroupColumnDescriptions.Clear();
                        sfDownloadLog.IsGroupDropAreaExpanded = true;

                        sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription()
                        { ColumnName = "ResponseCategory" });
                        sfDownloadLog.AutoExpandGroups = true;
                        // Selects tab index 6 so the grouped log is shown to the user after a
                        // failed call.
                        selectedTabIndex = 6;
                    }
                }
            }
            catch
            {

            }
        }
       
        /// <summary>
        /// Fetches the requested schedules one by one and parses each successful one into a single
        /// GSTR4A tagged with the period, GSTIN, ViewMode and client. IsSuccess starts true and is
        /// set false by any failed schedule. Each failure appends "NAME (outcome), " to TxnOutcome,
        /// and this text is rewritten into a summary at the end.
        /// </summary>
        public async Task<TxnRespWithObj<GSTR4A>> GetGSTR4AFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, List<string> lstActionList)
        {
            TxnRespWithObj<GSTR4A> allTxnResp = new TxnRespWithObj<GSTR4A>() { IsSuccess = true, TxnOutcome = "" };
            bool blnSuccess = false;
            try
            {

                string TokenOutcomes = "";
                string SuccessSchedule = "";
                TxnRespWithObj<GSTR4AJson> TxnResp = new TxnRespWithObj<GSTR4AJson>();
                GSTR4A dsGetGSTR4A = new GSTR4A();
                dsGetGSTR4A.FilingPeriod = ReturnPeriod;
                dsGetGSTR4A.GSTIN = GSTIN;
                // ViewMode comes from the control here. The drop-down handler later overwrites it
                // with "Auto Filled Data" on a successful response.
                dsGetGSTR4A.ViewMode = ViewMode;
                dsGetGSTR4A.ClientId = TaxPayerID;

                #region Download B2B

                // Each schedule block runs only when its code is in the list. An empty list makes
                // no API calls and returns an empty object marked successful.
                if (lstActionList.Contains("B2B"))
                {
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    TxnResp = await GSTR4AAPI.GetGstr4ADataScheduleAsync(ApiSession, "B2B", "GSTR4A - Get B2B", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);

                    try
                    {
                        // Logging is wrapped in its own try/catch, so a failure while logging
                        // never stops the download.
                        LogAPICallingLog(TxnResp, "B2B");
                    }
                    catch
                    {
                    }

                    // A successful response whose outcome mentions a token counts as success for
                    // this schedule, but no data is parsed from it. Its text is collected in
                    // TokenOutcomes instead.
                    if (TxnResp.IsSuccess && (TxnResp?.TxnOutcome?.ToUpper() ?? "").Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2B :" + TxnResp.TxnOutcome;
                        SuccessSchedule += "B2B, ";
                    }
                    else if (TxnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4ATool.ExtractB2bFromJSon(TxnResp.RespObj, dsGetGSTR4A);
                        SuccessSchedule += "B2B, ";
                    }
                    else
                    {
                        // An outcome starting with "Cancelled" stops all remaining schedules at
                        // once. The result then carries only that outcome and no RespObj, and the
                        // handler skips saving because IsSuccess is false.
                        if ((TxnResp?.TxnOutcome ?? "").Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = TxnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("B2B ({0}), ", TxnResp.TxnOutcome);
                    }
                    // "TaxPayers Token Expired" also stops the remaining schedules. The result is
                    // returned as built so far, without RespObj, whether this call succeeded or
                    // not.
                    if (!String.IsNullOrEmpty(TxnResp.TxnOutcome))
                    {
                        if (TxnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }

                }
                #endregion


                #region Download B2BA

                // B2BA follows the same steps as B2B: log the call, then handle a token response,
                // a success, a cancellation or an expired token.
                if (lstActionList.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    TxnResp = await GSTR4AAPI.GetGstr4ADataScheduleAsync(ApiSession, "B2BA", "GSTR4A - Get B2BA", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);

                    try
                    {
                        LogAPICallingLog(TxnResp, "B2BA");
                    }
                    catch
                    {
                    }

                    if (TxnResp.IsSuccess && TxnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2BA :" + TxnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";
                    }
                    else if (TxnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4ATool.ExtractB2baFromJSon(TxnResp.RespObj, dsGetGSTR4A);
                        SuccessSchedule += "B2BA, ";
                    }
                    else
                    {
                        if (TxnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = TxnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("B2BA ({0}), ", TxnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(TxnResp.TxnOutcome))
                    {
                        if (TxnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }

                }
                #endregion

                #region Download CDNR

                // CDNR is requested next, with the same checks for token, success, cancellation
                // and expiry.
                if (lstActionList.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Requesting CDNR Data...";
                    TxnResp = await GSTR4AAPI.GetGstr4ADataScheduleAsync(ApiSession, "CDNR", "GSTR4A - Get CDNR", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);

                    try
                    {
                        LogAPICallingLog(TxnResp, "CDNR");
                    }
                    catch
                    {

                    }

                    if (TxnResp.IsSuccess && TxnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nCDNR :" + TxnResp.TxnOutcome;
                        SuccessSchedule += "CDNR, ";
                    }
                    else if (TxnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4ATool.ExtractCdnrFromJSon(TxnResp.RespObj, dsGetGSTR4A);
                        SuccessSchedule += "CDNR, ";
                    }
                    else
                    {
                        if (TxnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = TxnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("CDNR ({0}), ", TxnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(TxnResp.TxnOutcome))
                    {
                        if (TxnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }
                #endregion

                #region Download CDNRA

                // CDNRA uses the same handling and is parsed into the same GSTR4A object.
                if (lstActionList.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Requesting CDNRA Data...";
                    TxnResp = await GSTR4AAPI.GetGstr4ADataScheduleAsync(ApiSession, "CDNRA", "GSTR4A - Get CDNRA", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);

                    try
                    {
                        LogAPICallingLog(TxnResp, "CDNRA");
                    }
                    catch
                    {
                    }

                    if (TxnResp.IsSuccess && TxnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nCDNRA :" + TxnResp.TxnOutcome;
                        SuccessSchedule += "CDNRA, ";
                    }
                    else if (TxnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4ATool.ExtractCdnraFromJSon(TxnResp.RespObj, dsGetGSTR4A);
                        SuccessSchedule += "CDNRA, ";
                    }
                    else
                    {
                        if (TxnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = TxnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("CDNRA ({0}), ", TxnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(TxnResp.TxnOutcome))
                    {
                        if (TxnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }
                #endregion


                #region Download TDS

                // TDS is the last schedule requested. Its parsed rows are added to the shared
                // object like the others.
                if (lstActionList.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Requesting TDS Data...";

                    TxnResp = await GSTR4AAPI.GetGstr4ADataScheduleAsync(ApiSession, "TDS", "GSTR4A - Get TDS ", GSTIN, ReturnPeriod, "", LogUploadDownloadJson);

                    try
                    {
                        LogAPICallingLog(TxnResp, "TDS");
                    }
                    catch
                    {
                    }

                    if (TxnResp.IsSuccess && TxnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nTDS :" + TxnResp.TxnOutcome;
                        SuccessSchedule += "TDS, ";
                    }
                    else if (TxnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4ATool.ExtractTdsFromJson(TxnResp.RespObj, dsGetGSTR4A);
                        SuccessSchedule += "TDS, ";
                    }
                    else
                    {
                        if (TxnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = TxnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("TDS ({0}), ", TxnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(TxnResp.TxnOutcome))
                    {
                        if (TxnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }


                }
                #endregion

                // RespObj is set only when every requested schedule ran without an early return,
                // so the handler gets a merged object.
                allTxnResp.RespObj = dsGetGSTR4A;

                // When Month is not "00", TxnOutcome is rewritten into a readable summary of which
                // schedules worked and which failed.
                if (Month != "00")
                {
                    if (!allTxnResp.IsSuccess)
                    {
                        string strFailedSchedules = allTxnResp.TxnOutcome;
                        // The trailing ", " left by the last failure is removed. For example, "B2B
                        // (X), TDS (Y), " becomes "B2B (X), TDS (Y)".
                        strFailedSchedules = strFailedSchedules.Substring(0, strFailedSchedules.Length - 2);
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + strFailedSchedules;
                        // If at least one schedule succeeded, IsSuccess is set back to true so the
                        // handler still stores the partial data. For example, with SuccessSchedule
                        // "B2BA, CDNR, " the message starts "Download Successful for B2BA, CDNR
                        // and Download Failed for Schedules: ...".
                        if (blnSuccess)
                        {
                            allTxnResp.IsSuccess = true;
                            if (SuccessSchedule.Length > 0)
                            {
                                SuccessSchedule = SuccessSchedule.Substring(0, SuccessSchedule.Length - 2);
                            }
                            allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule + " and Download Failed for Schedules: " + strFailedSchedules + ". Check the Activity Logs";
                        }
                        else
                        {
                            allTxnResp.TxnOutcome = "Download Failed for Schedules: " + strFailedSchedules;
                        }
                    }
                    else
                    {
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                }
                else
                {
                    // Only reached when Month is "00" at the time of the call. During the
                    // handler's quarterly loop Month holds the quarter's month, so that loop gets
                    // the per-schedule summary instead.
                    if (Month == "00")
                    {
                        allTxnResp.TxnOutcome = "Download All Data Successful.";
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception returns whatever state had been built so far, marked as
                // unsuccessful with the exception message.
                Logger.DBError(ex, ProgressPanel);
                // An exception returns whatever was built so far, marked unsuccessful with the
                // exception message. RespObj is null unless the exception happened after it was
                // set.
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;
        }
        /// <summary>
        /// Adds one APICallingLog entry for a schedule call to DsAPICallingLog. The entry is
        /// categorised by error code: a code containing "GSP" or "GEN5", or equal to "504", is a
        /// GSP-GSTN-Error; any other non-empty code is an Other-Error. A successful response is
        /// categorised as Success whatever its code, and a failure with no code gets no category.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<GSTR4AJson> txnResp, string ScheduleName)
        {
            try
            {
                var objLog = new APICallingLog();
                // Convert.ToByte of a bool stores 1 for success and 0 for failure.
                objLog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                // The entry records the control's FilingPeriod, not the period passed to the
                // download call.
                objLog.RetPeriod = FilingPeriod;
                objLog.ScheduleName = ScheduleName;
                objLog.ErrorCode = txnResp.ErrorCode;
                // The REST status is converted to its 16-bit numeric value and stored as text.
                objLog.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                objLog.Response = txnResp.TxnOutcome;
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        objLog.ResponseCategory = "GSP-GSTN-Error";
                        objLog.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        objLog.ResponseCategory = "Other-Error";
                        objLog.ActionRequired = "For No record found ignore it as no records present. For other error check it.";
                    }
                }
                // This check comes after the error-code checks so that a successful call is always
                // logged as Success, even if it also carries an error code.
                if (txnResp.IsSuccess)
                {
                    objLog.ResponseCategory = "Success";
                    objLog.ActionRequired = "No Action Required";
                }

                // DsAPICallingLog must already exist, as the drop-down handler creates it. If it
                // is null, the exception is swallowed and the entry is lost.
                DsAPICallingLog.Add(objLog);
            }
            catch
            {

            }

        }

        /// <summary>
        /// When the tab at index 0 is selected, the summary is reloaded. SummaryLoadCallNo is
        /// incremented before each load starts. Any exception is logged and not passed on.
        /// </summary>
        private async void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl mainTab = (TabControl)sender;
                if (mainTab.SelectedIndex == 0)
                {
                    SummaryLoadCallNo += 1;
                    await LoadSummary();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
