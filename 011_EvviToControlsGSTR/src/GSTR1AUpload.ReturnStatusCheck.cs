/*
 * Loads the GSTR-1A return-status rows and recent download-token rows for the current taxpayer and
 * period into bound collections. It then asks the return-status service about those rows, writes
 * the answers back and saves them. It also checks the license, month and record counts before
 * generating the upload JSON. LoadReturnStatusData fills DataSourceReturnStatus, which
 * btnCheckReturnStatus_Click walks, calling GetReturnStatusDataAsync for each row. That method
 * also recolours the schedule tabs through MarkErrorInDataSource or SetDefaultTabColor, depending
 * on whether the response carries a body. The handlers share InProgress and the progress panel,
 * setting InProgress while they work and clearing it on exit, and they raise completion events so
 * the host can react.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json;
using static EvviTo.API.SharedAPI;
using EvviTo.API;
using System.Runtime.Serialization;
using EvviTo.Controls.Common;
using System.Data.Entity;
using EvviTo.JsonModels;
using System.Collections.Concurrent;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        #region Base Methods

        /// <summary>
        /// Fills DataSourceReturnStatus with the stored GSTR1A return-status rows for TaxPayerID
        /// and FilingPeriod. When Month is "00", which the generate handler treats as the All
        /// choice, nothing is queried, but the completion event below still fires.
        /// </summary>
        public async Task LoadReturnStatusData()
        {
            try
            {
                if (Month != "00")
                {
                    // On this early exit the completion event is raised before returning, so
                    // listeners are notified even when nothing loads. InProgress is not touched on
                    // this path because it was never set.
                    if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    {
                        LoadReturnStatusDataCompleted?.Invoke(this, null);
                        return;
                    }
                    Logger.Debug("Entered LoadReturnStatusData");

                    // Convert.ToInt16 turns Month "04" into 4, which gives that month's
                    // abbreviated name in the current culture. It is joined with a hyphen to the
                    // four characters of FilingPeriod that follow its first two, so FilingPeriod
                    // must be at least six characters or Substring throws into the catch.
                    string monthDesc = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month)) + "-" + FilingPeriod.Substring(2, 4);
                    ProgressPanel.progressText = "Loading .. " + monthDesc;
                    InProgress = true;

                    // With lazy loading on, related entities of the loaded rows are fetched from
                    // the context when first accessed rather than with the query.
                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                    // The collection is replaced before the query, so if the query throws, an
                    // empty list stays bound instead of the previous period's rows.
                    DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();

                    // Matches rows on client, filing period and the literal form name "GSTR1A".
                    // The query is awaited, so the UI thread stays free while it runs.
                    var result = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod
                    && s.FormName == "GSTR1A").ToListAsync();

                    var _DataSource = new ObservableCollection<ReturnStatusModel>(result);

                    if (_DataSource != null)
                        DataSourceReturnStatus = _DataSource;

                    ProgressPanel.progressText = "";
                    Logger.Debug("Exited LoadReturnStatusData");

                }
            }
            catch (Exception ex)
            {
                // Load errors go to the database logger with the progress panel. Execution then
                // falls through, so InProgress is cleared and the completion event fires whether
                // or not the load failed.
                Logger.DBError(ex, ProgressPanel);
            }
            InProgress = false;
            try
            {
                // Exceptions thrown by a listener are swallowed, so a faulty handler cannot fail
                // the load that has already finished.
                LoadReturnStatusDataCompleted?.Invoke(this, null);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fills DataSourceTokenDetails, but only in the "Download Data" view for a specific month.
        /// Unlike the return-status load, it raises no completion event on any path.
        /// </summary>
        public async Task LoadTokenDetailsData()
        {
            try
            {
                if (Month != "00" && ViewMode == "Download Data")
                {
                    if (DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                    {
                        return;
                    }

                    Logger.Debug("Entered LoadTokenDetailsData");

                    InProgress = true;

                    DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;

                    DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();

                    // Only tokens from the last two days are kept, relative to the local clock.
                    // For example, a call at noon keeps tokens dated at or after noon two days
                    // earlier.
                    var FromDate = DateTime.Now.AddDays(-2);
                    var result = await DatabaseReturnStatusContext.dbDownloadTokenDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod
                        && s.FormName == "GSTR1A" && s.TokenDate >= FromDate).ToListAsync();

                    var _DataSource = new ObservableCollection<DownloadTokenDetailModel>(result);

                    if (_DataSource != null)
                        DataSourceTokenDetails = _DataSource;

                    ProgressPanel.progressText = "";

                    Logger.Debug("Exited LoadTokenDetailsData");

                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Cleared outside the try so that a failed query does not leave the busy state on. The
            // early return above skips this, but InProgress was not set on that path.
            InProgress = false;
        }
        /// <summary>
        /// Lets any FY through for licensed users. With an empty license year or one containing
        /// "DEMO" in any case, an FY that starts before the previous FY is replaced by the current
        /// FY.
        /// </summary>
        private void FYSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(FY))
                {
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear?.ToUpper()?.Contains("DEMO") == true)
                    {
                        // Compares only the first four characters of each FY as integers. If the
                        // previous FY starts with year N, any FY whose first four digits are below
                        // N is rejected, while the previous and later years pass.
                        if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) < Convert.ToInt32(Shared.GetPrevFY().Substring(0, 4)))
                        {
                            MessageBox.Show("In Demo / Free Version, you can work for Current and Previous FY only. For Other FY support purchase License Version. Contact Example Softworks Private Limited, Sampletown at 000-0000000");
                            // Resets FY, raises FYChanged and returns at once, so the event fires
                            // only once for a rejected selection.
                            FY = Shared.GetCurrFY();
                            FYChanged?.Invoke(sender, e);
                            return;
                        }
                    }
                }
            }
            catch
            {
            }
            // Also reached after a swallowed exception, for example an FY whose first four
            // characters are not digits. In that case FYChanged fires with FY unchanged.
            FYChanged?.Invoke(sender, e);
        }

        private void Grid_ItemsSourceChanged(object sender, Syncfusion.UI.Xaml.Grid.GridItemsSourceChangedEventArgs e)
        {
        }

        #endregion
        #region Get Return Status Async

        /// <summary>
        /// Queries the status of each row whose CheckedFlag is not 1, updates the rows in place,
        /// then saves them all. Requests run one after another because each call is awaited inside
        /// the loop.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {

                if (DataSourceReturnStatus != null)
                {
                    // When exactly one reference ID is selected, only the record with that RefID
                    // is queried. Every other unchecked record that already holds a status from an
                    // earlier check is flagged as checked, so it is skipped in this run and in
                    // later runs until the flag is cleared; a record never checked stays open.
                    if (lstReferenceID != null && lstReferenceID?.Count() == 1)
                    {
                        // Only the row whose RefID equals the single selected ID is sent to the
                        // service in this branch.
                        foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            if (RetStatus.RefID == lstReferenceID.FirstOrDefault())
                            {
                                var dbStaTus = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                                ProgressPanel.apiLastAction = dbStaTus.TxnOutcome;
                                if (dbStaTus.IsSuccess)
                                {
                                    if (dbStaTus.RespObj != null)
                                    {
                                        // StatusCode here already has the form "code-description"
                                        // built in GetReturnStatusDataAsync, so this tests the raw
                                        // code's first letter. A "P" code closes the row for later
                                        // clicks, while any other code leaves it open to be
                                        // queried again.
                                        if (dbStaTus.RespObj.StatusCode.ToString().StartsWith("P"))
                                        {
                                            RetStatus.CheckedFlag = 1;
                                        }
                                        RetStatus.StatusCode = dbStaTus?.RespObj?.StatusCode ?? "";
                                        RetStatus.Remark = dbStaTus?.RespObj?.Remark ?? "";
                                        RetStatus.AcknowledgementNo = dbStaTus?.RespObj?.AcknowledgementNo ?? "";
                                        RetStatus.ReturnStatusErrorDetails = dbStaTus.RespObj.ReturnStatusErrorDetails;
                                    }
                                }
                                else
                                {
                                    // A failed call resets the flag to 0, so the row is retried on
                                    // the next click even if it had a status before.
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
                        // With no selection, or more than one ID selected, every unchecked row is
                        // queried, using the same update rules as the single-ID branch.
                        foreach (ReturnStatusModel RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                        {
                            var dbStaTus = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                            ProgressPanel.apiLastAction = dbStaTus.TxnOutcome;
                            if (dbStaTus.IsSuccess)
                            {
                                if (dbStaTus.RespObj != null)
                                {
                                    if (dbStaTus.RespObj.StatusCode.ToString().StartsWith("P"))
                                    {
                                        RetStatus.CheckedFlag = 1;
                                    }
                                    RetStatus.StatusCode = dbStaTus?.RespObj?.StatusCode ?? "";
                                    RetStatus.Remark = dbStaTus?.RespObj?.Remark ?? "";
                                    RetStatus.AcknowledgementNo = dbStaTus?.RespObj?.AcknowledgementNo ?? "";
                                    RetStatus.ReturnStatusErrorDetails = dbStaTus.RespObj.ReturnStatusErrorDetails;
                                }
                            }
                            else
                            {
                                RetStatus.CheckedFlag = 0;
                            }
                        }
                    }
                }
                // Raises the status-finished event, then the save-begin event, the save itself and
                // the save-completed event. If the save throws, the save-completed event is
                // skipped and the error is logged below.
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
        /// Always returns a response object. If an exception occurs, IsSuccess is false, with the
        /// exception message as TxnOutcome, and RespObj stays null. Callers test RespObj before
        /// reading fields, which is why that check matters.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod,
            ReturnStatusModel RetStatus)
        {
            // Starts out as a success with empty text. It is later overwritten either by the
            // service outcome or by the exception message.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel>
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            try
            {
                string ststusCode = "";
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. " + RetStatus.TransID + "...";
                var ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // The transaction ID comes from the class's GstSession, not from the ApiSession
                // argument used for the service call.
                ResStatusModel.TransID = GstSession.TxnID;
                // The ApiSession argument and the GSTIN and ReturnPeriod parameters drive the
                // request. The row itself contributes only its RefID, and LogUploadDownloadJson is
                // passed through to the shared API call.
                var res = await SharedAPI.GetReturnStatusAsync<Gstr1AReturnStatusJson>(ApiSession, "GSTR1A", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                var dbReturnStatus = res;
                ststusCode = dbReturnStatus?.RespObj?.status_cd ?? "";
                // Appends the description of a matching entry from the status-code list. For
                // example, code "P" with a matching entry becomes "P-" plus its name, while an
                // unmatched or empty code is left as it is.
                string StatusDesc = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode)
                                                                          .Select(x => x.Name).FirstOrDefault();
                if (StatusDesc != null)
                    ststusCode = ststusCode + "-" + StatusDesc;
                ResStatusModel.StatusCode = ststusCode;
                // The remark is the service's outcome text, so it is filled even when the call
                // fails.
                ResStatusModel.Remark = dbReturnStatus.TxnOutcome;
                if (dbReturnStatus.RespObj != null)
                {
                    // An error report triggers error marking. A body without an error report
                    // leaves the tab colours as they were, and no body at all resets every tab to
                    // black.
                    if (dbReturnStatus.RespObj.error_report != null)
                    {
                        MarkErrorInDataSource(dbReturnStatus.RespObj);
                    }
                }
                else
                {
                    SetDefaultTabColor();
                }
                // RespObj is set whether or not the call succeeded. Callers read it only when
                // IsSuccess is true, so the status text of a failed call is not copied onto the
                // row.
                dbTxnResp.IsSuccess = dbReturnStatus.IsSuccess;
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = dbReturnStatus.TxnOutcome;


            }
            catch (Exception ex)
            {
                // The exception is logged to the API log with the progress panel. The response
                // then reports failure with the exception message, and RespObj is left unset.
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }
            return dbTxnResp;
        }

        /// <summary>
        /// Resets every schedule tab header, parent and child, to black. Any exception thrown while
        /// doing this is swallowed.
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
            { }
        }

        #endregion
        #region Generate G1SONAsync"
        /// <summary>
        /// Raising FYChanged lets the host reload the data. The two-second delay is awaited, but
        /// nothing runs after it.
        /// </summary>
        private async void btnRefreshData_Click(object sender, RoutedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
            await Task.Delay(2000);

        }

        /// <summary>
        /// Checks the license for the FY, then the demo license, then the month, and then asks for
        /// confirmation. It saves pending data and reads the chosen schedules, and applies record
        /// limits by license tier before generating the JSON.
        /// </summary>
        private async void btnGenerateGSTR1JSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Example Softworks Private Limited - 000-0000000");
                    return;
                }
                if(!LicenseVersion)
                {
                    // This check is case-sensitive, unlike the "DEMO" test in the FY handler, so a
                    // year containing "demo" in another case passes here.
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        MessageBox.Show("Your Free License Version Expired. Contact Example Softworks Private Limited. 000-0000000");
                        return;
                    }
                }
                if (Month == "00")
                {
                    MessageBox.Show("Select Return Filing Month other than All.");
                    return;
                }
                if (MessageBox.Show("Do you want to Generate Json file for GSTR-1A for the selected schedule? Note: File will be generate only for those records for which Software Upload Flag is Blank.", "Generate GSTR-1A Json File for Upload", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Pending GSTR-1A data is saved and its events are raised before the chosen
                    // schedules are read and counted.
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveGSTR1AData();
                    SaveDataCompleted?.Invoke(sender, e);
                    lstGenerateSchedules = new List<string>();
                    // The selection is read from a CheckListBox held in the drop-down's Content. A
                    // sender of any other shape makes this throw a null reference, which the catch
                    // below logs.
                    foreach (CheckListBoxItem Item in ((((sender as DropDownButtonAdv).Content) as CheckListBox).SelectedItems))
                    {
                        lstGenerateSchedules.Add(Item.Content.ToString() );
                    }
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    _DataSource = DataSource;
                    // The demo tier allows at most 200 records across the selected schedules, so
                    // 201 stops the generation.
                    if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                    {
                        if (GetCountNoOfRecordsToUpload(lstGenerateSchedules) > 200)
                        {
                            MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200. For support of more than 200 records purchase License Version.", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Hand);
                            InProgress = false;
                            return;
                        }
                    }
                    else
                    {
                        // The licensed non-corporate tier needs both the selected-schedule count
                        // and NumberOfTransactions to be 5000 or less. A value of 5001 in either
                        // one stops the generation.
                        if (!IsCorporateVersion)
                        {
                            long totalRecords = GetCountNoOfRecordsToUpload(lstGenerateSchedules);
                            if (totalRecords > 5000)
                            {
                                MessageBox.Show(string.Format("This Return contains High Volume Data in Schedules. Total Records to upload are {0}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable generate json for high volume of data. Contact software vendor for Upgrade.", totalRecords), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                InProgress = false;
                                return;
                            }
                            if (NumberOfTransactions > 5000)
                            {
                                MessageBox.Show(string.Format("This Return contains High Volume Data in Schedules. Total Records are {0}.Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable generate json for high volume of data. Contact software vendor for Upgrade.", NumberOfTransactions), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                InProgress = false;
                                return;
                            }
                        }
                    }
                    // For corporate licenses, only NumberOfTransactions is compared, and the limit
                    // is NumberOfTransactionsSupported instead of a fixed number.
                    if (IsCorporateVersion && NumberOfTransactions > NumberOfTransactionsSupported)
                    {
                        MessageBox.Show(string.Format("Total Records ({0}) are exceeded than Number of Transactions Supported ({1}) in your EvviTo Corporate Version. Contact Example Softworks Pvt. Ltd. for upgrading your Transaction Limit.", NumberOfTransactions, NumberOfTransactionsSupported), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        InProgress = false;
                        return;
                    }
                    // Reached only after every license and volume check above has passed.
                    await GenerateGstr1Json();
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // Cleared after every outcome, including a No answer, a failed check that already
            // cleared it, or a logged exception.
            InProgress = false;
        }
        #endregion
    }
}
