/*
 * Builds the ECOM URP2B supplier summary panel from an IMS model by running LINQ queries over its
 * SupEcomURP2B rows. Each query first keeps only rows where at least one of RTIN, InvoiceValue,
 * InvoiceNum or InvoiceType is set. It then counts distinct values or sums amounts. Counts and the
 * invoice value total deduplicate on a six-field invoice key, while the taxable and tax totals add
 * every kept row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        #region Supplier SummView
        /// <summary>
        /// Ims or its row list may be null; the two string counts then come out null, the four
        /// integer counts 0, and every total "0".
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetEcomUrpToBDetailSummary(IMSSUPModel Ims)
        {
            ImsSupplierSummaryPanelModel imsSupplier = new ImsSupplierSummaryPanelModel { SectionTitle = "ECOM - URP2B", ViewMode = "" };
            // Counts distinct RTIN values among kept rows, so several invoices from one supplier
            // add one. A row kept for another field but with a null RTIN adds null as one more
            // distinct value.
            imsSupplier.NoOfSupplier = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null))
                                .Select(x => x.RTIN)
                                .Distinct().Count().ToString();
            // Anonymous types compare by value on all six properties, so rows repeating the same
            // RTIN, number, date, value, place of supply and type count once, even if they differ
            // in tax amounts.
            imsSupplier.NoOfRecords = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null))
                                .Select(x => new
                                {
                                    x.RTIN,
                                    x.InvoiceNum,
                                    x.InvoiceDate,
                                    x.InvoiceValue,
                                    x.POS,
                                    x.InvoiceType
                                })
                                .Distinct().Count().ToString(); ;

            // Uses the same key as NoOfRecords, limited to ImsAction "A", and ?? 0 turns a missing
            // row list into zero. The rejected and pending counts below follow this pattern with
            // "R" and "P".
            imsSupplier.AcceptedCount = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null) && x.ImsAction == "A")
                               .Select(x => new
                               {
                                   x.RTIN,
                                   x.InvoiceNum,
                                   x.InvoiceDate,
                                   x.InvoiceValue,
                                   x.POS,
                                   x.InvoiceType
                               })
                               .Distinct().Count() ?? 0;

            imsSupplier.RejectedCount = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null) && x.ImsAction == "R")
                               .Select(x => new
                               {
                                   x.RTIN,
                                   x.InvoiceNum,
                                   x.InvoiceDate,
                                   x.InvoiceValue,
                                   x.POS,
                                   x.InvoiceType
                               })
                               .Distinct().Count() ?? 0;

            imsSupplier.PendingCount = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null |x.InvoiceType != null) && x.ImsAction == "P")
                               .Select(x => new
                               {
                                   x.RTIN,
                                   x.InvoiceNum,
                                   x.InvoiceDate,
                                   x.InvoiceValue,
                                   x.POS,
                                   x.InvoiceType
                               })
                               .Distinct().Count() ?? 0;

            // A null or empty ImsAction counts as no action together with "N". Any other code is
            // counted in NoOfRecords but in none of the four action counts.
            imsSupplier.NoActionCount = Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null) && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction)))
                               .Select(x => new
                               {
                                   x.RTIN,
                                   x.InvoiceNum,
                                   x.InvoiceDate,
                                   x.InvoiceValue,
                                   x.POS,
                                   x.InvoiceType
                               })
                               .Distinct().Count() ?? 0;

            // Sums InvoiceValue over the deduplicated keys, skipping nulls, so a repeated invoice
            // adds its value once. Convert.ToInt64 turns a null result into 0 and rounds to the
            // nearest whole number with halves going to the even neighbour: 2.5 becomes 2 and 3.5
            // becomes 4.
            imsSupplier.TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null || x.InvoiceValue != null ||
                           x.InvoiceNum != null | x.InvoiceType != null))
                               .Select(x => new
                               {
                                   x.RTIN,
                                   x.InvoiceNum,
                                   x.InvoiceDate,
                                   x.InvoiceValue,
                                   x.POS,
                                   x.InvoiceType
                               })
                               .Distinct().Sum(t => t.InvoiceValue)).ToString(); ;
            // Unlike the invoice value total, the taxable and tax totals add every kept row
            // without deduplication, so a repeated row counts twice.
            imsSupplier.TotalTaxableValue = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null))
                        .Sum(t => t.TaxableValue)).ToString();
            imsSupplier.TotalIGST = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                               x.InvoiceValue != null || x.InvoiceNum != null | x.InvoiceType != null))
                            .Sum(t => t?.IGSTAmt ?? 0)).ToString();
            imsSupplier.TotalCGST = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                               x.InvoiceValue != null || x.InvoiceNum != null | x.InvoiceType != null))
                            .Sum(t => t?.CGSTAmt ?? 0)).ToString();
            imsSupplier.TotalSGST = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                               x.InvoiceValue != null || x.InvoiceNum != null | x.InvoiceType != null))
                            .Sum(t => t?.SGSTAmt ?? 0)).ToString();
            imsSupplier.TotalCess = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                               x.InvoiceValue != null || x.InvoiceNum != null | x.InvoiceType != null))
                            .Sum(t => t?.InvCessAmt ?? 0)).ToString();
            // Adds the four amounts per row and rounds once at the end, so it can differ from the
            // sum of the rounded totals above. IGST 0.5 on one row and CGST 0.5 on another give
            // TotalIGST "0" and TotalCGST "0" but TotalTax "1".
            imsSupplier.TotalTax = Convert.ToInt64(Ims?.SupEcomURP2B?.Where(x => (x.RTIN != null ||
                               x.InvoiceValue != null || x.InvoiceNum != null | x.InvoiceType != null))
                            .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) +
                                                   (t?.InvCessAmt ?? 0))).ToString();
            return imsSupplier;
        }
        #endregion
    }
}
