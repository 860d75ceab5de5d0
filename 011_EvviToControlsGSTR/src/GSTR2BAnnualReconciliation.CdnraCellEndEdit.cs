/*
 * Handles the end of cell edits in the CDNRA reconciliation grids. When one of the five amount
 * columns is edited, the partial-match, probable-match and mismatch handlers each recompute the
 * row's TotalAmount and TotalTax from its current values. They do this through the grid view's
 * item property accessor. Any exception is logged and swallowed, so a failed recalculation never
 * interrupts the edit.
 */
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.GSTR;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Recalculates totals for the edited row of the partial-match grid. Example: TaxableValue
        /// 1000, Igst 180, Cgst 0, Sgst 0, Cess 10 gives TotalAmount 1190 and TotalTax 190.
        /// </summary>
        private void CurrentCellEndEditCdnraPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                // The row comes from the edited cell, whatever rows are selected. If the sender
                // is not an SfDataGrid, the null dereference is logged by the catch below.
                var record = dataGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Rows whose data is not an AnnualPurchaseRegisterInfo are ignored, including rows
                // with null RowData.
                if (record == null) return;

                // Only these five columns feed the totals, so edits elsewhere leave TotalAmount
                // and TotalTax unchanged. The match is an exact, case-sensitive comparison with
                // the column's MappingName.
                if (dataGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    dataGrid.CurrentColumn.MappingName == "Igst" ||
                    dataGrid.CurrentColumn.MappingName == "Cgst" ||
                    dataGrid.CurrentColumn.MappingName == "Sgst" ||
                    dataGrid.CurrentColumn.MappingName == "Cess")
                {
                    // The ?? 0 fallback makes any value that resolves to null count as zero in
                    // both sums.
                    double igstVal = record?.Igst ?? 0;
                    double cgstVal = record?.Cgst ?? 0;
                    double sgstVal = record?.Sgst ?? 0;
                    double cessVal = record?.Cess ?? 0;
                    double taxVal = record?.TaxableValue ?? 0;

                    // TotalAmount includes TaxableValue but TotalTax does not, so TotalAmount
                    // minus TotalTax equals TaxableValue, up to double rounding.
                    dataGrid.View.GetItemProperties().SetValue(record, (taxVal + igstVal + cgstVal + sgstVal + cessVal), "TotalAmount");
                    dataGrid.View.GetItemProperties().SetValue(record, (igstVal + cgstVal + sgstVal + cessVal), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps the grid usable; the row simply keeps its previous totals.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Applies the same total recalculation to the probable-match grid. Any change to the
        /// formula has to be repeated in all three handlers to keep the grids consistent.
        /// </summary>
        private void CurrentCellEndEditCdnraProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                var record = dataGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (record == null) return;

                if (dataGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    dataGrid.CurrentColumn.MappingName == "Igst" ||
                    dataGrid.CurrentColumn.MappingName == "Cgst" ||
                    dataGrid.CurrentColumn.MappingName == "Sgst" ||
                    dataGrid.CurrentColumn.MappingName == "Cess")
                {
                    double igstVal = record?.Igst ?? 0;
                    double cgstVal = record?.Cgst ?? 0;
                    double sgstVal = record?.Sgst ?? 0;
                    double cessVal = record?.Cess ?? 0;
                    double taxVal = record?.TaxableValue ?? 0;

                    dataGrid.View.GetItemProperties().SetValue(record, (taxVal + igstVal + cgstVal + sgstVal + cessVal), "TotalAmount");
                    dataGrid.View.GetItemProperties().SetValue(record, (igstVal + cgstVal + sgstVal + cessVal), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void CurrentCellEndEditCdnraNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {

        }

        private void CurrentCellEndEditCdnraNotInGSTR2BInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {

        }

        /// <summary>
        /// Applies the same total recalculation to the mismatch grid, triggered by the same five
        /// amount columns.
        /// </summary>
        private void CurrentCellEndEditCdnraMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                var record = dataGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (record == null) return;
                if (dataGrid.CurrentColumn.MappingName == "TaxableValue" ||
                    dataGrid.CurrentColumn.MappingName == "Igst" ||
                    dataGrid.CurrentColumn.MappingName == "Cgst" ||
                    dataGrid.CurrentColumn.MappingName == "Sgst" ||
                    dataGrid.CurrentColumn.MappingName == "Cess")
                {
                    double igstVal = record?.Igst ?? 0;
                    double cgstVal = record?.Cgst ?? 0;
                    double sgstVal = record?.Sgst ?? 0;
                    double cessVal = record?.Cess ?? 0;
                    double taxVal = record?.TaxableValue ?? 0;

                    // Both totals are written one after the other from values read before either
                    // write, so neither sum depends on the other.
                    dataGrid.View.GetItemProperties().SetValue(record, (taxVal + igstVal + cgstVal + sgstVal + cessVal), "TotalAmount");
                    dataGrid.View.GetItemProperties().SetValue(record, (igstVal + cgstVal + sgstVal + cessVal), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

    }
}
