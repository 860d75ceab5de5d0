/*
 * Builds the Export summary panel for a GSTR-1 return from its export invoice rows, as display
 * strings. A row counts only if at least one of export type, invoice number, rate or invoice value
 * is set. The flag picks whether rows flagged "R" or "D" are also counted. The record count and
 * invoice value total count each distinct invoice once, while the taxable and IGST totals add up
 * every row.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// A null return or null Export list gives a null NoOfRecords and "0" for every numeric
        /// total, because the null-conditional chain yields null and Convert.ToInt64 turns a null
        /// object into 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetExpSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel gSTRSummaryPanelModel = new GSTRSummaryPanelModel();
            gSTRSummaryPanelModel.SectionTitle = "Export";
            gSTRSummaryPanelModel.ViewMode = ((gstr1 != null) ? gstr1.ViewMode : null);
            // When true, every non-blank row counts whatever its ActionFlag.
            if (IncludeRejectedDeletedRecord)
            {
                gSTRSummaryPanelModel.NoOfSupplier = "NA";
                // Anonymous types compare by value, so Distinct merges rows that share type,
                // number, date and value. For example, one invoice of 1000 split over two rate
                // rows counts as 1 record.
                gSTRSummaryPanelModel.NoOfRecords = ((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Select((Gstr1.ExportInv x) => new
                    {
                        ExportType = x.ExportType,
                        InvoiceNo = x.InvoiceNo,
                        InvoiceDate = x.InvoiceDate,
                        InvoiceValue = x.InvoiceValue
                    }).Distinct().Count().ToString();
                // Same dedup as the count, so that invoice adds 1000 once, not 2000. Rows with a
                // null InvoiceValue add nothing to the nullable Sum.
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Select((Gstr1.ExportInv x) => new
                {
                    ExportType = x.ExportType,
                    InvoiceNo = x.InvoiceNo,
                    InvoiceDate = x.InvoiceDate,
                    InvoiceValue = x.InvoiceValue
                }).Distinct().Sum((t) => t.InvoiceValue)).ToString();
                // Summed per row without dedup, so split rate rows each add their own taxable
                // value. Convert.ToInt64 rounds to the nearest whole number, with halves going to
                // even, so 1234.5 becomes 1234.
                gSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInv t) => t.TaxableValue)).ToString();
                // A null IGST amount counts as 0.
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInv t) => t?.IGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCGST = "NA";
                gSTRSummaryPanelModel.TotalSGST = "NA";
                gSTRSummaryPanelModel.TotalCess = "NA";
                // Exports carry IGST only, so total tax repeats the IGST sum.
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInv t) => t?.IGSTAmt ?? 0.0)).ToString();
            }
            else
            {
                gSTRSummaryPanelModel.NoOfSupplier = "NA";
                // String != is an exact, case-sensitive match, so a lowercase "r" or a null
                // ActionFlag still counts.
                gSTRSummaryPanelModel.NoOfRecords = ((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Select((Gstr1.ExportInv x) => new
                    {
                        ExportType = x.ExportType,
                        InvoiceNo = x.InvoiceNo,
                        InvoiceDate = x.InvoiceDate,
                        InvoiceValue = x.InvoiceValue
                    }).Distinct().Count().ToString();
                // Same filtered dedup as the count above, so each kept invoice value adds once.
                gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Select((Gstr1.ExportInv x) => new
                {
                    ExportType = x.ExportType,
                    InvoiceNo = x.InvoiceNo,
                    InvoiceDate = x.InvoiceDate,
                    InvoiceValue = x.InvoiceValue
                }).Distinct().Sum((t) => t.InvoiceValue)).ToString();
                // Rows sharing an invoice each add their taxable value here, unlike the invoice
                // total.
                gSTRSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInv t) => t.TaxableValue)).ToString();
                gSTRSummaryPanelModel.TotalIGST = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInv t) => t?.IGSTAmt ?? 0.0)).ToString();
                gSTRSummaryPanelModel.TotalCGST = "NA";
                gSTRSummaryPanelModel.TotalSGST = "NA";
                gSTRSummaryPanelModel.TotalCess = "NA";
                // Matches TotalIGST, as in the other branch.
                gSTRSummaryPanelModel.TotalTax = Convert.ToInt64(((gstr1 != null) ? gstr1.Export : null)?.Where((Gstr1.ExportInv x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInv t) => t?.IGSTAmt ?? 0.0)).ToString();
            }
            return gSTRSummaryPanelModel;
        }
    }
}
