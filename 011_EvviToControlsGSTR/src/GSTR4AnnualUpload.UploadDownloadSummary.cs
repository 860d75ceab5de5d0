/*
 * Downloads GSTR4 annual schedules from the API, merges them with the stored copy, builds and
 * checks the upload JSON, and fills the summary grid. DownloadData_DropDownClosed drives a
 * download: it collects the ticked schedule names and passes them to GetGSTR4AnnualFullDataAsync.
 * It then copies every schedule that was not ticked from the newest stored "Download Data" row,
 * removes the stored rows, and saves the merged object as a new row. UplaodDataAsync turns
 * _DataSource into JSON for the names in lstUploadSchedules and checks it against the schema,
 * showing schema errors on failure and sending only valid JSON. LoadSummary pairs each schedule's
 * saved totals with its downloaded totals whenever tab 0 is selected.
 */
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when the schedule drop-down closes and asks for confirmation first. InProgress is
        /// cleared after the try block, so it is reset on success, on a logged exception, and when
        /// the user answers No.
        /// </summary>
        private async void DownloadData_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // A fresh list for each download keeps earlier selections out. The same list
                    // later decides which stored schedules are kept and is handed to
                    // SetUploadFlag.
                    lstDownloadSchedules = new List<string>();
                    // The sender must be a DropDownButtonAdv whose Content is a CheckListBox;
                    // otherwise the next lines throw a NullReferenceException, which the catch
                    // below logs.
                    DropDownButtonAdv dropDown = sender as DropDownButtonAdv;
                    CheckListBox checkListBox = dropDown.Content as CheckListBox;
                    foreach (CheckListBoxItem i in checkListBox.SelectedItems)
                    {
                        // The item text must match exactly the names tested below and in
                        // GetGSTR4AnnualFullDataAsync, such as "Inward Outward Supply" or "B2BOR
                        // and B2BR".
                        lstDownloadSchedules.Add(i.Content.ToString());
                    }
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    var txnResp = await GetGSTR4AnnualFullDataAsync(GstSession, GSTIN, FilingPeriod, "",lstDownloadSchedules);
                    // The outcome text is shown whether or not the download succeeded.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // This tag lets the query below, and LoadSummary's download query, find
                        // the row once it is saved.
                        txnResp.RespObj.ViewMode = "Download Data";
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        // Sorting newest first by Gstr4AnnualId makes FirstOrDefault below pick
                        // the most recent stored download for this client and period.
                        var DataSource = await DatabaseContext.dbGstr4Annual.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == "Download Data").OrderByDescending(x => x.Gstr4AnnualId).ToListAsync();
                        if (DataSource != null)
                        {
                            // When no earlier download is stored, data is null: nothing is merged
                            // or removed, and the new object is saved as it came back.
                            var data = DataSource.FirstOrDefault();
                            if (txnResp.RespObj != null && data != null)
                            {
                                // No ticked schedule guards these two collections. Whenever the
                                // old row holds them, they replace whatever the response object
                                // had.
                                if (data.ItcCashBalDetails != null)
                                {
                                    txnResp.RespObj.ItcCashBalDetails = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.ItcCashBalanceDetails>();
                                    foreach (var item in data.ItcCashBalDetails)
                                    {
                                        // The key is zeroed so the moved child row no longer
                                        // points at the old parent, which is removed further down.
                                        item.Gstr4AnnualId = 0;
                                        txnResp.RespObj.ItcCashBalDetails.Add(item);
                                    }
                                }
                                if (data.Gstr4Summary != null)
                                {
                                    txnResp.RespObj.Gstr4Summary = new System.Collections.ObjectModel.ObservableCollection<GSTR4AnnualReturnSummary>();
                                    foreach (var item in data.Gstr4Summary)
                                    {
                                        item.Gstr4AnnualId = 0;
                                        txnResp.RespObj.Gstr4Summary.Add(item);
                                    }
                                }

                                // Supply lists come from the old row only when "Inward Outward
                                // Supply" was not ticked. For example, ticking only "CMP08 and
                                // TDSTCS Summary" keeps the old B2BOR, B2BR, B2BUR, IMPS,
                                // OutSupply and InSupply rows.
                                if (!lstDownloadSchedules.Contains("Inward Outward Supply"))
                                {
                                    if (!lstDownloadSchedules.Contains("B2BOR and B2BR") && data.B2BOR != null)
                                    {
                                        // The B2BOR and B2BR lists are taken from the old row only
                                        // when "B2BOR and B2BR" was not ticked either, so they never
                                        // replace what that call just extracted.
                                        txnResp.RespObj.B2BOR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2borInvoices>();
                                        foreach (var item in data.B2BOR)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.B2BOR.Add(item);
                                        }
                                    }
                                    if (!lstDownloadSchedules.Contains("B2BOR and B2BR") && data.B2BR != null)
                                    {
                                        txnResp.RespObj.B2BR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2brInvoices>();
                                        foreach (var item in data.B2BR)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.B2BR.Add(item);
                                        }
                                    }
                                    // Skipped only when the ticked list holds the exact text
                                    // "B2BUR".
                                    if (!lstDownloadSchedules.Contains("B2BUR") && data.B2BUR != null)
                                    {
                                        txnResp.RespObj.B2BUR = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.B2burInvoices>();
                                        foreach (var item in data.B2BUR)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.B2BUR.Add(item);
                                        }
                                    }
                                    // Imps, OutSupply and InSupply depend on nothing but "Inward
                                    // Outward Supply" being unticked.
                                    if (data.Imps != null)
                                    {
                                        txnResp.RespObj.Imps = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.ImpsInvoices>();
                                        foreach (var item in data.Imps)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.Imps.Add(item);
                                        }
                                    }
                                    if (data.OutSupply != null)
                                    {
                                        txnResp.RespObj.OutSupply = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.OutwardSupply>();
                                        foreach (var item in data.OutSupply)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.OutSupply.Add(item);
                                        }
                                    }
                                    if (data.InSupply != null)
                                    {
                                        txnResp.RespObj.InSupply = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.InwardSupply>();
                                        foreach (var item in data.InSupply)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.InSupply.Add(item);
                                        }
                                    }
                                }
                                // The CMP08 and TDS/TCS summaries are kept from the old row unless
                                // their own schedule was ticked.
                                if (!lstDownloadSchedules.Contains("CMP08 and TDSTCS Summary"))
                                {
                                    if (data.Cmp08SummaryData != null)
                                    {
                                        txnResp.RespObj.Cmp08SummaryData = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.CMP08Summary>();
                                        foreach (var item in data.Cmp08SummaryData)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.Cmp08SummaryData.Add(item);
                                        }
                                    }
                                    if (data.TdsTcsSummaryData != null)
                                    {
                                        txnResp.RespObj.TdsTcsSummaryData = new System.Collections.ObjectModel.ObservableCollection<GSTR4Annual.TDSTCSSummary>();
                                        foreach (var item in data.TdsTcsSummaryData)
                                        {
                                            item.Gstr4AnnualId = 0;
                                            txnResp.RespObj.TdsTcsSummaryData.Add(item);
                                        }
                                    }
                                }
                                // When several stored downloads exist they are all removed,
                                // otherwise just the one. After the save, the new row is the only
                                // download left for this client and period. Remove only marks
                                // entities in the context; nothing is written until a save runs.
                                if (DataSource.Count > 1)
                                {
                                    DatabaseContext.dbGstr4Annual.RemoveRange(DataSource);
                                }
                                else
                                {
                                    DatabaseContext.dbGstr4Annual.Remove(data);
                                }
                            }
                            if (txnResp.RespObj != null)
                            {
                                // Set through the property, so the control now works on the merged
                                // object.
                                this.DataSource = txnResp.RespObj;
                                await SetUploadFlag(lstDownloadSchedules, true, false);
                                // The merged object is marked as a new row, so the save inserts it
                                // instead of updating the removed one.
                                DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                                // The order matters: listeners hear SaveDataBegin, then the save
                                // runs, then the data is reloaded from the database.
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR4AnnualData();
                                await LoadGSTR4AnnualData();
                            }
                            // Raised even when the response carried no object.
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else if (txnResp.RespObj != null)
                        {
                            this.DataSource = txnResp.RespObj;
                            await SetUploadFlag(lstDownloadSchedules, true, false);
                            DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR4AnnualData();
                        SaveDataCompleted?.Invoke(this, null);
                        await LoadGSTR4AnnualData();

                    }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a database error during the merge or save, is logged to
                // the progress panel instead of surfacing.
                Logger.DBError(ex, this.ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds the GSTR4 annual JSON from _DataSource, checks it against the "GSTR4Annual"
        /// schema, and sends it only when valid. Every failure comes back as a response with
        /// IsSuccess false rather than as an exception.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string FillingPeriod)
        {
            JsonModels.GSTR4AnnualJson jGSTR4Annual = new JsonModels.GSTR4AnnualJson();
            try
            {
                // GSTIN is read without a null check, so a missing _DataSource throws here and the
                // catch below returns an error response.
                jGSTR4Annual.gstin = _DataSource.GSTIN;
                jGSTR4Annual.isnil = _DataSource?.IsNil ?? "";
                jGSTR4Annual.isreset = _DataSource?.IsReset ?? "";
                // The cast drops any fraction, so a turnover of 1234567.89 is sent as 1234567. A
                // null turnover becomes 0.
                jGSTR4Annual.agg_turnover = (int)(_DataSource?.AggregateTurnover ?? 0);
                // fp takes the control's FilingPeriod; the FillingPeriod argument is only passed
                // to the save call at the end.
                jGSTR4Annual.fp = FilingPeriod;
                // Each schedule is added only when its exact name is in lstUploadSchedules. The
                // short delay lets the progress text paint before the work moves to the thread
                // pool. Each Task.Run is awaited before the next begins, so only one task writes
                // to jGSTR4Annual at a time.
                if (lstUploadSchedules.Contains("B2BOR"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2BOR...";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR4AnnualTool.AssignB2BORtoJson(_DataSource, jGSTR4Annual));
                }
                if (lstUploadSchedules.Contains("B2BR"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2BR...";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR4AnnualTool.AssignB2BRtoJson(_DataSource, jGSTR4Annual));
                }
                if (lstUploadSchedules.Contains("B2BUR"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for B2BUR...";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR4AnnualTool.AssignB2BURtoJson(_DataSource, jGSTR4Annual));
                }
                if (lstUploadSchedules.Contains("IMPS"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for ExportWithPayment...";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR4AnnualTool.AssignIMPStoJson(_DataSource, jGSTR4Annual));
                }
                if (lstUploadSchedules.Contains("OUTSUPPLY"))
                {
                    ProgressPanel.progressText = "Checking and Generating Json for OutwardSupply...";
                    await Task.Delay(100);
                    await Task.Run(() => GSTR4AnnualTool.AssignOutSupplytoJson(_DataSource, jGSTR4Annual));
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged and the upload stops, so incomplete data is never sent.
                Logger.Error(ex);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            ProgressPanel.progressText = "Communicating with server...";
            // The same indented string is both validated and, on failure, written to the log file.
            // The API call later receives the object, not this string.
            string strJson = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR4Annual, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettingsWithDoubleConverter);
            var jsonValidateResp = Shared.ValidateJson("GSTR4Annual", strJson);

            // Old schema errors are cleared before each check, so the error grid only shows the
            // current attempt.
            if (SchemaErrorList != null)
            {
                SchemaErrorList.Clear();
            }


            if (jsonValidateResp.Valid == false)
            {
                if (LogUploadDownloadJson)
                {
                    // Invalid JSON is kept only when LogUploadDownloadJson is on. It goes into a
                    // GSTR4Annual_Json folder under the application directory, named by GSTIN and
                    // time; "hh" is a 12-hour clock with no AM/PM marker.
                    if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR4Annual_Json"))
                    {
                        System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR4Annual_Json");
                    }
                    System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "GSTR4Annual_Json" + "\\" + GSTIN + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strJson);
                }
                // When the validator gives no list, the grid keeps its previous source, which was
                // just cleared.
                if (jsonValidateResp.ErrorList != null)
                {
                    SchemaErrorList = jsonValidateResp.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                // selectedTabIndex moves to 13, and the method waits 200 ms before returning the
                // schema failure.
                selectedTabIndex = 13;
                await Task.Delay(200);
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };
            }
            // Uses the control's GstSession rather than the ApiSesssion argument.
            return await GSTR4AnnualAPI.SaveGstr4AnnualAsync(GstSession, FillingPeriod, jGSTR4Annual,LogUploadDownloadJson);
        }

        /// <summary>
        /// Calls up to three endpoints in fixed order, one for each ticked name, and fills one new
        /// GSTR4Annual object. Each call ends one of four ways. A success whose outcome mentions
        /// TOKEN counts as a success but extracts nothing. An outcome starting with "Cancelled"
        /// returns at once with that text and drops everything gathered so far. Any other success
        /// extracts its schedules. A failure appends a "name : Error : text , " entry.
        /// </summary>
        public async Task<TxnRespWithObj<GSTR4Annual>> GetGSTR4AnnualFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, string DocumentAction,List<string> lstActionList)
        {
            // IsSuccess starts true and any failed call turns it false, while blnSuccess records
            // whether at least one call succeeded. Together they choose among the three final
            // messages.
            TxnRespWithObj<GSTR4Annual> allTxnResp = new TxnRespWithObj<GSTR4Annual>{ IsSuccess = true, TxnOutcome = ""};
            bool blnSuccess = false;
            try
            {
                var TokenOutcomes = "";
                var SuccessSchedule = "";
                GSTR4Annual dsGetGSTR4Annual = new GSTR4Annual();
                dsGetGSTR4Annual.FilingPeriod = ReturnPeriod;
                dsGetGSTR4Annual.GSTIN = GSTIN;
                dsGetGSTR4Annual.ViewMode = this.ViewMode;
                // The header fields are copied so the returned object can be stored as this
                // client's row for the period.
                dsGetGSTR4Annual.ClientId = this.TaxPayerID;
                // Reads this.DataSource, so a DataSource must be loaded before any download, or
                // the catch below logs the error and a failed response is returned.
                dsGetGSTR4Annual.IsNil = this.DataSource.IsNil;
                dsGetGSTR4Annual.IsReset = this.DataSource.IsReset;


                if (lstActionList.Contains("Inward Outward Supply"))
                {
                    ProgressPanel.progressText = "Requesting Inward Outward Supply Data...";
                    var txnResp = await GSTR4AnnualAPI.GetInwardOutwardSupplyAsync(ApiSession, "GSTR4Annual - Get Inward Outward Supply Data", GSTIN, ReturnPeriod, LogUploadDownloadJson, "");

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nInward Outward Supply :" + txnResp.TxnOutcome;
                        SuccessSchedule += "Inward Outward Supply, ";                        
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // A plain success fills six schedule lists in dsGetGSTR4Annual from this
                        // one response.
                        GSTR4AnnualTool.ExtractB2borFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractB2brFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractB2burFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractImpsFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractInSupplyFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractOutSupplyFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        SuccessSchedule += "Inward Outward Supply, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("Inward Outward Supply : Error : {0} , ", txnResp.TxnOutcome);
                    }
                }

                // B2BOR and B2BR are extracted again from the 4A-4B auto-populate endpoint into
                // the same object. When both names are ticked, this runs after the Inward Outward
                // Supply extraction.
                if (lstActionList.Contains("B2BOR and B2BR"))
                {
                    ProgressPanel.progressText = "Requesting Inward Outward Supply Data...";
                    var txnResp = await GSTR4AnnualAPI.Get4A4BAutoPopDetailAsync(ApiSession, "GSTR4Annual - Get 4A-4B Autopop Details", GSTIN, ReturnPeriod, LogUploadDownloadJson, "");

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nIB2BOR and B2BR :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BOR and B2BR, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4AnnualTool.ExtractB2borFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractB2brFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        SuccessSchedule += "B2BOR and B2BR, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("B2BOR and B2BR : Error : {0} , ", txnResp.TxnOutcome);
                    }
                }

                // This fixed 10-second pause always runs before the CMP08 step, even when nothing
                // was ticked or CMP08 was not asked for.
                await Task.Delay(10000);

                if (lstActionList.Contains("CMP08 and TDSTCS Summary"))
                {
                    ProgressPanel.progressText = "Requesting Get CMP08 and TDSTCS Summary...";
                    var txnResp = await GSTR4AnnualAPI.GetTDSAndCMP08SummaryAsync(ApiSession, "GSTR4Annual - Get CMP08 and TDSTCS Summary", GSTIN, ReturnPeriod, LogUploadDownloadJson, "");

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nCMP08 and TDSTCS Summary :" + txnResp.TxnOutcome;
                        SuccessSchedule += "CMP08 and TDSTCS Summary, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR4AnnualTool.ExtractCmpSmryFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        GSTR4AnnualTool.ExtractTdsTcsFromJSon(txnResp.RespObj, dsGetGSTR4Annual);
                        SuccessSchedule += "CMP08 and TDSTCS Summary, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("CMP08 and TDSTCS Summary : Error : {0} , ", txnResp.TxnOutcome);
                    }
                }
                // The object is attached even after partial or total failure; the click handler
                // only uses it when IsSuccess is true.
                allTxnResp.RespObj = dsGetGSTR4Annual;
                // With no schedule ticked, IsSuccess is still true, so an empty object comes back
                // with the success message.
                if (allTxnResp.IsSuccess)
                {
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    var status = allTxnResp.TxnOutcome;
                    // The error text always ends in ", " here, because the only path that reaches
                    // this point with IsSuccess false appends such an entry. Cutting two
                    // characters turns "B2BOR and B2BR : Error : X , " into "B2BOR and B2BR :
                    // Error : X ".
                    status = status.Substring(0, status.Length - 2);
                    // One good call is enough to report overall success. For example, Inward
                    // Outward Supply succeeding and CMP08 failing gives "Download Successful for
                    // Inward Outward Supply and Download Failed for Schedules: CMP08 and TDSTCS
                    // Summary : Error : … . Check the Activity Logs".
                    if (blnSuccess)
                    {
                        allTxnResp.IsSuccess = true;
                        allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + status + ". Check the Activity Logs";
                    }
                    else
                    {
                        // Nothing succeeded, so IsSuccess stays false and only the errors are
                        // listed.
                        allTxnResp.TxnOutcome = "Download Failed : " + status;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere, including the DataSource read above, becomes a failed
                // response carrying the exception message.
                Logger.DBError(ex, this.ProgressPanel);
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;
        }
        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            // Any grid row that passes validation marks the form as changed.
            IsFormDataChanged = true;
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selection changes in child controls also
        /// reach this handler. While tab 0 is selected, each of them reloads the summary and
        /// increments SummaryLoadCallNo.
        /// </summary>
        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var tabControl = sender as TabControl;
                if (tabControl.SelectedIndex == 0)
                {
                    SummaryLoadCallNo++;
                    LoadSummary();
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and its errors only reach the catch below. For
        /// each of five schedules it adds the saved totals with Flag "0", then the downloaded
        /// totals with Flag "1" when a download row exists. With both rows present the list
        /// alternates: B2BOR saved, B2BOR download, B2BR saved, and so on, for ten entries; with no
        /// download row it has five.
        /// </summary>
        private async void LoadSummary()
        {
            try
            {
                // Without a context the method returns early, and the summary keeps its previous
                // rows.
                if (DatabaseContext == null) return;
                if (Summary == null)
                {
                    Summary = new System.Collections.ObjectModel.ObservableCollection<GSTRSummaryPanelModel>();
                }
                // The list is cleared and DownloadDataPresent reset before the queries, so an
                // exception partway leaves only the rows added so far.
                Summary.Clear();
                DownloadDataPresent = false;
                // The saved row may be null; it is passed to the summary helpers as is. Neither
                // query is ordered, but the download handler keeps at most one download row for
                // each client and period.
                var ds = await DatabaseContext.dbGstr4Annual.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod==FilingPeriod).FirstOrDefaultAsync();
                var cs = await DatabaseContext.dbGstr4Annual.Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod).FirstOrDefaultAsync();
                var B2BORSavedData = GSTR4AnnualTool.GetB2BORSummary(ds);
                B2BORSavedData.Flag = "0";
                Summary.Add(B2BORSavedData);
                if (cs != null)
                {                   
                    DownloadDataPresent = true;
                    var B2BORDownloadData = GSTR4AnnualTool.GetB2BORSummary(cs);
                    B2BORDownloadData.Flag = "1";
                    Summary.Add(B2BORDownloadData);
                }
                var B2BRSavedData = GSTR4AnnualTool.GetB2BRSummary(ds);
                B2BRSavedData.Flag = "0";
                Summary.Add(B2BRSavedData);
                if (cs != null)
                {
                    DownloadDataPresent = true;
                    var B2BRDownloadData = GSTR4AnnualTool.GetB2BRSummary(cs);
                    B2BRDownloadData.Flag = "1";
                    Summary.Add(B2BRDownloadData);
                }
                var B2BURSavedData = GSTR4AnnualTool.GetB2BURSummary(ds);
                B2BURSavedData.Flag = "0";
                Summary.Add(B2BURSavedData);
                if (cs != null)
                {
                    DownloadDataPresent = true;
                    var B2BURDownloadData = GSTR4AnnualTool.GetB2BURSummary(cs);
                    B2BURDownloadData.Flag = "1";
                    Summary.Add(B2BURDownloadData);
                }
                var IMPSSavedData = GSTR4AnnualTool.GetImpsSummary(ds);
                IMPSSavedData.Flag = "0";
                Summary.Add(IMPSSavedData);
                if (cs != null)
                {
                    DownloadDataPresent = true;
                    var IMPSDownloadData = GSTR4AnnualTool.GetImpsSummary(cs);
                    IMPSDownloadData.Flag = "1";
                    Summary.Add(IMPSDownloadData);
                }
                var OutSupplySavedData = GSTR4AnnualTool.GetOutSupplySummary(ds);
                OutSupplySavedData.Flag = "0";
                Summary.Add(OutSupplySavedData);
                if (cs != null)
                {
                    DownloadDataPresent = true;
                    var OutSupplyDownloadData = GSTR4AnnualTool.GetOutSupplySummary(cs);
                    OutSupplyDownloadData.Flag = "1";
                    Summary.Add(OutSupplyDownloadData);
                }
            }
            catch (Exception ex)
            {
                // Logged to the progress panel; the summary keeps whatever rows were added before
                // the failure.
                Logger.DBError(ex, this.ProgressPanel);
            }
        }
    }
}
