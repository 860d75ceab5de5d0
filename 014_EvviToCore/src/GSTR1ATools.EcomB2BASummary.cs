/*
 * Builds the summary panel shown for the "ECOM - B2BA" section from the rows in gstr1A's
 * EcomB2baDetail list. The single method drops rows whose six identifying fields are all null.
 * Unless asked to keep them, it also drops rows flagged "R" or "D". It then fills the panel's
 * counts and totals as strings. Counts and invoice value are worked out over deduplicated keys,
 * while taxable value and taxes are summed row by row. Each property re-runs its own query over
 * the list, so no intermediate state is shared between them.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// When gstr1A or its EcomB2baDetail is null, the null-conditional chain skips everything
        /// after it. NoOfSupplier and NoOfRecords then come out null, because Count().ToString()
        /// never runs. Every total comes out "0", because the nullable result reaches
        /// Convert.ToInt64(object), which returns 0 for null. An empty list gives "0" for counts
        /// and totals alike.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomB2baDetailSummary(
                    Gstr1 gstr1A,
                    bool IncludeRejectedDeletedRecord = false)
        {
            var panelModel = new GSTRSummaryPanelModel();
            panelModel.SectionTitle = "ECOM - B2BA";
            // ViewMode is copied through unchanged and is null when gstr1A is null.
            panelModel.ViewMode = gstr1A?.ViewMode;
            // Both branches compute the same nine values with the same projections and sums; they
            // differ only in the row filter, so any change to a key or a sum has to be made in
            // both.
            if (IncludeRejectedDeletedRecord)
            {
                // A row qualifies when at least one of OriginalInvNo, RTIN, STIN,
                // SupplierInvoiceVal, InvNo or InvoiceType is set, so fully blank rows are
                // ignored. Suppliers are distinct RTIN values, and null counts as one value of its
                // own: RTINs A, A, B and null give "3".
                panelModel.NoOfSupplier = gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                       || x.RTIN != null
                                                       || x.STIN != null
                                                       || x.SupplierInvoiceVal != null
                                                       || x.InvNo != null
                                                       || x.InvoiceType != null)
                                    .Select(x => new
                                    {
                                        x.RTIN
                                    })
                                    .Distinct().Count().ToString();

                // A record is a distinct combination of seven invoice-level fields, so several
                // rows repeating the same invoice header collapse into one. For example, three
                // rows sharing RTIN, STIN, InvNo, InvoiceDate, SupplierInvoiceVal, POS and
                // InvoiceType count as 1. A difference in any one of those fields makes a separate
                // record.
                panelModel.NoOfRecords = gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Select(x => new
                                    {
                                        x.RTIN,
                                        x.STIN,
                                        x.InvNo,
                                        x.InvoiceDate,
                                        x.SupplierInvoiceVal,
                                        x.POS,
                                        x.InvoiceType
                                    })
                                    .Distinct().Count().ToString();

                // Deduplicating before the sum counts each invoice's value once even when the
                // invoice spans several rows. Two rows of one invoice worth 1000 add 1000, not
                // 2000. Convert.ToInt64 then rounds the total to a whole number, so 1234.6 is
                // shown as "1235".
                panelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Select(x => new
                                    {
                                        x.RTIN,
                                        x.STIN,
                                        x.InvNo,
                                        x.InvoiceDate,
                                        x.SupplierInvoiceVal,
                                        x.POS,
                                        x.InvoiceType
                                    })
                                    .Distinct()
                                    .Sum(t => t.SupplierInvoiceVal)).ToString();

                // Unlike the invoice value, taxable value is summed over every qualifying row with
                // no deduplication, because each row carries its own share. Rows of 600 and 400
                // under one invoice give 1000.
                panelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => t.TaxableValue)).ToString();

                // A row with no IGST amount adds zero instead of making the sum null. The same
                // per-row, undeduplicated summing applies to the CGST, SGST and cess totals below.
                panelModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => t?.IGSTAmt ?? 0)).ToString();

                panelModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => t?.CGSTAmt ?? 0)).ToString();

                panelModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => t?.SGSTAmt ?? 0)).ToString();

                panelModel.TotalCess = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // Tax is added per row and rounded once at the end, so it can differ from the sum
                // of the four rounded totals above. For example, IGST 10.4 and cess 0.4 show as 10
                // and 0, but TotalTax is 10.8, which rounds to 11.
                panelModel.TotalTax = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.OriginalInvNo != null
                                                        || x.RTIN != null
                                                        || x.STIN != null
                                                        || x.SupplierInvoiceVal != null
                                                        || x.InvNo != null
                                                        || x.InvoiceType != null)
                                    .Sum(t => (t?.IGSTAmt ?? 0)
                                    + (t?.CGSTAmt ?? 0)
                                    + (t?.SGSTAmt ?? 0)
                                    + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // Same qualifying test as the other branch, with rows whose ActionFlag is exactly
                // "R" or "D" excluded first. The comparison is ordinal and case-sensitive, so a
                // null or lowercase flag keeps the row. The RTIN-based supplier count then works
                // as before, null RTIN included.
                panelModel.NoOfSupplier = gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                  && (x.OriginalInvNo != null
                                                                   || x.RTIN != null
                                                                   || x.STIN != null
                                                                   || x.SupplierInvoiceVal != null
                                                                   || x.InvNo != null
                                                                   || x.InvoiceType != null))
                                          .Select(x => new
                                          {
                                              x.RTIN
                                          })
                                          .Distinct().Count().ToString();

                // Counts distinct seven-field invoice tuples among the rows that survive the flag
                // filter. A flagged row's duplicate that is not flagged still counts once.
                panelModel.NoOfRecords = gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Select(x => new
                                          {
                                              x.RTIN,
                                              x.STIN,
                                              x.InvNo,
                                              x.InvoiceDate,
                                              x.SupplierInvoiceVal,
                                              x.POS,
                                              x.InvoiceType
                                          })
                                          .Distinct().Count().ToString();

                // Invoice value is again summed over distinct tuples after the flag filter, so an
                // invoice whose every row is flagged "R" or "D" adds nothing.
                panelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Select(x => new
                                          {
                                              x.RTIN,
                                              x.STIN,
                                              x.InvNo,
                                              x.InvoiceDate,
                                              x.SupplierInvoiceVal,
                                              x.POS,
                                              x.InvoiceType
                                          })
                                          .Distinct()
                                          .Sum(t => t.SupplierInvoiceVal)).ToString();

                // Summed per row like the other branch, but only over rows left after excluding
                // the "R" and "D" flags.
                panelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => t.TaxableValue)).ToString();

                // Missing IGST amounts count as zero; each unflagged qualifying row contributes
                // its own amount.
                panelModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => t?.IGSTAmt ?? 0)).ToString();

                // CGST follows the same per-row rule over unflagged qualifying rows.
                panelModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => t?.CGSTAmt ?? 0)).ToString();

                // SGST follows the same per-row rule over unflagged qualifying rows.
                panelModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" 
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => t?.SGSTAmt ?? 0)).ToString();

                // Cess is taken from InvCessAmt with the same per-row rule, counting a missing
                // value as zero.
                panelModel.TotalCess = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // Per-row sum of the four amounts, rounded once, so the same rounding gap against
                // the separate totals can appear here as in the other branch.
                panelModel.TotalTax = Convert.ToInt64(gstr1A?.EcomB2baDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D"
                                                                 && (x.OriginalInvNo != null
                                                                  || x.RTIN != null
                                                                  || x.STIN != null
                                                                  || x.SupplierInvoiceVal != null
                                                                  || x.InvNo != null
                                                                  || x.InvoiceType != null))
                                          .Sum(t => (t?.IGSTAmt ?? 0)
                                          + (t?.CGSTAmt ?? 0)
                                          + (t?.SGSTAmt ?? 0)
                                          + (t?.InvCessAmt ?? 0))).ToString();
            }
            // A new panel is always returned, never null, even when the input is null or empty.
            return panelModel;
        }
    }
}
