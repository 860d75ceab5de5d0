/*
 * Settles a GSTR-3B liability by filling the Utilize fields of two DataSource.OffsetLiability
 * rows, the regular row and the reverse charge row, from credit in EstimateTaxCalculation and cash
 * in the first ItcCashBalDetails row. In order, IGST credit pays IGST, half of what is left pays
 * CGST and the rest SGST, CGST and SGST credit pay their own head, the radio buttons choose which
 * of them then pays leftover IGST, and cess credit pays cess. Limit is shared by every credit
 * step, so their order matters. Cash sits in separate pots for tax, interest and fee, and each pot
 * serves the reverse charge row before the regular row.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static EvviTo.Core.GSTR3B;
using DataSet = System.Data.DataSet;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// This sets off the regular and reverse charge liabilities. Credit is applied first, to
        /// regular tax only, optionally capped at 99% under rule 86B. Cash then pays reverse charge
        /// tax, then regular tax, then interest and fees.
        /// </summary>
        private void AutoSetOffWithNewITCRuleEqualProportion()
        {
            // Every balance below is a local, so nothing carries over between calls except what is
            // written into the two liability rows.
            try
            {
                // Limit holds the running total of credit already used across every step below.
                // Each block that uses credit adds its amount to Limit after it finishes, so the
                // blocks must run in this order for the 86B cap to hold.
                double Balance = 0, MinBalance = 0, Limit = 0;
                // balTax stays 0 when no regular row is found, so MinBalance is then 0 as well.
                double balTax = 0;
                // taxIG, taxCG, taxSG and taxCS hold the regular row's tax still unpaid and fall
                // as each step pays part of it, while IntIG and FeeIG here are filled from the
                // reverse charge row.
                double taxIG = 0,
                  IntIG = 0,
                  FeeIG = 0;
                double taxCG = 0,
                  IntCG = 0,
                  FeeCG = 0;
                double taxSG = 0,
                  IntSG = 0,
                  FeeSG = 0;
                double taxCS = 0,
                  IntCS = 0,
                  FeeCS = 0;
                // These twelve amounts are filled from the cash balance row, not from the credit
                // estimate: the TotBal ones are cash for tax, the Int ones cash for interest and
                // the Fee ones cash for fee, one of each per head.
                double ITCItotBal = 0,
                  ITCiInt = 0,
                  ITCiFee = 0,
                  ITCcTotBal = 0,
                  ITCcInt = 0,
                  ITCcFee = 0,
                  ITCsTotBal = 0,
                  ITCsInt = 0,
                  ITCsFee = 0,
                  ITCCsTotBal = 0,
                  ITCCsInt = 0,
                  ITCCsFee = 0;
                // TaxIg, TaxCg, TaxSg and TaxCs, which differ from taxIG and its kin only in
                // letter case, hold the reverse charge row's tax. FilingInt and FilingFee hold the
                // regular row's interest and fee.
                double TaxIg = 0,
                 FilingIntIG = 0,
                 FilingFeeIG = 0,
                 TaxCg = 0,
                 FilingIntCG = 0,
                 FilingFeeCG = 0,
                 TaxSg = 0,
                 FilingIntSG = 0,
                 FilingFeeSG = 0,
                 TaxCs = 0,
                 FilingIntCS = 0,
                 FilingFeeCS = 0;
                // A missing estimate gives 0 credit for every head, so only cash can settle tax.
                double ITCIgBal = EstimateTaxCalculation?.ITCIGSTBalance ?? 0;
                // CGST, SGST and cess credit are read the same way, and none of these four credits
                // pays reverse charge tax.
                double ITCCgBal = EstimateTaxCalculation?.ITCCGSTBalance ?? 0;
                double ITCSgBal = EstimateTaxCalculation?.ITCSGSTBalance ?? 0;
                double ITCCsBal = EstimateTaxCalculation?.ITCCessBalance ?? 0;
                // Only the first cash balance row is used. If there is none, every cash figure
                // stays 0 and only credit can settle tax.
                ITCCashBalanceDetails aITCcashBalance = DataSource.ItcCashBalDetails.FirstOrDefault();
                // A null column counts as 0 here, so a missing interest or fee figure leaves the
                // whole total as tax cash.
                if (aITCcashBalance != null)
                {
                    // Cash usable for tax is the total cash balance minus the parts held for
                    // interest, fee, penalty and other. For example, a total of 1000 with 100
                    // interest, 50 fee and nothing else leaves 850. Interest and fee are kept
                    // separately below so they can pay only interest and fee. Each cash amount is
                    // taken in whole rupees, rounded down, so no cash set-off can exceed the cash
                    // held.
                    ITCItotBal = Math.Floor((aITCcashBalance?.Cash_IgstTotalBalance ?? 0) - (aITCcashBalance?.Cash_IgstInterest ?? 0) - (aITCcashBalance?.Cash_IgstFee ?? 0) - (aITCcashBalance?.Cash_IgstPenality ?? 0) - (aITCcashBalance?.Cash_IgstOther ?? 0));
                    ITCcTotBal = Math.Floor((aITCcashBalance?.Cash_CgstTotalBalance ?? 0) - (aITCcashBalance?.Cash_CgstInterest ?? 0) - (aITCcashBalance?.Cash_CgstFee ?? 0) - (aITCcashBalance?.Cash_CgstPenality ?? 0) - (aITCcashBalance?.Cash_CgstOther ?? 0));
                    ITCsTotBal = Math.Floor((aITCcashBalance?.Cash_SgstTotalBalance ?? 0) - (aITCcashBalance?.Cash_SgstInterest ?? 0) - (aITCcashBalance?.Cash_SgstFee ?? 0) - (aITCcashBalance?.Cash_SgstPenality ?? 0) - (aITCcashBalance?.Cash_SgstOther ?? 0));
                    ITCCsTotBal = Math.Floor((aITCcashBalance?.Cash_CessTotalBalance ?? 0) - (aITCcashBalance?.Cash_CessInterest ?? 0) - (aITCcashBalance?.Cash_CessFee ?? 0) - (aITCcashBalance?.Cash_CessPenality ?? 0) - (aITCcashBalance?.Cash_CessOther ?? 0));
                    // The interest pots pay only interest, first on the reverse charge row and
                    // then on the regular row, and are never used for tax.
                    ITCiInt = Math.Floor(aITCcashBalance?.Cash_IgstInterest ?? 0);
                    ITCcInt = Math.Floor(aITCcashBalance?.Cash_CgstInterest ?? 0);
                    ITCsInt = Math.Floor(aITCcashBalance?.Cash_SgstInterest ?? 0);
                    ITCCsInt = Math.Floor(aITCcashBalance?.Cash_CessInterest ?? 0);
                    // The fee pots work the same way for fees. The penalty and other parts taken
                    // off the tax cash above are not used anywhere else in this method.
                    ITCiFee = Math.Floor(aITCcashBalance?.Cash_IgstFee ?? 0);
                    ITCcFee = Math.Floor(aITCcashBalance?.Cash_CgstFee ?? 0);
                    ITCsFee = Math.Floor(aITCcashBalance?.Cash_SgstFee ?? 0);
                    ITCCsFee = Math.Floor(aITCcashBalance?.Cash_CessFee ?? 0);
                }
                // The regular liability row is matched by a case-insensitive description prefix.
                // If it is absent, all credit steps below that write to aOffsetLiability throw
                // into the catch block.
                Form3BOffsetLiabilityPanelModel aOffsetLiability = DataSource.OffsetLiability.Where((Form3BOffsetLiabilityPanelModel x) => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                // Only the first matching row is used. A row whose Description is null is read as
                // empty text and never matches.
                if (aOffsetLiability != null)
                {
                    // FilingPeriod is read as MMYYYY: the first two characters are the month and
                    // the next four are the year. From month 09 of 2024 onward the net payable
                    // columns are used; earlier periods use the gross payable columns. For
                    // example, "092024" and "012025" take net, while "082024" takes gross. Text
                    // that is not numeric, or shorter than six characters, throws. The exception
                    // is caught and logged at the end, and the set-off is left partly done.
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        // All four heads switch to the net columns together, so for these periods
                        // the 99% cap is also worked from net tax.
                        taxIG = aOffsetLiability?.IgstNetPayable ?? 0;
                        taxCG = aOffsetLiability?.CgstNetPayable ?? 0;
                        taxSG = aOffsetLiability?.SgstNetPayable ?? 0;
                        taxCS = aOffsetLiability?.CessNetPayable ?? 0;
                    }
                    else
                    {
                        // A null column counts as 0 tax for its head, so every credit and cash
                        // step for that head is skipped.
                        taxIG = aOffsetLiability?.IgstPayable ?? 0;
                        taxCG = aOffsetLiability?.CgstPayable ?? 0;
                        taxSG = aOffsetLiability?.SgstPayable ?? 0;
                        taxCS = aOffsetLiability?.CessPayable ?? 0;
                    }
                    // balTax holds the regular row's tax only. Credit pays only this row, so
                    // the 99% cap is based on it and not on the reverse charge tax.
                    balTax = taxIG + taxCG + taxSG + taxCS;
                    // Regular row interest and fee are held aside here and paid only near the end,
                    // from the interest and fee cash the reverse charge row leaves.
                    FilingIntIG = aOffsetLiability?.IgstPayableInterest ?? 0;
                    FilingIntCG = aOffsetLiability?.CgstPayableInterest ?? 0;
                    FilingIntSG = aOffsetLiability?.SgstPayableInterest ?? 0;
                    FilingIntCS = aOffsetLiability?.CessPayableInterest ?? 0;
                    FilingFeeIG = aOffsetLiability?.IgstPayableFee ?? 0;
                    FilingFeeCG = aOffsetLiability?.CgstPayableFee ?? 0;
                    FilingFeeSG = aOffsetLiability?.SgstPayableFee ?? 0;
                    FilingFeeCS = aOffsetLiability?.CessPayableFee ?? 0;
                    // Every utilisation field is cleared first, so a repeat run does not keep
                    // amounts from an earlier run. A head that is never reached stays at 0.
                    aOffsetLiability.CessUtilizeCashCess = 0.0;
                    aOffsetLiability.CessUtilizeCashFee = 0.0;
                    aOffsetLiability.CessUtilizeCashInterest = 0.0;
                    aOffsetLiability.CessUtilizeItcCess = 0.0;
                    aOffsetLiability.CgstUtilizeCashCgst = 0.0;
                    aOffsetLiability.CgstUtilizeCashFee = 0.0;
                    aOffsetLiability.CgstUtilizeCashInterest = 0.0;
                    aOffsetLiability.CgstUtilizeItcCgst = 0.0;
                    aOffsetLiability.CgstUtilizeItcIgst = 0.0;
                    aOffsetLiability.IgstUtilizeCashFee = 0.0;
                    aOffsetLiability.IgstUtilizeCashIgst = 0.0;
                    aOffsetLiability.IgstUtilizeCashInterest = 0.0;
                    aOffsetLiability.IgstUtilizeItcCgst = 0.0;
                    aOffsetLiability.IgstUtilizeItcIgst = 0.0;
                    aOffsetLiability.IgstUtilizeItcSgst = 0.0;
                    aOffsetLiability.SgstUtilizeCashFee = 0.0;
                    aOffsetLiability.SgstUtilizeCashInterest = 0.0;
                    aOffsetLiability.SgstUtilizeCashSgst = 0.0;
                    aOffsetLiability.SgstUtilizeItcIgst = 0.0;
                    aOffsetLiability.SgstUtilizeItcSgst = 0.0;
                }
                // The reverse charge row is matched by prefix in the same way. This row is settled
                // from cash only and never from credit.
                Form3BOffsetLiabilityPanelModel aRevLiability = DataSource.OffsetLiability.Where((Form3BOffsetLiabilityPanelModel x) => (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();
                // If no reverse charge row is found, TaxIg to TaxCs, IntIG to IntCS and FeeIG to
                // FeeCS stay 0, so every reverse charge cash step below is skipped and all cash
                // stays for the regular row.
                if (aRevLiability != null)
                {
                    // This uses the same month and year split of FilingPeriod as the regular row,
                    // so both rows read from the same kind of column.
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        // These reverse charge tax amounts are read only by the cash steps, so
                        // they never touch Limit or the cap.
                        TaxIg = aRevLiability?.IgstNetPayable ?? 0;
                        TaxCg = aRevLiability?.CgstNetPayable ?? 0;
                        TaxSg = aRevLiability?.SgstNetPayable ?? 0;
                        TaxCs = aRevLiability?.CessNetPayable ?? 0;
                    }
                    else
                    {
                        TaxIg = aRevLiability?.IgstPayable ?? 0;
                        TaxCg = aRevLiability?.CgstPayable ?? 0;
                        TaxSg = aRevLiability?.SgstPayable ?? 0;
                        TaxCs = aRevLiability?.CessPayable ?? 0;
                    }
                    // The reverse charge row's interest and fee are paid from the interest and fee
                    // cash before the regular row's FilingInt and FilingFee amounts.
                    IntIG = aRevLiability?.IgstPayableInterest ?? 0;
                    IntCG = aRevLiability?.CgstPayableInterest ?? 0;
                    IntSG = aRevLiability?.SgstPayableInterest ?? 0;
                    IntCS = aRevLiability?.CessPayableInterest ?? 0;
                    FeeIG = aRevLiability?.IgstPayableFee ?? 0;
                    FeeCG = aRevLiability?.CgstPayableFee ?? 0;
                    FeeSG = aRevLiability?.SgstPayableFee ?? 0;
                    FeeCS = aRevLiability?.CessPayableFee ?? 0;
                    // The reverse charge row is cleared for the same reason, so only amounts set
                    // in this run remain.
                    aRevLiability.CessUtilizeCashCess = 0.0;
                    aRevLiability.CessUtilizeCashFee = 0.0;
                    aRevLiability.CessUtilizeCashInterest = 0.0;
                    aRevLiability.CessUtilizeItcCess = 0.0;
                    aRevLiability.CgstUtilizeCashCgst = 0.0;
                    aRevLiability.CgstUtilizeCashFee = 0.0;
                    aRevLiability.CgstUtilizeCashInterest = 0.0;
                    aRevLiability.CgstUtilizeItcCgst = 0.0;
                    aRevLiability.CgstUtilizeItcIgst = 0.0;
                    aRevLiability.IgstUtilizeCashFee = 0.0;
                    aRevLiability.IgstUtilizeCashIgst = 0.0;
                    aRevLiability.IgstUtilizeCashInterest = 0.0;
                    aRevLiability.IgstUtilizeItcCgst = 0.0;
                    aRevLiability.IgstUtilizeItcIgst = 0.0;
                    aRevLiability.IgstUtilizeItcSgst = 0.0;
                    aRevLiability.SgstUtilizeCashFee = 0.0;
                    aRevLiability.SgstUtilizeCashInterest = 0.0;
                    aRevLiability.SgstUtilizeCashSgst = 0.0;
                    aRevLiability.SgstUtilizeItcIgst = 0.0;
                    aRevLiability.SgstUtilizeItcSgst = 0.0;
                }
                // Ninety-nine percent of the regular row's tax, rounded to whole rupees,
                // is the most credit that may be used when ApplyNewITCRule86B is set. For example,
                // a balTax of 12345 gives 12221.55, which is stored as 12222. Limit is compared
                // against this cap before each credit step.
                MinBalance = Math.Round(balTax * 0.99, MidpointRounding.AwayFromZero);
                //for igst
                if (ITCIgBal > 0 && taxIG > 0)
                {
                    // Each head compares its credit with the tax in three cases: more, equal or
                    // less. When credit exceeds tax, the tax is the amount used. For example,
                    // ITCIgBal 5000 and taxIG 3000 without the rule give IgstUtilizeItcIgst 3000,
                    // ITCIgBal 2000 and taxIG 0.
                    if (ITCIgBal > taxIG)
                    {
                        // Under the rule the whole tax is taken only if it still fits under
                        // MinBalance together with the credit already counted in Limit.
                        if (ApplyNewITCRule86B)
                        {
                            // For example, MinBalance 12222 and Limit 0 let a taxIG of 3000
                            // through whole, while a taxIG of 15000 falls to the capped branch
                            // below.
                            if ((Limit + taxIG) <= MinBalance)
                            {
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(taxIG, MidpointRounding.AwayFromZero);
                                // The credit balance is reduced by the unrounded tax, so a taxIG
                                // of 1000.6 records 1001 as used but leaves ITCIgBal lower by
                                // 1000.6.
                                ITCIgBal = ITCIgBal - taxIG;
                                // The whole tax is paid at its rounded amount, so nothing is
                                // left due.
                                taxIG = 0.0;
                            }
                            else
                            {
                                // The cap is reached here, so only the room left under MinBalance
                                // is used. The credit balance is reduced by the unrounded room,
                                // while the tax is reduced by the rounded amount.
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                ITCIgBal -= (MinBalance - Limit);
                                taxIG -= (aOffsetLiability?.IgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            // With the rule off no cap is checked, so the credit pays the full
                            // tax.
                            aOffsetLiability.IgstUtilizeItcIgst = Math.Round(taxIG, MidpointRounding.AwayFromZero);
                            ITCIgBal = ITCIgBal - taxIG;
                            taxIG = 0.0;
                        }
                    }
                    else if (ITCIgBal == taxIG)
                    {
                        // When credit equals tax, both end at 0 if the whole amount is allowed.
                        if (ApplyNewITCRule86B)
                        {
                            // ITCIgBal equals taxIG here, so this test is the same as the one in
                            // the branch above.
                            if ((Limit + ITCIgBal) <= MinBalance)
                            {
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(ITCIgBal, MidpointRounding.AwayFromZero);
                                ITCIgBal = 0.0;
                                taxIG = 0.0;
                            }
                            else
                            {
                                // Tracing the capped branch: MinBalance 12222, Limit 0 and both
                                // balances at 15000 give 12222 used, 2778 left in ITCIgBal and
                                // 2778 left in taxIG.
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                ITCIgBal -= (MinBalance - Limit);
                                taxIG -= (aOffsetLiability?.IgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            aOffsetLiability.IgstUtilizeItcIgst = Math.Round(ITCIgBal, MidpointRounding.AwayFromZero);
                            ITCIgBal = 0.0;
                            taxIG = 0.0;
                        }
                    }
                    else
                    {
                        // When credit is below tax, all the credit goes to the tax and the rest of
                        // the tax waits for later credit or cash.
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + ITCIgBal) <= MinBalance)
                            {
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(ITCIgBal, MidpointRounding.AwayFromZero);
                                // Tax is reduced by the rounded figure, so credit of 800.4 against
                                // a taxIG of 1000 records 800, leaves taxIG at 200 and drops the
                                // 0.4 when ITCIgBal is set to 0.
                                taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcIgst);
                                ITCIgBal = 0.0;
                            }
                            else
                            {
                                // Limit and MinBalance are both whole numbers, since every amount
                                // added to Limit is rounded, so after this branch Limit equals
                                // MinBalance. The room MinBalance - Limit is then 0, and each
                                // later capped branch writes 0 and changes no balance.
                                aOffsetLiability.IgstUtilizeItcIgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcIgst);
                                ITCIgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            // Without the rule the whole credit balance is used, rounded.
                            aOffsetLiability.IgstUtilizeItcIgst = Math.Round(ITCIgBal, MidpointRounding.AwayFromZero);
                            taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcIgst);
                            ITCIgBal = 0.0;
                        }
                    }
                    // Credit used in this step counts toward the 86B cap for all later steps.
                    Limit += (aOffsetLiability?.IgstUtilizeItcIgst ?? 0);
                }
                //End-----for igst

                Balance = Math.Round(ITCIgBal / 2, 0);
                //for cgst
                if (taxCG > 0 && Balance > 0)
                {
                    // Balance is half the IGST credit left after IGST, rounded by Math.Round with
                    // its default half-to-even rule, so 2001 gives 1000 and 2003 gives 1002. If
                    // ITCIgBal is 1 or less, Balance is 0 and this block is skipped, leaving that
                    // credit for SGST. When taxCG exceeds Balance, only that half is used: for
                    // example, ITCIgBal 2000 and taxCG 1500 give 1000 used and 500 of CGST left.
                    if (taxCG > Balance)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            // The whole half is taken only if it fits under MinBalance on top of
                            // Limit.
                            if ((Limit + Balance) <= MinBalance)
                            {
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(Balance), MidpointRounding.AwayFromZero);
                                taxCG = taxCG - Balance;
                                // ITCIgBal keeps the other half, which the SGST step below can use
                                // in full.
                                ITCIgBal -= Balance;
                            }
                            else
                            {
                                // When the half does not fit, only the room left under the cap is
                                // used, and ITCIgBal drops by that room.
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                taxCG -= (aOffsetLiability?.CgstUtilizeItcIgst ?? 0);
                                ITCIgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            // Without the rule the half is used as it stands, with no check
                            // against MinBalance.
                            aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(Balance), MidpointRounding.AwayFromZero);
                            taxCG = taxCG - Balance;
                            ITCIgBal -= Balance;
                        }
                    }
                    else if (taxCG == Balance)
                    {
                        // When the tax equals Balance, the CGST tax is cleared and ITCIgBal drops
                        // by the same amount.
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + taxCG) <= MinBalance)
                            {
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxCG), MidpointRounding.AwayFromZero);
                                taxCG = 0.0;
                                ITCIgBal -= Balance;
                            }
                            else
                            {
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                taxCG -= (aOffsetLiability?.CgstUtilizeItcIgst ?? 0);
                                ITCIgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxCG), MidpointRounding.AwayFromZero);
                            taxCG = 0.0;
                            ITCIgBal -= Balance;
                        }
                    }
                    else
                    {
                        // When CGST is below Balance and the rule is off, the full tax is paid.
                        // For example, ITCIgBal 2000, Balance 1000 and taxCG 400 use 400 and leave
                        // 1600 for SGST.
                        if (ApplyNewITCRule86B)
                        {
                            // Up to half of the room left under the cap is split off for CGST, but
                            // never more than the CGST tax. The other half is kept back so SGST can
                            // still draw IGST credit. For example, with MinBalance 1000 and Limit
                            // 600, up to 200 is used here.
                            if ((Limit + (MinBalance - Limit) / 2) <= MinBalance)
                            {
                                // For example, MinBalance 1000, Limit 600 and taxCG 150 give
                                // min(150, 200) = 150, so CGST is cleared and 250 of room stays
                                // for later steps.
                                double cgstShare = Math.Min(taxCG, (MinBalance - Limit) / 2);
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(cgstShare), MidpointRounding.AwayFromZero);
                                ITCIgBal -= cgstShare;
                                taxCG -= cgstShare;
                            }
                            else
                            {
                                aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                ITCIgBal -= (MinBalance - Limit);
                                taxCG -= (aOffsetLiability?.CgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            // Here ITCIgBal falls by the unrounded tax, while the field holds the
                            // rounded figure.
                            aOffsetLiability.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxCG), MidpointRounding.AwayFromZero);
                            ITCIgBal -= taxCG;
                            taxCG = 0.0;
                        }
                    }
                    // The IGST credit used for CGST is added to the running total before SGST uses
                    // IGST credit.
                    Limit += (aOffsetLiability?.CgstUtilizeItcIgst ?? 0);
                }
                //End-----for cgst

                //for sgst
                if (taxSG > 0 && ITCIgBal > 0)
                {
                    // Unlike CGST, SGST may use all the IGST credit still left, not half. For
                    // example, ITCIgBal 1000 and taxSG 1500 give SgstUtilizeItcIgst 1000, taxSG
                    // 500 and ITCIgBal 0.
                    if (taxSG > ITCIgBal)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            // Under the rule the whole remaining credit is used only if it fits
                            // under the cap together with Limit.
                            if ((Limit + ITCIgBal) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgBal), MidpointRounding.AwayFromZero);
                                taxSG -= ITCIgBal;
                                ITCIgBal = 0.0;
                            }
                            else
                            {
                                // Otherwise only the room under the cap is used, and any IGST
                                // credit still left after this is not used again in this method.
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                taxSG -= (aOffsetLiability?.SgstUtilizeItcIgst ?? 0);
                                ITCIgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            // Without the rule all remaining IGST credit goes to SGST.
                            aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgBal), MidpointRounding.AwayFromZero);
                            taxSG -= ITCIgBal;
                            ITCIgBal = 0.0;
                        }
                    }
                    else if (taxSG == ITCIgBal)
                    {
                        // When tax equals credit, both are cleared if the cap allows it.
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + taxSG) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxSG), MidpointRounding.AwayFromZero);
                                taxSG = 0.0;
                                ITCIgBal = 0.0;
                            }
                            else
                            {
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                taxSG -= (aOffsetLiability?.SgstUtilizeItcIgst ?? 0);
                                ITCIgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxSG), MidpointRounding.AwayFromZero);
                            taxSG = 0.0;
                            ITCIgBal = 0.0;
                        }
                    }
                    else
                    {
                        // When SGST is below the credit, the tax is paid in full and the leftover
                        // IGST credit is not used by any later step.
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + taxSG) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxSG), MidpointRounding.AwayFromZero);
                                ITCIgBal -= taxSG;
                                taxSG = 0.0;
                            }
                            else
                            {
                                aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                ITCIgBal -= (MinBalance - Limit);
                                taxSG -= (aOffsetLiability?.SgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            aOffsetLiability.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(taxSG), MidpointRounding.AwayFromZero);
                            ITCIgBal -= taxSG;
                            taxSG = 0.0;
                        }
                    }
                    Limit += (aOffsetLiability?.SgstUtilizeItcIgst ?? 0);
                }
                //End-----for sgst

                if (ITCCgBal > 0)
                {
                    // CGST credit pays the CGST tax left after the IGST credit steps. The outer
                    // test checks only the credit, so when taxCG is already 0 the block adds the
                    // field cleared at the start, 0, to Limit.
                    if (taxCG > 0)
                    {
                        // When credit is above tax: for example, ITCCgBal 900 and taxCG 500
                        // without the rule give 500 used and 400 of CGST credit left, which the
                        // IGST order steps may use.
                        if (ITCCgBal > taxCG)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxCG) <= MinBalance)
                                {
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(taxCG, MidpointRounding.AwayFromZero);
                                    ITCCgBal -= taxCG;
                                    // The whole tax is paid at its rounded amount, so nothing is
                                    // left due.
                                    taxCG = 0.0;
                                }
                                else
                                {
                                    // The capped branch leaves the rest of the CGST credit and tax
                                    // for the later steps.
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                    ITCCgBal -= (MinBalance - Limit);
                                    taxCG = (double)(taxCG - aOffsetLiability.CgstUtilizeItcCgst);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CgstUtilizeItcCgst = Math.Round(taxCG, MidpointRounding.AwayFromZero);
                                ITCCgBal -= taxCG;
                                taxCG = 0.0;
                            }
                        }
                        else if (ITCCgBal == taxCG)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCCgBal) <= MinBalance)
                                {
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                    ITCCgBal = 0.0;
                                    taxCG = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                    ITCCgBal -= (MinBalance - Limit);
                                    taxCG -= (aOffsetLiability?.CgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                ITCCgBal = 0.0;
                                taxCG = 0.0;
                            }
                        }
                        else
                        {
                            // When credit is below tax, all CGST credit goes to CGST and the rest
                            // of the tax goes on to cash.
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCCgBal) <= MinBalance)
                                {
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                    taxCG = (double)(taxCG - aOffsetLiability.CgstUtilizeItcCgst);
                                    ITCCgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.CgstUtilizeItcCgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                    taxCG = (double)(taxCG - aOffsetLiability.CgstUtilizeItcCgst);
                                    ITCCgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                taxCG = (double)(taxCG - aOffsetLiability.CgstUtilizeItcCgst);
                                ITCCgBal = 0.0;
                            }
                        }
                    }
                    // The CGST credit used here is counted before SGST credit is applied.
                    Limit += (aOffsetLiability?.CgstUtilizeItcCgst ?? 0);
                }

                // SGST credit pays only the SGST tax left after the IGST credit steps.
                if (ITCSgBal > 0 && taxSG > 0)
                {
                    // When credit is above tax: for example, ITCSgBal 700 and taxSG 500 give 500
                    // used and 200 left for the IGST order step.
                    if (ITCSgBal > taxSG)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + taxSG) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(taxSG, MidpointRounding.AwayFromZero);
                                ITCSgBal -= taxSG;
                                taxSG = 0.0;
                            }
                            else
                            {
                                // Any SGST credit and tax still left here are carried on to the
                                // IGST order step and to cash.
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                ITCSgBal -= (MinBalance - Limit);
                                taxSG = (double)(taxSG - aOffsetLiability.SgstUtilizeItcSgst);
                            }
                        }
                        else
                        {
                            aOffsetLiability.SgstUtilizeItcSgst = Math.Round(taxSG, MidpointRounding.AwayFromZero);
                            ITCSgBal -= taxSG;
                            taxSG = 0.0;
                        }
                    }
                    else if (ITCSgBal == taxSG)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + ITCSgBal) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(ITCSgBal, MidpointRounding.AwayFromZero);
                                ITCSgBal = 0.0;
                                taxSG = 0.0;
                            }
                            else
                            {
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                ITCSgBal -= (MinBalance - Limit);
                                taxSG -= (aOffsetLiability?.SgstUtilizeItcSgst ?? 0);
                            }
                        }
                        else
                        {
                            aOffsetLiability.SgstUtilizeItcSgst = Math.Round(ITCSgBal, MidpointRounding.AwayFromZero);
                            ITCSgBal = 0.0;
                            taxSG = 0.0;
                        }
                    }
                    else
                    {
                        // When credit is below tax, all SGST credit is used and the rest of the
                        // SGST tax goes on to cash.
                        if (ApplyNewITCRule86B)
                        {
                            if ((Limit + ITCSgBal) <= MinBalance)
                            {
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(ITCSgBal, MidpointRounding.AwayFromZero);
                                taxSG = (double)(taxSG - aOffsetLiability.SgstUtilizeItcSgst);
                                ITCSgBal = 0.0;
                            }
                            else
                            {
                                aOffsetLiability.SgstUtilizeItcSgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                taxSG = (double)(taxSG - aOffsetLiability.SgstUtilizeItcSgst);
                                ITCSgBal -= (MinBalance - Limit);
                            }
                        }
                        else
                        {
                            aOffsetLiability.SgstUtilizeItcSgst = Math.Round(ITCSgBal, MidpointRounding.AwayFromZero);
                            taxSG = (double)(taxSG - aOffsetLiability.SgstUtilizeItcSgst);
                            ITCSgBal = 0.0;
                        }
                    }
                    Limit += (aOffsetLiability?.SgstUtilizeItcSgst ?? 0);
                }

                //for cgst itt against igst
                if (radITCOrderCgstFirst?.IsChecked == true)
                {
                    //for igst
                    if (taxIG > 0 && ITCCgBal > 0)
                    {
                        // The two radio buttons set the order in which leftover CGST and SGST
                        // credit pay IGST tax that IGST credit did not cover. A null control
                        // counts as unchecked, and if neither is checked, no CGST or SGST credit
                        // is used for IGST. In this order CGST credit goes first: for example,
                        // taxIG 600 and ITCCgBal 400 give IgstUtilizeItcCgst 400 and taxIG 200.
                        if (taxIG > ITCCgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCCgBal) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                    taxIG -= ITCCgBal;
                                    ITCCgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                    // The rounded room is taken off the tax, while the unrounded
                                    // room comes off the CGST credit.
                                    taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcCgst);
                                    ITCCgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                taxIG -= ITCCgBal;
                                ITCCgBal = 0.0;
                            }
                        }
                        else if (taxIG == ITCCgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    taxIG = 0.0;
                                    ITCCgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                                    ITCCgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                taxIG = 0.0;
                                ITCCgBal = 0.0;
                            }
                        }
                        else
                        {
                            // When IGST is below the CGST credit, IGST is cleared, so the SGST
                            // credit step that follows is skipped because taxIG is now 0.
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    ITCCgBal -= taxIG;
                                    taxIG = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCCgBal -= (MinBalance - Limit);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                ITCCgBal -= taxIG;
                                taxIG = 0.0;
                            }
                        }
                        // Counting the CGST credit here lowers the room left for the SGST credit
                        // step right after.
                        Limit += (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                    }
                    //End-----for igst
                    //for igst
                    if (taxIG > 0 && ITCSgBal > 0)
                    {
                        // SGST credit then pays any IGST still due. Continuing the example,
                        // ITCSgBal 300 against taxIG 200 uses 200 and leaves 100 of SGST credit.
                        if (taxIG > ITCSgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCSgBal) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgBal), MidpointRounding.AwayFromZero);
                                    taxIG -= ITCSgBal;
                                    ITCSgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcSgst);
                                    ITCSgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgBal), MidpointRounding.AwayFromZero);
                                taxIG -= ITCSgBal;
                                ITCSgBal = 0.0;
                            }
                        }
                        else if (taxIG == ITCSgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    taxIG = 0.0;
                                    ITCSgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                taxIG = 0.0;
                                ITCSgBal = 0.0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    ITCSgBal -= taxIG;
                                    taxIG = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCSgBal -= (MinBalance - Limit);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                ITCSgBal -= taxIG;
                                taxIG = 0.0;
                            }
                        }
                        Limit += (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                    }
                    //End-----for igst
                }
                //End----for cgst itt against igst
                //for sgst itt against igst
                if (radITCOrderSgstFirst?.IsChecked == true)
                {
                    //for igst
                    if (taxIG > 0 && ITCSgBal > 0)
                    {
                        // In this order SGST credit pays the remaining IGST before CGST credit
                        // does. The steps mirror the block above with the two credits swapped.
                        if (taxIG > ITCSgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCSgBal) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgBal), MidpointRounding.AwayFromZero);
                                    taxIG -= ITCSgBal;
                                    ITCSgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcSgst);
                                    ITCSgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgBal), MidpointRounding.AwayFromZero);
                                taxIG -= ITCSgBal;
                                ITCSgBal = 0.0;
                            }
                        }
                        else if (taxIG == ITCSgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    taxIG = 0.0;
                                    ITCSgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                taxIG = 0.0;
                                ITCSgBal = 0.0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    ITCSgBal -= taxIG;
                                    taxIG = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCSgBal -= (MinBalance - Limit);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                ITCSgBal -= taxIG;
                                taxIG = 0.0;
                            }
                        }
                        // The SGST credit counted here lowers the cap room for the CGST credit
                        // step that follows.
                        Limit += (aOffsetLiability?.IgstUtilizeItcSgst ?? 0);
                    }
                    //End-----for igst
                    //for igst
                    if (taxIG > 0 && ITCCgBal > 0)
                    {
                        // CGST credit pays whatever IGST the SGST credit left.
                        if (taxIG > ITCCgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCCgBal) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                    taxIG -= ITCCgBal;
                                    ITCCgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(MinBalance - Limit, MidpointRounding.AwayFromZero);
                                    taxIG = (double)(taxIG - aOffsetLiability.IgstUtilizeItcCgst);
                                    ITCCgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(ITCCgBal, MidpointRounding.AwayFromZero);
                                taxIG -= ITCCgBal;
                                ITCCgBal = 0.0;
                            }
                        }
                        else if (taxIG == ITCCgBal)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    taxIG = 0.0;
                                    ITCCgBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                                    ITCCgBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                taxIG = 0.0;
                                ITCCgBal = 0.0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxIG) <= MinBalance)
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                    ITCCgBal -= taxIG;
                                    taxIG = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCCgBal -= (MinBalance - Limit);
                                    taxIG -= (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(taxIG), MidpointRounding.AwayFromZero);
                                ITCCgBal -= taxIG;
                                taxIG = 0.0;
                            }
                        }
                        Limit += (aOffsetLiability?.IgstUtilizeItcCgst ?? 0);
                    }
                    //End-----for igst
                }
                //End----for sgst itt against igst

                //for cess
                if (ITCCsBal > 0)
                {
                    // Cess credit pays only cess tax, and this is the last step that uses credit,
                    // so the Limit total after it is not read again.
                    if (taxCS > 0)
                    {
                        if (ITCCsBal > taxCS)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                // Under the rule the test uses taxCS in this branch and in the
                                // equal branch, and ITCCsBal in the branch where credit is below
                                // tax.
                                if ((Limit + taxCS) <= MinBalance)
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(taxCS), MidpointRounding.AwayFromZero);
                                    // Here the credit balance falls by the rounded amount written
                                    // to the field, so a taxCS of 100.4 records 100 and lowers
                                    // ITCCsBal by 100.
                                    ITCCsBal = Convert.ToDouble(ITCCsBal - aOffsetLiability.CessUtilizeItcCess);
                                    taxCS = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCCsBal = Convert.ToDouble(ITCCsBal - (MinBalance - Limit));
                                    taxCS -= (aOffsetLiability?.CessUtilizeItcCess ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(taxCS), MidpointRounding.AwayFromZero);
                                ITCCsBal = Convert.ToDouble(ITCCsBal - aOffsetLiability.CessUtilizeItcCess);
                                taxCS = 0.0;
                            }
                        }
                        else if (ITCCsBal == taxCS)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + taxCS) <= MinBalance)
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCsBal), MidpointRounding.AwayFromZero);
                                    ITCCsBal = 0.0;
                                    taxCS = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    ITCCsBal -= (MinBalance - Limit);
                                    taxCS -= (aOffsetLiability?.CessUtilizeItcCess ?? 0);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCsBal), MidpointRounding.AwayFromZero);
                                ITCCsBal = 0.0;
                                taxCS = 0.0;
                            }
                        }
                        else
                        {
                            // When credit is below tax, all cess credit is used and the rest of
                            // the cess goes to cash.
                            if (ApplyNewITCRule86B)
                            {
                                if ((Limit + ITCCsBal) <= MinBalance)
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCsBal), MidpointRounding.AwayFromZero);
                                    taxCS = (double)(taxCS - aOffsetLiability.CessUtilizeItcCess);
                                    ITCCsBal = 0.0;
                                }
                                else
                                {
                                    aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(MinBalance - Limit), MidpointRounding.AwayFromZero);
                                    taxCS = (double)(taxCS - aOffsetLiability.CessUtilizeItcCess);
                                    ITCCsBal -= (MinBalance - Limit);
                                }
                            }
                            else
                            {
                                aOffsetLiability.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCsBal), MidpointRounding.AwayFromZero);
                                taxCS = (double)(taxCS - aOffsetLiability.CessUtilizeItcCess);
                                ITCCsBal = 0.0;
                            }
                        }
                    }
                    Limit += (aOffsetLiability?.CessUtilizeItcCess ?? 0);
                }
                //for cess

                if (ITCItotBal > 0 && TaxIg > 0)
                {
                    // Reverse charge tax is paid only from cash, ahead of the regular row's
                    // leftover tax. For example, ITCItotBal 850 and TaxIg 300 give
                    // IgstUtilizeCashIgst 300 and leave 550 for the regular IGST step below. No
                    // cash step checks or changes Limit.
                    if (ITCItotBal > TaxIg)
                    {
                        aRevLiability.IgstUtilizeCashIgst = Math.Round(TaxIg, MidpointRounding.AwayFromZero);
                        // The cash pot falls by the rounded figure recorded on the row.
                        ITCItotBal -= aRevLiability.IgstUtilizeCashIgst ?? 0;
                    }
                    else if (ITCItotBal == TaxIg)
                    {
                        aRevLiability.IgstUtilizeCashIgst = Math.Round(ITCItotBal, MidpointRounding.AwayFromZero);
                        ITCItotBal = 0.0;
                    }
                    else
                    {
                        // When cash is below the reverse charge tax, all IGST cash goes here and
                        // the regular row's IGST gets none.
                        aRevLiability.IgstUtilizeCashIgst = Math.Round(ITCItotBal, MidpointRounding.AwayFromZero);
                        ITCItotBal = 0.0;
                    }
                }
                // The CGST, SGST and cess steps for the reverse charge row follow the same three
                // cases, each with its own cash pot.
                if (TaxCg > 0 && ITCcTotBal > 0)
                {
                    if (ITCcTotBal > TaxCg)
                    {
                        aRevLiability.CgstUtilizeCashCgst = Math.Round(TaxCg, MidpointRounding.AwayFromZero);
                        ITCcTotBal -= aRevLiability.CgstUtilizeCashCgst ?? 0;
                    }
                    else if (ITCcTotBal == TaxCg)
                    {
                        aRevLiability.CgstUtilizeCashCgst = Math.Round(ITCcTotBal, MidpointRounding.AwayFromZero);
                        ITCcTotBal = 0.0;
                    }
                    else
                    {
                        aRevLiability.CgstUtilizeCashCgst = Math.Round(ITCcTotBal, MidpointRounding.AwayFromZero);
                        ITCcTotBal = 0.0;
                    }
                }
                if (TaxSg > 0 && ITCsTotBal > 0)
                {
                    if (ITCsTotBal > TaxSg)
                    {
                        aRevLiability.SgstUtilizeCashSgst = Math.Round(TaxSg, MidpointRounding.AwayFromZero);
                        ITCsTotBal -= aRevLiability.SgstUtilizeCashSgst ?? 0;
                    }
                    else if (ITCsTotBal == TaxSg)
                    {
                        aRevLiability.SgstUtilizeCashSgst = Math.Round(ITCsTotBal, MidpointRounding.AwayFromZero);
                        ITCsTotBal = 0.0;
                    }
                    else
                    {
                        aRevLiability.SgstUtilizeCashSgst = Math.Round(ITCsTotBal, MidpointRounding.AwayFromZero);
                        ITCsTotBal = 0.0;
                    }
                }
                if (TaxCs > 0 && ITCCsTotBal > 0)
                {
                    if (ITCCsTotBal > TaxCs)
                    {
                        aRevLiability.CessUtilizeCashCess = Math.Round(TaxCs, MidpointRounding.AwayFromZero);
                        ITCCsTotBal -= aRevLiability.CessUtilizeCashCess ?? 0;
                    }
                    else if (ITCCsTotBal == TaxCs)
                    {
                        aRevLiability.CessUtilizeCashCess = Math.Round(ITCCsTotBal, MidpointRounding.AwayFromZero);
                        ITCCsTotBal = 0.0;
                    }
                    else
                    {
                        aRevLiability.CessUtilizeCashCess = Math.Round(ITCCsTotBal, MidpointRounding.AwayFromZero);
                        ITCCsTotBal = 0.0;
                    }
                }



                //for igst
                if (taxIG > 0 && ITCItotBal > 0)
                {
                    // Regular IGST tax left after credit is paid from the IGST cash the reverse
                    // charge row left. Continuing the example, taxIG 200 and ITCItotBal 550 give
                    // IgstUtilizeCashIgst 200 and leave 350 of cash unused, since no later step
                    // reads ITCItotBal.
                    if (taxIG > ITCItotBal)
                    {
                        // When cash is below tax, all remaining cash is used, and the tax still
                        // left has no further source in this method.
                        aOffsetLiability.IgstUtilizeCashIgst = Math.Round(ITCItotBal, MidpointRounding.AwayFromZero);
                        taxIG -= ITCItotBal;
                        ITCItotBal = 0.0;
                    }
                    else if (taxIG == ITCItotBal)
                    {
                        aOffsetLiability.IgstUtilizeCashIgst = Math.Round(taxIG, MidpointRounding.AwayFromZero);
                        taxIG = 0.0;
                        ITCItotBal = 0.0;
                    }
                    else
                    {
                        // When IGST tax is below the cash, the tax is cleared and the rest of the
                        // cash is left unused.
                        aOffsetLiability.IgstUtilizeCashIgst = Math.Round(taxIG, MidpointRounding.AwayFromZero);
                        ITCItotBal -= taxIG;
                        taxIG = 0.0;
                    }
                }
                // CGST, SGST and cess tax are paid from their own cash pots in the same way, and a
                // head's cash never pays another head's tax.
                if (taxCG > 0 && ITCcTotBal > 0)
                {
                    if (taxCG > ITCcTotBal)
                    {
                        aOffsetLiability.CgstUtilizeCashCgst = Math.Round(ITCcTotBal, MidpointRounding.AwayFromZero);
                        taxCG -= ITCcTotBal;
                        ITCcTotBal = 0.0;
                    }
                    else if (taxCG == ITCcTotBal)
                    {
                        aOffsetLiability.CgstUtilizeCashCgst = Math.Round(taxCG, MidpointRounding.AwayFromZero);
                        taxCG = 0.0;
                        ITCcTotBal = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.CgstUtilizeCashCgst = Math.Round(taxCG, MidpointRounding.AwayFromZero);
                        ITCcTotBal -= taxCG;
                        taxCG = 0.0;
                    }
                }
                if (taxSG > 0 && ITCsTotBal > 0)
                {
                    if (taxSG > ITCsTotBal)
                    {
                        aOffsetLiability.SgstUtilizeCashSgst = Math.Round(ITCsTotBal, MidpointRounding.AwayFromZero);
                        taxSG -= ITCsTotBal;
                        ITCsTotBal = 0.0;
                    }
                    else if (taxSG == ITCsTotBal)
                    {
                        aOffsetLiability.SgstUtilizeCashSgst = Math.Round(taxSG, MidpointRounding.AwayFromZero);
                        taxSG = 0.0;
                        ITCsTotBal = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.SgstUtilizeCashSgst = Math.Round(taxSG, MidpointRounding.AwayFromZero);
                        ITCsTotBal -= taxSG;
                        taxSG = 0.0;
                    }
                }
                if (taxCS > 0 && ITCCsTotBal > 0)
                {
                    if (taxCS > ITCCsTotBal)
                    {
                        aOffsetLiability.CessUtilizeCashCess = Math.Round(ITCCsTotBal, MidpointRounding.AwayFromZero);
                        taxCS -= ITCCsTotBal;
                        ITCCsTotBal = 0.0;
                    }
                    else if (taxCS == ITCCsTotBal)
                    {
                        aOffsetLiability.CessUtilizeCashCess = Math.Round(taxCS, MidpointRounding.AwayFromZero);
                        taxCS = 0.0;
                        ITCCsTotBal = 0.0;
                    }
                    else
                    {
                        // When cess cash is above the cess due, the cess is cleared, and the cash
                        // left is not used by the interest or fee steps, which draw on separate
                        // pots.
                        aOffsetLiability.CessUtilizeCashCess = Math.Round(taxCS, MidpointRounding.AwayFromZero);
                        ITCCsTotBal -= taxCS;
                        taxCS = 0.0;
                    }
                }
                // Interest cash is used for reverse charge interest first. The regular row's
                // interest then takes what is left.
                if (ITCiInt > 0 && IntIG > 0)
                {
                    // For example, ITCiInt 100 and IntIG 30 give IgstUtilizeCashInterest 30 on the
                    // reverse charge row and leave 70 for the regular row's FilingIntIG.
                    if (ITCiInt > IntIG)
                    {
                        aRevLiability.IgstUtilizeCashInterest = Math.Round(IntIG, MidpointRounding.AwayFromZero);
                        ITCiInt = ITCiInt - (aRevLiability.IgstUtilizeCashInterest ?? 0);
                    }
                    else if (ITCiInt == IntIG)
                    {
                        aRevLiability.IgstUtilizeCashInterest = Math.Round(ITCiInt, MidpointRounding.AwayFromZero);
                        ITCiInt = 0.0;
                    }
                    else
                    {
                        // When interest cash is below the reverse charge interest, all of it is
                        // used here and the regular row's interest step for this head is skipped.
                        aRevLiability.IgstUtilizeCashInterest = Math.Round(ITCiInt, MidpointRounding.AwayFromZero);
                        ITCiInt = 0.0;
                    }
                }
                // CGST, SGST and cess interest follow the same pattern, each from its own interest
                // pot.
                if (IntCG > 0 && ITCcInt > 0)
                {
                    if (ITCcInt > IntCG)
                    {
                        aRevLiability.CgstUtilizeCashInterest = Math.Round(IntCG, MidpointRounding.AwayFromZero);
                        ITCcInt = ITCcInt - (aRevLiability.CgstUtilizeCashInterest ?? 0);
                    }
                    else if (ITCcInt == IntCG)
                    {
                        aRevLiability.CgstUtilizeCashInterest = Math.Round(ITCcInt, MidpointRounding.AwayFromZero);
                        ITCcInt = 0.0;
                    }
                    else
                    {
                        aRevLiability.CgstUtilizeCashInterest = Math.Round(ITCcInt, MidpointRounding.AwayFromZero);
                        ITCcInt = 0.0;
                    }
                }
                if (IntSG > 0 && ITCsInt > 0)
                {
                    if (ITCsInt > IntSG)
                    {
                        aRevLiability.SgstUtilizeCashInterest = Math.Round(IntSG, MidpointRounding.AwayFromZero);
                        ITCsInt = ITCsInt - (aRevLiability.SgstUtilizeCashInterest ?? 0);
                    }
                    else if (ITCsInt == IntSG)
                    {
                        aRevLiability.SgstUtilizeCashInterest = Math.Round(ITCsInt, MidpointRounding.AwayFromZero);
                        ITCsInt = 0.0;
                    }
                    else
                    {
                        aRevLiability.SgstUtilizeCashInterest = Math.Round(ITCsInt, MidpointRounding.AwayFromZero);
                        ITCsInt = 0.0;
                    }
                }
                if (IntCS > 0 && ITCCsInt > 0)
                {
                    if (ITCCsInt > IntCS)
                    {
                        aRevLiability.CessUtilizeCashInterest = Math.Round(IntCS, MidpointRounding.AwayFromZero);
                        ITCCsInt = ITCCsInt - (aRevLiability.CessUtilizeCashInterest ?? 0);
                    }
                    else if (ITCCsInt == IntCS)
                    {
                        aRevLiability.CessUtilizeCashInterest = Math.Round(ITCCsInt, MidpointRounding.AwayFromZero);
                        ITCCsInt = 0.0;
                    }
                    else
                    {
                        aRevLiability.CessUtilizeCashInterest = Math.Round(ITCCsInt, MidpointRounding.AwayFromZero);
                        ITCCsInt = 0.0;
                    }
                }
                // Fee cash is used for reverse charge fees first. The regular row's fees take what
                // is left.
                if (ITCiFee > 0 && FeeIG > 0)
                {
                    // For example, ITCiFee 50 and FeeIG 20 give IgstUtilizeCashFee 20 and leave 30
                    // of fee cash. When ITCiFee is not above FeeIG, either of the two branches
                    // below runs, and each uses all of ITCiFee and sets it to 0.
                    if (ITCiFee > FeeIG)
                    {
                        aRevLiability.IgstUtilizeCashFee = Math.Round(FeeIG, MidpointRounding.AwayFromZero);
                        ITCiFee -= aRevLiability.IgstUtilizeCashFee ?? 0;
                    }
                    else if (ITCiInt == FeeIG)
                    {
                        aRevLiability.IgstUtilizeCashFee = Math.Round(ITCiFee, MidpointRounding.AwayFromZero);
                        ITCiFee = 0.0;
                    }
                    else
                    {
                        aRevLiability.IgstUtilizeCashFee = Math.Round(ITCiFee, MidpointRounding.AwayFromZero);
                        ITCiFee = 0.0;
                    }
                }
                // The CGST, SGST and cess fees use their own fee pots, and when cash equals the
                // fee, both end at 0.
                if (FeeCG > 0 && ITCcFee > 0)
                {
                    if (ITCcFee > FeeCG)
                    {
                        aRevLiability.CgstUtilizeCashFee = Math.Round(FeeCG, MidpointRounding.AwayFromZero);
                        ITCcFee -= aRevLiability.CgstUtilizeCashFee ?? 0;
                    }
                    else if (ITCcFee == FeeCG)
                    {
                        aRevLiability.CgstUtilizeCashFee = Math.Round(ITCcFee, MidpointRounding.AwayFromZero);
                        ITCcFee = 0.0;
                    }
                    else
                    {
                        aRevLiability.CgstUtilizeCashFee = Math.Round(ITCcFee, MidpointRounding.AwayFromZero);
                        ITCcFee = 0.0;
                    }
                }
                if (FeeSG > 0 && ITCsFee > 0)
                {
                    if (ITCsFee > FeeSG)
                    {
                        aRevLiability.SgstUtilizeCashFee = Math.Round(FeeSG, MidpointRounding.AwayFromZero);
                        ITCsFee -= aRevLiability.SgstUtilizeCashFee ?? 0;
                    }
                    else if (ITCsFee == FeeSG)
                    {
                        aRevLiability.SgstUtilizeCashFee = Math.Round(ITCsFee, MidpointRounding.AwayFromZero);
                        ITCsFee = 0.0;
                    }
                    else
                    {
                        aRevLiability.SgstUtilizeCashFee = Math.Round(ITCsFee, MidpointRounding.AwayFromZero);
                        ITCsFee = 0.0;
                    }
                }
                if (FeeCS > 0 && ITCCsFee > 0)
                {
                    if (ITCCsFee > FeeCS)
                    {
                        aRevLiability.CessUtilizeCashFee = Math.Round(FeeCS, MidpointRounding.AwayFromZero);
                        ITCCsFee -= aRevLiability.CessUtilizeCashFee ?? 0;
                    }
                    else if (ITCCsFee == FeeCS)
                    {
                        aRevLiability.CessUtilizeCashFee = Math.Round(ITCCsFee, MidpointRounding.AwayFromZero);
                        ITCCsFee = 0.0;
                    }
                    else
                    {
                        aRevLiability.CessUtilizeCashFee = Math.Round(ITCCsFee, MidpointRounding.AwayFromZero);
                        ITCCsFee = 0.0;
                    }
                }

                //Offset Liability with Interest
                //for Igst
                if (ITCiInt > 0 && FilingIntIG > 0)
                {
                    // Regular IGST interest takes what the reverse charge row left. Continuing the
                    // example, 70 of interest cash against a FilingIntIG of 50 gives 50 and leaves
                    // 20 unused.
                    if (ITCiInt > FilingIntIG)
                    {
                        aOffsetLiability.IgstUtilizeCashInterest = Math.Round(FilingIntIG, MidpointRounding.AwayFromZero);
                        // The pot falls by the unrounded interest here, while the reverse charge
                        // steps subtract the rounded figure.
                        ITCiInt -= FilingIntIG;
                    }
                    else if (ITCiInt == FilingIntIG)
                    {
                        aOffsetLiability.IgstUtilizeCashInterest = Math.Round(ITCiInt, MidpointRounding.AwayFromZero);
                        ITCiInt = 0.0;
                    }
                    else
                    {
                        // When interest cash is below the interest due, all of it is used and the
                        // rest of the interest is not paid by this method.
                        aOffsetLiability.IgstUtilizeCashInterest = Math.Round(ITCiInt, MidpointRounding.AwayFromZero);
                        ITCiInt = 0.0;
                    }
                }
                if (FilingIntCG > 0 && ITCcInt > 0)
                {
                    if (ITCcInt > FilingIntCG)
                    {
                        aOffsetLiability.CgstUtilizeCashInterest = Math.Round(FilingIntCG, MidpointRounding.AwayFromZero);
                        ITCcInt -= FilingIntCG;
                    }
                    else if (ITCcInt == FilingIntCG)
                    {
                        aOffsetLiability.CgstUtilizeCashInterest = Math.Round(ITCcInt, MidpointRounding.AwayFromZero);
                        ITCcInt = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.CgstUtilizeCashInterest = Math.Round(ITCcInt, MidpointRounding.AwayFromZero);
                        ITCcInt = 0.0;
                    }
                }
                if (FilingIntSG > 0 && ITCsInt > 0)
                {
                    if (ITCsInt > FilingIntSG)
                    {
                        aOffsetLiability.SgstUtilizeCashInterest = Math.Round(FilingIntSG, MidpointRounding.AwayFromZero);
                        ITCsInt -= FilingIntSG;
                    }
                    else if (ITCsInt == FilingIntSG)
                    {
                        aOffsetLiability.SgstUtilizeCashInterest = Math.Round(ITCsInt, MidpointRounding.AwayFromZero);
                        ITCsInt = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.SgstUtilizeCashInterest = Math.Round(ITCsInt, MidpointRounding.AwayFromZero);
                        ITCsInt = 0.0;
                    }
                }
                if (FilingIntCS > 0 && ITCCsInt > 0)
                {
                    if (ITCCsInt > FilingIntCS)
                    {
                        aOffsetLiability.CessUtilizeCashInterest = Math.Round(FilingIntCS, MidpointRounding.AwayFromZero);
                        ITCCsInt -= FilingIntCS;
                    }
                    else if (ITCCsInt == FilingIntCS)
                    {
                        aOffsetLiability.CessUtilizeCashInterest = Math.Round(ITCCsInt, MidpointRounding.AwayFromZero);
                        ITCCsInt = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.CessUtilizeCashInterest = Math.Round(ITCCsInt, MidpointRounding.AwayFromZero);
                        ITCCsInt = 0.0;
                    }
                }
                // The regular row's fees are paid from whatever fee cash remains after the reverse
                // charge row.
                if (ITCiFee > 0 && FilingFeeIG > 0)
                {
                    // When ITCiFee is not above FilingFeeIG, either branch below uses all
                    // remaining fee cash and sets ITCiFee to 0. For example, 30 left against a
                    // FilingFeeIG of 40 records 30.
                    if (ITCiFee > FilingFeeIG)
                    {
                        aOffsetLiability.IgstUtilizeCashFee = Math.Round(FilingFeeIG, MidpointRounding.AwayFromZero);
                        // As with interest, the pot falls by the unrounded fee.
                        ITCiFee -= FilingFeeIG;
                    }
                    else if (ITCiInt == FilingFeeIG)
                    {
                        aOffsetLiability.IgstUtilizeCashFee = Math.Round(ITCiFee, MidpointRounding.AwayFromZero);
                        ITCiFee = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.IgstUtilizeCashFee = Math.Round(ITCiFee, MidpointRounding.AwayFromZero);
                        ITCiFee = 0.0;
                    }
                }
                // CGST, SGST and cess fees are paid from their own remaining fee pots in the same
                // way.
                if (FilingFeeCG > 0 && ITCcFee > 0)
                {
                    if (ITCcFee > FilingFeeCG)
                    {
                        aOffsetLiability.CgstUtilizeCashFee = Math.Round(FilingFeeCG, MidpointRounding.AwayFromZero);
                        ITCcFee -= FilingFeeCG;
                    }
                    else if (ITCcFee == FilingFeeCG)
                    {
                        aOffsetLiability.CgstUtilizeCashFee = Math.Round(ITCcFee, MidpointRounding.AwayFromZero);
                        ITCcFee = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.CgstUtilizeCashFee = Math.Round(ITCcFee, MidpointRounding.AwayFromZero);
                        ITCcFee = 0.0;
                    }
                }
                if (FilingFeeSG > 0 && ITCsFee > 0)
                {
                    if (ITCsFee > FilingFeeSG)
                    {
                        aOffsetLiability.SgstUtilizeCashFee = Math.Round(FilingFeeSG, MidpointRounding.AwayFromZero);
                        ITCsFee -= FilingFeeSG;
                    }
                    else if (ITCsFee == FilingFeeSG)
                    {
                        aOffsetLiability.SgstUtilizeCashFee = Math.Round(ITCsFee, MidpointRounding.AwayFromZero);
                        ITCsFee = 0.0;
                    }
                    else
                    {
                        aOffsetLiability.SgstUtilizeCashFee = Math.Round(ITCsFee, MidpointRounding.AwayFromZero);
                        ITCsFee = 0.0;
                    }
                }
                if (FilingFeeCS > 0 && ITCCsFee > 0)
                {
                    if (ITCCsFee > FilingFeeCS)
                    {
                        aOffsetLiability.CessUtilizeCashFee = Math.Round(FilingFeeCS, MidpointRounding.AwayFromZero);
                        ITCCsFee -= FilingFeeCS;
                    }
                    else if (ITCCsFee == FilingFeeCS)
                    {
                        aOffsetLiability.CessUtilizeCashFee = Math.Round(ITCCsFee, MidpointRounding.AwayFromZero);
                        ITCCsFee = 0.0;
                    }
                    else
                    {
                        // When fee cash is below the cess fee due, all of it is used. This is the
                        // last set-off step before the payable amounts are worked out.
                        aOffsetLiability.CessUtilizeCashFee = Math.Round(ITCCsFee, MidpointRounding.AwayFromZero);
                        ITCCsFee = 0.0;
                    }
                }
                // Payable amounts are recalculated from the utilisation fields set above. This
                // runs only if no step threw an exception.
                GetBalancePayable();
            }
            catch (Exception ex)
            {
                // A failure partway through leaves the fields already set in place. The exception
                // is only logged and is not raised again.
                Logger.Error(ex);
            }
        }
    }
}
