/*
 * Logs the outcome of GSTR-1 API calls and handles grid and tab events for the upload screen.
 * LogAPICallingLog turns one transaction response into a categorised entry with a suggested action
 * and adds it to DsAPICallingLog. Selecting a tab reloads the summary on tab 0, reconciles against
 * GSTR-3B data on tab 2, and checks the transaction limit on tab 3. When a cell edit begins, the
 * handler enforces that IGST and CGST/SGST amounts exclude each other on invoice rows, and caps
 * HSN descriptions at 30 characters.
 */
#region Using Directives

using System;
using System.ComponentModel;

using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;

using EvviTo.API;
using EvviTo.JsonModels;
using GenerateUDIN;


using Syncfusion.UI.Xaml.ScrollAxis;
using Syncfusion.UI.Xaml.Grid;
using System.Windows.Markup;
using System.CodeDom;
using Syncfusion.XlsIO;
using System.Windows.Media.Animation;
using System.IO.Compression;
using Syncfusion.DocIO.DLS;


using System.Windows.Automation;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
using Syncfusion.Windows.Tools.Controls;

using Microsoft.Win32;
using EvviTo.Controls.GSTR;
#endregion




namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Any exception while building the entry is swallowed, so in that case no entry is added
        /// and the caller goes on.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<Gstr1Json> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog logCall = new APICallingLog();
                logCall.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                logCall.RetPeriod = FilingPeriod;
                logCall.ScheduleName = ScheduleName;
                logCall.ErrorCode = txnResp.ErrorCode;
                // The status code is converted to a 16-bit integer and stored as its decimal text.
                logCall.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                logCall.Response = txnResp.TxnOutcome;

                // If there is no error code and the call failed, ResponseCategory and
                // ActionRequired stay unset.
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    // For example, an ErrorCode of "504", or any code containing "GSP" or "GEN5",
                    // is classed as a gateway or GSTN error worth retrying.
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        logCall.ResponseCategory = "GSP-GSTN-Error";
                        logCall.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        logCall.ResponseCategory = "Other-Error";
                        logCall.ActionRequired = "For No record found make sure you have record to upload otherwise ignore. For other error check it.";
                    }
                }
                // This check runs after the error branch, so a successful response is always
                // marked Success, even if it also carries an error code.
                if (txnResp.IsSuccess)
                {
                {
                    logCall.ResponseCategory = "Success";
                    logCall.ActionRequired = "No Action Required";
                }
                }
                DsAPICallingLog.Add(logCall);
            }
            catch
            {
            }
        }
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Any validated row edit in a schedule grid marks the form as changed.
            IsFormDataChanged = true;
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                TabControl tab = (TabControl)sender;
                if (tab.SelectedIndex == 0)
                {
                    // The counter is bumped before each load triggered from the summary tab.
                    // Missing checkboxes count as unchecked.
                    SummaryLoadCallNo++;
                    LoadSummary(chkIncludeRejectPending?.IsChecked ?? false, chkIncludeRCMRecord?.IsChecked ?? false, chkDataScheduleOnly?.IsChecked ?? false);
                }
                if (tab.SelectedIndex == 2)
                {
                    ReconcileGSTR3BDataNew();
                }
                if (tab.SelectedIndex == 3)
                {
                    // The check runs only for downloaded data on the corporate edition, for
                    // example when there are 12000 transactions and 10000 are supported.
                    if (ViewMode == "Download Data" && (NumberOfTransactions > NumberOfTransactionsSupported) && IsCorporateVersion)
                    {
                        MessageBox.Show("Total Records (" + NumberOfTransactions + ") are exceeded than Number of Transactions Supported (" + NumberOfTransactionsSupported + ") in your EvviTo Corporate Version. Contact Northbridge Softworks Inc. for upgrading your Transaction Limit.", "High Volume Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Returning here skips updating PreviousSelectedTabIndex, so the last
                        // accepted tab index is kept.
                        selectedTabIndex = PreviousSelectedTabIndex;
                        return;
                    }
                }
                PreviousSelectedTabIndex = tab.SelectedIndex;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }

        #region Tax Difference Validation On CGSTAmt or SGSTAmt
        public void CurrentCellBeginEditEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellBeginEditEventArgs args)
        {

            SfDataGrid dataGrid = args.OriginalSender as SfDataGrid;



            // On the add-new row, editing is blocked for any column whose AllowEditing is false.
            if (dataGrid.IsAddNewIndex(args.RowColumnIndex.RowIndex))
            {
                args.Cancel = !args.Column.AllowEditing;
            }

            dynamic record = dataGrid.CurrentItem;

            if (record == null) { return; }

            // Which rule applies depends on the runtime type name of the current row, since the
            // record is used as a dynamic object.
            var item = dataGrid.CurrentItem.GetType().Name;
            switch (item)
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

                    // Intra-state tax (CGST/SGST) and inter-state tax (IGST) must not both be
                    // entered. For example, with CGSTAmt 90 and SGSTAmt 90, an IGST edit is
                    // cancelled.
                    if (dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                        {
                            // Negative or zero amounts count as 0, so they do not block the other
                            // tax column.
                            var cgstAmt = (record.CGSTAmt) > 0 ? record.CGSTAmt : 0;
                            var sgstAmt = (record.SGSTAmt) > 0 ? record.SGSTAmt : 0;
                           


                            if (cgstAmt > 0 || sgstAmt > 0)
                            {
                                args.Cancel = true;
                            }
                        }
                        else if (dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")

                        {
                            // For example, if IGSTAmt is 180, editing CGSTAmt or SGSTAmt is
                            // cancelled.
                            var igstAmt = (record.IGSTAmt) > 0 ? record.IGSTAmt : 0;
                          

                            if (igstAmt > 0)
                            {
                                args.Cancel = true;
                            }
                        }
                    

                    break;
                case "HsnSummary":
                case "HsnB2BSummaryDetail":
                case "HsnB2CSummaryDetail":

                    // Editing is cancelled once the description is exactly 30 characters long. A
                    // null description counts as length 0.
                    if (dataGrid.CurrentColumn.MappingName == "Description" && ((record?.Description?.ToString().Length ?? 0) == 30))
                        {
                            args.Cancel = true;
                        }
                    break;

            }
}
        #endregion
    }
}
