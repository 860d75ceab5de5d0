/*
 * Builds the B2CLA summary panel from a GSTR-1A return's B2CLAInvs rows, with every field as a
 * string. Two parallel branches differ only in whether rows flagged "R" or "D" are dropped. CGST,
 * SGST and supplier count are fixed at "NA", and the other fields are counts or whole-number
 * totals.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        public static GSTRSummaryPanelModel GetB2CLASummary(Gstr1 gstr1A, Boolean IncludeRejectedDeletedRecord = false)
        {
            GSTRSummaryPanelModel Summary = new GSTRSummaryPanelModel();
            Summary.SectionTitle = "B2CLA";
            Summary.ViewMode = gstr1A?.ViewMode;
            // When true, rows are kept whatever their ActionFlag.
            if (IncludeRejectedDeletedRecord)
            {

                Summary.NoOfSupplier = "NA";
                // A row counts only if POS, InvoiceNum and InvoiceValue are all set, and rows
                // equal in POS, number, date and value count once. A null gstr1A or list skips the
                // whole chain, ToString included, so NoOfRecords is null.
                Summary.NoOfRecords = gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) && (x.InvoiceNum != null) && (x.InvoiceValue != null))).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
                // Totals take a row if any of the three fields is set, so a row with only POS adds
                // to the totals but not to the count. Convert.ToInt64 rounds any fraction to the
                // nearest whole number and turns a null chain into 0.
                Summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) || (x.InvoiceValue != null) || (x.InvoiceNum != null))).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // There is no Distinct here, so two rows of one invoice worth 1000 with taxable
                // values 400 and 500 give count 1, invoice value 1000 and taxable value 900.
                Summary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) || (x.InvoiceValue != null) || (x.InvoiceNum != null))).Sum(t => t.TaxableValue)).ToString();
                Summary.TotalIGST = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) || (x.InvoiceValue != null) || (x.InvoiceNum != null))).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                Summary.TotalCGST = "NA";
                Summary.TotalSGST = "NA";
                Summary.TotalCess = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) || (x.InvoiceValue != null) || (x.InvoiceNum != null))).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Null amounts count as 0, and the combined sum is rounded once rather than being
                // TotalIGST plus TotalCess.
                Summary.TotalTax = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => ((x.POS != null) || (x.InvoiceValue != null) || (x.InvoiceNum != null))).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                Summary.NoOfSupplier = "NA";
                // A null or differently cased ActionFlag keeps the row.
                Summary.NoOfRecords = gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
                Summary.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                Summary.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t.TaxableValue)).ToString();
                Summary.TotalIGST = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                Summary.TotalCGST = "NA";
                Summary.TotalSGST = "NA";
                Summary.TotalCess = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                Summary.TotalTax = Convert.ToInt64(gstr1A?.B2CLAInvs?.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.POS != null || x.InvoiceValue != null || x.InvoiceNum != null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return Summary;
        }
    }
}
