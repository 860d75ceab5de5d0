/*
 * Recomputes GSTR-9 derived figures when inputs change and when grid cells finish editing. A
 * text-change handler rebuilds the Table 10 totals from the Table 5 totals and the Table 10
 * debit-note and credit-note amendments, and sets the Table 14 tax payable to the net of those
 * amendments. Cell end-edit handlers send Table 7 edits to its own totals routine. For the Table
 * 17 and Table 18 HSN summaries, they recompute the edited row's tax and can copy its ActionFlag
 * to every row. Every handler catches and logs its own exceptions instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using System.Windows.Documents;
using Syncfusion.XlsIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        private void CalculateTotalForTable10(object sender, TextChangedEventArgs e)
        {
            // Returns at once while blnFormLoad is set, so the totals keep whatever values they
            // already hold.
            if (blnFormLoad) { return; }

            try
            {
                // Only Table 10 is null-checked here; a missing Table 5 or missing amendment
                // values count as 0 through the null-coalescing fallbacks.
                if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                {
                    // Each operand is rounded to 2 places, with midpoints away from zero, before
                    // combining, giving Table 5 total plus debit amendments minus credit
                    // amendments; e.g. 1000 + 50 - 20 = 1030. The four tax heads below follow the
                    // same pattern.
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverSgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverIgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCess = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Table 14 payable leaves out the Table 5 base and uses only the net
                    // amendment: debit 30 minus credit 10 gives 20, and the result goes negative
                    // when credits exceed debits.
                    Table14_DifferentialTaxPaid.CgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table14_DifferentialTaxPaid.SgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table14_DifferentialTaxPaid.IgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table14_DifferentialTaxPaid.CessTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // The text returned by Logger.ErrorMsg is stored in ProgressPanel.dbLastAction, so
                // a failed recalculation surfaces there instead of stopping the edit.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        private void CurrentCellEndEditTable7Event(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // Passes null event args, so CalculateTotalForTable7 must not depend on its e
                // parameter.
                CalculateTotalForTable7(sender, null);
            }
            catch (Exception ex)
            {
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        private void CurrentCellEndEditTable17HsnOutSupplySummaryEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                // Takes the row behind the first selected cell in cell-selection mode, or else the
                // first selected item. A row of another type gives null, and an empty selection
                // throws, which is caught below.
                var SelectedObj = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Table17HsnOutSupplySummary;
                if (SelectedObj == null) return;
                var flags = SelectedObj?.ActionFlag ?? "";
                // When the ActionFlag column was edited, the edited row's flag is written to each
                // item of a list built from DataSource.Table17_HsnOutSupplySummary; a null flag is
                // written as an empty string.
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var source = new List<Table17HsnOutSupplySummary>();
                    source = new List<Table17HsnOutSupplySummary>(DataSource.Table17_HsnOutSupplySummary.ToList<Table17HsnOutSupplySummary>());
                    for (int j = 0; j < source.Count; j++)
                    {
                        source[j].ActionFlag = flags;
                    }
                }
                // ActualTax is taxable value times rate percent, with missing values treated as 0;
                // e.g. 10000 × (18 / 100) = 1800. TotalTax sums IGST, CGST and SGST only, e.g. 900
                // + 900 + 0 = 1800.
                SelectedObj.ActualTax = Math.Round((SelectedObj.TaxableValue ?? 0) * ((SelectedObj.Rate ?? 0) / 100), 2);
                SelectedObj.TotalTax = Math.Round((SelectedObj.Igst ?? 0) + (SelectedObj.Cgst ?? 0) + (SelectedObj.Sgst ?? 0), 2);
            }
            catch (Exception ex)
            {
                // This handler logs through Logger.Error and does not set
                // ProgressPanel.dbLastAction.
                Logger.Error(ex);
            }
        }

        private void CurrentCellEndEditTable18HsnInSupplySummaryEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                var grid = sender as SfDataGrid;
                // Same row lookup as the Table 17 handler, cast to Table18HsnInSupplySummary.
                var SelectedObj = (grid.SelectionUnit == GridSelectionUnit.Cell ? grid.GetSelectedCells()[0].RowData : grid.SelectedItems[0]) as Table18HsnInSupplySummary;
                if (SelectedObj == null) return;
                var flags = SelectedObj?.ActionFlag ?? "";
                // An ActionFlag edit spreads the edited row's flag, or an empty string if it is
                // null, across the list built from DataSource.Table18_HsnInSupplySummary.
                if (grid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var source = new List<Table18HsnInSupplySummary>();
                    source = new List<Table18HsnInSupplySummary>(DataSource.Table18_HsnInSupplySummary.ToList<Table18HsnInSupplySummary>());
                    for (int j = 0; j < source.Count; j++)
                    {
                        source[j].ActionFlag = flags;
                    }
                }
                // Uses the same formulas as Table 17: taxable value × rate / 100 for ActualTax,
                // and IGST + CGST + SGST for TotalTax, each rounded to 2 places.
                SelectedObj.ActualTax = Math.Round((SelectedObj.TaxableValue ?? 0) * ((SelectedObj.Rate ?? 0) / 100), 2);
                SelectedObj.TotalTax = Math.Round((SelectedObj.Igst ?? 0) + (SelectedObj.Cgst ?? 0) + (SelectedObj.Sgst ?? 0), 2);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
