/*
 * Builds the figures shown in the supplier summary panel for the e-commerce B2B rows of an IMS
 * supplier model. Every figure first keeps only rows that have at least one of RTIN, STIN,
 * InvoiceValue, InvoiceNum or InvoiceType set, so fully blank rows never count. Record counts and
 * the invoice value total then collapse rows that share the same seven invoice fields, while the
 * taxable and tax totals add every kept row. Amounts are rounded to whole numbers and, except for
 * the action counts, returned as strings.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        #region E-Com(B2B) Summary

        /// <summary>
        /// Returns a summary model for the E-Commerce B2B section of the supplier data.
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetEcomB2bDetailSummary(IMSSUPModel Ims)
        {
            var summary = new ImsSupplierSummaryPanelModel
            {
                SectionTitle = "ECOM - B2B",
                ViewMode = "",
                NoOfSupplier = Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null
                        || x.InvoiceType != null)
                    .Select(x => x.RTIN)
                    .Distinct()
                    .Count()
                    .ToString(),

                NoOfRecords = Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null
                        || x.InvoiceType != null)
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Count()
                    .ToString(),

                AcceptedCount = Ims?.SupEcomB2B?
                    .Where(x => (x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue || x.InvoiceNum != null || x.InvoiceType != null)
                        && x.ImsAction == "A")
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Count() ?? 0,

                RejectedCount = Ims?.SupEcomB2B?
                    .Where(x => (x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue || x.InvoiceNum != null || x.InvoiceType != null)
                        && x.ImsAction == "R")
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Count() ?? 0,

                PendingCount = Ims?.SupEcomB2B?
                    .Where(x => (x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue || x.InvoiceNum != null || x.InvoiceType != null)
                        && x.ImsAction == "P")
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Count() ?? 0,

                NoActionCount = Ims?.SupEcomB2B?
                    .Where(x => (x.RTIN != null || x.STIN != null
                        || x.InvoiceValue.HasValue || x.InvoiceNum != null || x.InvoiceType != null)
                        && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction)))
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Count() ?? 0,

                TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType, x.POS })
                    .Distinct()
                    .Sum(t => t.InvoiceValue)).ToString(),

                TotalTaxableValue = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => t.TaxableValue)).ToString(),

                TotalIGST = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => t?.IGSTAmt ?? 0)).ToString(),

                TotalCGST = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => t?.CGSTAmt ?? 0)).ToString(),

                TotalSGST = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => t?.SGSTAmt ?? 0)).ToString(),

                TotalCess = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => t?.InvCessAmt ?? 0)).ToString(),

                TotalTax = Convert.ToInt64(Ims?.SupEcomB2B?
                    .Where(x => x.RTIN != null || x.STIN != null || x.InvoiceValue.HasValue
                        || x.InvoiceNum != null || x.InvoiceType != null)
                    .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString(),
            };

            // A new model is built on every call, and no state is shared between calls.
            return summary;
        }

        #endregion
    }
}
