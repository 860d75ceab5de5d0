/*
 * Builds the summary panel for amended credit and debit notes in a Gstr6 return by counting and
 * totalling the rows of its CreditDebitAmedment list. One method filters the rows, then runs a
 * separate LINQ pass for each figure and stores each result as a string in a new
 * GSTRSummaryPanelModel. The two branches differ only in whether rows with ActionFlag R or D are
 * kept.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR6Tools
    {
        /// <summary>
        /// A null gstr6 or a null note list does not throw. The counts fall back to "0" through ??,
        /// and each total becomes "0" because the null sum reaches Convert.ToInt64 as a null
        /// object.
        /// </summary>
        public static GSTRSummaryPanelModel GetCdnaSummary(Gstr6 gstr6, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "CDNA";
            model.ViewMode = gstr6?.ViewMode;

            // In both branches a row enters a figure only if at least one of CTIN, InvoiceValue or
            // NoteNum is set, so rows with all three null are skipped.
            if (IncludeRejectedDeletedRecord)
            {
                // This counts distinct CTIN values, so rows with a null CTIN but a note number or
                // value add one supplier for the null key; for example, CTINs A, A, B and null
                // give 3.
                model.NoOfSupplier = gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.InvoiceValue is object || x.NoteNum is object).Select(x => x.CTIN).Distinct().Count().ToString() ?? "0";
                // Anonymous types compare by value, so rows equal in all eight listed fields count
                // once; two identical lines give 1 record.
                model.NoOfRecords = gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                // The invoice value is summed over the same de-duplicated set, so a repeated note
                // adds its value once. Convert.ToInt64 rounds to the nearest whole number with
                // halves going to even, so 1234.5 becomes 1234 and 1235.5 becomes 1236.
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Unlike the invoice value, the taxable value and the tax totals below sum every
                // matching row without de-duplication, so two identical rows count twice.
                model.TotalTaxableValue = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => t.TaxableValue)).ToString();
                // A null tax amount counts as zero.
                model.TotalIGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Each row's IGST, CGST, SGST and cess are added together and the total is rounded
                // once; for example, 10.4 + 10.4 gives 20.8 and shows 21, not 20 from rounding
                // each head first.
                model.TotalTax = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // These are the same figures as above, but rows whose ActionFlag is exactly "R" or
                // "D" are dropped first; a null flag or any other flag is kept.
                model.NoOfSupplier = gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.InvoiceValue is object || x.NoteNum is object)).Select(x => x.CTIN).Distinct().Count().ToString() ?? "0";
                model.NoOfRecords = gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count().ToString() ?? "0";
                model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                model.TotalTaxableValue = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                model.TotalTax = Convert.ToInt64(gstr6?.CreditDebitAmedment?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN is object || x.NoteNum is object || x.InvoiceValue is object)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            // The model is returned even when the list is null, with zero figures, and with a null
            // ViewMode when gstr6 is null.
            return model;
        }
    }
}
