/*
 * Builds the HSN-B2B panel of the GSTR-1A summary from gstr1A.HsnB2BSummary, with a distinct
 * record count, total value, taxable value, IGST, CGST, SGST, cess and total tax as whole-number
 * strings. The supplier count is always "NA", and a null ViewMode becomes an empty string. Unless
 * IncludeRejectedDeletedRecord is true, rows flagged "R" or "D" are excluded, and only the count
 * filter differs between the branches beyond that flag.
 */
using EvviTo.Core;
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// With a null gstr1A or HsnB2BSummary, NoOfRecords is null while every total is "0",
        /// because Convert.ToInt64 of a null object returns 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNB2BSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel GSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            GSTRSummaryPanelModel.SectionTitle = "HSN-B2B";
            GSTRSummaryPanelModel.ViewMode = gstr1A?.ViewMode ?? "";
            GSTRSummaryPanelModel.NoOfSupplier = "NA";

            if (IncludeRejectedDeletedRecord)
            {
                // Keeps a row that has a quantity, a non-empty HSN or a taxable value, then counts
                // distinct (unit, quantity, HSN, taxable value, rate) tuples; a row with only
                // TotalValue set is counted in the else branch but not here.
                GSTRSummaryPanelModel.NoOfRecords = gstr1A?.HsnB2BSummary?.Where(x => x.Quantity != null || !string.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null).Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count().ToString();
                // De-duplicates on a different key than the count, with no rate or unit but with
                // total value and description, so two rows differing only in rate count as two
                // records yet add their TotalValue once.
                GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                // The tax-head totals use the looser five-field filter and no de-duplication, and
                // an HSN of "" counts as present here because only null is tested.
                GSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                GSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Adds all four heads per row, so a row with IGST 0, CGST 9, SGST 9 and cess 1
                // adds 19 before rounding.
                GSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // A null ActionFlag passes both inequality tests, so unflagged rows are kept.
                GSTRSummaryPanelModel.NoOfRecords = gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || !string.IsNullOrEmpty(x.HsnSac) || x.TaxableValue != null)).Select(x => new { x.UnitOfMeasure, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count().ToString();
                GSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                GSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                GSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                GSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.HsnB2BSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return GSTRSummaryPanelModel;
        }
    }
}
