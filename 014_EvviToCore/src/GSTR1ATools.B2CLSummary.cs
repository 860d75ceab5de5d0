/*
 * Builds the B2CL panel of the GSTR-1A summary from gstr1A.B2CLInvs, with invoice count, invoice
 * value, taxable value, IGST, cess and total tax as whole-number strings. CGST, SGST and supplier
 * count are always "NA". Unless IncludeRejectedDeletedRecord is true, rows flagged "R" or "D" are
 * left out, and the two branches are otherwise identical.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {

        /// <summary>
        /// With a null gstr1A or B2CLInvs, NoOfRecords is null and every total becomes "0", because
        /// Convert.ToInt64 of a null object returns 0.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2CLSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            var B2CLPanelModel = new GSTRSummaryPanelModel();
            B2CLPanelModel.SectionTitle = "B2CL";
            B2CLPanelModel.ViewMode = gstr1A?.ViewMode;
            B2CLPanelModel.NoOfSupplier = "NA";

            if (IncludeRejectedDeletedRecord)
            {
                // A record needs POS, InvoiceNum and InvoiceValue all set, and rows equal on POS,
                // number, date and value count once, so two identical rows give a count of 1.
                B2CLPanelModel.NoOfRecords = gstr1A?.B2CLInvs?.Where(x => x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
                // Invoice value is summed once per distinct invoice, so an invoice repeated on
                // several rows adds its value only once. This filter only drops rows where POS,
                // value and number are all null.
                B2CLPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                // Taxable value, IGST and cess are summed over every kept row without removing
                // duplicates, and Convert.ToInt64 rounds to the nearest whole number with halves
                // going to even.
                B2CLPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t.TaxableValue)).ToString();
                B2CLPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                B2CLPanelModel.TotalCGST = "NA";
                B2CLPanelModel.TotalSGST = "NA";
                B2CLPanelModel.TotalCess = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                // Adds IGST and cess per row, so this equals TotalIGST plus TotalCess before
                // rounding.
                B2CLPanelModel.TotalTax = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            else
            {
                // A null ActionFlag counts as neither "R" nor "D", so unflagged rows are kept.
                B2CLPanelModel.NoOfRecords = gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
                B2CLPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue)).ToString();
                B2CLPanelModel.TotalTaxableValue = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t.TaxableValue)).ToString();
                B2CLPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.IGSTAmt ?? 0)).ToString();
                B2CLPanelModel.TotalCGST = "NA";
                B2CLPanelModel.TotalSGST = "NA";
                B2CLPanelModel.TotalCess = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => t?.InvCessAmt ?? 0)).ToString();
                B2CLPanelModel.TotalTax = Convert.ToInt64(gstr1A?.B2CLInvs?.Where(x => !(x.ActionFlag == "R" || x.ActionFlag == "D") && !(x.POS == null && x.InvoiceValue == null && x.InvoiceNum == null)).Sum(t => (t?.IGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            }
            return B2CLPanelModel;
        }
    }

}
