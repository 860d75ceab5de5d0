/*
 * Builds the summary panel rows for the B2CSA and NIL sections of a GSTR1A return. Each method
 * filters the section's rows, counts the distinct rows, and totals the amounts into display
 * strings. Both methods start from a new GSTRSummaryPanelModel, copy the return's ViewMode, and
 * branch on IncludeRejectedDeletedRecord. When that flag is false, rows whose ActionFlag is "R" or
 * "D" are left out of every count and total. Fields a section does not report are set to "NA", and
 * the methods share no state.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Counts distinct B2CSA rows and totals taxable value and each tax head, while the
        /// supplier count and invoice value are always "NA". If the return or its B2CSA list is
        /// null, the count becomes null, but each total becomes "0" because Convert.ToInt64 turns a
        /// null object into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CSASummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel GSTRSummarypanel = new GSTRSummaryPanelModel();

            GSTRSummarypanel.SectionTitle = "B2CSA";
            GSTRSummarypanel.ViewMode = gstr1A?.ViewMode;

            if (IncludeRejectedDeletedRecord)
            {
                GSTRSummarypanel.NoOfSupplier = "NA";

                // Anonymous types compare by value, so identical rows collapse into one. Two rows
                // with equal POS, SupplyType, Rate and TaxableValue 100 give a count of "1", while
                // the taxable total below is "200".
                GSTRSummarypanel.NoOfRecords = gstr1A?.B2CSA?.Where(x => (x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                GSTRSummarypanel.TotalInvoiceNoteVoucherValue = "NA";

                // The totals keep a row when any one of the four fields is set, but the count
                // needs POS and SupplyType together, so a row with only POS adds to the totals and
                // not to the count. The sum is rounded to the nearest whole number with halves
                // going to even, so 12.5 gives "12" and 13.5 gives "14". A sum beyond the Int64
                // range throws.
                GSTRSummarypanel.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                GSTRSummarypanel.TotalIGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalCGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalSGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalCess = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? (double?)0)).ToString();
                // Each row adds its four tax parts, with a missing part counted as zero, and
                // rounding happens once on the overall sum. This can differ from the rounded
                // totals above: an IGST of 0.5 and a CGST of 0.5 each show "0", but TotalTax shows
                // "1".
                GSTRSummarypanel.TotalTax = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                GSTRSummarypanel.NoOfSupplier = "NA";

                // ActionFlag is compared as an exact, case-sensitive string, so rows whose flag is
                // null, "r" or any other value stay in.
                GSTRSummarypanel.NoOfRecords = gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                GSTRSummarypanel.TotalInvoiceNoteVoucherValue = "NA";

                GSTRSummarypanel.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                GSTRSummarypanel.TotalIGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalCGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalSGST = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalCess = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? (double?)0)).ToString();
                GSTRSummarypanel.TotalTax = Convert.ToInt64(gstr1A?.B2CSA?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.SupplyType != null || x.Rate != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            // The panel is a new object even when gstr1A is null.
            return GSTRSummarypanel;

        }

        /// <summary>
        /// Counts distinct NIL rows and sums the nil-rated, non-GST and exempted amounts into the
        /// invoice value. Nothing here goes through Convert.ToInt64, so a null return or Nil list
        /// leaves both the count and the value null.
        /// </summary>
        public static GSTRSummaryPanelModel GetNilSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel GSTRSummarypanel = new GSTRSummaryPanelModel();

            GSTRSummarypanel.SectionTitle = "NIL";
            GSTRSummarypanel.ViewMode = gstr1A?.ViewMode;

            if (IncludeRejectedDeletedRecord)
            {
                GSTRSummarypanel.NoOfSupplier = "NA";
                // A row is kept if at least one of the three amounts is set. Rows (10, null, 5)
                // and (null, null, null) give a count of "1" and a value of "15".
                GSTRSummarypanel.NoOfRecords = gstr1A?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Distinct().Count().ToString();
                // The sum covers every matching row, unlike the count, so identical rows each
                // add. The result is a raw double string with no rounding, unlike the B2CSA
                // totals, and it is null when the return or section is null.
                GSTRSummarypanel.TotalInvoiceNoteVoucherValue = gstr1A?.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Sum(t => (t?.NilRatedOutSuppAmount ?? 0) + (t?.NonGstOutSuppAmount ?? 0) + (t?.ExemptedOutSuppAmount ?? 0)).ToString();

                // This method reports no taxable value or tax, so these six fields are fixed
                // placeholders in both branches.
                GSTRSummarypanel.TotalTaxableValue = "NA";
                GSTRSummarypanel.TotalIGST = "NA";
                GSTRSummarypanel.TotalCGST = "NA";
                GSTRSummarypanel.TotalSGST = "NA";
                GSTRSummarypanel.TotalCess = "NA";
                GSTRSummarypanel.TotalTax = "NA";
            }
            else
            {
                GSTRSummarypanel.NoOfSupplier = "NA";
                // After rows flagged "R" or "D" are dropped, the count keeps the same
                // de-duplication and the sum again adds every row.
                GSTRSummarypanel.NoOfRecords = gstr1A?.Nil?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null)).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Distinct().Count().ToString();
                GSTRSummarypanel.TotalInvoiceNoteVoucherValue = gstr1A?.Nil?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null)).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Sum(t => (t?.NilRatedOutSuppAmount ?? 0) + (t?.NonGstOutSuppAmount ?? 0) + (t?.ExemptedOutSuppAmount ?? 0)).ToString();

                GSTRSummarypanel.TotalTaxableValue = "NA";
                GSTRSummarypanel.TotalIGST = "NA";
                GSTRSummarypanel.TotalCGST = "NA";
                GSTRSummarypanel.TotalSGST = "NA";
                GSTRSummarypanel.TotalCess = "NA";
                GSTRSummarypanel.TotalTax = "NA";
            }

            return GSTRSummarypanel;

        }
    }
}
