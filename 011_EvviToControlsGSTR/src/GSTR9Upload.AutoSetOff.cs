/*
 * Pays down two liability rows from the cash ledger balance: the row with transaction code 30003
 * is settled first, then the row with code 30002 takes whatever cash is left. Cash comes from the
 * ItcCashBalDetails field, and the rows come from DataSource.TaxPayableAndOffsetLiabilityDetails;
 * both rows are changed in place, with no copy made. The CGST and SGST sides each have five heads:
 * tax, interest, penalty, fees and other. Each head is paid only from the cash balance of the same
 * kind and side. After each row is settled, its payable and paid totals are rebuilt from its
 * fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
	public partial class GSTR9Upload : ApiUCBase
	{
		/// <summary>
		/// Click handler that does the whole set-off in one pass. It returns nothing and reports
		/// failure only through the log. ItcCashBalDetails must already be loaded before the click,
		/// or no Paid field is written.
		/// </summary>
		private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Remaining cash per head. Each value starts at zero and goes down as payments are
				// recorded, first against the 30003 row and then against the 30002 row.
				double cashCgstTax = 0.0;
				double cashSgstTax = 0.0;
				double cashCgstInterest = 0.0;
				double cashSgstInterest = 0.0;
				double cashCgstFee = 0.0;
				double cashSgstFee = 0.0;
				double cashCgstPenalty = 0.0;
				double cashSgstPenalty = 0.0;
				double cashCgstOther = 0.0;
				double cashSgstOther = 0.0;
				// Amounts still owed on the 30002 row. Each stays zero when that row is absent, so
				// none of the 30002 payment blocks can run.
				double firstCgstTax = 0.0;
				double firstSgstTax = 0.0;
				double firstCgstInterest = 0.0;
				double firstSgstInterest = 0.0;
				double firstCgstPenalty = 0.0;
				double firstSgstPenalty = 0.0;
				double firstCgstFees = 0.0;
				double firstSgstFees = 0.0;
				double firstCgstOther = 0.0;
				double firstSgstOther = 0.0;
				// Amounts still owed on the 30003 row. Each stays zero when that row is absent, so
				// none of the 30003 payment blocks can run.
				double secondCgstTax = 0.0;
				double secondSgstTax = 0.0;
				double secondCgstInterest = 0.0;
				double secondSgstInterest = 0.0;
				double secondCgstPenalty = 0.0;
				double secondSgstPenalty = 0.0;
				double secondCgstFees = 0.0;
				double secondSgstFees = 0.0;
				double secondCgstOther = 0.0;
				double secondSgstOther = 0.0;
				// With no cash balance loaded, every cash head stays zero and no Paid field is
				// written, but the totals below are still recomputed. Each balance is taken in
				// whole rupees, rounded down, so no Paid figure can exceed the cash held.
				ItcCashBalanceDetails itcCashBalDetails = this.ItcCashBalDetails;
				if (itcCashBalDetails != null)
				{
					// Math.Floor also moves a negative balance further down, for example -3.2 to
					// -4. Such a head then fails every greater-than-zero check, so nothing is paid
					// from it.
					cashCgstTax = Math.Floor(itcCashBalDetails.Cash_CgstTax ?? 0.0);
					cashSgstTax = Math.Floor(itcCashBalDetails.Cash_SgstTax ?? 0.0);
					cashCgstInterest = Math.Floor(itcCashBalDetails.Cash_CgstInterest ?? 0.0);
					cashSgstInterest = Math.Floor(itcCashBalDetails.Cash_SgstInterest ?? 0.0);
					cashCgstFee = Math.Floor(itcCashBalDetails.Cash_CgstFee ?? 0.0);
					cashSgstFee = Math.Floor(itcCashBalDetails.Cash_SgstFee ?? 0.0);
					cashCgstPenalty = Math.Floor(itcCashBalDetails.Cash_CgstPenality ?? 0.0);
					cashSgstPenalty = Math.Floor(itcCashBalDetails.Cash_SgstPenality ?? 0.0);
					cashCgstOther = Math.Floor(itcCashBalDetails.Cash_CgstOther ?? 0.0);
					cashSgstOther = Math.Floor(itcCashBalDetails.Cash_SgstOther ?? 0.0);
				}
				// Only the first row with code 30002 is used; any later duplicates are ignored. A
				// missing row gives null, and every head for this row then keeps its zero.
				TaxPayableAndOffsetLiability firstLiability = DataSource.TaxPayableAndOffsetLiabilityDetails.Where((TaxPayableAndOffsetLiability t) => t.TransactionCode == 30002).FirstOrDefault();
				if (firstLiability != null)
				{
					// Owed amounts are kept as they are, unlike the cash, which is floored. This
					// is why the partial-payment branches below can leave fractions owed.
					firstCgstTax = firstLiability.CgstTaxPayable ?? 0.0;
					firstSgstTax = firstLiability.SgstTaxPayable ?? 0.0;
					firstCgstInterest = firstLiability.CgstInterestPayable ?? 0.0;
					firstSgstInterest = firstLiability.SgstInterestPayable ?? 0.0;
					firstCgstPenalty = firstLiability.CgstPenaltyPayable ?? 0.0;
					firstSgstPenalty = firstLiability.SgstPenaltyPayable ?? 0.0;
					firstCgstFees = firstLiability.CgstFeesPayable ?? 0.0;
					firstSgstFees = firstLiability.SgstFeesPayable ?? 0.0;
					firstCgstOther = firstLiability.CgstOtherPayable ?? 0.0;
					firstSgstOther = firstLiability.SgstOtherPayable ?? 0.0;
				}
				// Same lookup for code 30003, which is the row paid first.
				TaxPayableAndOffsetLiability secondLiability = DataSource.TaxPayableAndOffsetLiabilityDetails.Where((TaxPayableAndOffsetLiability t) => t.TransactionCode == 30003).FirstOrDefault();
				if (secondLiability != null)
				{
					secondCgstTax = secondLiability.CgstTaxPayable ?? 0.0;
					secondSgstTax = secondLiability.SgstTaxPayable ?? 0.0;
					secondCgstInterest = secondLiability.CgstInterestPayable ?? 0.0;
					secondSgstInterest = secondLiability.SgstInterestPayable ?? 0.0;
					secondCgstPenalty = secondLiability.CgstPenaltyPayable ?? 0.0;
					secondSgstPenalty = secondLiability.SgstPenaltyPayable ?? 0.0;
					secondCgstFees = secondLiability.CgstFeesPayable ?? 0.0;
					secondSgstFees = secondLiability.SgstFeesPayable ?? 0.0;
					secondCgstOther = secondLiability.CgstOtherPayable ?? 0.0;
					secondSgstOther = secondLiability.SgstOtherPayable ?? 0.0;
				}
				// A positive owed amount means the row was found, so secondLiability is non-null
				// whenever this block writes to it. If either side is zero or less, the Paid field
				// is left untouched and keeps any value it already had.
				if (cashCgstTax > 0.0 && secondCgstTax > 0.0)
				{
					// A tie takes this branch. For example, 100 in cash against 100 owed records
					// 100 paid and leaves no cash for the 30002 row.
					if (cashCgstTax >= secondCgstTax)
					{
						// The amount recorded as paid is rounded to whole rupees, with .5 rounded
						// away from zero, and the cash is reduced by that amount. For example,
						// 100.4 owed with 200 in cash records 100 paid, leaves 100 in cash, and
						// sets the owed local to 100 - 100.4 = -0.4.
						secondLiability.CgstTaxPaid = Math.Round(secondCgstTax, MidpointRounding.AwayFromZero);
						cashCgstTax -= secondLiability.CgstTaxPaid.Value;
						secondCgstTax = secondLiability.CgstTaxPaid.Value - secondCgstTax;
					}
					else
					{
						// Cash is short here, so all of the cash is recorded as paid. For example,
						// 50 in cash (a balance of 50.6) against 100 owed records 50 paid and
						// leaves 50 owed.
						secondLiability.CgstTaxPaid = Math.Round(cashCgstTax, MidpointRounding.AwayFromZero);
						secondCgstTax -= secondLiability.CgstTaxPaid.Value;
						cashCgstTax = 0.0;
					}
				}
				// SGST tax follows the same rule, drawing only on the SGST tax cash, never on the
				// CGST balance.
				if (cashSgstTax > 0.0 && secondSgstTax > 0.0)
				{
					if (cashSgstTax >= secondSgstTax)
					{
						secondLiability.SgstTaxPaid = Math.Round(secondSgstTax, MidpointRounding.AwayFromZero);
						cashSgstTax -= secondLiability.SgstTaxPaid.Value;
						secondSgstTax = secondLiability.SgstTaxPaid.Value - secondSgstTax;
					}
					else
					{
						secondLiability.SgstTaxPaid = Math.Round(cashSgstTax, MidpointRounding.AwayFromZero);
						secondSgstTax -= secondLiability.SgstTaxPaid.Value;
						cashSgstTax = 0.0;
					}
				}
				// Interest is paid from the interest cash only. A shortfall here cannot be covered
				// by cash left over under tax.
				if (cashCgstInterest > 0.0 && secondCgstInterest > 0.0)
				{
					if (cashCgstInterest >= secondCgstInterest)
					{
						secondLiability.CgstIntrestPaid = Math.Round(secondCgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest -= secondLiability.CgstIntrestPaid.Value;
						secondCgstInterest = secondLiability.CgstIntrestPaid.Value - secondCgstInterest;
					}
					else
					{
						secondLiability.CgstIntrestPaid = Math.Round(cashCgstInterest, MidpointRounding.AwayFromZero);
						secondCgstInterest -= secondLiability.CgstIntrestPaid.Value;
						cashCgstInterest = 0.0;
					}
				}
				if (cashSgstInterest > 0.0 && secondSgstInterest > 0.0)
				{
					if (cashSgstInterest >= secondSgstInterest)
					{
						secondLiability.SgstInterestPaid = Math.Round(secondSgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest -= secondLiability.SgstInterestPaid.Value;
						secondSgstInterest = secondLiability.SgstInterestPaid.Value - secondSgstInterest;
					}
					else
					{
						secondLiability.SgstInterestPaid = Math.Round(cashSgstInterest, MidpointRounding.AwayFromZero);
						secondSgstInterest -= secondLiability.SgstInterestPaid.Value;
						cashSgstInterest = 0.0;
					}
				}
				// Each head draws on its own separate balance, so the order of heads within a row
				// does not change the result. Only the order of the two rows decides who gets the
				// cash.
				if (cashCgstPenalty > 0.0 && secondCgstPenalty > 0.0)
				{
					if (cashCgstPenalty >= secondCgstPenalty)
					{
						secondLiability.CgstPenaltyPaid = Math.Round(secondCgstPenalty, MidpointRounding.AwayFromZero);
						cashCgstPenalty -= secondLiability.CgstPenaltyPaid.Value;
						secondCgstPenalty = secondLiability.CgstPenaltyPaid.Value - secondCgstPenalty;
					}
					else
					{
						secondLiability.CgstPenaltyPaid = Math.Round(cashCgstPenalty, MidpointRounding.AwayFromZero);
						secondCgstPenalty -= secondLiability.CgstPenaltyPaid.Value;
						cashCgstPenalty = 0.0;
					}
				}
				if (cashSgstPenalty > 0.0 && secondSgstPenalty > 0.0)
				{
					if (cashSgstPenalty >= secondSgstPenalty)
					{
						secondLiability.SgstPenaltyPaid = Math.Round(secondSgstPenalty, MidpointRounding.AwayFromZero);
						cashSgstPenalty -= secondLiability.SgstPenaltyPaid.Value;
						secondSgstPenalty = secondLiability.SgstPenaltyPaid.Value - secondSgstPenalty;
					}
					else
					{
						secondLiability.SgstPenaltyPaid = Math.Round(cashSgstPenalty, MidpointRounding.AwayFromZero);
						secondSgstPenalty -= secondLiability.SgstPenaltyPaid.Value;
						cashSgstPenalty = 0.0;
					}
				}
				// Fees are matched against the fee cash. The cash local is named Fee while the
				// owed local is named Fees, and both refer to the same head.
				if (cashCgstFee > 0.0 && secondCgstFees > 0.0)
				{
					if (cashCgstFee >= secondCgstFees)
					{
						secondLiability.CgstFeesPaid = Math.Round(secondCgstFees, MidpointRounding.AwayFromZero);
						cashCgstFee -= secondLiability.CgstFeesPaid.Value;
						secondCgstFees = secondLiability.CgstFeesPaid.Value - secondCgstFees;
					}
					else
					{
						secondLiability.CgstFeesPaid = Math.Round(cashCgstFee, MidpointRounding.AwayFromZero);
						secondCgstFees -= secondLiability.CgstFeesPaid.Value;
						cashCgstFee = 0.0;
					}
				}
				if (cashSgstFee > 0.0 && secondSgstFees > 0.0)
				{
					if (cashSgstFee >= secondSgstFees)
					{
						secondLiability.SgstFeesPaid = Math.Round(secondSgstFees, MidpointRounding.AwayFromZero);
						cashSgstFee -= secondLiability.SgstFeesPaid.Value;
						secondSgstFees = secondLiability.SgstFeesPaid.Value - secondSgstFees;
					}
					else
					{
						secondLiability.SgstFeesPaid = Math.Round(cashSgstFee, MidpointRounding.AwayFromZero);
						secondSgstFees -= secondLiability.SgstFeesPaid.Value;
						cashSgstFee = 0.0;
					}
				}
				// "Other" is the last head for CGST on the 30003 row. Whatever is left in
				// cashCgstOther carries over to the 30002 row.
				if (cashCgstOther > 0.0 && secondCgstOther > 0.0)
				{
					if (cashCgstOther >= secondCgstOther)
					{
						secondLiability.CgstOtherPaid = Math.Round(secondCgstOther, MidpointRounding.AwayFromZero);
						cashCgstOther -= secondLiability.CgstOtherPaid.Value;
						secondCgstOther = secondLiability.CgstOtherPaid.Value - secondCgstOther;
					}
					else
					{
						secondLiability.CgstOtherPaid = Math.Round(cashCgstOther, MidpointRounding.AwayFromZero);
						secondCgstOther -= secondLiability.CgstOtherPaid.Value;
						cashCgstOther = 0.0;
					}
				}
				if (cashSgstOther > 0.0 && secondSgstOther > 0.0)
				{
					if (cashSgstOther >= secondSgstOther)
					{
						secondLiability.SgstOtherPaid = Math.Round(secondSgstOther, MidpointRounding.AwayFromZero);
						cashSgstOther -= secondLiability.SgstOtherPaid.Value;
						secondSgstOther = secondLiability.SgstOtherPaid.Value - secondSgstOther;
					}
					else
					{
						secondLiability.SgstOtherPaid = Math.Round(cashSgstOther, MidpointRounding.AwayFromZero);
						secondSgstOther -= secondLiability.SgstOtherPaid.Value;
						cashSgstOther = 0.0;
					}
				}
				// The totals are rebuilt even when no payment was made. The Paid sums then reflect
				// whatever Paid values the row already held.
				if (secondLiability != null)
				{
					// Each total sums the five stored fields, with a null head counted as zero.
					// For example, tax 100, interest 5 and three nulls give a payable total of
					// 105. The working locals play no part in these sums.
					secondLiability.CgstTotalPayable = secondLiability?.CgstTaxPayable.GetValueOrDefault() + secondLiability?.CgstInterestPayable.GetValueOrDefault() + secondLiability?.CgstFeesPayable.GetValueOrDefault() + secondLiability?.CgstPenaltyPayable.GetValueOrDefault() + secondLiability?.CgstOtherPayable.GetValueOrDefault();
					secondLiability.CgstTotalPaid = secondLiability?.CgstTaxPaid.GetValueOrDefault() + secondLiability?.CgstIntrestPaid.GetValueOrDefault() + secondLiability?.CgstFeesPaid.GetValueOrDefault() + secondLiability?.CgstPenaltyPaid.GetValueOrDefault() + secondLiability?.CgstOtherPaid.GetValueOrDefault();
					secondLiability.SgstTotalPayable = secondLiability?.SgstTaxPayable.GetValueOrDefault() + secondLiability?.SgstInterestPayable.GetValueOrDefault() + secondLiability?.SgstFeesPayable.GetValueOrDefault() + secondLiability?.SgstPenaltyPayable.GetValueOrDefault() + secondLiability?.SgstOtherPayable.GetValueOrDefault();
					secondLiability.SgstTotalPaid = secondLiability?.SgstTaxPaid.GetValueOrDefault() + secondLiability?.SgstInterestPaid.GetValueOrDefault() + secondLiability?.SgstFeesPaid.GetValueOrDefault() + secondLiability?.SgstPenaltyPaid.GetValueOrDefault() + secondLiability?.SgstOtherPaid.GetValueOrDefault();
				}
				// Cash here is what remains after the 30003 row was paid, in whole rupees.
				if (cashCgstTax > 0.0 && firstCgstTax > 0.0)
				{
					// For example, 150 left in cash against 100.6 owed on the 30002 row records
					// 101 paid.
					if (cashCgstTax >= firstCgstTax)
					{
						// Same rounding as on the 30003 row: the amount paid is rounded away from
						// zero. The cash left is not read after this row.
						firstLiability.CgstTaxPaid = Math.Round(firstCgstTax, MidpointRounding.AwayFromZero);
						cashCgstTax -= firstCgstTax;
						firstCgstTax = firstLiability.CgstTaxPaid.Value - firstCgstTax;
					}
					else
					{
						// With partial cash, all of the cash is recorded as paid. For example, 5
						// left in cash against 10 owed records 5 paid and leaves 5 owed.
						firstLiability.CgstTaxPaid = Math.Round(cashCgstTax, MidpointRounding.AwayFromZero);
						firstCgstTax -= firstLiability.CgstTaxPaid.Value;
						cashCgstTax = 0.0;
					}
				}
				// The SGST tax cash here is what the 30003 row left, or the full floored balance
				// if that row had no SGST tax owed.
				if (cashSgstTax > 0.0 && firstSgstTax > 0.0)
				{
					if (cashSgstTax >= firstSgstTax)
					{
						firstLiability.SgstTaxPaid = Math.Round(firstSgstTax, MidpointRounding.AwayFromZero);
						cashSgstTax -= firstSgstTax;
						firstSgstTax = firstLiability.SgstTaxPaid.Value - firstSgstTax;
					}
					else
					{
						firstLiability.SgstTaxPaid = Math.Round(cashSgstTax, MidpointRounding.AwayFromZero);
						firstSgstTax -= firstLiability.SgstTaxPaid.Value;
						cashSgstTax = 0.0;
					}
				}
				// Interest on the 30002 row works the same way and is paid only from the interest
				// cash left after the 30003 row.
				if (cashCgstInterest > 0.0 && firstCgstInterest > 0.0)
				{
					if (cashCgstInterest >= firstCgstInterest)
					{
						firstLiability.CgstIntrestPaid = Math.Round(firstCgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest -= firstCgstInterest;
						firstCgstInterest = firstLiability.CgstIntrestPaid.Value - firstCgstInterest;
					}
					else
					{
						firstLiability.CgstIntrestPaid = Math.Round(cashCgstInterest, MidpointRounding.AwayFromZero);
						firstCgstInterest -= firstLiability.CgstIntrestPaid.Value;
						cashCgstInterest = 0.0;
					}
				}
				if (cashSgstInterest > 0.0 && firstSgstInterest > 0.0)
				{
					if (cashSgstInterest >= firstSgstInterest)
					{
						firstLiability.SgstInterestPaid = Math.Round(firstSgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest -= firstSgstInterest;
						firstSgstInterest = firstLiability.SgstInterestPaid.Value - firstSgstInterest;
					}
					else
					{
						firstLiability.SgstInterestPaid = Math.Round(cashSgstInterest, MidpointRounding.AwayFromZero);
						firstSgstInterest -= firstLiability.SgstInterestPaid.Value;
						cashSgstInterest = 0.0;
					}
				}
				// Penalty and the heads that follow repeat the same two branches. If any cash is
				// left and any amount is owed, the row gets a Paid value for that head.
				if (cashCgstPenalty > 0.0 && firstCgstPenalty > 0.0)
				{
					if (cashCgstPenalty >= firstCgstPenalty)
					{
						firstLiability.CgstPenaltyPaid = Math.Round(firstCgstPenalty, MidpointRounding.AwayFromZero);
						cashCgstPenalty -= firstCgstPenalty;
						firstCgstPenalty = firstLiability.CgstPenaltyPaid.Value - firstCgstPenalty;
					}
					else
					{
						firstLiability.CgstPenaltyPaid = Math.Round(cashCgstPenalty, MidpointRounding.AwayFromZero);
						firstCgstPenalty -= firstLiability.CgstPenaltyPaid.Value;
						cashCgstPenalty = 0.0;
					}
				}
				if (cashSgstPenalty > 0.0 && firstSgstPenalty > 0.0)
				{
					if (cashSgstPenalty >= firstSgstPenalty)
					{
						firstLiability.SgstPenaltyPaid = Math.Round(firstSgstPenalty, MidpointRounding.AwayFromZero);
						cashSgstPenalty -= firstSgstPenalty;
						firstSgstPenalty = firstLiability.SgstPenaltyPaid.Value - firstSgstPenalty;
					}
					else
					{
						firstLiability.SgstPenaltyPaid = Math.Round(cashSgstPenalty, MidpointRounding.AwayFromZero);
						firstSgstPenalty -= firstLiability.SgstPenaltyPaid.Value;
						cashSgstPenalty = 0.0;
					}
				}
				// If the 30003 row already used up the fee cash, the check fails and the Paid
				// field of this row stays as it was.
				if (cashCgstFee > 0.0 && firstCgstFees > 0.0)
				{
					if (cashCgstFee >= firstCgstFees)
					{
						firstLiability.CgstFeesPaid = Math.Round(firstCgstFees, MidpointRounding.AwayFromZero);
						cashCgstFee -= firstCgstFees;
						firstCgstFees = firstLiability.CgstFeesPaid.Value - firstCgstFees;
					}
					else
					{
						firstLiability.CgstFeesPaid = Math.Round(cashCgstFee, MidpointRounding.AwayFromZero);
						firstCgstFees -= firstLiability.CgstFeesPaid.Value;
						cashCgstFee = 0.0;
					}
				}
				if (cashSgstFee > 0.0 && firstSgstFees > 0.0)
				{
					if (cashSgstFee >= firstSgstFees)
					{
						firstLiability.SgstFeesPaid = Math.Round(firstSgstFees, MidpointRounding.AwayFromZero);
						cashSgstFee -= firstSgstFees;
						firstSgstFees = firstLiability.SgstFeesPaid.Value - firstSgstFees;
					}
					else
					{
						firstLiability.SgstFeesPaid = Math.Round(cashSgstFee, MidpointRounding.AwayFromZero);
						firstSgstFees -= firstLiability.SgstFeesPaid.Value;
						cashSgstFee = 0.0;
					}
				}
				// "Other" is the last CGST head on the 30002 row. No cash local is read after the
				// SGST other block.
				if (cashCgstOther > 0.0 && firstCgstOther > 0.0)
				{
					if (cashCgstOther >= firstCgstOther)
					{
						firstLiability.CgstOtherPaid = Math.Round(firstCgstOther, MidpointRounding.AwayFromZero);
						cashCgstOther -= firstCgstOther;
						firstCgstOther = firstLiability.CgstOtherPaid.Value - firstCgstOther;
					}
					else
					{
						firstLiability.CgstOtherPaid = Math.Round(cashCgstOther, MidpointRounding.AwayFromZero);
						firstCgstOther -= firstLiability.CgstOtherPaid.Value;
						cashCgstOther = 0.0;
					}
				}
				if (cashSgstOther > 0.0 && firstSgstOther > 0.0)
				{
					if (cashSgstOther >= firstSgstOther)
					{
						firstLiability.SgstOtherPaid = Math.Round(firstSgstOther, MidpointRounding.AwayFromZero);
						cashSgstOther -= firstSgstOther;
						firstSgstOther = firstLiability.SgstOtherPaid.Value - firstSgstOther;
					}
					else
					{
						firstLiability.SgstOtherPaid = Math.Round(cashSgstOther, MidpointRounding.AwayFromZero);
						firstSgstOther -= firstLiability.SgstOtherPaid.Value;
						cashSgstOther = 0.0;
					}
				}
				// Same rebuild as for the 30003 row, using this row's stored payable and paid
				// fields.
				if (firstLiability != null)
				{
					firstLiability.CgstTotalPayable = firstLiability?.CgstTaxPayable.GetValueOrDefault() + firstLiability?.CgstInterestPayable.GetValueOrDefault() + firstLiability?.CgstFeesPayable.GetValueOrDefault() + firstLiability?.CgstPenaltyPayable.GetValueOrDefault() + firstLiability?.CgstOtherPayable.GetValueOrDefault();
					firstLiability.CgstTotalPaid = firstLiability?.CgstTaxPaid.GetValueOrDefault() + firstLiability?.CgstIntrestPaid.GetValueOrDefault() + firstLiability?.CgstFeesPaid.GetValueOrDefault() + firstLiability?.CgstPenaltyPaid.GetValueOrDefault() + firstLiability?.CgstOtherPaid.GetValueOrDefault();
					firstLiability.SgstTotalPayable = firstLiability?.SgstTaxPayable.GetValueOrDefault() + firstLiability?.SgstInterestPayable.GetValueOrDefault() + firstLiability?.SgstFeesPayable.GetValueOrDefault() + firstLiability?.SgstPenaltyPayable.GetValueOrDefault() + firstLiability?.SgstOtherPayable.GetValueOrDefault();
					firstLiability.SgstTotalPaid = firstLiability?.SgstTaxPaid.GetValueOrDefault() + firstLiability?.SgstInterestPaid.GetValueOrDefault() + firstLiability?.SgstFeesPaid.GetValueOrDefault() + firstLiability?.SgstPenaltyPaid.GetValueOrDefault() + firstLiability?.SgstOtherPaid.GetValueOrDefault();
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the handler and is only logged. Paid fields and totals
				// written before the failure stay on the rows, since nothing is rolled back.
				Logger.Error(ex);
			}
		}
	}
}
