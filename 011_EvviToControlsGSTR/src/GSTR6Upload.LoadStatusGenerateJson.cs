/*
 * Loads the GSTR6 record for the current client, filing period and view mode from the database,
 * creating and saving an empty one when none exists, and binds it, its return row and its return
 * status rows to the grids. Button handlers chain these loads with saves, API status queries,
 * upload-flag changes and JSON file generation, raising Begin and Completed events around each
 * stage. The status check queries the API row by row and saves the results. JSON generation reads
 * the schedule names picked in a drop-down and the snapshot in _DataSource, builds one Gstr6Json
 * from them, writes it to a user-chosen file and checks it against the schema. InProgress and
 * ProgressPanel are shared by all handlers to show busy state and last actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>
    public partial class GSTR6Upload : ApiUCBase
    {
        /// <summary>
        /// The guard returns before InProgress is set, so an early exit leaves the busy state as it
        /// was. Otherwise the data record is loaded or created first, then the grids are refreshed,
        /// and the return row is handled last in its own try block.
        /// </summary>
        public async Task LoadGSTR6Data()
        {
            try
            {
                if (DatabaseContext == null || String.IsNullOrEmpty(FilingPeriod) || String.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                else
                {
                    Logger.Debug("Entered LoadGSTR6Data");
                    ProgressPanel.progressText = "Loading...";
                    InProgress = true;

                    // The lookup matches client, period and view mode together; if several rows
                    // match, FirstOrDefault takes the first one.
                    Gstr6 ds = DatabaseContext.dbGstr6.
                            FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);

                    if (ds != null)
                    {
                        Gstr6ID = ds.Gstr6Id;
                        ProgressPanel.dbLastAction = "GSTR6 Loaded for " + FilingPeriod;
                    }
                    else
                    {
                        // A new record is added and saved at once, so that Gstr6ID below refers to
                        // a stored row.
                        ds = DatabaseContext.dbGstr6.Create();
                        ds.ClientId = TaxPayerID;
                        ds.FilingPeriod = FilingPeriod;
                        ds.GSTIN = GSTIN;
                        ds.ViewMode = ViewMode;

                        DatabaseContext.dbGstr6.Add(ds);
                        // RemoveBlankRows runs before the save, so whatever it removes is not
                        // written with the new record.
                        await RemoveBlankRows();
                        await DatabaseContext.SaveChangesAsync();

                        // Gstr6Id is read only after SaveChangesAsync, once the saved row has its
                        // key.
                        Gstr6ID = ds.Gstr6Id;
                        ProgressPanel.dbLastAction = "GSTR6 Loaded for " + FilingPeriod;
                    }

                    // The loaded record takes the current GSTIN even if it was stored with another
                    // value.
                    ds.GSTIN = GSTIN;


                    // Only the first cash balance row is bound. When there is none, a new one is
                    // created, linked by Gstr6Id and GSTIN, and added to the record's collection;
                    // it is not saved here.
                    if (ds.CashBalDetails != null && ds.CashBalDetails.Count > 0)
                        CashBalance = ds.CashBalDetails.FirstOrDefault();
                    else
                    {
                        ds.CashBalDetails = new ObservableCollection<Gstr6.CashBalanceDetails>();
                        CashBalance = new Gstr6.CashBalanceDetails();
                        CashBalance.Gstr6Id = ds.Gstr6Id;
                        CashBalance.GSTIN = ds.GSTIN;
                        ds.CashBalDetails.Add(CashBalance);
                    }

                    // DataSource is assigned before LoadTotal and AddBlankRows, which receive this
                    // control and so work on the new record.
                    DataSource = ds;

                    LoadTotal(this);
                    AddBlankRows(this);
                    // Grouping is cleared on all six schedule grids, so a grouping set up for the
                    // previous record does not carry over.
                    sfb2binv.GroupColumnDescriptions.Clear();
                    sfcdninv.GroupColumnDescriptions.Clear();
                    sfISD.GroupColumnDescriptions.Clear();
                    sfb2bainv.GroupColumnDescriptions.Clear();
                    sfcdnainv.GroupColumnDescriptions.Clear();
                    sfISDA.GroupColumnDescriptions.Clear();
                    // Errors from resetting the tab markup and loading the return row are
                    // reported, not rethrown. The grid data above stays loaded even when this part
                    // fails.
                    try
                    {
                        // Markup Errors
                        TabB2B.Foreground = Brushes.Black;
                        // Every tab's text is reset to black before loading, which removes any
                        // error colouring left from an earlier record.
                        TabB2BA.Foreground = Brushes.Black;
                        TabCDN.Foreground = Brushes.Black;
                        TabCDNA.Foreground = Brushes.Black;
                        TabISD.Foreground = Brushes.Black;
                        TabISDA.Foreground = Brushes.Black;
                        TabITC.Foreground = Brushes.Black;
                        TabLateFees.Foreground = Brushes.Black;

                        // The return row is matched on client and period only, not view mode, so
                        // all view modes of one period share one return row.
                        Gstr6Return dsReturn = await DatabaseContext.dbGstr6Return.
                                                   Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod)
                                                   .FirstOrDefaultAsync();
                        if (dsReturn != null)
                        {
                            Gstr6RetId = dsReturn.Gstr6RetId;
                            // SummaryAsOnDate is kept only when the stored value is set, formatted
                            // as day-month-year with a 24-hour time.
                            if (dsReturn.SummaryAsOnDate != null)
                                SummaryAsOnDate = dsReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");
                        }
                        else
                        {
                            // When no return row exists, one is created and saved immediately so
                            // Gstr6RetId holds its stored key.
                            dsReturn = DatabaseContext.dbGstr6Return.Create();
                            dsReturn.ClientId = TaxPayerID;
                            dsReturn.FilingPeriod = FilingPeriod;

                            DatabaseContext.dbGstr6Return.Add(dsReturn);
                            await DatabaseContext.SaveChangesAsync();

                            Gstr6RetId = dsReturn.Gstr6RetId;
                        }

                        DataSourceReturn = dsReturn;

                        //Again load for Return Status
                        LoadReturnAckNo?.Invoke(null, null);
                    }
                    catch (Exception ex)
                    {
                        //Error Occured. MArkup Error is not showing
                        Logger.DBError(ex, ProgressPanel);
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after any caught exception as well, so a failed load still clears the busy
            // state.
            InProgress = false;
        }

        /// <summary>
        /// Replaces DataSourceReturnStatus with every return status row whose form name is "GSTR6"
        /// for the current client and period. The same context guard as LoadGSTR6Data applies, and
        /// errors are logged through DBError.
        /// </summary>
        public async Task LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || String.IsNullOrEmpty(FilingPeriod) || String.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                else
                {
                    Logger.Debug("Entered LoadReturnStatusData");
                    // Month must parse as a number, or Convert throws and the catch logs it. With
                    // a six-character FilingPeriod, Substring(2, 4) takes its last four
                    // characters, so the label is the culture's short month name, a hyphen, then
                    // those four characters.
                    String MonthString = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month)) + "-" + (FilingPeriod.Substring(2, 4));
                    ProgressPanel.progressText = "Loading .. " + MonthString;
                    InProgress = true;
                    // Lazy loading is turned on so related collections of the loaded rows can load
                    // when they are first read.
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                    // The bound collection is emptied first, so if the query throws, the grid
                    // shows no rows rather than the previous period's rows.
                    DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                    ObservableCollection<ReturnStatusModel> ds = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.
                                                                         Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR6").ToListAsync());

                    if (ds != null)
                    {
                        DataSourceReturnStatus = ds;
                    }


                    // The progress text is cleared only when the query succeeds; on error it keeps
                    // the "Loading" label.
                    ProgressPanel.progressText = "";

                    Logger.Debug("Exited LoadReturnStatusData");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            InProgress = false;
        }

        /// <summary>
        /// Passes the financial year change on to FYChanged with the same sender and arguments.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Each time a grid gets a new items source, its ActionFlag column is shown or hidden by
        /// HideTaxPayerAction. A grid without that column ends in the catch and the error is
        /// logged.
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            try
            {
                ((SfDataGrid)sender).Columns["ActionFlag"].IsHidden = HideTaxPayerAction;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Queries the API for each status row not yet marked checked, one at a time, and copies
        /// the answers into the rows. After the loop it raises CheckReturnStatusCompleted and saves
        /// all rows between the save events, even when DataSourceReturnStatus is null.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    // Rows with CheckedFlag 1 are skipped, so repeated clicks only query rows
                    // still pending.
                    foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        TxnRespWithObj<ReturnStatusModel> txn = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);

                        // This is overwritten for each row, so after the loop it shows the outcome
                        // of the last row queried.
                        ProgressPanel.apiLastAction = txn.TxnOutcome;

                        if (txn.IsSuccess)
                        {
                            if (txn.RespObj != null)
                            {
                                // StatusCode comes back as the code, optionally followed by a
                                // hyphen and its name. For a code "P" it reads "P" or "P-" plus
                                // the name, and both start with "P", so the row is marked checked
                                // and is skipped on later clicks.
                                if (txn.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                // A missing status code, remark or acknowledgement number is
                                // stored as an empty string rather than null.
                                RetStatus.StatusCode = txn?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = txn?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = txn?.RespObj?.AcknowledgementNo ?? "";
                                // The error details collection is taken over by reference from the
                                // response model.
                                RetStatus.ReturnStatusErrorDetails = txn.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed call resets the flag to 0, so the row is queried again on
                            // the next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }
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

        /// <summary>
        /// Builds a fresh ReturnStatusModel from the row's identifiers and fills StatusCode and
        /// Remark from the API reply. Exceptions never leave this method; the caller reads
        /// IsSuccess and, on success, RespObj.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as a success with no RespObj. If an exception is caught below, it is returned
            // as IsSuccess false with the exception message, and the caller then marks the row to
            // be queried again.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            // Declared before the try because it is assigned inside it.
            TxnRespWithObj<Gstr6ReturnStatusJson> txnSave;
            try
            {
                // The progress text shows the row's own TransID, while the new model below takes
                // GstSession.TxnID.
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                ResStatusModel.TransID = GstSession.TxnID;

                // The status request is sent with the ApiSession argument and the row's RefID,
                // together with the GSTIN and period passed in.
                txnSave = await SharedAPI.GetReturnStatusAsync<Gstr6ReturnStatusJson>(ApiSession, "GSTR6", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

                // The code is paired with its name from StatusCodeList: a code "X" with a list
                // entry named "Y" becomes "X-Y". A code not in the list stays "X", and a missing
                // response gives an empty string.
                string ststusCode = txnSave?.RespObj?.status_cd ?? "";
                string ststusDesc = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (ststusDesc != null)
                {
                    ststusCode = ststusCode + "-" + ststusDesc;
                }

                ResStatusModel.StatusCode = ststusCode;
                // Remark holds the transaction outcome text, not a field of the API response.
                ResStatusModel.Remark = txnSave.TxnOutcome;

                // When the response carries an error report, it is handed to MarkErrorInDataSource
                // before the result is returned.
                if (txnSave.RespObj?.error_report != null)
                {
                    MarkErrorInDataSource(txnSave.RespObj);
                }

                // RespObj is filled even when the API reports failure, but
                // btnCheckReturnStatus_Click reads it only when IsSuccess is true.
                dbTxnResp.IsSuccess = txnSave.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = txnSave.TxnOutcome;

            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }

            return dbTxnResp;
        }

        /// <summary>
        /// Loads the GSTR6 record and then its return status rows in that order, each wrapped in
        /// its Begin and Completed events. Any exception is logged through Logger.Error.
        /// </summary>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);
                await LoadGSTR6Data();
                LoadDataCompleted?.Invoke(this, null);

                LoadReturnStatusDataBegin(this, null);
                await LoadReturnStatusData();
                LoadReturnStatusDataCompleted(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Checks the license first, then asks for confirmation, saves pending edits, collects the
        /// selected schedule names and runs GenerateGstr6Json.
        /// </summary>
        private async void btnGenerateGSTR6JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {

            // A session already marked as licensed is stopped when LicenseVersion is false,
            // whatever LicenseYear holds.
            if (GstSession?.AlreadyLicenseUser ?? false)
            {
                if (LicenseVersion == false)
                {
                    MessageBox.Show(String.Format("Your Renewal is due for F.Y.{0}. Contact Sample Vendor Co. - 000-0000000", FY));
                    return;
                }
            }

            // Other sessions with LicenseVersion false are stopped only when LicenseYear is empty
            // or contains "Demo"; any other year lets generation go on.
            if (LicenseVersion == false)
            {
                if (String.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    MessageBox.Show("Your Free License Version Expired. Contact Sample Vendor Co. 000-0000000");
                    return;
                }
            }


            if (MessageBox.Show("Do you want to Generate Json file for GSTR-6 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-6 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Data is saved before generation, which then reads the in-memory record.
                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6Data();
                SaveDataCompleted?.Invoke(sender, e);

                lstGenerateSchedules = new List<string>();

                // Each checked item's content text becomes a schedule name, matched exactly
                // against "B2B", "B2BA", "CDN", "CDNA", "ISD" and "ISDA" in GenerateGstr6Json.
                foreach (CheckListBoxItem item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                {
                    lstGenerateSchedules.Add(item.Content.ToString());
                }

                ProgressPanel.apiLastAction = "";
                InProgress = true;

                // GenerateGstr6Json reads _DataSource, not DataSource, so this snapshot must be
                // set before it is called.
                _DataSource = DataSource;

                await GenerateGstr6Json();
            }

        }
    catch
    {

    }

            InProgress = false;
        }

        /// <summary>
        /// Builds the JSON only for the schedule names in lstGenerateSchedules, each through its
        /// own GSTR6Tools method filling the same Gstr6Json. A failing schedule is logged and named
        /// in strError while the others still run. The file is written, the outcome reported, and
        /// the text is then checked against the GSTR6 schema.
        /// </summary>
        public async Task GenerateGstr6Json()
        {
            try
            {

                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-6 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                SaveDialog.FileName = GSTIN + "_" + FilingPeriod;

                // Cancelling the dialog stops before any JSON is built.
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                Gstr6Json jGSTR6 = new Gstr6Json();
                StringBuilder strError = new StringBuilder();

                jGSTR6.gstin = GSTIN;
                jGSTR6.fp = _DataSource.FilingPeriod;
                // A missing gross turnover is written as 0.
                jGSTR6.gt = _DataSource.GrossTurnOver ?? 0.0;

                if (lstGenerateSchedules.Contains("B2B"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2B...";
                    try
                    {
                        // B2B and B2BA are filled on a pool thread, the other schedules on the
                        // calling thread. Each step is awaited before the next one starts, so two
                        // steps never write to jGSTR6 at the same time.
                        await Task.Run(() => GSTR6Tools.AssignB2BtoJson(_DataSource, jGSTR6));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2B, ");
                    }

                }

                if (lstGenerateSchedules.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for B2BA...";
                    try
                    {
                        await Task.Run(() => GSTR6Tools.AssignB2BAtoJson(_DataSource, jGSTR6));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("B2BA, ");
                    }

                }

                if (lstGenerateSchedules.Contains("CDN"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDN...";
                    try
                    {
                        GSTR6Tools.AssignCDNtoJson(_DataSource, jGSTR6);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDN, ");
                    }
                }



                if (lstGenerateSchedules.Contains("CDNA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for CDNA...";
                    try
                    {
                        GSTR6Tools.AssignCDNAtoJson(_DataSource, jGSTR6);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("CDNA, ");
                    }
                }

                if (lstGenerateSchedules.Contains("ISD"))
                {
                    ProgressPanel.progressText = "Checking and Generating for ISD...";
                    try
                    {
                        GSTR6Tools.AssignISDtoJson(_DataSource, jGSTR6);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ISD, ");
                    }
                }



                if (lstGenerateSchedules.Contains("ISDA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for ISDA...";
                    try
                    {
                        GSTR6Tools.AssignISDAtoJson(_DataSource, jGSTR6);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("ISDA, ");
                    }
                }


                // The whole object is written as indented text using the shared API JSON settings.
                string strjGSTR6 = JsonConvert.SerializeObject(jGSTR6, Formatting.Indented, APITools.jsonSettings);

                int Flags = 1;

                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_6_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_6_Json");
                }

                // The file goes to the path chosen in the dialog, replacing any existing file
                // there.
                File.WriteAllText(SaveDialog.FileName, strjGSTR6);

                // Each failed schedule adds its name and ", " to strError. If B2B and CDN fail,
                // the message ends in "except for schedule B2B, CDN, ".
                if (Flags != 0 && strError.ToString() == "")
                {
                    ProgressPanel.apiLastAction = "GSTR-6 Json Generated Successfully";
                }
                else
                {
                    ProgressPanel.apiLastAction = "GSTR-6 Json Generated Successfully except for schedule " + strError.ToString();
                }

                // Validation runs after the file is written, so a file that fails the schema is
                // still on disk.
                JSonValidatorResponse jsonResp = Shared.ValidateJson("GSTR6", strjGSTR6);
                // Errors from an earlier run are cleared first; a new error list is bound to
                // ErrorList only when the result is invalid and has errors.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }

                if (jsonResp.Valid == false)
                {
                    MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-6. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");
                    if (jsonResp.ErrorList != null)
                    {
                        SchemaErrorList = jsonResp.ErrorList;
                        ErrorList.ItemsSource = SchemaErrorList;
                    }
                }
                else
                {
                    MessageBox.Show("File Generated Successfully. You can upload it on GST Portal by using IE,Chrome...etc");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Sets the upload flag on every record of the selected schedules and then saves. Nothing
        /// changes when ReturnStatus contains "Return Filed" or "Submitted" or when the user
        /// declines; a null ReturnStatus is allowed.
        /// </summary>
        private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {

            if ((ReturnStatus?.Contains("Return Filed") ?? false) | (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                return;
            }

            // The list is rebuilt on each use, so only the schedules checked now are affected.
            lstMarkAsUploadedSchedules = new List<string>();
            foreach (CheckListBoxItem item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
            {
                lstMarkAsUploadedSchedules.Add(item.Content.ToString());
            }



            if (MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Flags are set before the save so that the save writes them.
                await SetUploadFlag(lstMarkAsUploadedSchedules);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6Data();
                SaveDataCompleted?.Invoke(sender, e);
            }

                ProgressPanel.apiLastAction = "";
                InProgress = true;


            }
    catch (Exception ex)
    {
        Logger.DBError(ex, ProgressPanel);
    }
            InProgress = false;
        }

        /// <summary>
        /// Clears the upload flag for the selected schedules and saves, behind the same return
        /// status check and a confirmation. It is the reverse of btnMarkAsUploaded_DropDownClosed.
        /// </summary>
        private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
            if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
            {
                MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                return;
            }

            lstUnmarkAsUploadedSchedules = new List<string>();
            foreach (CheckListBoxItem item in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
            {
                lstUnmarkAsUploadedSchedules.Add(item.Content.ToString());
            }

            if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The flags are cleared before the save starts, so SaveGSTR6Data writes the
                // cleared values.
                UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR6Data();
                SaveDataCompleted?.Invoke(sender, e);
            }

                ProgressPanel.apiLastAction = "";
                InProgress = true;


            }
    catch (Exception ex)
    {
        Logger.DBError(ex, ProgressPanel);
    }
            InProgress = false;
        }
    }
}
