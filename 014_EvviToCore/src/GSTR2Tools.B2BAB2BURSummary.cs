using System;
using System.Linq;


namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        /// <summary>
        /// Returns the B2BA Summary Panel Model based on the provided GSTR2 data.
        /// </summary>
        /// <param name="gstr2">The GSTR2 instance containing the B2BA data.</param>
        /// <returns>A GSTRSummaryPanelModel instance representing the B2BA summary panel.</returns>
        public static GSTRSummaryPanelModel GetB2baSummary(Gstr2 gstr2)
        {
            // A row is kept if any of CTIN, InvoiceValue or InvoiceNum is set. NoOfSupplier counts
            // distinct CTINs, so rows with a null CTIN add one supplier between them. NoOfRecords
            // dedups on six fields including POS, but the invoice value dedups on five without
            // POS. For example, two rows with value 1000 that differ only in POS give NoOfRecords
            // 2 and an invoice total of 1000. Anonymous types compare by field values, which makes
            // Distinct work here. The invoice total uses plain ToString(), so 1234.5 prints as
            // "1234.5", while the other totals use "N2", giving "1,234.50" in en-US. Math.Round(x,
            // 2) rounds midpoints to even.
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "B2BA",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).
                        Select(x => x.CTIN).Distinct().Count().ToString(),
                NoOfRecords = gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).
                        Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS, x.InvoiceType }).Distinct().Count().ToString(),
                TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).
                        Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.InvoiceType }).Distinct().Sum(t => t.InvoiceValue)), 2)
                        .ToString(),
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).
                        Sum(t => t.TaxableValue)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)
                        .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2"),
            };
        }

        /// <summary>
        /// Returns the B2BUR Summary Panel Model based on the provided GSTR2 data.
        /// </summary>
        /// <param name="gstr2">The GSTR2 instance containing the B2BUR data.</param>
        /// <returns>A GSTRSummaryPanelModel instance representing the B2BUR summary panel.</returns>
        public static GSTRSummaryPanelModel GetB2BURSummary(Gstr2 gstr2)
        {
            // NoOfSupplier is the fixed text "NA", and rows are kept if InvoiceValue or InvoiceNum
            // is set. NoOfRecords and the invoice total dedup on the same five fields, so every
            // counted invoice adds its value exactly once. Taxable value and the tax totals still
            // add every kept row, so an invoice split across several rows adds each row's tax.
            // Here all totals use "N2" formatting. TotalTax adds IGST, CGST, SGST and cess for
            // each row, treating a null amount as 0.
            return new GSTRSummaryPanelModel
            {
                SectionTitle = "B2BUR",
                ViewMode = gstr2?.ViewMode,
                NoOfSupplier = "NA",
                NoOfRecords = gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).
                        Select(x => new { x.POS, SupplyType = x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct()?.Count().ToString(),
                TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)
                        .Select(x => new { x.POS, SupplyType = x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)), 2).ToString("N2"),
                TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)), 2).ToString("N2"),
                TotalIGST = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCGST = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2"),
                TotalSGST = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2"),
                TotalCess = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2"),
                TotalTax = Math.Round(Convert.ToDouble(gstr2?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2"),
            };
        }
    }
}
