/*
 * Loads GSTR-1 return-status rows and recent download-token rows from the database for the
 * selected client and filing period. It asks the government portal for the status of each
 * unchecked reference ID and writes the result back onto the bound rows before saving them. It
 * also enforces licence and record-count limits before generating the GSTR-1 JSON file. The
 * methods share the InProgress flag, ProgressPanel text and the DataSourceReturnStatus collection,
 * and they raise begin and completed events so callers can follow each load, check and save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Media;
using System.Globalization;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.JsonModels;
using System.Data.Entity;
using System.Data;
using System.Diagnostics;
using System.Security.Cryptography;
using GenerateUDIN;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Load Data from Database

        public async Task LoadReturnStatusData()
        {
            try
            {
                // Month "00" stands for all months (see the Generate JSON check), so nothing is
                // loaded then; the completion event at the end is still raised.
                if (Month != "00")
                {
                    // The return below leaves the method before the code after the try block runs,
                    // so the completion event has to be raised here. InProgress is left unchanged
                    // on this path.
                    if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    {
                        LoadReturnStatusDataCompleted?.Invoke(this, null);
                        return;
                    }
                    Logger.Debug("Entered LoadReturnStatusData");
                    // Builds a display label from the month number and characters 2–5 of
                    // FilingPeriod. With Month "04" and FilingPeriod "042024", an English culture
                    // gives "Apr-2024". A month value outside the culture's range throws, and the
                    // catch below logs it.
                    string strRetPeriod = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month)) + "-" + FilingPeriod.Substring(2, 4);
                    ProgressPanel.progressText = "Loading .. " + strRetPeriod;
                    InProgress = true;
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                    // The collection is replaced before the query, so a failed query leaves the
                    // grid bound to an empty list rather than the previous period's rows.
                    DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                    // Only GSTR1 rows for this taxpayer and filing period are read. ToListAsync
                    // runs the query asynchronously against the Entity Framework context.
                    var list = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1").ToListAsync();
                    ObservableCollection<ReturnStatusModel> observableData = new ObservableCollection<ReturnStatusModel>(list);
                    if (observableData != null) DataSourceReturnStatus = observableData;
                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadReturnStatusData");
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Reached after both success and a logged failure, so the busy state is always cleared
            // on this path.
            InProgress = false;
            // The completion event has its own try block, so an exception thrown by a subscriber
            // is ignored and does not reach the caller.
            try
            {
                LoadReturnStatusDataCompleted?.Invoke(this, null);
            }
            catch
            {

            }

        }

        public async Task LoadTokenDetailsData()
        {
            try
            {
                // Tokens are only relevant in the "Download Data" view, and the "all months"
                // selection is excluded.
                if (Month != "00" && ViewMode == "Download Data")
                {
                    if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode)) return;
                    Logger.Debug("Entered LoadTokenDetailsData");
                    InProgress = true;
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                    DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                    // Only tokens from the last 48 hours are kept. A token stamped 49 hours before
                    // now is filtered out by the query below.
                    DateTime fromDate = DateTime.Now.AddDays(-2);
                    var list = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR1" && s.TokenDate >= fromDate).ToListAsync();
                    ObservableCollection<DownloadTokenDetailModel> observableData = new ObservableCollection<DownloadTokenDetailModel>(list);
                    if (observableData != null) DataSourceTokenDetails = observableData;
                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadTokenDetailsData");
                }
            }

            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
        }

        #endregion

        #region Calling Events

        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Demo mode is assumed when LicenseYear is empty or contains "DEMO" in any letter
                // case.
                if (!string.IsNullOrEmpty(FY))
                {
                    bool? IsDemo = string.IsNullOrEmpty(LicenseYear) || (LicenseYear?.ToUpper()?.Contains("DEMO") ?? false);
                    if (IsDemo == true)
                    {
                        // Compares the first four characters of each FY label as a year. Any FY
                        // that starts before the previous FY is refused in demo mode.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                        {
                            MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Northwind Softworks at 000-0000000");
                            // The selection is reset to the current FY and FYChanged is raised
                            // here. The return keeps the event from being raised a second time
                            // below.
                            FY = Shared.GetCurrFY();
                            FYChanged?.Invoke(sender, e);
                            return;
                        }
                    }
                }
            }
            catch { }
            // Raised for every accepted FY, including licensed users, and also after an exception
            // that the empty catch ignored.
            FYChanged?.Invoke(sender, e);
        }

        #endregion

        #region Control Events

        private void Grid_ItemsSourceChanged(object sender, GridItemsSourceChangedEventArgs e)
        {
        }

        #endregion

        #region Retrieve Data from Govt Server

        /// <summary>
        /// Queries the portal for unchecked rows, then raises CheckReturnStatusCompleted and saves
        /// all rows. The save runs even when there is nothing to query.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    // When exactly one reference ID is selected, only the matching row is queried.
                    // Every other unchecked row that already holds a status from an earlier check
                    // is marked 1 without a portal call; a row never checked stays open.
                    if (lstReferenceID != null && (lstReferenceID?.Count() ?? 0) == 1)
                    {
                        // Rows with CheckedFlag 1 were settled by an earlier check and are
                        // skipped.
                        foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            if (RetStatus.RefID == lstReferenceID?.FirstOrDefault())
                            {
                                var respObj = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                                if (respObj.IsSuccess)
                                {
                                    ProgressPanel.apiLastAction = respObj.TxnOutcome;
                                    if (respObj.RespObj != null)
                                    {
                                        // The StatusCode built by GetReturnStatusDataAsync starts
                                        // with the portal's code. A code starting with "P" marks
                                        // the row done, while any other code leaves it to be
                                        // queried again on the next click.
                                        if (respObj.RespObj.StatusCode.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = respObj?.RespObj?.StatusCode ?? "";
                                        RetStatus.Remark = respObj?.RespObj?.Remark ?? "";
                                        RetStatus.AcknowledgementNo = respObj?.RespObj?.AcknowledgementNo ?? "";
                                        RetStatus.ReturnStatusErrorDetails = respObj.RespObj.ReturnStatusErrorDetails;

                                    }
                                }
                                else
                                {
                                    // A failed call sets the flag back to 0, so the row is retried
                                    // on the next check.
                                    ProgressPanel.apiLastAction = string.Format("Error : {0}", respObj.TxnOutcome);
                                    RetStatus.CheckedFlag = 0;
                                }
                            }
                            else if (!string.IsNullOrEmpty(RetStatus.StatusCode))
                            {
                                RetStatus.CheckedFlag = 1;
                            }
                        }
                    }
                    else
                    {
                        // With no selection or several selections, every unchecked row is queried
                        // in turn, one awaited portal call per row.
                        foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            var respObj = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                            if (respObj.IsSuccess)
                            {
                                ProgressPanel.apiLastAction = respObj.TxnOutcome;

                                if (respObj.RespObj != null)
                                {
                                    if (respObj.RespObj.StatusCode.ToString().StartsWith("P"))
                                    {
                                        RetStatus.CheckedFlag = 1;
                                    }
                                    RetStatus.StatusCode = respObj?.RespObj?.StatusCode ?? "";
                                    RetStatus.Remark = respObj?.RespObj?.Remark ?? "";
                                    RetStatus.AcknowledgementNo = respObj?.RespObj?.AcknowledgementNo ?? "";
                                    RetStatus.ReturnStatusErrorDetails = respObj.RespObj.ReturnStatusErrorDetails;

                                }
                            }
                            else
                            {
                                ProgressPanel.apiLastAction = string.Format("Error : {0}", respObj.TxnOutcome);
                                RetStatus.CheckedFlag = 0;
                            }
                        }
                    }
                }

                // The order matters: the check-completed event fires first, then the save is
                // wrapped by its begin and completed events.
                CheckReturnStatusCompleted?.Invoke(this, null);
                SaveReturnStatusDataBegin?.Invoke(null, null);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Also reached after an exception has been logged, so the button's busy state is
            // cleared in both cases.
            InProgress = false;
        }

        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, ReturnStatusModel RetStatus)
        {
            // Starts as success. An exception below returns IsSuccess false with the exception
            // message as TxnOutcome and no RespObj.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>() { IsSuccess = true, TxnOutcome = "" };
            try
            {
                // A fresh model is built rather than changing RetStatus. The caller copies
                // selected fields back onto its row.
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                ReturnStatusModel ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // TransID comes from the GstSession property, while the portal call below uses the
                // ApiSession argument.
                ResStatusModel.TransID = GstSession.TxnID;
                // Asks the portal for the GSTR1 status of this reference ID. LogUploadDownloadJson
                // is passed through to the call.
                var resp = await EvviTo.API.SharedAPI.GetReturnStatusAsync<Gstr1ReturnStatusJson>(ApiSession, "GSTR1", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                var respObj = resp;
                string ststusCode = respObj?.RespObj?.status_cd ?? "";
                // Appends the matching name from SharedLists.StatusCodeList. A code "X" with a
                // list entry named "Y" becomes "X-Y". An unmatched code is kept as it is, and a
                // missing response gives an empty code.
                string ststusDesc = (from x in SharedLists.StatusCodeList where x.Code == ststusCode select x.Name).FirstOrDefault();
                if (ststusDesc != null) ststusCode += "-" + ststusDesc;
                ResStatusModel.StatusCode = ststusCode;
                ResStatusModel.Remark = resp.TxnOutcome;
                if (respObj.RespObj != null)
                {
                    // When the portal returns an error report, it is handed to
                    // MarkErrorInDataSource. A response without an error report leaves the tab
                    // colours as they are.
                    if (respObj.RespObj.error_report != null)
                    {
                        MarkErrorInDataSource(respObj.RespObj);
                    }
                }
                else
                {
                    // With no response object, every schedule tab is reset to black.
                    SetDefaultTabColor();
                }

                // IsSuccess mirrors the portal call, but RespObj is set even on failure. Callers
                // must check IsSuccess before trusting the status.
                dbTxnResp.IsSuccess = resp.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = resp.TxnOutcome;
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
        /// Sets the header text of every schedule tab and sub-tab back to black. An exception stops
        /// the remaining assignments and is ignored.
        /// </summary>
        private void SetDefaultTabColor()
        {
            try
            {
                TabB2BOrB2BA.Foreground = Brushes.Black;

                TabB2B.Foreground = Brushes.Black;
                TabB2BA.Foreground = Brushes.Black;

                TabB2CLOrB2CLA.Foreground = Brushes.Black;

                TabB2CL.Foreground = Brushes.Black;
                TabB2CLA.Foreground = Brushes.Black;

                TabExportOrExport_A.Foreground = Brushes.Black;

                TabExport.Foreground = Brushes.Black;
                TabExport_A.Foreground = Brushes.Black;

                TabB2CSOrB2CSA.Foreground = Brushes.Black;

                TabB2CS.Foreground = Brushes.Black;
                TabB2CSA.Foreground = Brushes.Black;
                TabNIL.Foreground = Brushes.Black;

                TabCDNROrCDNRA.Foreground = Brushes.Black;

                TabCDNR.Foreground = Brushes.Black;
                TabCDNRA.Foreground = Brushes.Black;

                TabCDNUROrCDNURA.Foreground = Brushes.Black;

                TabCDNUR.Foreground = Brushes.Black;
                TabCDNURA.Foreground = Brushes.Black;

                TabATorATA.Foreground = Brushes.Black;

                TabAT.Foreground = Brushes.Black;
                TabATA.Foreground = Brushes.Black;

                TabTxpdOrTxpda.Foreground = Brushes.Black;

                TabTxpd.Foreground = Brushes.Black;
                TabTxpdA.Foreground = Brushes.Black;

                TabHSN.Foreground = Brushes.Black;
                TabDoc.Foreground = Brushes.Black;

                TabSUPECOorSUBECOA.Foreground = Brushes.Black;

                TabSUPECO.Foreground = Brushes.Black;
                TabSubSUPECO.Foreground = Brushes.Black;
                tabSupecoCollectTaxSec52.Foreground = Brushes.Black;
                tabSupecoPayTaxSec9Of5.Foreground = Brushes.Black;

                TabSUPECOA.Foreground = Brushes.Black;
                tabSupecoaCollectTaxSec52.Foreground = Brushes.Black;
                tabSupecoAPayTaxSec9Of5.Foreground = Brushes.Black;

                TabEcomOrEcomA.Foreground = Brushes.Black;
                TabEcom.Foreground = Brushes.Black;

                tabEcomB2b.Foreground = Brushes.Black;
                tabEcomB2c.Foreground = Brushes.Black;
                tabEcomUrp2b.Foreground = Brushes.Black;


                TabEcomA.Foreground = Brushes.Black;

                tabEcomB2ba.Foreground = Brushes.Black;
                tabEcomUrp2ba.Foreground = Brushes.Black;
                tabEcomB2ca.Foreground = Brushes.Black;
                tabEcomUrp2ca.Foreground = Brushes.Black;
            }
            catch
            {

            }
        }

        private async void btnRefreshData_Click(object sender, RoutedEventArgs e)
        {
            // Refresh reuses the FY-changed event so subscribers reload the data. The two-second
            // delay is awaited and does not block the UI thread.
            FYChanged?.Invoke(sender, e);
            await Task.Delay(2000);

        }

        #endregion

        #region Generate Schedules

        private async void btnGenerateGSTR1JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checks the licence for the selected FY before anything else. These early returns
                // happen before InProgress is set, so there is nothing to reset.
                Boolean FYStatus = Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion);
                if (FYStatus == false)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Northwind Softworks - 000-0000000");
                    return;
                }
                // Applies only when LicenseVersion is false. Here "Demo" is matched
                // case-sensitively, unlike the FY check above.
                if (LicenseVersion == false)
                    if (string.IsNullOrEmpty(LicenseYear) == true || LicenseYear.Contains("Demo") == true)
                    {
                        MessageBox.Show("Your Free License Version Expired. Contact Northwind Softworks. 000-0000000");
                        return;
                    }

                // JSON is produced for a single month, so the "all months" value "00" is refused.
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }

                MessageBoxResult msgResult = MessageBox.Show("Do you want to Generate Json file for GSTR-1 for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-1 Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (msgResult == MessageBoxResult.Yes)
                {
                    // Pending grid edits are saved first, wrapped in the save events, so
                    // generation works on stored data.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1Data();
                    SaveDataCompleted?.Invoke(sender, e);

                    lstGenerateSchedules = new List<string>();
                    // Reads the schedule names ticked in the CheckListBox that sits inside the
                    // drop-down button. The names decide which schedules are counted and
                    // generated.
                    foreach (CheckListBoxItem scheduleItem in (ObservableCollection<object>)((sender as DropDownButtonAdv).Content as CheckListBox).SelectedItems)
                    {
                        lstGenerateSchedules.Add(scheduleItem.Content.ToString());
                    }

                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    // Takes a snapshot of the current DataSource for use during generation.
                    _DataSource = DataSource;

                    if (string.IsNullOrEmpty(LicenseYear) == true || LicenseYear.Contains("Demo") == true)
                    {
                        // The free version allows at most 200 records in the selected schedules. A
                        // count of 201 blocks generation.
                        long tCount = GetCountNoOfRecordsToUpload(lstGenerateSchedules);
                        if (tCount > 200)
                        {
                            MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200. For support of more than 200 records purchase License Version.", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Error);
                            // The return skips the reset at the end of the method, so the busy
                            // state is cleared here first.
                            InProgress = false;
                            return;
                        }
                    }
                    else if (IsCorporateVersion == false)
                    {
                        // The normal licensed version allows 5000 records to upload and 5000 total
                        // transactions. Either count above 5000 stops generation.
                        long tCount = GetCountNoOfRecordsToUpload(lstGenerateSchedules);
                        if (tCount > 5000)
                        {
                            MessageBox.Show(String.Format("This Return contains High Volume Data in Schedules. Total Records to upload are {0}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable generate json for high volume of data. Contact software vendor for Upgrade.", tCount), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                            InProgress = false;
                            return;
                        }
                        if (NumberOfTransactions > 5000)
                        {
                            MessageBox.Show(String.Format("This Return contains High Volume Data in Schedules. Total Records are {0}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable generate json for high volume of data. Contact software vendor for Upgrade.", NumberOfTransactions), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);

                            InProgress = false;
                            return;
                        }
                    }

                    // The corporate version is limited by NumberOfTransactionsSupported instead of
                    // a fixed number.
                    if (IsCorporateVersion == true && NumberOfTransactions > NumberOfTransactionsSupported)
                    {
                        MessageBox.Show(String.Format("Total Records ({0}) are exceeded than Number of Transactions Supported ({1}) in your EvviTo Corporate Version. Contact Northwind Softworks for upgrading your Transaction Limit.", NumberOfTransactions, NumberOfTransactionsSupported), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                        InProgress = false;
                        return;
                    }
                    await GenerateGstr1Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Clears the busy state after generation finishes or after an exception has been
            // logged.
            InProgress = false;
        }
        #endregion

    }

}
