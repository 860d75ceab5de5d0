/*
 * Recomputes and re-marks rows after a cell edit in six GSTR-1A upload grids: tax paid, nil-rated
 * supplies, commodity-code summaries (plain, B2B and B2C) and documents issued. Each handler finds
 * the edited row from the grid selection, clears the row's upload mark unless it is "U", and sets
 * the matching tab's text back to black. When the ActionFlag column was edited, the handler copies
 * the new flag to rows in the shared DataSource whose upload mark is null or "". Then the row's
 * upload mark is set from its ActionFlag and CheckSum, and only the tax-paid handler also
 * recalculates tax and total amounts. Every exception is logged and swallowed, so a failed edit
 * keeps whatever was already changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1AUpload.xaml
    /// </summary>
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when a tax-paid cell leaves edit mode. The order is fixed: find the row, reset its
        /// mark and tabs, copy the action flag, set the upload mark, and only then write amounts,
        /// so the amount writes never affect the flags.
        /// </summary>
        private void CurrentCellEndEditTaxPaidAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // If the sender is not an SfDataGrid, grid is null and the next member access
                // throws; the catch at the end only logs it.
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.TaxPaidAmedment rowINV = null;

                // In cell selection the row comes from the first selected cell, and in row
                // selection from the first selected item. With nothing selected, either index
                // throws and the edit is only logged.
                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.TaxPaidAmedment;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.TaxPaidAmedment;
                }


                // A selected item of another type casts to null, and the handler ends with nothing
                // changed.
                if (rowINV == null)
                {
                    return;
                }


                // A row not yet marked "U" has its null upload flag turned into "". The tab
                // headers are reset to black.
                if ((rowINV?.ctlUploadFlag ?? "") != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabTxpdOrTxpda.Foreground = Brushes.Black;
                    TabTxpdA.Foreground = Brushes.Black;
                }

                // These values are read once, before any SetValue below, so every later formula
                // uses the row as it stood when the edit ended. A null number counts as 0 and a
                // null text as "".
                var POS = rowINV?.POS ?? "";
                var SupplyType = rowINV?.SupplyType ?? "";
                var ActionFlag = rowINV?.ActionFlag ?? "";
                var Rate = rowINV?.Rate ?? 0;
                var AdvanceAdjustedAmount = rowINV?.AdvanceAdjustedAmount ?? 0;
                var cessA = rowINV?.InvCessAmt ?? 0;
                var DifferentialPercent = rowINV?.DifferentialPercent ?? 0;

                // Only an edit of the ActionFlag column copies the new flag to other rows, namely
                // those with the same place of supply and supply type whose ctlUploadFlag is null
                // or "". Rows whose flag is "U" keep their own action flag.
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.TaxPaidAmedment> gstrData = new List<EvviTo.Core.Gstr1.TaxPaidAmedment>();

                    // The edited row matches its own POS and SupplyType, so it is one of the
                    // targets whenever its mark was cleared above.
                    gstrData = DataSource
                        .taxPaidAmedment
                        .Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // A non-empty flag other than "U" or "N" sets the mark to "". An empty flag, "U"
                // or "N" marks the row "U" only if it has a CheckSum: ActionFlag "N" with a
                // CheckSum gives "U", and an empty CheckSum leaves the mark as it was.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }


                // Editing a tax amount recomputes the total. It adds the captured advance amount,
                // the three tax amounts read here and the captured cess, with nulls as 0. For
                // example, 1000 + 180 + 0 + 0 + 10 gives TotalAmount 1190.
                if (grid.CurrentColumn.MappingName == "IGSTAmt" || grid.CurrentColumn.MappingName == "CGSTAmt" || grid.CurrentColumn.MappingName == "SGSTAmt" || grid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double igstAmt = rowINV?.IGSTAmt ?? 0;
                    double cgstAmt = rowINV?.CGSTAmt ?? 0;
                    double sgstAmt = rowINV?.SGSTAmt ?? 0;
                    // SetValue writes through the grid view's property accessor by mapping name
                    // rather than by direct assignment to the row.
                    grid.View.GetItemProperties().SetValue(rowINV, AdvanceAdjustedAmount + igstAmt + cgstAmt + sgstAmt + cessA, "TotalAmount");
                }


                // Editing Rate, AdvanceAdjustedAmount or POS recomputes the tax. Either IGSTAmt
                // alone is set, or CGSTAmt and SGSTAmt are set as halves, and the unused columns
                // are written as null. TotalAmount is rebuilt each time.
                if (grid.CurrentColumn.MappingName == "Rate" || grid.CurrentColumn.MappingName == "AdvanceAdjustedAmount" || grid.CurrentColumn.MappingName == "POS")
                {
                    // ToString on a string returns it unchanged, so this tests for an empty place
                    // of supply. In that case DifferentialPercent alone picks the branch.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (DifferentialPercent > 0)
                        {
                            // Worked example: an advance of 1000 at Rate 18 gives IGSTAmt
                            // round(1000 × 0.18, 2) = 180 and TotalAmount 1000 + 180 + cess.
                            grid.View.GetItemProperties().SetValue(rowINV, (Math.Round(AdvanceAdjustedAmount * (Rate / 100.0), 2)), "IGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowINV, null, "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowINV, null, "SGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowINV, AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0), 2) + cessA, "TotalAmount");
                        }
                        else
                        {
                            grid.View.GetItemProperties().SetValue(rowINV, null, "IGSTAmt");
                            // Each half is rounded on its own. For example, 1000 at Rate 18 gives
                            // 90 for CGSTAmt and 90 for SGSTAmt.
                            grid.View.GetItemProperties().SetValue(rowINV, Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2), "CGSTAmt");
                            grid.View.GetItemProperties().SetValue(rowINV, Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2), "SGSTAmt");

                            // The total repeats the same rounded halves, so it equals the advance
                            // plus CGSTAmt plus SGSTAmt plus cess, for example 1000 + 90 + 90 +
                            // cess.
                            grid.View.GetItemProperties().SetValue(rowINV, AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2) + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2) + cessA, "TotalAmount");
                        }

                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DifferentialPercent > 0)
                    {
                        grid.View.GetItemProperties().SetValue(rowINV, (Math.Round(AdvanceAdjustedAmount * (Rate / 100.0), 2)), "IGSTAmt");
                        grid.View.GetItemProperties().SetValue(rowINV, null, "CGSTAmt");
                        grid.View.GetItemProperties().SetValue(rowINV, null, "SGSTAmt");
                        grid.View.GetItemProperties().SetValue(rowINV, AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0), 2) + cessA, "TotalAmount");
                    }
                    else
                    {
                        // The prefixes match and there is no differential, so the tax is split
                        // into halves exactly as in the empty-POS case.
                        grid.View.GetItemProperties().SetValue(rowINV, null, "IGSTAmt");
                        grid.View.GetItemProperties().SetValue(rowINV, Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2), "CGSTAmt");
                        grid.View.GetItemProperties().SetValue(rowINV, Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2), "SGSTAmt");

                        grid.View.GetItemProperties().SetValue(rowINV, AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2) + Math.Round(AdvanceAdjustedAmount * (Rate / 100.0) * 0.5, 2) + cessA, "TotalAmount");


                    }
                }
            }
            catch (Exception aex)
            {
                // An exception from any step ends the handler here. Changes already made to this
                // row or to rows that got the copied flag are kept.
                Logger.Error(aex);
            }
        }

        /// <summary>
        /// Applies the same lookup, mark reset and upload marking as the tax-paid handler to the
        /// nil-rated grid. It resets only TabNIL and does no amount calculation.
        /// </summary>
        private void CurrentCellEndEditNilEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.NilSupply rowINV = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.NilSupply;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.NilSupply;
                }


                if (rowINV == null)
                {
                    return;
                }


                // The coalescing compare treats a null mark as not "U", so a null mark also
                // becomes "".
                if ((rowINV?.ctlUploadFlag ?? "") != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabNIL.Foreground = Brushes.Black;
                }

                var ActionFlag = rowINV?.ActionFlag ?? "";


                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.NilSupply> gstrData = new List<EvviTo.Core.Gstr1.NilSupply>();

                    // This copies the flag to every nil-rated row whose upload flag is null or "",
                    // with no key match.
                    gstrData = DataSource
                        .Nil
                        .Where(x => string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // This runs after the copy, so only the edited row's mark is set here. Rows that
                // only received the copied flag keep their empty mark even when they have a
                // CheckSum.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }
            }
            catch (Exception aex)
            {
                Logger.Error(aex);
            }
        }

        /// <summary>
        /// Applies the same pattern to the HsnSac collection and resets TabHSN. No key is matched,
        /// so an ActionFlag edit reaches every row whose mark is null or "".
        /// </summary>
        private void CurrentCellEndEditHSNEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.HsnSummary rowINV = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.HsnSummary;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.HsnSummary;
                }


                if (rowINV == null)
                {
                    return;
                }


                if ((rowINV?.ctlUploadFlag ?? "") != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabHSN.Foreground = Brushes.Black;
                }
                var ActionFlag = rowINV?.ActionFlag ?? "";

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.HsnSummary> gstrData = new List<EvviTo.Core.Gstr1.HsnSummary>();

                    // This copies the action flag to rows whose flag is null or "", not to rows
                    // already marked "U".
                    gstrData = DataSource
                        .HsnSac
                        .Where(x => string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // This is the same marking rule: a non-empty flag other than "U" or "N" sets "",
                // otherwise a present CheckSum sets "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }
            }
            catch (Exception aex)
            {
                Logger.Error(aex);
            }
        }

        /// <summary>
        /// Handles end-of-edit in the B2B commodity-code detail grid. It shares the HSN tab and the
        /// flag propagation to rows not marked "U".
        /// </summary>
        private void CurrentCellEndEditHSNB2BEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.HsnB2BSummaryDetail rowINV = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.HsnB2BSummaryDetail;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.HsnB2BSummaryDetail;
                }


                if (rowINV == null)
                {
                    return;
                }


                if ((rowINV?.ctlUploadFlag ?? "") != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabHSN.Foreground = Brushes.Black;
                }
                var ActionFlag = rowINV?.ActionFlag ?? "";

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail> gstrData = new List<EvviTo.Core.Gstr1.HsnB2BSummaryDetail>();

                    // The edited row is one of these targets whenever its mark was cleared above,
                    // so it keeps the flag just entered.
                    gstrData = DataSource
                        .HsnB2BSummary
                        .Where(x => string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // Only the edited row's mark changes here. The other rows updated above keep their
                // empty mark.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }
            }
            catch (Exception aex)
            {
                Logger.Error(aex);
            }
        }
        /// <summary>
        /// Handles end-of-edit in the B2C commodity-code detail grid. It shares the HSN tab and the
        /// flag propagation to rows not marked "U".
        /// </summary>
        private void CurrentCellEndEditHSNB2CEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.HsnB2CSummaryDetail rowINV = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.HsnB2CSummaryDetail;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.HsnB2CSummaryDetail;
                }


                if (rowINV == null)
                {
                    return;
                }


                if ((rowINV?.ctlUploadFlag ?? "") != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabHSN.Foreground = Brushes.Black;
                }
                var ActionFlag = rowINV?.ActionFlag ?? "";

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail> gstrData = new List<EvviTo.Core.Gstr1.HsnB2CSummaryDetail>();

                    // The targets come only from HsnB2CSummary, so an edit here changes no flags
                    // in the HsnSac or HsnB2BSummary rows.
                    gstrData = DataSource
                        .HsnB2CSummary
                        .Where(x => string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // The marking rule matches the other handlers: a CheckSum turns an empty, "U" or
                // "N" flag into a "U" mark.
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }
            }
            catch (Exception aex)
            {
                Logger.Error(aex);
            }
        }

        /// <summary>
        /// Handles end-of-edit in the documents-issued grid. Action flags are copied only to rows
        /// with the same DocumentNo and a null or "" upload flag.
        /// </summary>
        private void CurrentCellEndEditDocIssueEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid grid = sender as SfDataGrid;

                EvviTo.Core.Gstr1.DocumentIssued rowINV = null;

                if (grid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    rowINV = grid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.DocumentIssued;
                }
                else // row
                {
                    rowINV = grid.SelectedItems[0] as EvviTo.Core.Gstr1.DocumentIssued;
                }


                if (rowINV == null)
                {
                    return;
                }

                // This compares without coalescing, which gives the same result, because a null
                // mark is also not "U" and becomes "".
                if (rowINV.ctlUploadFlag != "U")
                {
                    rowINV.ctlUploadFlag = "";
                    TabDoc.Foreground = Brushes.Black;
                }

                var ActionFlag = rowINV?.ActionFlag ?? "";
                // A missing DocumentNo is taken as 0 for the match below.
                var DocNo = rowINV?.DocumentNo ?? 0;

                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<EvviTo.Core.Gstr1.DocumentIssued> gstrData = new List<EvviTo.Core.Gstr1.DocumentIssued>();

                    gstrData = DataSource
                        .DocIssued
                        .Where(x => x.DocumentNo == DocNo && string.IsNullOrEmpty(x.ctlUploadFlag))
                        .ToList().ToList();

                    for (int j = 0; j < gstrData.Count; j++)
                    {
                        gstrData[j].ActionFlag = ActionFlag;

                    }
                }

                // This runs after the copy, so rows that received the flag by DocumentNo keep
                // their empty mark, and only the edited row may become "U".
                if (!string.IsNullOrEmpty(ActionFlag) && ActionFlag != "U" && ActionFlag != "N")
                {
                    rowINV.ctlUploadFlag = "";
                }
                else
                {
                    if (!string.IsNullOrEmpty(rowINV.CheckSum))
                        rowINV.ctlUploadFlag = "U";
                }
            }
            catch (Exception aex)
            {
                // A failure, such as an empty selection, is logged here, and the row keeps any
                // change made before it.
                Logger.Error(aex);
            }
        }
    }
}
