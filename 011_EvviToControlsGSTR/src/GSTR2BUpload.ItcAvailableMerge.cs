/*
 * Merges cells of the ITC available summary grid by answering the Syncfusion grid's covered-range
 * query for each queried cell. The handler picks one of two fixed row layouts, depending on
 * whether any summary row heading contains "ECO - Documents"; that layout has longer blocks and
 * places its later sections further down. When a cell falls inside a known block, the handler sets
 * e.Range to that block and marks e.Handled, and cells matching no rule stay unmerged. Each column
 * 7 block starts one row above the matching block in columns 0 and 2, and both end on the same
 * row.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BUpload : ApiUCBase
    {

        #region Properties

        #endregion

        /// <summary>
        /// Handles the grid's covered-range query; CoveredCellInfo arguments are left column, right
        /// column, top row and bottom row.
        /// </summary>
        private void sfITCAvailableSummary_QueryCoveredRange(object sender, Syncfusion.UI.Xaml.Grid.GridQueryCoveredRangeEventArgs e)
        {
            // Any exception, including a bad FY value during parsing, is caught and logged below,
            // so the query falls back to no merge for that cell.
            try
            {

                // Queries carrying an index of -1 are ignored and get no merge.
                if (e.RowColumnIndex.ColumnIndex != -1 && e.RowColumnIndex.RowIndex != -1)
                {
                    // If DataSource or its list is null, the null-conditional count becomes null
                    // and the comparison is false, so the second branch runs; that branch's own
                    // null check then skips all merging.
                    if (DataSource?.ItcAvailableSummary?.Where(x => !string.IsNullOrEmpty(x.Heading) && x.Heading.Contains("ECO - Documents"))?.Count() > 0)
                    {
                        #region When ECO - Documents rows are there 
                        if (DataSource?.ItcAvailableSummary != null)
                        {
                            if (e.RowColumnIndex.ColumnIndex != -1 && e.RowColumnIndex.RowIndex != -1)
                            {
                                if (e.RowColumnIndex.RowIndex == 1)
                                    if (e.RowColumnIndex.ColumnIndex >= 0 && e.RowColumnIndex.ColumnIndex <= 7)
                                    {
                                        // Row 1 becomes one title cell spanning columns 0 to 7,
                                        // whichever of its columns is queried.
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(0, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                        e.Handled = true;
                                    }

                                if (e.RowColumnIndex.RowIndex == 2 || e.RowColumnIndex.RowIndex == 23)
                                    if (e.RowColumnIndex.ColumnIndex >= 1 && e.RowColumnIndex.ColumnIndex <= 7)
                                    {
                                        // Rows 2 and 23 leave column 0 separate and join columns 1
                                        // to 7 into one cell.
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(1, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                        e.Handled = true;
                                    }

                                // Columns 0 and 2 get vertical merges, each block starting at a
                                // fixed row and ending a fixed count of rows below it.
                                if (e.RowColumnIndex.ColumnIndex == 0 || e.RowColumnIndex.ColumnIndex == 2)
                                {
                                    if (e.RowColumnIndex.RowIndex == 4)
                                    {
                                        // Row 4 plus 5 covers rows 4 to 9, ending on the same row
                                        // as the column 7 block that starts at row 3.
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                        e.Handled = true;
                                    }

                                    // Covers rows 14 to 17 and rows 19 to 22.
                                    if (e.RowColumnIndex.RowIndex == 14 || e.RowColumnIndex.RowIndex == 19)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 3);
                                        e.Handled = true;
                                    }

                                    // Covers rows 11 and 12 only.
                                    if (e.RowColumnIndex.RowIndex == 11)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                                        e.Handled = true;
                                    }

                                    // Whether the last block in columns 0 and 2 is merged depends
                                    // on the selected period.
                                    if (e.RowColumnIndex.RowIndex == 25)
                                    {
                                        // The first four characters of FY are read as a year, so a
                                        // null or shorter FY throws here. For 2022 with Month 01,
                                        // 02 or 03, nothing is merged.
                                        if (Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03"))
                                        {

                                        }
                                        else if (Convert.ToInt32(FY.Substring(0, 4)) < 2023)
                                        {
                                            // Any other year before 2023 merges rows 25 to 30;
                                            // 2023 or later leaves those rows separate.
                                            e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                            e.Handled = true;
                                        }
                                    }
                                }

                                // Column 7 blocks start one row above the matching blocks in
                                // columns 0 and 2.
                                if (e.RowColumnIndex.ColumnIndex == 7)
                                {
                                    if (e.RowColumnIndex.RowIndex == 3)
                                    {
                                        // Row 3 plus 6 covers rows 3 to 9.
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                        e.Handled = true;
                                    }

                                    // Covers rows 13 to 17 and rows 18 to 22.
                                    if (e.RowColumnIndex.RowIndex == 13 || e.RowColumnIndex.RowIndex == 18)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 4);
                                        e.Handled = true;
                                    }

                                    // Covers rows 10 to 12.
                                    if (e.RowColumnIndex.RowIndex == 10)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 2);
                                        e.Handled = true;
                                    }

                                    // Rows 24 to 30 are merged whatever FY holds, unlike the row
                                    // 25 blocks in columns 0 and 2.
                                    if (e.RowColumnIndex.RowIndex == 24)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region When ECO - Documents rows are not there
                        // This layout uses the same rules as the first one, with shorter blocks
                        // and lower row numbers.
                        if (DataSource?.ItcAvailableSummary != null)
                        {
                            if (e.RowColumnIndex.ColumnIndex != -1 && e.RowColumnIndex.RowIndex != -1)
                            {
                                // Row 1 again becomes a single title cell across columns 0 to 7.
                                if (e.RowColumnIndex.RowIndex == 1)
                                    if (e.RowColumnIndex.ColumnIndex >= 0 && e.RowColumnIndex.ColumnIndex <= 7)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(0, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                        e.Handled = true;
                                    }

                                // Row 21 takes the place that row 23 has in the first layout.
                                if (e.RowColumnIndex.RowIndex == 2 || e.RowColumnIndex.RowIndex == 21)
                                    if (e.RowColumnIndex.ColumnIndex >= 1 && e.RowColumnIndex.ColumnIndex <= 7)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(1, 7, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex);
                                        e.Handled = true;
                                    }

                                if (e.RowColumnIndex.ColumnIndex == 0 || e.RowColumnIndex.ColumnIndex == 2)
                                {
                                    // Rows 4, 12 and 17 each start a four-row block: 4 to 7, 12 to
                                    // 15 and 17 to 20.
                                    if (e.RowColumnIndex.RowIndex == 4 || e.RowColumnIndex.RowIndex == 12 || e.RowColumnIndex.RowIndex == 17)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 3);
                                        e.Handled = true;
                                    }

                                    // Covers rows 9 and 10.
                                    if (e.RowColumnIndex.RowIndex == 9)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 1);
                                        e.Handled = true;
                                    }

                                    if (e.RowColumnIndex.RowIndex == 23)
                                    {
                                        // Same FY and Month rule as the first layout. Apart from
                                        // the 2022 January to March case, years before 2023 merge
                                        // rows 23 to 28.
                                        if (Convert.ToInt32(FY.Substring(0, 4)) == 2022 && (Month == "01" || Month == "02" || Month == "03"))
                                        {

                                        }
                                        else if (Convert.ToInt32(FY.Substring(0, 4)) < 2023)
                                        {
                                            e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 5);
                                            e.Handled = true;
                                        }
                                    }
                                }

                                if (e.RowColumnIndex.ColumnIndex == 7)
                                {
                                    // Rows 3, 11 and 16 plus 4 give 3 to 7, 11 to 15 and 16 to 20,
                                    // each ending with the matching column 0 and 2 block.
                                    if (e.RowColumnIndex.RowIndex == 3 || e.RowColumnIndex.RowIndex == 11 || e.RowColumnIndex.RowIndex == 16)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 4);
                                        e.Handled = true;
                                    }

                                    // Covers rows 8 to 10, matching the rows 9 to 10 block in
                                    // columns 0 and 2.
                                    if (e.RowColumnIndex.RowIndex == 8)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 2);
                                        e.Handled = true;
                                    }

                                    // Rows 22 to 28 are merged in every period, ending where the
                                    // FY-dependent rows 23 to 28 block would end.
                                    if (e.RowColumnIndex.RowIndex == 22)
                                    {
                                        e.Range = new Syncfusion.UI.Xaml.Grid.CoveredCellInfo(e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.ColumnIndex, e.RowColumnIndex.RowIndex, e.RowColumnIndex.RowIndex + 6);
                                        e.Handled = true;
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged against ProgressPanel and not rethrown, so grid rendering
                // continues.
                Logger.DBError(ex, ProgressPanel);
            }
        }

    }
}
