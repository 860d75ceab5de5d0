/*
 * Builds summary panel figures for three sections of a GSTR-4 return: the B2burs, B2burAs and
 * ImportServices rows. Each method fills one GSTRSummaryPanelModel with string figures, using only
 * rows that have an invoice value or an invoice number. Record counts and invoice values are taken
 * over distinct invoices. Taxable value and tax totals add every row and are converted to whole
 * numbers.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
	public static partial class GSTR4Tools
	{
		public static GSTRSummaryPanelModel GetB2BUrSummary(Gstr4 gstr4)
		{
			// Supplier count is not computed for this section, so it is fixed to "NA".
			GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel()
			{
				SectionTitle = "B2BUR",
				ViewMode = gstr4.ViewMode,
				NoOfSupplier = "NA"
			};
			// Anonymous types compare by value, so Distinct merges repeated rows of one invoice.
			// Two rows with equal POS, SupplyType, InvoiceNum, InvoiceDate and an InvoiceValue of
			// 1000 count as one record.
			gstrSummaryPanelModel.NoOfRecords = gstr4.B2burs.Where(x=> x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
			// Summing after Distinct adds each invoice's value once, so that two-row invoice gives
			// 1000, not 2000. This total is not converted to a whole number.
			gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = gstr4.B2burs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue).ToString();
			// This and the tax totals below sum every matching row, so rows of 400 and 600 under
			// one invoice give 1000. Convert.ToInt64 turns a null result into 0 and rounds a
			// decimal or double sum to the nearest whole number, ties to even, so 10.5 gives 10.
			gstrSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t.TaxableValue)).ToString();
			gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalCess = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
			// A row's tax is IGST plus CGST plus SGST plus cess, with any missing amount taken as
			// 0. For example, IGST 18, CGST 0, SGST missing and cess 2 add 20.
			gstrSummaryPanelModel.TotalTax = Convert.ToInt64(gstr4?.B2burs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
			return gstrSummaryPanelModel;
		}

		/// <summary>
		/// Same steps as GetB2BUrSummary, applied to B2burAs under the title "B2BURA". A change to
		/// one method does not carry over to the other.
		/// </summary>
		public static GSTRSummaryPanelModel GetB2BUrASummary(Gstr4 gstr4)
		{
			GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel()
			{
				SectionTitle = "B2BURA",
				ViewMode = gstr4.ViewMode,
				NoOfSupplier = "NA"
			};
			gstrSummaryPanelModel.NoOfRecords = gstr4.B2burAs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
			gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = gstr4.B2burAs.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.SupplyType, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue).ToString();
			gstrSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t.TaxableValue)).ToString();
			gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalCGST = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.CGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalSGST = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.SGSTAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalCess = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
			gstrSummaryPanelModel.TotalTax = Convert.ToInt64(gstr4?.B2burAs?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => (t?.IGSTAmt ?? 0) + (t?.CGSTAmt ?? 0) + (t?.SGSTAmt ?? 0) + (t?.InvCessAmt ?? 0))).ToString();
			return gstrSummaryPanelModel;
		}
		public static GSTRSummaryPanelModel GetIMPSSummary(Gstr4 gstr4)
		{
			GSTRSummaryPanelModel gstrSummaryPanelModel = new GSTRSummaryPanelModel()
			{
				SectionTitle = "IMPS",
				ViewMode = gstr4.ViewMode,
				NoOfSupplier = "NA"
			};
			// The distinct key here is POS, InvoiceNum, InvoiceDate and InvoiceValue, without
			// SupplyType.
			gstrSummaryPanelModel.NoOfRecords = gstr4.ImportServices.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count().ToString();
			gstrSummaryPanelModel.TotalInvoiceNoteVoucherValue = gstr4.ImportServices.Where(x => x.InvoiceValue != null || x.InvoiceNum != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Sum(t => t.InvoiceValue).ToString();
			gstrSummaryPanelModel.TotalTaxableValue = Convert.ToInt64(gstr4?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t.TaxableValue)).ToString();
			gstrSummaryPanelModel.TotalIGST = Convert.ToInt64(gstr4?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.IGSTAmt ?? 0)).ToString();
			// CGST and SGST are reported as "NA" rather than 0, because this section reads only
			// IGST and cess.
			gstrSummaryPanelModel.TotalCGST = "NA";
			gstrSummaryPanelModel.TotalSGST = "NA";
			gstrSummaryPanelModel.TotalCess = Convert.ToInt64(gstr4?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => t?.InvCessAmt ?? 0)).ToString();
			// Total tax here is IGST plus cess only, so IGST 180 and cess 20 give 200.
			gstrSummaryPanelModel.TotalTax = Convert.ToInt64(gstr4?.ImportServices?.Where(x => x.InvoiceValue != null || x.InvoiceNum != null)?.Sum(t => (t?.IGSTAmt ?? 0) +  (t?.InvCessAmt ?? 0))).ToString();
			return gstrSummaryPanelModel;
		}
	}
}
