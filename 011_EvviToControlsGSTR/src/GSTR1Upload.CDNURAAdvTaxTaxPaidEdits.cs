/*
 * Keeps the GSTR-1 upload grids for unregistered-dealer credit/debit note amendments, advances
 * received, their amendments and advances adjusted consistent after each cell edit. Each
 * CurrentCellEndEdit handler takes the edited row from the grid that raised the event and updates
 * its ctlUploadFlag from ActionFlag and CheckSum. An edit to ActionFlag is copied to the row's
 * sibling records in the matching DataSource collection. Edits to rate, base amount or place of
 * supply recompute the tax columns and TotalAmount. Edits to a tax column re-sum TotalAmount. Any
 * exception is logged and swallowed, so a failed edit leaves the row partly updated.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using DateTime = System.DateTime;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Handles the end of a cell edit in the unregistered credit/debit note amendment grid.
        /// Unlike the advance handlers below, it never compares place of supply with GSTIN: when it
        /// recomputes tax, the whole rate goes to IGSTAmt and nothing is split into CGST and SGST.
        /// </summary>
        private void CurrentCellEndEditCDNURAEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                // The handler is attached to an SfDataGrid, so the cast is expected to succeed. If
                // it does not, sfGrid is null, the next line throws, and the catch only logs the
                // error.
                var sfGrid = sender as SfDataGrid;
                var ModelValue = new Gstr1.CreditDebitUnRegistredDealerAmedment();

                // In cell selection mode the row comes from the first selected cell; in row mode
                // it is the first selected item. An empty selection makes the indexer throw, which
                // ends in the catch with nothing changed.
                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ModelValue = sfGrid.GetSelectedCells()[0].RowData as Gstr1.CreditDebitUnRegistredDealerAmedment;
                }
                else
                {
                    ModelValue = sfGrid.SelectedItems[0] as Gstr1.CreditDebitUnRegistredDealerAmedment;
                }
                // The cast yields null when the selected row belongs to another model type, and
                // the handler then leaves everything untouched.
                if (ModelValue == null)
                {
                    return;
                }


                // A row not already marked "U" has its flag cleared to "" here, and the note and
                // amendment tab headers are painted black. Clearing happens before the ActionFlag
                // propagation below, so that query also picks up the edited row itself.
                if ((ModelValue?.ctlUploadFlag ?? "") != "U")
                {
                    ModelValue.ctlUploadFlag = "";
                    TabCDNUROrCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                    TabCDNURA.Foreground = System.Windows.Media.Brushes.Black;
                }

                string Action = ModelValue?.ActionFlag ?? "";
                string Type = ModelValue?.Type ?? "";
                string NoteNum = ModelValue?.NoteNum ?? "";
                double Rate = ModelValue?.Rate ?? 0;
                double Taxablevalue = ModelValue?.TaxableValue ?? 0;
                double Cess = ModelValue?.InvCessAmt ?? 0;

                // Only an edit to the ActionFlag column propagates the action. Edits to other
                // columns leave the sibling rows alone.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.CreditDebitUnRegistredDealerAmedment> UnRegDaelerLs = new List<Gstr1.CreditDebitUnRegistredDealerAmedment>();
                    // An edited action is applied to every line of the same note, matched by Type
                    // and NoteNum, whose ctlUploadFlag is null or "". Rows carrying "U" are left
                    // unchanged.
                    UnRegDaelerLs = new List<Gstr1.CreditDebitUnRegistredDealerAmedment>(DataSource.CreditDebitsUnRegDealerAmedment.Where(x => x.Type == Type && x.NoteNum == NoteNum && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < UnRegDaelerLs.Count; i++)
                    {
                        UnRegDaelerLs[i].ActionFlag = Action;
                    }
                }
                // Runs after propagation and applies only to the edited row. An action other than
                // "", "U" or "N" clears the flag. Otherwise a row that already has a CheckSum gets
                // "U" again, even if the step above cleared it. With no CheckSum the flag stays
                // "".
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    ModelValue.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ModelValue.CheckSum))
                {
                    ModelValue.ctlUploadFlag = "U";
                }


                // A manual change to IGSTAmt or cess re-sums TotalAmount from the values now on
                // the row, so a hand-entered IGST is kept. Example: taxable 1000, IGST 175, cess 5
                // gives a total of 1180.
                if (sfGrid.CurrentColumn.MappingName == "InvCessAmt" || sfGrid.CurrentColumn.MappingName == "IGSTAmt")
                {
                    double IGST = ModelValue?.IGSTAmt ?? 0;

                    sfGrid.View.GetItemProperties().SetValue(ModelValue, (Taxablevalue + IGST + Cess), "TotalAmount");
                }


                // A change to rate, taxable value or POS recomputes IGSTAmt as taxable times rate
                // over 100, rounded to two places with Math.Round's default to-even midpoint rule.
                // The same rounded figure is added to the total. Example: 1000 at 18 with cess 10
                // gives IGST 180 and total 1190. SetValue goes through the grid view's property
                // accessor, so the grid sees the new values.
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "TaxableValue" || sfGrid.CurrentColumn.MappingName == "POS")
                {
                    sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(Taxablevalue * (Rate / 100), 2), "IGSTAmt");
                    sfGrid.View.GetItemProperties().SetValue(ModelValue, (Taxablevalue + Math.Round(Taxablevalue * (Rate / 100), 2) + Cess), "TotalAmount");
                }



            }
            catch (Exception ex)
            {
                // Every failure, including a missing selection or a bad cast, is logged here and
                // not rethrown. Writes that already happened stay on the row.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the end of a cell edit in the advances-received grid
        /// (DataSource.TaxLiabilities). It follows the same flag and action steps as the note
        /// handler. When it recomputes tax, it chooses between IGST and an equal CGST/SGST split by
        /// comparing the first two characters of GSTIN with those of POS, and it also considers
        /// DifferentialPercent.
        /// </summary>
        private void CurrentCellEndEditAdvTaxEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfGrid = sender as SfDataGrid;
                var ModelValue = new Gstr1.TaxLiability();

                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ModelValue = sfGrid.GetSelectedCells()[0].RowData as Gstr1.TaxLiability;
                }
                else
                {
                    ModelValue = sfGrid.SelectedItems[0] as Gstr1.TaxLiability;
                }
                if (ModelValue == null)
                {
                    return;
                }


                // Same rule as the note handler: a non-"U" row is reset to "" before the action is
                // propagated, and the advance tab headers return to black.
                if ((ModelValue?.ctlUploadFlag ?? "") != "U")
                {
                    ModelValue.ctlUploadFlag = "";
                    TabATorATA.Foreground = System.Windows.Media.Brushes.Black;
                    TabAT.Foreground = System.Windows.Media.Brushes.Black;
                }

                string POS = ModelValue?.POS ?? "";
                string SupplyType = ModelValue?.SupplyType ?? "";
                string Action = ModelValue?.ActionFlag ?? "";
                double Rate = ModelValue?.Rate ?? 0;
                double AdvanceReceivedAmt = ModelValue?.AdvanceReceivedAmt ?? 0;
                double Cess = ModelValue?.InvCessAmt ?? 0;
                double DifferentialPercentApply = ModelValue?.DifferentialPercent ?? 0;

                // The list built here holds references to rows in DataSource.TaxLiabilities, so
                // setting ActionFlag on its elements changes those rows in place.
                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.TaxLiability> TaxLiabilityLs = new List<Gstr1.TaxLiability>();
                    // The action is copied only to rows whose ctlUploadFlag is null or "". Rows
                    // already flagged "U" keep their own action. Matching is by exact POS and
                    // SupplyType, so an empty POS matches other rows with an empty POS.
                    TaxLiabilityLs = new List<Gstr1.TaxLiability>(DataSource.TaxLiabilities.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < TaxLiabilityLs.Count; i++)
                    {
                        TaxLiabilityLs[i].ActionFlag = Action;
                    }
                }
                // The CheckSum test only runs when the action is empty, "U" or "N". In that case a
                // row with a CheckSum is marked "U"; an explicit other action always leaves the
                // flag "".
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    ModelValue.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ModelValue.CheckSum))
                {
                    ModelValue.ctlUploadFlag = "U";
                }
                // Editing any single tax column re-sums the total from the advance amount and
                // every tax column as they stand, with missing values counted as 0. Example:
                // advance 500, IGST 90, no CGST or SGST, cess 0 gives 590.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = ModelValue?.IGSTAmt ?? 0;
                    double CGST = ModelValue?.CGSTAmt ?? 0;
                    double SGST = ModelValue?.SGSTAmt ?? 0;

                    sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + IGST + CGST + SGST + Cess), "TotalAmount");
                }


                // Recalculation fires on Rate, AdvanceReceivedAmt or StateCode, and reads POS from
                // the row. The CGST and SGST halves are each rounded separately, so their sum can
                // differ by a paisa from the rounded full tax.
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || sfGrid.CurrentColumn.MappingName == "StateCode")
                {
                    // With no POS there is no state to compare, so DifferentialPercent alone
                    // decides: a positive value gives full IGST, otherwise the tax is split into
                    // CGST and SGST.
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (DifferentialPercentApply > 0)
                        {
                            // Example: advance 1000, rate 18, cess 0 gives IGST 180 with CGST and
                            // SGST cleared to null and total 1180.
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100), 2) + Cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                            // Example: advance 1000, rate 18 gives 90 in each of CGST and SGST,
                            // IGST set to null and total 1180 plus any cess.
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DifferentialPercentApply > 0)
                    {
                        // This branch is taken when the first two characters of GSTIN and POS
                        // differ or DifferentialPercent is positive. A null GSTIN gives null on
                        // the left, which is unequal to any POS prefix, so IGST is used. A
                        // one-character POS makes Substring throw, and the catch logs it without
                        // recalculating.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100), 2) + Cess), "TotalAmount");
                    }
                    else
                    {
                        // Matching state prefixes with no differential percent give the
                        // intra-state split: the rate is halved between CGST and SGST, and IGST is
                        // nulled.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");
                    }
                }



            }
            catch (Exception ex)
            {
                // As in the other handlers, any exception ends the edit handling with only a log
                // entry.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the end of a cell edit in the advances-received amendment grid. It works exactly
        /// like the advances handler above, except that it reads and propagates over
        /// DataSource.TaxLiabilitiesAmedment and resets the ATA tab header instead of the AT one.
        /// </summary>
        private void CurrentCellEndEditAdvTaxAmedmentEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfGrid = sender as SfDataGrid;
                var ModelValue = new Gstr1.TaxLiabilityAmedment();

                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ModelValue = sfGrid.GetSelectedCells()[0].RowData as Gstr1.TaxLiabilityAmedment;
                }
                else
                {
                    ModelValue = sfGrid.SelectedItems[0] as Gstr1.TaxLiabilityAmedment;
                }
                if (ModelValue == null)
                {
                    return;
                }


                // TabATorATA is shared with the advances handler, so an edit in either grid sets
                // its foreground back to black.
                if ((ModelValue?.ctlUploadFlag ?? "") != "U")
                {
                    ModelValue.ctlUploadFlag = "";
                    TabATorATA.Foreground = System.Windows.Media.Brushes.Black;
                    TabATA.Foreground = System.Windows.Media.Brushes.Black;
                }

                string POS = ModelValue?.POS ?? "";
                string SupplyType = ModelValue?.SupplyType ?? "";
                string Action = ModelValue?.ActionFlag ?? "";
                double Rate = ModelValue?.Rate ?? 0;
                double AdvanceReceivedAmt = ModelValue?.AdvanceReceivedAmt ?? 0;
                double Cess = ModelValue?.InvCessAmt ?? 0;
                double DifferentialPercentApply = ModelValue?.DifferentialPercent ?? 0;

                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.TaxLiabilityAmedment> TaxLiabilityAmedmentLs = new List<Gstr1.TaxLiabilityAmedment>();
                    // Amendment rows receive the action only when POS and SupplyType match exactly
                    // and their ctlUploadFlag is null or "", the same rule used for unamended
                    // advances.
                    TaxLiabilityAmedmentLs = new List<Gstr1.TaxLiabilityAmedment>(DataSource.TaxLiabilitiesAmedment.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < TaxLiabilityAmedmentLs.Count; i++)
                    {
                        TaxLiabilityAmedmentLs[i].ActionFlag = Action;
                    }
                }
                // The edited amendment row's flag ends as "" for an explicit action other than "U"
                // or "N", or as "U" if it has a CheckSum. Otherwise it keeps the value set above.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    ModelValue.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ModelValue.CheckSum))
                {
                    ModelValue.ctlUploadFlag = "U";
                }

                // Hand-edited tax or cess values are trusted, and only TotalAmount is derived from
                // them.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = ModelValue?.IGSTAmt ?? 0;
                    double CGST = ModelValue?.CGSTAmt ?? 0;
                    double SGST = ModelValue?.SGSTAmt ?? 0;
                    sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + IGST + CGST + SGST + Cess), "TotalAmount");
                }


                // As in the advances grid, the trigger columns are Rate, AdvanceReceivedAmt and
                // StateCode, and the branch is chosen from the POS value stored on the row.
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "AdvanceReceivedAmt" || sfGrid.CurrentColumn.MappingName == "StateCode")
                {
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (DifferentialPercentApply > 0)
                        {
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100), 2) + Cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DifferentialPercentApply > 0)
                    {
                        // Inter-state or differential-percent rows carry the full rate as IGST.
                        // Example: advance 2000 at 5 percent gives IGST 100 and total 2100 plus
                        // cess.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100), 2) + Cess), "TotalAmount");
                    }
                    else
                    {
                        // Example: advance 2000 at 5 percent gives 50 each to CGST and SGST and
                        // total 2100 plus cess.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceReceivedAmt + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceReceivedAmt * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");

                    }
                }


            }
            catch (Exception ex)
            {
                // Logs and swallows any error, as in the sibling handlers.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Handles the end of a cell edit in the advances-adjusted grid (DataSource.taxPaid). It
        /// applies the same flag, propagation and tax-split rules as the advances handlers, but
        /// takes AdvanceAdjustedAmount as the base and updates the Txpd tab headers.
        /// </summary>
        private void CurrentCellEndEditTaxPaidEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var sfGrid = sender as SfDataGrid;
                var ModelValue = new Gstr1.TaxPaid();

                if (sfGrid.SelectionUnit == GridSelectionUnit.Cell)
                {
                    ModelValue = sfGrid.GetSelectedCells()[0].RowData as Gstr1.TaxPaid;
                }
                else
                {
                    ModelValue = sfGrid.SelectedItems[0] as Gstr1.TaxPaid;
                }
                if (ModelValue == null)
                {
                    return;
                }


                if ((ModelValue?.ctlUploadFlag ?? "") != "U")
                {
                    ModelValue.ctlUploadFlag = "";
                    TabTxpdOrTxpda.Foreground = System.Windows.Media.Brushes.Black;
                    TabTxpd.Foreground = System.Windows.Media.Brushes.Black;
                }


                string POS = ModelValue?.POS ?? "";
                string SupplyType = ModelValue?.SupplyType ?? "";
                string Action = ModelValue?.ActionFlag ?? "";
                double Rate = ModelValue?.Rate ?? 0;
                // AdvanceAdjustedAmount plays the role that AdvanceReceivedAmt has in the advance
                // grids. Every tax figure and total below is computed from it.
                double AdvanceAdjustedAmount = ModelValue?.AdvanceAdjustedAmount ?? 0;
                double Cess = ModelValue?.InvCessAmt ?? 0;
                double DifferentialPercentApply = ModelValue?.DifferentialPercent ?? 0;

                if (sfGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    List<Gstr1.TaxPaid> TaxPaidLs = new List<Gstr1.TaxPaid>();
                    // The action is copied only to advance-adjusted rows with the same POS and
                    // SupplyType whose ctlUploadFlag is null or "".
                    TaxPaidLs = new List<Gstr1.TaxPaid>(DataSource.taxPaid.Where(x => x.POS == POS && x.SupplyType == SupplyType && string.IsNullOrEmpty(x.ctlUploadFlag)).ToList());
                    for (int i = 0; i < TaxPaidLs.Count; i++)
                    {
                        TaxPaidLs[i].ActionFlag = Action;
                    }
                }
                // The flag rule is identical to the other handlers: a non-empty action other than
                // "U" or "N" wins over CheckSum.
                if (!string.IsNullOrEmpty(Action) && Action != "U" && Action != "N")
                {
                    ModelValue.ctlUploadFlag = "";
                }
                else if (!string.IsNullOrEmpty(ModelValue.CheckSum))
                {
                    ModelValue.ctlUploadFlag = "U";
                }

                // Summing uses AdvanceAdjustedAmount together with the current tax and cess
                // columns. Example: 800 adjusted plus 72 IGST plus 0 cess gives 872.
                if (sfGrid.CurrentColumn.MappingName == "IGSTAmt" || sfGrid.CurrentColumn.MappingName == "CGSTAmt" || sfGrid.CurrentColumn.MappingName == "SGSTAmt" || sfGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGST = ModelValue?.IGSTAmt ?? 0;
                    double CGST = ModelValue?.CGSTAmt ?? 0;
                    double SGST = ModelValue?.SGSTAmt ?? 0;

                    sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceAdjustedAmount + IGST + CGST + SGST + Cess), "TotalAmount");
                }


                // Unlike the advance grids, here the recalculation triggers on the POS column
                // instead of StateCode, so changing place of supply re-splits the tax.
                if (sfGrid.CurrentColumn.MappingName == "Rate" || sfGrid.CurrentColumn.MappingName == "AdvanceAdjustedAmount" || sfGrid.CurrentColumn.MappingName == "POS")
                {
                    if (string.IsNullOrEmpty(POS.ToString()))
                    {
                        if (DifferentialPercentApply > 0)
                        {
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2), "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2) + Cess), "TotalAmount");
                        }
                        else
                        {
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2), "CGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2), "SGSTAmt");
                            sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");
                        }
                    }
                    else if (GSTIN?.Substring(0, 2) != POS?.ToString()?.Substring(0, 2) || DifferentialPercentApply > 0)
                    {
                        // Example: adjusted amount 800 at 18 percent with a different state prefix
                        // gives IGST 144, CGST and SGST null and total 944 plus cess.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2), "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100), 2) + Cess), "TotalAmount");
                    }
                    else
                    {
                        // Same-state rows without a differential percent split the tax in half.
                        // Example: 800 at 18 percent gives 72 each to CGST and SGST and total 944
                        // plus cess.
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, null, "IGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2), "CGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2), "SGSTAmt");
                        sfGrid.View.GetItemProperties().SetValue(ModelValue, (AdvanceAdjustedAmount + Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2) + Math.Round(AdvanceAdjustedAmount * (Rate / 100) * 0.50, 2) + Cess), "TotalAmount");
                    }
                }



            }
            catch (Exception ex)
            {
                // Any exception is logged and the edit stands, with no message shown to the user.
                Logger.Error(ex);
            }
        }
    }
}
