/*
 * Builds the B2BA summary panel for a GSTR 1A return by filtering the B2BAInvs rows and turning
 * counts and rounded totals into strings on a GSTRSummaryPanelModel. The two flags choose one of
 * four filters: whether rows with ActionFlag "R" or "D" stay in, and whether rows with
 * ReverseCharge "Y" stay in. Every branch fills the same eight figures the same way. Only the
 * Where condition changes, so a change to how a figure is computed must be repeated in all four
 * branches.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// GSTR 1A b2ba - Sumamry Panel Handler
        /// </summary>
        public static GSTRSummaryPanelModel GetB2baSummary(Gstr1 gstr1A,
          bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel summaryModel = new GSTRSummaryPanelModel();
            summaryModel.SectionTitle = "B2BA";
            // ViewMode is copied null-safely, so a null gstr1A still gives a model with the fixed
            // title and a null ViewMode.
            summaryModel.ViewMode = gstr1A?.ViewMode;

            // Both flags true takes the first branch with no status or reverse-charge filter.
            // Rejected/deleted alone keeps ActionFlag "R"/"D" rows but drops reverse-charge rows.
            // Reverse charge alone drops "R"/"D" rows but keeps reverse-charge rows. Neither flag
            // drops both.
            if (IncludeRejectedDeletedRecord)
            {
                if (IncludeReverseChargeRecord)
                {
                    // In every branch a row is counted only if at least one of CTIN, InvoiceValue
                    // or InvoiceNum is non-null, so fully blank rows are skipped. The supplier
                    // count is the number of distinct CTIN values, and a null CTIN on a kept row
                    // counts as one supplier. If gstr1A or B2BAInvs is null, the null-conditional
                    // chain leaves this count as a null string rather than "0".
                    summaryModel.NoOfSupplier = gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count().ToString();
                    // Records are counted by distinct CTIN, number, date, value and POS, using
                    // anonymous-type value equality. Several rows for one invoice therefore count
                    // once, while the same invoice with two different POS values counts twice.
                    summaryModel.NoOfRecords = gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    // Rows are de-duplicated on CTIN, type, number, date and value before
                    // InvoiceValue is summed, so an invoice repeated across rows is not double
                    // counted. For example, two rows of one invoice worth 1180 add 1180, not 2360.
                    summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    // Taxable value is summed over every kept row with no de-duplication, so two
                    // 500 rows of one invoice give 1000. Null values are skipped by Sum. When the
                    // collection is null, Convert.ToInt64 receives null and returns 0, so totals
                    // read "0" where counts read null.
                    summaryModel.TotalTaxableValue
                        = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)).ToString();
                    // A null row amount counts as zero. Each total is rounded only after summing;
                    // for fractional amounts Convert.ToInt64 rounds halves to the even neighbour,
                    // so 10.5 becomes "10" and 11.5 becomes "12".
                    summaryModel.TotalIGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    summaryModel.TotalCGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    summaryModel.TotalSGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    summaryModel.TotalCess = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    // TotalTax adds the four components per row and rounds once, so it can differ
                    // from the sum of the four rounded totals. For example, IGST 10.5 and cess 0.5
                    // show as 10 and 0, but TotalTax shows 11.
                    summaryModel.TotalTax
                        = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    // The reverse-charge test is a case-sensitive comparison with "Y". A null or
                    // lowercase value is treated as not reverse charge and stays in.
                    summaryModel.NoOfSupplier = gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                    summaryModel.NoOfRecords = gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    summaryModel.TotalTaxableValue
                        = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();
                    summaryModel.TotalIGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    summaryModel.TotalCGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    summaryModel.TotalSGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    summaryModel.TotalCess = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                    summaryModel.TotalTax
                        = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
            }
            else if (IncludeReverseChargeRecord)
            {
                // Rows with ActionFlag exactly "R" or "D" are dropped. Any other value, including
                // null, is kept. Reverse-charge rows stay because the caller asked for them.
                summaryModel.NoOfSupplier = gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                summaryModel.NoOfRecords = gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                summaryModel.TotalTaxableValue
                    = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();
                summaryModel.TotalIGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryModel.TotalCGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summaryModel.TotalSGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summaryModel.TotalCess = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summaryModel.TotalTax
                    = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // Default view: the status filter and the reverse-charge filter both apply, so
                // only rows that are neither "R"/"D" nor reverse charge are counted.
                summaryModel.NoOfSupplier = gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                summaryModel.NoOfRecords = gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                summaryModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                summaryModel.TotalTaxableValue
                    = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();
                summaryModel.TotalIGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                summaryModel.TotalCGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                summaryModel.TotalSGST = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                summaryModel.TotalCess = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                summaryModel.TotalTax
                    = Convert.ToInt64(gstr1A?.B2BAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }

            // The model is returned whether or not any rows matched. An empty but non-null
            // collection gives "0" for every count and total.
            return summaryModel;
        }
    }
}
