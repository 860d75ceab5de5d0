/*
 * Records the outcome of each GSTR-1A API call as an entry in the API log collection and handles
 * the tab and grid events of the upload control. LogAPICallingLog builds one log entry per
 * transaction response and assigns its category and advice from the error code. A successful
 * response always overrides that error-based category. Selecting the first tab reloads the summary
 * with the current checkbox filters, and selecting the fourth tab in download view can be refused
 * when the record count exceeds the corporate limit. Cell editing is blocked where IGST would mix
 * with CGST or SGST, or where an HSN description is already longer than 30 characters.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.JsonModels;

/// <summary>
/// To Handle GSTR1A All events
/// </summary>
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Builds one log entry from a transaction response and appends it to DsAPICallingLog,
        /// using FilingPeriod as the return period.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<Gstr1AJson> txnResp,string ScheduleName)
        {
            try
            {
                APICallingLog apiCallingLog = new APICallingLog();
                apiCallingLog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                apiCallingLog.RetPeriod = FilingPeriod;
                apiCallingLog.ScheduleName = ScheduleName;
                apiCallingLog.ErrorCode = txnResp.ErrorCode;
                // The status code is converted to a 16-bit integer and stored as its decimal text.
                apiCallingLog.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                apiCallingLog.Response = txnResp.TxnOutcome;
                // A null or empty error code leaves the category and action unset unless the
                // success branch below fills them.
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    // "GSP" and "GEN5" are case-sensitive substring matches, while "504" must
                    // match exactly. All three give the same retry advice.
                    if (txnResp.ErrorCode.Contains("GSP"))
                    {
                        apiCallingLog.ResponseCategory = "GSP-GSTN-Error";
                        apiCallingLog.ActionRequired = string.Format("Try to download {0} again or try after some time.", ScheduleName);
                    }
                    else if (txnResp.ErrorCode == "504")
                    {
                        apiCallingLog.ResponseCategory = "GSP-GSTN-Error";
                        apiCallingLog.ActionRequired = string.Format("Try to download {0} again or try after some time.", ScheduleName);
                    }
                    else if (txnResp.ErrorCode.Contains("GEN5"))
                    {
                        apiCallingLog.ResponseCategory = "GSP-GSTN-Error";
                        apiCallingLog.ActionRequired = string.Format("Try to download {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        // Other Error
                        apiCallingLog.ResponseCategory = "Other-Error";
                        apiCallingLog.ActionRequired = "For No record found make sure you have record to upload otherwise ignore. For other error check it.";
                    }
                }

                // This check runs after the error branches, so success wins. For example,
                // IsSuccess true with ErrorCode "GSP1" is still logged as Success.
                if (txnResp.IsSuccess)
                {
                    apiCallingLog.ResponseCategory = "Success";
                    apiCallingLog.ActionRequired = "No Action Required";
                }

                // Any exception while building or adding the entry is caught below and dropped, so
                // logging never throws to the caller.
                DsAPICallingLog.Add(apiCallingLog);
            }
            catch (Exception)
            {
                // Keep it Blank
            }
        }

        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Any row that passes validation marks the form as changed.
            IsFormDataChanged = true;
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl tabControl = (TabControl)sender;
                // Returning to tab 0 increments SummaryLoadCallNo and then reloads the summary.
                if (tabControl.SelectedIndex == 0)
                {
                    SummaryLoadCallNo++;
                    // A missing or unchecked checkbox passes false for its filter.
                    LoadSummary(chkIncludeRejectPending?.IsChecked ?? false, chkIncludeRCMRecord?.IsChecked ?? false, chkDataScheduleOnly?.IsChecked ?? false);
                }

                // The transaction limit applies to the Corporate Version only
                if (tabControl.SelectedIndex == 3 && ViewMode == "Download Data" && NumberOfTransactions > NumberOfTransactionsSupported && IsCorporateVersion)
                {
                    MessageBox.Show(string.Format("Total Records ({0}) are exceeded than Number of Transactions Supported ({1}) in your EvviTo Corporate Version. Contact Brightline Softworks Pvt. Ltd. for upgrading your Transaction Limit.", NumberOfTransactions, NumberOfTransactionsSupported), "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // When the limit is exceeded, selectedTabIndex is reset to the last accepted
                    // tab and PreviousSelectedTabIndex is left unchanged.
                    selectedTabIndex = PreviousSelectedTabIndex;
                }
                else
                {
                    // Only accepted selections are remembered, so a refused fourth tab falls back
                    // to the tab shown before it.
                    PreviousSelectedTabIndex = tabControl.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            SfDataGrid sfDataGrid = args.OriginalSender as SfDataGrid;

            // On the add-new row, an edit is cancelled for columns that do not allow editing.
            if ((sfDataGrid).IsAddNewIndex(args.RowColumnIndex.RowIndex))
                args.Cancel = !args.Column.AllowEditing;

            // The row is dynamic, so the tax and description properties are resolved at runtime
            // for any of the row types listed below.
            dynamic dataRow = (sfDataGrid).CurrentItem;

            if (dataRow == null)
            {
                return;
            }
            // The runtime class name of the row selects which edit rule applies. Any other type is
            // edited without further checks.
            string recType = (sfDataGrid).CurrentItem.GetType().Name;
            switch (recType)
            {
                case "B2BInv":
                case "B2BAInv":
                case "B2CSInv":
                case "B2CSAInv":
                case "CreditDebitRegistredDealer":
                case "CreditDebitRegistredDealerAmendment":
                case "DBEcomB2bDetail":
                case "DBEcomB2cDetail":
                case "DBEcomUrpToBDetail":
                case "DBEcomUrpToCDetail":
                case "DBEcomB2baDetail":
                case "DBEcomB2caDetail":
                case "DBEcomUrpToBaDetail":
                case "DBEcomUrpToCaDetail":

                    if (sfDataGrid.CurrentColumn.MappingName == "IGSTAmt")
                    {
                        // IGST and CGST/SGST are mutually exclusive, and null amounts count as 0.
                        // For example, a row with CGSTAmt 50 cannot have its IGSTAmt edited.
                        if ((dataRow?.CGSTAmt ?? 0) > 0 || (dataRow?.SGSTAmt ?? 0) > 0)
                        {
                            args.Cancel = true;
                            return;
                        }

                    }
                    else if (sfDataGrid.CurrentColumn.MappingName == "CGSTAmt" || sfDataGrid.CurrentColumn.MappingName == "SGSTAmt")
                    {
                        // In the same way, a positive IGSTAmt blocks editing of CGST and SGST.
                        if ((dataRow?.IGSTAmt ?? 0) > 0)
                        {
                            args.Cancel = true;
                            return;
                        }
                    }

                    break;
                case "HsnSummary":
                case "HsnB2BSummaryDetail":
                case "HsnB2CSummaryDetail":
                    if (sfDataGrid.CurrentColumn.MappingName == "Description")
                    {
                        // A null description counts as length 0. A 31-character description blocks
                        // editing, while one of 30 characters can still be edited.
                        if ((dataRow.Description != null ? dataRow.Description.ToString().Length : 0) > 30)
                        {
                            args.Cancel = true;
                        }
                    }

                    break;
            }
        }
    }
}
