/*
 * Holds the WPF dependency properties and a few event handlers for a control that compares two
 * GSTR2 data sets, named AutoFill and SavedData, for B2B invoices and credit/debit notes. Each
 * side has its own database context, financial-year and month strings, and source collections. The
 * compared records go into four result collections per document kind, and the summary collections
 * are bound to a summary grid. The refresh button reloads both summaries in sequence. Changing the
 * main tab shows the progress panel and reassigns grid item sources for tabs 1 and 2.
 */
using Newtonsoft.Json.Linq;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using EvviTo.Controls.Common;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Dynamic;
using System.Data.SqlClient;
using System.Windows.Controls.Primitives;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Controls.Notification;
using GenerateUDIN;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for Gstr2AnnualReconciliation.xaml
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {

        
        public static readonly DependencyProperty IsWhatsAppEnabledProperty = DependencyProperty.Register("IsWhatsAppEnabled", typeof(bool), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to null, so any code that reads this context must handle the case where it has
        /// not been set yet.
        /// </summary>
        public static readonly DependencyProperty SearchTaxPayerDBContextProperty = DependencyProperty.Register("SearchTaxPayerDBContext", typeof(MasterContext), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        /// <summary>
        /// These period strings default to string.Empty rather than null, so a null check alone
        /// will not detect a value that was never set.
        /// </summary>
        public static readonly DependencyProperty FYAutoFillProperty = DependencyProperty.Register("FYAutoFill", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty FYSavedDataProperty = DependencyProperty.Register("FYSavedData", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty FromMonthAutoFillProperty = DependencyProperty.Register("FromMonthAutoFill", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ToMonthAutoFillProperty = DependencyProperty.Register("ToMonthAutoFill", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty FromMonthSavedDataProperty = DependencyProperty.Register("FromMonthSavedData", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ToMonthSavedDataProperty = DependencyProperty.Register("ToMonthSavedData", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Collection properties default to null because a reference-type default in
        /// PropertyMetadata would be one instance shared by every control, so each instance has to
        /// assign its own collection.
        /// </summary>
        public static readonly DependencyProperty DataSourceAutoFillB2BProperty = DependencyProperty.Register("DataSourceAutoFillB2B", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty DataSourceAutoFillCDNProperty = DependencyProperty.Register("DataSourceAutoFillCDN", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty DataSourceSavedDataB2BProperty = DependencyProperty.Register("DataSourceSavedDataB2B", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty DataSourceSavedDataCDNProperty = DependencyProperty.Register("DataSourceSavedDataCDN", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        /// <summary>
        /// Result buckets are kept separately for B2B (B2BInv) and CDN (CreditDebit), with four
        /// each: Match, Mismatch, NotInSavedData and NotInGSTAutoFillData.
        /// </summary>
        public static readonly DependencyProperty B2BMatchDataProperty = DependencyProperty.Register("B2BMatchData", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty B2BMismatchDataProperty = DependencyProperty.Register("B2BMismatchData", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty B2BNotInSavedDataProperty = DependencyProperty.Register("B2BNotInSavedData", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty B2BNotInGSTAutoFillDataProperty = DependencyProperty.Register("B2BNotInGSTAutoFillData", typeof(ObservableCollection<B2BInv>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty CDNMatchDataProperty = DependencyProperty.Register("CDNMatchData", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty CDNMismatchDataProperty = DependencyProperty.Register("CDNMismatchData", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty CDNNotInSavedDataProperty = DependencyProperty.Register("CDNNotInSavedData", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty CDNNotInGSTAutoFillDataProperty = DependencyProperty.Register("CDNNotInGSTAutoFillData", typeof(ObservableCollection<CreditDebit>), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        /// <summary>
        /// The two contexts are independent GSTR2Context instances, one for the AutoFill side and
        /// one for the SavedData side, and both default to null.
        /// </summary>
        public static readonly DependencyProperty DatabaseContextAutoFillProperty = DependencyProperty.Register("DatabaseContextAutoFill",
            typeof(GSTR2Context), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));
        public static readonly DependencyProperty DatabaseContextSavedDataProperty = DependencyProperty.Register("DatabaseContextSavedData",
            typeof(GSTR2Context), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null));

        public static readonly DependencyProperty LicenseVersionProperty = DependencyProperty.Register("LicenseVersion", typeof(bool), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(false));
        /// <summary>
        /// LicenseYearCallBack runs only when the value changes. Because the default is null, it
        /// does not fire at registration and fires the first time a non-null year is assigned.
        /// </summary>
        public static readonly DependencyProperty LicenseYearProperty = DependencyProperty.Register("LicenseYear", typeof(string), typeof(Gstr2AnnualReconciliation), new PropertyMetadata(null, LicenseYearCallBack));
        #region Summary

        /// <summary>
        /// Holds B2B summary rows of type ReconciliationSmryModel and is filled by
        /// LoadB2BReconciliationSummary.
        /// </summary>
        public static readonly DependencyProperty B2bReconciliationSummaryProperty = DependencyProperty.Register(
            "B2bReconciliationSummary",
            typeof(ObservableCollection<ReconciliationSmryModel>),
            typeof(Gstr2AnnualReconciliation),
            new PropertyMetadata(null));

        /// <summary>
        /// Holds the CDN counterpart of the B2B summary and is filled by
        /// LoadCdnReconciliationSummary.
        /// </summary>
        public static readonly DependencyProperty CdnReconciliationSummaryProperty = DependencyProperty.Register(
            "CdnReconciliationSummary",
            typeof(ObservableCollection<ReconciliationSmryModel>),
            typeof(Gstr2AnnualReconciliation),
            new PropertyMetadata(null));

        /// <summary>
        /// The loads are awaited one after the other, so the CDN summary starts only after the B2B
        /// summary finishes. If the B2B load throws, the CDN load is skipped.
        /// </summary>
        private async void btnRefreshSummary_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                await LoadB2BReconciliationSummary();
                await LoadCdnReconciliationSummary();
            }
            catch (Exception exception)
            {
                // Because the handler is async void, an exception cannot reach any caller. It must
                // be caught here and reported through Logger.DBError with the progress panel.
                Logger.DBError(exception, ProgressPanel);
            } 
        }

        /// <summary>
        /// Merges cells in the first column of the summary grid so that each label covers two
        /// consecutive rows.
        /// </summary>
        private void sfSummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                // Index -1 marks a header row or column, and those cells are left unmerged.
                if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                {
                    return;
                }

                if (e.RowColumnIndex.ColumnIndex == 0)
                {
                    // Only odd row indices start a merge. Row 1 covers rows 1 to 2 and row 3
                    // covers rows 3 to 4, while even rows fall inside the range above them and are
                    // not handled.
                    if (e.RowColumnIndex.RowIndex % 2 > 0)
                    {
                        // CoveredCellInfo takes left, right, top and bottom, so (0, 0, r, r + 1)
                        // spans column 0 only, across row r and the next row.
                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(0,0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                        // Handled must be set for the grid to apply the returned Range.
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        /// <summary>
        /// The handler uses the DependencyPropertyChanged signature, so it runs whenever the
        /// SelectedIndex of tabMainTab changes, including changes made from code.
        /// </summary>
        private async void tabMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Please Wait Loading Data....";
                // The short delay yields to the dispatcher so the progress panel can render before
                // the data load begins.
                await Task.Delay(10);

                // Indices 1 and 2 both reload the grid item sources. Any other index only shows
                // and then clears the progress panel.
                switch (tabMainTab.SelectedIndex)
                {
                    case 1:
                        await AssignItemSourceToGrid();
                        break;
                    case 2:
                        await AssignItemSourceToGrid();
                        break;
                }
            }
            catch (Exception exception)
            {
                Logger.DBError(exception, ProgressPanel);
            }

            // This line sits after the try/catch, so the progress panel is cleared both after a
            // successful load and after an exception has been logged.
            ProgressPanel.inProgress = false;
        }
       
    }
}
