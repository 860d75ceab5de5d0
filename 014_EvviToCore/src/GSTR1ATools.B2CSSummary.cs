/*
 * Builds the B2CS panel of a return summary from the B2CS rows of a Gstr1 object, returning every
 * figure as a string. The flag picks one of two branches that differ only in whether rows whose
 * ActionFlag is "R" or "D" are dropped first. Each total is a separate LINQ pass over the same
 * rows, summed as doubles and then rounded to a whole number. A null input or a null B2CS list
 * gives "0" for each total but a null record count.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Pass true to keep rows flagged "R" or "D" in every count and total; the default false
        /// excludes them.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CSSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel b2csSummary;
            b2csSummary = new GSTRSummaryPanelModel();
            b2csSummary.SectionTitle = "B2CS";
            // Stays null when gstr1A is null; the method does not throw on a null argument.
            b2csSummary.ViewMode = gstr1A?.ViewMode;
            if (!IncludeRejectedDeletedRecord)
            {
                // B2CS rows carry no supplier or invoice value here, so these two fields are fixed
                // to "NA" in both branches.
                b2csSummary.NoOfSupplier = "NA";
                // Counts distinct (POS, SupplyType, Rate, TaxableValue) combinations, because
                // anonymous types compare by value; three rows where two match on all four give 2.
                // A row counts only if both POS and SupplyType are set, or Rate or TaxableValue
                // has a value. The ?. chain makes the whole result null when gstr1A or B2CS is
                // null.
                b2csSummary.NoOfRecords = gstr1A?.B2CS?.Where((Gstr1.B2CSInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && ((x.POS != null && x.SupplyType != null) || x.Rate.HasValue || x.TaxableValue.HasValue)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                b2csSummary.TotalInvoiceNoteVoucherValue = "NA";
                // The total filters are looser than the count: a row with only POS or only
                // SupplyType set is summed but not counted. Null TaxableValues are skipped by Sum,
                // and Convert.ToInt64 rounds half to even, so 300.5 gives "300" and 301.5 gives
                // "302".
                b2csSummary.TotalTaxableValue = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                                  where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                                  select t.TaxableValue).Sum()).ToString();
                // A missing tax amount counts as 0 rather than dropping the row.
                b2csSummary.TotalIGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.IGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalCGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.CGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalSGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.SGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalCess = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                          select t?.InvCessAmt ?? 0.0).Sum()).ToString();
                // Each row's four amounts are added before rounding, so this can differ from the
                // sum of the rounded totals above. One row with CGST 0.4 and SGST 0.4 gives "0"
                // for each of those but "1" here.
                b2csSummary.TotalTax = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                         where t.ActionFlag != "R" && t.ActionFlag != "D" && (t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue)
                                                                         select ((t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0)) + (t?.InvCessAmt ?? 0.0)).Sum()).ToString();
            }
            else
            {
                b2csSummary.NoOfSupplier = "NA";
                // Same count as the other branch, but rows flagged "R" or "D" are included.
                b2csSummary.NoOfRecords = gstr1A?.B2CS?.Where((Gstr1.B2CSInv x) => (x.POS != null && x.SupplyType != null) || x.Rate.HasValue || x.TaxableValue.HasValue).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                b2csSummary.TotalInvoiceNoteVoucherValue = "NA";
                // The same totals without the ActionFlag test, so deleted and rejected rows add to
                // every figure.
                b2csSummary.TotalTaxableValue = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                                  where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                                  select t.TaxableValue).Sum()).ToString();
                b2csSummary.TotalIGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.IGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalCGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.CGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalSGST = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.SGSTAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalCess = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                          where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                          select t?.InvCessAmt ?? 0.0).Sum()).ToString();
                b2csSummary.TotalTax = Convert.ToInt64((from t in (gstr1A?.B2CS ?? Enumerable.Empty<Gstr1.B2CSInv>())
                                                                         where t.POS != null || t.SupplyType != null || t.Rate.HasValue || t.TaxableValue.HasValue
                                                                         select ((t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0)) + (t?.InvCessAmt ?? 0.0)).Sum()).ToString();
            }
            // The model is always returned, even for null input.
            return b2csSummary;
        }
    }
}
