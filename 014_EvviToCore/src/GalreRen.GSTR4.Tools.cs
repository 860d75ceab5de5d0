/*
 * Copies a cash-ledger balance from a deserialized JSON model into a GSTR4 form model, and builds
 * summary panel figures for the B2B and B2BA invoice sections. ExtractCashItcBalanceDetail writes
 * into a caller-supplied object instead of returning a new one. Both summary methods use the same
 * row filter: a row counts if it has a CTIN, an invoice number or an invoice value. They then
 * count distinct suppliers and records, sum the amounts, and store each total as a whole-number
 * string. Nothing is kept between calls; each method reads only its arguments.
 */
using System;
using System.Dynamic;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    /// <summary>
    /// Helper Class for GSTR4 methods
    /// </summary>
    public static partial class GSTR4Tools
    {
        /// <summary>
        /// Fills gstr4 in place, so gstr4 must not be null. CashItcBalanceJson is dereferenced
        /// without a null check when GSTIN is read below, so a null argument throws there even
        /// though the later reads use ?.
        /// </summary>
        public static void ExtractCashItcBalanceDetail(CashITCBalanceJson CashItcBalanceJson, Gstr4.ITCCashBalanceDetails gstr4)
        {
            // Stamps the local clock at call time. In a custom format the "/" is the current
            // culture's date separator, so the text can differ between machines.
            gstr4.BalanceAsOnDate = DateTime.Now.ToString("dd/MM/yyyy");
            gstr4.GSTIN = CashItcBalanceJson.gstin;
            // Each balance field follows this pattern. If any link in the chain or the leaf value
            // is missing, the field gets null rather than 0, so an absent amount stays distinct
            // from a zero balance.
            gstr4.Cash_CessFee = CashItcBalanceJson?.cash_bal?.cess?.fee!=null?Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess?.fee): null;
            gstr4.Cash_CessInterest = CashItcBalanceJson?.cash_bal?.cess?.intr != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess?.intr) : null;
            gstr4.Cash_CessOther = CashItcBalanceJson?.cash_bal?.cess?.oth != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess?.oth) : null;
            gstr4.Cash_CessPenality = CashItcBalanceJson?.cash_bal?.cess?.pen != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess?.pen) : null;
            gstr4.Cash_CessTax = CashItcBalanceJson?.cash_bal?.cess?.tx != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess?.tx) : null;
            // The per-head total balance sits directly on cash_bal, not inside the cess object, so
            // its null chain is one step shorter.
            gstr4.Cash_CessTotalBalance = CashItcBalanceJson?.cash_bal?.cess_tot_bal != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cess_tot_bal) : null;
            gstr4.Cash_CgstFee = CashItcBalanceJson?.cash_bal?.cgst?.fee != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst?.fee) : null;
            gstr4.Cash_CgstInterest = CashItcBalanceJson?.cash_bal?.cgst?.intr != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst?.intr) : null;
            gstr4.Cash_CgstOther = CashItcBalanceJson?.cash_bal?.cgst?.oth != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst?.oth) : null;
            gstr4.Cash_CgstPenality = CashItcBalanceJson?.cash_bal?.cgst?.pen != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst?.pen) : null;
            gstr4.Cash_CgstTax = CashItcBalanceJson?.cash_bal?.cgst?.tx != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst?.tx): null;
            gstr4.Cash_CgstTotalBalance = CashItcBalanceJson?.cash_bal?.cgst_tot_bal != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.cgst_tot_bal) : null;

            // The IGST and SGST blocks repeat the CGST mapping field for field. Only the head
            // object and its total-balance property change.
            gstr4.Cash_IgstFee = CashItcBalanceJson?.cash_bal?.igst?.fee != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst?.fee) : null;
            gstr4.Cash_IgstInterest = CashItcBalanceJson?.cash_bal?.igst?.intr != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst?.intr) : null;
            gstr4.Cash_IgstOther = CashItcBalanceJson?.cash_bal?.igst?.oth != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst?.oth) : null;
            gstr4.Cash_IgstPenality = CashItcBalanceJson?.cash_bal?.igst?.pen != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst?.pen) : null;
            gstr4.Cash_IgstTax = CashItcBalanceJson?.cash_bal?.igst?.tx != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst?.tx) : null;
            gstr4.Cash_IgstTotalBalance = CashItcBalanceJson?.cash_bal?.igst_tot_bal != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.igst_tot_bal) : null;

            gstr4.Cash_SgstFee = CashItcBalanceJson?.cash_bal?.sgst?.fee != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst?.fee) : null;
            gstr4.Cash_SgstInterest = CashItcBalanceJson?.cash_bal?.sgst?.intr != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst?.intr) : null;
            gstr4.Cash_SgstOther = CashItcBalanceJson?.cash_bal?.sgst?.oth != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst?.oth) : null;
            gstr4.Cash_SgstPenality = CashItcBalanceJson?.cash_bal?.sgst?.pen != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst?.pen) : null;
            gstr4.Cash_SgstTax = CashItcBalanceJson?.cash_bal?.sgst?.tx != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst?.tx) : null;
            gstr4.Cash_SgstTotalBalance = CashItcBalanceJson?.cash_bal?.sgst_tot_bal != null ? Convert.ToDouble(CashItcBalanceJson?.cash_bal?.sgst_tot_bal) : null;
            gstr4.GSTIN = CashItcBalanceJson?.gstin;
        }

        /// <summary>
        /// Builds the B2B panel from gstr4.B2BInvs. Rows with all three of CTIN, InvoiceNum and
        /// InvoiceValue null are treated as blank and left out of every figure.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2bSummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel()
            {
                SectionTitle = "B2B", 
                ViewMode = gstr4.ViewMode ,
            };
            // A null CTIN on a row that passes the filter counts as one extra supplier. For
            // example, rows for CTIN A, CTIN A and a null CTIN give "2".
            gstrSummaryPanelModel.NoOfSupplier = gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => x.CTIN).Distinct().Count().ToString();
            // Anonymous types compare by value, so several line rows that share the same invoice
            // header count as one record. For example, three rate rows for one invoice give "1".
            gstrSummaryPanelModel.NoOfRecords = gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
            // The de-duplication key here includes InvoiceType but not POS, unlike the record
            // count above. It is used so that each invoice's value is added only once.
            var inv = gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum !=null || x.InvoiceValue!=null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct();
            // An invoice value of 1000 repeated on three line rows adds 1000, not 3000. Any
            // fractional total is rounded to the nearest whole number, with halves going to the
            // even neighbour, so 2500.5 becomes "2500".
            gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(inv?.Sum(t => t.InvoiceValue)).ToString();
            // Taxable value is summed over every filtered row without de-duplication, because it
            // differs from line to line within an invoice.
            gstrSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t.TaxableValue)).ToString();
            // A missing tax amount counts as zero, so one blank row does not make the total empty.
            gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalCess = Convert.ToInt64(gstr4.B2BInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
            // Adds the four tax heads row by row, so it matches the sum of the four totals above,
            // apart from rounding. For example, IGST 180 on one row plus CGST 90 and SGST 90 on
            // another gives "360".
            gstrSummaryPanelModel.TotalTax = Convert.ToInt64(gstr4?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            return gstrSummaryPanelModel;
        }

        /// <summary>
        /// Same calculation as GetB2bSummary, but over gstr4.B2BAInvs and titled "B2BA". A change
        /// to the filter or to the de-duplication keys in one method needs the same change in the
        /// other to keep the panels consistent.
        /// </summary>
        public static GSTRSummaryPanelModel GetB2baSummary(Gstr4 gstr4)
        {
            GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel()
            {
                SectionTitle = "B2BA",
                ViewMode = gstr4.ViewMode,
            };
            gstrSummaryPanelModel.NoOfSupplier = gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => x.CTIN).Distinct().Count().ToString();
            gstrSummaryPanelModel.NoOfRecords = gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count().ToString();
            var inv = gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct();
            gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(inv?.Sum(t => t.InvoiceValue)).ToString();
            gstrSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t.TaxableValue)).ToString();
            gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.IGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.CGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.SGSTAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalCess = Convert.ToInt64(gstr4.B2BAInvs.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => t?.InvCessAmt ?? 0)).ToString();
            gstrSummaryPanelModel.TotalTax = Convert.ToInt64(gstr4?.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
            return gstrSummaryPanelModel;
        }

    }
}
