/*
 * Works out how a GSTR-3B return's tax, interest and fee liabilities are set off against input tax
 * credit and cash balances, and writes the chosen amounts onto the two liability rows in the
 * panel's data source. The single method reads credit balances from EstimateTaxCalculation, cash
 * balances from the first cash-balance record, and liabilities from the rows whose descriptions
 * start with "OTHER THAN REVERSE CHARGE" and "REVERSE CHARGE". It first clears every utilisation
 * field on those rows. It then spends credit head by head on the other-than-reverse-charge tax,
 * under an optional cap. Cash then goes to tax, then interest, then fees, reverse charge first
 * each time. Local running balances carry what is left from one step to the next, so the order of
 * the steps decides which liability gets scarce credit or cash.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
		/// <summary>
		/// Fills the Utilize fields of both liability rows from scratch on each call, then calls
		/// GetBalancePayable. Credit is used only on other-than-reverse-charge tax. Reverse-charge
		/// tax, and every interest and fee, are paid only from cash. IGST credit may cover all
		/// three tax heads, while CGST and SGST credit cover only their own head and IGST. Cess
		/// credit covers only cess.
		/// </summary>
		private void AutoSetOffWithNewITCRuleSgstFirst()
		{
			// Every step sits inside one try block, so an exception at any point skips the rest of
			// the set-off and also skips GetBalancePayable. Rows already cleared or partly filled
			// keep whatever values were written before the failure.
			try
			{
				// Sum of the four other-than-reverse-charge tax heads. It stays 0 when that row is
				// missing, which makes the cap 0 as well.
				double totalPayable = 0.0;
				// Ceiling on total credit used when ApplyNewITCRule86B is on. It is a whole
				// number, because it comes from Math.Round.
				double maxItcAllowed = 0.0;
				// Running total of rounded credit recorded across every credit step. Each addition
				// is a Math.Round result, so this stays a whole number as long as no step is
				// capped below zero. Each capped step compares it with maxItcAllowed.
				double itcUtilized = 0.0;
				// The itc*, cash* and *Payable locals are working balances. Each step reduces
				// them, so a later step sees only what earlier steps left behind.
				double itcIgst = 0.0;
				double itcCgst = 0.0;
				double itcSgst = 0.0;
				double itcCess = 0.0;
				double cashIgst = 0.0;
				double cashCgst = 0.0;
				double cashSgst = 0.0;
				double cashCess = 0.0;
				double cashIgstInterest = 0.0;
				double cashCgstInterest = 0.0;
				double cashSgstInterest = 0.0;
				double cashCessInterest = 0.0;
				double cashIgstFee = 0.0;
				double cashCgstFee = 0.0;
				double cashSgstFee = 0.0;
				double cashCessFee = 0.0;
				double igstPayable = 0.0;
				double cgstPayable = 0.0;
				double sgstPayable = 0.0;
				double cessPayable = 0.0;
				double igstInterest = 0.0;
				double cgstInterest = 0.0;
				double sgstInterest = 0.0;
				double cessInterest = 0.0;
				double igstFee = 0.0;
				double cgstFee = 0.0;
				double sgstFee = 0.0;
				double cessFee = 0.0;
				// The rcm* locals keep their 0 start value when no reverse-charge row exists.
				// Every reverse-charge step tests them for "> 0.0" first, so those steps never
				// touch the missing row.
				double rcmIgstPayable = 0.0;
				double rcmCgstPayable = 0.0;
				double rcmSgstPayable = 0.0;
				double rcmCessPayable = 0.0;
				double rcmIgstInterest = 0.0;
				double rcmCgstInterest = 0.0;
				double rcmSgstInterest = 0.0;
				double rcmCessInterest = 0.0;
				double rcmIgstFee = 0.0;
				double rcmCgstFee = 0.0;
				double rcmSgstFee = 0.0;
				double rcmCessFee = 0.0;
				// Only the first cash-balance record is read. When the list is empty this is null,
				// and every cash balance stays 0, so no cash step runs.
				ITCCashBalanceDetails itcCashBalanceDetails = DataSource.ItcCashBalDetails.FirstOrDefault();
				// The credit balances are taken as stored, with no flooring. A null
				// EstimateTaxCalculation or a null balance reads as 0.
				itcIgst = ((EstimateTaxCalculation?.ITCIGSTBalance).HasValue ? EstimateTaxCalculation.ITCIGSTBalance.GetValueOrDefault() : 0.0);
				itcCgst = ((EstimateTaxCalculation?.ITCCGSTBalance).HasValue ? EstimateTaxCalculation.ITCCGSTBalance.GetValueOrDefault() : 0.0);
				itcSgst = ((EstimateTaxCalculation?.ITCSGSTBalance).HasValue ? EstimateTaxCalculation.ITCSGSTBalance.GetValueOrDefault() : 0.0);
				itcCess = ((EstimateTaxCalculation?.ITCCessBalance).HasValue ? EstimateTaxCalculation.ITCCessBalance.GetValueOrDefault() : 0.0);
				if (itcCashBalanceDetails != null)
				{
					// The tax cash balance is the total balance minus interest, fee, penalty and
					// other. Interest and fee are tracked separately below, so each cash head is
					// drawn only for its own kind of liability. For example, a total of 1,000 with
					// interest 50, fee 20, penalty 0 and other 10 leaves 920 for tax. Each cash
					// balance is taken in whole rupees, rounded down, so no cash set-off below can
					// exceed the cash held.
					cashIgst = Math.Floor(((itcCashBalanceDetails?.Cash_IgstTotalBalance).HasValue ? itcCashBalanceDetails.Cash_IgstTotalBalance.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_IgstInterest).HasValue ? itcCashBalanceDetails.Cash_IgstInterest.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_IgstFee).HasValue ? itcCashBalanceDetails.Cash_IgstFee.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_IgstPenality).HasValue ? itcCashBalanceDetails.Cash_IgstPenality.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_IgstOther).HasValue ? itcCashBalanceDetails.Cash_IgstOther.GetValueOrDefault() : 0.0));
					cashCgst = Math.Floor(((itcCashBalanceDetails?.Cash_CgstTotalBalance).HasValue ? itcCashBalanceDetails.Cash_CgstTotalBalance.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CgstInterest).HasValue ? itcCashBalanceDetails.Cash_CgstInterest.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CgstFee).HasValue ? itcCashBalanceDetails.Cash_CgstFee.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CgstPenality).HasValue ? itcCashBalanceDetails.Cash_CgstPenality.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CgstOther).HasValue ? itcCashBalanceDetails.Cash_CgstOther.GetValueOrDefault() : 0.0));
					cashSgst = Math.Floor(((itcCashBalanceDetails?.Cash_SgstTotalBalance).HasValue ? itcCashBalanceDetails.Cash_SgstTotalBalance.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_SgstInterest).HasValue ? itcCashBalanceDetails.Cash_SgstInterest.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_SgstFee).HasValue ? itcCashBalanceDetails.Cash_SgstFee.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_SgstPenality).HasValue ? itcCashBalanceDetails.Cash_SgstPenality.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_SgstOther).HasValue ? itcCashBalanceDetails.Cash_SgstOther.GetValueOrDefault() : 0.0));
					cashCess = Math.Floor(((itcCashBalanceDetails?.Cash_CessTotalBalance).HasValue ? itcCashBalanceDetails.Cash_CessTotalBalance.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CessInterest).HasValue ? itcCashBalanceDetails.Cash_CessInterest.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CessFee).HasValue ? itcCashBalanceDetails.Cash_CessFee.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CessPenality).HasValue ? itcCashBalanceDetails.Cash_CessPenality.GetValueOrDefault() : 0.0) - ((itcCashBalanceDetails?.Cash_CessOther).HasValue ? itcCashBalanceDetails.Cash_CessOther.GetValueOrDefault() : 0.0));
					// Interest and fee cash are floored to whole rupees like the tax cash. They
					// are kept in their own pools and used only by the interest and fee steps at
					// the end.
					cashIgstInterest = Math.Floor((itcCashBalanceDetails?.Cash_IgstInterest).HasValue ? itcCashBalanceDetails.Cash_IgstInterest.GetValueOrDefault() : 0.0);
					cashCgstInterest = Math.Floor((itcCashBalanceDetails?.Cash_CgstInterest).HasValue ? itcCashBalanceDetails.Cash_CgstInterest.GetValueOrDefault() : 0.0);
					cashSgstInterest = Math.Floor((itcCashBalanceDetails?.Cash_SgstInterest).HasValue ? itcCashBalanceDetails.Cash_SgstInterest.GetValueOrDefault() : 0.0);
					cashCessInterest = Math.Floor((itcCashBalanceDetails?.Cash_CessInterest).HasValue ? itcCashBalanceDetails.Cash_CessInterest.GetValueOrDefault() : 0.0);
					cashIgstFee = Math.Floor((itcCashBalanceDetails?.Cash_IgstFee).HasValue ? itcCashBalanceDetails.Cash_IgstFee.GetValueOrDefault() : 0.0);
					cashCgstFee = Math.Floor((itcCashBalanceDetails?.Cash_CgstFee).HasValue ? itcCashBalanceDetails.Cash_CgstFee.GetValueOrDefault() : 0.0);
					cashSgstFee = Math.Floor((itcCashBalanceDetails?.Cash_SgstFee).HasValue ? itcCashBalanceDetails.Cash_SgstFee.GetValueOrDefault() : 0.0);
					cashCessFee = Math.Floor((itcCashBalanceDetails?.Cash_CessFee).HasValue ? itcCashBalanceDetails.Cash_CessFee.GetValueOrDefault() : 0.0);
				}
				// Picks the first row whose upper-cased description starts with "OTHER THAN
				// REVERSE CHARGE". A null row or null description becomes "" and never matches. If
				// nothing matches, the *Payable, interest and fee locals stay 0, so every later
				// step that writes to this row is skipped by its "> 0.0" test.
				Form3BOffsetLiabilityPanelModel otherLiability = DataSource.OffsetLiability.Where(delegate (Form3BOffsetLiabilityPanelModel x)
				{
					string value2 = (x?.Description?.ToUpper() ?? "");
					return value2.StartsWith("OTHER THAN REVERSE CHARGE");
				}).FirstOrDefault();
				if (otherLiability != null)
				{
					// The first two characters of FilingPeriod are read as the month and the next
					// four as the year. NetPayable columns are used when the year is 2024 and the
					// month is at least 9, or when the year is above 2024. Every other period uses
					// the Payable columns. A period shorter than six characters, or one that is
					// not numeric, throws, and the catch block logs it. An empty period takes the
					// Payable branch.
					if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
					{
						igstPayable = ((otherLiability?.IgstNetPayable).HasValue ? otherLiability.IgstNetPayable.GetValueOrDefault() : 0.0);
						cgstPayable = ((otherLiability?.CgstNetPayable).HasValue ? otherLiability.CgstNetPayable.GetValueOrDefault() : 0.0);
						sgstPayable = ((otherLiability?.SgstNetPayable).HasValue ? otherLiability.SgstNetPayable.GetValueOrDefault() : 0.0);
						cessPayable = ((otherLiability?.CessNetPayable).HasValue ? otherLiability.CessNetPayable.GetValueOrDefault() : 0.0);
					}
					else
					{
						igstPayable = ((otherLiability?.IgstPayable).HasValue ? otherLiability.IgstPayable.GetValueOrDefault() : 0.0);
						cgstPayable = ((otherLiability?.CgstPayable).HasValue ? otherLiability.CgstPayable.GetValueOrDefault() : 0.0);
						sgstPayable = ((otherLiability?.SgstPayable).HasValue ? otherLiability.SgstPayable.GetValueOrDefault() : 0.0);
						cessPayable = ((otherLiability?.CessPayable).HasValue ? otherLiability.CessPayable.GetValueOrDefault() : 0.0);
					}
					// Only the tax heads are summed. Interest and fee are read separately below.
					totalPayable = igstPayable + cgstPayable + sgstPayable + cessPayable;
					igstInterest = ((otherLiability?.IgstPayableInterest).HasValue ? otherLiability.IgstPayableInterest.GetValueOrDefault() : 0.0);
					cgstInterest = ((otherLiability?.CgstPayableInterest).HasValue ? otherLiability.CgstPayableInterest.GetValueOrDefault() : 0.0);
					sgstInterest = ((otherLiability?.SgstPayableInterest).HasValue ? otherLiability.SgstPayableInterest.GetValueOrDefault() : 0.0);
					cessInterest = ((otherLiability?.CessPayableInterest).HasValue ? otherLiability.CessPayableInterest.GetValueOrDefault() : 0.0);
					igstFee = ((otherLiability?.IgstPayableFee).HasValue ? otherLiability.IgstPayableFee.GetValueOrDefault() : 0.0);
					cgstFee = ((otherLiability?.CgstPayableFee).HasValue ? otherLiability.CgstPayableFee.GetValueOrDefault() : 0.0);
					sgstFee = ((otherLiability?.SgstPayableFee).HasValue ? otherLiability.SgstPayableFee.GetValueOrDefault() : 0.0);
					cessFee = ((otherLiability?.CessPayableFee).HasValue ? otherLiability.CessPayableFee.GetValueOrDefault() : 0.0);
					// Every utilisation field on this row is reset to 0 before any step runs.
					// Fields that no later step assigns, because a balance or liability is 0,
					// therefore read 0 instead of a value left from an earlier run.
					otherLiability.CessUtilizeCashCess = 0.0;
					otherLiability.CessUtilizeCashFee = 0.0;
					otherLiability.CessUtilizeCashInterest = 0.0;
					otherLiability.CessUtilizeItcCess = 0.0;
					otherLiability.CgstUtilizeCashCgst = 0.0;
					otherLiability.CgstUtilizeCashFee = 0.0;
					otherLiability.CgstUtilizeCashInterest = 0.0;
					otherLiability.CgstUtilizeItcCgst = 0.0;
					otherLiability.CgstUtilizeItcIgst = 0.0;
					otherLiability.IgstUtilizeCashFee = 0.0;
					otherLiability.IgstUtilizeCashIgst = 0.0;
					otherLiability.IgstUtilizeCashInterest = 0.0;
					otherLiability.IgstUtilizeItcCgst = 0.0;
					otherLiability.IgstUtilizeItcIgst = 0.0;
					otherLiability.IgstUtilizeItcSgst = 0.0;
					otherLiability.SgstUtilizeCashFee = 0.0;
					otherLiability.SgstUtilizeCashInterest = 0.0;
					otherLiability.SgstUtilizeCashSgst = 0.0;
					otherLiability.SgstUtilizeItcIgst = 0.0;
					otherLiability.SgstUtilizeItcSgst = 0.0;
				}
				// StartsWith("REVERSE CHARGE") cannot match the "OTHER THAN REVERSE CHARGE" row,
				// so the two lookups never pick the same row.
				Form3BOffsetLiabilityPanelModel reverseChargeLiability = DataSource.OffsetLiability.Where(delegate (Form3BOffsetLiabilityPanelModel x)
				{
					string value = (x?.Description?.ToUpper() ?? "");
					return value.StartsWith("REVERSE CHARGE");
				}).FirstOrDefault();
				if (reverseChargeLiability != null)
				{
					// This uses the same MMYYYY period switch as the other-than-reverse-charge
					// row, so both rows read the same column family.
					if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
					{
						rcmIgstPayable = ((reverseChargeLiability?.IgstNetPayable).HasValue ? reverseChargeLiability.IgstNetPayable.GetValueOrDefault() : 0.0);
						rcmCgstPayable = ((reverseChargeLiability?.CgstNetPayable).HasValue ? reverseChargeLiability.CgstNetPayable.GetValueOrDefault() : 0.0);
						rcmSgstPayable = ((reverseChargeLiability?.SgstNetPayable).HasValue ? reverseChargeLiability.SgstNetPayable.GetValueOrDefault() : 0.0);
						rcmCessPayable = ((reverseChargeLiability?.CessNetPayable).HasValue ? reverseChargeLiability.CessNetPayable.GetValueOrDefault() : 0.0);
					}
					else
					{
						rcmIgstPayable = ((reverseChargeLiability?.IgstPayable).HasValue ? reverseChargeLiability.IgstPayable.GetValueOrDefault() : 0.0);
						rcmCgstPayable = ((reverseChargeLiability?.CgstPayable).HasValue ? reverseChargeLiability.CgstPayable.GetValueOrDefault() : 0.0);
						rcmSgstPayable = ((reverseChargeLiability?.SgstPayable).HasValue ? reverseChargeLiability.SgstPayable.GetValueOrDefault() : 0.0);
						rcmCessPayable = ((reverseChargeLiability?.CessPayable).HasValue ? reverseChargeLiability.CessPayable.GetValueOrDefault() : 0.0);
					}
					rcmIgstInterest = ((reverseChargeLiability?.IgstPayableInterest).HasValue ? reverseChargeLiability.IgstPayableInterest.GetValueOrDefault() : 0.0);
					rcmCgstInterest = ((reverseChargeLiability?.CgstPayableInterest).HasValue ? reverseChargeLiability.CgstPayableInterest.GetValueOrDefault() : 0.0);
					rcmSgstInterest = ((reverseChargeLiability?.SgstPayableInterest).HasValue ? reverseChargeLiability.SgstPayableInterest.GetValueOrDefault() : 0.0);
					rcmCessInterest = ((reverseChargeLiability?.CessPayableInterest).HasValue ? reverseChargeLiability.CessPayableInterest.GetValueOrDefault() : 0.0);
					rcmIgstFee = ((reverseChargeLiability?.IgstPayableFee).HasValue ? reverseChargeLiability.IgstPayableFee.GetValueOrDefault() : 0.0);
					rcmCgstFee = ((reverseChargeLiability?.CgstPayableFee).HasValue ? reverseChargeLiability.CgstPayableFee.GetValueOrDefault() : 0.0);
					rcmSgstFee = ((reverseChargeLiability?.SgstPayableFee).HasValue ? reverseChargeLiability.SgstPayableFee.GetValueOrDefault() : 0.0);
					rcmCessFee = ((reverseChargeLiability?.CessPayableFee).HasValue ? reverseChargeLiability.CessPayableFee.GetValueOrDefault() : 0.0);
					// Cleared for the same reason as the other row. The reverse-charge row
					// receives only cash amounts, so its Itc fields stay 0 after this reset.
					reverseChargeLiability.CessUtilizeCashCess = 0.0;
					reverseChargeLiability.CessUtilizeCashFee = 0.0;
					reverseChargeLiability.CessUtilizeCashInterest = 0.0;
					reverseChargeLiability.CessUtilizeItcCess = 0.0;
					reverseChargeLiability.CgstUtilizeCashCgst = 0.0;
					reverseChargeLiability.CgstUtilizeCashFee = 0.0;
					reverseChargeLiability.CgstUtilizeCashInterest = 0.0;
					reverseChargeLiability.CgstUtilizeItcCgst = 0.0;
					reverseChargeLiability.CgstUtilizeItcIgst = 0.0;
					reverseChargeLiability.IgstUtilizeCashFee = 0.0;
					reverseChargeLiability.IgstUtilizeCashIgst = 0.0;
					reverseChargeLiability.IgstUtilizeCashInterest = 0.0;
					reverseChargeLiability.IgstUtilizeItcCgst = 0.0;
					reverseChargeLiability.IgstUtilizeItcIgst = 0.0;
					reverseChargeLiability.IgstUtilizeItcSgst = 0.0;
					reverseChargeLiability.SgstUtilizeCashFee = 0.0;
					reverseChargeLiability.SgstUtilizeCashInterest = 0.0;
					reverseChargeLiability.SgstUtilizeCashSgst = 0.0;
					reverseChargeLiability.SgstUtilizeItcIgst = 0.0;
					reverseChargeLiability.SgstUtilizeItcSgst = 0.0;
				}
				// The cap is 99% of the other-than-reverse-charge tax, rounded half away from zero.
				// Reverse-charge tax is paid only from cash, so it is not part of this total.
				// For example, a total of 1,050 gives 1,039.5, which rounds to 1,040. Interest and
				// fees are not part of this total, so they never count toward the cap.
				maxItcAllowed = Math.Round(totalPayable * 0.99, MidpointRounding.AwayFromZero);

				// IGST credit against IGST liability
				if (itcIgst > 0.0 && igstPayable > 0.0)
				{
					// amount is the most this step could set off, the smaller of credit and
					// liability. The capped branch is taken only when the 86B flag is on and this
					// amount would push the running total past the cap.
					double amount = Math.Min(itcIgst, igstPayable);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						// When capped, only the headroom left under the cap is used. For example,
						// with cap 1,040, nothing used yet, IGST credit 1,200 and IGST payable
						// 1,050, amount 1,050 exceeds 1,040, so used is 1,040. Payable then drops
						// to 10 and credit to 160. Once the cap is reached, the headroom in later
						// steps is 0, so each later credit step records 0.
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						itcIgst -= maxItcAllowed - itcUtilized;
						igstPayable -= used;
					}
					else if (itcIgst > igstPayable)
					{
						// Credit exceeds liability, so the whole liability is covered. For
						// example, payable 100.4 gives used 100, credit reduced by 100.4, and
						// payable set to -0.4. With payable 100.6, used is 101 and payable is
						// again -0.4. The leftover is never positive, so later IGST steps treat
						// the head as settled.
						used = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
						itcIgst -= igstPayable;
						igstPayable = -Math.Abs(used - igstPayable);
					}
					else if (itcIgst == igstPayable)
					{
						// Exact match, so both balances are zeroed and no rounding leftover is
						// kept.
						used = Math.Round(itcIgst, MidpointRounding.AwayFromZero);
						itcIgst = 0.0;
						igstPayable = 0.0;
					}
					else
					{
						// Credit is smaller, so all of it is used. The liability drops by the
						// rounded amount and keeps any remainder for later credit or cash steps.
						used = Math.Round(itcIgst, MidpointRounding.AwayFromZero);
						igstPayable -= used;
						itcIgst = 0.0;
					}
					// Only the last assignment per field counts. Each field is written by one step
					// at most, so no step overwrites another step's figure.
					otherLiability.IgstUtilizeItcIgst = used;
					itcUtilized += used;
				}

				// remaining IGST credit against SGST liability
				if (sgstPayable > 0.0 && itcIgst > 0.0)
				{
					// IGST credit left after its own head goes to SGST first, then CGST. That
					// order is fixed and is not affected by the radio buttons below.
					double amount = Math.Min(sgstPayable, itcIgst);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						sgstPayable -= used;
						itcIgst -= maxItcAllowed - itcUtilized;
					}
					else
					{
						// In the uncapped path, the recorded figure is rounded, but both balances
						// fall by the exact amount. For example, amount 250.6 records 251 while
						// SGST payable and IGST credit each drop by 250.6.
						used = Math.Round(amount, MidpointRounding.AwayFromZero);
						sgstPayable -= amount;
						itcIgst -= amount;
					}
					otherLiability.SgstUtilizeItcIgst = used;
					itcUtilized += used;
				}

				// remaining IGST credit against CGST liability
				if (cgstPayable > 0.0 && itcIgst > 0.0)
				{
					// CGST liability at this point is whatever the SGST step left of the IGST
					// credit. When SGST used it all up, this step is skipped.
					double amount = Math.Min(cgstPayable, itcIgst);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						cgstPayable -= used;
						itcIgst -= maxItcAllowed - itcUtilized;
					}
					else
					{
						used = Math.Round(amount, MidpointRounding.AwayFromZero);
						cgstPayable -= amount;
						itcIgst -= amount;
					}
					otherLiability.CgstUtilizeItcIgst = used;
					itcUtilized += used;
				}

				// CGST credit against CGST liability
				if (itcCgst > 0.0 && cgstPayable > 0.0)
				{
					// CGST credit is tried only after IGST credit, so it covers just the CGST
					// liability that IGST credit left unpaid. It follows the same four-way
					// branching as the IGST-on-IGST step.
					double amount = Math.Min(itcCgst, cgstPayable);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						itcCgst -= maxItcAllowed - itcUtilized;
						cgstPayable -= used;
					}
					else if (itcCgst > cgstPayable)
					{
						used = Math.Round(cgstPayable, MidpointRounding.AwayFromZero);
						itcCgst -= cgstPayable;
						cgstPayable = -Math.Abs(used - cgstPayable);
					}
					else if (itcCgst == cgstPayable)
					{
						used = Math.Round(itcCgst, MidpointRounding.AwayFromZero);
						itcCgst = 0.0;
						cgstPayable = 0.0;
					}
					else
					{
						used = Math.Round(itcCgst, MidpointRounding.AwayFromZero);
						cgstPayable -= used;
						itcCgst = 0.0;
					}
					otherLiability.CgstUtilizeItcCgst = used;
					itcUtilized += used;
				}

				// SGST credit against SGST liability
				if (itcSgst > 0.0 && sgstPayable > 0.0)
				{
					// SGST credit on SGST liability mirrors the CGST step. It runs after IGST
					// credit has already been used on SGST.
					double amount = Math.Min(itcSgst, sgstPayable);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						itcSgst -= maxItcAllowed - itcUtilized;
						sgstPayable -= used;
					}
					else if (itcSgst > sgstPayable)
					{
						used = Math.Round(sgstPayable, MidpointRounding.AwayFromZero);
						itcSgst -= sgstPayable;
						sgstPayable = -Math.Abs(used - sgstPayable);
					}
					else if (itcSgst == sgstPayable)
					{
						used = Math.Round(itcSgst, MidpointRounding.AwayFromZero);
						itcSgst = 0.0;
						sgstPayable = 0.0;
					}
					else
					{
						used = Math.Round(itcSgst, MidpointRounding.AwayFromZero);
						sgstPayable -= used;
						itcSgst = 0.0;
					}
					otherLiability.SgstUtilizeItcSgst = used;
					itcUtilized += used;
				}

				// remaining IGST liability from CGST then SGST credit
				if (radITCOrderCgstFirst?.IsChecked == true)
				{
					if (igstPayable > 0.0 && itcCgst > 0.0)
					{
						// Uses CGST credit that is still unspent after the CGST-on-CGST step. The
						// capped and uncapped paths work as in the IGST-on-SGST step.
						double amount = Math.Min(igstPayable, itcCgst);
						double used;
						if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
						{
							used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
							igstPayable -= used;
							itcCgst -= maxItcAllowed - itcUtilized;
						}
						else
						{
							used = Math.Round(amount, MidpointRounding.AwayFromZero);
							igstPayable -= amount;
							itcCgst -= amount;
						}
						otherLiability.IgstUtilizeItcCgst = used;
						itcUtilized += used;
					}
					// Runs after CGST credit, on whatever IGST liability is still above 0.
					if (igstPayable > 0.0 && itcSgst > 0.0)
					{
						double amount = Math.Min(igstPayable, itcSgst);
						double used;
						if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
						{
							used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
							igstPayable -= used;
							itcSgst -= maxItcAllowed - itcUtilized;
						}
						else
						{
							used = Math.Round(amount, MidpointRounding.AwayFromZero);
							igstPayable -= amount;
							itcSgst -= amount;
						}
						otherLiability.IgstUtilizeItcSgst = used;
						itcUtilized += used;
					}
				}

				// remaining IGST liability from SGST then CGST credit
				if (radITCOrderSgstFirst?.IsChecked == true)
				{
					// Same two steps as the CGST-first block, in the opposite order. Each writes
					// the same field that its counterpart above writes.
					if (igstPayable > 0.0 && itcSgst > 0.0)
					{
						double amount = Math.Min(igstPayable, itcSgst);
						double used;
						if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
						{
							used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
							igstPayable -= used;
							itcSgst -= maxItcAllowed - itcUtilized;
						}
						else
						{
							used = Math.Round(amount, MidpointRounding.AwayFromZero);
							igstPayable -= amount;
							itcSgst -= amount;
						}
						otherLiability.IgstUtilizeItcSgst = used;
						itcUtilized += used;
					}
					if (igstPayable > 0.0 && itcCgst > 0.0)
					{
						double amount = Math.Min(igstPayable, itcCgst);
						double used;
						if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
						{
							used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
							igstPayable -= used;
							itcCgst -= maxItcAllowed - itcUtilized;
						}
						else
						{
							used = Math.Round(amount, MidpointRounding.AwayFromZero);
							igstPayable -= amount;
							itcCgst -= amount;
						}
						otherLiability.IgstUtilizeItcCgst = used;
						itcUtilized += used;
					}
				}

				// cess credit against cess liability
				if (itcCess > 0.0 && cessPayable > 0.0)
				{
					// Cess credit is used only on cess, after every other credit step. Under the
					// cap it gets only the headroom the tax heads left behind.
					double amount = Math.Min(itcCess, cessPayable);
					double used;
					if (ApplyNewITCRule86B && itcUtilized + amount > maxItcAllowed)
					{
						used = Math.Round(maxItcAllowed - itcUtilized, MidpointRounding.AwayFromZero);
						itcCess -= maxItcAllowed - itcUtilized;
						cessPayable -= used;
					}
					else if (itcCess > cessPayable)
					{
						// This branch sets cess payable straight to 0 and takes the rounded figure
						// off the credit. It does not keep a negative leftover the way the tax
						// heads do.
						used = Math.Round(cessPayable, MidpointRounding.AwayFromZero);
						itcCess -= used;
						cessPayable = 0.0;
					}
					else if (itcCess == cessPayable)
					{
						used = Math.Round(itcCess, MidpointRounding.AwayFromZero);
						itcCess = 0.0;
						cessPayable = 0.0;
					}
					else
					{
						used = Math.Round(itcCess, MidpointRounding.AwayFromZero);
						cessPayable -= used;
						itcCess = 0.0;
					}
					otherLiability.CessUtilizeItcCess = used;
					itcUtilized += used;
				}

				// reverse charge tax from cash
				if (cashIgst > 0.0 && rcmIgstPayable > 0.0)
				{
					// Reverse-charge tax is paid from cash before the other-than-reverse-charge
					// tax left over after credit, so it has first claim on each cash head. Cash is
					// a whole number here, because it was floored. When cash is larger, the
					// rounded liability is taken from it. Otherwise all cash is used and the cash
					// balance is set to 0.
					if (cashIgst > rcmIgstPayable)
					{
						reverseChargeLiability.IgstUtilizeCashIgst = Math.Round(rcmIgstPayable, MidpointRounding.AwayFromZero);
						cashIgst -= reverseChargeLiability.IgstUtilizeCashIgst.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.IgstUtilizeCashIgst = Math.Round(cashIgst, MidpointRounding.AwayFromZero);
						cashIgst = 0.0;
					}
				}
				// Same pattern for CGST cash. Each tax head draws only on its own cash balance,
				// never on another head's.
				if (rcmCgstPayable > 0.0 && cashCgst > 0.0)
				{
					if (cashCgst > rcmCgstPayable)
					{
						reverseChargeLiability.CgstUtilizeCashCgst = Math.Round(rcmCgstPayable, MidpointRounding.AwayFromZero);
						cashCgst -= reverseChargeLiability.CgstUtilizeCashCgst.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CgstUtilizeCashCgst = Math.Round(cashCgst, MidpointRounding.AwayFromZero);
						cashCgst = 0.0;
					}
				}
				// Same pattern for SGST cash.
				if (rcmSgstPayable > 0.0 && cashSgst > 0.0)
				{
					if (cashSgst > rcmSgstPayable)
					{
						reverseChargeLiability.SgstUtilizeCashSgst = Math.Round(rcmSgstPayable, MidpointRounding.AwayFromZero);
						cashSgst -= reverseChargeLiability.SgstUtilizeCashSgst.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.SgstUtilizeCashSgst = Math.Round(cashSgst, MidpointRounding.AwayFromZero);
						cashSgst = 0.0;
					}
				}
				// Same pattern for cess cash.
				if (rcmCessPayable > 0.0 && cashCess > 0.0)
				{
					if (cashCess > rcmCessPayable)
					{
						reverseChargeLiability.CessUtilizeCashCess = Math.Round(rcmCessPayable, MidpointRounding.AwayFromZero);
						cashCess -= reverseChargeLiability.CessUtilizeCashCess.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CessUtilizeCashCess = Math.Round(cashCess, MidpointRounding.AwayFromZero);
						cashCess = 0.0;
					}
				}

				// remaining tax from cash
				if (igstPayable > 0.0 && cashIgst > 0.0)
				{
					// Pays whatever tax credit left unpaid from the cash the reverse-charge steps
					// did not use. A negative leftover from an exact credit set-off fails the ">
					// 0.0" test, so it takes no cash.
					double amount = Math.Min(igstPayable, cashIgst);
					otherLiability.IgstUtilizeCashIgst = Math.Round(amount, MidpointRounding.AwayFromZero);
					igstPayable -= amount;
					cashIgst -= amount;
				}
				if (cgstPayable > 0.0 && cashCgst > 0.0)
				{
					// Same cash step for CGST. It records the rounded amount and reduces both
					// balances by the exact amount.
					double amount = Math.Min(cgstPayable, cashCgst);
					otherLiability.CgstUtilizeCashCgst = Math.Round(amount, MidpointRounding.AwayFromZero);
					cgstPayable -= amount;
					cashCgst -= amount;
				}
				if (sgstPayable > 0.0 && cashSgst > 0.0)
				{
					// Same cash step for SGST.
					double amount = Math.Min(sgstPayable, cashSgst);
					otherLiability.SgstUtilizeCashSgst = Math.Round(amount, MidpointRounding.AwayFromZero);
					sgstPayable -= amount;
					cashSgst -= amount;
				}
				if (cessPayable > 0.0 && cashCess > 0.0)
				{
					// Same cash step for cess.
					double amount = Math.Min(cessPayable, cashCess);
					otherLiability.CessUtilizeCashCess = Math.Round(amount, MidpointRounding.AwayFromZero);
					cessPayable -= amount;
					cashCess -= amount;
				}

				// reverse charge interest from cash
				if (cashIgstInterest > 0.0 && rcmIgstInterest > 0.0)
				{
					// Interest is paid only from the interest cash pools, never from tax cash.
					// Reverse-charge interest is paid first. For example, with 30 of IGST interest
					// cash and reverse-charge interest of 20, 20 is used and 10 remains for the
					// other row's interest.
					if (cashIgstInterest > rcmIgstInterest)
					{
						reverseChargeLiability.IgstUtilizeCashInterest = Math.Round(rcmIgstInterest, MidpointRounding.AwayFromZero);
						cashIgstInterest -= reverseChargeLiability.IgstUtilizeCashInterest.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.IgstUtilizeCashInterest = Math.Round(cashIgstInterest, MidpointRounding.AwayFromZero);
						cashIgstInterest = 0.0;
					}
				}
				// Same pattern for CGST interest cash.
				if (rcmCgstInterest > 0.0 && cashCgstInterest > 0.0)
				{
					if (cashCgstInterest > rcmCgstInterest)
					{
						reverseChargeLiability.CgstUtilizeCashInterest = Math.Round(rcmCgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest -= reverseChargeLiability.CgstUtilizeCashInterest.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CgstUtilizeCashInterest = Math.Round(cashCgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest = 0.0;
					}
				}
				// Same pattern for SGST interest cash.
				if (rcmSgstInterest > 0.0 && cashSgstInterest > 0.0)
				{
					if (cashSgstInterest > rcmSgstInterest)
					{
						reverseChargeLiability.SgstUtilizeCashInterest = Math.Round(rcmSgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest -= reverseChargeLiability.SgstUtilizeCashInterest.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.SgstUtilizeCashInterest = Math.Round(cashSgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest = 0.0;
					}
				}
				// Same pattern for cess interest cash.
				if (rcmCessInterest > 0.0 && cashCessInterest > 0.0)
				{
					if (cashCessInterest > rcmCessInterest)
					{
						reverseChargeLiability.CessUtilizeCashInterest = Math.Round(rcmCessInterest, MidpointRounding.AwayFromZero);
						cashCessInterest -= reverseChargeLiability.CessUtilizeCashInterest.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CessUtilizeCashInterest = Math.Round(cashCessInterest, MidpointRounding.AwayFromZero);
						cashCessInterest = 0.0;
					}
				}

				// other interest from cash
				if (cashIgstInterest > 0.0 && igstInterest > 0.0)
				{
					// The other row's interest takes what remains after reverse charge. When cash
					// is larger, the pool drops by the exact interest. Otherwise all remaining
					// cash is recorded and the pool is set to 0.
					if (cashIgstInterest > igstInterest)
					{
						otherLiability.IgstUtilizeCashInterest = Math.Round(igstInterest, MidpointRounding.AwayFromZero);
						cashIgstInterest -= igstInterest;
					}
					else
					{
						otherLiability.IgstUtilizeCashInterest = Math.Round(cashIgstInterest, MidpointRounding.AwayFromZero);
						cashIgstInterest = 0.0;
					}
				}
				// Same pattern for CGST interest.
				if (cgstInterest > 0.0 && cashCgstInterest > 0.0)
				{
					if (cashCgstInterest > cgstInterest)
					{
						otherLiability.CgstUtilizeCashInterest = Math.Round(cgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest -= cgstInterest;
					}
					else
					{
						otherLiability.CgstUtilizeCashInterest = Math.Round(cashCgstInterest, MidpointRounding.AwayFromZero);
						cashCgstInterest = 0.0;
					}
				}
				// Same pattern for SGST interest.
				if (sgstInterest > 0.0 && cashSgstInterest > 0.0)
				{
					if (cashSgstInterest > sgstInterest)
					{
						otherLiability.SgstUtilizeCashInterest = Math.Round(sgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest -= sgstInterest;
					}
					else
					{
						otherLiability.SgstUtilizeCashInterest = Math.Round(cashSgstInterest, MidpointRounding.AwayFromZero);
						cashSgstInterest = 0.0;
					}
				}
				// Same pattern for cess interest.
				if (cessInterest > 0.0 && cashCessInterest > 0.0)
				{
					if (cashCessInterest > cessInterest)
					{
						otherLiability.CessUtilizeCashInterest = Math.Round(cessInterest, MidpointRounding.AwayFromZero);
						cashCessInterest -= cessInterest;
					}
					else
					{
						otherLiability.CessUtilizeCashInterest = Math.Round(cashCessInterest, MidpointRounding.AwayFromZero);
						cashCessInterest = 0.0;
					}
				}

				// reverse charge fee from cash
				if (cashIgstFee > 0.0 && rcmIgstFee > 0.0)
				{
					// Fees draw only on the fee cash pools. The reverse-charge row is paid first
					// and the other row gets the remainder, in the same way as interest.
					if (cashIgstFee > rcmIgstFee)
					{
						reverseChargeLiability.IgstUtilizeCashFee = Math.Round(rcmIgstFee, MidpointRounding.AwayFromZero);
						cashIgstFee -= reverseChargeLiability.IgstUtilizeCashFee.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.IgstUtilizeCashFee = Math.Round(cashIgstFee, MidpointRounding.AwayFromZero);
						cashIgstFee = 0.0;
					}
				}
				// Same pattern for CGST fee cash.
				if (rcmCgstFee > 0.0 && cashCgstFee > 0.0)
				{
					if (cashCgstFee > rcmCgstFee)
					{
						reverseChargeLiability.CgstUtilizeCashFee = Math.Round(rcmCgstFee, MidpointRounding.AwayFromZero);
						cashCgstFee -= reverseChargeLiability.CgstUtilizeCashFee.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CgstUtilizeCashFee = Math.Round(cashCgstFee, MidpointRounding.AwayFromZero);
						cashCgstFee = 0.0;
					}
				}
				// Same pattern for SGST fee cash.
				if (rcmSgstFee > 0.0 && cashSgstFee > 0.0)
				{
					if (cashSgstFee > rcmSgstFee)
					{
						reverseChargeLiability.SgstUtilizeCashFee = Math.Round(rcmSgstFee, MidpointRounding.AwayFromZero);
						cashSgstFee -= reverseChargeLiability.SgstUtilizeCashFee.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.SgstUtilizeCashFee = Math.Round(cashSgstFee, MidpointRounding.AwayFromZero);
						cashSgstFee = 0.0;
					}
				}
				// Same pattern for cess fee cash.
				if (rcmCessFee > 0.0 && cashCessFee > 0.0)
				{
					if (cashCessFee > rcmCessFee)
					{
						reverseChargeLiability.CessUtilizeCashFee = Math.Round(rcmCessFee, MidpointRounding.AwayFromZero);
						cashCessFee -= reverseChargeLiability.CessUtilizeCashFee.GetValueOrDefault();
					}
					else
					{
						reverseChargeLiability.CessUtilizeCashFee = Math.Round(cashCessFee, MidpointRounding.AwayFromZero);
						cashCessFee = 0.0;
					}
				}

				// other fee from cash
				if (cashIgstFee > 0.0 && igstFee > 0.0)
				{
					// The other row's fee takes the fee cash left after reverse charge. The pool
					// shrinks by the exact fee when cash is larger, and is set to 0 otherwise.
					if (cashIgstFee > igstFee)
					{
						otherLiability.IgstUtilizeCashFee = Math.Round(igstFee, MidpointRounding.AwayFromZero);
						cashIgstFee -= igstFee;
					}
					else
					{
						otherLiability.IgstUtilizeCashFee = Math.Round(cashIgstFee, MidpointRounding.AwayFromZero);
						cashIgstFee = 0.0;
					}
				}
				// Same pattern for CGST fee.
				if (cgstFee > 0.0 && cashCgstFee > 0.0)
				{
					if (cashCgstFee > cgstFee)
					{
						otherLiability.CgstUtilizeCashFee = Math.Round(cgstFee, MidpointRounding.AwayFromZero);
						cashCgstFee -= cgstFee;
					}
					else
					{
						otherLiability.CgstUtilizeCashFee = Math.Round(cashCgstFee, MidpointRounding.AwayFromZero);
						cashCgstFee = 0.0;
					}
				}
				// Same pattern for SGST fee.
				if (sgstFee > 0.0 && cashSgstFee > 0.0)
				{
					if (cashSgstFee > sgstFee)
					{
						otherLiability.SgstUtilizeCashFee = Math.Round(sgstFee, MidpointRounding.AwayFromZero);
						cashSgstFee -= sgstFee;
					}
					else
					{
						otherLiability.SgstUtilizeCashFee = Math.Round(cashSgstFee, MidpointRounding.AwayFromZero);
						cashSgstFee = 0.0;
					}
				}
				// Same pattern for cess fee.
				if (cessFee > 0.0 && cashCessFee > 0.0)
				{
					if (cashCessFee > cessFee)
					{
						otherLiability.CessUtilizeCashFee = Math.Round(cessFee, MidpointRounding.AwayFromZero);
						cashCessFee -= cessFee;
					}
					else
					{
						otherLiability.CessUtilizeCashFee = Math.Round(cashCessFee, MidpointRounding.AwayFromZero);
						cashCessFee = 0.0;
					}
				}
				// Called only after every utilisation field has been written. It is skipped
				// whenever an earlier step throws.
				GetBalancePayable();
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the caller cannot tell that the
				// set-off stopped partway through.
				Logger.Error(ex);
			}
		}
	}
}
