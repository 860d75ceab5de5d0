using System;
using System.Linq;
using EvviTo.API;

namespace EvviTo.Core
{
    #region GSTR2 Tools

    static public partial class GSTR2Tools
    {
        public static GSTRSummaryPanelModel GetB2bSummary(Gstr2 gstr2)
        {
            GSTRSummaryPanelModel b2b = new GSTRSummaryPanelModel() { SectionTitle = "B2B" };
            b2b.ViewMode = gstr2?.ViewMode;
            // Rows with CTIN, value and number all null are skipped. A null CTIN among kept rows
            // counts as one supplier, so CTINs A, A and null give 2.
            b2b.NoOfSupplier = gstr2?.B2BInvs?.Where(x => x.CTIN!=null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => x.CTIN).Distinct().Count().ToString();
            // Anonymous types compare by value, so repeated rows with the same invoice header
            // count once.
            b2b.NoOfRecords = gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.CTIN, x.InvoiceNum,x.InvoiceDate,x.InvoiceValue,x.POS,x.InvoiceType }).Distinct().Count().ToString();
            // Sums the value of each distinct invoice once, because an invoice spread over several
            // line rows repeats its value. Unlike the other totals, it uses plain ToString with no
            // N2 group separators.
            b2b.TotalInvoiceNoteVoucherValue = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Select(x=>new { x.CTIN,x.InvoiceType, x.InvoiceNum,x.InvoiceDate,x.InvoiceValue}).Distinct().Sum(t=>t.InvoiceValue)), 2).ToString();
            // Taxable value is summed over every kept row without de-duplication, since each row
            // carries its own taxable amount.
            b2b.TotalTaxableValue = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t.TaxableValue)), 2).ToString("N2");
            b2b.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2");
            b2b.TotalCGST = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2");
            b2b.TotalSGST = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2");
            b2b.TotalCess = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => t?.InvCessAmt ?? 0)), 2).ToString("N2");
            // A null tax column adds 0, so a row with only IGST 10 and cess 2 adds 12.
            b2b.TotalTax = Math.Round(Convert.ToDouble(gstr2?.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceValue != null || x.InvoiceNum != null).Sum(t => (t?.IGSTAmt ?? 0)+ (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))), 2).ToString("N2");
            return b2b;
        }

        public static GSTRSummaryPanelModel GetIsdSummary(Gstr2 gstr2)
        {
            GSTRSummaryPanelModel isd = new GSTRSummaryPanelModel() { SectionTitle = "ISD" };
            isd.ViewMode = gstr2?.ViewMode;
            // Rows are kept when any of Gstin, DocNum or DocType is set.
            isd.NoOfSupplier = gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Select(x => x.Gstin).Distinct().Count().ToString();
            isd.NoOfRecords = gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Select(x => new { x.Gstin, x.DocNum,x.DocDate,x.DocType }).Distinct().Count().ToString();
            // ISD rows have no invoice or taxable value here, so both fields show NA.
            isd.TotalInvoiceNoteVoucherValue = "NA";
            isd.TotalTaxableValue = "NA";
            isd.TotalIGST = Math.Round(Convert.ToDouble(gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Sum(t => t?.IGSTAmt ?? 0)), 2).ToString("N2");
            isd.TotalCGST = Math.Round(Convert.ToDouble(gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Sum(t => t?.CGSTAmt ?? 0)), 2).ToString("N2");
            isd.TotalSGST = Math.Round(Convert.ToDouble(gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Sum(t => t?.SGSTAmt ?? 0)), 2).ToString("N2");
            isd.TotalCess = Math.Round(Convert.ToDouble(gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Sum(t => t?.CessAmt ?? 0)), 2).ToString("N2");
            isd.TotalTax = Math.Round(Convert.ToDouble(gstr2?.IsdDetail?.Where(x => x.Gstin != null || x.DocNum != null || x.DocType != null).Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.CessAmt ?? 0))), 2).ToString("N2");

            return isd;
        }
        
    }   
    #endregion 
}
