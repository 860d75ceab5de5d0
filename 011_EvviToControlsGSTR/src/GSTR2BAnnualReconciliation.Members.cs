/*
 * Binds the reconciliation grids, builds the per-section summaries, overwrites purchase register
 * rows with auto-filled figures and exports everything to Excel. Each section (B2B, B2BA, CDNR,
 * CDNRA, IMPG SEZ) keeps parallel observable lists, one per match category, and the grid binder,
 * summary builders, overwrite handlers and exporter all read those same lists. The overwrite
 * handlers change rows in memory, save both database contexts and then reload through
 * LoadReconcileData(true, false). The long-running members raise ProgressPanel on entry and lower
 * it when they finish, whether or not they fail.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Members of the GSTR-2B annual reconciliation that its other pieces call and none of them
    /// holds, written from their callers and from the sibling members beside them.
    /// </summary>
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// The cell named by an edit of the reconciliation grids (type of the edited-cell fields).
        /// </summary>
        public class CellEventArgs : EventArgs
        {
        }

        /// <summary>
        /// The excel workbook the reconciliation holds (type of its excel field).
        /// </summary>
        private class ExcelFile
        {
        }

        /// <summary>
        /// Backing field of ProbableItcNotAvailed.
        /// </summary>
        private bool probableItcNotAvailed;

        /// <summary>
        /// Backing field of ProbableItcIsNotAvailedDatesMatchCondition.
        /// </summary>
        private bool probableItcIsNotAvailedDatesMatchCondition;

        /// <summary>
        /// Gives each element of the code-built layout the name of the field that holds it, as
        /// x:Name does for a XAML layout: the grid handlers tell the grids apart by Name.
        /// </summary>
        private void NameLayoutElements()
        {
            // The fields are read from this exact class with DeclaredOnly, so fields declared in
            // ApiUCBase or in any subclass are never named here.
            foreach (FieldInfo field in typeof(GSTR2BAnnualReconciliation).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields that currently hold a FrameworkElement are touched, so this must run
                // after the layout is built; null fields and non-element fields such as the bool
                // backing fields fail the pattern and are skipped. A Name that is already set is
                // kept.
                if (field.GetValue(this) is FrameworkElement element && string.IsNullOrEmpty(element.Name))
                {
                    // For example, the field sfB2bMismatchInv gives its grid the Name
                    // "sfB2bMismatchInv".
                    element.Name = field.Name;
                }
            }
        }

        /// <summary>
        /// Binds only the grid of the selected sub-tab of each section; the other grids are left
        /// unbound. Sub-tabs run exact, partial, probable, mismatch, not in purchase register and
        /// (B2B, CDNR, IMPG SEZ only) not in GSTR-2B.
        /// </summary>
        private async Task AssignItemSourceToGrid()
        {
            // The panel is raised first and the 20 ms delay yields to the dispatcher, so the panel
            // can render before the grids rebind.
            ProgressPanel.inProgress = true;
            ProgressPanel.progressText = "Please Wait Loading Data....";
            await Task.Delay(20);
            try
            {
                // Rows are the sections in the order B2B, B2BA, CDNR, CDNRA, IMPG SEZ, and a
                // column index equals the sub-tab index. B2BA and CDNRA have only five grids
                // because they have no not-in-GSTR-2B tab.
                SfDataGrid[][] grids =
                {
                    new[] { sfB2bExactMatchInv, sfB2bPartialMatchInv, sfB2bProbableMatchInv, sfB2bMismatchInv, sfB2bNotInPRDataInv, sfB2bNotInGSTR2BInv },
                    new[] { sfB2baExactMatchInv, sfB2baPartialMatchInv, sfB2baProbableMatchInv, sfB2baMismatchInv, sfB2baNotInPRDataInv },
                    new[] { sfCdnrExactMatchInv, sfCdnrPartialMatchInv, sfCdnrProbableMatchInv, sfCdnrMismatchInv, sfCdnrNotInPRDataInv, sfCdnrNotInGSTR2BInv },
                    new[] { sfCdnraExactMatchInv, sfCdnraPartialMatchInv, sfCdnraProbableMatchInv, sfCdnraMismatchInv, sfCdnraNotInPRDataInv },
                    new[] { sfImpgSezExactMatchInv, sfImpgSezPartialMatchInv, sfImpgSezProbableMatchInv, sfImpgSezMismatchInv, sfImpgSezNotInPRDataInv, sfImpgSezNotInGSTR2BInv },
                };
                // This must keep exactly the same shape as the grid array, because index
                // [section][subTab] pairs each grid with its list.
                ObservableCollection<AnnualPurchaseRegisterInfo>[][] sources =
                {
                    new[] { B2bExactMatch, B2bPartialMatch, B2bProbableMatch, B2bMismatch, B2bNotInPurchaseRegister, B2bNotInGstr2B },
                    new[] { B2baExactMatch, B2baPartialMatch, B2baProbableMatch, B2baMismatch, B2baNotInPurchaseRegister },
                    new[] { CdnrExactMatch, CdnrPartialMatch, CdnrProbableMatch, CdnrMismatch, CdnrNotInPurchaseRegister, CdnrNotInGstr2B },
                    new[] { CdnraExactMatch, CdnraPartialMatch, CdnraProbableMatch, CdnraMismatch, CdnraNotInPurchaseRegister },
                    new[] { ImpgSezExactMatch, ImpgSezPartialMatch, ImpgSezProbableMatch, ImpgSezMismatch, ImpgSezNotInPurchaseRegister, ImpgSezNotInGstr2B },
                };
                // Lambdas are used so that each SelectedIndex is read when its section is reached
                // in the loop.
                Func<int>[] subTabs =
                {
                    () => tabB2bReconcilationMainTab.SelectedIndex,
                    () => tabB2baReconcilationMainTab.SelectedIndex,
                    () => tabCdnrReconcilationMainTab.SelectedIndex,
                    () => tabCdnraReconcilationMainTab.SelectedIndex,
                    () => tabImpgSezReconcilationMainTab.SelectedIndex,
                };

                for (int section = 0; section < grids.Length; section++)
                {
                    // Clearing first makes the grid drop its view, so the same collection
                    // assigned again shows its current rows.
                    foreach (SfDataGrid grid in grids[section])
                    {
                        grid.ItemsSource = null;
                    }

                    // An index of -1 (nothing selected) or one past the grid count binds nothing,
                    // and every grid of that section stays empty. For example, index 5 on B2BA,
                    // which has five grids, binds nothing.
                    int selected = subTabs[section]();
                    if (selected >= 0 && selected < grids[section].Length)
                    {
                        // A null list is assigned as it stands, so that grid simply shows no rows.
                        grids[section][selected].ItemsSource = sources[section][selected];
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. Sections after the failing one stay
                // unbound, because their grids were never reached.
                Logger.Error(ex);
            }

            // This runs after success and after a logged failure alike, because the catch swallows
            // the exception.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Builds the CDNR summary rows in the same order and with the same rules as the B2BA
        /// summary.
        /// </summary>
        private async Task LoadCdnReconciliationSummary()
        {
            try
            {
                // The short delay yields before the rows are rebuilt.
                await Task.Delay(10);
                // A fresh collection is assigned, so a repeat call replaces the previous fourteen
                // rows instead of appending fourteen more.
                CdnrReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                FillReconciliationSummary(CdnrReconciliationSummary, CdnrExactMatch, CdnrPartialMatch, CdnrProbableMatch, CdnrMismatch, CdnrNotInPurchaseRegister, CdnrNotInGstr2B);
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the summary may be left with some of its rows.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds the CDNRA summary rows in the same order and with the same rules as the B2BA
        /// summary.
        /// </summary>
        private async Task LoadCdnaReconciliationSummary()
        {
            try
            {
                await Task.Delay(10);
                // The rows go into a fresh collection, as for CDNR.
                CdnraReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                // CdnraNotInGstr2B is counted here even though no CDNRA grid is bound to it.
                FillReconciliationSummary(CdnraReconciliationSummary, CdnraExactMatch, CdnraPartialMatch, CdnraProbableMatch, CdnraMismatch, CdnraNotInPurchaseRegister, CdnraNotInGstr2B);
            }
            catch (Exception ex)
            {
                // As for CDNR, a failure is logged and the summary may be partly filled.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Adds the fourteen summary rows: Flag "0" (auto filled) and Flag "1" (purchase register)
        /// for each category, then the two totals, which sum the rows already added per side.
        /// </summary>
        private static void FillReconciliationSummary(ObservableCollection<ReconciliationSmryModel> summary,
            IEnumerable<AnnualPurchaseRegisterInfo> exactMatch, IEnumerable<AnnualPurchaseRegisterInfo> partialMatch,
            IEnumerable<AnnualPurchaseRegisterInfo> probableMatch, IEnumerable<AnnualPurchaseRegisterInfo> mismatch,
            IEnumerable<AnnualPurchaseRegisterInfo> notInPurchaseRegister, IEnumerable<AnnualPurchaseRegisterInfo> notInGstr2B)
        {
            // These strings must equal the rows' ViewMode exactly; both the category filters and
            // the two totals split the rows into sides by them.
            const string autoFilled = "Auto Filled Data";
            const string purchaseRegister = "Purchase Register Data";

            // This gives eight rows in the order Exact 0, Exact 1, Partial 0, Partial 1, Probable
            // 0, Probable 1, Mismatch 0, Mismatch 1. A null category list reaches SummaryRow as
            // null and yields a zero row.
            foreach (var category in new[] { ("Exact Match", exactMatch), ("Partial Match", partialMatch), ("Probable Match", probableMatch), ("Mismatch", mismatch) })
            {
                summary.Add(SummaryRow(category.Item1, "0", autoFilled, category.Item2?.Where(x => x.ViewMode == autoFilled)));
                summary.Add(SummaryRow(category.Item1, "1", purchaseRegister, category.Item2?.Where(x => x.ViewMode == purchaseRegister)));
            }

            // The one-sided lists are counted whatever the ViewMode of their rows; their other
            // side is a zero row.
            summary.Add(SummaryRow("Not in Purchase Register", "0", autoFilled, notInPurchaseRegister));
            // These four fixed rows bring the count to twelve, and the two totals make fourteen.
            // Each side gets exactly one one-sided row with data and one zero row.
            summary.Add(SummaryRow("Not in Purchase Register", "1", purchaseRegister, null));
            summary.Add(SummaryRow("Not in GST Auto Fill", "0", autoFilled, null));
            summary.Add(SummaryRow("Not in GSTR-2B", "1", purchaseRegister, notInGstr2B));

            // The auto-filled total sums the already rounded rows; the register total is rounded
            // again after summing.
            var autoRows = summary.Where(x => x.ViewMode == autoFilled).ToList();
            // autoRows is taken before this total is added, so the total never counts itself. It
            // covers the six auto-filled rows: four categories, Not in Purchase Register and the
            // zero Not in GST Auto Fill row. The amounts are summed without rounding again.
            var total = new ReconciliationSmryModel
            {
                RecType = "Total",
                Flag = "0",
                ViewMode = autoFilled,
                RecCount = autoRows.Sum(x => x.RecCount),
                TaxableValue = autoRows.Sum(x => x.TaxableValue),
                Igst = autoRows.Sum(x => x.Igst),
                Cgst = autoRows.Sum(x => x.Cgst),
                Sgst = autoRows.Sum(x => x.Sgst),
                Cess = autoRows.Sum(x => x.Cess),
            };
            // TotalTax adds the four summed heads and rounds, for example Igst 100.10 plus Cess
            // 2.05 gives 102.15.
            total.TotalTax = Math.Round(total.Igst + total.Cgst + total.Sgst + total.Cess, 2);
            summary.Add(total);

            // The auto-filled total just added has ViewMode autoFilled, so it falls outside this
            // list. Only the six register rows are summed.
            var registerRows = summary.Where(x => x.ViewMode == purchaseRegister).ToList();
            total = new ReconciliationSmryModel
            {
                RecType = "Total",
                Flag = "1",
                ViewMode = purchaseRegister,
                RecCount = registerRows.Sum(x => x.RecCount),
                TaxableValue = Math.Round(registerRows.Sum(x => x.TaxableValue), 2),
                Igst = Math.Round(registerRows.Sum(x => x.Igst), 2),
                Cgst = Math.Round(registerRows.Sum(x => x.Cgst), 2),
                Sgst = Math.Round(registerRows.Sum(x => x.Sgst), 2),
                Cess = Math.Round(registerRows.Sum(x => x.Cess), 2),
            };
            // As on the auto-filled side, TotalTax comes from the heads, which here have already
            // been rounded.
            total.TotalTax = Math.Round(total.Igst + total.Cgst + total.Sgst + total.Cess, 2);
            summary.Add(total);
        }

        /// <summary>
        /// One summary row: rows with none of GSTIN, taxable value and document number are left
        /// out; each head is summed and rounded to two places. No rows give a zero row.
        /// </summary>
        private static ReconciliationSmryModel SummaryRow(string recType, string flag, string viewMode, IEnumerable<AnnualPurchaseRegisterInfo> rows)
        {
            // A row is counted when at least one of GSTIN, taxable value and document number is
            // non-null. Rows with all three null add neither to RecCount nor to the amounts. A
            // null list becomes an empty list, which gives a zero row.
            var counted = rows?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).ToList()
                ?? new List<AnnualPurchaseRegisterInfo>();
            // Sum over nullable doubles skips nulls and gives 0 for no rows. Math.Round rounds
            // each head to two places, for example 100.126 plus 50 gives 150.126, which becomes
            // 150.13.
            var row = new ReconciliationSmryModel
            {
                RecType = recType,
                Flag = flag,
                ViewMode = viewMode,
                RecCount = counted.Count,
                TaxableValue = Math.Round(counted.Sum(x => x.TaxableValue) ?? 0, 2),
                Igst = Math.Round(counted.Sum(x => x.Igst) ?? 0, 2),
                Cgst = Math.Round(counted.Sum(x => x.Cgst) ?? 0, 2),
                Sgst = Math.Round(counted.Sum(x => x.Sgst) ?? 0, 2),
                Cess = Math.Round(counted.Sum(x => x.Cess) ?? 0, 2),
            };
            // TotalTax is rebuilt from the four rounded heads and not taken from the rows' own
            // TotalTax.
            row.TotalTax = Math.Round(row.Igst + row.Cgst + row.Sgst + row.Cess, 2);
            return row;
        }

        /// <summary>
        /// Overwrites the purchase register rows of the B2BA partial matches with the auto-filled
        /// figures, as the other sections' partial-match buttons do: a register row qualifies when
        /// GSTIN and type agree, the type is "I", and at most one of number, date and the six
        /// amounts differs (amounts within rounding when "Match With Rounding" is checked).
        /// </summary>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchB2ba_Click(object sender, RoutedEventArgs e)
        {
            // With no list, the handler leaves before the progress panel is raised.
            if (B2baPartialMatch == null)
                return;

            try
            {
                // The previous texts are cleared so that stale messages don't show during this
                // run.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = "";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Rejects text that is not a whole number before any row changes.
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    Convert.ToInt32(txtAmountDifference.Text);

                // The GSTIN, date, number order decides which auto-filled row claims a register
                // row first. Once overwritten, that register row's flag becomes ExactMatch, so it
                // no longer passes the PartialMatch test in the search below, and later
                // auto-filled rows cannot claim it.
                var B2baAutoFillItemsList = B2baPartialMatch.Where(x => x.ViewMode == "Auto Filled Data")
                    .OrderBy(x => x.SupplierGstin)
                    .ThenBy(x => x.DocumentDate)
                    .ThenBy(x => x.DocumentNumber).ToList();

                bool withRounding = chkMatchWithRounding.IsChecked.Value;
                // Amounts match when equal, or with rounding when equal after rounding, equal
                // after truncation, or within one rupee.
                Func<double?, double?, bool> isAmountMatch = (savedAmount, autoFillAmount) => withRounding
                    ? Math.Round(savedAmount ?? 0, 0) == Math.Round(autoFillAmount ?? 0, 0)
                      || Math.Floor(savedAmount ?? 0) == Math.Floor(autoFillAmount ?? 0)
                      || Math.Abs((savedAmount ?? 0) - (autoFillAmount ?? 0)) <= 1
                    : savedAmount == autoFillAmount;

                foreach (var B2baAutoFillItem in B2baAutoFillItemsList)
                {
                    // The per-document text plus the 20 ms delay let the panel show progress while
                    // the loop runs.
                    ProgressPanel.progressText = $"Processing Autofill Document No. {B2baAutoFillItem.DocumentNumber}";
                    await Task.Delay(20);

                    // Eight checks are built, and the row qualifies when at most one of them is
                    // false. For example, a differing number together with a differing Igst makes
                    // two failures and rejects the row. Only type "I" rows can qualify, so other
                    // document types are never overwritten here.
                    var partialMatchWithMatchingData = B2baPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == (byte)ReconcilationFlag.PartialMatch
                        && x.SupplierGstin.ToUpper() == B2baAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == B2baAutoFillItem.DocumentType
                        && x.DocumentType == "I"
                        && new[]
                        {
                            x.DocumentNumber.Trim().ToUpper() == B2baAutoFillItem.DocumentNumber.Trim().ToUpper(),
                            x.DocumentDate == B2baAutoFillItem.DocumentDate,
                            isAmountMatch(x.TaxableValue, B2baAutoFillItem.TaxableValue),
                            isAmountMatch(x.TotalTax, B2baAutoFillItem.TotalTax),
                            isAmountMatch(x.Igst, B2baAutoFillItem.Igst),
                            isAmountMatch(x.Cess, B2baAutoFillItem.Cess),
                            isAmountMatch(x.Cgst, B2baAutoFillItem.Cgst),
                            isAmountMatch(x.Sgst, B2baAutoFillItem.Sgst),
                        }.Count(matched => !matched) <= 1);

                    // Each pair is saved as soon as it is overwritten, so pairs saved before a
                    // later failure stay saved.
                    if (partialMatchWithMatchingData != null)
                    {
                        OverwriteWithAutoFill(partialMatchWithMatchingData, B2baAutoFillItem);
                        await DatabaseContextSavedData.SaveChangesAsync();

                        // The auto-fill database records are found by GSTIN (trimmed, ignoring
                        // case) and by the exact document number and date of the auto-filled row.
                        var B2baList = DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == B2baAutoFillItem.SupplierGstin.ToUpper().Trim() && x.InvoiceNumber == B2baAutoFillItem.DocumentNumber && x.InvoiceDate == B2baAutoFillItem.DocumentDate).ToList();
                        foreach (var item in B2baList)
                        {
                            item.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                            // Changes are saved once per record.
                            await DatabaseContextAutoFill.SaveChangesAsync();
                        }
                    }
                }

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The lists are reloaded only once, after every auto-filled row has been tried.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception ex)
            {
                // Failures go to the panel through Logger.DBError; rows already saved are not
                // rolled back.
                Logger.DBError(ex, ProgressPanel);
            }

            // The panel is lowered whether the loop finished or failed.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Copies the supplier-reported fields of an auto-filled row onto its purchase register
        /// row and marks both matched, as the replace-all buttons do.
        /// </summary>
        private static void OverwriteWithAutoFill(AnnualPurchaseRegisterInfo purchaseRegisterItem, AnnualPurchaseRegisterInfo autoFillItem)
        {
            // Only these supplier-reported fields are copied; any other field of the register row
            // keeps its value.
            purchaseRegisterItem.ActionFlag = autoFillItem.ActionFlag;
            purchaseRegisterItem.Cess = autoFillItem.Cess;
            purchaseRegisterItem.Cgst = autoFillItem.Cgst;
            purchaseRegisterItem.CounterPartyFilingStatus = autoFillItem.CounterPartyFilingStatus;
            purchaseRegisterItem.DocumentDate = autoFillItem.DocumentDate;
            purchaseRegisterItem.DocumentNumber = autoFillItem.DocumentNumber;
            purchaseRegisterItem.DocumentType = autoFillItem.DocumentType;
            purchaseRegisterItem.Igst = autoFillItem.Igst;
            purchaseRegisterItem.ITCEntitlement = autoFillItem.ITCEntitlement;
            purchaseRegisterItem.Sgst = autoFillItem.Sgst;
            purchaseRegisterItem.SupplierGstin = autoFillItem.SupplierGstin;
            purchaseRegisterItem.TaxableValue = autoFillItem.TaxableValue;
            purchaseRegisterItem.TotalAmount = autoFillItem.TotalAmount;
            purchaseRegisterItem.TotalTax = autoFillItem.TotalTax;
            purchaseRegisterItem.TradeName = autoFillItem.TradeName;
            purchaseRegisterItem.SupplierFilingDate = autoFillItem.SupplierFilingDate;
            purchaseRegisterItem.SupplierFilingPeriod = autoFillItem.SupplierFilingPeriod;
            purchaseRegisterItem.ITCAvailability = autoFillItem.ITCAvailability;
            purchaseRegisterItem.ReasonItcUnavailability = autoFillItem.ReasonItcUnavailability;
            // Both rows are flagged ExactMatch, which takes the pair out of the partial-match and
            // mismatch searches, since those filter on the flag.
            autoFillItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
            purchaseRegisterItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
            // The auto-filled FilingPeriod lands in FilingPeriodInAnx2, a field with a different
            // name.
            purchaseRegisterItem.FilingPeriodInAnx2 = autoFillItem.FilingPeriod;
        }

        /// <summary>
        /// Overwrites the purchase register row paired with the selected auto-filled row of a
        /// mismatch grid (same GSTIN, type, number and date, as the replace-all mismatch buttons
        /// pair them), flags the statement's records matched and reloads.
        /// </summary>
        private async void OnOverwriteSavedDataForMismatchForSelectedRowClick(object sender, RoutedEventArgs e)
        {
            // The license checks come first, so nothing is read or changed without a license.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // When the financial-year check fails, this handler returns without changing anything.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            try
            {
                // The grid is found through the context menu's PlacementTarget, so the handler
                // assumes a MenuItem that sits directly in a ContextMenu placed on an SfDataGrid.
                // Any other sender throws a cast exception, which the catch logs.
                var grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                // Only the first selected item is used; any further selections are ignored.
                var autoFillItem = grid.SelectedItems.OfType<AnnualPurchaseRegisterInfo>().FirstOrDefault();
                // Selecting a register row, or nothing at all, does nothing.
                if (autoFillItem == null || autoFillItem.ViewMode != "Auto Filled Data")
                {
                    return;
                }

                // The grid reference picks the section's mismatch list. An unknown grid gives
                // null, and the handler then returns at the null check below.
                ObservableCollection<AnnualPurchaseRegisterInfo> mismatch =
                    grid == sfB2bMismatchInv ? B2bMismatch :
                    grid == sfB2baMismatchInv ? B2baMismatch :
                    grid == sfCdnrMismatchInv ? CdnrMismatch :
                    grid == sfCdnraMismatchInv ? CdnraMismatch :
                    grid == sfImpgSezMismatchInv ? ImpgSezMismatch : null;

                // The pairing here is stricter than the partial-match rule: GSTIN and number
                // compare without case (number also trimmed), and type and date must be equal. The
                // register row must still carry the Mismatch flag.
                var purchaseRegisterItem = mismatch?.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == (byte)ReconcilationFlag.Mismatch
                    && x.SupplierGstin.ToUpper() == autoFillItem.SupplierGstin.ToUpper()
                    && x.DocumentType == autoFillItem.DocumentType
                    && x.DocumentNumber.Trim().ToUpper() == autoFillItem.DocumentNumber.Trim().ToUpper()
                    && x.DocumentDate == autoFillItem.DocumentDate);
                if (purchaseRegisterItem == null)
                {
                    return;
                }

                // The panel is raised only once a pair has been found.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = $"Processing Autofill Document No. {autoFillItem.DocumentNumber}";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                OverwriteWithAutoFill(purchaseRegisterItem, autoFillItem);
                await DatabaseContextSavedData.SaveChangesAsync();

                // The key is captured from the auto-filled row, with the GSTIN trimmed and
                // upper-cased once for every query.
                string ctin = autoFillItem.SupplierGstin.ToUpper().Trim();
                string number = autoFillItem.DocumentNumber;
                var date = autoFillItem.DocumentDate;
                // The auto-fill table is chosen by which list matched, and its number and date
                // columns differ by section. The final branch is reached only for ImpgSezMismatch,
                // because a null list returned earlier.
                if (mismatch == B2bMismatch)
                    DatabaseContextAutoFill.dbDocB2b.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.InvoiceNumber == number && x.InvoiceDate == date).ToList().ForEach(x => x.ReconcilationFlag = 1);
                else if (mismatch == B2baMismatch)
                    DatabaseContextAutoFill.dbDocB2ba.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.InvoiceNumber == number && x.InvoiceDate == date).ToList().ForEach(x => x.ReconcilationFlag = 1);
                else if (mismatch == CdnrMismatch)
                    DatabaseContextAutoFill.dbDocCdnr.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.NoteNumber == number && x.NoteDate == date).ToList().ForEach(x => x.ReconcilationFlag = 1);
                else if (mismatch == CdnraMismatch)
                    DatabaseContextAutoFill.dbDocCdnra.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.NoteNumber == number && x.NoteDate == date).ToList().ForEach(x => x.ReconcilationFlag = 1);
                else
                    DatabaseContextAutoFill.dbDocImpgSez.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.BillOfEntryNumber == number && x.BillOfEntryDate == date).ToList().ForEach(x => x.ReconcilationFlag = 1);
                // All flagged records are saved in a single call.
                await DatabaseContextAutoFill.SaveChangesAsync();

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reload shows the pair out of the mismatch list when the stored flags exclude
                // it.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Writes the reconciliation to an Excel workbook the user names: a Summary sheet with the
        /// five section summaries, and one sheet per section with each reconciliation list.
        /// </summary>
        private void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            // The last-action texts are cleared; this handler never raises the progress panel.
            ProgressPanel.dbLastAction = "";
            ProgressPanel.apiLastAction = "";
            try
            {
                System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
                SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
                // The suggested file name joins the GSTIN with the current date in dd-MMM-yyyy
                // form.
                SaveDialog.FileName = string.Format("{0}-GSTR-2B Reconciliation Report - {1}", this.GSTIN, DateTime.Now.ToString("dd-MMM-yyyy"));
                // A cancelled dialog returns before anything is logged or written.
                if (SaveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                Logger.Info("Start btnExportToExcel_Click");
                // The using block disposes the engine after the workbook has been saved and
                // closed.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    // Create(1) makes one worksheet, which becomes the Summary sheet.
                    IWorkbook workbook = excelEngine.Excel.Workbooks.Create(1);
                    IWorksheet summarySheet = workbook.Worksheets[0];
                    summarySheet.Range["A1"].Text = GSTIN;
                    summarySheet.Range["B1"].Text = TaxPayerName;
                    // Row 2 names the auto-fill year and month range and the purchase register
                    // year; row 3 is left blank.
                    summarySheet.Range["A2"].Text = string.Format("Auto Fill : {0} from {1} To {2}, Purchase Register : {3}", FYAutoFill, FromMonthAutoFill, ToMonthAutoFill, FYSavedData);

                    // Summary blocks start at row 4.
                    int row = 4;
                    var summaries = new (string, ObservableCollection<ReconciliationSmryModel>)[]
                    {
                        ("B2B", B2bReconciliationSummary), ("B2BA", B2baReconciliationSummary), ("CDNR", CdnrReconciliationSummary),
                        ("CDNRA", CdnraReconciliationSummary), ("IMPG SEZ", ImpgSezReconciliationSummary),
                    };
                    foreach (var (title, summary) in summaries)
                    {
                        summarySheet.Range[row, 1].Text = title;
                        // Each block advances past its title row, the rows ImportData reports and
                        // one blank row. For example, a title at row 4 with 15 reported rows puts
                        // the next title at row 21. A null summary becomes an empty collection, so
                        // its title is still written.
                        row += 1 + summarySheet.ImportData(summary ?? new ObservableCollection<ReconciliationSmryModel>(), row + 1, 1, true) + 1;
                    }

                    // Each section gets its own sheet. B2BA and CDNRA have five lists, with no Not
                    // In GSTR2B block.
                    var sections = new (string, (string, ObservableCollection<AnnualPurchaseRegisterInfo>)[])[]
                    {
                        ("B2B", new[] { ("Exact Match", B2bExactMatch), ("Partial Match", B2bPartialMatch), ("Probable Match", B2bProbableMatch), ("Mismatch", B2bMismatch), ("Not In Purchase Register", B2bNotInPurchaseRegister), ("Not In GSTR2B", B2bNotInGstr2B) }),
                        ("B2BA", new[] { ("Exact Match", B2baExactMatch), ("Partial Match", B2baPartialMatch), ("Probable Match", B2baProbableMatch), ("Mismatch", B2baMismatch), ("Not In Purchase Register", B2baNotInPurchaseRegister) }),
                        ("CDNR", new[] { ("Exact Match", CdnrExactMatch), ("Partial Match", CdnrPartialMatch), ("Probable Match", CdnrProbableMatch), ("Mismatch", CdnrMismatch), ("Not In Purchase Register", CdnrNotInPurchaseRegister), ("Not In GSTR2B", CdnrNotInGstr2B) }),
                        ("CDNRA", new[] { ("Exact Match", CdnraExactMatch), ("Partial Match", CdnraPartialMatch), ("Probable Match", CdnraProbableMatch), ("Mismatch", CdnraMismatch), ("Not In Purchase Register", CdnraNotInPurchaseRegister) }),
                        ("IMPG SEZ", new[] { ("Exact Match", ImpgSezExactMatch), ("Partial Match", ImpgSezPartialMatch), ("Probable Match", ImpgSezProbableMatch), ("Mismatch", ImpgSezMismatch), ("Not In Purchase Register", ImpgSezNotInPurchaseRegister), ("Not In GSTR2B", ImpgSezNotInGstr2B) }),
                    };
                    foreach (var (sectionName, lists) in sections)
                    {
                        IWorksheet sheet = workbook.Worksheets.Create(sectionName);
                        // The row counter restarts at 1 on each new sheet.
                        row = 1;
                        foreach (var (title, list) in lists)
                        {
                            sheet.Range[row, 1].Text = title;
                            // The same stepping as on the Summary sheet is used here, and null
                            // lists are written as empty blocks under their titles.
                            row += 1 + sheet.ImportData(list ?? new ObservableCollection<AnnualPurchaseRegisterInfo>(), row + 1, 1, true) + 1;
                        }
                    }

                    // The workbook is written to the path chosen in the dialog.
                    workbook.SaveAs(SaveDialog.FileName);
                    workbook.Close();
                }
                ProgressPanel.dbLastAction = "Excel file exported successfully.";
                Logger.Info("End btnExportToExcel_Click");
            }
            catch (Exception ex)
            {
                // Errors, including a failed save, are reported to the panel, and the success
                // message is not set.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
