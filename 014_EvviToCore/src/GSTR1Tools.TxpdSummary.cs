/*
 * Condenses the tax-paid (advance adjusted) records of a GSTR-1 return into one summary panel of
 * display strings. A single method filters the taxPaid list, counts distinct place-of-supply and
 * supply-type pairs, and totals the adjusted amount and each tax. Rejected or deleted records are
 * left out unless the caller asks for them. A missing return or list yields "0" for the record
 * count and every total.
 */
using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    public static partial class GSTR1Tools { 
    /// <summary>
    /// Each figure reruns the same filter over taxPaid, so the list is walked once per field. A
    /// record qualifies if it has a POS, a SupplyType or an AdvanceAdjustedAmount, and records with
    /// none of these are ignored.
    /// </summary>
    public static GSTRSummaryPanelModel GetTxpdSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
            {
                var Sec = new GSTRSummaryPanelModel { SectionTitle = "Tax Paid - Adv. Adjusted" };
                Sec.ViewMode = gstr1?.ViewMode;
            // The branches differ only in the filter: with the flag false, records whose
            // ActionFlag is exactly "R" or "D" (case-sensitive) are dropped, while a null or other
            // flag is kept.
            if (IncludeRejectedDeletedRecord)
            {
                Sec.NoOfSupplier = "NA";
                // Counts distinct (POS, SupplyType) pairs rather than records, so entries
                // ("29","INTRA"), ("29","INTRA") and ("07","INTER") give "2"; if gstr1 or taxPaid
                // is null the chain is null and "0" is used.
                Sec.NoOfRecords = (gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0");
                Sec.TotalInvoiceNoteVoucherValue = "NA";
                // The advance adjusted amount is reported as the taxable value. Sum skips null
                // amounts, and Convert.ToInt64 turns a null result into 0 and rounds any fraction
                // rather than truncating it, so 1234.6 shows as "1235".
                Sec.TotalTaxableValue = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                Sec.TotalIGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => t.IGSTAmt)).ToString();
                Sec.TotalCGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => t.CGSTAmt)).ToString();
                Sec.TotalSGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => t.SGSTAmt)).ToString();
                Sec.TotalCess = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => t.InvCessAmt)).ToString();
                // Null tax parts count as zero per record, so IGST 18, CGST null, SGST null and
                // cess 1.5 add 19.5. Rounding happens once after summing, so this can differ from
                // adding the rounded per-tax totals above.
                Sec.TotalTax = Convert.ToInt64(gstr1?.taxPaid?.Where(x => !string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                Sec.NoOfSupplier = "NA";
                Sec.NoOfRecords = (gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Select(x => new { x.POS, x.SupplyType }).Distinct().Count().ToString() ?? "0");
                Sec.TotalInvoiceNoteVoucherValue = "NA";
                Sec.TotalTaxableValue = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => t.AdvanceAdjustedAmount)).ToString();
                Sec.TotalIGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => t.IGSTAmt)).ToString();
                Sec.TotalCGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => t.CGSTAmt)).ToString();
                Sec.TotalSGST = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => t.SGSTAmt)).ToString();
                Sec.TotalCess = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => t.InvCessAmt)).ToString();
                Sec.TotalTax = Convert.ToInt64(gstr1?.taxPaid?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (!string.IsNullOrEmpty(x.POS) || !string.IsNullOrEmpty(x.SupplyType) || x.AdvanceAdjustedAmount.HasValue)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();

            }

            // NoOfSupplier and TotalInvoiceNoteVoucherValue stay "NA" in both branches.
            return Sec;
        }
}
}
