/*
 * Builds the summary panels for the B2CSA and NIL sections of a Gstr1 return. Each method filters
 * the section's rows with LINQ and writes counts and totals as strings into a new
 * GSTRSummaryPanelModel. Both methods have the same shape: a flag decides whether rows whose
 * ActionFlag is "R" or "D" stay in, and fields the section does not total are set to the text
 * "NA". No state is kept between calls. A null Gstr1 or a null section list short-circuits the
 * whole ?. chain, so the count field ends up null.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Returns a new B2CSA panel. When IncludeRejectedDeletedRecord is false (the default),
        /// rows flagged "R" or "D" are skipped, so the same return can be summed both with and
        /// without them.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CSASummary(Gstr1 gstr1,bool IncludeRejectedDeletedRecord=false)
        {
            GSTRSummaryPanelModel summaryPanel = new GSTRSummaryPanelModel();              
            summaryPanel.SectionTitle = "B2CSA";
            // Null when gstr1 is null.
            summaryPanel.ViewMode = gstr1?.ViewMode;   
            if (IncludeRejectedDeletedRecord)
            {            
                summaryPanel.NoOfSupplier = "NA";           
               // Because && binds tighter than ||, the filter reads as (POS and SupplyType both
               // set) or Rate set or TaxableValue set. The sums below use a plain OR of all four
               // fields. Distinct relies on the anonymous type's value equality, so rows that
               // match in POS, SupplyType, Rate and TaxableValue count once: three rows, two of
               // them alike in all four fields, give "2".
               summaryPanel.NoOfRecords = gstr1?.B2CSA?.Where(x => x.POS != null && x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                summaryPanel.TotalInvoiceNoteVoucherValue = "NA";
                // Each total runs the filter over the whole list again, and every matching row
                // adds, even a duplicate the count merged. If the amounts are fractional,
                // Convert.ToInt64 rounds to the nearest whole number with halves going to the even
                // one, so 12.5 shows as "12" and 13.5 as "14".
                summaryPanel.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                summaryPanel.TotalIGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryPanel.TotalCGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summaryPanel.TotalSGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summaryPanel.TotalCess = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // The four amounts are added per row and rounded only once at the end. With
                // fractions, this total can differ from the sum of the four totals shown above:
                // IGST 0.4 and CGST 0.4 show as 0 and 0, while this total shows 1.
                summaryPanel.TotalTax = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                summaryPanel.NoOfSupplier = "NA";
                // Same rules as the branch above, plus one condition: ActionFlag must be neither
                // "R" nor "D". The comparison is ordinal and case-sensitive, so a null flag or "r"
                // keeps the row.
                summaryPanel.NoOfRecords = gstr1?.B2CSA?.Where(x => x.ActionFlag!="R" && x.ActionFlag != "D" && (x.POS != null && x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                summaryPanel.TotalInvoiceNoteVoucherValue = "NA";
                summaryPanel.TotalTaxableValue = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                summaryPanel.TotalIGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryPanel.TotalCGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summaryPanel.TotalSGST = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summaryPanel.TotalCess = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summaryPanel.TotalTax = Convert.ToInt64(gstr1?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            return summaryPanel;
        }
        /// <summary>
        /// Builds the NIL panel. Only the record count and the combined nil-rated, non-GST and
        /// exempted amount are filled; the taxable value and every tax field hold "NA".
        /// </summary>
        public static GSTRSummaryPanelModel GetNilSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel summaryPanel = new GSTRSummaryPanelModel();
            summaryPanel.SectionTitle = "NIL";
            summaryPanel.ViewMode = gstr1?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                summaryPanel.NoOfSupplier = "NA";
                // A row counts when any of the three amounts is set. Rows equal in all three
                // amounts count once, so two rows each holding 100, null and 0 give a count of
                // "1".
                summaryPanel.NoOfRecords = gstr1?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Select(x => new { x.NilRatedOutSuppAmount,x.NonGstOutSuppAmount,x.ExemptedOutSuppAmount}).Distinct().Count().ToString();
                // The sum covers every matching row, unlike the count, so two supply types with the
                // same three amounts each add. A missing amount counts as 0.
                summaryPanel.TotalInvoiceNoteVoucherValue = gstr1?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Select(x => new { x.NilRatedOutSuppAmount,x.NonGstOutSuppAmount,x.ExemptedOutSuppAmount}).Sum(t => (t?.NilRatedOutSuppAmount ?? 0) + (t?.NonGstOutSuppAmount ?? 0) + (t?.ExemptedOutSuppAmount ?? 0)).ToString();
               summaryPanel.TotalTaxableValue = "NA";
                summaryPanel.TotalIGST = "NA";
                summaryPanel.TotalCGST = "NA";
                summaryPanel.TotalSGST = "NA";
                summaryPanel.TotalCess = "NA";
                summaryPanel.TotalTax = "NA";
            }
            else
            {
                summaryPanel.NoOfSupplier = "NA";
                // Drops rows whose ActionFlag is "R" or "D", then applies the same count as the
                // branch above.
                summaryPanel.NoOfRecords = gstr1?.Nil?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null)).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Distinct().Count().ToString();
                // Unlike the B2CSA totals, this sum does not go through Convert.ToInt64. Its text
                // is the sum type's own ToString output, with any fraction the type carries.
                summaryPanel.TotalInvoiceNoteVoucherValue = gstr1?.Nil?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null)).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Sum(t => (t?.NilRatedOutSuppAmount ?? 0) + (t?.NonGstOutSuppAmount ?? 0) + (t?.ExemptedOutSuppAmount ?? 0)).ToString();
                summaryPanel.TotalTaxableValue = "NA";
                summaryPanel.TotalIGST = "NA";
                summaryPanel.TotalCGST = "NA";
                summaryPanel.TotalSGST = "NA";
                summaryPanel.TotalCess = "NA";
                summaryPanel.TotalTax = "NA";
            }

            return summaryPanel;
        }
    }
}
