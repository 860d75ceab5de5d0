/*
 * Keeps the TotalAmount and TotalTax columns of the reconciliation grids in step with edited
 * amounts, with one CurrentCellEndEdit handler per grid. The partial-match, probable-match and
 * mismatch handlers for B2b, B2ba, ImpgSez and CdnR follow one path. Each takes the edited row
 * from the grid's current cell and returns unless it is an AnnualPurchaseRegisterInfo. It then
 * checks that the edited column feeds the totals, adds the amounts with blanks counted as zero,
 * and writes both totals back through the view's item properties. The B2b, B2ba and CdnR handlers
 * add five amounts; the ImpgSez handlers add three. The exact-match and not-in handlers have empty
 * bodies, and the handlers share no state beyond the row and grid each one receives.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Syncfusion.Data;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2BAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {        
        #region B2b
        /// <summary>
        /// An exact match has no differing amounts to correct, so editing in this grid does not
        /// recompute totals.
        /// </summary>
        private void CurrentCellEndEditB2bExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Recomputes both totals for the edited row of the B2b partial-match grid once the edit
        /// has been committed, using the taxable value and all four tax heads.
        /// </summary>
        private void CurrentCellEndEditB2bPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Every step sits inside the try. A sender that is not an SfDataGrid, or a grid with
            // no current column, raises an exception that is logged instead of reaching the UI.
            try
            {
                // The as cast yields null for any other sender type, and the member access on the
                // next line then throws into the catch below.
                SfDataGrid grid = sender as SfDataGrid;
                // The row is taken from the current cell, not from the event arguments, so it is
                // the edited row whatever rows are selected.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // A current cell on a row whose object is not an AnnualPurchaseRegisterInfo, or on
                // a row with no data object, ends the handler with the totals untouched.
                if (item == null)
                    return;
                // Only the five amount columns feed the totals. Edits to any other column end here
                // without touching TotalAmount or TotalTax. A new tax column must be added both to
                // this list and to the two sums below, or its edits will not show in the totals.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // This handler runs when the cell edit ends, so the item already holds the
                    // committed value. A missing amount counts as zero, which lets an invoice with
                    // a blank tax head still produce totals.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // With a taxable value of 1000, CGST 90, SGST 90, and IGST and cess blank, the
                    // sums below give a TotalAmount of 1180 and a TotalTax of 180.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Any failure during the recalculation is only logged. The edit itself stays in
                // the row, but the totals keep their previous values.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Applies the same five-amount recalculation as the partial-match handler to the B2b
        /// probable-match grid. The three B2b handlers need to be changed together to keep their
        /// totals consistent.
        /// </summary>
        private void CurrentCellEndEditB2bProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Failures are caught and logged here exactly as in the partial-match handler.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // The edited row is read from the current cell, so it is the row being edited and
                // not whichever rows happen to be selected.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Rows of any other type are skipped without any change.
                if (item == null)
                    return;
                // Edits to any column outside these five leave TotalAmount and TotalTax as they
                // were.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                     grid.CurrentColumn.MappingName == "Cgst" ||
                     grid.CurrentColumn.MappingName == "Sgst" ||
                     grid.CurrentColumn.MappingName == "Cess")
                {
                    // Blank amounts become 0, so a row with only a taxable value of 500 gets a
                    // TotalAmount of 500 and a TotalTax of 0.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // If TotalAmount was written before the failure, it keeps its new value while
                // TotalTax keeps its old one, because the two writes are separate.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Editing here leaves TotalAmount and TotalTax as they were. Only the partial, probable
        /// and mismatch grids keep the totals in step with edited amounts.
        /// </summary>
        private void CurrentCellEndEditB2bNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Editing here does not recompute totals, the same as for rows missing from the purchase
        /// register.
        /// </summary>
        private void CurrentCellEndEditB2bNotInGSTR2BInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch-grid counterpart of the B2b partial-match handler, with the same column check
        /// and the same five-amount sums.
        /// </summary>
        private void CurrentCellEndEditB2bMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // An exception from the cast, the row lookup or either write is caught below and only
            // logged.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // The committed value of the edited cell is already on this object when the
                // handler runs, so the sums include it.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (item == null)
                    return;
                // TotalAmount and TotalTax are not in this list, so an edit to them is not
                // overwritten by this handler.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // The order of the reads does not matter, because each value is taken from the
                    // row as it stands after the edit.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // TotalAmount minus TotalTax always equals this taxable value, since both sums
                    // use the same four tax amounts.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logging without rethrowing keeps the grid editable after a failed recalculation.
                Logger.Error(ex);
            }
        }
        #endregion B2b
        #region B2ba
        /// <summary>
        /// An exact match for amended B2B rows leaves the totals unchanged on edit.
        /// </summary>
        private void CurrentCellEndEditB2baExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        #endregion B2ba
        #region ImpgSez
        /// <summary>
        /// An empty body means edits in the ImpgSez exact-match grid never change the totals.
        /// </summary>
        private void CurrentCellEndEditImpgSezExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Recomputes the totals for the ImpgSez partial-match grid using only the taxable value,
        /// IGST and cess, so any CGST or SGST held on the row is left out of both totals.
        /// </summary>
        private void CurrentCellEndEditImpgSezPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // The error handling is the same as in the B2b handlers.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // The row lookup and the type check match the B2b handlers.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (item == null)
                    return;
                // The column list matches the import sums below: CGST and SGST edits are not
                // checked here, so they never change the totals.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // With a taxable value of 5000, IGST 900 and cess 50, TotalAmount becomes 5950
                    // and TotalTax becomes 950.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, TaxableValue + IgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, IgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // A logged failure leaves both totals at their previous values, unless the first
                // write has already succeeded.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Probable-match counterpart for ImpgSez, with the same three amounts and the same column
        /// rule as the partial-match handler.
        /// </summary>
        private void CurrentCellEndEditImpgSezProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Errors are logged and not rethrown.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // The row comes from the edited cell, as in every recalculating handler in this
                // class.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (item == null)
                    return;
                // This uses the same three columns as the import partial-match handler. The rule
                // and the sums must be kept identical across the three import handlers.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                     grid.CurrentColumn.MappingName == "Cess")
                {
                    // A blank IGST or cess counts as 0, so a row with only a taxable value of 2000
                    // gets a TotalAmount of 2000 and a TotalTax of 0.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, TaxableValue + IgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, IgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after logging.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Mismatch-grid counterpart for ImpgSez, with the same three-amount sums as the other two
        /// ImpgSez handlers.
        /// </summary>
        private void CurrentCellEndEditImpgSezMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // The whole recalculation is guarded so that a failure only reaches the log.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // Rows that are not an AnnualPurchaseRegisterInfo are skipped by the check below.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (item == null)
                    return;
                // This is the same three-column rule as the other import handlers.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // The values are read after the edit has been committed to the row.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // TotalTax here is IGST plus cess; for example 180 + 20 gives 200.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, TaxableValue + IgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection)
                        .SetValue(item, IgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the handler returns normally.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Editing here does not recompute totals for import rows.
        /// </summary>
        private void CurrentCellEndEditImpgSezNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// An empty body, so edits here leave the ImpgSez totals unchanged.
        /// </summary>
        private void CurrentCellEndEditImpgSezNotInGSTR2BInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        #endregion ImpgSez
        #region B2ba
        /// <summary>
        /// Recomputes the totals for the B2ba partial-match grid with the same five-amount sum as
        /// the B2b handlers.
        /// </summary>
        private void CurrentCellEndEditB2baPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // The error handling is the same as in the other recalculating handlers.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                // The edited row is taken from the current cell.
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (item == null)
                    return;
                // Amended B2B rows use the full five-head sum, the same as the B2B grids.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // Blank amounts count as 0, so missing tax heads do not stop the totals being
                    // written.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // For example, a taxable value of 2000 and IGST of 360 give a TotalAmount of
                    // 2360 and a TotalTax of 360.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; the edited value stays on the row.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Probable-match counterpart for B2ba, with the same column check and sums.
        /// </summary>
        private void CurrentCellEndEditB2baProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any exception is caught and logged below.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // A row that is not an AnnualPurchaseRegisterInfo leaves the handler at once.
                if (item == null)
                    return;
                // Only the five amount columns trigger a recalculation.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // The blank-as-zero defaults match every other recalculating handler, so the
                    // totals agree across grids.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logging without rethrowing keeps an edit error from interrupting the grid.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Editing in this amended B2B grid does not recompute totals.
        /// </summary>
        private void CurrentCellEndEditB2baNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// An empty body, so editing the B2ba not-in-GSTR2B grid never changes the totals.
        /// </summary>
        private void CurrentCellEndEditB2baNotInGSTR2BInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch-grid counterpart for B2ba, identical in logic to the partial-match and
        /// probable-match handlers.
        /// </summary>
        private void CurrentCellEndEditB2baMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // The error handling is unchanged from the other handlers.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Rows of other types are ignored.
                if (item == null)
                    return;
                // An edit outside these five columns returns without writing either total.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // Reading the amounts after the edit has been committed means the new value
                    // takes part in the sums.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // With a taxable value of 800, CGST 72 and SGST 72, the totals come to 944 and
                    // 144.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // A failure is logged, and the totals stay as they were before it.
                Logger.Error(ex);
            }
        }
        #endregion B2ba

        #region CdnR
        /// <summary>
        /// Editing in the exact-match grid for credit and debit notes does not recompute totals.
        /// </summary>
        private void CurrentCellEndEditCdnrExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Recomputes the totals for the CdnR partial-match grid with the five-amount sum.
        /// </summary>
        private void CurrentCellEndEditCdnrPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Exceptions anywhere in the recalculation end up in the log.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Rows of other types are skipped without changes.
                if (item == null)
                    return;
                // Credit and debit note rows are summed the same way as invoices. The amounts are
                // added as stored, so if a note row holds negative values, the totals come out
                // negative too.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    // With a taxable value of -1000 and IGST of -180 stored on the row,
                    // TotalAmount becomes -1180 and TotalTax -180.
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // The edit stays on the row even when the recalculation fails.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Probable-match counterpart for CdnR, with the same column rule and the same sums.
        /// </summary>
        private void CurrentCellEndEditCdnrProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Guarded by the same try and catch as the other handlers.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // A row that is not an AnnualPurchaseRegisterInfo ends the handler.
                if (item == null)
                    return;
                // Only these five columns lead to new totals.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // Blank amounts count as 0.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Editing in this note grid does not recompute totals.
        /// </summary>
        private void CurrentCellEndEditCdnrNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// An empty body, so edits in the CdnR not-in-GSTR2B grid leave the totals as they were.
        /// </summary>
        private void CurrentCellEndEditCdnrNotInGSTR2BInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch-grid counterpart for CdnR; it must be kept in step with the partial-match and
        /// probable-match handlers.
        /// </summary>
        private void CurrentCellEndEditCdnrMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any failure below is caught and logged.
            try
            {
                SfDataGrid grid = sender as SfDataGrid;
                AnnualPurchaseRegisterInfo item = grid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Rows of any other type return without changes.
                if (item == null)
                    return;
                // Edits to columns other than these five leave the totals untouched.
                if (grid.CurrentColumn.MappingName == "TaxableValue" ||
                    grid.CurrentColumn.MappingName == "Igst" ||
                    grid.CurrentColumn.MappingName == "Cgst" ||
                    grid.CurrentColumn.MappingName == "Sgst" ||
                    grid.CurrentColumn.MappingName == "Cess")
                {
                    // The values are read from the row after the edit, with blanks counted as
                    // zero.
                    var IgstAmount = item?.Igst ?? 0.00;
                    var CgstAmount = item?.Cgst ?? 0.00;
                    var SgstAmount = item?.Sgst ?? 0.00;
                    var CessAmount = item?.Cess ?? 0.00;
                    var TaxableValue = item?.TaxableValue ?? 0.00;
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, TaxableValue + IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalAmount");
                    (grid.View.GetItemProperties() as PropertyDescriptorCollection).SetValue(item, IgstAmount + CgstAmount + SgstAmount + CessAmount, "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logging here keeps a failed recalculation from stopping further edits in the
                // grid.
                Logger.Error(ex);
            }
        }
        #endregion CdnR
        #region CdnRa
        /// <summary>
        /// Editing in the amended-note exact-match grid does not recompute totals.
        /// </summary>
        private void CurrentCellEndEditCdnraExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        #endregion CdnRa
    }
}
