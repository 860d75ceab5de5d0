/*
 * Builds the "ECOM - B2B" summary panel from the EcomB2bDetail rows of a Gstr1 object, turning
 * counts and rounded totals into strings. Each figure reruns the same row filter over the
 * collection. A row counts only if at least one of RTIN, STIN, SupplierInvoiceVal, InvNo or
 * InvoiceType is set, and by default rows flagged "R" or "D" are also dropped. Invoice-level
 * figures are taken over distinct header tuples, while taxable value and tax amounts add up every
 * matching row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// IncludeRejectedDeletedRecord picks the branch: true keeps rows whatever their
        /// ActionFlag, while false, the default, skips ActionFlag "R" and "D". Both branches work
        /// out the same nine figures in the same way.
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomB2bDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            gSTRSummaryPanelModel.SectionTitle = "ECOM - B2B";
            // ViewMode is null when gstr1A is null.
            gSTRSummaryPanelModel.ViewMode = gstr1A?.ViewMode;
            if (IncludeRejectedDeletedRecord)
            {
                // Distinct over RTIN treats null as one value, so any number of matching rows
                // without an RTIN add exactly one to the supplier count. When gstr1A or its
                // EcomB2bDetail is null, the null-conditional chain stops before ToString, so the
                // count fields stay null rather than "0".
                gSTRSummaryPanelModel.NoOfSupplier = gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Select((Gstr1.DBEcomB2bDetail x) => x.RTIN).Distinct().Count()
                    .ToString();
                // A record is one distinct combination of the seven header fields, so several line
                // rows of the same invoice count once. For example, two rows sharing RTIN, STIN,
                // InvNo, InvoiceDate, SupplierInvoiceVal 1000, POS and InvoiceType give 1.
                gSTRSummaryPanelModel.NoOfRecords = gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Select((Gstr1.DBEcomB2bDetail x) => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType })
                    .Distinct()
                    .Count()
                    .ToString();
                // SupplierInvoiceVal is summed once per distinct header, so the 1000 invoice above
                // adds 1000, not 2000. If the input is null, the null total boxes to a null
                // object, which Convert.ToInt64 turns into 0. Otherwise the value is rounded to
                // the nearest whole number with halves going to even, so 1234.5 gives 1234.
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Select((Gstr1.DBEcomB2bDetail x) => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType })
                    .Distinct()
                    .Sum(t => t.SupplierInvoiceVal)).ToString();
                // Unlike the invoice value, the taxable value and each tax head are summed over
                // every matching row, so rows with taxable 500 and 400 give 900.
                gSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => t.TaxableValue)).ToString();
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => t?.IGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => t?.CGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => t?.SGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => t?.InvCessAmt ?? 0.0)).ToString();
                // Each row's IGST, CGST, SGST and cess are added first, with nulls counted as 0,
                // and the grand total is rounded only once. It can therefore differ from the sum
                // of the four rounded head totals: two heads of 0.4 give 1 here but 0 each above.
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null).Sum((Gstr1.DBEcomB2bDetail t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
            }
            else
            {
                // The ActionFlag test is a case-sensitive string comparison, so a null flag or any
                // value other than exactly "R" or "D" keeps the row. The remaining figures repeat
                // the first branch on this narrower set.
                gSTRSummaryPanelModel.NoOfSupplier = gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Select((Gstr1.DBEcomB2bDetail x) => x.RTIN).Distinct().Count()
                    .ToString();
                gSTRSummaryPanelModel.NoOfRecords = gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Select((Gstr1.DBEcomB2bDetail x) => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType })
                    .Distinct()
                    .Count()
                    .ToString();
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Select((Gstr1.DBEcomB2bDetail x) => new { x.RTIN, x.STIN, x.InvNo, x.InvoiceDate, x.SupplierInvoiceVal, x.POS, x.InvoiceType })
                    .Distinct()
                    .Sum(t => t.SupplierInvoiceVal)).ToString();
                gSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => t.TaxableValue)).ToString();
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => t?.IGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => t?.CGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => t?.SGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCess = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => t?.InvCessAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(gstr1A?.EcomB2bDetail?.Where((Gstr1.DBEcomB2bDetail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal.HasValue || x.InvNo != null || x.InvoiceType != null)).Sum((Gstr1.DBEcomB2bDetail t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
            }
            return gSTRSummaryPanelModel;
        }
    }
}
