/*
 * Builds a summary panel for the ECOM - URP2CA section of a Gstr1 object, and holds static lookup
 * data. GetEcomUrpToCaDetailSummary filters the EcomUrpToCaDetail rows, counts distinct rows and
 * totals the taxable value and each tax amount into strings. Supplier count and invoice value are
 * always reported as "NA". ListCodeIntItem and the two static lists are shared state, so any
 * caller that replaces or edits them changes what every other caller sees.
 */
using EvviTo.API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Pairs a display name with an integer code; DocIssuedNatureOfDocList is built from these.
        /// </summary>
        public class ListCodeIntItem
        {
            public string Name { get; set; }
            public int Code { get; set; }
        }

        /// <summary>
        /// Static and settable, so reassigning or editing it affects every user of GSTR1ATools in
        /// the process.
        /// </summary>
        public static List<string> ActionFlagAllowedList { get; set; }=new List<string>() { "D", "A", "M", "R", "P", "U","N","","E" };

        /// <summary>
        /// Both branches apply the same sums and differ only in the row filter, so a change to one
        /// branch's filter or sums must be repeated in the other. With gstr1A or its list null,
        /// NoOfRecords becomes null, while each total passes null to Convert.ToInt64 and becomes
        /// "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetEcomUrpToCaDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel reportCategorySummaryModel = new GSTRSummaryPanelModel();
            reportCategorySummaryModel.SectionTitle = "ECOM - URP2CA";
            reportCategorySummaryModel.ViewMode = gstr1A?.ViewMode;
            // When true, rows flagged "R" or "D" stay in; otherwise they are dropped.
            if (IncludeRejectedDeletedRecord == true)
            {
                reportCategorySummaryModel.NoOfSupplier = "NA";
                // A row counts only if at least one of OriginalMonth, POS, SupplyType or
                // TaxableValue is set. The count is of distinct (POS, SupplyType, Rate,
                // TaxableValue) tuples, so two rows that match on all four count once; for
                // example, three rows where two share every key give "2".
                reportCategorySummaryModel.NoOfRecords = gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth!=null || x.POS!=null || x.SupplyType!=null || x.TaxableValue!=null).Select(x=> new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                reportCategorySummaryModel.TotalInvoiceNoteVoucherValue = "NA";
                // Null taxable values are skipped by Sum, and Convert.ToInt64 rounds the total to
                // a whole number before it becomes a string.
                reportCategorySummaryModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t.TaxableValue)).ToString();
                reportCategorySummaryModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Adds the four amounts per row, each null read as zero, so a row missing one tax
                // still contributes the others.
                reportCategorySummaryModel.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                reportCategorySummaryModel.NoOfSupplier = "NA";
                // A null ActionFlag is neither "R" nor "D", so rows without a flag are kept.
                reportCategorySummaryModel.NoOfRecords = gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count().ToString();
                reportCategorySummaryModel.TotalInvoiceNoteVoucherValue = "NA";
                // Uses the same filter as the count above but sums every matching row, so
                // duplicate tuples are counted once yet added to the totals each time.
                reportCategorySummaryModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t.TaxableValue)).ToString();
                reportCategorySummaryModel.TotalIGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalCGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalSGST = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                reportCategorySummaryModel.TotalCess = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Total tax is the sum of IGST, CGST, SGST and cess over the kept rows, so it can
                // differ by rounding from the sum of the four rounded totals above.
                reportCategorySummaryModel.TotalTax = Convert.ToInt64(gstr1A?.EcomUrpToCaDetail?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.OriginalMonth != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return reportCategorySummaryModel;
        }

        /// <summary>
        /// Maps nature-of-document names to codes 1 to 12 in listed order; static and settable like
        /// the action flag list.
        /// </summary>
        public static IList<ListCodeIntItem> DocIssuedNatureOfDocList { get; set; } = new List<ListCodeIntItem>()
        {
            new ListCodeIntItem() { Name ="Invoices for outward supply",Code=1},
            new ListCodeIntItem() { Name ="Invoices for inward supply from unregistered person",Code=2},
            new ListCodeIntItem() {Name = "Revised Invoice", Code = 3 },
            new ListCodeIntItem() {Name = "Debit Note", Code = 4 },
            new ListCodeIntItem() {Name = "Credit Note", Code = 5 },
            new ListCodeIntItem() {Name = "Receipt voucher", Code = 6 },
            new ListCodeIntItem() {Name = "Payment Voucher", Code = 7 },
            new ListCodeIntItem() {Name = "Refund voucher", Code = 8 },
            new ListCodeIntItem() {Name = "Delivery Challan for job work", Code = 9 },
            new ListCodeIntItem() {Name = "Delivery Challan for supply on approval", Code = 10 },
            new ListCodeIntItem() {Name = "Delivery Challan in case of liquid gas", Code = 11 },
            new ListCodeIntItem() {Name = "Delivery Challan in cases other than by way of supply (excluding above)", Code = 12 },
        };
    }
}
