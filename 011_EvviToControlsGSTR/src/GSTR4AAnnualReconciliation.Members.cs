/*
 * Turns the results of the annual GSTR-4A reconciliation into summary rows, lets the user
 * overwrite one mismatched purchase register row with the paired auto-filled row, and exports
 * everything to Excel. The two load methods build the CDNR and CDNRA summaries through the shared
 * FillReconciliationSummary. FillReconciliationSummary gets each row from SummaryRow and then
 * totals them. The overwrite handler pairs the selected row with its register row and copies it
 * across with CopyAutoFillToPurchaseRegister. It saves the register context, flags the downloaded
 * records through FlagAutoFillMatched and saves the auto-fill context, then reloads the grids. The
 * export reads the same collections and summaries that the load and reload steps fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
    /// Members of the GSTR-4A annual reconciliation that its other pieces and its layout call and
    /// none of them holds, written from their callers and from the sibling members beside them.
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Builds the CDNR summary rows in the same order and with the same rules as the B2BA
        /// summary.
        /// </summary>
        private async Task LoadCdnReconciliationSummary()
        {
            try
            {
                // The short delay lets the caller resume before the summary is built, and any
                // exception thrown while building is logged rather than rethrown.
                await Task.Delay(10);
                // A new collection replaces the old one, so a second load never appends rows to a
                // previous summary.
                CdnrReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                FillReconciliationSummary(CdnrReconciliationSummary, CdnrExactMatch, CdnrPartialMatch, CdnrProbableMatch, CdnrMismatch, CdnrNotInPurchaseRegister, CdnrNotInGstr4A);
            }
            catch (Exception ex)
            {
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
                // This works the same way as the CDNR load above.
                await Task.Delay(10);
                CdnraReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                FillReconciliationSummary(CdnraReconciliationSummary, CdnraExactMatch, CdnraPartialMatch, CdnraProbableMatch, CdnraMismatch, CdnraNotInPurchaseRegister, CdnraNotInGstr4A);
            }
            catch (Exception ex)
            {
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
            IEnumerable<AnnualPurchaseRegisterInfo> notInPurchaseRegister, IEnumerable<AnnualPurchaseRegisterInfo> notInGstr4A)
        {
            // These two labels must match the ViewMode values on the rows exactly, since both the
            // category filters and the two totals select rows by them.
            const string autoFilled = "Auto Filled Data";
            const string purchaseRegister = "Purchase Register Data";

            // Each category adds an auto-filled row and then a register row, so the eight category
            // rows alternate Flag "0" and "1". Rows whose ViewMode is neither label are counted on
            // neither side.
            foreach (var category in new[] { ("Exact Match", exactMatch), ("Partial Match", partialMatch), ("Probable Match", probableMatch), ("Mismatch", mismatch) })
            {
                // A null category list passes null through, and SummaryRow turns that into a zero
                // row.
                summary.Add(SummaryRow(category.Item1, "0", autoFilled, category.Item2?.Where(x => x.ViewMode == autoFilled)));
                summary.Add(SummaryRow(category.Item1, "1", purchaseRegister, category.Item2?.Where(x => x.ViewMode == purchaseRegister)));
            }

            // The one-sided lists are counted whatever the ViewMode of their rows; their other
            // side is a zero row.
            summary.Add(SummaryRow("Not in Purchase Register", "0", autoFilled, notInPurchaseRegister));
            // Together with the row below, this keeps both sides at seven rows each, so the grid
            // shows a matching pair for every category.
            summary.Add(SummaryRow("Not in Purchase Register", "1", purchaseRegister, null));
            summary.Add(SummaryRow("Not in GST Auto Fill", "0", autoFilled, null));
            summary.Add(SummaryRow("Not in GSTR-4A", "1", purchaseRegister, notInGstr4A));

            // The auto-filled total sums the already rounded rows; the register total is rounded
            // again after summing.
            var autoRows = summary.Where(x => x.ViewMode == autoFilled).ToList();
            // The auto-filled rows are collected before this total is added, so the total never
            // counts itself. The register total further down filters on the other label, so it
            // never picks this row up either.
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
            // The total tax is recomputed from the four summed heads rather than by summing the
            // per-row TotalTax values.
            total.TotalTax = Math.Round(total.Igst + total.Cgst + total.Sgst + total.Cess, 2);
            summary.Add(total);

            // This runs after the auto-filled total has been added, but the ViewMode filter keeps
            // that row out.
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
            total.TotalTax = Math.Round(total.Igst + total.Cgst + total.Sgst + total.Cess, 2);
            summary.Add(total);
        }

        /// <summary>
        /// One summary row: rows with none of GSTIN, taxable value and document number are left
        /// out; each head is summed and rounded to two places. No rows give a zero row.
        /// </summary>
        private static ReconciliationSmryModel SummaryRow(string recType, string flag, string viewMode, IEnumerable<AnnualPurchaseRegisterInfo> rows)
        {
            // A row is counted if any one of the three fields is set, and rows with all three null
            // are dropped from both the count and the sums. A null list becomes an empty one,
            // which gives a zero count and zero heads.
            var counted = rows?.Where(x => x.SupplierGstin != null || x.TaxableValue != null || x.DocumentNumber != null).ToList()
                ?? new List<AnnualPurchaseRegisterInfo>();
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
            // The total tax is built from heads that are already rounded. For example, 100.00,
            // 9.00, 9.00 and 0.50 give 118.50.
            row.TotalTax = Math.Round(row.Igst + row.Cgst + row.Sgst + row.Cess, 2);
            return row;
        }

        /// <summary>
        /// Overwrites the purchase register row paired with the selected auto-filled row of a
        /// mismatch grid (same GSTIN, type, number and date, as the replace-all mismatch buttons
        /// pair them), flags the supplier's records matched and reloads.
        /// </summary>
        private async void OnOverwriteSavedDataForMismatchForSelectedRowClick(object sender, RoutedEventArgs e)
        {
            // The license and financial-year checks come before anything else, so an unlicensed
            // user never changes any data.
            if (!LicenseVersion)
            {
                MessageBox.Show("This facility available only in License Version");
                return;
            }
            // When this check fails, the method returns without showing any message of its own.
            if (!Shared.CheckFYLicenseAvailable(LicenseYear, FYAutoFill, LicenseVersion))
            {
                return;
            }
            try
            {
                // The handler has to be attached to a MenuItem that sits directly in a ContextMenu
                // on an SfDataGrid. Any other sender fails this cast, and the catch below logs the
                // failure.
                var grid = (SfDataGrid)((ContextMenu)((MenuItem)sender).Parent).PlacementTarget;
                var autoFillItem = grid.SelectedItems.OfType<AnnualPurchaseRegisterInfo>().FirstOrDefault();
                // Only an auto-filled row can start the overwrite. When several rows are selected,
                // only the first one is used, and selecting a register row does nothing.
                if (autoFillItem == null || autoFillItem.ViewMode != "Auto Filled Data")
                {
                    return;
                }

                // The grid that was clicked decides which mismatch list is searched. Any other
                // grid gives null, and the handler then stops at the null check below.
                ObservableCollection<AnnualPurchaseRegisterInfo> mismatch =
                    grid == sfB2bMismatchInv ? B2bMismatch :
                    grid == sfB2baMismatchInv ? B2baMismatch :
                    grid == sfCdnrMismatchInv ? CdnrMismatch :
                    grid == sfCdnraMismatchInv ? CdnraMismatch : null;

                // GSTIN is compared ignoring case. The document number is trimmed and compared
                // ignoring case. Type and date must be equal. The register row must also still
                // carry the Mismatch flag.
                var purchaseRegisterItem = mismatch?.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == (byte)ReconcilationFlag.Mismatch
                    && x.SupplierGstin.ToUpper() == autoFillItem.SupplierGstin.ToUpper()
                    && x.DocumentType == autoFillItem.DocumentType
                    && x.DocumentNumber.Trim().ToUpper() == autoFillItem.DocumentNumber.Trim().ToUpper()
                    && x.DocumentDate == autoFillItem.DocumentDate);
                if (purchaseRegisterItem == null)
                {
                    return;
                }

                // Progress is shown only after a pair has been found, so the early returns above
                // never leave the panel busy.
                ProgressPanel.inProgress = true;
                ProgressPanel.progressText = $"Processing Autofill Document No. {autoFillItem.DocumentNumber}";
                ProgressPanel.dbLastAction = "";
                ProgressPanel.apiLastAction = "";

                // Flagging the auto-filled row as well keeps both sides of the pair on the same
                // flag until the reload.
                CopyAutoFillToPurchaseRegister(purchaseRegisterItem, autoFillItem);
                autoFillItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
                // The register changes are committed first, and the downloaded records are then
                // flagged and saved through a separate context.
                await DatabaseContextSavedData.SaveChangesAsync();
                // The mismatch list is never null at this point, so "CDNRA" is reached only for
                // CdnraMismatch.
                await FlagAutoFillMatched(mismatch == B2bMismatch ? "B2B" : mismatch == B2baMismatch ? "B2BA" : mismatch == CdnrMismatch ? "CDNR" : "CDNRA", autoFillItem);

                ProgressPanel.progressText = "Refreshing Updated Data...";
                await Task.Delay(20);
                // The reload runs after both saves, so the grids and summaries are rebuilt from
                // what was stored.
                await LoadReconcileData(true, false);
                ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
            }
            catch (Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // This line sits outside the try block, so the progress panel is cleared whether the
            // overwrite succeeded or was logged as an error.
            ProgressPanel.inProgress = false;
        }

        /// <summary>
        /// Copies the supplier-reported fields of an auto-filled row onto a purchase register row
        /// and marks it matched, as the replace-all buttons do.
        /// </summary>
        private static void CopyAutoFillToPurchaseRegister(AnnualPurchaseRegisterInfo purchaseRegisterItem, AnnualPurchaseRegisterInfo autoFillItem)
        {
            // Only the fields set here change. Every other field, ViewMode included, keeps its
            // register value, so the row stays on the register side.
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
            // The register row is flagged ExactMatch here, and the handler flags the auto-filled
            // row to match.
            purchaseRegisterItem.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch;
            // The source's FilingPeriod is stored under a different name on the register row.
            purchaseRegisterItem.FilingPeriodInAnx2 = autoFillItem.FilingPeriod;
        }

        /// <summary>
        /// Flags the downloaded GSTR-4A records of one section that an auto-filled row stands for
        /// (same supplier, document number and date) matched.
        /// </summary>
        private async Task FlagAutoFillMatched(string section, AnnualPurchaseRegisterInfo autoFillItem)
        {
            // GSTIN is compared on both sides after upper-casing and trimming. Number and date are
            // compared exactly, without the trimming and case folding the handler uses when
            // pairing rows.
            string ctin = autoFillItem.SupplierGstin.ToUpper().Trim();
            string number = autoFillItem.DocumentNumber;
            var date = autoFillItem.DocumentDate;
            // Any section other than "B2B", "B2BA" and "CDNR" falls through to CDNRA. Each branch
            // loads its matches with ToList before setting the flag, so every matching record is
            // changed, duplicates included.
            if (section == "B2B")
                DatabaseContextAutoFill.dbB2B.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.InvoiceNumber == number && x.InvoiceDate == date).ToList().ForEach(x => x.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch);
            else if (section == "B2BA")
                DatabaseContextAutoFill.dbB2BA.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.InvoiceNumber == number && x.InvoiceDate == date).ToList().ForEach(x => x.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch);
            else if (section == "CDNR")
                DatabaseContextAutoFill.dbCDNR.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.NoteNumber == number && x.NoteDate == date).ToList().ForEach(x => x.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch);
            else
                DatabaseContextAutoFill.dbCDNRA.Where(x => x.Ctin.ToUpper().Trim() == ctin && x.NoteNumber == number && x.NoteDate == date).ToList().ForEach(x => x.ReconcilationFlag = (byte)ReconcilationFlag.ExactMatch);
            // A single save commits every flag changed in the branch above.
            await DatabaseContextAutoFill.SaveChangesAsync();
        }

        /// <summary>
        /// Writes the reconciliation to an Excel workbook the user names: a Summary sheet with the
        /// four section summaries, and one sheet per section with each reconciliation list, or
        /// only the section of tabIndex (1 B2B, 2 B2BA, 3 CDNR, 4 CDNRA) when it is given.
        /// </summary>
        private async Task FlowDocumentToExcel(string title, string subTitle, int tabIndex)
        {
            System.Windows.Forms.SaveFileDialog SaveDialog = new System.Windows.Forms.SaveFileDialog();
            SaveDialog.Filter = "Excel Files (*.xlsx)|*.xlsx";
            SaveDialog.FileName = string.Format("{0}-{1} - {2}", GSTIN, title, DateTime.Now.ToString("dd-MMM-yyyy"));
            // Cancelling the dialog returns before the progress text is touched, so nothing is
            // written.
            if (SaveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            ProgressPanel.dbLastAction = "";
            ProgressPanel.progressText = "Exporting...";
            await Task.Delay(20);

            // The using block disposes the Excel engine after the workbook has been saved and
            // closed.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                // The workbook starts with one sheet, which becomes the Summary. Section sheets
                // are added after it.
                IWorkbook workbook = excelEngine.Excel.Workbooks.Create(1);
                IWorksheet summarySheet = workbook.Worksheets[0];
                summarySheet.Range["A1"].Text = title;
                summarySheet.Range["A2"].Text = GSTIN + " " + TaxPayerName;
                summarySheet.Range["A3"].Text = subTitle;

                // Summary blocks start at row 5, below the three heading lines in rows 1 to 3.
                int row = 5;
                var summaries = new (string, ObservableCollection<ReconciliationSmryModel>)[]
                {
                    ("B2B", B2bReconciliationSummary), ("B2BA", B2baReconciliationSummary), ("CDNR", CdnrReconciliationSummary), ("CDNRA", CdnraReconciliationSummary),
                };
                foreach (var (name, summary) in summaries)
                {
                    summarySheet.Range[row, 1].Text = name;
                    // Each block writes its name at the current row and imports the data with
                    // headers starting one row below. The next name lands at the current row plus
                    // the reported count plus two, so row 5 with a count of 15 moves on to row 22.
                    // A null summary is imported as an empty collection.
                    row += 1 + summarySheet.ImportData(summary ?? new ObservableCollection<ReconciliationSmryModel>(), row + 1, 1, true) + 1;
                }

                // The B2BA and CDNRA sheets have five blocks each, because they carry no "Not In
                // GSTR-4A" list.
                var sections = new (string, (string, ObservableCollection<AnnualPurchaseRegisterInfo>)[])[]
                {
                    ("B2B", new[] { ("Exact Match", B2bExactMatch), ("Partial Match", B2bPartialMatch), ("Probable Match", B2bProbableMatch), ("Mismatch", B2bMismatch), ("Not In Purchase Register", B2bNotInPurchaseRegister), ("Not In GSTR-4A", B2bNotInGstr4A) }),
                    ("B2BA", new[] { ("Exact Match", B2baExactMatch), ("Partial Match", B2baPartialMatch), ("Probable Match", B2baProbableMatch), ("Mismatch", B2baMismatch), ("Not In Purchase Register", B2baNotInPurchaseRegister) }),
                    ("CDNR", new[] { ("Exact Match", CdnrExactMatch), ("Partial Match", CdnrPartialMatch), ("Probable Match", CdnrProbableMatch), ("Mismatch", CdnrMismatch), ("Not In Purchase Register", CdnrNotInPurchaseRegister), ("Not In GSTR-4A", CdnrNotInGstr4A) }),
                    ("CDNRA", new[] { ("Exact Match", CdnraExactMatch), ("Partial Match", CdnraPartialMatch), ("Probable Match", CdnraProbableMatch), ("Mismatch", CdnraMismatch), ("Not In Purchase Register", CdnraNotInPurchaseRegister) }),
                };
                for (int i = 0; i < sections.Length; i++)
                {
                    // A tabIndex of 0 exports all four sections. For example, 3 exports only CDNR.
                    // The Summary sheet is always written whatever the tabIndex.
                    if (tabIndex != 0 && tabIndex != i + 1)
                        continue;
                    IWorksheet sheet = workbook.Worksheets.Create(sections[i].Item1);
                    // Each section sheet restarts at row 1 and stacks its blocks with the same
                    // arithmetic as the Summary.
                    row = 1;
                    foreach (var (name, list) in sections[i].Item2)
                    {
                        sheet.Range[row, 1].Text = name;
                        row += 1 + sheet.ImportData(list ?? new ObservableCollection<AnnualPurchaseRegisterInfo>(), row + 1, 1, true) + 1;
                    }
                }

                // The workbook is saved to the path chosen in the dialog. An error while saving
                // propagates to the caller, because this method has no catch.
                workbook.SaveAs(SaveDialog.FileName);
                workbook.Close();
            }
            // The success message is reached only when the save completed.
            ProgressPanel.dbLastAction = "Excel file exported successfully.";
        }
    }
}
