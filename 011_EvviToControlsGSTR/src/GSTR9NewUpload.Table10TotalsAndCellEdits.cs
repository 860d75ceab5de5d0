/*
 * Keeps derived GSTR-9 figures in step with user edits. A text change recomputes the Table 10
 * totals and the Table 14 differential tax. Ending a grid cell edit reruns the Table 7 totals, or
 * recomputes the tax on the edited HSN row in Table 17 or Table 18. The grid handlers find the
 * edited row through the grid selection and update it in place. Every handler catches its own
 * exceptions and logs them rather than letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using Syncfusion.UI.Xaml.Grid;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload
    {
        /// <summary>
        /// Method to auto calculate Table 10 values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalculateTotalForTable10(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // return if page loading 
            if (blnFormLoad) return;

            try
            {
                // The whole recalculation is skipped when there is no Table 10 model. A missing
                // Table 5 model only adds zero, because of the null-coalescing operators.
                if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                {
                    // Each operand is rounded to two places, away from zero, before it is
                    // combined. Worked example: Table 5 taxable 100.00, debit-note amendment 20.00
                    // and credit-note amendment 5.00 give 100.00 + 20.00 - 5.00 = 115.00.
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                    + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                    - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // CGST uses the same Table 5 plus debit minus credit formula. SGST, IGST and
                    // cess below repeat it column for column.
                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverSgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverIgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCess = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Table 14 values
                    Table14_DifferentialTaxPaid.CgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                    - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Unlike the Table 10 totals, Table 14 takes only the net amendment, with no
                    // Table 5 base. For example, debit 3.60 and credit 0.90 give 2.70, and the
                    // result goes negative when credits exceed debits.
                    Table14_DifferentialTaxPaid.SgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                    - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table14_DifferentialTaxPaid.IgstTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                    - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table14_DifferentialTaxPaid.CessTaxPayable = Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                    - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and its message is stored as the progress panel's last
                // action. It is not rethrown.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }

        private void CurrentCellEndEditTable7Event(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                // All Table 7 totalling is delegated to CalculateTotalForTable7, passing the
                // sender and null event args.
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
                SfDataGrid sfDataGrid = sender as SfDataGrid;
                // In cell selection mode the row comes from the first selected cell's row data,
                // otherwise from the first selected item. The as cast yields null for any other
                // row type.
                Table17HsnOutSupplySummary table = ((sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? sfDataGrid.GetSelectedCells()[0].RowData : sfDataGrid.SelectedItems[0]) as Table17HsnOutSupplySummary);
                if (table == null) return;
                // A null flag is treated as an empty string, so every row then gets an empty
                // string.
                string _actionFlag = table?.ActionFlag ?? "";
                if (sfDataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // The new list holds the same row objects as the data source. Setting
                    // ActionFlag through it therefore changes the real rows, so editing one row's
                    // flag applies it to every Table 17 row.
                    var updateData = new List<Table17HsnOutSupplySummary>();
                    updateData = new List<Table17HsnOutSupplySummary>(DataSource.Table17_HsnOutSupplySummary.ToList());
                    for (int index = 0; index < updateData.Count; index++)
                    {
                        updateData[index].ActionFlag = _actionFlag;
                    }
                }

                // ActualTax is taxable value times rate divided by 100, for example 1000 at rate
                // 18 gives 180.00. This Math.Round uses its default midpoint rule, unlike the
                // away-from-zero rounding used for Table 10.
                table.ActualTax = Math.Round((table.TaxableValue ?? 0) * ((table.Rate ?? 0) / 100), 2);
                // TotalTax adds IGST, CGST and SGST only. Cess is not part of it.
                table.TotalTax = Math.Round((table.Igst ?? 0) + (table.Cgst ?? 0) + (table.Sgst ?? 0), 2);
            }
            catch (Exception ex)
            {
                // Here the error is only logged, and the progress panel message is left unchanged.
                Logger.Error(ex);
            }
        }

        private void CurrentCellEndEditTable18HsnInSupplySummaryEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid sfDataGrid = sender as SfDataGrid;
                // The row lookup and the null return mirror the Table 17 handler, but for Table 18
                // rows.
                Table18HsnInSupplySummary table = ((sfDataGrid.SelectionUnit == GridSelectionUnit.Cell ? sfDataGrid.GetSelectedCells()[0].RowData : sfDataGrid.SelectedItems[0]) as Table18HsnInSupplySummary);
                if (table == null) return;
                string _actionFlag = table?.ActionFlag ?? "";

                if (sfDataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    var updateData = new List<Table18HsnInSupplySummary>();
                    // As with Table 17, the copied list shares its row objects with the data
                    // source, so the flag reaches every Table 18 row.
                    updateData = new List<Table18HsnInSupplySummary>(DataSource.Table18_HsnInSupplySummary.ToList());
                    for (int index = 0; index < updateData.Count; index++)
                    {
                        updateData[index].ActionFlag = _actionFlag;
                    }
                }

                // This uses the same ActualTax and TotalTax formulas as Table 17, with default
                // rounding, and cess is left out of TotalTax.
                table.ActualTax = Math.Round((table.TaxableValue ?? 0) * ((table.Rate ?? 0) / 100), 2);
                table.TotalTax = Math.Round((table.Igst ?? 0) + (table.Cgst ?? 0) + (table.Sgst ?? 0), 2);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
