/*
 * Builds the B2CS row of a GSTR-1 summary panel from the return's B2CS records. The row holds a
 * count of distinct records and whole-number totals of taxable value, IGST, CGST, SGST, cess and
 * their combined tax. The flag chooses between two matching sets of queries: one covers every
 * record, the other drops records whose ActionFlag is R or D. Supplier count and invoice value are
 * always "NA".
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Each call returns a new row, and ViewMode is copied from gstr1. If gstr1 or its B2CS
        /// list is null, the null-conditional chain leaves NoOfRecords null.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CSSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel row = new GSTRSummaryPanelModel();
            row.SectionTitle = "B2CS";
            row.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                row.NoOfSupplier = "NA";
                // Records are counted by distinct (POS, SupplyType, Rate, TaxableValue) values, so
                // two records equal in all four fields count once. This filter needs POS and
                // SupplyType together, while the sums below accept any one of the four fields.
                row.NoOfRecords = gstr1?.B2CS?.Where(x => (x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                row.TotalInvoiceNoteVoucherValue = "NA";
                // Each total makes its own pass over B2CS. Sum skips a null TaxableValue, and
                // Convert.ToInt64 rounds halves to even, so 1234.5 becomes 1234.
                row.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                row.TotalIGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                row.TotalCGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                row.TotalSGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                row.TotalCess = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Components are added per record before rounding. So IGST 0.5 plus CGST 0.5 gives
                // TotalTax 1, while TotalIGST and TotalCGST each show 0.
                row.TotalTax = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                return row;
            }
            row.NoOfSupplier = "NA";
            // A null ActionFlag passes both inequality tests, so only records flagged exactly R or
            // D are left out, here and in every total below.
            row.NoOfRecords = gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
            row.TotalInvoiceNoteVoucherValue = "NA";
            row.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
            row.TotalIGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
            row.TotalCGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
            row.TotalSGST = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
            row.TotalCess = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
            row.TotalTax = Convert.ToInt64(gstr1?.B2CS?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            return row;
        }
    }
}
