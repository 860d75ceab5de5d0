/*
 * Builds the summary panel for the ECOM B2CA section of a GSTR-1 return. It filters the return's
 * EcomB2caDetail rows, then rolls them up into a record count and into whole-number totals of
 * taxable value, IGST, CGST, SGST, cess and overall tax, each stored as a string. A flag chooses
 * whether rows whose ActionFlag is "R" or "D" are kept or dropped. Every figure re-applies the
 * same row filter and sums on its own, so the list is walked once per figure and nothing is kept
 * between calls. Supplier count and invoice value are not worked out for this section and are set
 * to "NA".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public  static  partial class  GSTR1Tools
    {
        /// <summary>
        /// Returns a new panel on each call. If gstr1 or its EcomB2caDetail list is null, ViewMode
        /// and NoOfRecords stay null while every numeric total comes out as "0". With the default
        /// false flag, rows flagged "R" or "D" are left out of every figure.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomB2caDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            // A fresh model per call, so callers never share or overwrite each other's panel.
            GSTRSummaryPanelModel gstr1_total = new GSTRSummaryPanelModel();

            gstr1_total.SectionTitle = "ECOM - B2CA";
            // Copied straight from the return, and null when gstr1 is null.
            gstr1_total.ViewMode = gstr1?.ViewMode;

            // Both branches compute the same seven figures with the same six-field test. They
            // differ only in whether the ActionFlag check is added to each filter.
            if (IncludeRejectedDeletedRecord)
            {
                // Supplier count is not derived for this section, so a fixed "NA" is shown in both
                // branches.
                gstr1_total.NoOfSupplier = "NA";
                // A row counts only if at least one of OriginalMonth, OriginalSTIN, STIN, POS,
                // SupplyType or TaxableValue is set, so an all-null placeholder row is skipped.
                // Surviving rows are projected to an anonymous type of STIN, POS, SupplyType, Rate
                // and TaxableValue, whose equality compares those values, so two rows differing
                // only in OriginalMonth or in tax amounts count once. When the list is null the
                // whole chain short-circuits and NoOfRecords is null, not "0".
                gstr1_total.NoOfRecords = gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                             || x.OriginalSTIN != null
                                                                             || x.STIN != null
                                                                             || x.POS != null
                                                                             || x.SupplyType != null
                                                                             || x.TaxableValue != null).Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();

                // Invoice/note/voucher value is likewise not summed here and shows as "NA".
                gstr1_total.TotalInvoiceNoteVoucherValue = "NA";
                // Sum over a nullable selector skips null values and gives 0 for an empty set.
                // Convert.ToInt64 turns a null result from a missing list into 0 and rounds a
                // fractional sum to the nearest whole number with halves going to even, so 1234.5
                // becomes 1234 and 1235.5 becomes 1236. The sum covers every filtered row,
                // duplicates included, so it can span more rows than NoOfRecords counts.
                gstr1_total.TotalTaxableValue = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                                || x.OriginalSTIN != null
                                                                                                || x.STIN != null
                                                                                                || x.POS != null
                                                                                                || x.SupplyType != null
                                                                                                || x.TaxableValue != null)?.Sum(t => t.TaxableValue))).ToString();

                // Same filter as above. The ?? 0 turns a missing list into 0 before conversion,
                // and rows with a null IGSTAmt add nothing.
                gstr1_total.TotalIGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                        || x.OriginalSTIN != null
                                                                                        || x.STIN != null
                                                                                        || x.POS != null
                                                                                        || x.SupplyType != null
                                                                                        || x.TaxableValue != null)?.Sum(t => t?.IGSTAmt) ?? 0)).ToString();

                // CGST follows the IGST pattern: null amounts are skipped and the rounded total is
                // stored as text.
                gstr1_total.TotalCGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                        || x.OriginalSTIN != null
                                                                                        || x.STIN != null
                                                                                        || x.POS != null
                                                                                        || x.SupplyType != null
                                                                                        || x.TaxableValue != null)?.Sum(t => t?.CGSTAmt) ?? 0)).ToString();

                // SGST is summed and rounded the same way as CGST.
                gstr1_total.TotalSGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                        || x.OriginalSTIN != null
                                                                                        || x.STIN != null
                                                                                        || x.POS != null
                                                                                        || x.SupplyType != null
                                                                                        || x.TaxableValue != null)?.Sum(t => t?.SGSTAmt) ?? 0)).ToString();

                // Cess comes from InvCessAmt, with the same null handling and rounding as the
                // other tax heads.
                gstr1_total.TotalCess = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                        || x.OriginalSTIN != null
                                                                                        || x.STIN != null
                                                                                        || x.POS != null
                                                                                        || x.SupplyType != null
                                                                                        || x.TaxableValue != null)?.Sum(t => t?.InvCessAmt) ?? 0)).ToString();

                // Each row's four amounts are added with null read as 0, summed across rows and
                // rounded once at the end. The result can therefore differ from adding the rounded
                // component fields: a single row with IGST 0.6 and CGST 0.6 shows IGST 1 and CGST
                // 1 but TotalTax 1, because 1.2 rounds to 1.
                gstr1_total.TotalTax = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.OriginalMonth != null
                                                                                        || x.OriginalSTIN != null
                                                                                        || x.STIN != null
                                                                                        || x.POS != null
                                                                                        || x.SupplyType != null
                                                                                        || x.TaxableValue != null)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }
            else
            {
                // As in the other branch, supplier count is not derived and stays "NA".
                gstr1_total.NoOfSupplier = "NA";
                // The ActionFlag test is ordinal and case-sensitive, so only exactly "R" or "D" is
                // dropped; a null flag, a lowercase letter or any other value is kept. The
                // six-field test sits in parentheses so the flag check guards every alternative,
                // not only the first. The distinct key and the null short-circuit then work as in
                // the other branch.
                gstr1_total.NoOfRecords = gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" &&
                                                                             x.ActionFlag != "D" &&
                                                                             (x.OriginalMonth != null
                                                                              || x.OriginalSTIN != null
                                                                              || x.STIN != null
                                                                              || x.POS != null
                                                                              || x.SupplyType != null
                                                                              || x.TaxableValue != null)).Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();

                // Invoice value is not summed in this branch either.
                gstr1_total.TotalInvoiceNoteVoucherValue = "NA";
                // Identical to the other branch's taxable total except that "R" and "D" rows are
                // filtered out first. Rounding and the null-to-0 conversion behave the same way.
                gstr1_total.TotalTaxableValue = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" &&  (x.OriginalMonth != null
                                                                                                                                                     || x.OriginalSTIN != null
                                                                                                                                                     || x.STIN != null
                                                                                                                                                     || x.POS != null
                                                                                                                                                     || x.SupplyType != null
                                                                                                                                                     || x.TaxableValue != null))?.Sum(t => t.TaxableValue))).ToString();

                // IGST over the kept rows. The ?? 0 yields 0 when the return or its list is
                // missing.
                gstr1_total.TotalIGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null
                                                                                                                                            || x.OriginalSTIN != null
                                                                                                                                            || x.STIN != null
                                                                                                                                            || x.POS != null
                                                                                                                                            || x.SupplyType != null
                                                                                                                                            || x.TaxableValue != null))?.Sum(t => t?.IGSTAmt) ?? 0)).ToString();

                // CGST over the same kept rows, with nulls skipped.
                gstr1_total.TotalCGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null
                                                                                                                                            || x.OriginalSTIN != null
                                                                                                                                            || x.STIN != null
                                                                                                                                            || x.POS != null
                                                                                                                                            || x.SupplyType != null
                                                                                                                                            || x.TaxableValue != null))?.Sum(t => t?.CGSTAmt) ?? 0)).ToString();

                // SGST over the same kept rows, with nulls skipped.
                gstr1_total.TotalSGST = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null
                                                                                                                                            || x.OriginalSTIN != null
                                                                                                                                            || x.STIN != null
                                                                                                                                            || x.POS != null
                                                                                                                                            || x.SupplyType != null
                                                                                                                                            || x.TaxableValue != null))?.Sum(t => t?.SGSTAmt) ?? 0)).ToString();

                // Cess over the same kept rows, read from InvCessAmt.
                gstr1_total.TotalCess = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null
                                                                                                                                            || x.OriginalSTIN != null
                                                                                                                                            || x.STIN != null
                                                                                                                                            || x.POS != null
                                                                                                                                            || x.SupplyType != null
                                                                                                                                            || x.TaxableValue != null))?.Sum(t => t?.InvCessAmt) ?? 0)).ToString();

                // Per-row tax total over the kept rows. As above, it is rounded once after
                // summing, so it need not equal the sum of the four rounded fields.
                gstr1_total.TotalTax = (Convert.ToInt64(gstr1?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null
                                                                                                                                            || x.OriginalSTIN != null
                                                                                                                                            || x.STIN != null
                                                                                                                                            || x.POS != null
                                                                                                                                            || x.SupplyType != null
                                                                                                                                            || x.TaxableValue != null))?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();
            }
            // The panel is always fully populated before return: each field is a string, "NA", or
            // null for ViewMode and NoOfRecords when the data is absent.
            return gstr1_total;
        }
    }
}
