/*
 * Builds a net summary of credit and debit note rows from a `Gstr1` object. The single static
 * method reads `gstr1A.CreditDebitsRegDealer` and uses its two flags to pick one of four row
 * filters. It then computes two distinct counts and seven money totals. For each total, it sums
 * the rows whose `NoteType` is not "C" and the rows whose `NoteType` is "C" separately, rounds
 * each side to a whole number, and subtracts the second from the first. The results are written as
 * strings onto a new `GSTRSummaryPanelModel`. Nothing is shared between calls and the input is
 * only read. A null input yields a model whose figures are all "0".
 */
using System;
using System.Linq;

namespace EvviTo.Core
{
    public static partial class GSTR1ATools
	{
		/// <summary>
		/// Both flags default to false, so a call with no optional arguments takes the final
		/// branch, which applies both exclusions. When `IncludeRejectedDeletedRecord` is false,
		/// rows whose `ActionFlag` is exactly "R" or "D" are dropped. When
		/// `IncludeReverseChargeRecord` is false, rows whose `ReverseCharge` is exactly "Y" are
		/// dropped. `gstr1A` may be null: every query falls back to `Enumerable.Empty`, so counts
		/// come out as "0" and totals as "0".
		/// </summary>
		public static GSTRSummaryPanelModel GetCdnrSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false, bool IncludeReverseChargeRecord = false)
		{
			// A fresh model is created on every call, so the caller owns the returned object and
			// can change it without affecting later calls.
			GSTRSummaryPanelModel gstrsummaryPanelModel = new GSTRSummaryPanelModel();
			// The title is the same for all four flag combinations; only the figures below depend
			// on the flags.
			gstrsummaryPanelModel.SectionTitle = "CDNR [Net]";
			// `ViewMode` is copied straight from the input and is null only when `gstr1A` itself
			// is null. The figures are still filled in that case, as zeros.
			gstrsummaryPanelModel.ViewMode = ((gstr1A != null) ? gstr1A.ViewMode : null);
			// The outer flag decides whether the `ActionFlag` filter is applied and the inner flag
			// decides whether the `ReverseCharge` filter is applied. All four branches compute the
			// same nine figures in the same order and differ only in their where clauses. A change
			// to one figure therefore has to be repeated in all four branches.
			if (IncludeRejectedDeletedRecord)
			{
				// With both flags true, the only test a row must pass is that at least one of
				// `CGSTIN`, `InvoiceValue` or `NoteNum` is non-null. This drops rows that are
				// entirely blank in those three fields, whatever their flags say.
				if (IncludeReverseChargeRecord)
				{
					// Counts distinct `CGSTIN` strings among the qualifying rows. A row can
					// qualify with a null `CGSTIN` if it has a note number or invoice value, and
					// `Distinct` then treats null as one more value. For example, `CGSTIN`s "A",
					// "A", "B" and null give "3".
					gstrsummaryPanelModel.NoOfSupplier = (from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					where x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null
					select x).Select((Gstr1.CreditDebitRegistredDealer x) => x.CGSTIN)
					select x).Distinct<string>().Count<string>().ToString() ?? "0";
					// Anonymous-type instances compare equal when all eight members are equal, so
					// rows that repeat the same note header count once here even if their
					// `TaxableValue` or tax amounts differ. For example, one note split into two
					// rows for two tax rates counts as 1 record. Because `NoteType` is part of the
					// key, a debit and a credit note sharing a number count as 2.
					gstrsummaryPanelModel.NoOfRecords = ((from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					where x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null
					select x).Select((Gstr1.CreditDebitRegistredDealer x) => new
					{
						x.CGSTIN,
						x.NoteNum,
						x.NoteDate,
						x.PreGSTRegime,
						x.InvoiceNum,
						x.InvoiceDate,
						x.NoteType,
						x.InvoiceValue
					})
					select x).Distinct().Count().ToString() ?? "0");
					// Debit side of the invoice value: every qualifying row whose `NoteType` is
					// anything other than "C", null included. Rows are first deduplicated on the
					// same eight fields used for `NoOfRecords`, then `InvoiceValue` is summed.
					// Summing `double?` skips nulls and yields 0 for an empty sequence, so the
					// cast to `double` always has a value. Example: two rate rows of one note,
					// each carrying 1180, add 1180 once, not 2360.
					double t1 = (double)(
					    from t in (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                                {
                                    // Copying each field into a local only gives the anonymous
                                    // type lowercase member names. Its equality still compares all
                                    // eight values, matching the `NoOfRecords` key above.
                                    string cgstin = x.CGSTIN;
                                    string notenum = x.NoteNum;
                                    DateTime? notedate = x.NoteDate;
                                    string pregstregime = x.PreGSTRegime;
                                    string invnum = x.InvoiceNum;
                                    DateTime? invdate = x.InvoiceDate;
                                    string notetype = x.NoteType;
                                    double? invvalue = x.InvoiceValue;
                                    return new
                                    {
                                        cgstin,
                                        notenum,
                                        notedate,
                                        pregstregime,
                                        invnum,
                                        invdate,
                                        notetype,
                                        invvalue
                                    };
                                })
                                select t).Distinct().Sum(t => t.invvalue);
					// `Convert.ToInt64(double)` rounds to the nearest integer and sends exact
					// halves to the even neighbour, so 2.5 becomes 2 and 3.5 becomes 4. A value
					// outside the `long` range throws `OverflowException`.
					long num = Convert.ToInt64(t1);
					// Credit side: only rows whose `NoteType` is exactly "C". The string
					// comparison is ordinal and case-sensitive, so a lowercase "c" lands on the
					// debit side above and is added instead of subtracted.
					double t2 = (double)(
					    from t in (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                                {
                                    string cgstin = x.CGSTIN;
                                    string notenum = x.NoteNum;
                                    DateTime? notedate = x.NoteDate;
                                    string pregstregime = x.PreGSTRegime;
                                    string invnum = x.InvoiceNum;
                                    DateTime? invdate = x.InvoiceDate;
                                    string notetype = x.NoteType;
                                    double? invvalue = x.InvoiceValue;
                                    return new
                                    {
                                        cgstin,
                                        notenum,
                                        notedate,
                                        pregstregime,
                                        invnum,
                                        invdate,
                                        notetype,
                                        invvalue
                                    };
                                })
                                select t).Distinct().Sum(t => t.invvalue);
					long num2 = Convert.ToInt64(t2);
					// Each side is rounded before the subtraction, so the net can differ from
					// rounding the exact difference. For example, a debit side of 10.4 becomes 10
					// and a credit side of 2.6 becomes 3, giving "7" where the exact net 7.8 would
					// round to 8. If credits exceed debits, the string starts with a minus sign.
					gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = (num - num2).ToString();
					// Unlike the invoice value, `TaxableValue` is summed over every qualifying row
					// with no deduplication. Each rate row of a multi-row note therefore
					// contributes its own taxable amount.
					double t3 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.TaxableValue));
					// Rounded on its own before being paired with the credit-side taxable total.
					long num3 = Convert.ToInt64(t3);
					double t4 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.TaxableValue));
					// Credit-side taxable total, rounded with the same half-to-even rule as the
					// debit side.
					long num4 = Convert.ToInt64(t4);
					// Example: debit rows with taxable values 1000 and 500.5 give 1500 after
					// rounding (the half goes to even), and a credit row of 200 gives 200, so the
					// result is "1300".
					gstrsummaryPanelModel.TotalTaxableValue = (num3 - num4).ToString();
					// A null `IGSTAmt` is treated as 0, so a row missing this amount still counts
					// toward the other totals without affecting this one.
					double t5 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.IGSTAmt ?? 0.0));
					// Like every figure here, this rounding happens per side and per tax head,
					// never per row.
					long num5 = Convert.ToInt64(t5);
					double t6 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.IGSTAmt ?? 0.0));
					// Credit-side `IGST` total, whole number only; fractions below one half on
					// this side vanish.
					long num6 = Convert.ToInt64(t6);
					// Net `IGST` as a string, e.g. 180 on debit notes minus 54 on credit notes
					// gives "126".
					gstrsummaryPanelModel.TotalIGST = (num5 - num6).ToString();
					// `CGST` follows the same pattern as `IGST`: null amounts count as 0, and the
					// rows are not deduplicated.
					double t7 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.CGSTAmt ?? 0.0));
					long num7 = Convert.ToInt64(t7);
					double t8 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.CGSTAmt ?? 0.0));
					long num8 = Convert.ToInt64(t8);
					// Net `CGST`, computed from the two separately rounded sides above.
					gstrsummaryPanelModel.TotalCGST = (num7 - num8).ToString();
					// `SGST` debit side, with the same filter and null handling as the other tax
					// heads.
					double t9 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.SGSTAmt ?? 0.0));
					long num9 = Convert.ToInt64(t9);
					double t10 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.SGSTAmt ?? 0.0));
					long num10 = Convert.ToInt64(t10);
					// Net `SGST`. A row can carry `IGST` and `SGST` together and each is counted
					// under its own head.
					gstrsummaryPanelModel.TotalSGST = (num9 - num10).ToString();
					// Cess is read from `InvCessAmt`, with null treated as 0.
					double t11 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.InvCessAmt ?? 0.0));
					long num11 = Convert.ToInt64(t11);
					double t12 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => t.InvCessAmt ?? 0.0));
					long num12 = Convert.ToInt64(t12);
					// Net cess; "0" when no qualifying row carries a cess amount.
					gstrsummaryPanelModel.TotalCess = (num11 - num12).ToString();
					// The tax total adds the four amounts per row and rounds the grand sum once
					// per side. It can therefore disagree with the four separate net totals added
					// together. For example, `IGST` 0.5 and `CGST` 0.5 each round to 0, while
					// their combined 1.0 gives a `TotalTax` of "1".
					double t13 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
					long num13 = Convert.ToInt64(t13);
					double t14 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                            select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
					long num14 = Convert.ToInt64(t14);
					// Net total tax. This is the last figure of this branch, and every model
					// property is now set.
					gstrsummaryPanelModel.TotalTax = (num13 - num14).ToString();
				}
				else
				{
					// Second branch: rejected and deleted rows are kept, but reverse-charge rows
					// are dropped. Only a `ReverseCharge` of exactly "Y" excludes a row, so null,
					// "N" or any other value keeps it. The null-`CGSTIN` rule for supplier
					// counting still applies here.
					gstrsummaryPanelModel.NoOfSupplier = (from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					where (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y"
					select x).Select((Gstr1.CreditDebitRegistredDealer x) => x.CGSTIN)
					select x).Distinct<string>().Count<string>().ToString() ?? "0";
					// Same eight-field distinct record count as the first branch, restricted to
					// non-reverse-charge rows.
					gstrsummaryPanelModel.NoOfRecords = ((from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					where (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null) && x.ReverseCharge != "Y"
					select x).Select((Gstr1.CreditDebitRegistredDealer x) => new
					{
						x.CGSTIN,
						x.NoteNum,
						x.NoteDate,
						x.PreGSTRegime,
						x.InvoiceNum,
						x.InvoiceDate,
						x.NoteType,
						x.InvoiceValue
					})
					select x).Distinct().Count().ToString() ?? "0");
					// Debit-side deduplicated invoice value, now also requiring `ReverseCharge`
					// not equal to "Y".
					double t15 = (double)(
					    from t in (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y"
                            select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                                {
                                    // These locals form the same eight-value key as the record
                                    // count, so the rows summed here line up with the rows counted
                                    // there.
                                    string cgstin = x.CGSTIN;
                                    string notenum = x.NoteNum;
                                    DateTime? notedate = x.NoteDate;
                                    string pregstregime = x.PreGSTRegime;
                                    string invnum = x.InvoiceNum;
                                    DateTime? invdate = x.InvoiceDate;
                                    string notetype = x.NoteType;
                                    double? invvalue = x.InvoiceValue;
                                    return new
                                    {
                                        cgstin,
                                        notenum,
                                        notedate,
                                        pregstregime,
                                        invnum,
                                        invdate,
                                        notetype,
                                        invvalue
                                    };
                                })
                                select t).Distinct().Sum(t => t.invvalue);
					// Rounded half-to-even; a debit total of 999.5 becomes 1000 and 998.5 becomes
					// 998.
					long num15 = Convert.ToInt64(t15);
					// Credit-side deduplicated invoice value, excluding reverse-charge rows.
					// `NoteType` must be exactly "C".
					double t16 = (double)(
					    from t in (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                                {
                                    string cgstin = x.CGSTIN;
                                    string notenum = x.NoteNum;
                                    DateTime? notedate = x.NoteDate;
                                    string pregstregime = x.PreGSTRegime;
                                    string invnum = x.InvoiceNum;
                                    DateTime? invdate = x.InvoiceDate;
                                    string notetype = x.NoteType;
                                    double? invvalue = x.InvoiceValue;
                                    return new
                                    {
                                        cgstin,
                                        notenum,
                                        notedate,
                                        pregstregime,
                                        invnum,
                                        invdate,
                                        notetype,
                                        invvalue
                                    };
                                })
                                select t).Distinct().Sum(t => t.invvalue);
					// Credit side rounded independently of the debit side before the subtraction.
					long num16 = Convert.ToInt64(t16);
					// Net invoice/note value for non-reverse-charge rows; can be negative when
					// credit notes dominate.
					gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = (num15 - num16).ToString();
					// Taxable values are summed row by row, so duplicate header rows each add
					// their own taxable amount here.
					double t17 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.TaxableValue));
					long num17 = Convert.ToInt64(t17);
					double t18 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.TaxableValue));
					long num18 = Convert.ToInt64(t18);
					// Net taxable value for non-reverse-charge rows.
					gstrsummaryPanelModel.TotalTaxableValue = (num17 - num18).ToString();
					// `IGST` debit side for this filter; a null amount contributes 0.
					double t19 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.IGSTAmt ?? 0.0));
					long num19 = Convert.ToInt64(t19);
					double t20 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.IGSTAmt ?? 0.0));
					long num20 = Convert.ToInt64(t20);
					// Net `IGST` without reverse-charge rows.
					gstrsummaryPanelModel.TotalIGST = (num19 - num20).ToString();
					// `CGST` debit side, same null-as-zero rule.
					double t21 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.CGSTAmt ?? 0.0));
					long num21 = Convert.ToInt64(t21);
					double t22 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.CGSTAmt ?? 0.0));
					long num22 = Convert.ToInt64(t22);
					// Net `CGST` for this branch.
					gstrsummaryPanelModel.TotalCGST = (num21 - num22).ToString();
					// `SGST` debit side; a row with `ReverseCharge` "Y" contributes nothing even
					// if its amount is non-zero.
					double t23 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.SGSTAmt ?? 0.0));
					long num23 = Convert.ToInt64(t23);
					double t24 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.SGSTAmt ?? 0.0));
					long num24 = Convert.ToInt64(t24);
					// Net `SGST` for this branch.
					gstrsummaryPanelModel.TotalSGST = (num23 - num24).ToString();
					// Cess debit side with the reverse-charge exclusion.
					double t25 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.InvCessAmt ?? 0.0));
					long num25 = Convert.ToInt64(t25);
					double t26 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => t.InvCessAmt ?? 0.0));
					long num26 = Convert.ToInt64(t26);
					// Net cess for this branch.
					gstrsummaryPanelModel.TotalCess = (num25 - num26).ToString();
					// Per-row sum of the four tax amounts, rounded once for the whole debit side.
					double t27 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
					long num27 = Convert.ToInt64(t27);
					double t28 = (double)(
					    (
                            from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
					        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null)
                                  && x.ReverseCharge != "Y"
                            select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
					long num28 = Convert.ToInt64(t28);
					// Net total tax without reverse-charge rows; it may differ by rounding from
					// the four separate nets added together.
					gstrsummaryPanelModel.TotalTax = (num27 - num28).ToString();
				}
			}
			else if (IncludeReverseChargeRecord)
			{
				// Third branch: reverse-charge rows are kept, but a row is dropped when
				// `ActionFlag` is exactly "R" or "D". A null or any other flag keeps the row, and
				// the comparison is case-sensitive.
				gstrsummaryPanelModel.NoOfSupplier = (from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				where (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
				select x).Select((Gstr1.CreditDebitRegistredDealer x) => x.CGSTIN)
				select x).Distinct<string>().Count<string>().ToString() ?? "0";
				// Distinct record count over rows not flagged "R" or "D", using the same
				// eight-field key.
				gstrsummaryPanelModel.NoOfRecords = ((from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				where (x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
				select x).Select((Gstr1.CreditDebitRegistredDealer x) => new
				{
					x.CGSTIN,
					x.NoteNum,
					x.NoteDate,
					x.PreGSTRegime,
					x.InvoiceNum,
					x.InvoiceDate,
					x.NoteType,
					x.InvoiceValue
				})
				select x).Distinct().Count().ToString() ?? "0");
				// Debit-side deduplicated invoice value with the action-flag exclusion applied
				// before deduplication.
				double t29 = (double)(
				    from t in (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                            {
                                // Eight-value key, identical in fields and order of meaning to the
                                // record-count key.
                                string cgstin = x.CGSTIN;
                                string notenum = x.NoteNum;
                                DateTime? notedate = x.NoteDate;
                                string pregstregime = x.PreGSTRegime;
                                string invnum = x.InvoiceNum;
                                DateTime? invdate = x.InvoiceDate;
                                string notetype = x.NoteType;
                                double? invvalue = x.InvoiceValue;
                                return new
                                {
                                    cgstin,
                                    notenum,
                                    notedate,
                                    pregstregime,
                                    invnum,
                                    invdate,
                                    notetype,
                                    invvalue
                                };
                            })
                            select t).Distinct().Sum(t => t.invvalue);
				// Rounded to the nearest whole number; an exact half goes to the even neighbour.
				long num29 = Convert.ToInt64(t29);
				// Credit-side deduplicated invoice value excluding "R" and "D" rows.
				double t30 = (double)(
				    from t in (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                            {
                                string cgstin = x.CGSTIN;
                                string notenum = x.NoteNum;
                                DateTime? notedate = x.NoteDate;
                                string pregstregime = x.PreGSTRegime;
                                string invnum = x.InvoiceNum;
                                DateTime? invdate = x.InvoiceDate;
                                string notetype = x.NoteType;
                                double? invvalue = x.InvoiceValue;
                                return new
                                {
                                    cgstin,
                                    notenum,
                                    notedate,
                                    pregstregime,
                                    invnum,
                                    invdate,
                                    notetype,
                                    invvalue
                                };
                            })
                            select t).Distinct().Sum(t => t.invvalue);
				// Credit side rounded separately, so a fraction on this side is lost or gained
				// independently of the debit side.
				long num30 = Convert.ToInt64(t30);
				// Net invoice/note value for rows not marked rejected or deleted.
				gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = (num29 - num30).ToString();
				// Taxable value, summed across every matching row with no deduplication.
				double t31 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.TaxableValue));
				long num31 = Convert.ToInt64(t31);
				double t32 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.TaxableValue));
				long num32 = Convert.ToInt64(t32);
				// Net taxable value for this branch.
				gstrsummaryPanelModel.TotalTaxableValue = (num31 - num32).ToString();
				// `IGST` debit side excluding "R"/"D" rows, with null amounts counted as 0.
				double t33 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.IGSTAmt ?? 0.0));
				long num33 = Convert.ToInt64(t33);
				double t34 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.IGSTAmt ?? 0.0));
				long num34 = Convert.ToInt64(t34);
				// Net `IGST` for this branch.
				gstrsummaryPanelModel.TotalIGST = (num33 - num34).ToString();
				// `CGST` debit side for this filter.
				double t35 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.CGSTAmt ?? 0.0));
				long num35 = Convert.ToInt64(t35);
				double t36 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.CGSTAmt ?? 0.0));
				long num36 = Convert.ToInt64(t36);
				// Net `CGST` for this branch.
				gstrsummaryPanelModel.TotalCGST = (num35 - num36).ToString();
				// `SGST` debit side for this filter.
				double t37 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.SGSTAmt ?? 0.0));
				long num37 = Convert.ToInt64(t37);
				double t38 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.SGSTAmt ?? 0.0));
				long num38 = Convert.ToInt64(t38);
				// Net `SGST` for this branch.
				gstrsummaryPanelModel.TotalSGST = (num37 - num38).ToString();
				// Cess debit side for this filter.
				double t39 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.InvCessAmt ?? 0.0));
				long num39 = Convert.ToInt64(t39);
				double t40 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.InvCessAmt ?? 0.0));
				long num40 = Convert.ToInt64(t40);
				// Net cess for this branch.
				gstrsummaryPanelModel.TotalCess = (num39 - num40).ToString();
				// Combined per-row tax, with every missing amount read as 0 so that one null does
				// not void the row.
				double t41 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
				long num41 = Convert.ToInt64(t41);
				double t42 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
				long num42 = Convert.ToInt64(t42);
				// Net total tax for rows not flagged "R" or "D".
				gstrsummaryPanelModel.TotalTax = (num41 - num42).ToString();
			}
			else
			{
				// Default branch: both exclusions apply. A row is counted only if it has one of
				// the three identifying fields, is not reverse charge "Y", and is not flagged "R"
				// or "D". Example: rows flagged (`ReverseCharge` "N", `ActionFlag` null) and ("N",
				// "R") leave only the first.
				gstrsummaryPanelModel.NoOfSupplier = (from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				where (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
				select x).Select((Gstr1.CreditDebitRegistredDealer x) => x.CGSTIN)
				select x).Distinct<string>().Count<string>().ToString() ?? "0";
				// Distinct record count under the strictest filter; duplicates on the eight header
				// fields still collapse to one.
				gstrsummaryPanelModel.NoOfRecords = ((from x in (from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				where (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
				select x).Select((Gstr1.CreditDebitRegistredDealer x) => new
				{
					x.CGSTIN,
					x.NoteNum,
					x.NoteDate,
					x.PreGSTRegime,
					x.InvoiceNum,
					x.InvoiceDate,
					x.NoteType,
					x.InvoiceValue
				})
				select x).Distinct().Count().ToString() ?? "0");
				// Debit-side invoice value under both exclusions, deduplicated before summing.
				double t43 = (double)(
				    from t in (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                            {
                                // Same eight-value key as the record count above, so the sum and
                                // the count see the same distinct rows.
                                string cgstin = x.CGSTIN;
                                string notenum = x.NoteNum;
                                DateTime? notedate = x.NoteDate;
                                string pregstregime = x.PreGSTRegime;
                                string invnum = x.InvoiceNum;
                                DateTime? invdate = x.InvoiceDate;
                                string notetype = x.NoteType;
                                double? invvalue = x.InvoiceValue;
                                return new
                                {
                                    cgstin,
                                    notenum,
                                    notedate,
                                    pregstregime,
                                    invnum,
                                    invdate,
                                    notetype,
                                    invvalue
                                };
                            })
                            select t).Distinct().Sum(t => t.invvalue);
				// Rounded half-to-even, and throws if the total exceeds the `long` range.
				long num43 = Convert.ToInt64(t43);
				// Credit-side invoice value under both exclusions; only `NoteType` "C" lands here.
				double t44 = (double)(
				    from t in (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Select(delegate (Gstr1.CreditDebitRegistredDealer x)
                            {
                                string cgstin = x.CGSTIN;
                                string notenum = x.NoteNum;
                                DateTime? notedate = x.NoteDate;
                                string pregstregime = x.PreGSTRegime;
                                string invnum = x.InvoiceNum;
                                DateTime? invdate = x.InvoiceDate;
                                string notetype = x.NoteType;
                                double? invvalue = x.InvoiceValue;
                                return new
                                {
                                    cgstin,
                                    notenum,
                                    notedate,
                                    pregstregime,
                                    invnum,
                                    invdate,
                                    notetype,
                                    invvalue
                                };
                            })
                            select t).Distinct().Sum(t => t.invvalue);
				// Credit total rounded on its own before the net is formed.
				long num44 = Convert.ToInt64(t44);
				// Net invoice/note value for the default view.
				gstrsummaryPanelModel.TotalInvoiceNoteVoucherValue = (num43 - num44).ToString();
				// Taxable value summed per row under both exclusions, without deduplication.
				double t45 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.TaxableValue));
				long num45 = Convert.ToInt64(t45);
				double t46 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.TaxableValue));
				long num46 = Convert.ToInt64(t46);
				// Net taxable value for the default view.
				gstrsummaryPanelModel.TotalTaxableValue = (num45 - num46).ToString();
				// `IGST` debit side under both exclusions.
				double t47 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.IGSTAmt ?? 0.0));
				long num47 = Convert.ToInt64(t47);
				double t48 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.IGSTAmt ?? 0.0));
				long num48 = Convert.ToInt64(t48);
				// Net `IGST` for the default view.
				gstrsummaryPanelModel.TotalIGST = (num47 - num48).ToString();
				// `CGST` debit side under both exclusions.
				double t49 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.CGSTAmt ?? 0.0));
				long num49 = Convert.ToInt64(t49);
				double t50 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.CGSTAmt ?? 0.0));
				long num50 = Convert.ToInt64(t50);
				// Net `CGST` for the default view.
				gstrsummaryPanelModel.TotalCGST = (num49 - num50).ToString();
				// `SGST` debit side under both exclusions.
				double t51 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.SGSTAmt ?? 0.0));
				long num51 = Convert.ToInt64(t51);
				double t52 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.SGSTAmt ?? 0.0));
				long num52 = Convert.ToInt64(t52);
				// Net `SGST` for the default view.
				gstrsummaryPanelModel.TotalSGST = (num51 - num52).ToString();
				// Cess debit side under both exclusions.
				double t53 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.InvCessAmt ?? 0.0));
				long num53 = Convert.ToInt64(t53);
				double t54 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => t.InvCessAmt ?? 0.0));
				long num54 = Convert.ToInt64(t54);
				// Net cess for the default view.
				gstrsummaryPanelModel.TotalCess = (num53 - num54).ToString();
				// Total tax per row across all four heads, summed and rounded once for the debit
				// side.
				double t55 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType != "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
				long num55 = Convert.ToInt64(t55);
				double t56 = (double)(
				    (
                        from x in gstr1A?.CreditDebitsRegDealer ?? Enumerable.Empty<Gstr1.CreditDebitRegistredDealer>()
				        where x.NoteType == "C" && (x.CGSTIN != null || x.InvoiceValue != null || x.NoteNum != null) && x.ReverseCharge != "Y" && x.ActionFlag != "R" && x.ActionFlag != "D"
                        select x).Sum(t => (t.IGSTAmt ?? 0.0) + (t.CGSTAmt ?? 0.0) + (t.SGSTAmt ?? 0.0) + (t.InvCessAmt ?? 0.0)));
				long num56 = Convert.ToInt64(t56);
				// Net total tax for the default view, which completes the nine figures for this
				// branch.
				gstrsummaryPanelModel.TotalTax = (num55 - num56).ToString();
			}
			// Every branch sets the same nine figures, so the caller always receives a fully
			// populated model, with "0" values when nothing qualifies.
			return gstrsummaryPanelModel;
		}
	}
}
