/*
 * Handles end-of-edit events for four GSTR-1A upload grids: credit/debit note amendments for
 * unregistered dealers, advance tax, advance tax amendments and tax paid. Each handler takes the
 * edited row from the sending SfDataGrid. Unless the row is marked "U", it clears the row's upload
 * mark and sets the related tab headers to black. It then copies an edited ActionFlag to sibling
 * rows in the matching DataSource collection and marks the row "U" again when its action flag and
 * checksum allow. Last, it recomputes tax amounts and TotalAmount through the grid view, and logs
 * and swallows any exception.
 */
#pragma warning disable CA1416
// This file is related to GSTR1A - Upload                                
using Syncfusion.Data.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Core;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    //GSTR-1A Upload screen                 
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Runs when a cell edit ends in the credit/debit note amendment grid. It keeps upload
        /// marks in step and recomputes IGSTAmt and TotalAmount from the edited row. Tax is always
        /// placed in IGSTAmt here, because this grid has no CGST/SGST split.
        /// </summary>
        private void CurrentCellEndEditCDNURAEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The sender is the grid that raised the event, so the same handler can serve any
                // grid bound to this row type.
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment selectedRow = null;
                // In cell selection mode, the row comes from the first selected cell's RowData.
                // Otherwise it comes from the first selected item. Either way, only one row is
                // treated as the edited one.
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment;
                }
                else
                {
                    selectedRow = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment;
                }

                // A row of another type gives null from the "as" casts above, and the handler then
                // does nothing.
                if (selectedRow == null)
                {
                    return;
                }

                // Any row not already marked "U" has its mark cleared, and both tab headers are
                // set back to black text. This must happen before the propagation below, because
                // that step only touches rows whose mark is null or "".
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabCDNUROrCDNURA.Foreground = Brushes.Black;
                    TabCDNURA.Foreground = Brushes.Black;
                }
                // These values are read once here and then reused, with nulls turned into "" or 0.
                // A null TaxableValue, for example, counts as 0 in every sum below.
                string ActionFlag = selectedRow?.ActionFlag ?? "";
                string Type = selectedRow?.Type ?? "";
                string NoteNum = selectedRow?.NoteNum ?? "";
                var Rate = selectedRow?.Rate ?? 0;
                var TaxableValue = selectedRow?.TaxableValue ?? 0;
                var Invcessamt = selectedRow?.InvCessAmt ?? 0;


                // Propagation runs only when the edited column is ActionFlag. Edits to other
                // columns leave sibling rows alone.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var list = new List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment>();
                    // Spread the new action flag to every note with the same Type and NoteNum
                    // whose ctlUploadFlag is null or "". Rows already marked "U" keep their own
                    // flag.
                    list = new List<EvviTo.Core.Gstr1.CreditDebitUnRegistredDealerAmedment>(DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.Type == Type && x.NoteNum == NoteNum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].ActionFlag = ActionFlag;
                    }
                }

                // Mark rule: a non-empty flag other than "U" or "N" (for example "D") clears the
                // mark. An empty, "U" or "N" flag sets the mark to "U", but only if the row has a
                // CheckSum. If it has no CheckSum, the mark stays as the earlier step left it.
                if (!string.IsNullOrEmpty(ActionFlag) && (ActionFlag != "U" && ActionFlag != "N"))
                {
                    selectedRow.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(selectedRow.CheckSum))
                {
                    selectedRow.ctlUploadFlag = "U";
                }

                // When cess or IGST is edited directly, only the total is rebuilt, using the
                // amounts already stored. Example: taxable 1000, IGST 180, cess 10 gives a
                // TotalAmount of 1190.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    var IGSTAmt = selectedRow?.IGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, (TaxableValue + IGSTAmt + Invcessamt), "TotalAmount");
                }

                // Editing the rate, the taxable value or POS derives IGST again. Example: taxable
                // 1000 at rate 18 gives IGSTAmt 180.00, and with cess 10 the TotalAmount is 1190.
                // The same rounded IGST figure is used in both values, so the total matches the
                // shown tax.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // Values are written through the view's item properties rather than straight
                    // to the row object, so the grid sees each change.
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((TaxableValue * (Rate / 100)), 2), "IGSTAmt");
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                }

            }
            catch (Exception Ex)
            {
                // Exceptions are logged and not rethrown, so a failed recalculation leaves the row
                // partly updated without stopping editing.
                Logger.Error(Ex);
            }

        }

        /// <summary>
        /// Runs when a cell edit ends in the advance tax grid. Upload marks are handled as in the
        /// note handler, but tax on AdvanceReceivedAmt is either put wholly in IGSTAmt or split
        /// into equal CGSTAmt and SGSTAmt halves.
        /// </summary>
        private void CurrentCellEndEditAdvTaxEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.TaxLiability selectedRow = null;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.TaxLiability;
                }
                else
                {
                    selectedRow = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.TaxLiability;
                }

                if (selectedRow == null)
                {
                    return;
                }

                // Only a row that isn't marked "U" is reset here, and the AT tab headers are set
                // to black.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabATorATA.Foreground = Brushes.Black;
                    TabAT.Foreground = Brushes.Black;
                }
                string POS = selectedRow?.POS ?? "";
                string SupplyType = selectedRow?.SupplyType ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";
                var Rate = selectedRow?.Rate ?? 0;
                var AdvanceReceivedAmt = selectedRow?.AdvanceReceivedAmt ?? 0;
                var Invcessamt = selectedRow?.InvCessAmt ?? 0;
                // diffRate holds DifferentialPercent. Any value above 0 forces the IGST-only
                // branch below, whatever POS holds.
                var diffRate = selectedRow?.DifferentialPercent ?? 0;

                // Siblings are found in DataSource.TaxLiabilities by matching POS and SupplyType,
                // not by a note number.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var list = new List<EvviTo.Core.Gstr1.TaxLiability>();
                    // Rows are grouped by POS plus SupplyType, and only rows whose ctlUploadFlag
                    // is null or "" take the new action flag. Rows marked "U" are skipped.
                    list = new List<EvviTo.Core.Gstr1.TaxLiability>(DataSource.TaxLiabilities.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].ActionFlag = ActionFlag;
                    }
                }

                // Same mark rule as the other grids: flags other than "U" or "N" clear the mark,
                // and otherwise a non-empty CheckSum gives "U".
                if (!string.IsNullOrEmpty(ActionFlag) && (ActionFlag != "U" && ActionFlag != "N"))
                {
                    selectedRow.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(selectedRow.CheckSum))
                {
                    selectedRow.ctlUploadFlag = "U";
                }

                // A direct edit to any tax or cess column only rebuilds the total. The sum takes
                // in all three tax columns, and nulls count as 0. So after an IGST-only
                // calculation, the nulled CGST and SGST add nothing.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
                {
                    var IGSTAmt = selectedRow?.IGSTAmt ?? 0;
                    var CGSTAmt = selectedRow?.CGSTAmt ?? 0;
                    var SGSTAmt = selectedRow?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, (AdvanceReceivedAmt + IGSTAmt + CGSTAmt + SGSTAmt + Invcessamt), "TotalAmount");
                }

                // Editing the rate, the advance amount or the StateCode column derives tax again.
                // The branch is chosen from POS and the GSTIN prefix, not from the StateCode value
                // itself.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || dataGrid.CurrentColumn.MappingName == "StateCode")
                {
                    // With no POS, the two state prefixes can't be compared, so only diffRate
                    // decides between IGST and the CGST/SGST split.
                    if (string.IsNullOrEmpty(POS?.ToString()))
                    {
                        // A positive differential percent puts all tax in IGST and clears CGST and
                        // SGST to null. Example: amount 1000 at rate 18 gives IGST 180.00, and
                        // TotalAmount is 1180 plus cess.
                        if (diffRate > 0)
                        {
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                        }
                        else
                        {
                            // Split case: IGST is cleared to null, and each half is rounded on its
                            // own to 2 places. Example: 1000 at 18 gives CGST 90.00 and SGST
                            // 90.00, and TotalAmount is 1180 plus cess. The total adds the two
                            // rounded halves, so it matches the shown columns.
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                        }
                    }
                    else if ((GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2)) || diffRate > 0)
                    {
                        // Reached when the first two characters of GSTIN and POS differ, or when
                        // diffRate is positive. If GSTIN is null its prefix is null, which never
                        // equals a POS prefix, so this IGST branch is taken.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                    }
                    else
                    {
                        // Same prefixes and no differential percent: tax goes into equal CGST and
                        // SGST halves, and IGST is cleared to null.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                    }
                }





            }
            catch (Exception Ex)
            {
                // As in the other handlers, errors are only logged.
                Logger.Error(Ex);
            }

        }
        /// <summary>
        /// Runs when a cell edit ends in the advance tax amendment grid. The steps are the same as
        /// in the advance tax handler, but it works on TaxLiabilityAmedment rows and
        /// DataSource.TaxLiabilitiesAmedment, and it recolours the ATA tab headers.
        /// </summary>
        private void CurrentCellEndEditAdvTaxAmedmentEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.TaxLiabilityAmedment selectedRow = null;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.TaxLiabilityAmedment;
                }
                else
                {
                    selectedRow = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.TaxLiabilityAmedment;
                }

                if (selectedRow == null)
                {
                    return;
                }

                // Rows not marked "U" lose their mark here, before the flag propagation that picks
                // rows with an empty mark.
                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    TabATorATA.Foreground = Brushes.Black;
                    TabATA.Foreground = Brushes.Black;
                }
                string POS = selectedRow?.POS ?? "";
                string SupplyType = selectedRow?.SupplyType ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";
                var Rate = selectedRow?.Rate ?? 0;
                var AdvanceReceivedAmt = selectedRow?.AdvanceReceivedAmt ?? 0;
                var Invcessamt = selectedRow?.InvCessAmt ?? 0;
                // Nulls become 0, so a row with no rate or amount gives zero tax in every branch
                // below.
                var diffRate = selectedRow?.DifferentialPercent ?? 0;

                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var list = new List<EvviTo.Core.Gstr1.TaxLiabilityAmedment>();
                    // Same propagation rule as the advance-tax grid: rows with the same POS and
                    // SupplyType and a null or "" upload mark take the flag.
                    list = new List<EvviTo.Core.Gstr1.TaxLiabilityAmedment>(DataSource.TaxLiabilitiesAmedment.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].ActionFlag = ActionFlag;
                    }
                }

                // The edited row is marked "U" again only if it has a CheckSum and its flag is
                // empty, "U" or "N".
                if (!string.IsNullOrEmpty(ActionFlag) && (ActionFlag != "U" && ActionFlag != "N"))
                {
                    selectedRow.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(selectedRow.CheckSum))
                {
                    selectedRow.ctlUploadFlag = "U";
                }

                // A direct edit to a tax or cess column keeps the stored tax values and only sums
                // them into TotalAmount.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
                {
                    var IGSTAmt = selectedRow?.IGSTAmt ?? 0;
                    var CGSTAmt = selectedRow?.CGSTAmt ?? 0;
                    var SGSTAmt = selectedRow?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, (AdvanceReceivedAmt + IGSTAmt + CGSTAmt + SGSTAmt + Invcessamt), "TotalAmount");
                }

                // Edits to rate, amount or StateCode derive tax again, choosing between IGST-only
                // and the equal CGST/SGST split.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || dataGrid.CurrentColumn.MappingName == "StateCode")
                {
                    // An empty POS skips the prefix comparison, so the choice rests only on
                    // DifferentialPercent.
                    if (string.IsNullOrEmpty(POS?.ToString()))
                    {
                        if (diffRate > 0)
                        {
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                        }
                    }
                    else if ((GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2)) || diffRate > 0)
                    {
                        // Prefixes differ or diffRate is positive: the whole tax, for example
                        // 180.00 on 1000 at 18, goes to IGST, and CGST and SGST become null.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                    }
                    else
                    {
                        // Same-prefix case without a differential percent: two equal rounded
                        // halves, for example 90.00 and 90.00 on 1000 at 18.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                    }
                }



            }
            catch (Exception Ex)
            {
                // Exceptions are logged, so the grid keeps whatever values were set before the
                // failure.
                Logger.Error(Ex);
            }

        }
        /// <summary>
        /// Runs when a cell edit ends in the tax paid grid. It follows the advance tax handler, but
        /// the base amount comes from AdvanceAdjustedAmount and recalculation is also started by a
        /// POS edit.
        /// </summary>
        private void CurrentCellEndEditTaxPaidEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as SfDataGrid;
                EvviTo.Core.Gstr1.TaxPaid selectedRow = null;
                if (dataGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    selectedRow = dataGrid.GetSelectedCells()[0].RowData as EvviTo.Core.Gstr1.TaxPaid;
                }
                else
                {
                    selectedRow = dataGrid.SelectedItems[0] as EvviTo.Core.Gstr1.TaxPaid;
                }

                if (selectedRow == null)
                {
                    return;
                }

                if (selectedRow?.ctlUploadFlag != "U")
                {
                    selectedRow.ctlUploadFlag = "";
                    // For rows not marked "U", the upload mark is cleared and both tax paid tab
                    // headers are set to black.
                    TabTxpdOrTxpda.Foreground = Brushes.Black;
                    TabTxpd.Foreground = Brushes.Black;
                }
                string POS = selectedRow?.POS ?? "";
                string SupplyType = selectedRow?.SupplyType ?? "";
                string ActionFlag = selectedRow?.ActionFlag ?? "";
                var Rate = selectedRow?.Rate ?? 0;
                // The base amount is AdvanceAdjustedAmount, kept in a variable named
                // AdvanceReceivedAmt so the formulas below read the same as in the other handlers.
                var AdvanceReceivedAmt = selectedRow?.AdvanceAdjustedAmount ?? 0;
                var Invcessamt = selectedRow?.InvCessAmt ?? 0;
                var diffRate = selectedRow?.DifferentialPercent ?? 0;

                // Siblings are picked from DataSource.taxPaid by POS and SupplyType, and only
                // those with an empty upload mark.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var list = new List<EvviTo.Core.Gstr1.TaxPaid>();
                    // Same propagation rule: rows with the same POS and SupplyType and a null or
                    // "" upload mark take the edited action flag.
                    list = new List<EvviTo.Core.Gstr1.TaxPaid>(DataSource.taxPaid.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].ActionFlag = ActionFlag;
                    }
                }

                // Mark rule, as elsewhere: flags other than "U" or "N" clear the mark, and
                // otherwise a CheckSum gives "U".
                if (!string.IsNullOrEmpty(ActionFlag) && (ActionFlag != "U" && ActionFlag != "N"))
                {
                    selectedRow.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(selectedRow.CheckSum))
                {
                    selectedRow.ctlUploadFlag = "U";
                }

                // Direct tax or cess edits only rebuild TotalAmount from the adjusted amount, the
                // three tax columns and cess.
                if (dataGrid.CurrentColumn.MappingName == "InvCessAmt" || dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt")
                {
                    var IGSTAmt = selectedRow?.IGSTAmt ?? 0;
                    var CGSTAmt = selectedRow?.CGSTAmt ?? 0;
                    var SGSTAmt = selectedRow?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(selectedRow, (AdvanceReceivedAmt + IGSTAmt + CGSTAmt + SGSTAmt + Invcessamt), "TotalAmount");
                }

                // Unlike the advance tax grids, a change to POS itself starts the recalculation
                // here, so editing POS can move tax between IGST and the CGST/SGST split.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "AdvanceAdjustedAmount" || dataGrid.CurrentColumn.MappingName == "POS")
                {
                    // With an empty POS, DifferentialPercent alone decides the split.
                    if (string.IsNullOrEmpty(POS?.ToString()))
                    {
                        if (diffRate > 0)
                        {
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                        }
                        else
                        {
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                            dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                        }
                    }
                    else if ((GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2)) || diffRate > 0)
                    {
                        // IGST-only case, from differing prefixes or a positive diffRate. Example:
                        // adjusted 500 at rate 12 gives IGST 60.00 and TotalAmount 560 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round((AdvanceReceivedAmt * (Rate / 100)), 2) + Invcessamt, "TotalAmount");
                    }
                    else
                    {
                        // Split case: 500 at 12 gives CGST 30.00 and SGST 30.00, and TotalAmount
                        // 560 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(selectedRow, AdvanceReceivedAmt + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Math.Round(((AdvanceReceivedAmt * (Rate / 100)) * 0.5), 2) + Invcessamt, "TotalAmount");
                    }
                }



            }
            catch (Exception Ex)
            {
                // Any failure in the tax paid recalculation is logged and not shown to the user.
                Logger.Error(Ex);
            }

        }    
    }
}
