/*
 * Builds the ECOM - B2CA summary panel for a Gstr1 return by filtering its EcomB2caDetail rows and
 * turning the count and totals into strings. A flag decides whether rows marked R or D stay in.
 * Apart from that, both branches use the same row filter, and each statistic repeats it in its own
 * query, so a change to the filter must be made on every line of both branches.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        public static GSTRSummaryPanelModel GetEcomB2caDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            // A null return or a null detail list raises no error. Each query short-circuits, so
            // NoOfRecords is left null, while Convert.ToInt64 reads the null totals as 0 and they
            // become "0".
            GSTRSummaryPanelModel model = new GSTRSummaryPanelModel();
            model.SectionTitle = "ECOM - B2CA";
            model.ViewMode = gstr1A?.ViewMode;

            // A row counts only if at least one of the six listed fields is set. Rate is not among
            // them, so a row that holds only a rate is dropped.
            if (IncludeRejectedDeletedRecord)
            {
                // The supplier count and the invoice value are not computed for this section, and
                // both branches leave them as the text NA.
                model.NoOfSupplier = "NA";
                // Rows that match in STIN, POS, SupplyType, Rate and TaxableValue count once, even
                // if their original month or original STIN differ; two such rows give 1, not 2.
                model.NoOfRecords = gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)
                    .Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue })
                    .Distinct()
                    .Count().ToString();
                model.TotalInvoiceNoteVoucherValue = "NA";
                // Fractions are rounded to the nearest whole number, with ties going to the even
                // one, rather than cut off: 1234.5 gives 1234 and 1235.5 gives 1236. A null
                // taxable value adds nothing.
                model.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Tax is added up per row before rounding, so it need not equal the sum of the
                // four rounded totals. A single row with IGST 0.6 and CGST 0.6 gives IGST and CGST
                // totals of 1 each, but a total tax of 1.
                model.TotalTax = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN !=  null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0)+ (t?.CGSTAmt ?? 0)+ (t?.SGSTAmt ?? 0)+ (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                model.NoOfSupplier = "NA";
                // Only the exact uppercase flags R and D are left out. A null flag or any other
                // value, including a lowercase r, keeps the row.
                model.NoOfRecords = gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null))
                    .Select(x => new { x.STIN, x.POS, x.SupplyType, x.Rate, x.TaxableValue })
                    .Distinct()
                    .Count().ToString();
                model.TotalInvoiceNoteVoucherValue = "NA";
                model.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                model.TotalIGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                model.TotalCGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                model.TotalSGST = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                model.TotalCess = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                model.TotalTax = Convert.ToInt64(gstr1A?.EcomB2caDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.OriginalSTIN != null || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            return model;
        }
    }
}
