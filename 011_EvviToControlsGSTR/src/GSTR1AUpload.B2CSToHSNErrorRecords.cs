/*
 * Click handlers that switch fourteen Syncfusion data grids between two views. Each error-record
 * handler narrows its grid to rows whose ctlUploadFlag column equals "V", and its all-record
 * partner removes that filter again. Every handler follows the same steps on its own grid: drop
 * any grouping, clear every filter, add the single Equals predicate where needed, then re-run the
 * view's filter. The error-record handlers first read the shared blnDataValidationCompleted flag
 * and show a notice when it is false, but they still apply the filter. Any exception from these
 * steps is passed to Logger.DBError together with ProgressPanel.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload
    {
        /// <summary>
        /// Filters sfb2csinv down to the rows flagged "V"; btnB2CSExportAllRecord_Click undoes
        /// this. Because it is an async void event handler, no caller can observe its exceptions,
        /// so the try/catch below is the only place they are handled.
        /// </summary>
        private async void btnB2CSErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // blnDataValidationCompleted is read by all fourteen error-record handlers. When
                // it is false the user only sees a notice and execution falls through to the
                // filtering below, so the grid is filtered on whatever values ctlUploadFlag holds
                // at that moment.
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping is removed first so the filtered rows appear as a flat list instead of
                // under group headers.
                sfb2csinv.GroupColumnDescriptions.Clear();
                // ClearFilters removes the predicates on every column, not just ctlUploadFlag.
                // Without it, a second click would add another identical "V" predicate next to the
                // first, and filters the user had set on other columns would narrow the result
                // further.
                sfb2csinv.ClearFilters();
                // The column is looked up by its mapping name. A single Equals predicate keeps
                // only rows whose value matches "V", so a row with an empty flag or any other
                // value is hidden.
                sfb2csinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                // RefreshFilter makes the view re-evaluate its rows against the predicates now in
                // place, so the grid shows the reduced set.
                sfb2csinv.View.RefreshFilter(false);
                // This 100 ms delay is the method's only await. It runs after the grid has already
                // been updated, so the handler simply finishes asynchronously on the UI context.
                await Task.Delay(100);

            }
            catch (Exception ex)
            {
                // Exceptions, for example from the column lookup or the refresh, are sent to
                // Logger.DBError with ProgressPanel instead of escaping the async void handler.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Returns sfb2csinv to showing all rows. It runs the same clearing sequence as
        /// btnB2CSErrorRecord_Click but adds no predicate, and it does not check
        /// blnDataValidationCompleted.
        /// </summary>
        private async void btnB2CSExportAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2csinv.GroupColumnDescriptions.Clear();
                // This clears every column's filter, so filters the user set by hand are removed
                // along with the "V" predicate.
                sfb2csinv.ClearFilters();
                // Re-applies the now empty filter set, which brings back every row the "V"
                // predicate had hidden.
                sfb2csinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the same "V" filter to sfb2csainv. The notice shown when validation has not run
        /// does not stop the filter.
        /// </summary>
        private async void btnB2CSAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfb2csainv.GroupColumnDescriptions.Clear();
                sfb2csainv.ClearFilters();
                // The predicate goes into a freshly cleared collection, so sfb2csainv ends up with
                // exactly one filter condition no matter how often this button is pressed.
                sfb2csainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfb2csainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Counterpart of btnB2CSAErrorRecord_Click for sfb2csainv: it clears grouping and all
        /// filters, then refreshes, leaving every row visible.
        /// </summary>
        private async void btnB2CSAExportAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfb2csainv.GroupColumnDescriptions.Clear();
                sfb2csainv.ClearFilters();
                sfb2csainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows only the sfcdninv rows whose ctlUploadFlag is "V"; btnCDNRAllRecord_Click reverses
        /// it.
        /// </summary>
        private async void btnCDNRErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                // If this column lookup throws, the exception reaches the catch block after
                // grouping and filters have already been cleared, so those two changes to sfcdninv
                // remain in place.
                sfcdninv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Resets sfcdninv by removing grouping, clearing all column filters and refreshing the
        /// view.
        /// </summary>
        private async void btnCDNRAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                sfcdninv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Error-record view for sfcdnainv, built the same way as the other error-record handlers.
        /// It does not use sender or e, so its result depends only on the grid and the validation
        /// flag.
        /// </summary>
        private async void btnCDNRAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                sfcdnainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Undoes btnCDNRAErrorRecord_Click on sfcdnainv. Grouping that either handler removed is
        /// not restored.
        /// </summary>
        private async void btnCDNRAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                sfcdnainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filters sfcdnurinv to rows flagged "V" after the validation-notice check.
        /// </summary>
        private async void btnCDNURErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();
                sfcdnurinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfcdnurinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows all sfcdnurinv rows again by clearing every filter and all grouping.
        /// </summary>
        private async void btnCDNURAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();
                sfcdnurinv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the "V" filter to sfcdnurainv. Because the steps begin with a full clear, the
        /// result is the same whether the grid was filtered, grouped or untouched before.
        /// </summary>
        private async void btnCDNURAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();
                sfcdnurainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfcdnurainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Partner of btnCDNURAErrorRecord_Click that restores the unfiltered, ungrouped view of
        /// sfcdnurainv.
        /// </summary>
        private async void btnCDNURAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();
                sfcdnurainv.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Narrows sfAT to rows flagged "V", following the same order of steps: notice, clear
        /// grouping, clear filters, add predicate, refresh.
        /// </summary>
        private async void btnATErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();
                sfAT.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfAT.View.RefreshFilter(false);
                // The await comes last, so a second click arriving during the delay just runs the
                // whole sequence again from a cleared state and produces the same single-predicate
                // view.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Removes all filtering and grouping from sfAT and refreshes the view.
        /// </summary>
        private async void btnATAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();
                sfAT.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filters sfATA to rows flagged "V". It behaves the same as the other error-record
        /// handlers.
        /// </summary>
        private async void btnATAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();
                sfATA.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfATA.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every sfATA row again. This is also how the user leaves the error view, since the
        /// error-record handler offers no way to toggle back.
        /// </summary>
        private async void btnATAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();
                sfATA.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the "V" filter to sfTxpd after the validation-notice check.
        /// </summary>
        private async void btnTxPdErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfTxpd.GroupColumnDescriptions.Clear();
                sfTxpd.ClearFilters();
                sfTxpd.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfTxpd.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and every column filter on sfTxpd so all rows are shown.
        /// </summary>
        private async void btnTxPdAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfTxpd.GroupColumnDescriptions.Clear();
                sfTxpd.ClearFilters();
                sfTxpd.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the "V" filter to sfTxpda. The check on blnDataValidationCompleted only affects
        /// whether the notice appears.
        /// </summary>
        private async void btnTxPdAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfTxpda.GroupColumnDescriptions.Clear();
                sfTxpda.ClearFilters();
                sfTxpda.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfTxpda.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores the full, ungrouped row set of sfTxpda.
        /// </summary>
        private async void btnTxPdAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfTxpda.GroupColumnDescriptions.Clear();
                sfTxpda.ClearFilters();
                sfTxpda.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filters sfHSNSummaryNew to rows flagged "V".
        /// </summary>
        private async void btnHSNErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNSummaryNew.ClearFilters();
                // Worked case: rows whose flags are "V", "", "V" and "X" leave the first and third
                // visible after the refresh below.
                sfHSNSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfHSNSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Removes the "V" filter and any other filters or grouping from sfHSNSummaryNew, then
        /// refreshes.
        /// </summary>
        private async void btnHSNAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNSummaryNew.ClearFilters();
                sfHSNSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Narrows sfHSNB2BSummaryNew to rows flagged "V" by the same clear-then-filter sequence.
        /// </summary>
        private async void btnHSNB2BErrorRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2BSummaryNew.ClearFilters();
                sfHSNB2BSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfHSNB2BSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every row of sfHSNB2BSummaryNew again by clearing grouping and filters.
        /// </summary>
        private async void btnHSNB2BAllRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2BSummaryNew.ClearFilters();
                sfHSNB2BSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Applies the "V" filter to sfHSNB2CSummaryNew. Any grouping the user set is lost, because
        /// it is cleared before filtering.
        /// </summary>
        private async void btnHSNB2CErrorRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2CSummaryNew.ClearFilters();
                sfHSNB2CSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfHSNB2CSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Resets sfHSNB2CSummaryNew to all rows, with no grouping and no filters.
        /// </summary>
        private async void btnHSNB2CAllRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2CSummaryNew.ClearFilters();
                sfHSNB2CSummaryNew.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Filters sfDocIssue to rows flagged "V", following the same steps as the other thirteen
        /// error-record handlers.
        /// </summary>
        private async void btnDocErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if(!blnDataValidationCompleted)
                {
                    System.Windows.MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                sfDocIssue.GroupColumnDescriptions.Clear();
                sfDocIssue.ClearFilters();
                sfDocIssue.Columns["ctlUploadFlag"].FilterPredicates.Add(new Syncfusion.Data.FilterPredicate()
                {
                    FilterType = Syncfusion.Data.FilterType.Equals,
                    FilterValue = "V",
                });
                sfDocIssue.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and every filter on sfDocIssue and refreshes, so all rows are shown
        /// again.
        /// </summary>
        private async void btnDocAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                sfDocIssue.GroupColumnDescriptions.Clear();
                sfDocIssue.ClearFilters();
                sfDocIssue.View.RefreshFilter(false);
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
