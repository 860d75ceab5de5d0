/*
 * Builds the B2B summary panel for a return by filtering its B2B invoice rows and reducing them to
 * counts and rounded money totals, each stored as a string. Two flags pick one of four filters:
 * rows with an ActionFlag of "R" or "D" are dropped unless rejected/deleted records are included,
 * and rows whose ReverseCharge is "Y" are dropped unless reverse-charge records are included.
 * Every branch also drops rows whose CTIN, InvoiceValue and InvoiceNum are all null. Each total is
 * computed by its own query over the same filtered rows, so the four branches differ only in the
 * Where clause and must be kept in step when one is changed.
 */
using System;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// Both flags default to false, so a plain call gives the narrowest view, without rejected,
        /// deleted or reverse-charge rows. A null gstr1A or a null B2BInvs does not throw: the
        /// null-conditional chains leave the count fields null and turn every amount field into
        /// "0".
        /// </summary>
        public static GSTRSummaryPanelModel GetB2bSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
        {
            GSTRSummaryPanelModel objsummary = new GSTRSummaryPanelModel();
            objsummary.SectionTitle = "B2B";
            // Stays null when gstr1A is null.
            objsummary.ViewMode = gstr1A?.ViewMode;

            // The outer flag decides the ActionFlag filter and the inner flag decides the
            // ReverseCharge filter; both true means only the all-null row check applies.
            if(IncludeRejectedDeletedRecord == true)
            {
                if (IncludeReverseChargeRecord == true)
                {
                    // Counts distinct CTIN values among the kept rows; rows with a null CTIN but
                    // an invoice number or value still count together as one extra supplier.
                    objsummary.NoOfSupplier = gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum!=null).Select(x => x.CTIN).Distinct().Count().ToString();
                    // Anonymous types compare by value, so several rows of one invoice that share
                    // CTIN, number, date, value and place of supply count once; rows that differ
                    // in any of these five fields count separately.
                    objsummary.NoOfRecords = gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    // InvoiceValue is repeated on each row of an invoice, so rows are first
                    // collapsed per invoice and the value summed once: two rows of an invoice
                    // worth 1180 add 1180, not 2360. Null values are skipped by Sum, and
                    // Convert.ToInt64 rounds to the nearest whole number with ties to even, so 2.5
                    // becomes 2 and 3.5 becomes 4.
                    objsummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    // Taxable value belongs to each row, so it is summed over every kept row
                    // without removing duplicates.
                    objsummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t.TaxableValue)).ToString();
                    // A null tax amount counts as zero; the same holds for CGST, SGST and cess
                    // below.
                    objsummary.TotalIGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.IGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.CGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalSGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.SGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCess = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.InvCessAmt ?? 0.00)).ToString();
                    // Each total is rounded on its own, so TotalTax need not equal the sum of the
                    // rounded parts: IGST 10.4 and CGST 10.4 show as 10 and 10, but TotalTax is
                    // 20.8 rounded to 21.
                    objsummary.TotalTax = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => (t?.IGSTAmt ?? 0.00) + (t?.CGSTAmt ?? 0.00) + (t?.SGSTAmt ?? 0.00) + (t?.InvCessAmt ?? 0.00))).ToString();

                }
                else
                {
                    // The comparison is exact and case-sensitive, so rows with a null
                    // ReverseCharge, or with any value other than "Y", are kept as ordinary
                    // supply.
                    objsummary.NoOfSupplier = gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                    objsummary.NoOfRecords = gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    objsummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    objsummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t.TaxableValue)).ToString();
                    objsummary.TotalIGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.IGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.CGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalSGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.SGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCess = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.InvCessAmt ?? 0.00)).ToString();
                    objsummary.TotalTax = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => (t?.IGSTAmt ?? 0.00) + (t?.CGSTAmt ?? 0.00) + (t?.SGSTAmt ?? 0.00) + (t?.InvCessAmt ?? 0.00))).ToString();

                }
            }
            else
            {
                if (IncludeReverseChargeRecord == true)
                {
                    // Only the exact flags "R" and "D" are removed; rows with a null or any other
                    // ActionFlag stay in every total.
                    objsummary.NoOfSupplier = gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => x.CTIN).Distinct().Count().ToString();
                    objsummary.NoOfRecords = gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
                    objsummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    objsummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t.TaxableValue)).ToString();
                    objsummary.TotalIGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.IGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.CGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalSGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.SGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCess = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.InvCessAmt ?? 0.00)).ToString();
                    objsummary.TotalTax = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => (t?.IGSTAmt ?? 0.00) + (t?.CGSTAmt ?? 0.00) + (t?.SGSTAmt ?? 0.00) + (t?.InvCessAmt ?? 0.00))).ToString();

                }
                else
                {
                    // Both filters apply here, so a row is kept only if it is neither flagged "R"
                    // or "D" nor marked "Y" for reverse charge, and still has at least one of
                    // CTIN, InvoiceValue or InvoiceNum.
                    objsummary.NoOfSupplier = gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Select(x => x.CTIN)?.Distinct()?.Count().ToString();
                    objsummary.NoOfRecords = gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS })?.Distinct()?.Count().ToString();
                    objsummary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue })?.Distinct()?.Sum(t => t.InvoiceValue)).ToString();
                    objsummary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t.TaxableValue)).ToString();
                    objsummary.TotalIGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.IGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.CGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalSGST = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.SGSTAmt ?? 0.00)).ToString();
                    objsummary.TotalCess = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => t?.InvCessAmt ?? 0.00)).ToString();
                    objsummary.TotalTax = Convert.ToInt64(gstr1A?.B2BInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.ReverseCharge != "Y" && (x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null))?.Sum(t => (t?.IGSTAmt ?? 0.00) + (t?.CGSTAmt ?? 0.00) + (t?.SGSTAmt ?? 0.00) + (t?.InvCessAmt ?? 0.00))).ToString();

                }
            }         

            // Every branch sets the same nine summary fields, so callers get the same shape
            // whatever flags they pass.
            return objsummary;
        }
    }
}
