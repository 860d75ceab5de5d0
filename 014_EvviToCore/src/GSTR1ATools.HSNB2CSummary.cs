/*
 * Builds the HSN-B2C summary panel from a return's HsnB2CSummary rows, turning one filtered row
 * set into a record count and eight money totals, each stored as a string. The flag picks one of
 * two row sets: every row that has some content, or only those whose ActionFlag is neither "R" nor
 * "D". Each figure runs its own query over the list, so no state is shared between them.
 */
using System; 
using System.Data; 
using System.Linq; 
using System.Windows; 
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Provides summary of gstr1 HSN-B2C records
        /// </summary>
        public static GSTRSummaryPanelModel GetHSNB2CSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel retval = new GSTRSummaryPanelModel();
            retval.SectionTitle = "HSN-B2C";
            // A missing return leaves ViewMode as an empty string rather than null.
            retval.ViewMode = gstr1A?.ViewMode ?? "";
            retval.NoOfSupplier = "NA";
            // When true, rows flagged "R" or "D" stay in every figure below.
            if (IncludeRejectedDeletedRecord)
            {
                // A row is kept if any listed field is non-null; Description is not among them
                // here. Anonymous objects compare by value, so rows equal in all six projected
                // fields count once: two rows differing only in Description give 1. With no return
                // or no list the whole chain yields null, leaving NoOfRecords null rather than
                // "0".
                retval.NoOfRecords = gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.TaxableValue != null).Select(x => new { x.UnitOfMeasure, x.TotalValue, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count().ToString();
                // Rows are de-duplicated on a different set of five fields before TotalValue is
                // summed, so two identical rows of 500 add 500, not 1000. When the list or return
                // is missing, Convert.ToInt64 gets null and the total becomes "0"; any fraction is
                // rounded to a whole number.
                retval.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                // Unlike the invoice value, the taxable and tax totals below sum every kept row
                // with no de-duplication, so the same two identical rows would add their taxable
                // value twice.
                retval.TotalTaxableValue = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                retval.TotalIGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                retval.TotalCGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                retval.TotalSGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                retval.TotalCess = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Each tax part counts as 0 when missing, so one row with IGST 18 and no CGST,
                // SGST or cess adds 18.
                retval.TotalTax = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }
            else
            {
                // A null ActionFlag differs from both "R" and "D", so unflagged rows are kept.
                retval.NoOfRecords = gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.TaxableValue != null)).Select(x => new { x.UnitOfMeasure, x.TotalValue, x.Quantity, x.HsnSac, x.TaxableValue, x.Rate }).Distinct().Count().ToString();
                retval.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Sum(t => t.TotalValue)).ToString();
                retval.TotalTaxableValue = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                retval.TotalIGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                retval.TotalCGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                retval.TotalSGST = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                retval.TotalCess = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                retval.TotalTax = Convert.ToInt64(gstr1A?.HsnB2CSummary?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return retval;
        }
    }
}
