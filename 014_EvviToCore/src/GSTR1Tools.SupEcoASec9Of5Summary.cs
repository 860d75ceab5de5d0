/*
 * Builds the summary panel for the SUPECOA Sec 9(5) section from a Gstr1's SupEcoASec9Of5Detail
 * rows by counting and totalling them with LINQ. One flag picks between two copies of the same
 * queries: one keeps every row that holds any data, and the other also drops rows flagged "R" or
 * "D". Each query re-reads the list on its own, so nothing is shared between the queries except
 * the panel being filled. Money totals are summed as nullable doubles and then rounded to whole
 * numbers and turned into strings.
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
	public static partial class GSTR1Tools
	{
		/// <summary>
		/// A null gstr1 is allowed and gives a panel with zero totals. When
		/// IncludeRejectedDeletedRecord is false, rows whose ActionFlag is "R" or "D" are left out.
		/// </summary>
		public static GSTRSummaryPanelModel GetSupEcoASec9Of5DetailSummary(Gstr1 gstr1, bool IncludeRejectedDeletedRecord = false)
		{
			GSTRSummaryPanelModel gstrsummaryPanelModel = new GSTRSummaryPanelModel();
			gstrsummaryPanelModel.SectionTitle = "SUPECOA-Sec9(5)";
			// ViewMode is null when gstr1 is null.
			gstrsummaryPanelModel.ViewMode = gstr1?.ViewMode;
			// A row counts only if ETIN or OrginalEtin is set, or if SupplierVal, IGSTAmt, CGSTAmt
			// or SGSTAmt has a value. A row that holds only InvCessAmt is ignored.
			if (IncludeRejectedDeletedRecord)
			{
				// This counts distinct ETIN values, and null counts as one value. For example,
				// ETINs "A", "A" and null give 2. If gstr1 or its list is null, the result is "0".
				gstrsummaryPanelModel.NoOfSupplier = ((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Select((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN)?.Distinct<string>()?.Count<string>().ToString() ?? "0";
				// This has no "0" fallback, so NoOfRecords stays null when gstr1 or the list is
				// null.
				gstrsummaryPanelModel.NoOfRecords = ((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Count((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).ToString();
				// This filter does not test OrginalEtin. Sum skips null values, and
				// Convert.ToInt64 receives the nullable result as an object: null becomes 0, and
				// other values round to the nearest even whole number, so 2.5 becomes 2 and 3.5
				// becomes 4.
				gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.SupplierVal)).ToString();
				// This section has no taxable value, so the panel shows the literal "NA".
				gstrsummaryPanelModel.TotalTaxableValue = "NA";
				gstrsummaryPanelModel.TotalIGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.IGSTAmt)).ToString();
				gstrsummaryPanelModel.TotalCGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.CGSTAmt)).ToString();
				gstrsummaryPanelModel.TotalSGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.SGSTAmt)).ToString();
				gstrsummaryPanelModel.TotalCess = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.InvCessAmt)).ToString();
				// Each null component counts as 0, and the row total is rounded only after
				// summing. For example, IGST 0.4 plus cess 0.4 gives TotalTax "1", while TotalIGST
				// and TotalCess each show "0".
				gstrsummaryPanelModel.TotalTax = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
				return gstrsummaryPanelModel;
			}
			// A null ActionFlag passes both tests, so such rows are kept. Only the exact uppercase
			// strings "R" and "D" are excluded.
			gstrsummaryPanelModel.NoOfSupplier = ((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue))?.Select((Gstr1.DBSupEcoASec9Of5Detail x) => x.ETIN)?.Distinct<string>()?.Count<string>().ToString() ?? "0";
			gstrsummaryPanelModel.NoOfRecords = ((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Count((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).ToString();
			// As in the other branch, this value filter leaves out OrginalEtin while the count
			// filters include it.
			gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.SupplierVal)).ToString();
			gstrsummaryPanelModel.TotalTaxableValue = "NA";
			gstrsummaryPanelModel.TotalIGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.IGSTAmt)).ToString();
			gstrsummaryPanelModel.TotalCGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.CGSTAmt)).ToString();
			gstrsummaryPanelModel.TotalSGST = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.SGSTAmt)).ToString();
			gstrsummaryPanelModel.TotalCess = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => t.InvCessAmt)).ToString();
			// This gives the same four-part total as the other branch, with a component that has
			// no value counting as 0 before rounding.
			gstrsummaryPanelModel.TotalTax = Convert.ToInt64(((gstr1 != null) ? gstr1.SupEcoASec9Of5Detail : null)?.Where((Gstr1.DBSupEcoASec9Of5Detail x) => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal.HasValue || x.IGSTAmt.HasValue || x.CGSTAmt.HasValue || x.SGSTAmt.HasValue)).Sum((Gstr1.DBSupEcoASec9Of5Detail t) => (t?.IGSTAmt ?? 0.0) + (t?.CGSTAmt ?? 0.0) + (t?.SGSTAmt ?? 0.0) + (t?.InvCessAmt ?? 0.0))).ToString();
			return gstrsummaryPanelModel;
		}
	}
}
