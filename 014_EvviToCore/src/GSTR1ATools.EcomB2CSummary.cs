/*
 * Builds the summary panel for the e-commerce B2C section of a Gstr1 return from its EcomB2cDetail
 * rows. A row is skipped as blank unless at least one of STIN, POS, SupplyType or TaxableValue is
 * set. When the flag is false, rows whose ActionFlag is "R" or "D" are dropped as well. From the
 * rows that remain, the method fills a distinct row count and whole-number totals for taxable
 * value, IGST, CGST, SGST, cess and overall tax. Each figure re-runs the same filter over the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace EvviTo.Core
{
	public static partial class GSTR1ATools
	{
		/// <summary>
		/// The flag picks one of two branches that differ only in the row filter: true keeps every
		/// non-blank row whatever its ActionFlag, false also drops rows flagged "R" or "D". A null
		/// gstr1A or a null EcomB2cDetail is tolerated rather than rejected.
		/// </summary>
		public static GSTRSummaryPanelModel GetEcomB2cDetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
		{
			GSTRSummaryPanelModel gSTRSummaryPanelModel = new GSTRSummaryPanelModel();
			gSTRSummaryPanelModel.SectionTitle = "ECOM - B2C";
			// The null-conditional leaves ViewMode null when no return is passed.
			gSTRSummaryPanelModel.ViewMode = gstr1A?.ViewMode;
			if (IncludeRejectedDeletedRecord)
			{
				// Supplier count and invoice value are not derived for this section, so both are
				// fixed at "NA" in either branch.
				gSTRSummaryPanelModel.NoOfSupplier = "NA";
				GSTRSummaryPanelModel gSTRSummaryPanelModel2 = gSTRSummaryPanelModel;
				Gstr1 gstr1 = gstr1A;
				string noOfRecords;
				if (gstr1 == null)
				{
					noOfRecords = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr1.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						noOfRecords = null;
					}
					else
					{
						// Projecting to an anonymous type makes Distinct compare rows by the
						// values of these five members, not by object identity. Rate takes part in
						// the comparison even though the blank-row test ignores it.
						var source = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select new
						{
							x.STIN,
							x.POS,
							x.SupplyType,
							x.Rate,
							x.TaxableValue
						};
						// For example, three rows where two share STIN, POS, SupplyType, Rate and
						// TaxableValue give "2".
						noOfRecords = source.Distinct().Count().ToString();
					}
				}
				// NoOfRecords stays null when the return or its collection is missing. The totals
				// below show "0" in that case instead.
				gSTRSummaryPanelModel2.NoOfRecords = noOfRecords;
				gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
				GSTRSummaryPanelModel gSTRSummaryPanelModel3 = gSTRSummaryPanelModel;
				Gstr1 gstr2 = gstr1A;
				double? totalTaxableValue;
				if (gstr2 == null)
				{
					totalTaxableValue = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr2.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalTaxableValue = null;
					}
					else
					{
						// Rows pass this filter on the same terms as the count above, so totals
						// and count cover the same rows, though duplicates are summed once per row
						// here.
						IEnumerable<Gstr1.DBEcomB2cDetail> arg = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						// The Sum overload for double? skips rows whose TaxableValue is null, and
						// it returns 0 rather than null when no rows pass.
						totalTaxableValue = arg.Sum((Gstr1.DBEcomB2cDetail t) => t.TaxableValue);
					}
				}
				// A null total is boxed to a null object, which Convert.ToInt64 turns into 0. Any
				// other value is rounded half to even, so 1234.5 becomes "1234" and 1235.5 becomes
				// "1236". A value outside the long range throws OverflowException.
				gSTRSummaryPanelModel3.TotalTaxableValue = Convert.ToInt64(totalTaxableValue).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel4 = gSTRSummaryPanelModel;
				Gstr1 gstr3 = gstr1A;
				double? totalIGST;
				if (gstr3 == null)
				{
					totalIGST = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr3.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalIGST = null;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg2 = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						// Each missing tax amount counts as 0.0, so rows without IGST add nothing
						// rather than being an error.
						totalIGST = arg2.Sum((Gstr1.DBEcomB2cDetail t) => (t?.IGSTAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel4.TotalIGST = Convert.ToInt64(totalIGST).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel5 = gSTRSummaryPanelModel;
				Gstr1 gstr4 = gstr1A;
				double? totalCGST;
				if (gstr4 == null)
				{
					totalCGST = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr4.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCGST = null;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg3 = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						totalCGST = arg3.Sum((Gstr1.DBEcomB2cDetail t) => (t?.CGSTAmt) ?? 0.0);
					}
				}
				// The same rounding and null-to-zero rule as the taxable value applies to each tax
				// total.
				gSTRSummaryPanelModel5.TotalCGST = Convert.ToInt64(totalCGST).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel6 = gSTRSummaryPanelModel;
				Gstr1 gstr5 = gstr1A;
				double? totalSGST;
				if (gstr5 == null)
				{
					totalCGST = null;
					totalSGST = totalCGST;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr5.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCGST = null;
						totalSGST = totalCGST;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg4 = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						totalSGST = arg4.Sum((Gstr1.DBEcomB2cDetail t) => (t?.SGSTAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel6.TotalSGST = Convert.ToInt64(totalSGST).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel7 = gSTRSummaryPanelModel;
				Gstr1 gstr6 = gstr1A;
				double? totalCess;
				if (gstr6 == null)
				{
					totalSGST = null;
					totalCess = totalSGST;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr6.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalSGST = null;
						totalCess = totalSGST;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg5 = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						totalCess = arg5.Sum((Gstr1.DBEcomB2cDetail t) => (t?.InvCessAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel7.TotalCess = Convert.ToInt64(totalCess).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel8 = gSTRSummaryPanelModel;
				Gstr1 gstr7 = gstr1A;
				double? totalTax;
				if (gstr7 == null)
				{
					totalCess = null;
					totalTax = totalCess;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr7.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCess = null;
						totalTax = totalCess;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg6 = from x in ecomB2cDetail
						where x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue
						select x;
						// The row tax is the four amounts added, with null read as 0. For example,
						// IGST 180, CGST and SGST null, and cess 5.4 give 185.4, which rounds to
						// "185" below.
						totalTax = arg6.Sum(delegate (Gstr1.DBEcomB2cDetail t)
						{
							double? iGSTAmt = t?.IGSTAmt;
							double num = iGSTAmt.GetValueOrDefault();
							double? cGSTAmt = t?.CGSTAmt;
							double num2 = num + cGSTAmt.GetValueOrDefault();
							double? sGSTAmt = t?.SGSTAmt;
							double num3 = num2 + sGSTAmt.GetValueOrDefault();
							double? invCessAmt = t?.InvCessAmt;
							return num3 + invCessAmt.GetValueOrDefault();
						});
					}
				}
				// TotalTax is rounded once from the exact sum, so it can differ by one from the
				// four rounded totals added together.
				gSTRSummaryPanelModel8.TotalTax = Convert.ToInt64(totalTax).ToString();
			}
			else
			{
				// This branch repeats the figures above with the ActionFlag exclusion added to
				// every query.
				gSTRSummaryPanelModel.NoOfSupplier = "NA";
				GSTRSummaryPanelModel gSTRSummaryPanelModel9 = gSTRSummaryPanelModel;
				Gstr1 gstr8 = gstr1A;
				string noOfRecords;
				if (gstr8 == null)
				{
					noOfRecords = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr8.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						noOfRecords = null;
					}
					else
					{
						// The string comparison is ordinal and case-sensitive, so "r" or "d" are
						// kept, and a row with a null ActionFlag also passes. The blank-row test
						// is bracketed so it applies only after the flag check succeeds.
						var source2 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select new
						{
							x.STIN,
							x.POS,
							x.SupplyType,
							x.Rate,
							x.TaxableValue
						};
						// Here the distinct key likewise ignores ActionFlag, so a kept row and an
						// identical row differing only in its flag would count once if both
						// passed.
						noOfRecords = source2.Distinct().Count().ToString();
					}
				}
				gSTRSummaryPanelModel9.NoOfRecords = noOfRecords;
				gSTRSummaryPanelModel.TotalInvoiceNoteVoucherValue = "NA";
				GSTRSummaryPanelModel gSTRSummaryPanelModel10 = gSTRSummaryPanelModel;
				Gstr1 gstr9 = gstr1A;
				double? totalTaxableValue2;
				if (gstr9 == null)
				{
					totalTaxableValue2 = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr9.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalTaxableValue2 = null;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg7 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						// As before, a null TaxableValue on a surviving row is skipped, and an
						// all-excluded collection sums to 0.
						totalTaxableValue2 = arg7.Sum((Gstr1.DBEcomB2cDetail t) => t.TaxableValue);
					}
				}
				gSTRSummaryPanelModel10.TotalTaxableValue = Convert.ToInt64(totalTaxableValue2).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel11 = gSTRSummaryPanelModel;
				Gstr1 gstr10 = gstr1A;
				double? totalIGST2;
				if (gstr10 == null)
				{
					totalIGST2 = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr10.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalIGST2 = null;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg8 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						totalIGST2 = arg8.Sum((Gstr1.DBEcomB2cDetail t) => (t?.IGSTAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel11.TotalIGST = Convert.ToInt64(totalIGST2).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel12 = gSTRSummaryPanelModel;
				Gstr1 gstr11 = gstr1A;
				double? totalCGST2;
				if (gstr11 == null)
				{
					totalCGST2 = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr11.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCGST2 = null;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg9 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						totalCGST2 = arg9.Sum((Gstr1.DBEcomB2cDetail t) => (t?.CGSTAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel12.TotalCGST = Convert.ToInt64(totalCGST2).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel13 = gSTRSummaryPanelModel;
				Gstr1 gstr12 = gstr1A;
				double? totalSGST2;
				if (gstr12 == null)
				{
					totalCGST2 = null;
					totalSGST2 = totalCGST2;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr12.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCGST2 = null;
						totalSGST2 = totalCGST2;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg10 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						totalSGST2 = arg10.Sum((Gstr1.DBEcomB2cDetail t) => (t?.SGSTAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel13.TotalSGST = Convert.ToInt64(totalSGST2).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel14 = gSTRSummaryPanelModel;
				Gstr1 gstr13 = gstr1A;
				double? totalCess2;
				if (gstr13 == null)
				{
					totalSGST2 = null;
					totalCess2 = totalSGST2;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr13.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalSGST2 = null;
						totalCess2 = totalSGST2;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg11 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						totalCess2 = arg11.Sum((Gstr1.DBEcomB2cDetail t) => (t?.InvCessAmt) ?? 0.0);
					}
				}
				gSTRSummaryPanelModel14.TotalCess = Convert.ToInt64(totalCess2).ToString();
				GSTRSummaryPanelModel gSTRSummaryPanelModel15 = gSTRSummaryPanelModel;
				Gstr1 gstr14 = gstr1A;
				double? totalTax2;
				if (gstr14 == null)
				{
					totalCess2 = null;
					totalTax2 = totalCess2;
				}
				else
				{
					ObservableCollection<Gstr1.DBEcomB2cDetail> ecomB2cDetail = gstr14.EcomB2cDetail;
					if (ecomB2cDetail == null)
					{
						totalCess2 = null;
						totalTax2 = totalCess2;
					}
					else
					{
						IEnumerable<Gstr1.DBEcomB2cDetail> arg12 = from x in ecomB2cDetail
						where x.ActionFlag != "R" && x.ActionFlag != "D" && (x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue.HasValue)
						select x;
						// The per-row tax is the same four-part sum as in the first branch,
						// applied only to rows not flagged "R" or "D".
						totalTax2 = arg12.Sum(delegate (Gstr1.DBEcomB2cDetail t)
						{
							double? iGSTAmt = t?.IGSTAmt;
							double num4 = iGSTAmt.GetValueOrDefault();
							double? cGSTAmt = t?.CGSTAmt;
							double num5 = num4 + cGSTAmt.GetValueOrDefault();
							double? sGSTAmt = t?.SGSTAmt;
							double num6 = num5 + sGSTAmt.GetValueOrDefault();
							double? invCessAmt = t?.InvCessAmt;
							return num6 + invCessAmt.GetValueOrDefault();
						});
					}
				}
				gSTRSummaryPanelModel15.TotalTax = Convert.ToInt64(totalTax2).ToString();
			}
			// Every numeric field is a whole-number string, while NoOfRecords may be null. The
			// caller gets the panel as a single object with no further state kept here.
			return gSTRSummaryPanelModel;
		}
	}
}
