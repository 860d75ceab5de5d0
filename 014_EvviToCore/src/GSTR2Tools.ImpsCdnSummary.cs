using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR2Tools
    {
        public static GSTRSummaryPanelModel GetImpsSummary(Gstr2 gstr2)
        {
            var gstrModel = new GSTRSummaryPanelModel { SectionTitle = "IMPS" };
            gstrModel.ViewMode = gstr2?.ViewMode;
            gstrModel.NoOfSupplier = "NA";
            // Rows are kept if they have an invoice value or number. Rows matching on place of
            // supply, number, date and value count once, so two identical rows for one invoice
            // give 1. If gstr2 or its list is null the result is null, not "0".
            gstrModel.NoOfRecords = gstr2?.ImportServices?
                .Where(x => x.InvoiceValue != null || x.InvoiceNum != null)
                  .Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
            // Summing over distinct rows stops an invoice value being added once per row: two
            // identical rows for a 1000 invoice add 1000, not 2000.
            gstrModel.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.ImportServices?
                .Where(x => x.InvoiceValue != null || x.InvoiceNum != null)
                .Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)), 2).ToString("N2");
            // Taxable value is summed over all kept rows, not distinct ones, so each row adds its
            // own taxable amount.
            gstrModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            gstrModel.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2");
            gstrModel.TotalCGST = "NA";
            gstrModel.TotalSGST = "NA";
            gstrModel.TotalCess = Math.Round(Convert.ToDouble(gstr2?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2");
            // Total tax here is only IGST plus cess, matching the two separate totals, since CGST
            // and SGST are set to "NA".
            gstrModel.TotalTax = Math.Round(Convert.ToDouble(gstr2?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2");
            return gstrModel;
        }


        public static GSTRSummaryPanelModel GetCdnSummary(Gstr2 gstr2)
        {
            var gstrModel = new GSTRSummaryPanelModel { SectionTitle = "CDN" };
            gstrModel.ViewMode = gstr2?.ViewMode;
            // The supplier count is the number of distinct CTIN values among kept rows, and a null
            // CTIN counts as one value of its own. The ?? "0" applies when gstr2 or the list is
            // null.
            gstrModel.NoOfSupplier = gstr2?.CreditDebits?
                .Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
               .Select(x => x.CTIN).Distinct().Count().ToString() ?? "0";
            gstrModel.NoOfRecords = gstr2?.CreditDebits?
                .Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                   .Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Count().ToString() ?? "0";

            // Note values are summed over distinct note rows, and the nullable Sum skips null
            // values.
            gstrModel.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?
                .Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                 .Select(x => new { x.CTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.NoteValue }).Distinct().Sum(t => t?.NoteValue)), 2).ToString("N2");
            gstrModel.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Sum(t => t?.TaxableValue)), 2).ToString("N2");
            gstrModel.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2");

            gstrModel.TotalCGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                 .Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2");

            gstrModel.TotalSGST = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2");

            gstrModel.TotalCess = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2");
            // Adds all four tax heads per row, so before rounding it equals the sum of the four
            // totals above.
            gstrModel.TotalTax = Math.Round(Convert.ToDouble(gstr2?.CreditDebits?.Where(x => x.CTIN != null || x.NoteNum != null || x.NoteValue != null)
                .Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2");
            return gstrModel;
        }



    }
}
