/*
 * Keeps each row's derived totals in step with its tax figures as the user edits reconciliation
 * grids. Handlers are grouped into B2b, B2ba, CDNR and CDNRA, with one handler per match category.
 * In each group the PartialMatch, ProbableMatch and Mismatch handlers share one body, and the
 * ExactMatch, NotInPRData and NotInGSTR4A handlers are empty. An active handler takes the grid
 * from the sender and the row from the grid's current cell. Only when the edited column is
 * TaxableValue, Igst, Cgst, Sgst or Cess does it rewrite TotalAmount and TotalTax from that row's
 * own values. Failures go to the class's static Logger and are not rethrown.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation
    {
        #region B2b
        /// <summary>
        /// Has no body, so ending an edit in the grid that raises this changes nothing, and
        /// TotalAmount and TotalTax keep whatever values the row already had.
        /// </summary>
        private void CurrentCellEndEditB2bExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Recomputes TotalAmount and TotalTax for the edited row after a taxable value or tax
        /// cell is edited in this grid.
        /// </summary>
        private void CurrentCellEndEditB2bPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            // Any exception in the steps below, including one from a null grid or column, is
            // logged and swallowed, so the grid's edit cycle carries on.
            try
            {
                // With as, a sender that is not an SfDataGrid gives null rather than an
                // InvalidCastException; the next line then throws a NullReferenceException, which
                // the catch logs.
                SfDataGrid SenderGrid = sender as SfDataGrid;
                // Uses the edited cell's row, whatever rows are selected.
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // A row of any other type gives null and leaves the totals untouched.
                if (SelectedRow == null) return;
                // Only these five MappingName values trigger a recompute. The comparison is exact
                // and case-sensitive, so an edit to any other column leaves both totals alone. The
                // event args are not consulted, because the column comes from the grid's
                // CurrentColumn.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    // Each component may be null on the row, and a null counts as 0, so one blank
                    // tax cell does not stop the sums from being computed.
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    // TaxableValue feeds only TotalAmount and never TotalTax.
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // TotalAmount is TaxableValue plus all four taxes. For example, TaxableValue
                    // 1000, Igst null, Cgst 90, Sgst 90 and Cess 10 give 1000 + 0 + 90 + 90 + 10 =
                    // 1190. The value is written by property name through the view's item-property
                    // accessor, not by direct assignment, so the string must name a property of
                    // the row's type.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // TotalTax is the same sum without TaxableValue, so the example above gives 0
                    // + 90 + 90 + 10 = 190, and TotalAmount minus TotalTax equals TaxableValue.
                    // Both writes use locals read before either write, so swapping them would not
                    // change the values.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logger is the static field declared in the class's other part. Because nothing
                // is rethrown, a failure in the second SetValue leaves the row with the new
                // TotalAmount and the old TotalTax.
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Same steps and formulas as the PartialMatch handler above, applied to this grid's
        /// current row. The twelve handlers with this body do not share code, so a change to the
        /// column list or the sums must be made in each one.
        /// </summary>
        private void CurrentCellEndEditB2bProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                // Taking the row from the current cell means it is the row whose cell just
                // finished editing.
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // Returning here, before the column check, skips the recompute for a row of
                // another type without reaching the catch.
                if (SelectedRow == null) return;
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    // The sums are done in double, so fractional amounts can carry binary
                    // rounding, as when 0.1 + 0.2 gives 0.30000000000000004. The results are
                    // written without rounding.
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Example: TaxableValue 500, Igst 90, Cgst and Sgst null, and Cess 0 give a
                    // TotalAmount of 500 + 90 = 590.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // With the same row, TotalTax is 90.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Has no body, so edits in this grid never recompute TotalAmount or TotalTax.
        /// </summary>
        private void CurrentCellEndEditB2bNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Has no body, so edits in this grid leave the row's totals unchanged.
        /// </summary>
        private void CurrentCellEndEditB2bNotInGSTR4AInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Same body as the B2b PartialMatch and ProbableMatch handlers, run for edits in the
        /// Mismatch grid.
        /// </summary>
        private void CurrentCellEndEditB2bMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // A cell that is edited but left with its old value still passes this check, and
                // the totals are rewritten with the same numbers.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Every component is read fresh from the row, so an earlier edit to another
                    // tax column is included even if that edit did not trigger a recompute.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, like the other handlers, so a failed recompute shows no
                // message to the user.
                Logger.Error(ex);
            }
        }
        #endregion

        #region B2ba
        /// <summary>
        /// Has no body, so B2ba exact-match rows keep their stored totals after an edit.
        /// </summary>
        private void CurrentCellEndEditB2baExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Same recompute as the B2b PartialMatch handler, driven by this grid's current cell.
        /// </summary>
        private void CurrentCellEndEditB2baPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                // The row comes from the edited cell.
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // An edit to any column outside these five, even one holding an amount, does not
                // touch TotalAmount or TotalTax.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    // A null TaxableValue counts as 0, so TotalAmount then equals TotalTax.
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Example: TaxableValue null, Igst 18 and the rest null give TotalAmount 18.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// ProbableMatch variant of the same recompute; it differs from its neighbours only in
        /// which grid raises it.
        /// </summary>
        private void CurrentCellEndEditB2baProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // Once this check passes, both totals are overwritten, so any value typed directly
                // into TotalAmount or TotalTax on this row is replaced.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // Example: TaxableValue 2000, Cgst 180, Sgst 180 and Cess 0 give TotalAmount
                    // 2360 and TotalTax 360.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Has no body, so edits in this grid change no totals.
        /// </summary>
        private void CurrentCellEndEditB2baNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Has no body, so edits in this grid change no totals.
        /// </summary>
        private void CurrentCellEndEditB2baNotInGSTR4AInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch variant of the same recompute for the B2ba grids.
        /// </summary>
        private void CurrentCellEndEditB2baMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // The column test reads CurrentColumn after the edit has ended, so it refers to
                // the column whose edit raised the event.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // Both totals come from the same five locals, so they stay consistent with
                    // each other even if a component was null.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and then the handler simply returns.
                Logger.Error(ex);
            }
        }
        #endregion

        #region CDNR
        /// <summary>
        /// Has no body, so CDNR exact-match edits leave the totals as they are.
        /// </summary>
        private void CurrentCellEndEditCdnrExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Same recompute as in the B2b and B2ba groups, with the same five columns and the same
        /// two formulas.
        /// </summary>
        private void CurrentCellEndEditCdnrPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // Columns are matched by MappingName, so renaming a bound property without
                // updating these strings turns the recompute off silently.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    // Values are added as stored, with no sign applied, so negative components
                    // lower both totals.
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Example: TaxableValue -200, Igst -36 and the rest null give TotalAmount
                    // -236.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // With the same row, TotalTax is -36.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// ProbableMatch variant of the CDNR recompute; it is identical in logic to its neighbours.
        /// </summary>
        private void CurrentCellEndEditCdnrProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // The null check comes before any use of the row, so the ?. operators below never
                // see a null row.
                if (SelectedRow == null) return;
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Example: TaxableValue 0, Cgst 5, Sgst 5 and Cess 1 give TotalAmount 11 and
                    // TotalTax 11.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Has no body, so totals are not recomputed in this grid.
        /// </summary>
        private void CurrentCellEndEditCdnrNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Has no body, so totals are not recomputed in this grid.
        /// </summary>
        private void CurrentCellEndEditCdnrNotInGSTR4AInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch variant of the CDNR recompute.
        /// </summary>
        private void CurrentCellEndEditCdnrMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // An edit to TotalAmount or TotalTax themselves fails this check, so typing into
                // those columns does not trigger a recompute.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // TotalTax excludes TaxableValue, so TotalAmount minus TotalTax always equals
                    // TaxableValue, with null read as 0.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                // Logged without rethrowing, so the edit itself still stands even when the totals
                // are not updated.
                Logger.Error(ex);
            }
        }
        #endregion

        #region CDNRA
        /// <summary>
        /// Has no body, so CDNRA exact-match rows keep their stored totals.
        /// </summary>
        private void CurrentCellEndEditCdnraExactMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Same recompute as in the other groups, raised by the CDNRA PartialMatch grid.
        /// </summary>
        private void CurrentCellEndEditCdnraPartialMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // The same five-column test as every other active handler, compared one name at a
                // time.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Example: TaxableValue 1500, Igst 270 and Cess 15 give TotalAmount 1785.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // With the same row, TotalTax is 285.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// ProbableMatch variant of the CDNRA recompute.
        /// </summary>
        private void CurrentCellEndEditCdnraProbableMatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                // A row of another type returns here quietly, and nothing is logged.
                if (SelectedRow == null) return;
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    // Written through the view by property name, like the writes in the other
                    // handlers.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Has no body, so edits in this grid leave the totals unchanged.
        /// </summary>
        private void CurrentCellEndEditCdnraNotInPRDataInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Has no body, so edits in this grid leave the totals unchanged.
        /// </summary>
        private void CurrentCellEndEditCdnraNotInGSTR4AInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
        }
        /// <summary>
        /// Mismatch variant of the CDNRA recompute and the last of the twelve identical bodies.
        /// </summary>
        private void CurrentCellEndEditCdnraMismatchInvEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                SfDataGrid SenderGrid = sender as SfDataGrid;
                var SelectedRow = SenderGrid.CurrentCellInfo.RowData as AnnualPurchaseRegisterInfo;
                if (SelectedRow == null) return;
                // The recompute runs only after an edit to one of these five columns.
                if (SenderGrid.CurrentColumn.MappingName == "TaxableValue" || SenderGrid.CurrentColumn.MappingName == "Igst" || SenderGrid.CurrentColumn.MappingName == "Cgst" || SenderGrid.CurrentColumn.MappingName == "Sgst" || SenderGrid.CurrentColumn.MappingName == "Cess")
                {
                    double Igst = SelectedRow?.Igst == null ? 0 : (double)SelectedRow.Igst;
                    double Cgst = SelectedRow?.Cgst == null ? 0 : (double)SelectedRow.Cgst;
                    double Sgst = SelectedRow?.Sgst == null ? 0 : (double)SelectedRow.Sgst;
                    double Cess = SelectedRow?.Cess == null ? 0 : (double)SelectedRow.Cess;
                    double TaxbleValue = SelectedRow?.TaxableValue == null ? 0 : (double)SelectedRow.TaxableValue;
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (TaxbleValue + Igst + Cgst + Sgst + Cess), "TotalAmount");
                    // TotalTax is taken from the same locals as TotalAmount, written just before
                    // it.
                    SenderGrid.View.GetItemProperties().SetValue(SelectedRow, (Igst + Cgst + Sgst + Cess), "TotalTax");
                }

            }
            catch (Exception ex)
            {
                // Failures end up in the same static logger as every other handler in this class.
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
