/*
 * Reconciles credit and debit note rows loaded into DataSourceAutoFillCDN against the saved rows
 * in DataSourceSavedDataCDN, and handles cell edits in the matched and mismatched note grids.
 * Reconciliation tags each autofilled row as matched (1), mismatched (2) or not found (3), using a
 * tolerance typed into txtAmountDifference. On a match it copies ITC values from the saved row
 * onto the autofilled row, marks the saved row as 1 and commits through DatabaseContextSavedData.
 * Saved rows already marked 1 are skipped by the copy loops, so the order of DataSourceAutoFillCDN
 * decides which autofilled row claims a saved row first. The two edit handlers share one body and
 * keep a row's action flag, ITC totals, tax split and total amount consistent after an edit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Syncfusion.Data.Extensions;

namespace EvviTo.Controls.GSTR
{
    public partial class Gstr2AnnualReconciliation
    {
        #region Function For Matching data with Rounding Off
        /// <summary>
        /// Gives every autofilled row that is not marked blank a ReconcilationFlag by trying these
        /// tests in order. First it matches on CTIN, note number and note date, then compares
        /// amounts. Next it checks CTIN and note number with a different date. If
        /// chkMatchWithoutInvNo is ticked, it then matches on CTIN and date alone. Any row still
        /// unresolved is not found. When IsReplaceSavedDataInCaseOfMatchWithRounding is true, each
        /// matched saved row also takes the autofilled note value, taxable value and tax amounts,
        /// so values within tolerance are overwritten on disk.
        /// </summary>
        private void ReconcilationOfCDNDataWithRounding(bool IsReplaceSavedDataInCaseOfMatchWithRounding = false)
        {
            try
            {
                // The tolerance is a whole number. An empty box leaves it at 0, and every amount
                // and rate must then be exactly equal. The test is |saved − autofilled| ≤
                // tolerance.
                int AmountDifferenceAllowed = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                {
                    // Text that is not a whole number makes Convert.ToInt32 throw. The catch below
                    // then logs it, and no row is reconciled.
                    AmountDifferenceAllowed = Convert.ToInt32(txtAmountDifference.Text);
                }
                // Rows with blank set to true are left with whatever flag they already had. Null
                // or false both count as not blank.
                foreach (var AutoFilledRecord in DataSourceAutoFillCDN.Where(x => x.blank == null || x.blank != true))
                {
                    // Key test: CTIN and note number are compared trimmed and upper-cased, so "
                    // ab12 " equals "AB12". The date must be equal exactly. Saved rows already
                    // marked 1 still count here, so a note whose only saved twin is already
                    // matched still enters this branch.
                    if (DataSourceSavedDataCDN.Where(x => x.CTIN.ToString().Trim().ToUpper() == AutoFilledRecord.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == AutoFilledRecord.NoteNum.ToString().Trim().ToUpper() && x.NoteDate == AutoFilledRecord.NoteDate && (x.blank == null || x.blank == false)).Count() > 0)
                    {
                        // This value test repeats the CTIN, note number and date condition from the
                        // test above. Only saved, non-blank rows of this note whose item count and
                        // amounts fall within the tolerance count here.
                        if (DataSourceSavedDataCDN.Where(x => x.CTIN.ToString().Trim().ToUpper() == AutoFilledRecord.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == AutoFilledRecord.NoteNum.ToString().Trim().ToUpper() && x.NoteDate == AutoFilledRecord.NoteDate && (x.blank == null || x.blank == false) && (x.NoOfItems == AutoFilledRecord.NoOfItems)
                        && (x.Rate == AutoFilledRecord.Rate || (x.Rate == null && AutoFilledRecord.Rate == null) || (Math.Abs(Convert.ToDouble(x.Rate) - Convert.ToDouble(AutoFilledRecord.Rate)) <= AmountDifferenceAllowed))
                        && (x.TaxableValue == AutoFilledRecord.TaxableValue || (Math.Abs(Convert.ToDouble(x.TaxableValue) - Convert.ToDouble(AutoFilledRecord.TaxableValue)) <= AmountDifferenceAllowed))
                        && (x.IGSTAmt == AutoFilledRecord.IGSTAmt || (x.IGSTAmt == null && AutoFilledRecord.IGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.IGSTAmt == null ? 0 : x.IGSTAmt) - Convert.ToDouble(AutoFilledRecord.IGSTAmt == null ? 0 : AutoFilledRecord.IGSTAmt)) <= AmountDifferenceAllowed))
                        && (x.CGSTAmt == AutoFilledRecord.CGSTAmt || (x.CGSTAmt == null && AutoFilledRecord.CGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.CGSTAmt == null ? 0 : x.CGSTAmt) - Convert.ToDouble(AutoFilledRecord.CGSTAmt == null ? 0 : AutoFilledRecord.CGSTAmt)) <= AmountDifferenceAllowed))
                        && (x.SGSTAmt == AutoFilledRecord.SGSTAmt || (x.SGSTAmt == null && AutoFilledRecord.SGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.SGSTAmt == null ? 0 : x.SGSTAmt) - Convert.ToDouble(AutoFilledRecord.SGSTAmt == null ? 0 : AutoFilledRecord.SGSTAmt)) <= AmountDifferenceAllowed))
                        && (x.InvCessAmt == AutoFilledRecord.InvCessAmt || (x.InvCessAmt == null && AutoFilledRecord.InvCessAmt == null) || (Math.Abs(Convert.ToDouble(x.InvCessAmt == null ? 0 : x.InvCessAmt) - Convert.ToDouble(AutoFilledRecord.InvCessAmt == null ? 0 : AutoFilledRecord.InvCessAmt)) <= AmountDifferenceAllowed))
                        ).Count() > 0)
                        {
                            // The row is marked matched before the copy loop runs. If every saved
                            // row that passed the tolerance test is already marked 1, the loop
                            // finds nothing, and the flag stays 1 with no values copied.
                            AutoFilledRecord.ReconcilationFlag = 1; //Matched;
                                                                    //Transfer values from Saved Record to Autofill Record
                            foreach (EvviTo.Core.Gstr2.CreditDebit SavedRecord in DataSourceSavedDataCDN.Where(x => (x.ReconcilationFlag == null || x.ReconcilationFlag != 1) && (x.blank == null || x.blank == false) && x.CTIN.ToString().Trim().ToUpper() == AutoFilledRecord.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == AutoFilledRecord.NoteNum.ToString().Trim().ToUpper() && x.NoteDate == AutoFilledRecord.NoteDate && (x.NoOfItems == AutoFilledRecord.NoOfItems)
                            && (x.Rate == AutoFilledRecord.Rate || (x.Rate == null && AutoFilledRecord.Rate == null) || (Math.Abs(Convert.ToDouble(x.Rate) - Convert.ToDouble(AutoFilledRecord.Rate)) <= AmountDifferenceAllowed))
                            && (x.TaxableValue == AutoFilledRecord.TaxableValue || (Math.Abs(Convert.ToDouble(x.TaxableValue) - Convert.ToDouble(AutoFilledRecord.TaxableValue)) <= AmountDifferenceAllowed))
                            && (x.IGSTAmt == AutoFilledRecord.IGSTAmt || (x.IGSTAmt == null && AutoFilledRecord.IGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.IGSTAmt == null ? 0 : x.IGSTAmt) - Convert.ToDouble(AutoFilledRecord.IGSTAmt == null ? 0 : AutoFilledRecord.IGSTAmt)) <= AmountDifferenceAllowed))
                            && (x.CGSTAmt == AutoFilledRecord.CGSTAmt || (x.CGSTAmt == null && AutoFilledRecord.CGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.CGSTAmt == null ? 0 : x.CGSTAmt) - Convert.ToDouble(AutoFilledRecord.CGSTAmt == null ? 0 : AutoFilledRecord.CGSTAmt)) <= AmountDifferenceAllowed))
                            && (x.SGSTAmt == AutoFilledRecord.SGSTAmt || (x.SGSTAmt == null && AutoFilledRecord.SGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.SGSTAmt == null ? 0 : x.SGSTAmt) - Convert.ToDouble(AutoFilledRecord.SGSTAmt == null ? 0 : AutoFilledRecord.SGSTAmt)) <= AmountDifferenceAllowed))
                            && (x.InvCessAmt == AutoFilledRecord.InvCessAmt || (x.InvCessAmt == null && AutoFilledRecord.InvCessAmt == null) || (Math.Abs(Convert.ToDouble(x.InvCessAmt == null ? 0 : x.InvCessAmt) - Convert.ToDouble(AutoFilledRecord.InvCessAmt == null ? 0 : AutoFilledRecord.InvCessAmt)) <= AmountDifferenceAllowed))).ToList())
                            {
                                // When several unmatched saved rows pass the test, each one in
                                // turn writes its ITC type and totals here. The values of the last
                                // one in DataSourceSavedDataCDN's order are the ones kept.
                                AutoFilledRecord.ITCEligibilityType = SavedRecord.ITCEligibilityType;
                                AutoFilledRecord.TotalITCAvailableCess = SavedRecord.TotalITCAvailableCess;
                                AutoFilledRecord.TotalITCAvailableIGST = SavedRecord.TotalITCAvailableIGST;
                                AutoFilledRecord.TotalITCAvailableCGST = SavedRecord.TotalITCAvailableCGST;
                                AutoFilledRecord.TotalITCAvailableSGST = SavedRecord.TotalITCAvailableSGST;
                                // Marking the saved row 1 removes it from the copy loops run for
                                // later autofilled rows. A saved note can therefore pass its ITC
                                // values to only one autofilled row.
                                SavedRecord.ReconcilationFlag = 1;
                                // Tolerance example with tolerance 1: saved taxable value 1000.40
                                // and autofilled 1000.90 differ by 0.5 and match. With this option
                                // on, the saved row then stores 1000.90.
                                if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                {
                                    SavedRecord.NoteValue = AutoFilledRecord.NoteValue;
                                    SavedRecord.TaxableValue = AutoFilledRecord.TaxableValue;
                                    SavedRecord.IGSTAmt = AutoFilledRecord.IGSTAmt;
                                    SavedRecord.CGSTAmt = AutoFilledRecord.CGSTAmt;
                                    SavedRecord.SGSTAmt = AutoFilledRecord.SGSTAmt;
                                    SavedRecord.InvCessAmt = AutoFilledRecord.InvCessAmt;
                                }
                                // Commits once per matched saved row, inside the loop. The flag,
                                // and any replaced amounts of earlier rows, are stored even if a
                                // later row throws.
                                DatabaseContextSavedData.SaveChanges();
                            }
                        }
                        else
                        {
                            // The note exists in the saved data under the same key, but the item
                            // count, rate or an amount is outside the tolerance.
                            AutoFilledRecord.ReconcilationFlag = 2; //Mismatch;
                        }
                    }
                    else if (DataSourceSavedDataCDN.Where(x => (x.ReconcilationFlag == null || x.ReconcilationFlag != 1) && (x.blank == null || x.blank == false) && x.CTIN.ToString().Trim().ToUpper() == AutoFilledRecord.CTIN.ToString().Trim().ToUpper() && x.NoteNum.ToString().Trim().ToUpper() == AutoFilledRecord.NoteNum.ToString().Trim().ToUpper()).Count() > 0)
                    {
                        // Reached when no saved row has the same CTIN, note number and date, but
                        // an unmatched saved row has the same CTIN and note number. This usually
                        // means the note date differs. The amounts are not compared in this case.
                        AutoFilledRecord.ReconcilationFlag = 2; //Mismatch;
                    }
                    else if (chkMatchWithoutInvNo.IsChecked.Value)
                    {
                        // Fallback used only when the user ticked chkMatchWithoutInvNo. It ignores
                        // the note number and accepts any unmatched, non-blank saved row with the
                        // same CTIN and note date whose item count, rate and amounts are within
                        // tolerance. Unlike the tests above, CTIN here is upper-cased and trimmed
                        // with no ToString call.
                        if (DataSourceSavedDataCDN.Where(x => (x.ReconcilationFlag == null || x.ReconcilationFlag != 1) && (x.blank == null || x.blank == false) && (x.CTIN.ToUpper().Trim() == AutoFilledRecord.CTIN.ToUpper().Trim()) && (x.NoteDate == AutoFilledRecord.NoteDate)
                                && (x.NoOfItems == AutoFilledRecord.NoOfItems)
                                && (x.Rate == AutoFilledRecord.Rate || (x.Rate == null && AutoFilledRecord.Rate == null) || (Math.Abs(Convert.ToDouble(x.Rate) - Convert.ToDouble(AutoFilledRecord.Rate)) <= AmountDifferenceAllowed))
                                && (x.TaxableValue == AutoFilledRecord.TaxableValue || (Math.Abs(Convert.ToDouble(x.TaxableValue) - Convert.ToDouble(AutoFilledRecord.TaxableValue)) <= AmountDifferenceAllowed))
                                && (x.IGSTAmt == AutoFilledRecord.IGSTAmt || (x.IGSTAmt == null && AutoFilledRecord.IGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.IGSTAmt == null ? 0 : x.IGSTAmt) - Convert.ToDouble(AutoFilledRecord.IGSTAmt == null ? 0 : AutoFilledRecord.IGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.CGSTAmt == AutoFilledRecord.CGSTAmt || (x.CGSTAmt == null && AutoFilledRecord.CGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.CGSTAmt == null ? 0 : x.CGSTAmt) - Convert.ToDouble(AutoFilledRecord.CGSTAmt == null ? 0 : AutoFilledRecord.CGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.SGSTAmt == AutoFilledRecord.SGSTAmt || (x.SGSTAmt == null && AutoFilledRecord.SGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.SGSTAmt == null ? 0 : x.SGSTAmt) - Convert.ToDouble(AutoFilledRecord.SGSTAmt == null ? 0 : AutoFilledRecord.SGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.InvCessAmt == AutoFilledRecord.InvCessAmt || (x.InvCessAmt == null && AutoFilledRecord.InvCessAmt == null) || (Math.Abs(Convert.ToDouble(x.InvCessAmt == null ? 0 : x.InvCessAmt) - Convert.ToDouble(AutoFilledRecord.InvCessAmt == null ? 0 : AutoFilledRecord.InvCessAmt)) <= AmountDifferenceAllowed))
                                ).Count() > 0)
                        {
                            // This condition is the same as the test just above. The copy loop
                            // below runs over the same set of saved rows.
                            if (DataSourceSavedDataCDN.Where(x => (x.ReconcilationFlag == null || x.ReconcilationFlag != 1) && (x.blank == null || x.blank == false) && (x.CTIN.ToUpper().Trim() == AutoFilledRecord.CTIN.ToUpper().Trim()) && (x.NoteDate == AutoFilledRecord.NoteDate)
                                && (x.NoOfItems == AutoFilledRecord.NoOfItems)
                                && (x.Rate == AutoFilledRecord.Rate || (x.Rate == null && AutoFilledRecord.Rate == null) || (Math.Abs(Convert.ToDouble(x.Rate) - Convert.ToDouble(AutoFilledRecord.Rate)) <= AmountDifferenceAllowed))
                                && (x.TaxableValue == AutoFilledRecord.TaxableValue || (Math.Abs(Convert.ToDouble(x.TaxableValue) - Convert.ToDouble(AutoFilledRecord.TaxableValue)) <= AmountDifferenceAllowed))
                                && (x.IGSTAmt == AutoFilledRecord.IGSTAmt || (x.IGSTAmt == null && AutoFilledRecord.IGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.IGSTAmt == null ? 0 : x.IGSTAmt) - Convert.ToDouble(AutoFilledRecord.IGSTAmt == null ? 0 : AutoFilledRecord.IGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.CGSTAmt == AutoFilledRecord.CGSTAmt || (x.CGSTAmt == null && AutoFilledRecord.CGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.CGSTAmt == null ? 0 : x.CGSTAmt) - Convert.ToDouble(AutoFilledRecord.CGSTAmt == null ? 0 : AutoFilledRecord.CGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.SGSTAmt == AutoFilledRecord.SGSTAmt || (x.SGSTAmt == null && AutoFilledRecord.SGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.SGSTAmt == null ? 0 : x.SGSTAmt) - Convert.ToDouble(AutoFilledRecord.SGSTAmt == null ? 0 : AutoFilledRecord.SGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.InvCessAmt == AutoFilledRecord.InvCessAmt || (x.InvCessAmt == null && AutoFilledRecord.InvCessAmt == null) || (Math.Abs(Convert.ToDouble(x.InvCessAmt == null ? 0 : x.InvCessAmt) - Convert.ToDouble(AutoFilledRecord.InvCessAmt == null ? 0 : AutoFilledRecord.InvCessAmt)) <= AmountDifferenceAllowed))
                                ).Count() > 0)
                            {
                                // Matched through CTIN and date only. A saved row with a different
                                // note number can thus supply the ITC values and be marked 1.
                                AutoFilledRecord.ReconcilationFlag = 1; //Matched;
                                                                        //Transfer values from Saved Record to Autofill Record
                                foreach (EvviTo.Core.Gstr2.CreditDebit SavedRecord in DataSourceSavedDataCDN.Where(x => (x.ReconcilationFlag == null || x.ReconcilationFlag != 1) && (x.blank == null || x.blank == false) && (x.CTIN.ToUpper().Trim() == AutoFilledRecord.CTIN.ToUpper().Trim()) && (x.NoteDate == AutoFilledRecord.NoteDate)
                                && (x.NoOfItems == AutoFilledRecord.NoOfItems)
                                && (x.Rate == AutoFilledRecord.Rate || (x.Rate == null && AutoFilledRecord.Rate == null) || (Math.Abs(Convert.ToDouble(x.Rate) - Convert.ToDouble(AutoFilledRecord.Rate)) <= AmountDifferenceAllowed))
                                && (x.TaxableValue == AutoFilledRecord.TaxableValue || (Math.Abs(Convert.ToDouble(x.TaxableValue) - Convert.ToDouble(AutoFilledRecord.TaxableValue)) <= AmountDifferenceAllowed))
                                && (x.IGSTAmt == AutoFilledRecord.IGSTAmt || (x.IGSTAmt == null && AutoFilledRecord.IGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.IGSTAmt == null ? 0 : x.IGSTAmt) - Convert.ToDouble(AutoFilledRecord.IGSTAmt == null ? 0 : AutoFilledRecord.IGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.CGSTAmt == AutoFilledRecord.CGSTAmt || (x.CGSTAmt == null && AutoFilledRecord.CGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.CGSTAmt == null ? 0 : x.CGSTAmt) - Convert.ToDouble(AutoFilledRecord.CGSTAmt == null ? 0 : AutoFilledRecord.CGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.SGSTAmt == AutoFilledRecord.SGSTAmt || (x.SGSTAmt == null && AutoFilledRecord.SGSTAmt == null) || (Math.Abs(Convert.ToDouble(x.SGSTAmt == null ? 0 : x.SGSTAmt) - Convert.ToDouble(AutoFilledRecord.SGSTAmt == null ? 0 : AutoFilledRecord.SGSTAmt)) <= AmountDifferenceAllowed))
                                && (x.InvCessAmt == AutoFilledRecord.InvCessAmt || (x.InvCessAmt == null && AutoFilledRecord.InvCessAmt == null) || (Math.Abs(Convert.ToDouble(x.InvCessAmt == null ? 0 : x.InvCessAmt) - Convert.ToDouble(AutoFilledRecord.InvCessAmt == null ? 0 : AutoFilledRecord.InvCessAmt)) <= AmountDifferenceAllowed))).ToList())
                                {
                                    // As in the keyed branch, when more than one saved row
                                    // qualifies, the last one's ITC values are the ones kept.
                                    AutoFilledRecord.ITCEligibilityType = SavedRecord.ITCEligibilityType;
                                    AutoFilledRecord.TotalITCAvailableCess = SavedRecord.TotalITCAvailableCess;
                                    AutoFilledRecord.TotalITCAvailableIGST = SavedRecord.TotalITCAvailableIGST;
                                    AutoFilledRecord.TotalITCAvailableCGST = SavedRecord.TotalITCAvailableCGST;
                                    AutoFilledRecord.TotalITCAvailableSGST = SavedRecord.TotalITCAvailableSGST;
                                    // Marks the saved row 1 so that no later autofilled row can
                                    // pair with it through either test.
                                    SavedRecord.ReconcilationFlag = 1;
                                    if (IsReplaceSavedDataInCaseOfMatchWithRounding)
                                    {
                                        SavedRecord.NoteValue = AutoFilledRecord.NoteValue;
                                        SavedRecord.TaxableValue = AutoFilledRecord.TaxableValue;
                                        SavedRecord.IGSTAmt = AutoFilledRecord.IGSTAmt;
                                        SavedRecord.CGSTAmt = AutoFilledRecord.CGSTAmt;
                                        SavedRecord.SGSTAmt = AutoFilledRecord.SGSTAmt;
                                        SavedRecord.InvCessAmt = AutoFilledRecord.InvCessAmt;
                                    }
                                    DatabaseContextSavedData.SaveChanges();
                                }
                            }
                            else
                            {
                                // Set when the repeated test finds no qualifying saved row.
                                AutoFilledRecord.ReconcilationFlag = 3; //Not Found;
                            }
                        }
                        else
                        {
                            // Fallback was tried, but no unmatched saved row with this CTIN and
                            // date fits the amounts within tolerance.
                            AutoFilledRecord.ReconcilationFlag = 3; //Not Found;
                        }
                    }
                    else
                    {
                        // No saved row shares the CTIN and note number, and the fallback is
                        // switched off.
                        AutoFilledRecord.ReconcilationFlag = 3; //Not Found;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the whole pass. Rows already processed keep their flags, and
                // saved rows already committed stay committed.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #region Windows Events
        #region For Matching Data
        /// <summary>
        /// Runs when a cell in the matched notes grid leaves edit mode. The edited column, found
        /// from CurrentColumn.MappingName, selects at most one of four updates. These are: spread
        /// the action flag over the note, set the ITC totals, sum the total amount, or redo the tax
        /// split. Values are read once at the start, so every update uses the row as it stands when
        /// the event fires.
        /// </summary>
        private void CurrentCellEndEditCDNMatchEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                // The row of the current cell, the one whose cell was edited, whatever rows are
                // selected.
                var SelectedSource = dataGrid.CurrentCellInfo.RowData as EvviTo.Core.Gstr2.CreditDebit;
                // The current row is not a CreditDebit, so there is nothing to update.
                if (SelectedSource == null)
                {
                    return;
                }
                // Missing strings become empty strings, so the comparisons and Length checks below
                // never run on null.
                string SelCTIN = SelectedSource?.CTIN ?? "";
                string SelChkSum = SelectedSource?.CheckSum ?? "";
                string SelNoteNum = SelectedSource?.NoteNum ?? "";
                string SelITCType = SelectedSource?.ITCEligibilityType ?? "";

                // Null rate, taxable value or cess is treated as 0 in every sum and tax computed
                // below.
                double Rate = SelectedSource?.Rate ?? 0,
                    TaxableValue = SelectedSource?.TaxableValue ?? 0,
                    InvCessAmt = SelectedSource?.InvCessAmt ?? 0;
                DateTime? SelNoteDate = SelectedSource.NoteDate;
                string SelActionFlag = SelectedSource?.ActionFlag ?? "";
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    // An empty checksum marks a row that did not come from the portal. The chosen
                    // action is wiped and the user is told, so the flag is never spread to other
                    // rows.
                    if (string.IsNullOrEmpty(SelChkSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        SelectedSource.ActionFlag = "";
                        return;
                    }
                    List<EvviTo.Core.Gstr2.CreditDebit> SameData = new List<EvviTo.Core.Gstr2.CreditDebit>();
                    // The action is copied to every row with the same CTIN, note number and note
                    // date, so all item lines of one note share a single action. Rows with no
                    // GSTIN or note number never match.
                    SameData = CDNMatchData.Where(x =>
                    {
                        if (x.CTIN?.ToString().Trim().ToUpper() == SelCTIN.ToString().Trim().ToUpper() && x.NoteNum?.ToString().Trim().ToUpper() == SelNoteNum.ToString().Trim().ToUpper() && x.NoteDate == SelNoteDate)
                        { return true; }
                        else { return false; }
                    }).ToList().ToList();
                    // The edited row is part of SameData too and is simply set to its own value
                    // again.
                    for (int iLoopCount = 0; iLoopCount < SameData.Count; iLoopCount++)
                    {
                        SameData[iLoopCount].ActionFlag = SelActionFlag;
                    }
                }
                if (dataGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    // Only the ITC types "ip" and "is" make the full tax of the row available as
                    // ITC. Any other value, including empty, sets all four ITC totals to 0.
                    if (SelITCType == "ip" || SelITCType == "is")
                    {
                        // Copies the tax amounts, nulls included, as they stand. A later edit of a
                        // tax amount does not update these totals again.
                        SelectedSource.TotalITCAvailableCess = SelectedSource.InvCessAmt;
                        SelectedSource.TotalITCAvailableCGST = SelectedSource.CGSTAmt;
                        SelectedSource.TotalITCAvailableIGST = SelectedSource.IGSTAmt;
                        SelectedSource.TotalITCAvailableSGST = SelectedSource.SGSTAmt;
                    }
                    else
                    {
                        SelectedSource.TotalITCAvailableCess = 0;
                        SelectedSource.TotalITCAvailableCGST = 0;
                        SelectedSource.TotalITCAvailableIGST = 0;
                        SelectedSource.TotalITCAvailableSGST = 0;
                    }
                }
                // Editing one tax amount only sums the total again: taxable value plus the three
                // taxes plus cess, with null counted as 0. For example, 1000 + 180 + 0 + 0 + 10 =
                // 1190. The other taxes are not recalculated.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = SelectedSource?.IGSTAmt ?? 0;
                    double CGSTAmt = SelectedSource?.CGSTAmt ?? 0;
                    double SGSTAmt = SelectedSource?.SGSTAmt ?? 0;
                    // The value is written through the grid view's item properties, not by setting
                    // the property directly.
                    dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // A GSTIN begins with a two-digit state code. A different code from the user's
                    // own means an inter-state supply, taxed wholly as IGST. The same code means
                    // CGST and SGST, half each. A CTIN shorter than two characters gives null,
                    // which never equals a state code, so it takes IGST.
                    if (base.GSTIN.Substring(0, 2) != (SelCTIN.Length >= 2 ? SelCTIN.Substring(0, 2) : null))
                    {
                        // Inter-state split: all tax goes to IGST at TaxableValue × Rate / 100,
                        // rounded to 2 places. CGST and SGST are cleared to null. For example,
                        // 1234 at 18% gives IGST 222.12 and a total of 1456.12 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state split: IGST is cleared, and CGST and SGST each get half the
                        // tax, each rounded on its own. For example, 1234 at 18% gives 111.06
                        // each, for a total of 1456.12 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "SGSTAmt");
                        // The cess is kept as it was, not recalculated from the rate, and is only
                        // added to the total.
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #region For Mismatch Data
        /// <summary>
        /// Handler for the mismatched notes grid. Its logic is the same as the matched grid
        /// handler, but the action flag is spread over the rows of CDNMismatchData instead of
        /// CDNMatchData. A change to one handler has to be made in both to keep the grids
        /// consistent.
        /// </summary>
        private void CurrentCellEndEditCDNMismatchEvent(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            try
            {
                var dataGrid = sender as Syncfusion.UI.Xaml.Grid.SfDataGrid;
                // Uses the row of the current cell, not the selected rows, just as the matched
                // handler does.
                var SelectedSource = dataGrid.CurrentCellInfo.RowData as EvviTo.Core.Gstr2.CreditDebit;
                if (SelectedSource == null)
                {
                    return;
                }
                string SelCTIN = SelectedSource?.CTIN ?? "";
                string SelChkSum = SelectedSource?.CheckSum ?? "";
                string SelNoteNum = SelectedSource?.NoteNum ?? "";
                string SelITCType = SelectedSource?.ITCEligibilityType ?? "";

                double Rate = SelectedSource?.Rate ?? 0,
                    TaxableValue = SelectedSource?.TaxableValue ?? 0,
                    InvCessAmt = SelectedSource?.InvCessAmt ?? 0;
                DateTime? SelNoteDate = SelectedSource.NoteDate;
                string SelActionFlag = SelectedSource?.ActionFlag ?? "";
                // The action flag is refused on rows with no checksum, then copied to every row of
                // CDNMismatchData that has the same CTIN, note number and note date.
                if (dataGrid.CurrentColumn.MappingName == "ActionFlag")
                {
                    if (string.IsNullOrEmpty(SelChkSum))
                    {
                        System.Windows.MessageBox.Show("Action not required for the record which is not downloaded from GST portal");
                        SelectedSource.ActionFlag = "";
                        return;
                    }
                    List<EvviTo.Core.Gstr2.CreditDebit> SameData = new List<EvviTo.Core.Gstr2.CreditDebit>();
                    // Rows in the matched list are not touched, even when they belong to the same
                    // note.
                    SameData = CDNMismatchData.Where(x =>
                    {
                        if (x.CTIN?.ToString().Trim().ToUpper() == SelCTIN.ToString().Trim().ToUpper() && x.NoteNum?.ToString().Trim().ToUpper() == SelNoteNum.ToString().Trim().ToUpper() && x.NoteDate == SelNoteDate)
                        { return true; }
                        else { return false; }
                    }).ToList().ToList();
                    for (int iLoopCount = 0; iLoopCount < SameData.Count; iLoopCount++)
                    {
                        SameData[iLoopCount].ActionFlag = SelActionFlag;
                    }
                }
                // As in the matched grid, only "ip" and "is" carry the row's taxes into the ITC
                // totals. Any other type sets them to 0.
                if (dataGrid.CurrentColumn.MappingName == "ITCEligibilityType")
                {
                    if (SelITCType == "ip" || SelITCType == "is")
                    {
                        SelectedSource.TotalITCAvailableCess = SelectedSource.InvCessAmt;
                        SelectedSource.TotalITCAvailableCGST = SelectedSource.CGSTAmt;
                        SelectedSource.TotalITCAvailableIGST = SelectedSource.IGSTAmt;
                        SelectedSource.TotalITCAvailableSGST = SelectedSource.SGSTAmt;
                    }
                    else
                    {
                        SelectedSource.TotalITCAvailableCess = 0;
                        SelectedSource.TotalITCAvailableCGST = 0;
                        SelectedSource.TotalITCAvailableIGST = 0;
                        SelectedSource.TotalITCAvailableSGST = 0;
                    }
                }
                // Total amount = taxable value + IGST + CGST + SGST + cess, with null counted as
                // 0. No tax is recalculated here.
                if (dataGrid.CurrentColumn.MappingName == "IGSTAmt" || dataGrid.CurrentColumn.MappingName == "CGSTAmt" || dataGrid.CurrentColumn.MappingName == "SGSTAmt" || dataGrid.CurrentColumn.MappingName == "InvCessAmt")
                {
                    double IGSTAmt = SelectedSource?.IGSTAmt ?? 0;
                    double CGSTAmt = SelectedSource?.CGSTAmt ?? 0;
                    double SGSTAmt = SelectedSource?.SGSTAmt ?? 0;
                    dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + IGSTAmt + CGSTAmt + SGSTAmt + InvCessAmt, "TotalAmount");
                }
                if (dataGrid.CurrentColumn.MappingName == "Rate" || dataGrid.CurrentColumn.MappingName == "TaxableValue" || dataGrid.CurrentColumn.MappingName == "CTIN")
                {
                    // Same state-code rule as the matched grid. A short or empty CTIN takes IGST.
                    if (base.GSTIN.Substring(0, 2) != (SelCTIN.Length >= 2 ? SelCTIN.Substring(0, 2) : null))
                    {
                        // Inter-state: IGST = round(TaxableValue × Rate / 100, 2), CGST and SGST
                        // null. For example, 1000 at 12% gives 120 and a total of 1120 plus cess.
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round(TaxableValue * (Rate / 100), 2), "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + Math.Round(TaxableValue * (Rate / 100), 2) + InvCessAmt, "TotalAmount");
                    }
                    else
                    {
                        // Intra-state: half the tax each to CGST and SGST, each rounded to 2
                        // places. For example, 1000 at 12% gives 60 and 60, for a total of 1120
                        // plus cess.
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, null, "IGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "CGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2), "SGSTAmt");
                        dataGrid.View.GetItemProperties().SetValue(SelectedSource, TaxableValue + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + Math.Round((TaxableValue * (Rate / 100)) * 0.5, 2) + InvCessAmt, "TotalAmount");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure, including a GSTIN shorter than two characters, ends the handler. Any
                // values already written to the row stay in place.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #endregion
    }
}
