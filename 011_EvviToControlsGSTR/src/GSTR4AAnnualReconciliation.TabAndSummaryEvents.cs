/*
 * Event handlers for the GSTR-4A annual reconciliation control. Section tab changes rebind the
 * grid, the export button sends the report to Excel for the chosen section, and the refresh button
 * reloads the four section summaries. A covered-range handler merges pairs of first-column cells
 * in the summary grid. Each handler that catches errors logs them through Logger.DBError with
 * ProgressPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Data.Extensions;
using EvviTo.Core;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// These four handlers differ only in name: any selection change rebinds the grid through
        /// AssignItemSourceToGrid.
        /// </summary>
        private async void tabB2baReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => await AssignItemSourceToGrid();

        private async void tabB2bReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => await AssignItemSourceToGrid();

        private async void tabCdnrReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => await AssignItemSourceToGrid();

        private async void tabCdnraReconcilationMainTab_SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => await AssignItemSourceToGrid();

        private async void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int _TabIndex = 0;

                // The export index is 1 to 4 when a section tab (B2B, B2BA, CDNR, CDNRA) is
                // selected; the summary tab leaves 0, which exports every section.
                if ((tabMainTab.SelectedIndex == 1))
                    _TabIndex = 1;
                else if (tabMainTab.SelectedIndex == 2)
                    _TabIndex = 2;
                else if (tabMainTab.SelectedIndex == 3)
                    _TabIndex = 3;
                else if (tabMainTab.SelectedIndex == 4)
                    _TabIndex = 4;

                // A main tab index above 4 also leaves the index at 0. FYAutoFill fills the
                // subtitle's tax period text.
                await FlowDocumentToExcel("GSTR-4A Annual Reconciliation", $"Tax Period : {FYAutoFill}", _TabIndex);
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }

        private async void btnRefreshSummary_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads run one after another, each awaited before the next starts, so a failure
                // skips the remaining summaries and is logged.
                await LoadB2BReconciliationSummary();
                await LoadB2BAReconciliationSummary();
                await LoadCdnReconciliationSummary();
                await LoadCdnaReconciliationSummary();
            }
            catch (Exception Ex) { Logger.DBError(Ex, ProgressPanel); }
        }

        private void sfSummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {
            try
            {
                // Index -1 marks a header or indent position rather than a data cell, so no range
                // is given.
                if (e.RowColumnIndex.ColumnIndex == -1 || e.RowColumnIndex.RowIndex == -1)
                    return;

                if (e.RowColumnIndex.ColumnIndex == 0)
                {
                    // Odd rows cover themselves and the next row in column 0, so row 1 merges rows
                    // 1 and 2 and row 3 merges rows 3 and 4. Even rows are left unhandled.
                    if (e.RowColumnIndex.RowIndex % 2 > 0)
                    {
                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(0, 0, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception Ex) { Logger.DBError(Ex, ProgressPanel); }
        }
    }
}
