/*
 * Builds the summary panel for the ECOMA - B2BA supplier rows of an IMS model, with supplier and
 * record counts, action counts, and value and tax totals. Every figure uses the same filter: a row
 * is kept only if at least one of OriginalInvoiceNum, RTIN, STIN, InvoiceValue, InvoiceNum or
 * InvoiceType is non-null. Counts and the invoice value total use distinct seven-field keys, so
 * duplicate rows collapse to one. The taxable and tax totals add up every kept row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// When Ims or its list is null, NoOfSupplier and NoOfRecords come back as null strings,
        /// the action counts as 0, and each total as "0", because Convert.ToInt64 turns a null
        /// object into 0.
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetEcomB2baDetailSummary(IMSSUPModel Ims)
        {
            ImsSupplierSummaryPanelModel _ims = new ImsSupplierSummaryPanelModel()
            {
                SectionTitle = "ECOMA - B2BA",
                ViewMode = ""
            };

            // A null RTIN counts as one more distinct supplier. For example, RTINs A, A, B and
            // null give 3.
            _ims.NoOfSupplier = Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)
                                            ?.Select(x => x.RTIN)
                                            ?.Distinct().Count().ToString();

            // Anonymous types compare by value, so rows that match on all seven fields count once.
            // OriginalInvoiceNum is not part of the key, so rows that differ only there also
            // merge.
            _ims.NoOfRecords = Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)
                                            ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                            ?.Distinct().Count().ToString();

            // The action code comparison is exact and case-sensitive, so "a" is not counted as
            // accepted.
            _ims.AcceptedCount = Ims?.SupEcomaB2BA?.Where(x => (x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "A")
                                                    ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                                    ?.Distinct()?.Count() ?? 0;

            _ims.RejectedCount = Ims?.SupEcomaB2BA?.Where(x => (x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "R")
                                                    ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                                    ?.Distinct()?.Count() ?? 0;

            _ims.PendingCount = Ims?.SupEcomaB2BA?.Where(x => (x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null) && x.ImsAction == "P")
                                                    ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                                    ?.Distinct()?.Count() ?? 0;

            // Codes other than A, R, P, N, null or empty fall in none of the four counts. A key
            // seen with two codes falls in both. So the four counts need not add up to
            // NoOfRecords.
            _ims.NoActionCount = Ims?.SupEcomaB2BA?.Where(x => (x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null) && (x.ImsAction == "N" || String.IsNullOrEmpty(x.ImsAction)))
                                                    ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                                    ?.Distinct()?.Count() ?? 0;

            // This is summed over distinct keys, so a duplicated invoice adds its value once. The
            // totals below instead add every kept row.
            _ims.TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)
                                                    ?.Select(x => new { x.RTIN, x.STIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType })
                                                    ?.Distinct()?.Sum(t => t.InvoiceValue)).ToString();

            _ims.TotalTaxableValue = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t.TaxableValue)).ToString();

            // A null amount adds 0 instead of making the sum null.
            _ims.TotalIGST = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString();

            _ims.TotalCGST = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.CGSTAmt ?? 0)).ToString();

            _ims.TotalSGST = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.SGSTAmt ?? 0)).ToString();

            _ims.TotalCess = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString();

            // The four amounts are added per row and converted once. If amounts carry fractions,
            // this total can differ from the sum of the four converted totals above. For example,
            // 0.4 IGST and 0.4 CGST convert to 0 each, but 0.8 converts to 1.
            _ims.TotalTax = Convert.ToInt64(Ims?.SupEcomaB2BA?.Where(x => x.OriginalInvoiceNum != null || x.RTIN != null || x.STIN != null || x.InvoiceValue != null || x.InvoiceNum != null || x.InvoiceType != null)
                                                ?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            return _ims;
        }
    }
}
