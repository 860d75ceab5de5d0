/*
 * Uploads and downloads a taxpayer's ITC-04 job-work schedules for the current filing period, and
 * bolds the tab of each schedule that holds data. The upload click handler stores the ticked
 * schedule names in lstUploadSchedules, which UplaodDataAsync reads to decide which lists from
 * DataSource go into the JSON. That JSON is checked against the ITC04 schema before ITC04API sends
 * it. The download handler gets the whole return through GetItc04FullDataAsync, puts it in
 * DataSource and stores it as the "Download Data" record. Both paths set InProgress while they run
 * and show the API outcome in ProgressPanel.apiLastAction.
 */
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Bolds a tab header only when its schedule has at least one row with one of the listed
        /// key fields set. For example, a manufacturer-to-job-worker row with CTIN, state code,
        /// description and challan number all null counts as empty and leaves the tab regular. The
        /// grid inside each bolded tab is set to regular weight so its rows do not take the tab's
        /// bold through WPF font inheritance.
        /// </summary>
        void MarkSchedulesWithData(Itc04 ds)
        {
            try
            {
                // Every tab is reset first, so a schedule that has been emptied since the last
                // call loses its bold.
                tabmfgtojw.FontWeight = FontWeights.Regular;
                tabjwtomfg.FontWeight = FontWeights.Regular;
                tabTable5A.FontWeight = FontWeights.Regular;
                tabTable5B.FontWeight = FontWeights.Regular;
                tabTable5C.FontWeight = FontWeights.Regular;

                if(ds is not null)
                {
                    // When the list itself is null, the ?. makes the count null, the comparison is
                    // false and the tab stays regular.
                    if(ds.MandufacturetoJobWorker?.Where(x=>x.CTIN is not null || x.JobWorkerStateCode is not null || x.DescriptionOfGoods is not null || x.ChallanNum is not null).Count() > 0)
                    {
                        tabmfgtojw.FontWeight = FontWeights.Bold;
                        sfMfgtojw.FontWeight = FontWeights.Regular;
                    }
                }

                if (ds is not null)
                {
                    if (ds.JobWorkertoManufacture?.Where(x => x.CTIN is not null || x.JobWorkerStateCode is not null || x.NatureofTransaction is not null || x.OriginalChallanNum is not null || x.StateCode is not null).Count() > 0)
                    {
                        tabjwtomfg.FontWeight = FontWeights.Bold;
                        sfjwtomfd.FontWeight = FontWeights.Regular;
                    }
                }

                if (ds is not null)
                {
                    if (ds.JobWorkertoManufacture_Table5A?.Where(x => x.CTIN is not null || x.NatureOfJobDone is not null || x.OriginalChallanNum is not null || x.StateCode is not null || x.JobWorkerChallanNum is not null).Count() > 0)
                    {
                        tabTable5A.FontWeight = FontWeights.Bold;
                        sfTable5A.FontWeight = FontWeights.Regular;
                    }
                }

                if (ds is not null)
                {
                    if (ds.JobWorkertoManufacture_Table5B?.Where(x => x.CTIN is not null || x.NatureOfJobDone is not null || x.OriginalChallanNum is not null || x.StateCode is not null || x.JobWorkerChallanNum is not null).Count() > 0)
                    {
                        tabTable5B.FontWeight = FontWeights.Bold;
                        sfTable5B.FontWeight = FontWeights.Regular;
                    }
                }

                if (ds is not null)
                {
                    if (ds.JobWorkertoManufacture_Table5C?.Where(x => x.CTIN is not null || x.NatureOfJobDone is not null || x.OriginalChallanNum is not null || x.StateCode is not null || x.InvoiceNo is not null).Count() > 0)
                    {
                        tabTable5C.FontWeight = FontWeights.Bold;
                        sfTable5C.FontWeight = FontWeights.Regular;
                    }
                }


            }
            catch (Exception ex)
            {
                // Errors are logged to the progress panel and not rethrown, so a failure leaves
                // the tabs in whatever state they had reached.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        internal async void LoadSummary()
        {
            try
            {

                await Task.Delay(100);

            }
            catch (Exception) { }

        }


        private async void btnUploadITC04(object sender, RoutedEventArgs e)
        {
            // A null ReturnStatus passes both checks, so upload is blocked only when the status
            // text contains "Return Filed" or "Submitted".
            if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("You can not upload data now because your Return Status is " + ReturnStatus ?? "");
                return;
            }
            if (chkOldForm.IsChecked is true)
            {
                MessageBox.Show("You have selected Old ITC-04 Form. Old Form data will not be uploaded.");
                return;
            }
            try
            {
                // The handler expects the sender to be a drop-down button whose content is the
                // checklist of schedule names.
                CheckListBox chkList = (((sender as DropDownButtonAdv).Content) as CheckListBox);
                if (chkList.SelectedItems.Count == 0) { MessageBox.Show("You have not selected any option for uploading Invoice Data"); return; }

                // The list is rebuilt on each click. The item texts must match exactly the
                // schedule names that UplaodDataAsync tests with Contains, or that schedule is
                // left out of the JSON.
                lstUploadSchedules = new List<string>();
                foreach (CheckListBoxItem item in chkList.SelectedItems)
                {
                    lstUploadSchedules.Add(item.Content.ToString());
                }

                // If the user answers No here, the upload goes on without running software
                // validation.
                if (blnDataValidationCompleted == false)
                {
                    if (MessageBox.Show("Software Data Validation not done. Do you want to continue with data validation? ", "Data Validation", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        await ValidateData(true);
                        await Task.Delay(2500);
                        // The second prompt appears only when validation found errors. Answering
                        // Yes uploads anyway.
                        if (ValidationErrorList.Count > 0 && MessageBox.Show("Error Found in Software Data Validation. Do you want to continue upload by skipping the software validation error?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Hand) == MessageBoxResult.No)
                            return;
                    }
                }

                if (MessageBox.Show("Do you want to upload the data?", "Upload Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    SaveDataBegin?.Invoke(sender, e);
                    // The grid data is saved before the upload, so the stored copy matches what is
                    // about to be sent.
                    await SaveITC04Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // The session and period passed here are the ones stored on the control.
                    // UplaodDataAsync builds the payload from DataSource.
                    TxnRespWithTransAndRefID uploadTxnResp = await UplaodDataAsync(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = uploadTxnResp.TxnOutcome;

                    // On failure nothing more is done. The outcome text is already shown through
                    // apiLastAction.
                    if (uploadTxnResp.IsSuccess)
                    {
                        UploadDataCompleted?.Invoke(this, uploadTxnResp);
                        ReturnStatus = "Data Uploaded";
                        // A return-status record for this client, GSTIN, period and form is built
                        // from the upload response. It is added to the status list and then saved
                        // through SaveReturnStatusData.
                        ReturnStatusModel retstat = new ReturnStatusModel();
                        retstat.ClientId = TaxPayerID;
                        retstat.GSTIN = GSTIN;
                        retstat.TransID = uploadTxnResp.TransactionID;
                        retstat.FilingPeriod = FilingPeriod;
                        retstat.FormName = "ITC04";
                        retstat.RefID = uploadTxnResp.ReferenceID;
                        retstat.TransID = GstSession.TxnID;
                        DataSourceReturnStatus?.Add(retstat);
                        selectedTabIndex = 1;
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);

                        // The form data is saved a second time, after the status has been changed
                        // to "Data Uploaded".
                        SaveDataBegin?.Invoke(sender, e);
                        await SaveITC04Data();
                        SaveDataCompleted?.Invoke(sender, e);
                    }
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // This runs after the catch as well, so the progress state is cleared even when the
            // upload throws.
            InProgress = false;
        }
        private async Task SetUploadFlag(List<string> lstSchedule)
        {
            await Task.Delay(10);
        }
        /// <summary>
        /// Clears ctlUploadFlag to an empty string on every row of each schedule named in the list.
        /// Schedules that are not named, or whose list is null, are left untouched.
        /// </summary>
        private void UnmarkUploadFlag(List<string> lstSchedule)
        {
            try
            {
                if (lstSchedule.Contains("Mfg_to_Jw"))
                {
                    if (DataSource?.MandufacturetoJobWorker is not null)
                    {
                        foreach (EvviTo.Core.Itc04.ManufacturingtoJobWorker item in DataSource?.MandufacturetoJobWorker)
                        { item.ctlUploadFlag = ""; }
                    }
                }
                if (lstSchedule.Contains("Jw_to_Mfg"))
                {
                    if (DataSource?.JobWorkertoManufacture is not null)
                    {
                        foreach (EvviTo.Core.Itc04.JobWorkertoManufacturing item in DataSource?.JobWorkertoManufacture)
                        { item.ctlUploadFlag = ""; }
                    }
                }
                if (lstSchedule.Contains("5A_Rec_JW"))
                {
                    if (DataSource?.JobWorkertoManufacture_Table5A is not null)
                    {
                        foreach (EvviTo.Core.Itc04.JobWorkertoManufacturingTable5A item in DataSource?.JobWorkertoManufacture_Table5A)
                        { item.ctlUploadFlag = ""; }
                    }
                }
                if (lstSchedule.Contains("5B_Sent_JW_To_JW"))
                {
                    if (DataSource?.JobWorkertoManufacture_Table5B is not null)
                    {
                        foreach (EvviTo.Core.Itc04.JobWorkertoManufacturingTable5B item in DataSource?.JobWorkertoManufacture_Table5B)
                        { item.ctlUploadFlag = ""; }
                    }
                }
                if (lstSchedule.Contains("5C_Sold_From_JW"))
                {
                    if (DataSource?.JobWorkertoManufacture_Table5C is not null)
                    {
                        foreach (EvviTo.Core.Itc04.JobWorkertoManufacturingTable5C item in DataSource?.JobWorkertoManufacture_Table5C)
                        { item.ctlUploadFlag = ""; }
                    }
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }


        private async void DownloadData_Click(object sender, RoutedEventArgs e)
        {
            await Task.Delay(100);
            try
            {
                // The download starts only after the user confirms. Answering No leaves DataSource
                // and the database as they were.
                if (MessageBox.Show("Do you want to download the data?", "Download Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithObj<Itc04> txnResp = await GetItc04FullDataAsync(GstSession, GSTIN, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        // The result is tagged "Download Data" here, and this is the ViewMode that
                        // the lookup below uses to find an earlier download.
                        txnResp.RespObj.ViewMode = "Download Data";
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                        // Looks for an earlier downloaded copy with the same client and filing
                        // period.
                        var ds = DatabaseContext.dbItc04.FirstOrDefault(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data");
                        if (ds is not null)
                        {
                            if (txnResp.RespObj is not null)
                            {
                                // The old record is deleted and saved before the new object is
                                // attached, so the fresh download takes its place instead of
                                // sitting beside it.
                                DatabaseContext.dbItc04.Remove(ds);
                                await DatabaseContext.SaveChangesAsync();
                            }
                            DataSource = txnResp.RespObj;
                            // Marking the entity Added makes the context insert it as a new row on
                            // the next save.
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveITC04Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                        else
                        {
                            // With no earlier download, the response is attached and saved the
                            // same way, without any removal.
                            DataSource = txnResp.RespObj;
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveITC04Data();
                            SaveDataCompleted?.Invoke(this, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            InProgress = false;
        }
        /// <summary>
        /// Builds the ITC-04 upload JSON from DataSource for the chosen schedules, checks it
        /// against the schema and sends it to ITC04API only if it passes. Both a build error and a
        /// schema failure return a failed response with empty reference and transaction IDs, so the
        /// caller's IsSuccess check covers every outcome.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> UplaodDataAsync(APISession ApiSesssion, string ReturnPeriod)
        {
            await Task.Delay(50);

            Itc04Json dsGstr1Json = new Itc04Json();
            try
            {

                dsGstr1Json.gstin = GSTIN;
                // The header carries the control's GSTIN and ReturnFilingPeriod, not the method's
                // parameters.
                dsGstr1Json.fp = ReturnFilingPeriod;


                // Each matched schedule name adds that schedule's rows to the JSON through an
                // ITC04Tools assigner. A name with no matching branch adds nothing.
                if (lstUploadSchedules.Contains("Mfg_to_JW"))
                {
                    ITC04Tools.AssignMaufacturetoJobworkerJson(DataSource, dsGstr1Json);
                }
                if (lstUploadSchedules.Contains("5A_Rec_JW"))
                {
                    ITC04Tools.AssignJobworkertoManufactureTable5AJson(DataSource, dsGstr1Json);
                }
                if (lstUploadSchedules.Contains("5B_Sent_JW_To_JW"))
                {
                    ITC04Tools.AssignJobworkertoManufactureTable5BJson(DataSource, dsGstr1Json);
                }
                if (lstUploadSchedules.Contains("5C_Sold_From_JW"))
                {
                    ITC04Tools.AssignJobworkertoManufactureTable5CJson(DataSource, dsGstr1Json);
                }

            }
            catch (Exception ex)
            {
                // An exception while building the JSON is returned as a failed outcome, before any
                // schema check or server call.
                return new TxnRespWithTransAndRefID { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - " + ex.Message };
            }
            ProgressPanel.progressText = "Communicating with server...";

            // Serialising to text is needed only for the schema check and the optional log file.
            // The object itself is what is passed to SaveItc04Async.
            string strJsonToUpload = JsonConvert.SerializeObject(dsGstr1Json, Newtonsoft.Json.Formatting.Indented, EvviTo.API.APITools.jsonSettings);
            JSonValidatorResponse jsvr = Shared.ValidateJson("ITC04", strJsonToUpload);
            // Errors from an earlier run are cleared first, so the error grid shows only this
            // run's schema problems.
            if (SchemaErrorList != null) SchemaErrorList.Clear();
            if (jsvr.Valid == false)
            {
                if (LogUploadDownloadJson)
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "ITC04_Json"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "ITC04_Json");

                    // The rejected JSON is written to the ITC04_Json folder under the application
                    // directory. The file is named GSTIN_period_ddMMyyyy_hhmmss.json, so it can be
                    // inspected against the schema errors.
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "ITC04_Json\\" + GSTIN + "_" + FilingPeriod + "_" + DateTime.Now.ToString("ddMMyyyy_hhmmss") + ".json", strJsonToUpload);
                }
                if (jsvr.ErrorList is not null)
                {
                    // The validator's errors are bound to the ErrorList grid so the user can see
                    // what failed.
                    SchemaErrorList = jsvr.ErrorList;
                    ErrorList.ItemsSource = SchemaErrorList;
                }
                return new TxnRespWithTransAndRefID() { IsSuccess = false, ReferenceID = "", TransactionID = "", TxnOutcome = "Error - Generated file not as per schema. Check Schema validation Error." };

            }

            // The logging flag is passed along, so the API layer can record the JSON it sends as
            // well.
            var uploadTxnResp = await ITC04API.SaveItc04Async(GstSession, FilingPeriod, dsGstr1Json, LogUploadDownloadJson);
            return uploadTxnResp;
        }
        public async Task<TxnRespWithObj<Itc04>> GetItc04FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // The result starts out successful with an empty outcome. On an API failure it is
            // marked failed with the API's message as its outcome.
            TxnRespWithObj<Itc04> allTxnResp = new TxnRespWithObj<Itc04>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                // The container is tagged with the control's period, GSTIN, current ViewMode and
                // client ID. The download handler later overwrites ViewMode with "Download Data".
                Itc04 dsGetItc04 = new Itc04();
                dsGetItc04.FilingPeriod = FilingPeriod;
                dsGetItc04.GSTIN = GSTIN;
                dsGetItc04.ViewMode = ViewMode;
                dsGetItc04.ClientId = TaxPayerID;


                ProgressPanel.progressText = "Requesting  Data...";
                // A single "Get Invoices" request returns all schedules in one JSON object. The
                // five extractors below each copy their own schedule from it into dsGetItc04.
                TxnRespWithObj<Itc04Json> txnResp = await ITC04API.GetItc04DataScheduleAsync(ApiSession, "Get Invoices", GSTIN, ReturnFilingPeriod, LogUploadDownloadJson);

                if (txnResp.IsSuccess)
                {
                    ITC04Tools.ExtractMaufacturetoJobworkerFromJSon(txnResp.RespObj, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureFromJSon(txnResp.RespObj, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5AFromJSon(txnResp.RespObj, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5BFromJSon(txnResp.RespObj, dsGetItc04);
                    ITC04Tools.ExtractJobworkertoManufactureTable5CFromJSon(txnResp.RespObj, dsGetItc04);



                    // RespObj is set only on this path. After a failed API call or an exception it
                    // stays unset.
                    allTxnResp.IsSuccess = true;
                    allTxnResp.RespObj = dsGetItc04;
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    allTxnResp.IsSuccess = false;
                    allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                }

            }
            catch (Exception ex)
            {
                allTxnResp.IsSuccess = false;
                // An exception is reported through its message, in the same shape as an API
                // failure, so callers need only check IsSuccess.
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;
        }

        /// <summary>
        /// Any row that passes grid validation marks the form as changed.
        /// </summary>
        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }

        /// <summary>
        /// Changing tabs clears the busy flag.
        /// </summary>
        private void MainTab_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            InProgress = false;
        }
    }
}
