/*
 * Builds a fixed ten-row credit/debit note summary into a fresh CdnReconciliationSummary: two rows
 * per category (one for "Auto Filled Data", one for "Saved Data") and then two total rows. Each
 * category row reads one note list: CDNMatchData, CDNMismatchData, CDNNotInSavedData or
 * CDNNotInGSTAutoFillData, or DataSourceSavedDataCDN when chkMatchWithoutInvNo is checked. It
 * drops blank rows, counts and values distinct notes, and sums tax line by line. The totals are
 * summed from the rows already added, so they must stay last. Any exception is logged and leaves
 * only the rows built up to that point.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Members of the GSTR-2 annual reconciliation that its other pieces call and none of them
    /// holds, written from their callers and from the sibling members beside them.
    /// </summary>
    public partial class Gstr2AnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Builds the credit/debit note summary rows in the same order and with the same rules as
        /// the B2B summary, a note counted once by its supplier, number, date, value and type.
        /// </summary>
        private async Task LoadCdnReconciliationSummary()
        {
            // Everything below runs inside one try, so a failure in any query stops the build
            // part-way, and the rows already added stay in the collection.
            try
            {
                // The method awaits before doing any work, so it always yields to its caller first
                // and builds the rows in the continuation.
                await Task.Delay(10);
                // The summary is replaced with a new collection on every call rather than cleared,
                // so rows from an earlier run never mix with this one.
                CdnReconciliationSummary = new ObservableCollection<ReconciliationSmryModel>();
                ReconciliationSmryModel Recdic = new ReconciliationSmryModel();
                // The checkbox only changes where the matched "Saved Data" row comes from and
                // which Flag the matched auto-filled row gets; every other row is built the same
                // way in both cases.
                if (!chkMatchWithoutInvNo.IsChecked.Value)
                {
                    // Flag is "0" on this auto-filled matched row; the paired saved row below gets
                    // "1".
                    Recdic = new ReconciliationSmryModel();
                    Recdic.Flag = "0";
                    Recdic.RecType = "Matched Notes";
                    Recdic.ViewMode = "Auto Filled Data";
                    // A row counts only if at least one of CTIN, NoteValue or NoteNum is non-null,
                    // so fully blank rows are skipped. Anonymous types compare by all their
                    // properties, so Distinct merges rows that share supplier, number, date, value
                    // and type. Two rows for one note therefore count as 1, while the same number
                    // on two different dates counts as 2.
                    Recdic.RecCount = CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                    // NoteValue is summed over distinct notes, not raw rows, so a note spread over
                    // several rows adds its value once. Math.Round with two digits rounds
                    // midpoints to even, so 2.345 becomes 2.34 and 2.355 becomes 2.36. If
                    // CDNMatchData is null the whole chain is null and ?? gives 0.
                    Recdic.InvoiceValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                    // Taxable value and the tax amounts below are summed over every filtered row,
                    // without Distinct. For example, note N1 (value 1180) on two rows, each with
                    // taxable 500 and IGST 90, gives count 1, invoice value 1180, taxable 1000 and
                    // IGST 180.
                    Recdic.TaxableValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    // Total tax is added from the component values after each was rounded, then
                    // rounded again, so it matches the sum of the columns shown.
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    CdnReconciliationSummary.Add(Recdic);

                    // Same filter and Distinct as the row above, but it keeps only the "Saved
                    // Data" rows of CDNMatchData.
                    Recdic = new ReconciliationSmryModel();
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Notes";
                    Recdic.ViewMode = "Saved Data";
                    // Rows without a CTIN still count here if they have a note value or number; a
                    // row counts as blank only when all three are null.
                    Recdic.RecCount = CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                    Recdic.InvoiceValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    CdnReconciliationSummary.Add(Recdic);
                }
                else
                {
                    // With chkMatchWithoutInvNo checked, the auto-filled matched row still comes
                    // from CDNMatchData with the same filter and Distinct as in the other branch.
                    Recdic = new ReconciliationSmryModel();
                    // Flag here is "1", the same as the saved row below, while the other branch
                    // gives this row "0".
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Notes";
                    Recdic.ViewMode = "Auto Filled Data";
                    Recdic.RecCount = CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                    Recdic.InvoiceValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(CDNMatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    CdnReconciliationSummary.Add(Recdic);

                    // In this branch the saved matched row does not read CDNMatchData at all.
                    Recdic = new ReconciliationSmryModel();
                    Recdic.Flag = "1";
                    Recdic.RecType = "Matched Notes";
                    Recdic.ViewMode = "Saved Data";
                    // The saved side is taken from DataSourceSavedDataCDN, keeping only entries
                    // whose ReconcilationFlag equals 1. The same blank-row filter and five-field
                    // Distinct then decide the count.
                    Recdic.RecCount = DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                    // As in the other branch, value is summed once per distinct note, and the tax
                    // columns that follow sum every matching entry.
                    Recdic.InvoiceValue = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                    Recdic.TaxableValue = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                    Recdic.Igst = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                    Recdic.Cgst = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                    Recdic.Sgst = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                    Recdic.Cess = Math.Round(DataSourceSavedDataCDN?.Where(x => x.ReconcilationFlag == 1 && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                    Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                    CdnReconciliationSummary.Add(Recdic);

                }

                // Mismatch rows are built the same way in both checkbox cases, using
                // CDNMismatchData split by ViewMode.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Mismatch Notes";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // Count and value use the same five-field Distinct as the matched rows, so one
                // mismatched note spread over several rows counts once.
                Recdic.RecCount = CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Auto Filled Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);

                // This saved-side mismatch row filters on the "Saved Data" ViewMode; Flag "1"
                // pairs it with the saved column as elsewhere.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Mismatch Notes";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                Recdic.RecCount = CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(CDNMismatchData?.Where(x => x.ViewMode == "Saved Data" && (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);


                // Notes missing from the saved data only have an auto-filled side, so this row
                // takes all of CDNNotInSavedData.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in Saved Data (Purchase Register)";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // No ViewMode filter is applied here: every non-blank row in CDNNotInSavedData
                // counts toward the auto-filled side.
                Recdic.RecCount = CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(CDNNotInSavedData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);

                // The saved-data row for this category is written with zeros so every category
                // keeps its pair of rows.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in Saved Data (Purchase Register)";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // The zero values are set explicitly, so this row shows 0 and not whatever
                // defaults the model might carry.
                Recdic.RecCount = 0;
                Recdic.InvoiceValue = 0;
                Recdic.TaxableValue = 0;
                Recdic.Igst = 0;
                Recdic.Cgst = 0;
                Recdic.Sgst = 0;
                Recdic.Cess = 0;
                Recdic.TotalTax = 0;
                CdnReconciliationSummary.Add(Recdic);


                // The mirror case: notes not found in the auto-filled data have no auto-filled
                // figures, so this row is all zeros.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in GST Auto Fill";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // The zero count keeps the auto-filled total below unaffected by this category.
                Recdic.RecCount = 0;
                Recdic.InvoiceValue = 0;
                Recdic.TaxableValue = 0;
                Recdic.Igst = 0;
                Recdic.Cgst = 0;
                Recdic.Sgst = 0;
                Recdic.Cess = 0;
                Recdic.TotalTax = 0;
                CdnReconciliationSummary.Add(Recdic);

                // The saved side of this category reads every row of CDNNotInGSTAutoFillData, with
                // no ViewMode filter.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Not in GST Auto Fill";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // Same blank-row filter and five-field Distinct as the other categories, so a note
                // on several saved rows counts and is valued once.
                Recdic.RecCount = CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Count() ?? 0;
                Recdic.InvoiceValue = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.NoteValue, x.NoteType })?.Distinct()?.Sum(x => x.NoteValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.IGSTAmt) ?? 0, 2);
                Recdic.Cgst = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.CGSTAmt) ?? 0, 2);
                Recdic.Sgst = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.SGSTAmt) ?? 0, 2);
                Recdic.Cess = Math.Round(CDNNotInGSTAutoFillData?.Where(x => (x.CTIN != null || x.NoteValue != null || x.NoteNum != null))?.Sum(x => x.InvCessAmt) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);

                // The auto-filled total is computed before this row is added, so it sums only the
                // category rows and never includes itself.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Total";
                Recdic.Flag = "0";
                Recdic.ViewMode = "Auto Filled Data";
                // Summing by ViewMode picks up the four auto-filled category rows, including the
                // zero row for "Not in GST Auto Fill". For example, matched 3, mismatch 2 and
                // not-in-saved 1 give a total count of 6.
                Recdic.RecCount = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.RecCount) ?? 0;
                Recdic.InvoiceValue = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.InvoiceValue) ?? 0;
                Recdic.TaxableValue = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.TaxableValue) ?? 0;
                Recdic.Igst = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Igst) ?? 0;
                Recdic.Cgst = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cgst) ?? 0;
                Recdic.Sgst = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Sgst) ?? 0;
                Recdic.Cess = CdnReconciliationSummary?.Where(x => x.ViewMode == "Auto Filled Data")?.Sum(x => x.Cess) ?? 0;
                // Only TotalTax is rounded on this row; the other totals are sums of values that
                // were already rounded.
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);

                // The saved total is computed after the auto-filled total has been added, but
                // filtering on "Saved Data" leaves that row out. Any new row must therefore carry
                // the right ViewMode, or it will be counted in the wrong total.
                Recdic = new ReconciliationSmryModel();
                Recdic.RecType = "Total";
                Recdic.Flag = "1";
                Recdic.ViewMode = "Saved Data";
                // The saved count adds the four saved category rows, including the zero row for
                // "Not in Saved Data (Purchase Register)".
                Recdic.RecCount = CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.RecCount) ?? 0;
                Recdic.InvoiceValue = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.InvoiceValue) ?? 0, 2);
                Recdic.TaxableValue = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.TaxableValue) ?? 0, 2);
                Recdic.Igst = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Igst) ?? 0, 2);
                Recdic.Cgst = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Cgst) ?? 0, 2);
                Recdic.Sgst = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Sgst) ?? 0, 2);
                Recdic.Cess = Math.Round(CdnReconciliationSummary?.Where(x => x.ViewMode == "Saved Data")?.Sum(x => x.Cess) ?? 0, 2);
                Recdic.TotalTax = Math.Round(Recdic.Igst + Recdic.Cgst + Recdic.Sgst + Recdic.Cess, 2);
                CdnReconciliationSummary.Add(Recdic);
            }
            catch (Exception ex)
            {
                // After logging, the summary keeps only the rows added before the failure, so it
                // may be missing its later categories and its totals.
                Logger.Error(ex);
            }
        }
    }
}
