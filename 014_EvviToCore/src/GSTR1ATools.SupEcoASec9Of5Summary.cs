/*
 * Builds a display summary for the SupEcoASec9Of5Detail rows of a Gstr1 object. It produces a
 * distinct-ETIN count, a row count and rounded totals of SupplierVal, IGST, CGST, SGST, cess and
 * all tax combined, each written as a string onto one GSTRSummaryPanelModel. A row takes part only
 * if at least one of its ETIN, OrginalEtin, SupplierVal or tax amount fields is non-null. Unless
 * the caller asks for them, rows whose ActionFlag is exactly "R" or "D" are also dropped. Every
 * figure re-filters the collection from scratch, so the two branches differ only by that
 * ActionFlag test. A null Gstr1 or null collection yields "0" for every figure except NoOfRecords,
 * which stays null, and TotalTaxableValue, which is always "NA".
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
		/// With IncludeRejectedDeletedRecord false (the default) the else branch runs and adds the
		/// ActionFlag test to every filter; true counts every row that passes the non-null test.
		/// The returned model is always a new instance and is never null, even when gstr1A is null.
		/// </summary>
		public static GSTRSummaryPanelModel GetSupEcoASec9Of5DetailSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
		{
			GSTRSummaryPanelModel summaryPanelModel = new GSTRSummaryPanelModel();
			summaryPanelModel.SectionTitle = "SUPECOA-Sec9(5)";
			// ViewMode is copied through unchanged, and a null gstr1A leaves it null.
			summaryPanelModel.ViewMode = gstr1A?.ViewMode;
            // Scratch value shared by every total below; each block assigns it before reading it,
            // so no value carries over from one total to the next.
            long? size;
            if (IncludeRejectedDeletedRecord)
			{
				GSTRSummaryPanelModel gstrsummaryPanelModel = summaryPanelModel;
				string noOfSupplier;
				// A missing Gstr1 or collection falls back to null here, which the "0" default
				// below turns into a zero supplier count.
				if (gstr1A == null)
				{
					noOfSupplier = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail == null)
					{
						noOfSupplier = null;
					}
					else
					{
						// Keeps a row when any of these six fields is non-null. InvCessAmt is not
						// among them, so a row whose only value is a cess amount is left out of
						// every figure, including TotalCess.
						IEnumerable<Gstr1.DBSupEcoASec9Of5Detail> source = supEcoASec9Of5Detail.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null);
						if (source == null)
						{
							noOfSupplier = null;
						}
						else
						{
							IEnumerable<string> source2 = source.Select(x => x.ETIN);
							if (source2 == null)
							{
								noOfSupplier = null;
							}
							else
							{
								// Distinct treats a null ETIN as a value of its own, so rows with
								// ETINs "A", "A" and null give 3 records but a supplier count of
								// 2.
								IEnumerable<string> source3 = source2.Distinct();
								noOfSupplier = ((source3 != null) ? source3.Count<string>().ToString() : null);
							}
						}
					}
				}
				string text;
				// Unlike NoOfRecords, the supplier count never stays null: a missing Gstr1 or
				// collection shows as "0".
				if ((text = noOfSupplier) == null)
				{
					text = "0";
				}
				gstrsummaryPanelModel.NoOfSupplier = text;
				GSTRSummaryPanelModel gstrsummaryPanelModel2 = summaryPanelModel;
				string noOfRecords;
				if (gstr1A == null)
				{
					noOfRecords = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail2 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail2 == null)
					{
						noOfRecords = null;
					}
					else
					{
						// Counts the same filtered rows as above; without a Gstr1 or a collection,
						// NoOfRecords is left null rather than "0".
						noOfRecords = supEcoASec9Of5Detail2.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Count<Gstr1.DBSupEcoASec9Of5Detail>().ToString();
					}
				}
				gstrsummaryPanelModel2.NoOfRecords = noOfRecords;
				GSTRSummaryPanelModel gstrsummaryPanelModel3 = summaryPanelModel;
				string totalInvoiceNoteVoucherValue;
				if (gstr1A == null)
				{
					size = null;
					// GetValueOrDefault on the null long? gives 0, so a missing Gstr1 still
					// displays "0" for this total.
					totalInvoiceNoteVoucherValue = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail3 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail3 == null)
					{
						size = null;
						totalInvoiceNoteVoucherValue = size.GetValueOrDefault().ToString();
					}
					else
					{
						// This filter leaves out OrginalEtin, but a row kept only by OrginalEtin
						// has a null SupplierVal, which Sum skips, so the total matches the
						// six-field filter. Sum over double? values ignores nulls and yields 0,
						// not null, for an empty or all-null sequence.
						double? num = supEcoASec9Of5Detail3.Where(x => x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SupplierVal);
						// Convert.ToInt64 rounds to the nearest whole number, with midpoints going
						// to the even neighbour, so 1234.5 becomes 1234 and 1235.5 becomes 1236. A
						// sum outside the long range, or NaN, throws OverflowException.
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						// A null long? would print as an empty string; since Sum above returns a
						// value, size holds the rounded total and prints as its digits, such as
						// "1236".
						totalInvoiceNoteVoucherValue = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				gstrsummaryPanelModel3.TotalInvoiceNoteVoucherValue = totalInvoiceNoteVoucherValue;
				// Taxable value is not derived for this section; the text "NA" is shown in both
				// branches.
				summaryPanelModel.TotalTaxableValue = "NA";
				// The null-conditional chain yields a null double? when gstr1A or its collection
				// is null. That boxes to a null object, for which Convert.ToInt64 returns 0,
				// giving "0" as the other totals do; non-null sums round like the ones above.
				summaryPanelModel.TotalIGST = Convert.ToInt64(gstr1A?.SupEcoASec9Of5Detail?.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)?.Sum(t => t.IGSTAmt)).ToString();
				GSTRSummaryPanelModel cgstSummaryPanelModel = summaryPanelModel;
				string totalCGST;
				if (gstr1A == null)
				{
					size = null;
					totalCGST = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail4 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail4 == null)
					{
						size = null;
						totalCGST = size.GetValueOrDefault().ToString();
					}
					else
					{
						double? num = supEcoASec9Of5Detail4.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.CGSTAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalCGST = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				cgstSummaryPanelModel.TotalCGST = totalCGST;
				GSTRSummaryPanelModel sgstSummaryPanelModel = summaryPanelModel;
				string totalSGST;
				if (gstr1A == null)
				{
					size = null;
					totalSGST = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail5 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail5 == null)
					{
						size = null;
						totalSGST = size.GetValueOrDefault().ToString();
					}
					else
					{
						double? num = supEcoASec9Of5Detail5.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.SGSTAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalSGST = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				sgstSummaryPanelModel.TotalSGST = totalSGST;
				GSTRSummaryPanelModel gstrsummaryPanelModel4 = summaryPanelModel;
				string totalCess;
				if (gstr1A == null)
				{
					size = null;
					totalCess = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail6 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail6 == null)
					{
						size = null;
						totalCess = size.GetValueOrDefault().ToString();
					}
					else
					{
						// Cess is summed only over rows picked by the six-field filter, so cess on
						// a row with none of those fields set is not counted.
						double? num = supEcoASec9Of5Detail6.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => t.InvCessAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalCess = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				gstrsummaryPanelModel4.TotalCess = totalCess;
				GSTRSummaryPanelModel taxSummaryPanelModel = summaryPanelModel;
				string totalTax;
				if (gstr1A == null)
				{
					size = null;
					totalTax = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail7 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail7 == null)
					{
						size = null;
						totalTax = size.GetValueOrDefault().ToString();
					}
					else
					{
						// Each row's IGST, CGST, SGST and cess are added with nulls as 0, and the
						// column is then summed and rounded once. TotalTax can therefore differ
						// from the rounded parts: one row with IGST 0.5 and cess 0.5 shows
						// TotalIGST "0" and TotalCess "0" but TotalTax "1".
						double? num = supEcoASec9Of5Detail7.Where(x => x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null).Sum(t => (double?)(((t != null) ? t.IGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.CGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.SGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.InvCessAmt : null).GetValueOrDefault()));
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalTax = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				taxSummaryPanelModel.TotalTax = totalTax;
			}
			else
			{
				// Produces the same figures as the branch above, but each filter first drops rows
				// whose ActionFlag equals "R" or "D" exactly. The comparison is ordinal and
				// case-sensitive, so a null flag, "r" or any other flag keeps the row.
				GSTRSummaryPanelModel gstrsummaryPanelModel5 = summaryPanelModel;
				string noOfSupplier2;
				if (gstr1A == null)
				{
					noOfSupplier2 = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail8 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail8 == null)
					{
						noOfSupplier2 = null;
					}
					else
					{
						// Both conditions must hold: a flag other than "R" or "D", and at least
						// one of the six fields set.
						IEnumerable<Gstr1.DBSupEcoASec9Of5Detail> source4 = supEcoASec9Of5Detail8.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null));
						if (source4 == null)
						{
							noOfSupplier2 = null;
						}
						else
						{
							IEnumerable<string> source5 = source4.Select(x => x.ETIN);
							if (source5 == null)
							{
								noOfSupplier2 = null;
							}
							else
							{
								IEnumerable<string> source6 = source5.Distinct();
								noOfSupplier2 = ((source6 != null) ? source6.Count<string>().ToString() : null);
							}
						}
					}
				}
				string text2;
				if ((text2 = noOfSupplier2) == null)
				{
					text2 = "0";
				}
				gstrsummaryPanelModel5.NoOfSupplier = text2;
				GSTRSummaryPanelModel gstrsummaryPanelModel6 = summaryPanelModel;
				string noOfRecords2;
				if (gstr1A == null)
				{
					// As in the other branch, no Gstr1 or collection leaves NoOfRecords null while
					// the other figures fall back to "0".
					noOfRecords2 = null;
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail9 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail9 == null)
					{
						noOfRecords2 = null;
					}
					else
					{
						noOfRecords2 = supEcoASec9Of5Detail9.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Count<Gstr1.DBSupEcoASec9Of5Detail>().ToString();
					}
				}
				gstrsummaryPanelModel6.NoOfRecords = noOfRecords2;
				GSTRSummaryPanelModel gstrsummaryPanelModel7 = summaryPanelModel;
				string totalInvoiceNoteVoucherValue2;
				if (gstr1A == null)
				{
					size = null;
					totalInvoiceNoteVoucherValue2 = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail10 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail10 == null)
					{
						size = null;
						totalInvoiceNoteVoucherValue2 = size.GetValueOrDefault().ToString();
					}
					else
					{
						// The flag test is joined with the five-field filter that omits
						// OrginalEtin; as in the other branch, this changes nothing because such
						// rows have no SupplierVal to add.
						double? num = supEcoASec9Of5Detail10.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SupplierVal);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalInvoiceNoteVoucherValue2 = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				gstrsummaryPanelModel7.TotalInvoiceNoteVoucherValue = totalInvoiceNoteVoucherValue2;
				summaryPanelModel.TotalTaxableValue = "NA";
				GSTRSummaryPanelModel igstSummaryPanelModel = summaryPanelModel;
				string totalIGST;
				if (gstr1A == null)
				{
					size = null;
					totalIGST = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail11 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail11 == null)
					{
						size = null;
						totalIGST = size.GetValueOrDefault().ToString();
					}
					else
					{
						// TotalIGST is computed here with explicit null checks instead of the
						// Convert.ToInt64 call on a nullable used in the other branch; both routes
						// give "0" for a missing Gstr1 or collection.
						double? num = supEcoASec9Of5Detail11.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.IGSTAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalIGST = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				igstSummaryPanelModel.TotalIGST = totalIGST;
				GSTRSummaryPanelModel totalCGSTsummaryPanelModel = summaryPanelModel;
				string totalCGST2;
				if (gstr1A == null)
				{
					size = null;
					totalCGST2 = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail12 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail12 == null)
					{
						size = null;
						totalCGST2 = size.GetValueOrDefault().ToString();
					}
					else
					{
						double? num = supEcoASec9Of5Detail12.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.CGSTAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalCGST2 = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				totalCGSTsummaryPanelModel.TotalCGST = totalCGST2;
				GSTRSummaryPanelModel totalSGSTsummaryPanelModel = summaryPanelModel;
				string totalSGST2;
				if (gstr1A == null)
				{
					size = null;
					totalSGST2 = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail13 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail13 == null)
					{
						size = null;
						totalSGST2 = size.GetValueOrDefault().ToString();
					}
					else
					{
						double? num = supEcoASec9Of5Detail13.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.SGSTAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalSGST2 = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				totalSGSTsummaryPanelModel.TotalSGST = totalSGST2;
				GSTRSummaryPanelModel gstrsummaryPanelModel8 = summaryPanelModel;
				string totalCess2;
				if (gstr1A == null)
				{
					size = null;
					totalCess2 = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail14 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail14 == null)
					{
						size = null;
						totalCess2 = size.GetValueOrDefault().ToString();
					}
					else
					{
						double? num = supEcoASec9Of5Detail14.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => t.InvCessAmt);
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalCess2 = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				gstrsummaryPanelModel8.TotalCess = totalCess2;
				GSTRSummaryPanelModel taxSummaryPanelModel = summaryPanelModel;
				string totalTax2;
				if (gstr1A == null)
				{
					size = null;
					totalTax2 = size.GetValueOrDefault().ToString();
				}
				else
				{
					ObservableCollection<Gstr1.DBSupEcoASec9Of5Detail> supEcoASec9Of5Detail15 = gstr1A.SupEcoASec9Of5Detail;
					if (supEcoASec9Of5Detail15 == null)
					{
						size = null;
						totalTax2 = size.GetValueOrDefault().ToString();
					}
					else
					{
						// Uses the same per-row combination of IGST, CGST, SGST and cess as above,
						// restricted to rows whose flag is neither "R" nor "D", and rounds once
						// after summing.
						double? num = supEcoASec9Of5Detail15.Where(x => x.ActionFlag != "R" && x.ActionFlag != "D" && (x.ETIN != null || x.OrginalEtin != null || x.SupplierVal != null || x.IGSTAmt != null || x.CGSTAmt != null || x.SGSTAmt != null)).Sum(t => (double?)(((t != null) ? t.IGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.CGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.SGSTAmt : null).GetValueOrDefault() + ((t != null) ? t.InvCessAmt : null).GetValueOrDefault()));
						size = ((num != null) ? new long?(Convert.ToInt64(num.GetValueOrDefault())) : null);
						totalTax2 = ((size == null) ? null : new long?(size.Value)).ToString();
					}
				}
				taxSummaryPanelModel.TotalTax = totalTax2;
			}
			// Every string figure has been set by this point, and the caller receives this one
			// instance whichever branch ran.
			return summaryPanelModel;
		}
	}
}
