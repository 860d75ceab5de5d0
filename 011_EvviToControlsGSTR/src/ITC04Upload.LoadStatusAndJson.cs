/*
 * Loads and saves the ITC-04 form data and its return-status records for one taxpayer and filing
 * period. It also asks the server for the status of uploaded returns, writes the upload JSON file,
 * and marks rows flagged in an imported error report. LoadITC04Data fetches or creates the Itc04
 * record keyed by TaxPayerID, FilingPeriod and ViewMode and binds it to DataSource.
 * LoadReturnStatusData fills DataSourceReturnStatus from a second context. The check-status button
 * sends each unchecked status record through GetReturnStatusDataAsync, copies the reply onto the
 * record, and then calls SaveReturnStatusData, which replaces the stored records inside one
 * transaction. Generating JSON first saves the form, then builds an Itc04Json from the chosen
 * schedules and validates it against the ITC04 schema.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Itc04;
using EvviTo.JsonModels;
using Forms = System.Windows.Forms;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for ITC04Upload.xaml
    /// </summary>
    public partial class ITC04Upload : ApiUCBase
    {
        /// <summary>
        /// Finds rows the user never filled in and marks them for deletion in the context. Nothing
        /// is written here; the deletions take effect on the next SaveChanges. Nothing in it yields,
        /// so the rows are marked before the caller continues.
        /// </summary>
        private async void RemoveBlankRows()
        {
            try
            {
                // The rows are inspected and marked before control returns to the caller.
                await Task.CompletedTask;
                // A null collection is skipped, so a record that was never given a schedule is
                // left untouched.
                if (DataSource.MandufacturetoJobWorker != null)
                {
                    var itemstoDelete = new List<ManufacturingtoJobWorker>();
                    // A manufacturer-to-job-worker row counts as blank only when its CTIN is null
                    // or empty and its challan date, challan number and taxable value are all
                    // unset. A row holding only a CTIN is kept. ChallanNum is tested against null
                    // alone, so an empty string there counts as filled in and keeps the row.
                    itemstoDelete = ( DataSource.MandufacturetoJobWorker.Where(x =>
                        (x.CTIN == "" || x.CTIN == null) &&
                        (!x.ChallanDate.HasValue && ((x.ChallanNum == null) && !x.TaxableValue.HasValue))))
                        .ToList<ManufacturingtoJobWorker>();

                    // The Count check skips RemoveRange when no row matched.
                    if (itemstoDelete.Count > 0)
                    {
                        DatabaseContext.dbItc04ManufacturetoJobWorker.RemoveRange(itemstoDelete);
                    }

                }

                if (DataSource.JobWorkertoManufacture != null)
                {
                    var itemstoDelete = new List<JobWorkertoManufacturing>();
                    // Here OriginalChallanNum is tested with IsNullOrEmpty, so an empty string
                    // counts as blank, unlike the ChallanNum test for the other schedule.
                    itemstoDelete = (DataSource.JobWorkertoManufacture.Where(x =>
                       (x.CTIN == "" || x.CTIN == null) &&
                        !x.OriginalChallanDate.HasValue && (string.IsNullOrEmpty(x.OriginalChallanNum) && !x.TaxableValue.HasValue)))
                        .ToList<JobWorkertoManufacturing>();

                    if (itemstoDelete.Count > 0)
                    {
                        DatabaseContext.dbItc04JobWorkertoManufacture.RemoveRange(itemstoDelete);
                    }

                }
                if (DataSource.JobWorkertoManufacture_Table5A != null)
                {
                    var itemstoDelete = new List<JobWorkertoManufacturingTable5A>();
                    // Table 5 rows must also have an empty StateCode, but their taxable value is
                    // not checked. A row that has only a taxable value and nothing else is still
                    // marked for removal.
                    itemstoDelete = (DataSource.JobWorkertoManufacture_Table5A.Where(x =>
                        (x.CTIN == "" || x.CTIN == null) && (x.StateCode == "" || x.StateCode == null) &&
                        !x.OriginalChallanDate.HasValue && string.IsNullOrEmpty(x.OriginalChallanNum)))
                        .ToList<JobWorkertoManufacturingTable5A>();

                    if (itemstoDelete.Count > 0)
                    {
                        DatabaseContext.dbItc04JobWorkertoManufactureTable5A.RemoveRange(itemstoDelete);
                    }

                }
                if (DataSource.JobWorkertoManufacture_Table5B != null)
                {
                    var itemstoDelete = new List<JobWorkertoManufacturingTable5B>();
                    itemstoDelete = (DataSource.JobWorkertoManufacture_Table5B.Where(x =>
                        (x.CTIN == "" || x.CTIN == null) && (x.StateCode == "" || x.StateCode == null) &&
                        !x.OriginalChallanDate.HasValue && string.IsNullOrEmpty(x.OriginalChallanNum)))
                        .ToList<JobWorkertoManufacturingTable5B>();

                    if (itemstoDelete.Count > 0)
                    {
                        DatabaseContext.dbItc04JobWorkertoManufactureTable5B.RemoveRange(itemstoDelete);
                    }

                }
                if (DataSource.JobWorkertoManufacture_Table5C != null)
                {
                    var itemstoDelete = new List<JobWorkertoManufacturingTable5C>();
                    itemstoDelete = (DataSource.JobWorkertoManufacture_Table5C.Where(x =>
                        (x.CTIN == "" || x.CTIN == null) && (x.StateCode == "" || x.StateCode == null) &&
                        !x.OriginalChallanDate.HasValue && string.IsNullOrEmpty(x.OriginalChallanNum)))
                        .ToList<JobWorkertoManufacturingTable5C>();

                    if (itemstoDelete.Count > 0)
                    {
                        DatabaseContext.dbItc04JobWorkertoManufactureTable5C.RemoveRange(itemstoDelete);
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller carries on as if every
                // blank row had been marked.
                Logger.Error(ex);
            }

        }


        public async Task SaveReturnStatusData()
        {
            // The transaction is declared outside the try so it can be disposed after the catch.
            // Disposing it without a commit rolls back everything written since BeginTransaction.
            DbContextTransaction tx = null;
            try
            {
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();

                // Every stored ITC04 row for this client and period is loaded and removed. The
                // in-memory list is then added back, so the table ends up mirroring
                // DataSourceReturnStatus.
                var dbData = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID &&
                s.FilingPeriod == FilingPeriod && s.FormName == "ITC04").ToList());

                if (dbData != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(dbData);
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                foreach (ReturnStatusModel item in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
                    // Error details are added to their own set explicitly, so they are inserted
                    // together with the record they belong to.
                    if (item.ReturnStatusErrorDetails != null)
                    {
                        foreach (var error in item.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(error);
                        }
                    }
                    // Each record and its error details are saved one at a time, inside the
                    // transaction, so a failure part-way undoes the delete and the earlier records.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }

                await DatabaseReturnStatusContext.SaveChangesAsync();
                tx.Commit();
                // IsFormDataChanged is cleared only after the commit succeeds. On failure it keeps
                // its earlier value.
                IsFormDataChanged = false;

                ProgressPanel.dbLastAction = "ITC04 Saved Return Status Data to Database.";
                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception ex)
            {
                // On failure the commit is skipped and the Dispose below rolls back the delete, so
                // the stored rows stay as they were before the call.
                Logger.DBError(ex, ProgressPanel);
            }
            tx?.Dispose();

            InProgress = false;

        }

        /// <summary>
        /// This is async void, so callers cannot await it. Code that runs right after the call may
        /// see DataSource before it is rebound.
        /// </summary>
        public async void LoadITC04Data()
        {
            try
            {
                // It returns without touching InProgress or the progress text when the context,
                // period or view mode is missing.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }

                Logger.Debug("Entered LoadITC04Data");
                ProgressPanel.progressText = @"Loading...";
                InProgress = true;


                // Only the first record matching client, period and view mode is used. Different
                // view modes therefore keep separate records for the same period.
                var ds = DatabaseContext.dbItc04.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);
                if (ds != null)
                {
                    ITC04ID = ds.ItcId;
                    ProgressPanel.dbLastAction = @"ITC04 Loaded for " + FilingPeriod;

                }
                else
                {
                    // When no record exists, a new one is created, added and saved. The database
                    // assigns ItcId on that save, before it is copied into ITC04ID.
                    ds = DatabaseContext.dbItc04.Create();
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = this.FilingPeriod;
                    ds.GSTIN = this.GSTIN;
                    ds.ViewMode = this.ViewMode;
                    // This runs against the DataSource still bound from the previous load, because
                    // DataSource is replaced only further down. Its marked deletions are written
                    // by the SaveChangesAsync just below.
                    RemoveBlankRows();

                    DatabaseContext.dbItc04.Add(ds);
                    await DatabaseContext.SaveChangesAsync();
                    ITC04ID = ds.ItcId;
                    ProgressPanel.dbLastAction = @"ITC04 Loaded for " + FilingPeriod;
                }
                // GSTIN is set on both paths, so a loaded record always carries the control's
                // current GSTIN.
                ds.GSTIN = this.GSTIN;
                this.DataSource = ds;
                // This guarantees the summary collection holds at least one row. That row is tied
                // to this ItcId and exposed through Itc04Summary.
                if (DataSource.Itc04Summary == null || DataSource.Itc04Summary.Count == 0)
                {
                    DataSource.Itc04Summary = new System.Collections.ObjectModel.ObservableCollection<Itc04SummaryDetail>();
                    DataSource.Itc04Summary.Add(new Itc04SummaryDetail() { ItcId = DataSource.ItcId });
                    Itc04Summary = DataSource.Itc04Summary.FirstOrDefault();
                }
                else
                {
                    Itc04Summary = DataSource.Itc04Summary.FirstOrDefault();
                }

                // Blank rows are added only after DataSource is bound, so the grids have an
                // editable row to start from.
                AddBlankRows(this);
                sfMfgtojw.GroupColumnDescriptions.Clear();
                sfjwtomfd.GroupColumnDescriptions.Clear();
                // A failure while resetting the tab colours is logged on its own and does not go
                // through database error reporting.
                try
                {
                    tabmfgtojw.Foreground = Brushes.Black;
                    tabjwtomfg.Foreground = Brushes.Black;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }


            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        public async void LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }

                Logger.Debug("Entered LoadReturnStatusData");
                // Substring(2, 4) takes characters 2 to 5 of FilingPeriod, so the period needs at
                // least six characters. A shorter value throws and ends in the catch with
                // InProgress set back to false.
                string FP = cboMonth.Text + "-" + FilingPeriod.Substring(2, 4);
                ProgressPanel.progressText = @"Loading .. " + FP;
                InProgress = true;

                // Lazy loading is switched on, so each record's ReturnStatusErrorDetails are
                // fetched from the database when first accessed.
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                // The list is reset before the query, so a query that throws leaves an empty list
                // rather than the previous period's records.
                DataSourceReturnStatus = new System.Collections.ObjectModel.ObservableCollection<ReturnStatusModel>();
                var dbData = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(
                            s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "ITC04").ToListAsync());


                if (dbData != null)
                {
                    DataSourceReturnStatus = dbData;
                }

                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");

            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }


        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The grid selection change is forwarded to FYChanged subscribers with the original
            // sender and arguments.
            FYChanged?.Invoke(sender, e);
        }


        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    // Only records whose CheckedFlag is not 1 are queried, one request at a time,
                    // in list order.
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        var Resp = await GetReturnStatusDataAsync(this.GstSession, this.GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = Resp.TxnOutcome;
                        if (Resp.IsSuccess)
                        {
                            if (Resp.RespObj != null)
                            {
                                // A status code starting with "P" marks the record as checked, so
                                // later clicks skip it. The code compared here is the formatted
                                // "code-name" text built by GetReturnStatusDataAsync.
                                if (Resp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                // Only status, remark, acknowledgement number and error details
                                // are copied. The record keeps its own RefID and TransID.
                                RetStatus.StatusCode = Resp?.RespObj?.StatusCode ?? "" ;
                                RetStatus.Remark = Resp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = Resp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = Resp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed request resets the flag to 0, so the record is queried
                            // again on the next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }

                // The results are saved after every record has been processed. The events are
                // raised immediately before and after the save.
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }

        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN,
            string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // The response starts as successful with an empty outcome. If an exception is caught,
            // it is returned as unsuccessful with RespObj null and the exception message.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                ProgressPanel.progressText = @"Requesting Return Status for Trans. ID. " + RetStatus.TransID + @"...";
                // A fresh model is filled in rather than changing RetStatus, and the caller copies
                // only selected fields from it. TransID comes from the current session's TxnID,
                // not from the record being checked.
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                ResStatusModel.TransID = this.GstSession.TxnID;


                // The status is requested by the record's RefID, and the reply's JSON is logged
                // through LogUploadDownloadJson.
                var Resp = await SharedAPI.GetReturnStatusAsync<Itc04ReturnStatusJson>(ApiSession, "ITC04", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

                // A missing response object gives an empty code instead of a
                // NullReferenceException.
                string ststusCode = Resp?.RespObj?.status_cd ?? "" ;
                // The code is looked up in StatusCodeList. For example, a code "X" whose list
                // entry has the name "Y" becomes "X-Y". A code not in the list is kept bare.
                var sc = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (sc != null)
                {
                    ststusCode = ststusCode + "-" + sc;
                }
                ResStatusModel.StatusCode = ststusCode;
                // Remark holds the API call's outcome text, not a remark field from the response
                // body.
                ResStatusModel.Remark = Resp.TxnOutcome;
                // When the reply carries an error report, the rows it names are marked in the
                // bound data.
                if (Resp.RespObj != null && Resp.RespObj.error_report != null)
                {
                   MarkErrorInDataSource(Resp.RespObj);
                }

                // IsSuccess mirrors the API call even when a model is returned. The caller copies
                // fields only when it is true.
                dbTxnResp.IsSuccess = Resp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = Resp.TxnOutcome;

            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }
            return dbTxnResp;
        }


        private async void btnGenerateITC04JSon_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // A licensed session without a current license stops here with a renewal message.
                // Without a license, an empty or "Demo" LicenseYear stops as well.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. " +
                        $"Contact Sample Software Services - 000-0000000");
                    return;
                }
                if (!LicenseVersion)
                {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        MessageBox.Show("Your Free License Version Expired. Contact Sample Software Services. 000-0000000");
                        return;
                    }
                }

                MessageBoxResult Result = MessageBox.Show("Do you want to Generate Json file for ITC-04 for the selected schedule? " +
                    "Note: File will be generate only for those records for which Software Upload Flag is Blank."
                   ,
                    "Generate ITC-04 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (Result == MessageBoxResult.Yes)
                {

                    // The form is saved before generation, so the JSON is built from what was just
                    // written.
                    SaveDataBegin?.Invoke(sender, e);

                    await SaveITC04Data();

                    SaveDataCompleted?.Invoke(sender, e);



                    lstGenerateSchedules = new List<string>();

                    // The schedule keys are read from the check-list items selected in the
                    // dropdown button that raised the event. Their text must match the keys tested
                    // in GenerateITC04Json.
                    var x = (sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox;
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem i in x.SelectedItems)
                    {
                        lstGenerateSchedules.Add(i.Content.ToString());
                    }
                    ProgressPanel.apiLastAction = "";

                    InProgress = true;

                    // GenerateITC04Json runs synchronously, so InProgress is cleared only once the
                    // file has been written and the message boxes have been closed.
                    GenerateITC04Json();


                }
            }
            catch { }
            InProgress = false;
        }

        /// <summary>
        /// This reads lstGenerateSchedules, which the generate button fills just before calling it.
        /// </summary>
        public void GenerateITC04Json()
        {
            try
            {
                Forms.SaveFileDialog sf = new Forms.SaveFileDialog();
                sf.Filter = "ITC-04 JSon Files (*.json)|*.json";
                sf.FilterIndex = 1;
                // The suggested file name joins GSTIN, the month text and FilingPeriod with
                // underscores.
                sf.FileName = @"ITC04_" + this.GSTIN + "_" + cboMonth.Text + "_" + this.FilingPeriod;
                if (sf.ShowDialog() == Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                Itc04Json returnObj = new Itc04Json();
                StringBuilder sb = new StringBuilder();

                returnObj.gstin = this.GSTIN;
                returnObj.fp = this.ReturnFilingPeriod;

                ProgressPanel.progressText = "Checking and Generating Json...";

                // With the old-form box ticked, the manufacturer-to-job-worker and
                // job-worker-to-manufacturer sections are both written whatever schedules were
                // selected. Otherwise, each of the four schedule keys adds its own section.
                if (chkOldForm.IsChecked == true)
                {
                    ITC04Tools.AssignMaufacturetoJobworkerJson(DataSource, returnObj);
                    ITC04Tools.AssignJobworkertoManufactureJson(DataSource, returnObj);
                }
                else
                {
                    if (lstGenerateSchedules.Contains("Mfg_to_JW"))
                    {
                        ITC04Tools.AssignMaufacturetoJobworkerJson(DataSource, returnObj);
                    }

                    if (lstGenerateSchedules.Contains("5A_Rec_JW"))
                    {
                        ITC04Tools.AssignJobworkertoManufactureTable5AJson(DataSource, returnObj);
                    }
                    if (lstGenerateSchedules.Contains("5B_Sent_JW_To_JW"))
                    {
                        ITC04Tools.AssignJobworkertoManufactureTable5BJson(DataSource, returnObj);
                    }
                    if (lstGenerateSchedules.Contains("5C_Sold_From_JW"))
                    {
                        ITC04Tools.AssignJobworkertoManufactureTable5CJson(DataSource, returnObj);
                    }
                }

                //Serialize Json

                var json = JsonConvert.SerializeObject(returnObj, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
                int TableCount = 1;
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "ITC04_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "ITC04_Json");
                }

                // The JSON goes to the path chosen in the dialog, overwriting any existing file
                // there.
                File.WriteAllText(sf.FileName, json);

                if (TableCount != 0 && sb.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "ITC-04 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "ITC-04 Json Generated Successfully except for schedule " + sb.ToString();
                }
                //Json Schema Validation
                var result = Shared.ValidateJson("ITC04", json);
                // Errors from a previous validation are cleared before the new result is shown.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }
                // The file stays written even when validation fails. Any errors are bound to the
                // error list, and tab index 7 is selected so they are shown.
                if (!result.Valid)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of ITC04. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");
                    if (result.ErrorList != null)
                    {
                        SchemaErrorList = result.ErrorList;
                        this.ErrorList.ItemsSource = SchemaErrorList;
                        selectedTabIndex = 7;
                    }

                }
                else
                {
                    // This message is shown only when the JSON passes schema validation.
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void btnImportError_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Forms.OpenFileDialog dlg = new Forms.OpenFileDialog();
                dlg.Filter = "Error Report File(*.zip) | *.zip";
                dlg.Title = "Select Error Report file ";
                if (dlg.ShowDialog() == Forms.DialogResult.Cancel)
                {
                    return;
                }


                // "Temp" is resolved against the application folder, not the process working
                // directory, which an open-file dialog can change.
                string strTempDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp");
                // The folder is created on first use.
                if (!Directory.Exists(strTempDir))
                {
                    Directory.CreateDirectory(strTempDir);
                }

                // Old files in Temp are deleted first. ExtractToDirectory throws if a file already
                // exists, and the pick below must see only this archive's files.
                Directory.GetFiles(strTempDir).ToList().ForEach(path => File.Delete(path));
                System.IO.Compression.ZipFile.ExtractToDirectory(dlg.FileName, strTempDir);


                string fileSourceJson = "";

                // Only the first extracted file is read. If the archive holds no file, the path
                // stays empty, the read below throws, and the exception is logged.
                foreach (string jsonFile in Directory.GetFiles(strTempDir))
                {
                    fileSourceJson = jsonFile;
                    break;
                }

                MessageBox.Show("This will extract the error file and mark the related entry in software for selected filing period in red color.");
                EvviTo.Core.Itc04 DataSource = new EvviTo.Core.Itc04();
                DataSource.ClientId = this.TaxPayerID;
                DataSource.FilingPeriod = this.FilingPeriod;
                DataSource.ViewMode = "Error";
                DataSource.GSTIN = this.GSTIN;

                // The file is parsed with the same settings as the API replies. The rows it names
                // are then marked through the same routine used for server error reports.
                var jsonData = JsonConvert.DeserializeObject<Itc04ReturnStatusJson>(File.ReadAllText(fileSourceJson),
                  APITools.jsonSettings);
                MarkErrorInDataSource(jsonData);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


    }
}
