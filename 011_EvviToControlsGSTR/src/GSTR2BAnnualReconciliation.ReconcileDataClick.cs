/*
 * Handles the reconcile button. It checks the two database contexts and the license, saves the
 * current data, and loads the source records. It then reconciles five categories in a fixed order:
 * B2B, B2BA, CDNR, CDNRA and ImpgSez. Each category gets six fresh result collections, then a
 * with-rounding or without-rounding pass chosen by a checkbox, then its own processing-and-count
 * step. After all five are done, it binds the grids and loads one summary per category, with the
 * progress panel updated between steps.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.Controls.Common;
using Syncfusion.XlsIO;
using Newtonsoft.Json;
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using Syncfusion.Data.Extensions;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2B_AnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Async void because it is a WPF event handler. Every failure after the guards is caught
        /// and logged below, so nothing is thrown back to the dispatcher.
        /// </summary>
        private async void btnReconcileData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // These guards return before InProgress is set, so nothing needs resetting on
                // these paths. Only the license check below tells the user why it stopped.
                if (this.DatabaseContextAutoFill == null)
                {
                    return;
                }
                if (this.DatabaseContextSavedData == null)
                {
                    return;
                }
                if (!LicenseVersion)
                {
                    System.Windows.MessageBox.Show("This facility available only in License Version");
                    return;
                }
                // A false result ends the click here with no message from this method.
                if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
                {
                    return;
                }

                // Called directly and not awaited. Only the work it does before its first await is
                // certain to have run before LoadReconcileData starts.
                btnSaveData_Click(sender, e);

                // Loads the source data for the reconciliation steps. The existing match results are
                // not loaded (IsExistingData false); the reconciliation below builds them.
                await this.LoadReconcileData(false);

                // InProgress stays true from here until the two lines after the catch block. Each
                // later category block sets it to true again and clears the panel's text fields so
                // that messages from the previous category do not carry over.
                this.InProgress = true;
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.apiLastAction = "";
                this.ProgressPanel.dbLastAction = "";


                this.ProgressPanel.progressText = "B2B Reconciliation In Process...";
                // Awaiting a short delay on the UI thread lets WPF render the new progress text
                // before the next reconciliation step starts. The same pattern follows every text
                // change below.
                await Task.Delay(20);


                // New collections replace any results from an earlier click. This keeps a second
                // run from adding matches to the old ones. It must happen before the reconcile
                // call, which runs next.
                this.B2bExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2bPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2bProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2bMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2bNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2bNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();


                // IsChecked is a nullable bool, so .Value throws if the checkbox is in its
                // indeterminate state. That exception ends the whole run through the catch block.
                // The checkbox is read again before each category, not once per click.
                if (this.chkMatchWithRounding.IsChecked.Value)
                {

                    await ReconcilationOfB2BDataWithRounding();
                }
                else
                {

                    await ReconcilationOfB2BDataWithoutRounding();
                }



                this.ProgressPanel.progressText = "Processing B2B Data and Counts...";
                await Task.Delay(20);

                // Runs only after the B2B pass is awaited, so it sees the completed B2B result
                // set.
                await ProcessB2BDataAndCount();


                await Task.Delay(20);

                // Same reset as at the start, repeated so each category begins with a clean
                // progress panel.
                this.InProgress = true;
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.apiLastAction = "";
                this.ProgressPanel.dbLastAction = "";


                this.ProgressPanel.progressText = "B2BA Reconciliation In Process...";
                await Task.Delay(20);



                // B2BA follows the B2B sequence exactly: fresh collections, a rounding choice, a
                // reconcile pass, then processing and counts.
                this.B2baExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2baPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2baProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2baMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2baNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.B2baNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();


                if (this.chkMatchWithRounding.IsChecked.Value)
                {

                    await ReconcilationOfB2BADataWithRounding();
                }
                else
                {

                    await ReconcilationOfB2BADataWithoutRounding();
                }


                this.ProgressPanel.progressText = "Processing B2BA Data and Counts...";
                await Task.Delay(20);

                await ProcessB2BADataAndCount();

                await Task.Delay(20);

                this.InProgress = true;
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.apiLastAction = "";
                this.ProgressPanel.dbLastAction = "";


                this.ProgressPanel.progressText = "Cdnr Reconciliation In Process...";
                await Task.Delay(20);


                // CDNR results get new collections for the same reason as B2B, before the rounding
                // choice is made.
                this.CdnrExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnrPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnrProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnrMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnrNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnrNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();


                if (this.chkMatchWithRounding.IsChecked.Value)
                {

                    await ReconcilationOfCDNRDataWithRounding();
                }
                else
                {

                    await ReconcilationOfCDNRDataWithoutRounding();
                }

                this.ProgressPanel.progressText = "Processing CDNR Data and Count...";
                await Task.Delay(20);

                await ProcessCDNRDataAndCount();

                await Task.Delay(20);

                this.InProgress = true;
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.apiLastAction = "";
                this.ProgressPanel.dbLastAction = "";

                this.ProgressPanel.progressText = "Cdnra Reconciliation In Process...";
                await Task.Delay(20);
                


                // CDNRA repeats the pattern. If an exception is thrown in any earlier category,
                // this block and all later ones are skipped, and results reach the grids only for
                // the categories whose collections are bound at that point.
                this.CdnraExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnraPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnraProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnraMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnraNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.CdnraNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                if (this.chkMatchWithRounding.IsChecked.Value)
                {

                    await ReconcilationOfCDNRADataWithRounding();
                }
                else
                {

                    await ReconcilationOfCDNRADataWithoutRounding();
                }

                this.ProgressPanel.progressText = "Processing CDNRA Data and Counts...";
                await Task.Delay(20);

                await ProcessCDNRADataAndCount();

                await Task.Delay(20);

                this.InProgress = true;
                this.ProgressPanel.inProgress = true;
                this.ProgressPanel.progressText = "";
                this.ProgressPanel.apiLastAction = "";
                this.ProgressPanel.dbLastAction = "";

                this.ProgressPanel.progressText = "ImpgSez Reconciliation In Process...";
                await Task.Delay(20);


                // ImpgSez is the last category. Its collections must exist before
                // AssignItemSourceToGrid runs below.
                this.ImpgSezExactMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.ImpgSezPartialMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.ImpgSezProbableMatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.ImpgSezMismatch = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.ImpgSezNotInPurchaseRegister = new ObservableCollection<AnnualPurchaseRegisterInfo>();
                this.ImpgSezNotInGstr2B = new ObservableCollection<AnnualPurchaseRegisterInfo>();

                if (this.chkMatchWithRounding.IsChecked.Value)
                {

                    await ReconcilationOfImpgSezDataWithRounding();
                }
                else
                {

                    await ReconcilationOfImpgSezDataWithoutRounding();
                }

                this.ProgressPanel.progressText = "Processing ImpgSez Data and Count...";
                await Task.Delay(20);

                await ProcessImpgSezDataAndCount();

                await Task.Delay(20);


                // The grids are bound once, after all five categories have finished. Any exception
                // before this point leaves them unbound for this run.
                await AssignItemSourceToGrid();

                // The completion message is written before the summaries load, so it shows even
                // while the summaries are still in progress.
                this.ProgressPanel.apiLastAction = "Reconciliation of Data Completed Successfully.";
                await Task.Delay(20);


                // The summaries load one at a time, in the same category order as the
                // reconciliation.
                await LoadB2BReconciliationSummary();

                await Task.Delay(20);
                await LoadB2BAReconciliationSummary();

                await LoadCdnReconciliationSummary();

                await LoadCdnaReconciliationSummary();

                await LoadImpgSezReconciliationSummary();
            }
            catch (Exception ex)
            {
                // The exception is logged through the progress panel and then swallowed, so
                // execution falls through to the reset below.
                Logger.DBError(ex, this.ProgressPanel);
            }
            // Runs both after a successful run and after a caught exception. This clears the busy
            // state either way, but not after the early returns, which never set it.
            this.ProgressPanel.inProgress = false;
            this.InProgress = false;
        }
    }
}
