/*
 * Handles cell editing in the grids of the GSTR4 annual upload control, keeping each row's tax
 * amounts consistent. The shared begin-edit handler decides whether a tax cell may be edited,
 * based on which tax components the current row already holds. Two end-edit handlers, one per row
 * type, recompute the tax amounts after an edit. They write the results through the grid view's
 * item properties so that the grid sees the changes.
 */
using System;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System.Windows;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4 Annual Upload UserControl.
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        #region private Methods

        #region B2B OR

        /// <summary>
        /// Current Cell Begin Edit Event
        /// </summary>
        public void CurrentCellBeginEditEvent(object sender, CurrentCellBeginEditEventArgs args)
        {
            SfDataGrid gridControl = (args.OriginalSender as SfDataGrid);
            // On the add-new row, editing follows the column's AllowEditing flag. The later checks
            // can still cancel the edit, but they cannot re-enable it.
            if (GridIndexResolver.IsAddNewIndex(gridControl, args.RowColumnIndex.RowIndex))
            {
                args.Cancel = !args.Column.AllowEditing;
            }
            // The checks use the grid's CurrentItem, which may differ from the row at
            // args.RowColumnIndex. With no current item there is nothing to validate.
            dynamic curRow = gridControl.CurrentItem;
            if (curRow == null)
            {
                return;
            }
            // The switch is on the runtime type name, so the listed row types share one rule set.
            // Any other type is left as it is.
            switch ((gridControl.CurrentItem).GetType().Name)
            {
                case "B2borInvoices":
                case "B2brInvoices":
                case "B2burInvoices":
                case "ImpsInvoices":
                    // IGST and the CGST/SGST pair exclude each other. IGST is locked once either
                    // CGST or SGST is above zero, and a missing (null) value counts as 0.
                    if (gridControl.CurrentColumn.MappingName == "IgstAmount")
                    {
                        dynamic CgstAmount = curRow is null ? 0 : curRow.CgstAmount ?? 0;
                        if (CgstAmount > 0 || (curRow is null ? 0 : curRow.SgstAmount ?? 0) > 0)
                        {
                            args.Cancel = true;
                        }
                    }
                    else if (gridControl.CurrentColumn.MappingName == "SgstAmount" || gridControl.CurrentColumn.MappingName == "CgstAmount")
                    {
                        // The reverse rule applies: CGST and SGST are locked while IGST is above
                        // zero.
                        dynamic IgstAmount = curRow is null ? 0 : curRow.IgstAmount ?? 0;

                        if (IgstAmount > 0)
                        {
                            args.Cancel = true;
                        }
                    }
                    break;
            }

        }
        #endregion

        #region
        /// <summary>
        /// Recomputes the tax fields of a B2borInvoices row after one of its cells is committed.
        /// Any exception is logged and the grid keeps the committed value.
        /// </summary>
        private void CurrentCellEndEditB2BOREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                // In cell selection mode the row comes from the first selected cell, otherwise
                // from the first selected item. If that row is not a B2borInvoices, the cast gives
                // null and the handler returns.
                var selectCombo = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? (dataGrid.GetSelectedCells()[0].RowData as Core.GSTR4Annual.B2borInvoices) : dataGrid.SelectedItems[0] as Core.GSTR4Annual.B2borInvoices;

                if (selectCombo == null) return;

                // Any row not marked "U" has its upload flag cleared and the tab header reset to
                // black.
                if ((selectCombo?.ctlUploadFlag ?? "") != "U")
                {
                    selectCombo.ctlUploadFlag = "";
                    ((TabB2BOR)).Foreground = System.Windows.Media.Brushes.Black;
                }
                // These values are read before any SetValue call. The two column groups below are
                // disjoint, so each edit uses exactly one of the two branches.
                string PlaceOfSupply = selectCombo?.PlaceOfSupply;
                string Ctin = selectCombo?.Ctin ?? "";
                double Rate = selectCombo?.Rate ?? 0;
                double TaxableValue = selectCombo?.TaxableValue ?? 0;
                double CessAmount = selectCombo?.CessAmount ?? 0;
                double IgstAmount = selectCombo?.IgstAmount ?? 0;
                double CgstAmount = selectCombo?.CgstAmount ?? 0;
                double SgstAmount = selectCombo?.SgstAmount ?? 0;

                // Editing a tax amount directly only refreshes the total: taxable value plus IGST,
                // CGST, SGST and cess, with each missing amount counted as 0.
                if (dataGrid.CurrentColumn.MappingName == "IgstAmount" || dataGrid.CurrentColumn.MappingName == "CgstAmount" || dataGrid.CurrentColumn.MappingName == "SgstAmount" || dataGrid.CurrentColumn.MappingName == "CessAmount")
                {
                    dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                }
                // Editing the rate, taxable value, Ctin or place of supply rebuilds the tax split.
                // The first two characters of GSTIN are compared with those of Ctin. If Ctin has
                // fewer than two characters, Substring throws, the exception is logged, and
                // nothing is recomputed.
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "Ctin" || dataGrid.CurrentColumn.MappingName == "PlaceOfSupply")
                {
                    // When the prefixes differ, the full rate goes to IGST and CGST/SGST are
                    // cleared. For example, with taxable value 1000 and rate 18, IGST is
                    // Math.Round(1000 * 0.18, 2) = 180 and the total is 1180 plus cess.
                    if (GSTIN.Substring(0, 2) != Ctin?.ToString()?.Substring(0, 2))
                    {
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100)), 2), "IgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "CgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "SgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + CessAmount, "TotalAmount");
                    }
                    else
                    {
                        // When the prefixes match, IGST is cleared and the rate is split evenly.
                        // With 1000 at 18, CGST and SGST are each Math.Round(1000 * 0.18 * 0.5, 2)
                        // = 90, and the total is 1000 + 90 + 90 + cess = 1180 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "IgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + CessAmount, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        #endregion

        #region
        /// <summary>
        /// Does the same work for B2brInvoices rows: the same row lookup, flag reset (on TabB2BR
        /// here), total refresh and tax split. It also logs any exception.
        /// </summary>
        private void CurrentCellEndEditB2BREvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid dataGrid = sender as SfDataGrid;
                // If the selected row is not a B2brInvoices, the cast gives null and the handler
                // returns without changes.
                var selectCombo = dataGrid.SelectionUnit == GridSelectionUnit.Cell ? (dataGrid.GetSelectedCells()[0].RowData as Core.GSTR4Annual.B2brInvoices) : dataGrid.SelectedItems[0] as Core.GSTR4Annual.B2brInvoices;

                if (selectCombo == null) return;

                if ((selectCombo?.ctlUploadFlag ?? "") != "U")
                {
                    selectCombo.ctlUploadFlag = "";
                    ((TabB2BR)).Foreground = System.Windows.Media.Brushes.Black;
                }

                string Ctin = selectCombo?.Ctin ?? "";
                string PlaceOfSupply = selectCombo?.PlaceOfSupply;
                double Rate = selectCombo?.Rate ?? 0;
                double TaxableValue = selectCombo?.TaxableValue ?? 0;
                double CessAmount = selectCombo?.CessAmount ?? 0;
                double IgstAmount = selectCombo?.IgstAmount ?? 0;
                double CgstAmount = selectCombo?.CgstAmount ?? 0;
                double SgstAmount = selectCombo?.SgstAmount ?? 0;

                if (dataGrid.CurrentColumn.MappingName == "IgstAmount" || dataGrid.CurrentColumn.MappingName == "CgstAmount" || dataGrid.CurrentColumn.MappingName == "SgstAmount" || dataGrid.CurrentColumn.MappingName == "CessAmount")
                {
                    dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "Ctin" || dataGrid.CurrentColumn.MappingName == "PlaceOfSupply")
                {
                    // This uses the same prefix comparison as the B2borInvoices handler: differing
                    // prefixes put the whole tax into IGST, and matching prefixes split it evenly
                    // between CGST and SGST.
                    if (GSTIN.Substring(0, 2) != Ctin?.ToString()?.Substring(0, 2))
                    {
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100)), 2), "IgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "CgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "SgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + Math.Round((TaxableValue * (Rate / 100)), 2) + CessAmount, "TotalAmount");
                    }
                    else
                    {
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, null, "IgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "CgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, Math.Round((TaxableValue * (Rate / 100) * 0.5), 2), "SgstAmount");
                        dataGrid.View.GetItemProperties().SetValue(selectCombo, TaxableValue + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + Math.Round((TaxableValue * (Rate / 100) * 0.5), 2) + CessAmount, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged. Any SetValue calls that ran before the failure
                // stay applied to the row.
                Logger.Error(ex);
            }

        }
        #endregion

        #endregion
    }
}
