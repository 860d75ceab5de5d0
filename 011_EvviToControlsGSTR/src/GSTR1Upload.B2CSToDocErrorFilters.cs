/*
 * Pairs of click handlers switch each GSTR1 upload grid between showing only rows whose
 * ctlUploadFlag column equals "V" and showing every row. Every handler works on one grid field of
 * this partial class. It removes grouping, clears all column filters, adds an equality predicate
 * on ctlUploadFlag in the error variants, and calls View.RefreshFilter so the view re-evaluates.
 * The error variants read the shared blnDataValidationCompleted flag, and the HSN pair picks one
 * of two grids from FY and Month. Exceptions are passed to Logger.DBError with ProgressPanel
 * instead of leaving the async void handler.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Data;



namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Button Click
        /// <summary>
        /// Rebuilds the sfb2csinv view from scratch on each click, so repeated clicks leave exactly
        /// one ctlUploadFlag predicate rather than stacking copies of it.
        /// </summary>
        private async void btnB2CSErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only reads blnDataValidationCompleted, which is set elsewhere in the class; a
                // false value brings up the reminder box.
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Grouping is removed first so the filtered rows appear as a flat list rather than
                // under group headers.
                this.sfb2csinv.GroupColumnDescriptions.Clear();
                // ClearFilters drops the predicates on every column, including any the user set
                // through the grid's own filter UI, before the single ctlUploadFlag predicate is
                // added.
                sfb2csinv.ClearFilters();

                // An Equals predicate with FilterValue "V" keeps rows whose ctlUploadFlag cell
                // matches "V". Adding it to FilterPredicates does not change the displayed rows by
                // itself.
                sfb2csinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                // RefreshFilter makes the view re-evaluate the changed predicates; without it the
                // grid keeps showing its previous row set.
                sfb2csinv.View.RefreshFilter();

                // This is the only await in the handler; it hands control back to the UI
                // dispatcher for 100 ms before the method completes.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                // Catching here keeps an exception from escaping an async void handler, where no
                // caller could observe it.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Returns sfb2csinv to its full row set. No file is written here: after ClearFilters no
        /// predicate is added, so RefreshFilter shows every row.
        /// </summary>
        private async void btnB2CSExportAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfb2csinv.GroupColumnDescriptions.Clear();
                sfb2csinv.ClearFilters();
                // RefreshFilter is still needed after ClearFilters so the view recomputes and
                // brings back the rows hidden by the error filter.
                sfb2csinv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Applies the same reset-then-filter sequence as the sfb2csinv handler to the sfb2csainv
        /// grid.
        /// </summary>
        private async void btnB2CSAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfb2csainv.GroupColumnDescriptions.Clear();
                sfb2csainv.ClearFilters();

                // The column key is a string and must match a column in sfb2csainv. Otherwise this
                // line throws, and the catch block logs the exception.
                sfb2csainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfb2csainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Clears grouping and every filter on sfb2csainv, showing all its rows again.
        /// </summary>
        private async void btnB2CSAExportAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfb2csainv.GroupColumnDescriptions.Clear();
                sfb2csainv.ClearFilters();
                sfb2csainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for sfcdninv. ClearFilters runs before the predicate is added, so the
        /// ctlUploadFlag filter never combines with older column filters.
        /// </summary>
        private async void btnCDNRErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                this.sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                // The predicate uses the same column key and value "V" as the other grids, so each
                // grid is expected to carry a ctlUploadFlag column.
                sfcdninv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfcdninv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores the full sfcdninv row set by clearing grouping and filters and then refreshing
        /// the view.
        /// </summary>
        private async void btnCDNRAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfcdninv.GroupColumnDescriptions.Clear();
                sfcdninv.ClearFilters();
                sfcdninv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for sfcdnainv, following the same sequence: reminder check, clear grouping,
        /// clear filters, add the "V" predicate, refresh.
        /// </summary>
        private async void btnCDNRAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                this.sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();
                // The equality test is against the literal "V" only; rows holding any other value,
                // or an empty value, are hidden.
                sfcdnainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfcdnainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Undoes the sfcdnainv error filter by refreshing the view with no predicates left.
        /// </summary>
        private async void btnCDNRAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfcdnainv.GroupColumnDescriptions.Clear();
                sfcdnainv.ClearFilters();

                sfcdnainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for sfcdnurinv, with the same validation reminder and single-predicate filter
        /// as the other grids.
        /// </summary>
        private async void btnCDNURErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();
                // This line runs after ClearFilters, so FilterPredicates on this column holds only
                // this one entry when the view refreshes.
                sfcdnurinv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfcdnurinv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Shows every sfcdnurinv row again.
        /// </summary>
        private async void btnCDNURAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfcdnurinv.GroupColumnDescriptions.Clear();
                sfcdnurinv.ClearFilters();
                sfcdnurinv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for sfcdnurainv.
        /// </summary>
        private async void btnCDNURAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();

                // Filters sfcdnurainv down to rows whose ctlUploadFlag is "V".
                sfcdnurainv.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfcdnurainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Clears grouping and every filter on sfcdnurainv.
        /// </summary>
        private async void btnCDNURAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfcdnurainv.GroupColumnDescriptions.Clear();
                sfcdnurainv.ClearFilters();

                sfcdnurainv.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for the sfAT grid.
        /// </summary>
        private async void btnATErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();

                // Only ctlUploadFlag is filtered; every other column is left unfiltered by the
                // preceding ClearFilters.
                sfAT.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfAT.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores all sfAT rows.
        /// </summary>
        private async void btnATAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfAT.GroupColumnDescriptions.Clear();
                sfAT.ClearFilters();


                sfAT.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for the sfATA grid.
        /// </summary>
        private async void btnATAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();
                sfATA.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfATA.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Clears grouping and filters on sfATA.
        /// </summary>
        private async void btnATAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfATA.GroupColumnDescriptions.Clear();
                sfATA.ClearFilters();

                sfATA.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for the sfTxpd grid.
        /// </summary>
        private async void btnTxPdErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfTxpd.GroupColumnDescriptions.Clear();
                sfTxpd.ClearFilters();
                sfTxpd.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfTxpd.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Restores all sfTxpd rows.
        /// </summary>
        private async void btnTxPdAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfTxpd.GroupColumnDescriptions.Clear();
                sfTxpd.ClearFilters();

                sfTxpd.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for the sfTxpda grid.
        /// </summary>
        private async void btnTxPdAErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }
                this.sfTxpda.GroupColumnDescriptions.Clear();
                sfTxpda.ClearFilters();
                sfTxpda.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });
                sfTxpda.View.RefreshFilter();
                // The delay starts only after RefreshFilter returns, so the filtered view is
                // already in place while the handler waits.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Clears grouping and filters on sfTxpda.
        /// </summary>
        private async void btnTxPdAAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfTxpda.GroupColumnDescriptions.Clear();
                sfTxpda.ClearFilters();

                sfTxpda.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// HSN data has two grids. The FY/Month test below decides which one receives the "V"
        /// filter; the other grid is left untouched.
        /// </summary>
        private async void btnHSNErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                // Selects sfHSNSummaryNew unless the period is FY "2021-2022" with Month "04" or a
                // year before 2021. For example, "2021-2022"/"05" matches the first clause, and
                // "2022-2023" gives 2022 > 2021. Both "2021-2022"/"04" and "2020-2021" fall to
                // sfHSNSummary. When the first clause is true, Substring is skipped. A null FY, or
                // one shorter than four characters or without a numeric prefix, throws here and is
                // logged.
                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                {
                    this.sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                    sfHSNSummaryNew.ClearFilters();
                    sfHSNSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });

                    sfHSNSummaryNew.View.RefreshFilter();
                }
                else
                {
                    // Older-period branch; it applies the same reset-then-filter sequence to
                    // sfHSNSummary.
                    this.sfHSNSummary.GroupColumnDescriptions.Clear();
                    sfHSNSummary.ClearFilters();
                    sfHSNSummary.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });

                    sfHSNSummary.View.RefreshFilter();
                }

                // Runs after either branch, so both HSN grids get the same 100 ms yield.
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Must use the same FY/Month test as the error handler, so that "all records" resets the
        /// grid that the error view filtered.
        /// </summary>
        private async void btnHSNAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same case choice as above: for example, "2022-2023" clears sfHSNSummaryNew, and
                // "2021-2022" with Month "04" clears sfHSNSummary.
                if ((FY == "2021-2022" && Month != "04") || Convert.ToInt16(FY.Substring(0, 4)) > 2021)
                {
                    this.sfHSNSummaryNew.GroupColumnDescriptions.Clear();
                    sfHSNSummaryNew.ClearFilters();
                    sfHSNSummaryNew.View.RefreshFilter();
                }
                else
                {
                    this.sfHSNSummary.GroupColumnDescriptions.Clear();
                    sfHSNSummary.ClearFilters();
                    sfHSNSummary.View.RefreshFilter();
                }

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Error view for sfHSNB2BSummaryNew. Unlike the combined HSN handler, this one does not
        /// test FY or Month.
        /// </summary>
        private async void btnHSNB2BErrorRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                this.sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2BSummaryNew.ClearFilters();
                // After ClearFilters, this is the only predicate on the grid, so the view shows
                // exactly the "V" rows.
                sfHSNB2BSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });

                sfHSNB2BSummaryNew.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Shows every sfHSNB2BSummaryNew row again.
        /// </summary>
        private async void btnHSNB2BAllRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfHSNB2BSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2BSummaryNew.ClearFilters();
                sfHSNB2BSummaryNew.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for sfHSNB2CSummaryNew, using the same sequence as the B2B grid.
        /// </summary>
        private async void btnHSNB2CErrorRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                this.sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2CSummaryNew.ClearFilters();
                sfHSNB2CSummaryNew.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });

                sfHSNB2CSummaryNew.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Clears grouping and filters on sfHSNB2CSummaryNew.
        /// </summary>
        private async void btnHSNB2CAllRecordNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfHSNB2CSummaryNew.GroupColumnDescriptions.Clear();
                sfHSNB2CSummaryNew.ClearFilters();
                sfHSNB2CSummaryNew.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        /// <summary>
        /// Error view for the sfDocIssue grid.
        /// </summary>
        private async void btnDocErrorRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (blnDataValidationCompleted == false)
                {
                    MessageBox.Show("First Validated the data using Validate Data button then use this button to view all errors.");
                }

                this.sfDocIssue.GroupColumnDescriptions.Clear();
                sfDocIssue.ClearFilters();
                // Filters sfDocIssue to rows with ctlUploadFlag equal to "V", matching the other
                // error views.
                sfDocIssue.Columns["ctlUploadFlag"].FilterPredicates.Add(new FilterPredicate { FilterType = FilterType.Equals, FilterValue = "V" });

                sfDocIssue.View.RefreshFilter();
                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Restores all sfDocIssue rows by refreshing the view with no filters.
        /// </summary>
        private async void btnDocAllRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.sfDocIssue.GroupColumnDescriptions.Clear();
                sfDocIssue.ClearFilters();
                sfDocIssue.View.RefreshFilter();

                await Task.Delay(100);
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }


        #endregion

    }     
}
