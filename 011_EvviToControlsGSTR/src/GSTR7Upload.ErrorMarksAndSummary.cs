/*
 * Writes a GSTR-7 error report back onto the loaded TDS and TDSA rows and downloads the return
 * summary into the local database. MarkErrorInDataSource flags each matching row with "E", turns
 * its tab header red, groups the grid by upload flag and expands one group chosen from the flags
 * present. The two check list handlers mirror one item's selection onto every item except "Select
 * All". btnDownloadData_Click asks for confirmation, gets a GSTR7Return through
 * GetGSTR7FileSummaryAsync, swaps it for the stored return in one save and picks a tab from the
 * button's name.
 */
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;
using EvviTo.API;
using static EvviTo.JsonModels.GSTR7Json;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR7Upload.xaml
    /// </summary>
    public partial class GSTR7Upload : ApiUCBase
    {
        /// <summary>
        /// A null status does nothing. TDS and TDSA are handled the same way, each on its own grid
        /// and tab. Any exception is logged and not rethrown, so rows marked before the failure
        /// stay marked.
        /// </summary>
        private void MarkErrorInDataSource(Gstr7ReturnStatusJson ReturnStatus)
        {
            try
            {
                if (ReturnStatus != null)
                {
                    if (ReturnStatus?.error_report?.tds?.Count > 0)
                    {
                        foreach (var tds in ReturnStatus.error_report.tds)
                        {
                            // Rows match on exact equality of the deductor GSTIN and the four
                            // amounts. Every matching row gets the error, so two identical rows
                            // are both marked.
                            var TDSRow = DataSource.Tds.Where(x => x.GSTIN == tds.gstin_ded && x.AmountDeducted == tds.amt_ded && x.IGSTAmt == tds.iamt && x.CGSTAmt == tds.camt && x.SGSTAmt == tds.samt)?.ToList();
                            if (TDSRow != null)
                            {
                                foreach (var row in TDSRow)
                                {
                                    row.ErrorCode = tds.error_cd;
                                    row.ErrorMessage = tds.error_msg;
                                    // "E" is the upload flag that the grouping below uses to put
                                    // these rows in their own group.
                                    row.ctlUploadFlag = "E";
                                    // In a view mode containing "Save", the action flag is also
                                    // cleared on the errored row.
                                    if (DataSource.ViewMode.Contains("Save"))
                                        row.ActionFlag = "";
                                }
                            }
                        }
                        TabTDS.Foreground = Brushes.Red;
                        sftdsinv.ShowGroupDropArea = true;
                        sftdsinv.IsGroupDropAreaExpanded = true;
                        // Clearing first keeps ctlUploadFlag as the only grouping, even when this
                        // runs again for a new status.
                        sftdsinv.GroupColumnDescriptions.Clear();
                        sftdsinv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        // The group to expand is picked by its position from the end of
                        // View.Groups, based on which of the "U", "E" and "V" flags occur. For
                        // example, with all three present the third from last is taken. With "E"
                        // but no "U" it is the second from last, and with neither it is the last.
                        Group group = null;
                        if (DataSource.Tds.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.Tds.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                if (DataSource.Tds.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    group = sftdsinv.View.Groups[sftdsinv.View.Groups.Count - 3] as Group;
                                else
                                    group = sftdsinv.View.Groups[sftdsinv.View.Groups.Count - 2] as Group;
                            }
                            else
                                group = sftdsinv.View.Groups[sftdsinv.View.Groups.Count - 2] as Group;
                        }
                        else
                        {
                            if (DataSource.Tds.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                group = sftdsinv.View.Groups[sftdsinv.View.Groups.Count - 2] as Group;
                            else
                                group = sftdsinv.View.Groups[sftdsinv.View.Groups.Count - 1] as Group;
                        }
                        sftdsinv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no TDS errors in the report, grouping is removed and the tab header
                        // goes back to black.
                        sftdsinv.GroupColumnDescriptions.Clear();
                        TabTDS.Foreground = Brushes.Black;
                    }
                    if (ReturnStatus?.error_report?.tdsa?.Count > 0)
                    {
                        foreach (var tdsa in ReturnStatus.error_report.tdsa)
                        {
                            // Amendment rows also match on the original GSTIN, original month and
                            // original amount, besides the current GSTIN and amounts.
                            var TDSARows = DataSource.Tdsa.Where(x => x.GSTIN == tdsa.gstin_ded && x.OriginalGSTIN == tdsa.ogstin_ded && x.Originalmonth == tdsa.omonth && x.OriginalAmountDeducted == tdsa.oamt_ded && x.AmountDeducted == tdsa.amt_ded && x.IGSTAmt == tdsa.iamt && x.CGSTAmt == tdsa.camt && x.SGSTAmt == tdsa.samt)?.ToList();
                            if (TDSARows != null)
                            {
                                foreach (var row in TDSARows)
                                {
                                    row.ErrorCode = tdsa.error_cd;
                                    row.ErrorMessage = tdsa.error_msg;
                                    row.ctlUploadFlag = "E";
                                    if (DataSource.ViewMode.Contains("Save"))
                                        row.ActionFlag = "";
                                }
                            }
                        }
                        TabTDSA.Foreground = Brushes.Red;
                        sftdsainv.ShowGroupDropArea = true;
                        sftdsainv.IsGroupDropAreaExpanded = true;
                        sftdsainv.GroupColumnDescriptions.Clear();
                        sftdsainv.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ctlUploadFlag" });

                        // Same position rule as for TDS, applied to the TDSA grid's groups and
                        // flags.
                        Group group = null;
                        if (DataSource.Tdsa.Where(x => x.ctlUploadFlag == "U").Count() > 0)
                        {
                            if (DataSource.Tdsa.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                            {
                                if (DataSource.Tdsa.Where(x => x.ctlUploadFlag == "V").Count() > 0)
                                    group = sftdsainv.View.Groups[sftdsainv.View.Groups.Count - 3] as Group;
                                else
                                    group = sftdsainv.View.Groups[sftdsainv.View.Groups.Count - 2] as Group;
                            }
                            else
                                group = sftdsainv.View.Groups[sftdsainv.View.Groups.Count - 2] as Group;
                        }
                        else
                        {
                            if (DataSource.Tdsa.Where(x => x.ctlUploadFlag == "E").Count() > 0)
                                group = sftdsainv.View.Groups[sftdsainv.View.Groups.Count - 2] as Group;
                            else
                                group = sftdsainv.View.Groups[sftdsainv.View.Groups.Count - 1] as Group;
                        }
                        sftdsainv.ExpandGroup(group);
                    }
                    else
                    {
                        // With no TDSA errors, grouping is removed and the tab header goes back to
                        // black.
                        sftdsainv.GroupColumnDescriptions.Clear();
                        TabTDSA.Foreground = Brushes.Black;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// When the item raising the event is selected, every item in the same list is selected
        /// except the one whose content reads "Select All".
        /// </summary>
        private void CheckListBoxItem_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be a CheckListBoxItem whose Parent is a CheckListBox. Any other
                // sender causes a null reference, which the catch logs through DBError with the
                // progress panel.
                var CurItem = sender as CheckListBoxItem;
                var CurList = CurItem.Parent as CheckListBox;

                if (CurItem.IsSelected)
                {
                    foreach (CheckListBoxItem item in CurList.Items)
                    {
                        // Items are compared by the string form of their content, so an item with
                        // null content throws here.
                        if (item.Content.ToString() != "Select All")
                            item.IsSelected = true;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// The reverse of the selected handler: when the raising item is no longer selected, every
        /// item except "Select All" is unselected.
        /// </summary>
        private void CheckListBoxItem_Unselected(object sender, RoutedEventArgs e)
        {
            try
            {
                var CurItem = sender as CheckListBoxItem;
                var CurList = CurItem.Parent as CheckListBox;

                if (!CurItem.IsSelected)
                {
                    foreach (CheckListBoxItem item in CurList.Items)
                    {
                        if (item.Content.ToString() != "Select All")
                            item.IsSelected = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private async void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            var button = (ButtonAdv)sender;
            try
            {
                // Without a licence for the financial year, the method returns before any prompt
                // or progress state.
                if (!Controls.Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                    return;

                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // InProgress stays set until the end of the method. It is reset after the
                    // try/catch, so it is cleared on success, on failure and when the user answers
                    // No.
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";

                    var txnResp = await GetGSTR7FileSummaryAsync(GstSession, GSTIN, FilingPeriod);
                    // Listeners are told about the result whether or not the download succeeded.
                    DownloadDataCompleted?.Invoke(this, txnResp);

                    // Local data is replaced only when summaries came back. RespObj is null when
                    // the download failed.
                    if (txnResp.RespObj != null && txnResp.RespObj.Gstr7Summaries != null)
                    {
                        // The old return, if one is loaded, is only marked for removal here. The
                        // delete and the insert of the new return happen in the single save below.
                        if (DataSourceReturn != null)
                            DatabaseContext.dbGstr7Return.Remove(DataSourceReturn);

                        // The new return is marked as Added so the save below inserts it, together
                        // with the removal already marked.
                        DataSourceReturn = txnResp.RespObj;
                        DatabaseContext.Entry(DataSourceReturn).State = EntityState.Added;
                        await DatabaseContext.SaveChangesAsync();
                        // Only these two button names pick a tab (5 for the file summary, 4 for
                        // liability). Any other button leaves the selected tab unchanged.
                        if (button.Name == "btnGetGSTR7FileSummary")
                            selectedTabIndex = 5;
                        else if (button.Name == "btnGetLiability")
                            selectedTabIndex = 4;
                    }

                    // The progress panel shows the API outcome text whether the download succeeded
                    // or failed.
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                // A failure in the API call or in the save is logged, and InProgress is still
                // reset below.
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Builds a new GSTR7Return from the API summary response and wraps it with the API's
        /// success flag and outcome text.
        /// </summary>
        private async Task<TxnRespWithObj<GSTR7Return>> GetGSTR7FileSummaryAsync(APISession ApiSession, string GSTIN, string ReturnPeriod)
        {
            // The result starts as a success with empty outcome text. The lines after the call
            // overwrite all three of its values.
            var allTxnResp = new TxnRespWithObj<GSTR7Return>() { IsSuccess = true, TxnOutcome = "" };

            GSTR7Return ds = new GSTR7Return();
            // The return is stamped with the control's filing period and taxpayer ID before any
            // data is extracted into it.
            ds.FilingPeriod = FilingPeriod;
            ds.ClientId = TaxPayerID;
            ProgressPanel.progressText = "Converting Response....";
            // LogUploadDownloadJson is passed through to the API call together with the session
            // and GSTIN.
            var txnResp = await GSTR7API.GetGstr7SummaryAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
            // If the call fails or returns no summary, the result reports the failure and carries
            // no object.
            if (txnResp.IsSuccess && txnResp.RespObj != null)
            {
                // Both the summary sections and the offset liability are read from the same
                // response object into ds.
                GSTR7ReturnTools.ExtractSummaryFromJSon(txnResp.RespObj, ds);
                GSTR7ReturnTools.ExtractOffsetLiabilityFromJSon(txnResp.RespObj, ds);
            }
            allTxnResp.IsSuccess = txnResp.IsSuccess && txnResp.RespObj != null;
            allTxnResp.RespObj = allTxnResp.IsSuccess ? ds : null;
            // The outcome text is copied from the API call in both the success and the failure
            // case.
            allTxnResp.TxnOutcome = txnResp.TxnOutcome;

            return allTxnResp;
        }
    }
}
