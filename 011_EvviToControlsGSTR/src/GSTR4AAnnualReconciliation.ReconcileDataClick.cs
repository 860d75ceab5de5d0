/*
 * Handles the Reconcile Data button by reconciling four record categories (B2B, B2BA, Cdnr and
 * Cdnra) one after another, with the same steps for each. After the checks pass, it first invokes
 * the save handler and awaits LoadReconcileData. Each stage then does the following in order: it
 * resets the shared ProgressPanel, replaces that category's six result collections with empty
 * ones, runs either the rounding or the non-rounding matching method, and awaits that category's
 * process-and-count method. When all four stages are done, it binds the grids and loads the four
 * summaries.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using WindForm = System.Windows.Forms;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr4A_Annual
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Because this is an async void event handler, nothing awaits it. Any exception thrown
        /// inside the try block is caught and logged there instead of reaching the caller.
        /// </summary>
        private async void btnReconcileData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // These early returns sit inside the try block, so they also skip the reset of
                // ProgressPanel.inProgress at the end of the method. The panel keeps whatever
                // state it had before the click.
                if (DatabaseContextAutoFill == null) { return; }
                if (DatabaseContextSavedData == null) { return; }
                // Only this check tells the user why nothing happened. The context checks above
                // and the financial-year check below return silently.
                if (!LicenseVersion) { MessageBox.Show("This facility available only in License Version"); return; }
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion)) { return; }
                btnSaveData_Click(sender, e);

                // Both arguments are false. This load finishes before any matching starts, so
                // every stage below works from the data loaded here.
                await LoadReconcileData(false, false);

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                ProgressPanel.progressText = "B2B Reconciliation In Process...";
                // The short delay yields to the UI dispatcher, which gives the progress text a
                // chance to render before the synchronous matching call blocks the thread.
                await Task.Delay(20);

                // Each click replaces the previous run's B2B result collections with empty ones
                // before the matching pass runs. A repeated click therefore starts from empty
                // buckets instead of adding to old results.
                B2bExactMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2bPartialMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2bProbableMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2bMismatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2bNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2bNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();

                // IsChecked is a nullable bool, so .Value throws if the checkbox is ever
                // indeterminate. The catch block would then log that exception and the remaining
                // stages would not run. The same check is repeated at the start of each of the
                // other three stages.
                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfB2BDataWithRounding();
                else
                    ReconcilationOfB2BDataWithoutRounding();

                // Clearing the text and delaying before setting new text lets the panel visibly
                // change between the matching message and the processing message.
                ProgressPanel.progressText = "";
                await Task.Delay(20);
                ProgressPanel.progressText = "Processing B2B Records...";
                await Task.Delay(20);
                await ProcessB2BDataAndCount();
                await Task.Delay(20);

                // The panel is reset again at the start of every stage, so each stage begins with
                // in-progress set and the action texts blank, whatever the previous stage left
                // behind.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                ProgressPanel.progressText = "B2BA Reconciliation In Process...";
                await Task.Delay(20);

                // These are fresh B2BA buckets, created the same way as the B2B ones and before
                // the B2BA matching pass.
                B2baExactMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2baPartialMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2baProbableMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2baMismatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2baNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                B2baNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();

                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfB2BADataWithRounding();
                else
                    ReconcilationOfB2BADataWithoutRounding();

                ProgressPanel.progressText = "";
                await Task.Delay(20);
                ProgressPanel.progressText = "Processing B2BA Records...";
                await Task.Delay(20);
                await ProcessB2BADataAndCount();
                await Task.Delay(20);

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                ProgressPanel.progressText = "Cdnr Reconciliation In Process...";
                await Task.Delay(20);

                // These are the credit/debit note (Cdnr) buckets, which follow the same pattern as
                // the stages above.
                CdnrExactMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnrPartialMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnrProbableMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnrMismatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnrNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnrNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();

                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfCDNRDataWithRounding();
                else
                    ReconcilationOfCDNRDataWithoutRounding();

                ProgressPanel.progressText = "";
                await Task.Delay(20);
                ProgressPanel.progressText = "Processing Cdnr Records...";
                await Task.Delay(20);
                await ProcessCDNRDataAndCount();
                await Task.Delay(20);

                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.apiLastAction = "";
                ProgressPanel.dbLastAction = "";

                ProgressPanel.progressText = "Cdnra Reconciliation In Process...";
                await Task.Delay(20);

                // These are the Cdnra buckets, the last of the four categories to be reconciled.
                CdnraExactMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnraPartialMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnraProbableMatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnraMismatch = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnraNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();
                CdnraNotInGstr4A = new ObservableCollection<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo>();

                if (chkMatchWithRounding.IsChecked.Value)
                    ReconcilationOfCDNRADataWithRounding();
                else
                    ReconcilationOfCDNRADataWithoutRounding();

                ProgressPanel.progressText = "";
                await Task.Delay(20);
                ProgressPanel.progressText = "Processing Cdnra Records...";
                await Task.Delay(20);
                await ProcessCDNRADataAndCount();
                await Task.Delay(20);

                // Grid binding happens only after all four categories have been matched and
                // counted. A failure in any earlier stage leaves the grids unassigned for this
                // run.
                await AssignItemSourceToGrid();

                // The completion message is shown before the summaries load, so it can appear even
                // if a summary load then throws into the catch below.
                ProgressPanel.apiLastAction = "Reconciliation of Data Completed Successfully.";

                await LoadB2BReconciliationSummary();
                await LoadB2BAReconciliationSummary();
                await LoadCdnReconciliationSummary();
                await LoadCdnaReconciliationSummary();
            }
            catch (Exception ex)
            {
                // The exception is logged through the progress panel, and execution continues to
                // the reset below.
                Logger.DBError(ex, ProgressPanel);
            }
            // This line runs after both the success path and a caught exception, which clears the
            // busy state. It is not reached on the early returns at the top of the method.
            ProgressPanel.inProgress = false;
        }
    }
}
