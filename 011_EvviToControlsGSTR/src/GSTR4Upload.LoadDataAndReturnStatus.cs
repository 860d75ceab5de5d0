/*
 * Loads the GSTR-4 working data and its saved upload-status rows for the current taxpayer and
 * filing period into this control, lets the user ask the GST portal for the status of earlier
 * uploads, and starts JSON generation. The Load button drives the main path: LoadGSTR4DataAsync
 * finds or creates the Gstr4 and Gstr4Return rows and binds them to DataSource and
 * DataSourceReturn, then LoadReturnStatusDataAsync fills DataSourceReturnStatus. The status check
 * walks DataSourceReturnStatus, calls GetReturnStatusDataAsync for each pending row, copies the
 * portal reply back into that row and then saves. Both loaders need their database context,
 * FilingPeriod and ViewMode set beforehand, and InProgress is raised and cleared around each long
 * operation.
 */
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;
using static EvviTo.Core.Gstr4;
using static EvviTo.Core.Gstr4Return.Gstr4Summary;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4.xaml
    /// </summary>
    public partial class GSTR4Upload : ApiUCBase
    {
        #region  Data Load Save Button Events

        /// <summary>
        /// Runs as async void, so callers cannot await it. btnLoad_Click awaits
        /// LoadGSTR4DataAsync instead, so LoadDataCompleted is raised after the data has loaded.
        /// </summary>
        public async void LoadGSTR4Data()
        {
            await LoadGSTR4DataAsync();
        }

        private async Task LoadGSTR4DataAsync()
        {
            try
            {
                // Without a context, period or view mode the lookup has no key, so the method
                // returns at once, before InProgress is raised.
                if (DatabaseContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }

                Logger.Debug("Entered LoadGSTR4Data");

                ProgressPanel.progressText = "Loading...";
                InProgress = true;

                // One Gstr4 row is expected per client, filing period and view mode; if several
                // match, the first is used.
                Gstr4 ds = DatabaseContext.dbGstr4.Where(s => s.ClientId == TaxPayerID
                                           && s.FilingPeriod == FilingPeriod
                                           && s.ViewMode == ViewMode).FirstOrDefault();

                if (ds != null)
                {
                    Gstr4ID = ds.Gstr4Id;
                    ProgressPanel.dbLastAction = "GSTR4 Loaded for " + FilingPeriod;
                }
                else
                {
                    // When no row matches, a new one is added and saved at once, so Gstr4Id holds
                    // its saved value before it is copied into Gstr4ID and, further down, into the
                    // ITC cash balance entry.
                    ds = DatabaseContext.dbGstr4.Create();
                    ds.ClientId = TaxPayerID;
                    ds.FilingPeriod = FilingPeriod;
                    ds.GSTIN = GSTIN;
                    ds.ViewMode = ViewMode;
                    DatabaseContext.dbGstr4.Add(ds);

                    // RemoveBlankRows runs before this save, and AddBlankRows runs again after the
                    // data is bound below.
                    await RemoveBlankRows();

                    await DatabaseContext.SaveChangesAsync();

                    Gstr4ID = ds.Gstr4Id;
                    ProgressPanel.dbLastAction = "GSTR4 Loaded for " + FilingPeriod;
                }


                // GSTIN is set on a found row as well, so the bound row carries the control's
                // current GSTIN; this assignment is not saved here.
                ds.GSTIN = GSTIN;

                // Only the first ITC cash balance entry is used. When there is none, one is
                // created, linked by Gstr4Id and GSTIN, and added to the row's collection, so
                // ITCCashBalance and the data source hold the same object and edits through either
                // reach the other.
                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0)
                {
                    ITCCashBalance = ds.ItcCashBalDetails.FirstOrDefault();
                }
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<ITCCashBalanceDetails>();
                    ITCCashBalance = new ITCCashBalanceDetails();
                    ITCCashBalance.Gstr4Id = ds.Gstr4Id;
                    ITCCashBalance.GSTIN = ds.GSTIN;
                    ds.ItcCashBalDetails.Add(ITCCashBalance);
                }

                // DataSource is assigned before LoadTotal and AddBlankRows, which are passed this
                // control rather than the row.
                DataSource = ds;

                LoadTotal(this);

                AddBlankRows(this);

                // Grouping is cleared on every schedule grid so each newly loaded period starts
                // ungrouped.
                sfb2binv.GroupColumnDescriptions.Clear();
                sfb2bainv.GroupColumnDescriptions.Clear();
                sfb2bur.GroupColumnDescriptions.Clear();
                sfb2bura.GroupColumnDescriptions.Clear();
                sfimps.GroupColumnDescriptions.Clear();
                sfimpsa.GroupColumnDescriptions.Clear();
                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurainv.GroupColumnDescriptions.Clear();
                sftxos.GroupColumnDescriptions.Clear();
                sftxosa.GroupColumnDescriptions.Clear();
                sfAT.GroupColumnDescriptions.Clear();
                sfATA.GroupColumnDescriptions.Clear();
                sfAdadj.GroupColumnDescriptions.Clear();
                sfATAadj.GroupColumnDescriptions.Clear();
                sfTDS.GroupColumnDescriptions.Clear();

                // Any failure in this block is reported, not rethrown, so a problem loading the
                // return summary never blocks the invoice data already bound above.
                try
                {
                    // Each schedule tab header is reset to black before the new period's data is
                    // shown.
                    TabB2B.Foreground = Brushes.Black;
                    TabB2BA.Foreground = Brushes.Black;
                    TabB2BUR.Foreground = Brushes.Black;
                    TabB2BURA.Foreground = Brushes.Black;
                    TabImps.Foreground = Brushes.Black;
                    TabImpsa.Foreground = Brushes.Black;
                    TabCDNR.Foreground = Brushes.Black;
                    TabCDNRA.Foreground = Brushes.Black;
                    TabCDNUR.Foreground = Brushes.Black;
                    TabCDNURA.Foreground = Brushes.Black;
                    TabTXOS.Foreground = Brushes.Black;
                    TabTXOSA.Foreground = Brushes.Black;
                    TabAtadj.Foreground = Brushes.Black;
                    TabAtAadj.Foreground = Brushes.Black;
                    TabAT.Foreground = Brushes.Black;
                    TabATA.Foreground = Brushes.Black;
                    TabTDS.Foreground = Brushes.Black;

                    // The return row is keyed by client and filing period only, not by view mode,
                    // so both view modes share one Gstr4Return.
                    Gstr4Return dsReturn = DatabaseContext.dbGstr4Return.Where(s => s.ClientId == TaxPayerID
                                               && s.FilingPeriod == FilingPeriod)
                                               .FirstOrDefault();

                    if (dsReturn != null)
                    {
                        Gstr4RetId = dsReturn.Gstr4RetId;
                        if (dsReturn.SummaryAsOnDate != null)
                        {
                            // The date is shown as day-month-year with a 24-hour time; when the
                            // date is null, SummaryAsOnDate keeps whatever value it had before.
                            SummaryAsOnDate = dsReturn.SummaryAsOnDate.Value.ToString("dd-MM-yyyy HH:mm");

                        }
                    }
                    else
                    {
                        // As with the Gstr4 row, a new return row is saved at once so Gstr4RetId
                        // holds its saved value.
                        dsReturn = DatabaseContext.dbGstr4Return.Create();
                        dsReturn.ClientId = TaxPayerID;
                        dsReturn.FilingPeriod = FilingPeriod;
                        DatabaseContext.dbGstr4Return.Add(dsReturn);

                        await DatabaseContext.SaveChangesAsync();

                        Gstr4RetId = dsReturn.Gstr4RetId;
                    }

                    DataSourceReturn = dsReturn;

                    // The event is raised only after DataSourceReturn is set, so handlers can read
                    // the return row.
                    LoadReturnAckNo?.Invoke(null, null);

                    // Only the first summary's payable details are used; an empty Gstr4Summaries,
                    // or a first summary with no details, leaves TaxPayableSummary as a new empty
                    // collection.
                    ObservableCollection<TaxPayableSummary> TaxpayableList = DataSourceReturn.Gstr4Summaries.Select(x => x.TaxPayableSummaryDetails).FirstOrDefault();

                    if (TaxpayableList != null)
                    {
                        TaxPayableSummary = TaxpayableList;
                        foreach (var item in TaxPayableSummary)
                        {
                            // Each payable row is stamped with the period now loaded.
                            item.FilingPeriod = FilingPeriod;
                        }
                    }
                    else
                    {
                        TaxPayableSummary = new ObservableCollection<TaxPayableSummary>();

                    }

                    // Paid details follow the same rule: the first summary's list, or a new empty
                    // collection.
                    ObservableCollection<TaxPaidEntrieSummary> TaxpaidList = DataSourceReturn.Gstr4Summaries.Select(x => x.TaxPaidSummaryDetails).FirstOrDefault();

                    if (TaxpaidList != null)
                    {
                        TaxPaidSummary = TaxpaidList;
                    }
                    else
                    {
                        TaxPaidSummary = new ObservableCollection<TaxPaidEntrieSummary>();

                    }

                }
                catch (Exception ex)
                {
                    Logger.DBError(ex, ProgressPanel);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Reached after either catch, so the busy flag clears after a failure as well.
            InProgress = false;
        }

        public async void LoadReturnStatusData()
        {
            await LoadReturnStatusDataAsync();
        }

        private async Task LoadReturnStatusDataAsync()
        {
            try
            {
                if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }

                Logger.Debug("Entered LoadReturnStatusData");

                // Builds the progress label from the month box text plus characters 2 to 5 of
                // FilingPeriod; a FilingPeriod shorter than six characters throws here and is
                // logged by the catch below.
                string period = cboMonth.Text + '-' + FilingPeriod.Substring(2, 4);
                ProgressPanel.progressText = "Loading .. " + period;
                InProgress = true;

                // With lazy loading on, related data of the returned status rows is fetched when
                // first read.
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                // The list is emptied before the query, so if the query throws, the grid shows no
                // rows rather than another period's.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();

                // Only status rows for this client and period with form name "GSTR4" are loaded.
                var ds = new ObservableCollection<ReturnStatusModel>(await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID
                                                     && s.FilingPeriod == FilingPeriod
                                                     && s.FormName == "GSTR4").ToListAsync());

                if (ds != null)
                {
                    DataSourceReturnStatus = ds;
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

        #endregion

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
            try
            {
                // Each time a grid gets new items, its ActionFlag column's visibility follows
                // HideTaxPayerAction; a grid without that column throws, and the error is logged.
                if (sender is SfDataGrid grid && grid != null)
                    grid.Columns["ActionFlag"].IsHidden = HideTaxPayerAction;
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;

            try
            {

                if (DataSourceReturnStatus != null)
                {
                    // Rows with CheckedFlag 1 are skipped; every other row is queried one after
                    // another, in list order.
                    foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus.Where(x => x.CheckedFlag != 1))
                    {
                        TxnRespWithObj<ReturnStatusModel> dbResp = await GetReturnStatusDataAsync(GstSession, GSTIN, ReturnPeriodForFiling, RetStatus);
                        // The panel shows the outcome of the latest call only.
                        ProgressPanel.apiLastAction = dbResp.TxnOutcome;

                        if (dbResp.IsSuccess)
                        {
                            if (dbResp.RespObj != null)
                            {
                                // A status code starting with "P" marks the row as checked, so
                                // later runs skip it; any other code leaves the flag as it is and
                                // the row is asked about again next time.
                                if (dbResp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }

                                RetStatus.StatusCode = dbResp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = dbResp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = dbResp?.RespObj?.AcknowledgementNo ?? "";
                                // The error details are copied from the new model built in
                                // GetReturnStatusDataAsync.
                                RetStatus.ReturnStatusErrorDetails = dbResp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed call sets the flag back to 0 so the row is tried again on
                            // the next check.
                            RetStatus.CheckedFlag = 0;
                        }
                    }
                }

                // The completed event fires once, after every row has been tried, and the save
                // that follows is bracketed by its Begin and Completed events.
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
        /// Builds a fresh ReturnStatusModel rather than changing RetStatus; the caller copies
        /// selected fields across. TransID comes from GstSession.TxnID, not from RetStatus.TransID,
        /// which only appears in the progress text.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // The result starts out as a success. If an exception occurs before the portal reply
            // is copied in, the caller sees a failure with a null RespObj and nothing is updated.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel> { IsSuccess = true, TxnOutcome = "" };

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

                // The status is requested by the row's RefID for form "GSTR4";
                // LogUploadDownloadJson is passed through to the shared API call.
                TxnRespWithObj<Gstr4ReturnStatusJson> dsResp = await SharedAPI.GetReturnStatusAsync<Gstr4ReturnStatusJson>(ApiSession, "GSTR4", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);

                // A missing reply gives an empty code. A code found in SharedLists.StatusCodeList
                // gets its name appended, so a code X named Y becomes "X-Y"; a code not in the
                // list is kept as it is.
                string ststusCode = dsResp?.RespObj?.status_cd ?? "";
                string status_desc = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();

                if (status_desc != null)
                {
                    ststusCode = ststusCode + "-" + status_desc;
                }

                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = dsResp.TxnOutcome;


                // When the portal returns an error report, it is passed to MarkErrorInDataSource
                // to mark the matching data.
                if (dsResp.RespObj != null && dsResp.RespObj.error_report != null)
                {
                    MarkErrorInDataSource(dsResp.RespObj);
                }

                // RespObj is filled even when the API call reports failure; the caller reads
                // RespObj only when IsSuccess is true.
                dbTxnResp.IsSuccess = dsResp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = dsResp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }

            return dbTxnResp;
        }


        private async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                LoadDataBegin?.Invoke(this, null);
                // The loaders are awaited in turn, so they do not run at the same time and each
                // Completed event fires after its data is ready.
                await LoadGSTR4DataAsync();
                LoadDataCompleted?.Invoke(this, null);

                LoadReturnStatusDataBegin(this, null);
                await LoadReturnStatusDataAsync();
                LoadReturnStatusDataCompleted(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private async void btnGenerateGSTR4JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // A user marked as already licensed whose LicenseVersion is false sees a renewal
                // message for the current FY and nothing is generated.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Sample Software Co. - 0000-0000000", FY));
                    return;
                }

                if (MessageBox.Show("Do you want to Generate Json file for GSTR-4 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-4 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The data is saved first, so the JSON is built from the edits made so far.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR4Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    lstGenerateSchedules = new List<string>();
                    // The text of each schedule ticked in the drop-down's CheckListBox is stored
                    // in lstGenerateSchedules before GenerateGstr4Json is called.
                    foreach (CheckListBoxItem item in (((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems))
                    {
                        lstGenerateSchedules.Add(item.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;

                    // GenerateGstr4Json is called without await, and InProgress is cleared as soon
                    // as the call returns.
                    GenerateGstr4Json();
                }
            }
            catch
            {

            }

            // Reached when the user answers Yes or No and after any exception, but not after the
            // renewal message, which returns earlier.
            InProgress = false;
        }

    }
}
