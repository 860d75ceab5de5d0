/*
 * Builds the summary panel for the amended export invoices of a GSTR-1A return. Rows of
 * ExportAmedment count only if they carry an export type, invoice number, rate or invoice value,
 * and rows flagged "R" or "D" are dropped unless requested. Record count and invoice total are
 * taken over distinct invoice tuples, while taxable value and IGST add up every kept row. Supplier
 * count, CGST, SGST and cess are fixed to "NA".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
	public static partial class GSTR1ATools
	{
		/// <summary>
		/// Passing true keeps rows whose ActionFlag is "R" or "D"; false excludes them.
		/// </summary>
		public static GSTRSummaryPanelModel GetExpASummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
		{
			GSTRSummaryPanelModel Model = new GSTRSummaryPanelModel();
			Model.SectionTitle = "ExportA";
			// A null return or null list short-circuits each chain: NoOfRecords becomes null, and
			// the numeric totals reach Convert.ToInt64 as null, which yields "0".
			Model.ViewMode = gstr1A?.ViewMode;
			if (IncludeRejectedDeletedRecord)
			{
				Model.NoOfSupplier = "NA";
				// Distinct compares the anonymous objects by all four properties, so two rate rows
				// of one invoice with equal type, number, date and value count as 1 record.
				Model.NoOfRecords = gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Select((Gstr1.ExportInvAmedment x) => new
				{
					ExportType = x.ExportType,
					InvcoiceNo = x.InvoiceNo,
					InvoiceDate = x.InvoiceDate,
					InvoiceValue = x.InvoiceValue
				}).Distinct().Count()
					.ToString();
				// Summed after de-duplication, so that invoice's value of 1000 adds 1000, not
				// 2000; Convert.ToInt64 rounds ties to even, e.g. 1234.5 becomes 1234.
				Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Select((Gstr1.ExportInvAmedment x) => new
				{
					ExportType = x.ExportType,
					InvcoiceNo = x.InvoiceNo,
					InvoiceDate = x.InvoiceDate,
					InvoiceValue = x.InvoiceValue
				}).Distinct().Sum(x => x.InvoiceValue)).ToString();
				// Not de-duplicated: each rate row of an invoice adds its own taxable value.
				Model.TotalTaxableValue = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInvAmedment t) => t.TaxableValue)).ToString();
				// A missing IGST amount counts as 0.
				Model.TotalIGST = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInvAmedment t) => t?.IGSTAmt ?? 0.0)).ToString();
				Model.TotalCGST = "NA";
				Model.TotalSGST = "NA";
				Model.TotalCess = "NA";
				// Equals the IGST total, since no other tax is summed for this section.
				Model.TotalTax = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue).Sum((Gstr1.ExportInvAmedment t) => t?.IGSTAmt ?? 0.0)).ToString();
			}
			else
			{
				Model.NoOfSupplier = "NA";
				// Same totals as above, but rows with a null ActionFlag still pass while "R" and
				// "D" are skipped.
				Model.NoOfRecords = gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Select((Gstr1.ExportInvAmedment x) => new
				{
					ExportType = x.ExportType,
					InvcoiceNo = x.InvoiceNo,
					InvoiceDate = x.InvoiceDate,
					InvoiceValue = x.InvoiceValue
				}).Distinct().Count()
					.ToString();
				Model.TotalInvoiceNoteVoucherValue = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Select((Gstr1.ExportInvAmedment x) => new
				{
					ExportType = x.ExportType,
					InvcoiceNo = x.InvoiceNo,
					InvoiceDate = x.InvoiceDate,
					InvoiceValue = x.InvoiceValue
				}).Distinct().Sum(x => x.InvoiceValue)).ToString();
				Model.TotalTaxableValue = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInvAmedment t) => t.TaxableValue)).ToString();
				Model.TotalIGST = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInvAmedment t) => t?.IGSTAmt ?? 0.0)).ToString();
				Model.TotalCGST = "NA";
				Model.TotalSGST = "NA";
				Model.TotalCess = "NA";
				Model.TotalTax = Convert.ToInt64(gstr1A?.ExportAmedment?.Where((Gstr1.ExportInvAmedment x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ExportType != null || x.InvoiceNo != null || x.Rate.HasValue || x.InvoiceValue.HasValue)).Sum((Gstr1.ExportInvAmedment t) => t?.IGSTAmt ?? 0.0)).ToString();
			}
			return Model;
		}
	}
}
