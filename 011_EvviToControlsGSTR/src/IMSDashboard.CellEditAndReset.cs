/*
 * Handles user actions on the dashboard's invoice schedule grids, its summary download and its
 * reset upload. Each CurrentCellEndEdit handler finds the edited row in its grid and rolls back
 * choices that the row marks as blocked. It then sets ctlUploadFlag by comparing ActionFlag with
 * PrevActionFlag. btnSummary_Click fetches two count sets through IMSAPI, replaces the matching
 * summary rows in DatabaseContext and reloads the summary. btnReset_DropDownClosed saves pending
 * edits and checks record limits for the license, then sends UploadIMS("RESET") parts in a loop
 * and saves return status and IMS data. The CheckListBoxItem handlers select or clear every
 * schedule entry other than "Select All".
 */
using EvviTo.API;
using EvviTo.Core;
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSDashboard.xaml
    /// </summary>
    public partial class IMSDashboard : ApiUCBase
    {

        #region Helper Functions
        /// <summary>
        /// Sets the Foreground of all ten schedule tab headers back to black. Any exception is
        /// swallowed, so a failure here never reaches the caller.
        /// </summary>
        private void SetDefaultTabColor()
        {
            try
            {
                TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                TabB2BCDNR.Foreground = System.Windows.Media.Brushes.Black;
                TabB2BCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                TabIMPG.Foreground = System.Windows.Media.Brushes.Black;
                TabIMPGA.Foreground = System.Windows.Media.Brushes.Black;                
                TabIMPGSEZ.Foreground = System.Windows.Media.Brushes.Black;
                TabIMPGSEZA.Foreground = System.Windows.Media.Brushes.Black;                
            }
            catch
            {
                //No code requried here
            }
        }
        #endregion

        #region Control Event

        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            // Marks the form as changed whenever a row in a schedule grid finishes validation.
            IsFormDataChanged = true;
        }
        private void sfSummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {            
        }

        #endregion

        #region IMS Actions
        private void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Errors from LoadSummary are logged through Logger.DBError with the progress
                // panel instead of propagating.
                LoadSummary();
            }
            catch (Exception Ex)
            {
                Logger.DBError(Ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs when a cell edit ends in the B2B grid and works on B2BInv rows. It reverts a
        /// blocked Pending choice, then sets ctlUploadFlag to "" when a non-empty ActionFlag
        /// differs from PrevActionFlag and to "U" otherwise. For example, Prev "A" and new "R"
        /// gives "", while new "A" or an emptied flag gives "U". Any exception is only logged.
        /// </summary>
        private void CurrentCellEndEditB2BEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.B2BInv selectedRow;

                // In cell selection mode the row comes from the first selected cell's RowData, and
                // otherwise from the first selected item, so only the first selection is ever
                // used.
                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.B2BInv;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.B2BInv);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                // A blocked Pending choice is rolled back to PrevActionFlag before the comparison
                // below, so such an edit always ends with ctlUploadFlag set to "U".
                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }

                // The ?? "" guards make a null flag count as empty, so a null PrevActionFlag
                // against a non-empty ActionFlag counts as a change.
                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    // Sets this schedule's tab header back to black when the row now holds a
                    // changed action.
                    TabB2B.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same flow as the B2B handler, for B2BAInv rows and the B2BA tab. It adds a
        /// check that clears a blocked ItcRedRequired choice.
        /// </summary>
        private void CurrentCellEndEditB2BAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {

            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.B2BAInv selectedRow;

                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.B2BAInv;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.B2BAInv);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }
                // A "Y" in ItcRedRequired on a row whose IsItcRedReqBlocked is "Y" is cleared to
                // "" after the message. This check does not affect the upload flag, which depends
                // only on ActionFlag.
                if (selectedRow.ItcRedRequired == "Y" && selectedRow.IsItcRedReqBlocked == "Y")
                {
                    MessageBox.Show("ITC Reduction has been Blocked for this Record");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    TabB2BA.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same flow for B2BCreditDebit rows and the B2BCDNR tab. It adds the
        /// ItcRedRequired block check and a NoteType check, both applied before the upload flag is
        /// set.
        /// </summary>
        private void CurrentCellEndEditB2BCDNREvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.B2BCreditDebit selectedRow;

                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.B2BCreditDebit;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.B2BCreditDebit);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }            
                if (selectedRow.ItcRedRequired == "Y" && selectedRow.IsItcRedReqBlocked == "Y")
                {
                    MessageBox.Show("ITC Reduction has been Blocked for this Record");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow.ItcRedRequired) && selectedRow.NoteType == "D"  || string.IsNullOrEmpty(selectedRow.NoteType))
                {
                    MessageBox.Show("ITC Reduction not applicable for Debit Note");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    TabB2BCDNR.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same flow as the credit/debit handler, applied to B2BCreditDebitAmendment
        /// rows and the B2BCDNRA tab.
        /// </summary>
        private void CurrentCellEndEditB2BCDNRAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.B2BCreditDebitAmendment selectedRow;

                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.B2BCreditDebitAmendment;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.B2BCreditDebitAmendment);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }
                if (selectedRow.ItcRedRequired == "Y" && selectedRow.IsItcRedReqBlocked == "Y")
                {
                    MessageBox.Show("ITC Reduction has been Blocked for this Record");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow.ItcRedRequired) && selectedRow.NoteType == "D" || string.IsNullOrEmpty(selectedRow.NoteType))
                {
                    MessageBox.Show("ITC Reduction not applicable for Debit Note");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    TabB2BCDNRA.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same flow as the B2B handler, for EcomDetails rows and the Ecom tab. There
        /// is no ItcRedRequired check here.
        /// </summary>
        private void CurrentCellEndEditEcomEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.EcomDetails selectedRow;

                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.EcomDetails;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.EcomDetails);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }

                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    TabEcom.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Follows the same flow as the Ecom handler, for EcomaDetails rows and the EcomA tab. It
        /// adds the ItcRedRequired block check.
        /// </summary>
        private void CurrentCellEndEditEcomaEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                Syncfusion.UI.Xaml.Grid.SfDataGrid sfd = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;

                if (sfd.SelectedItems.Count == 0) return; //If no record in index then exit

                Core.IMSModel.EcomaDetails selectedRow;

                if (sfd.SelectionUnit == Syncfusion.UI.Xaml.Grid.GridSelectionUnit.Cell)
                {
                    selectedRow = sfd.GetSelectedCells()[0].RowData as Core.IMSModel.EcomaDetails;
                }
                else
                {
                    selectedRow = (sfd.SelectedItems[0] as Core.IMSModel.EcomaDetails);
                }
                if (selectedRow is null) return; //If selected item is not of the expected type

                if (selectedRow.ActionFlag == "P" && selectedRow.IsPendingActionBlocked == "Y")
                {
                    MessageBox.Show("Pending Action has been Blocked for this Record");
                    selectedRow.ActionFlag = selectedRow.PrevActionFlag;
                }
                if (selectedRow.ItcRedRequired == "Y" && selectedRow.IsItcRedReqBlocked == "Y")
                {
                    MessageBox.Show("ITC Reduction has been Blocked for this Record");
                    selectedRow.ItcRedRequired = "";
                }
                if (!string.IsNullOrEmpty(selectedRow?.ActionFlag ?? "") && (selectedRow?.ActionFlag ?? "") != (selectedRow?.PrevActionFlag ?? ""))
                {
                    selectedRow.ctlUploadFlag = "";
                    TabEcomA.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    selectedRow.ctlUploadFlag = "U";                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// After a Yes answer, calls GetIMSInvoiceCountAsync twice, first with "ALL_OTH" and then
        /// with "IMPG", and replaces the stored summary rows for each. A failed first call stops
        /// the method with its outcome shown. A failed second call is only added to the message,
        /// and the summary still reloads.
        /// </summary>
        private async void btnSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _DataSource = DataSource; //For binding to all schedules and learning
                // Collects one status phrase per call, for example "ALL Other ITC Summary Success,
                // IMPG Summary Success, ", which is shown in apiLastAction at the end.
                string Response = "";  ///Used to concatenate response of API to use it for updating data
                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Summary...";
                    ProgressPanel.apiLastAction = "";
                    ProgressPanel.dbLastAction = "";
                    ProgressPanel.progressText = "Requesting ALL Other ITC Summary...";
                    // The short awaited delay yields to the UI thread so the new progress text can
                    // be drawn before the API call starts.
                    await Task.Delay(20);
                    // The same txnResp variable is reused for the IMPG request below.
                    EvviTo.API.TxnRespWithObj<JsonModels.IMSCountJson> txnResp = await API.IMSAPI.GetIMSInvoiceCountAsync(GstSession, GSTIN, "ALL_OTH", LogUploadDownloadJson, "");
                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        // Old rows are removed from the context before the collection is replaced.
                        // The SaveChangesAsync below then deletes the previous summary and inserts
                        // the new one in a single save.
                        if (DataSource.AllOtherItcSummary != null)
                            if (DataSource.AllOtherItcSummary.Count() > 0)
                                DatabaseContext.dbAllOtherItcSummaryDetail.RemoveRange(DataSource.AllOtherItcSummary);
                        // A missing all_oth node or ttl_cnt gives a count of 0 instead of an
                        // exception.
                        DataSource.AllOtherItcCount = txnResp.RespObj?.all_oth?.ttl_cnt ?? 0;
                        DataSource.AllOtherItcSummary = new System.Collections.ObjectModel.ObservableCollection<Core.IMSModel.AllOtherItcSummaryDetail>();
                        // ExtractAllOtherItcSummaryFromJSon fills the fresh collection on
                        // DataSource, and that whole collection is then added to the context.
                        IMSTool.ExtractAllOtherItcSummaryFromJSon(txnResp.RespObj, DataSource);
                        DatabaseContext.dbAllOtherItcSummaryDetail.AddRange(DataSource.AllOtherItcSummary);
                        await DatabaseContext.SaveChangesAsync();
                        Response = "ALL Other ITC Summary Success, ";
                    }
                    else
                    {
                        // On failure the method returns here, so no IMPG request is made,
                        // LoadSummary is not called and the stored summary is left as it was.
                        Response = string.Format("ALL Other ITC Summary : Failed - {0}, ", txnResp.TxnOutcome);
                        ProgressPanel.apiLastAction = Response;
                        InProgress = false;
                        return;
                    }
                    txnResp = new TxnRespWithObj<JsonModels.IMSCountJson>();
                    ProgressPanel.progressText = "Requesting IMPG Summary...";
                    await Task.Delay(20);
                    txnResp = await API.IMSAPI.GetIMSInvoiceCountAsync(GstSession, GSTIN, "IMPG", LogUploadDownloadJson, "");
                    if (txnResp.IsSuccess && txnResp.RespObj != null)
                    {
                        if (DataSource.ImpgSummary != null)
                            if (DataSource.ImpgSummary.Count() > 0)
                                DatabaseContext.dbImpgSummaryDetail.RemoveRange(DataSource.ImpgSummary);
                        // The IMPG count is read from inv_supp_isd.ttl_cnt and defaults to 0 when
                        // either part is absent.
                        DataSource.ImpgCount = txnResp.RespObj?.inv_supp_isd?.ttl_cnt??0;
                        DataSource.ImpgSummary = new System.Collections.ObjectModel.ObservableCollection<Core.IMSModel.ImpgSummaryDetail>();
                        IMSTool.ExtractIMPGSummaryFromJSon(txnResp.RespObj, DataSource);
                        // Rows are added one at a time here, while the first summary uses
                        // AddRange. Both end in a single SaveChangesAsync.
                        foreach (Core.IMSModel.ImpgSummaryDetail imp in DataSource.ImpgSummary)
                        {
                            DatabaseContext.dbImpgSummaryDetail.Add(imp);
                        }
                        await DatabaseContext.SaveChangesAsync();
                        Response = Response +  "IMPG Summary Success, ";
                    }
                    else
                    {
                        // Unlike the first call, an IMPG failure does not return. The failure text
                        // is appended after the earlier success phrase, and the summary is still
                        // reloaded.
                        Response = string.Format("{0}IMPG Summary : Failed - {1}, ", Response , txnResp.TxnOutcome);
                    }
                    LoadSummary();
                    // Sets selectedTabIndex to 1 once the summary has been reloaded.
                    selectedTabIndex = 1;
                }
                // When the user answers No, Response is still empty, so this clears apiLastAction.
                ProgressPanel.apiLastAction = Response;
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = ex.Message;
                Logger.Error(ex);
            }
            // Reached after success, after a No answer or after a caught exception. The early
            // return on the first failure clears InProgress itself.
            InProgress = false;
        }

        private void btnGenerateImsJSon_DropDownClosed(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the Reset drop-down closes. It saves pending edits, reads the chosen schedules
        /// and enforces record limits by license. After confirmation it uploads reset payloads part
        /// by part until PayloadGenerationCompleteFlag is set, then saves return status and IMS
        /// data.
        /// </summary>
        private async void btnReset_DropDownClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // Pending grid edits are saved first, even when no schedule is selected and the
                // method returns below.
                SaveDataBegin?.Invoke(sender, e);
                await SaveIMSData();
                SaveDataCompleted?.Invoke(sender, e);
                // The drop-down button's Content is cast to the CheckListBox of schedule names.
                // The text of each selected item becomes an entry in lstUploadSchedules.
                Syncfusion.Windows.Tools.Controls.CheckListBox btn = ((sender as Syncfusion.Windows.Tools.Controls.DropDownButtonAdv).Content as Syncfusion.Windows.Tools.Controls.CheckListBox);
                if (btn.SelectedItems.Count == 0)
                {
                    MessageBox.Show("You have not selected any option for Reset IMS Invoice Action Data");
                    return;
                }
                // A new list is created each time, so schedules picked in an earlier reset are not
                // carried over.
                lstUploadSchedules = new List<string>();
                foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem obj in btn.SelectedItems)
                {
                    lstUploadSchedules.Add(obj.Content.ToString());
                }
                // Corporate versions are checked only against NumberOfTransactionsSupported. The
                // fixed limits below apply to the free and normal versions.
                if (IsCorporateVersion && NumberOfTransactions > NumberOfTransactionsSupported)
                {
                    MessageBox.Show(string.Format("Total Records ({0}) are exceeded than Number of Transactions Supported ({1}) in your EvviTo Corporate Version. Contact Northwind Infosoft for upgrading your Transaction Limit.",NumberOfTransactions,NumberOfTransactionsSupported), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                _DataSource = DataSource;
                // An empty LicenseYear, or one containing "Demo", gets the free limit. For
                // example, 201 records to upload stops here, while 200 passes.
                if (string.IsNullOrEmpty(LicenseYear) || LicenseYear.Contains("Demo"))
                {
                    if (GetCountNoOfRecordsToUpload(lstUploadSchedules, true) > 200)
                    {
                        MessageBox.Show("Now Free Version is supported only Consolidated 200 Records only. Your consolidated records are more than 200 and it will not uploaded in Free Version. For support of more than 200 records purchase License Version.", "Upload Data", MessageBoxButton.OK, MessageBoxImage.Stop);
                        return;
                    }
                }
                else
                {
                    // A licensed non-corporate version stops when either the records to upload or
                    // NumberOfTransactions exceed 5000. Exactly 5000 passes both checks.
                    if (!IsCorporateVersion)
                    {
                        long rtnRecs = GetCountNoOfRecordsToUpload(lstUploadSchedules, true);
                        if (rtnRecs > 5000)
                        {
                            MessageBox.Show(string.Format("This Return contains High Volume Data in Schedules. Total Records to upload are {0}." +
                            "Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable" +
                            " uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", rtnRecs), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        if (NumberOfTransactions > 5000)
                        {
                            MessageBox.Show(string.Format("This Return contains High Volume Data in Schedules. Total Records are {0}." +
                            "Normal Version Support only 5000 Records. It is recommended to Upgrade to Corporate Version to enable" +
                            " uploading of data in multiple batches in a single click. Contact software vendor for Upgrade.", NumberOfTransactions), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                    }
                }
                if (MessageBox.Show("Do you want to upload the data? Note: For Selected Schedules, Records for which Previous Action taken is Accept (A) / Reject (R) / Pending (P) will be reset", "Reset Data", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    int PayloadCount = 0;
                    int TotalProcessRecords = 0;
                    // Each successful part adds its ReferenceID here, and the final count decides
                    // whether status is checked automatically below.
                    lstReferenceID = new List<string>();
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    ProgressPanel.progressText = "Generating Json for Reset Data...";
                    // This flag controls the part loop. Within this method it becomes true only
                    // when an upload fails; otherwise the loop continues until the flag is set
                    // elsewhere.
                    PayloadGenerationCompleteFlag = false;
                    await Task.Delay(100);
                    while (!PayloadGenerationCompleteFlag)
                    {
                        PayloadCount += 1;
                        // CurrentProcessRecords holds the count left by the previous UploadIMS
                        // call and is added to the total before being reset. For example, parts of
                        // 1000 and 800 show 1000 before Part2 and 1800 before Part3.
                        if (CurrentProcessRecords > 0)
                        {
                            TotalProcessRecords += CurrentProcessRecords;
                            InProgress = true;
                            ProgressPanel.apiLastAction = "Uploaded Consolidated " + TotalProcessRecords + " Invoice." +
                                "Generating Json for Reset Part" + PayloadCount.ToString() + "...";
                            await Task.Delay(200);
                        }
                        CurrentProcessRecords = 0;
                        // Each call sends one "RESET" payload, and its outcome text replaces
                        // apiLastAction.
                        TxnRespWithTransAndRefID txnResp = await UploadIMS("RESET");
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        await Task.Delay(50);
                        if (txnResp.IsSuccess)
                        {
                            UploadDataCompleted?.Invoke(this, txnResp);
                            // Upload flags for the chosen schedules are updated with the result on
                            // both success and failure.
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess, true, false);
                            // Records the part as a return status with IMSType "IN", an empty
                            // FilingPeriod, the response ReferenceID and the session TxnID.
                            Core.IMSModel.IMSReturnStatus imssummary = new Core.IMSModel.IMSReturnStatus
                            {
                                ClientId = TaxPayerID,
                                GSTIN = GSTIN,
                                FilingPeriod = "",
                                IMSType = "IN",
                                RefID = txnResp.ReferenceID,
                                TransID = GstSession.TxnID,
                            };
                            DataSourceReturnStatus.Add(imssummary);
                            lstReferenceID.Add(txnResp.ReferenceID);
                            // Sets selectedTabIndex to 0 after each successful part.
                            selectedTabIndex = 0;
                        }
                        else
                        {
                            await SetUploadFlag(lstUploadSchedules, txnResp.IsSuccess, true, false);
                            // A failed part ends the loop, and the parts already sent keep their
                            // reference IDs in lstReferenceID.
                            PayloadGenerationCompleteFlag = true;
                        }
                    }
                    // Status is checked automatically only when exactly one part succeeded. With
                    // zero or several references it is not checked here.
                    if (lstReferenceID.Count() == 1)
                    {
                        btnCheckReturnStatus_Click(sender, e);
                    }
                    // Return status is saved before IMS data, and each save is wrapped in its
                    // begin and completed events.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    await SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);
                    SaveDataBegin?.Invoke(sender, e);
                    await SaveIMSData();
                    SaveDataCompleted?.Invoke(sender, e);
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
            // The early returns above leave before InProgress is set to true, so only the upload
            // path and caught exceptions need this reset.
            InProgress = false;
        }

        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs when a list item is unselected. Every entry except "Select All" is cleared,
                // whichever item raised the event, as long as that item is now unselected.
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem item = (sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem);
                Syncfusion.Windows.Tools.Controls.CheckListBox selecteditem = (item.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox);
                if (item.IsSelected == false)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem subitem in selecteditem.Items)
                    {
                        // Content is compared as text, so only an entry whose text is exactly
                        // "Select All" is skipped.
                        if (subitem.Content.ToString() != "Select All")
                            subitem.IsSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the raising item is selected, every entry except "Select All" is selected.
                // Names ending in "A" or containing "Ammendment" are cleared instead when
                // LicenseVersion is false. For example, "B2BA" stays unchecked in that case while
                // "B2B" is checked.
                Syncfusion.Windows.Tools.Controls.CheckListBoxItem item = (sender as Syncfusion.Windows.Tools.Controls.CheckListBoxItem);
                Syncfusion.Windows.Tools.Controls.CheckListBox selecteditem = (item.Parent as Syncfusion.Windows.Tools.Controls.CheckListBox);
                if (item.IsSelected == true)
                {
                    foreach (Syncfusion.Windows.Tools.Controls.CheckListBoxItem subitem in selecteditem.Items)
                    {
                        if (subitem.Content.ToString() != "Select All")
                        {
                            if (subitem.Content.ToString().EndsWith("A") || subitem.Content.ToString().Contains("Ammendment"))
                            {
                                if (!LicenseVersion)
                                {
                                    subitem.IsSelected = false;
                                    continue;
                                }
                            }
                            subitem.IsSelected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
    }
}
