/*
 * Builds the summary panel for the GSTR-1 e-commerce URP2B section from the detail rows held on
 * the given Gstr1. A row counts only if at least one of RTIN, SupplierInvoiceVal, InvNo or
 * InvoiceType is non-null. IncludeRejectedDeletedRecord picks between two branches that set the
 * same fields. In the second branch, rows flagged "R" or "D" are also left out. All counts and
 * totals are stored as strings, and amounts are converted to whole numbers with Convert.ToInt64.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
#region Custom
using EvviTo.API;
#endregion

namespace EvviTo.Core
{
   public static partial class GSTR1Tools
    {

        #region ECOM - URPToB DETAIL
        /// <summary>
        /// Get Ecom URP To B Detail Summary Panel Model
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToBDetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            #region local variable
            GSTRSummaryPanelModel ecomUrpToBDetailPanelModel = new GSTRSummaryPanelModel();
            #endregion

            #region ECOM - URPToB
            // The title and view mode are set before the branch, so both branches share them. When
            // gstr1 is null, ViewMode is null.
            ecomUrpToBDetailPanelModel.SectionTitle = "ECOM - URP2B";
            ecomUrpToBDetailPanelModel.ViewMode = gstr1?.ViewMode;
            // Each statement in a branch repeats the same row filter, so a change to the filter
            // must be made in every line of that branch.
            if (IncludeRejectedDeletedRecord)
            {
                // Counts distinct RTIN values, and null RTIN counts as one value. For example,
                // rows with RTINs A, A and null give "2". When gstr1 or its list is null, the
                // whole chain yields a null string rather than "0".
                ecomUrpToBDetailPanelModel.NoOfSupplier = gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => x.RTIN).Distinct().Count().ToString();
                // Anonymous types compare by value, so rows that agree on all six fields collapse
                // into one record. For example, one invoice split across two tax-rate rows counts
                // as 1.
                ecomUrpToBDetailPanelModel.NoOfRecords = gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // Invoice value is summed over the deduplicated invoices rather than over rows. An
                // invoice worth 1000 that spans two rate rows adds 1000, not 2000. A null list
                // makes the chain null, and Convert.ToInt64 turns that null into 0.
                ecomUrpToBDetailPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                // Taxable value belongs to each row, so it is summed over every matching row
                // without deduplication.
                ecomUrpToBDetailPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t.TaxableValue)).ToString();
                // A missing tax amount adds 0 instead of making the total null.
                ecomUrpToBDetailPanelModel.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // The total is summed per row before a single conversion. Where amounts have
                // fractions, it can differ from adding the four converted totals above. For
                // example, two 0.5 IGST amounts convert to 0 on their own, but their sum of 1.0
                // gives 1.
                ecomUrpToBDetailPanelModel.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // The filter drops rows whose ActionFlag is exactly "R" or "D", and the comparison
                // is case-sensitive. Rows with a null or any other flag are kept, but they still
                // need one of the four identifying fields.
                ecomUrpToBDetailPanelModel.NoOfSupplier = gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => x.RTIN).Distinct().Count().ToString();
                ecomUrpToBDetailPanelModel.NoOfRecords = gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Count().ToString();
                // This uses the same six-field deduplication as the record count, so each invoice
                // value is added once.
                ecomUrpToBDetailPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Select(x => new { x.RTIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType }).Distinct().Sum(t => t.SupplierInvoiceVal)).ToString();
                ecomUrpToBDetailPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t.TaxableValue)).ToString();
                ecomUrpToBDetailPanelModel.TotalIGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalCGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalSGST = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                ecomUrpToBDetailPanelModel.TotalCess = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                // This matches the first branch's tax total, but only over rows that are not
                // rejected or deleted.
                ecomUrpToBDetailPanelModel.TotalTax = Convert.ToInt64(gstr1?.EcomUrpToBDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.SupplierInvoiceVal != null || x.InvNo != null || x.InvoiceType != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            #endregion

            // The model is returned even when gstr1 is null. In that case its counts are null and
            // its totals are "0".
            return ecomUrpToBDetailPanelModel;
        }
        #endregion
    }
}
