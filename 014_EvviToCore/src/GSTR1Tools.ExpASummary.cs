/*
 * Builds a GSTR-1 summary panel from the export amendment rows and returns its counts and totals
 * as strings. Rows whose ExportType, InvoiceNo, Rate and InvoiceValue are all null are ignored.
 * Unless the flag is set, rows with ActionFlag "R" or "D" are ignored too. Supplier count, CGST,
 * SGST and Cess are always "NA".
 */
using System;
using System.Linq;
namespace EvviTo.Core {


public static partial class GSTR1Tools {
    public static GSTRSummaryPanelModel GetExpASummary(Gstr1 gstr1,bool IncludeRejectedDeletedRecord=false) {
        GSTRSummaryPanelModel retVal= new GSTRSummaryPanelModel();
        retVal.SectionTitle="ExportA";
        retVal.ViewMode = gstr1?.ViewMode;
        if (IncludeRejectedDeletedRecord) {
        retVal.NoOfSupplier="NA";
        // Rows that share export type, invoice number, date and value merge into one, so an
        // invoice split over two rate rows counts once. A null gstr1 or list makes this null
        // rather than "0".
        retVal.NoOfRecords=gstr1?.ExportAmedment?.Where(x=>(x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null )).Select(x=>new {x.ExportType,x.InvoiceNo,x.InvoiceDate,x.InvoiceValue}).Distinct().Count().ToString();
        // Summing over the same distinct set adds a split invoice's value only once.
        // Convert.ToInt64 turns a null sum into 0 and rounds a fractional total to the nearest
        // whole number.
        retVal.TotalInvoiceNoteVoucherValue=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>(x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null  )).Select(x=>new {x.ExportType,x.InvoiceNo,x.InvoiceDate,x.InvoiceValue}).Distinct().Sum(t=>t.InvoiceValue)).ToString();
        // Taxable value belongs to each rate row, so every matching row is summed, without
        // Distinct.
        retVal.TotalTaxableValue=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>(x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null  ) ).Sum(t=>t.TaxableValue)).ToString();
        retVal.TotalIGST=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>(x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null  ) ).Sum(t=>t?.IGSTAmt??0)).ToString();
        retVal.TotalCGST="NA";
        retVal.TotalSGST="NA";
        retVal.TotalCess="NA";
        // Total tax equals the IGST total, since no other tax is summed here.
        retVal.TotalTax=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>(x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null  ) ).Sum(t=>t?.IGSTAmt??0)).ToString();
        } else {
        retVal.NoOfSupplier="NA";
        // A null ActionFlag passes this filter, so only rows marked exactly R or D are left out.
        retVal.NoOfRecords=gstr1?.ExportAmedment?.Where(x=>x.ActionFlag!="R" && x.ActionFlag!="D" && (x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null )).Select(x=>new {x.ExportType,x.InvoiceNo,x.InvoiceDate,x.InvoiceValue}).Distinct().Count().ToString();
        retVal.TotalInvoiceNoteVoucherValue=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>x.ActionFlag!="R" && x.ActionFlag!="D"  && (x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null )).Select(x=>new {x.ExportType,x.InvoiceNo,x.InvoiceDate,x.InvoiceValue}).Distinct().Sum(t=>t.InvoiceValue)).ToString();
        retVal.TotalTaxableValue=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>x.ActionFlag!="R" && x.ActionFlag!="D"  && (x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null ) ) .Sum(t=>t.TaxableValue)).ToString();
        retVal.TotalIGST=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>x.ActionFlag!="R" && x.ActionFlag!="D"  && (x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null ) ) .Sum(t=>t?.IGSTAmt??0)).ToString();
        retVal.TotalCGST="NA";
        retVal.TotalSGST="NA";
        retVal.TotalCess="NA";
        retVal.TotalTax=Convert.ToInt64(gstr1?.ExportAmedment?.Where(x=>x.ActionFlag!="R" && x.ActionFlag!="D"  && (x.ExportType!=null || x.InvoiceNo!=null  || x.Rate!=null || x.InvoiceValue!=null ) ) .Sum(t=>t?.IGSTAmt??0)).ToString();
        }
        return retVal;
    }

}
}
