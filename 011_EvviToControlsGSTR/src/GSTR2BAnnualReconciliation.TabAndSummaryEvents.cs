/*
 * Responds to tab switches and summary actions in the annual GSTR-2B reconciliation view. Every
 * sub-tab change awaits AssignItemSourceToGrid. The main tab handler does the same for the data
 * tabs, but inside a progress indicator and error logging. The refresh button reloads five section
 * summaries in sequence, and a covered-range handler merges first-column cells of the summary grid
 * in row pairs.
 */
using System;
using System.Data.Entity;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using GenerateUDIN;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Members Of ListInvoice Class

        #endregion

        #region Constructor

        #endregion

        #region Methods

        #region Event Methods
        private async void tabB2baReconcilationMainTab_SelectedIndexChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            // Like the main tab handler, the sub-tab handlers show progress and catch errors from
            // the grid load, because AssignItemSourceToGrid does both itself.
            await AssignItemSourceToGrid();
        }

        private async void tabB2bReconcilationMainTab_SelectedIndexChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        private async void tabCdnrReconcilationMainTab_SelectedIndexChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        private async void tabCdnraReconcilationMainTab_SelectedIndexChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }

        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each summary is awaited before the next starts, in this fixed order; an
                // exception from any one skips the loads after it and is logged through the
                // progress panel.
                await LoadB2BReconciliationSummary();
                await LoadB2BAReconciliationSummary();
                await LoadCdnReconciliationSummary();
                await LoadCdnaReconciliationSummary();
                await LoadImpgSezReconciliationSummary();
            }
            catch (Exception de)
            {
                Logger.DBError(de, ProgressPanel);
            }
        }

        /// <summary>
        /// Makes one first-column cell span two rows, so a single label can cover a pair of summary
        /// rows.
        /// </summary>
        void sfSummary_QueryCoveredRange(object sender, GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                // A negative row or column index is passed on unchanged, so no range is ever built
                // from it.
                if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                {
                    return;
                }
                if (e.RowColumnIndex.ColumnIndex == 0)
                {
                    // Only odd rows start a merge; an even row gets no range of its own.
                    if (e.RowColumnIndex.RowIndex % 2 > 0)
                    {
                        // For odd row r the range is column 0 only, rows r to r+1; for example,
                        // row 3 covers rows 3 and 4, so row 4 draws as part of row 3's cell.
                        e.Range = new CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ws)
            {
                Logger.DBError(ws, ProgressPanel);
            }
        }
        #endregion

        #region Other Methods
     
        private async void tabMainTab_SelectedIndexChanged(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            try
            {
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "Please Wait Loading Data....";
                // The short delay yields to the dispatcher so the progress panel can appear before
                // the grid load begins.
                await Task.Delay(10);
                switch (tabMainTab.SelectedIndex)
                {
                    // Selecting the summary tab loads nothing; its figures are reloaded only by
                    // the refresh button.
                    case 0: //Summary
                        break;
                    case 1: //B2b
                        await AssignItemSourceToGrid();
                        break;
                    case 2: //B2ba
                        await AssignItemSourceToGrid();
                        break;
                    case 3: //Cdn
                        await AssignItemSourceToGrid();
                        break;
                    case 4: //Cdna
                        await AssignItemSourceToGrid();
                        break;
                    case 5: // IMPG_SEZ
                        await AssignItemSourceToGrid();
                        break;
                }
            }
            catch (Exception ws)
            {
                Logger.DBError(ws, ProgressPanel);
            }

            // Placed after the catch so the progress panel is cleared whether the load succeeded
            // or threw.
            ProgressPanel.inProgress = false;
        }

        private async void tabImpgSezReconcilationMainTab_SelectedIndexChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            await AssignItemSourceToGrid();
        }
        private void tabMainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        #endregion

        #endregion

        #region Nested Classes

        #endregion
    }
}
