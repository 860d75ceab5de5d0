/*
 * Fills in a GSTR-1 HSN summary row from an earlier row of the same kind when a grid cell raises a
 * routed event. The row is read from the first child label of the cell's content grid. One of
 * three matching blocks then acts, for plain, B2B and B2C rows, each tied to its own list view in
 * viewModel and list in returnData. Each block opens an edit on the row and searches the rows
 * above it for a match. It copies code, description, unit and rate, commits the edit, and calls
 * Populate_Uom_HSNList around the work.
 */
using GSTR_2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

using GenerateUDIN;
using System.Linq.Expressions;

using EvviTo.API.Client_API;
using System.Windows;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.SfGrid.WPF;
using Syncfusion.Data.Extensions;
using EvviTo.API;
using EvviTo.API.Send1API;
using static EvviTo.Core.Gstr1;
using EvviTo.API.GldataAPI;
using EvviTo.API.Tenants_API;
using EvviTo.Core.Gstr1.B2B;
using EvviTo.Core.Gstr1.B2BA;
using EvviTo.Core.Gstr1.B2CS;
using EvviTo.Core.Gstr1.CDNR;
using EvviTo.Core.Gstr1.CDNRA;
using EvviTo.Core.Gstr1.EXP;
using EvviTo.Core.Gstr1.EXPA;
using EvviTo.Core.Gstr1.HSNSUM;
using EvviTo.Core.Gstr1.B2CL;
using EvviTo.Core.Gstr1.B2CLA;
using System.Windows.Markup;
using EvviTo.Core.Gstr1.API;
using EvviTo.Controls.GSTR;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Generic over the event-args type so any RoutedEventArgs subtype can be passed; only
        /// OriginalSource is read.
        /// </summary>
        private void CopyPreviousHsnDetails<TEvent>(TEvent e) where TEvent : RoutedEventArgs
        {
            if (e.OriginalSource is DataGridCell)
            {
                // The cast chain expects the cell content to be a Grid whose first child is a
                // Label; any other cell layout throws instead of skipping.
                object summaryContent = ((Label)((Grid)((DataGridCell)e.OriginalSource).Content).Children[0]).Content;
                if (summaryContent is EvviTo.Core.Gstr1.HsnSummary item)
                {
                    // The edit is opened before any field changes. The commit below is reached
                    // only when the row's SNo is found in returnData.HsnSummaries.
                    viewModel.HsnSummaryListView.BeginRecordEdit(item);
                    Populate_Uom_HSNList();
                    // Rows are located by SNo rather than by reference, and FindIndex returns the
                    // first row carrying that SNo.
                    int index = returnData.HsnSummaries.FindIndex(x => x.SNo == item.SNo);
                    if (index != -1)
                    {
                        if (index > 0)
                        {
                            // GetRange(0, index) holds only the rows above the edited one, so the
                            // row can never match itself; for index 5 the list holds rows 0 to 4.
                            List<EvviTo.Core.Gstr1.HsnSummary> list = returnData.HsnSummaries.GetRange(0, index);
                            // The lookup runs only with at least three earlier rows, so a row at
                            // index 0, 1 or 2 is committed unchanged; index 3 gives three rows and
                            // searches them.
                            if (list.Count >= 3)
                            {
                                // FindLast returns the nearest earlier match. This first pass
                                // trims the code and requires the same rate and unit. A null
                                // item.HsnSac matches no row in this pass.
                                EvviTo.Core.Gstr1.HsnSummary hsnSummary = list.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == item.HsnSac?.Trim() && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure);
                                if (hsnSummary == null)
                                {
                                    // This fallback compares the code exactly without trimming and
                                    // needs the same description and unit but ignores rate. A
                                    // match found here can therefore change the row's rate below.
                                    hsnSummary = list.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == item.HsnSac && x.Description == item.Description && x.UnitOfMeasure == item.UnitOfMeasure);
                                }
                                if (hsnSummary != null)
                                {
                                    item.HsnSac = hsnSummary.HsnSac;
                                    item.Description = hsnSummary.Description;
                                    // The lookup uses the edited row's own unit. The earlier unit
                                    // replaces it only when the row's unit is not a code in
                                    // UomList and the earlier unit is non-empty. A row whose unit
                                    // is already a listed code keeps it.
                                    ListCodeItem listCodeItem = viewModel.UomList.FirstOrDefault(x => x.Code == item.UnitOfMeasure);
                                    if (!string.IsNullOrEmpty(hsnSummary.UnitOfMeasure) && listCodeItem == null)
                                    {
                                        item.UnitOfMeasure = hsnSummary.UnitOfMeasure;
                                    }
                                    // The rate is always taken from the match, whichever pass
                                    // found it.
                                    item.Rate = hsnSummary.Rate;
                                }
                            }
                        }
                        viewModel.HsnSummaryListView.CommitRecordEdits();
                    }
                    // Runs after the commit, and also when the SNo was not found.
                    Populate_Uom_HSNList();
                }
            }
            // The type checks are independent, so every cell passes through each block and only
            // the one whose row type matches does anything.
            if (e.OriginalSource is DataGridCell)
            {
                object b2bContent = ((Label)((Grid)((DataGridCell)e.OriginalSource).Content).Children[0]).Content;
                if (b2bContent is EvviTo.Core.Gstr1.HsnB2BSummaryDetail b2bItem)
                {
                    viewModel.HsnListViewB2B.BeginRecordEdit(b2bItem);
                    Populate_Uom_HSNList();
                    // B2B rows are searched in returnData.HsnB2BDetails with the same
                    // three-earlier-rows threshold and two-pass lookup as the plain summary rows.
                    int b2bIndex = returnData.HsnB2BDetails.FindIndex(x => x.SNo == b2bItem.SNo);
                    if (b2bIndex != -1)
                    {
                        if (b2bIndex > 0)
                        {
                            List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail> b2bList = returnData.HsnB2BDetails.GetRange(0, b2bIndex);
                            if (b2bList.Count >= 3)
                            {
                                EvviTo.Core.Gstr1.HsnB2BSummaryDetail hsnB2BSummaryDetail = b2bList.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == b2bItem.HsnSac?.Trim() && x.Rate == b2bItem.Rate && x.UnitOfMeasure == b2bItem.UnitOfMeasure);
                                if (hsnB2BSummaryDetail == null)
                                {
                                    hsnB2BSummaryDetail = b2bList.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == b2bItem.HsnSac && x.Description == b2bItem.Description && x.UnitOfMeasure == b2bItem.UnitOfMeasure);
                                }
                                if (hsnB2BSummaryDetail != null)
                                {
                                    b2bItem.HsnSac = hsnB2BSummaryDetail.HsnSac;
                                    b2bItem.Description = hsnB2BSummaryDetail.Description;
                                    // Same unit rule as the plain rows: a B2B row whose unit is
                                    // already a listed code keeps it.
                                    ListCodeItem b2bUnit = viewModel.UomList.FirstOrDefault(x => x.Code == b2bItem.UnitOfMeasure);
                                    if (!string.IsNullOrEmpty(hsnB2BSummaryDetail.UnitOfMeasure) && b2bUnit == null)
                                    {
                                        b2bItem.UnitOfMeasure = hsnB2BSummaryDetail.UnitOfMeasure;
                                    }
                                    b2bItem.Rate = hsnB2BSummaryDetail.Rate;
                                }
                            }
                        }
                        // Commit is reached only when the B2B row's SNo exists in HsnB2BDetails.
                        viewModel.HsnListViewB2B.CommitRecordEdits();
                    }
                    Populate_Uom_HSNList();
                }
            }
            // The B2C block uses early returns instead of nesting, with the same steps as the
            // other two blocks.
            if (!(e.OriginalSource is DataGridCell))
            {
                return;
            }
            object b2cContent = ((Label)((Grid)((DataGridCell)e.OriginalSource).Content).Children[0]).Content;
            if (!(b2cContent is EvviTo.Core.Gstr1.HsnB2CSummaryDetail b2cItem))
            {
                return;
            }
            viewModel.HsnListViewB2C.BeginRecordEdit(b2cItem);
            Populate_Uom_HSNList();
            // When the SNo is missing from HsnB2CDetails the method returns here, before the
            // commit and the final refresh.
            int b2cIndex = returnData.HsnB2CDetails.FindIndex(x => x.SNo == b2cItem.SNo);
            if (b2cIndex == -1)
            {
                return;
            }
            if (b2cIndex > 0)
            {
                List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail> b2cList = returnData.HsnB2CDetails.GetRange(0, b2cIndex);
                // Same threshold as above: a B2C row in the first three positions is committed
                // without a lookup.
                if (b2cList.Count >= 3)
                {
                    EvviTo.Core.Gstr1.HsnB2CSummaryDetail hsnB2CSummaryDetail = b2cList.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == b2cItem.HsnSac?.Trim() && x.Rate == b2cItem.Rate && x.UnitOfMeasure == b2cItem.UnitOfMeasure);
                    if (hsnB2CSummaryDetail == null)
                    {
                        // Fallback pass for B2C rows: exact code, description and unit, with rate
                        // ignored.
                        hsnB2CSummaryDetail = b2cList.FindLast(x => !string.IsNullOrEmpty(x.HsnSac) && x.HsnSac == b2cItem.HsnSac && x.Description == b2cItem.Description && x.UnitOfMeasure == b2cItem.UnitOfMeasure);
                    }
                    if (hsnB2CSummaryDetail != null)
                    {
                        b2cItem.HsnSac = hsnB2CSummaryDetail.HsnSac;
                        b2cItem.Description = hsnB2CSummaryDetail.Description;
                        // An earlier B2C unit is copied only when the current unit is not in
                        // UomList.
                        ListCodeItem b2cUnit = viewModel.UomList.FirstOrDefault(x => x.Code == b2cItem.UnitOfMeasure);
                        if (!string.IsNullOrEmpty(hsnB2CSummaryDetail.UnitOfMeasure) && b2cUnit == null)
                        {
                            b2cItem.UnitOfMeasure = hsnB2CSummaryDetail.UnitOfMeasure;
                        }
                        b2cItem.Rate = hsnB2CSummaryDetail.Rate;
                    }
                }
            }
            // Committing applies the copied values through the B2C list view before the unit list
            // is refreshed.
            viewModel.HsnListViewB2C.CommitRecordEdits();
            Populate_Uom_HSNList();
        }
    }
}
