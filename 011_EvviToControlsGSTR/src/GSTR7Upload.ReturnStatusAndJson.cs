/*
 * Runs the return-status and JSON-file side of the GSTR-7 screen. It marks the schedule tabs that
 * hold data and loads the stored return-status rows for the client and period. It then queries the
 * GST API for each unchecked row and saves the results. It also builds a JSON file for the TDS and
 * TDSA schedules picked in a drop-down and checks that file against the GSTR-7 schema. Button
 * handlers wrap each step in Begin/Completed events, and InProgress with the ProgressPanel text is
 * shared state for showing work underway. lstGenerateSchedules is filled by the generate drop-down
 * and later read by the mark-all and unmark-all buttons.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.GSTR7;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// Resets both tab headers to regular weight, then bolds TDS or TDSA when at least one row
        /// in that list has any of the tested fields set. Distinct over the projection only removes
        /// duplicates, so Count() &gt; 0 is true exactly when the filter keeps a row.
        /// </summary>
        private void MarkSchedulesWithData(GSTR7 dsGSTR7)
        {
            try
            {
                TabTDS.FontWeight = FontWeights.Regular;
                TabTDSA.FontWeight = FontWeights.Regular;
                // A null GSTR7 object leaves both tabs regular.
                if (dsGSTR7 != null)
                {
                    // If Tds is null, the ?. chain yields a null int?, and null > 0 is false, so
                    // the tab stays regular instead of throwing.
                    if (dsGSTR7.Tds?.Where(x => x.GSTIN != null || x.AmountDeducted != null)
                            .Select(x => new { GSTIN = x.GSTIN, AssessableValue = x.AmountDeducted })
                            .Distinct().Count() > 0)
                    {
                        TabTDS.FontWeight = FontWeights.Bold;
                        sftdsinv.FontWeight = FontWeights.Regular;
                    }

                    // For TDSA, a row counts if GSTIN, OriginalGSTIN or AmountDeducted is set, or
                    // if Originalmonth and OriginalAmountDeducted are both set. For example, a row
                    // with only Originalmonth filled does not bold the tab.
                    if (dsGSTR7.Tdsa?
                        .Where(x => x.GSTIN != null || x.OriginalGSTIN != null || (x.Originalmonth != null && x.OriginalAmountDeducted != null) || x.AmountDeducted != null)
                        .Select(x => new { GSTIN = x.GSTIN, OriginalGSTIN = x.OriginalGSTIN, OriginalMonth = x.Originalmonth, OriginalAmountDeducted = x.OriginalAmountDeducted, AmountDeducted = x.AmountDeducted })
                        .Distinct().Count() > 0)
                    {
                        TabTDSA.FontWeight = FontWeights.Bold;
                        sftdsainv.FontWeight = FontWeights.Regular;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Replaces DataSourceReturnStatus with the GSTR7 return-status rows stored for this client
        /// and filing period. It silently does nothing while the context, FilingPeriod or ViewMode
        /// is missing.
        /// </summary>
        public async Task LoadReturnStatusData()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    return;
                Logger.Debug("Entered LoadReturnStatusData");

                // Builds the progress label from the month abbreviation and characters 2–5 of
                // FilingPeriod. With Month "04" and FilingPeriod "042023" under an English
                // culture, this gives "Apr-2023". A Month outside 1–13, such as "00", makes
                // GetAbbreviatedMonthName throw, which ends in the catch below.
                string ForMonth = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName((Convert.ToInt16(Month)))
                    + "-" + FilingPeriod.Substring(2, 4);

                ProgressPanel.progressText = "Loading .. " + ForMonth;
                InProgress = true;
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                // The collection is emptied before the query runs, so a failing query leaves an
                // empty list rather than rows from an earlier period.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                // Filters on TaxPayerID, the exact FilingPeriod and the fixed form name "GSTR7".
                ObservableCollection<ReturnStatusModel> TempDataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR7").ToListAsync());

                if (TempDataSourceReturnStatus != null) DataSourceReturnStatus = TempDataSourceReturnStatus;

                ProgressPanel.progressText = "";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Sits outside the try, so the busy state clears after both success and a logged
            // failure.
            InProgress = false;
        }

        /// <summary>
        /// Demo or unlicensed users are limited to the current and previous financial years. The
        /// first four characters of FY are compared as integers with those of Shared.GetPrevFY(),
        /// and an earlier start year is rejected.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(FY))
                {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true)
                    {
                        //Allow to work for only Current FY and Previous FY
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                        {
                            System.Windows.Forms.MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Software Co., Springfield at 0000-0000000");
                            // After resetting to the current FY, FYChanged is raised only when a
                            // month is chosen (Month not "00"). The return then stops the second
                            // raise at the end of the method.
                            FY = Shared.GetCurrFY();
                            if (Month != "00")
                                FYChanged?.Invoke(sender, e);
                            return;
                        }
                    }
                }
            }
            catch { }
            // Raised for every accepted selection, and also when the check above throws, because
            // that exception is swallowed.
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Each time a grid gets a new items source, its ActionFlag column is shown or hidden from
        /// HideTaxPayerAction. A sender that is not an SfDataGrid fails the cast and is logged.
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            try
            {
                SfDataGrid FDGrid = (SfDataGrid)sender;
                FDGrid.Columns["ActionFlag"].IsHidden = HideTaxPayerAction;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Queries the portal status for every row not yet marked final (CheckedFlag != 1), copies
        /// the results onto the rows, and then saves them. Rows are handled one at a time, each
        /// awaiting its own API call.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion)) return;

            ProgressPanel.apiLastAction = "";
            InProgress = true;

            try
            {
                if (DataSourceReturnStatus != null)
                {
                    // CheckedFlag 1 marks a row whose status is already settled, so repeated
                    // clicks skip it.
                    IEnumerable<ReturnStatusModel> temp = DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1);
                    foreach (ReturnStatusModel RetStatus in temp)
                    {

                        TxnRespWithObj<ReturnStatusModel> retTemp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        var TxnResp = retTemp;
                        ProgressPanel.apiLastAction = TxnResp.TxnOutcome;
                        if (TxnResp.IsSuccess)
                        {
                            if (TxnResp.RespObj != null)
                            {
                                // A status string starting with "P" sets CheckedFlag to 1, so that
                                // row is not requested again. The code is the prefix of StatusCode
                                // because GetReturnStatusDataAsync puts the code before any
                                // description.
                                if (TxnResp.RespObj.StatusCode.ToString().StartsWith("P")) RetStatus.CheckedFlag = 1;

                                RetStatus.StatusCode = TxnResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = TxnResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = TxnResp?.RespObj?.AcknowledgementNo ?? "";
                                RetStatus.ReturnStatusErrorDetails = TxnResp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed call resets the flag to 0, so the row is retried on the
                            // next click.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }

                // The save runs even when there were no rows to check, and its Begin/Completed
                // events bracket the await so listeners see it finish.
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
        /// Calls the return-status API for one stored row's RefID and returns a fresh model that
        /// copies the row's keys. TransID is taken from GstSession rather than from the row, and
        /// ApiSession is the session actually used for the call. The caller reads RespObj only when
        /// IsSuccess is true.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as a success with no RespObj. If an exception is logged below, the caller
            // gets IsSuccess false and a null RespObj, and queries that record again next time.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };

            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";

                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                ResStatusModel.TransID = GstSession.TxnID;

                TxnRespWithObj<Gstr7ReturnStatusJson> TxnResp = await SharedAPI.GetReturnStatusAsync<Gstr7ReturnStatusJson>(ApiSession, "GSTR7", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                // A missing response or status gives an empty code.
                var ststusCode = TxnResp?.RespObj?.status_cd ?? "";

                // Looks the code up in SharedLists.StatusCodeList. If the list maps code X to name
                // Y, StatusCode becomes "X-Y"; an unlisted code stays bare.
                var ststusCodeDeatils = (from x in SharedLists.StatusCodeList
                                         where x.Code == ststusCode
                                         select x.Name).FirstOrDefault();

                if (ststusCodeDeatils != null)
                    ststusCode = ststusCode + "-" + ststusCodeDeatils;

                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = TxnResp.TxnOutcome;

                // Only a response carrying an error_report is passed on for marking rows in the
                // data source.
                if (TxnResp.RespObj != null && TxnResp.RespObj != null && TxnResp.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(TxnResp.RespObj);
                }

                // RespObj is filled even when the API reports failure, but the caller ignores it
                // in that case.
                dbTxnResp.IsSuccess = TxnResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = TxnResp.TxnOutcome;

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
        /// Loads the GSTR-7 data and then its return status, each between its Begin and Completed
        /// events. An exception at any step skips the remaining steps and is only logged.
        /// </summary>
        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);
                await LoadGSTR7Data();
                LoadDataCompleted?.Invoke(this, null);

                LoadReturnStatusDataBegin.Invoke(this, null);
                await LoadReturnStatusData();
                LoadReturnStatusDataCompleted.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Checks the license, asks for confirmation, and saves the grid data. It then records the
        /// schedules checked in the drop-down and generates the JSON file from them.
        /// </summary>
        private async void btnGenerateGSTR7JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // An existing license holder whose current year is not licensed gets the renewal
                // message. Otherwise, an unlicensed demo or blank license year is refused next.
                if (GstSession?.AlreadyLicenseUser == true && !LicenseVersion)
                {
                    System.Windows.MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Software Co. - 0000-0000000");
                    return;
                }
                if (!LicenseVersion)
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        System.Windows.MessageBox.Show("Your Free License Version Expired. Contact Example Software Co.. 0000-0000000");
                        return;
                    }


                if (System.Windows.MessageBox.Show("Do you want to Generate Json file for GSTR-7 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-1 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The save happens before generation, so an exception while saving skips file
                    // generation entirely.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    // The list is rebuilt from the checked drop-down items. Its entries must read
                    // exactly "TDS" or "TDSA" for GenerateGSTR7Json to include that schedule, and
                    // the mark-all buttons reuse it later.
                    lstGenerateSchedules = new List<string>();
                    foreach (CheckListBoxItem elm in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                    {
                        lstGenerateSchedules.Add(elm.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    // GenerateGSTR7Json reads this snapshot, so it must be assigned before the
                    // call.
                    _DataSource = DataSource;

                    await GenerateGSTR7Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Asks for a target path, fills a GSTR7Json with GSTIN, filing period and each selected
        /// schedule, writes it, and then validates it against the GSTR-7 schema. It relies on
        /// _DataSource and lstGenerateSchedules being set by the caller.
        /// </summary>
        public async Task GenerateGSTR7Json()
        {
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "GSTR-7 JSon Files (*.json)|*.json";
                SaveDialog.FilterIndex = 1;
                // Suggests a name such as GSTIN_042023 built from the data source's GSTIN and
                // filing period.
                SaveDialog.FileName = _DataSource.GSTIN + "_" + _DataSource.FilingPeriod;
                if (SaveDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    ProgressPanel.apiLastAction = "File Generation Cancel";
                    return;
                }

                GSTR7Json jGSTR7 = new GSTR7Json();
                StringBuilder strError = new StringBuilder();
                jGSTR7.gstin = _DataSource.GSTIN;
                jGSTR7.fp = _DataSource.FilingPeriod;

                if (lstGenerateSchedules.Contains("TDS"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TDS...";
                    try
                    {
                        // Each schedule is converted on a worker thread. A failure is logged and
                        // the schedule name is added to strError, while the other schedule still
                        // goes into the file.
                        await Task.Run(() => GSTR7Tools.AssignTDStoJson(_DataSource, jGSTR7));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("TDS, ");
                    }
                }
                if (lstGenerateSchedules.Contains("TDSA"))
                {
                    ProgressPanel.progressText = "Checking and Generating for TDSA...";
                    try
                    {
                        await Task.Run(() => GSTR7Tools.AssignTDSAtoJson(_DataSource, jGSTR7));
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        strError.Append("TDSA, ");
                    }
                }

                var responseBody = Newtonsoft.Json.JsonConvert.SerializeObject(jGSTR7, Newtonsoft.Json.Formatting.Indented, APITools.jsonSettings);
                int AnyRecordCount = 1;
                
                // Ensures the GSTR_7_Json folder under the application directory exists; this is
                // the folder btnOpenFolder_Click opens.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "GSTR_7_Json"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "GSTR_7_Json");
                }
                // Writes to the path chosen in the dialog, whatever folder that is.
                File.WriteAllText(SaveDialog.FileName, responseBody);
                // For example, if only TDSA fails, the status reads "…except for schedule TDSA, ".
                if (AnyRecordCount != 0 && strError.ToString() == "")
                    ProgressPanel.apiLastAction = "GSTR-7 Json Generated Successfully";
                else
                    ProgressPanel.apiLastAction = "GSTR-7 Json Generated Successfully except for schedule " + strError.ToString();

                // Validation happens after the file is written, so a schema-invalid file is still
                // saved and only reported.
                JSonValidatorResponse JValidate = Shared.ValidateJson("GSTR7", responseBody);

                // Old schema errors are cleared first, so the error tab shows only this run's
                // results.
                SchemaErrorList?.Clear();
                if (!JValidate.Valid)
                {
                    System.Windows.MessageBox.Show("File Generated Successfully. But it is not valid as per Json Schema of GSTR-7. Please check Place of Supply, Date, Invoice Type,..etc given properly. Check Schema Validation Error Tab");
                    if (JValidate.ErrorList != null) 
                    {
                        SchemaErrorList = JValidate.ErrorList;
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
        /// Only raises UploadGstr7OnPortal; the actual upload is left to whoever subscribes.
        /// </summary>
        private void btnUploadGSTR7JsonOnGSTPortal_Click(object sender, RoutedEventArgs e)
        {
            UploadGstr7OnPortal?.Invoke(this, null);
        }

        /// <summary>
        /// Opens the application's GSTR_7_Json folder in Explorer.
        /// </summary>
        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {           
            Process.Start("explorer.exe", AppDomain.CurrentDomain.BaseDirectory + "GSTR_7_Json");
        }

        /// <summary>
        /// Works on the schedules last chosen in the generate drop-down. After confirmation it sets
        /// their upload flag and saves, so later generated files leave those records out.
        /// </summary>
        private async void btnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    await SetUploadFlag(lstGenerateSchedules, true);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears the upload flag for the schedules last chosen for generation, then saves the
        /// data.
        /// </summary>
        private async void btnUnMarkAllAsUploaded_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    UnmarkUploadFlag(lstGenerateSchedules);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Refused while ReturnStatus contains "Return Filed" or "Submitted", matched
        /// case-sensitively. Otherwise it flags the schedules checked in this drop-down, which are
        /// kept in their own list apart from the generate selection.
        /// </summary>
        private async void btnMarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }

                lstMarkAsUploadedSchedules = new List<string>();
                foreach (CheckListBoxItem elm in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                {
                    lstMarkAsUploadedSchedules.Add(elm.Content.ToString());
                }

                if (MessageBox.Show("Do you want mark all record in selected schedule as Uploaded (i.e. Software Upload Flag) so that in next file it will not be consider for upload?", "Mark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    await SetUploadFlag(lstMarkAsUploadedSchedules, true);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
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
        /// Mirror of the mark handler: the same status guard applies, the selected schedules'
        /// upload flags are cleared, and the data is saved.
        /// </summary>
        private async void btnUnmarkAsUploaded_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("This Action Not Allowed as your Return Status is '" + ReturnStatus + "'");
                    return;
                }
                lstUnmarkAsUploadedSchedules = new List<string>();
                foreach (CheckListBoxItem elm in ((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                {
                    lstUnmarkAsUploadedSchedules.Add(elm.Content.ToString());
                }
                if (MessageBox.Show("Do you want Clear all record Uploaded Flag (i.e. Software Upload Flag)?", "Unmark Record as Uploaded", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    UnmarkUploadFlag(lstUnmarkAsUploadedSchedules);

                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR7Data();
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
