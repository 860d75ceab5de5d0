/*
 * Builds the B2B section of an IMS supplier summary panel from the supplier B2B invoice rows. A
 * row counts only if it has at least one of CTIN, InvoiceValue or InvoiceNum. Counts are taken
 * over distinct invoice keys, while tax and taxable amounts are summed over every counted row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        #region IMSSUPModal

        /// <summary>
        /// If Ims or its SupB2BInvs is null, NoOfSupplier and NoOfRecords come out null, the action
        /// counts come out 0, and every total is "0", because Convert.ToInt64 turns a null into 0.
        /// </summary>
        public static ImsSupplierSummaryPanelModel GetB2bSummary(IMSSUPModel Ims)
        {
            // Invoice value is summed once per distinct invoice, but taxable value and tax are
            // summed per row. For example, one invoice worth 1000 that is split into rows with
            // taxable values 400 and 600 gives an invoice total of 1000 and a taxable total of
            // 1000. Totals are rounded to whole numbers, with halves going to the even number.
            // NoActionCount covers "N", null and empty actions, and other action codes fall into
            // no bucket.
            var defaultSection = new ImsSupplierSummaryPanelModel
            {
                SectionTitle = "B2B",
                ViewMode = "",

                NoOfSupplier = Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count().ToString(),

                NoOfRecords = Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString(),

                AcceptedCount = Ims?.SupB2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "A").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct()?.Count() ?? 0,
                RejectedCount = Ims?.SupB2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "R").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct()?.Count() ?? 0,
                PendingCount = Ims?.SupB2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "P").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct()?.Count() ?? 0,
                NoActionCount = Ims?.SupB2BInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction))).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct()?.Count() ?? 0,

                TotalInvoiceNoteVoucherValue = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct()?.Sum(t => t.InvoiceValue)).ToString(),
                TotalTaxableValue = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)).ToString(),

                TotalIGST = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0D)).ToString(),
                TotalCGST = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0D)).ToString(),
                TotalSGST = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0D)).ToString(),
                TotalCess = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0D)).ToString(),
                TotalTax = Convert.ToInt64(Ims?.SupB2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0D) + (t?.CGSTAmt ?? 0D) + (t?.SGSTAmt ?? 0D) + (t?.InvCessAmt ?? 0D))).ToString(),

            };

            // The panel is built anew on each call, and ViewMode is left empty.
            return defaultSection;
        }
        #endregion
    }
}
