/*
 * Builds the B2BA summary panel for a supplier model from its SupB2BAInvs rows. Each figure first
 * keeps only rows with a CTIN, an invoice value or an invoice number. Counts are taken over
 * distinct invoice tuples, so duplicate rows count once, while tax totals add up every kept row.
 * If the model or the list is null, the record and supplier counts become empty strings, the
 * action counts 0, and the totals "0".
 */
using System;
using System.Linq;
using EvviTo.Core;
using EvviTo.API;


namespace EvviTo.Core
{
    public static partial class IMSTool
    {
       
       
        public static ImsSupplierSummaryPanelModel GetB2baSummary(IMSSUPModel Ims)
        {
            ImsSupplierSummaryPanelModel panelModel = new ImsSupplierSummaryPanelModel();
            panelModel.SectionTitle = "B2BA";
            panelModel.ViewMode = "";

            // A null CTIN on kept rows still counts as one supplier, because Distinct keeps null
            // as a value.
            panelModel.NoOfSupplier = (Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count()).ToString();
            // The anonymous type compares by value, so two rows with the same CTIN, number, date,
            // value and POS count as one record.
            panelModel.NoOfRecords = (Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).ToList().Distinct().Count()).ToString();
            panelModel.AcceptedCount = Ims?.SupB2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "A").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).ToList().Distinct().Count() ?? 0;
            panelModel.RejectedCount = Ims?.SupB2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "R").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).ToList().Distinct().Count() ?? 0;
            panelModel.PendingCount = Ims?.SupB2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && x.ImsAction == "P").Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).ToList().Distinct().Count() ?? 0;
            // An action that is null or empty counts as no action, the same as "N".
            panelModel.NoActionCount = Ims?.SupB2BAInvs?.Where(x => (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null) && (x.ImsAction == "N" || string.IsNullOrEmpty(x.ImsAction))).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).ToList().Distinct().Count() ?? 0;

            // Dedupes on a different tuple (type included, POS left out), so an invoice value
            // spread over several rows is added once. Convert.ToInt64 rounds to even: 10.5 becomes
            // 10 and 11.5 becomes 12.
            panelModel.TotalInvoiceNoteVoucherValue = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue))).ToString();
            // Taxable value is summed over every kept row, with no deduping.
            panelModel.TotalTaxableValue = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue))).ToString();
            panelModel.TotalIGST = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0))).ToString();
            panelModel.TotalCGST = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0))).ToString();
            panelModel.TotalSGST = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0))).ToString();
            panelModel.TotalCess = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0))).ToString();
            // Adds the four taxes per row, treating a null part as 0. The sum is rounded once, so
            // it can differ from the sum of the four rounded totals above.
            panelModel.TotalTax = (Convert.ToInt64(Ims?.SupB2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0)))).ToString();

            return panelModel;

        }

    }
}
