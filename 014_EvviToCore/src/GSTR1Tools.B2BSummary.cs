/*
 * Builds the B2B summary panel for a GSTR-1 return by filtering its B2B invoice rows and reducing
 * them to a supplier count, an invoice count, and rounded totals of invoice value, taxable value
 * and each tax head. Two flags choose one of four row filters. Every branch computes the same nine
 * figures from its filter, so a change to one figure must be repeated in all four branches. Rows
 * with none of CTIN, InvoiceValue or InvoiceNum are dropped in every branch, and all counts and
 * totals are stored on the model as strings.
 */
using System;
using System.Linq;
namespace EvviTo.Core
{
    public static partial class GSTR1Tools
    {
        /// <summary>
        /// Each flag widens the row set. With both false, rows whose ActionFlag is "R" or "D" and
        /// rows whose ReverseCharge is "Y" are left out. IncludeRejectedDeletedRecord keeps the
        /// first group, and IncludeReverseChargeRecord keeps the second. A null ActionFlag or
        /// ReverseCharge never equals those strings, so such rows are kept by every filter.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2bSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel gstR1Model = new GSTRSummaryPanelModel();

            gstR1Model.SectionTitle = "B2B";
            // A null gstr1 still yields a model, with the title set and ViewMode null.
            gstR1Model.ViewMode = gstr1?.ViewMode;

            // This branch keeps rows flagged "R" or "D"; its inner branches differ only in whether
            // reverse-charge rows are kept.
            if (IncludeRejectedDeletedRecord == true)
            {
                if (IncludeReverseChargeRecord == true)
                {
                    // The null-conditional chain covers everything up to ToString, so a null gstr1
                    // or B2BInvs leaves NoOfSupplier null rather than "0". Distinct on CTIN treats
                    // null as one value, so rows that kept only InvoiceValue or InvoiceNum add one
                    // supplier between them.
                    gstR1Model.NoOfSupplier = gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count().ToString();

                    // Anonymous types compare by value, so rows that repeat the same CTIN, number,
                    // date, value and POS count as one invoice. For example, two rate lines of
                    // invoice 101 with value 1180 count as 1, but a different POS on one line
                    // makes the count 2.
                    gstR1Model.NoOfRecords = gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();

                    // This key uses InvoiceType instead of POS, so it can merge rows differently
                    // from the count above. Sum skips null InvoiceValue entries. The nullable
                    // result goes to Convert.ToInt64 as an object, which gives 0 for a null gstr1
                    // or B2BInvs and rounds a midpoint to the even integer, so 1180.5 becomes 1180
                    // and 1181.5 becomes 1182.
                    gstR1Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    // Taxable value and the tax heads are summed over every filtered row without
                    // merging duplicates. The two lines of invoice 101, with taxable values of 500
                    // each, add up to 1000, while the invoice value above counts 1180 only once.
                    gstR1Model.TotalTaxableValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)).ToString();

                    // A missing amount counts as zero, so the sum's element type is non-nullable.
                    gstR1Model.TotalIGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalSGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCess = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                    // The four heads are added per row before a single rounding, so TotalTax need
                    // not equal the sum of the separately rounded heads. For example, IGST 0.5 and
                    // CGST 0.5 round to 0 each, but their total of 1.0 stays 1.
                    gstR1Model.TotalTax = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    // The same nine figures as above, with reverse-charge rows ("Y") removed. The
                    // extra test appears in every query of this branch and must stay in step
                    // across them.
                    gstR1Model.NoOfSupplier = gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();

                    gstR1Model.NoOfRecords = gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();

                    gstR1Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    gstR1Model.TotalTaxableValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();

                    gstR1Model.TotalIGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalSGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCess = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                    gstR1Model.TotalTax = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
            }
            else
            {
                if (IncludeReverseChargeRecord == true)
                {
                    // This branch drops rows flagged "R" or "D" but keeps reverse-charge rows. The
                    // ActionFlag test sits ahead of the non-empty test in every query here.
                    gstR1Model.NoOfSupplier = gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();

                    gstR1Model.NoOfRecords = gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();

                    gstR1Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    gstR1Model.TotalTaxableValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();

                    gstR1Model.TotalIGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalSGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCess = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                    gstR1Model.TotalTax = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }
                else
                {
                    // This is the narrowest filter, which excludes both rejected or deleted rows
                    // and reverse-charge rows. It is the path taken when both flags keep their
                    // default of false.
                    gstR1Model.NoOfSupplier = gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();

                    gstR1Model.NoOfRecords = gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();

                    gstR1Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                    gstR1Model.TotalTaxableValue = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();

                    gstR1Model.TotalIGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.CGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalSGST = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.SGSTAmt ?? 0)).ToString();
                    gstR1Model.TotalCess = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();

                    gstR1Model.TotalTax = Convert.ToInt64(gstr1?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
                }



            }

            // Each figure re-enumerates B2BInvs with its own filter, so the list is walked nine
            // times per call. Adding a figure means adding another full query in each of the four
            // branches.
            return gstR1Model;
        }
    }
}
