/*
 * Fills in the set-off figures of a GSTR-3B upload screen, writing credit and cash utilization
 * amounts into the forward-charge and reverse-charge rows of DataSource.OffsetLiability. One
 * method reads credit balances from EstimateTaxCalculation and cash balances from
 * DataSource.ItcCashBalDetails, clears both rows, then uses credit against forward tax head by
 * head. When ApplyNewITCRule86B is set that credit is capped, and two radio buttons set the order
 * in which CGST and SGST credit cover IGST. Cash then pays reverse-charge tax, the remaining
 * forward tax, interest and fees, in that order. GetBalancePayable runs last, and any exception is
 * logged instead.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{

    public partial class GSTR3BUpload : ApiUCBase
    {

        /// <summary>
        /// Works on local copies of every balance and payable and lowers them as each set-off is
        /// written, so every later step sees only what earlier steps left. The order of the blocks
        /// is the set-off priority: IGST credit against IGST, CGST, then SGST; CGST credit against
        /// CGST; SGST credit against SGST; CGST and SGST credit against IGST; cess credit against
        /// cess; then cash. Moving a block changes which head each credit reaches. CGST credit is
        /// never used for SGST, and SGST credit is never used for CGST.
        /// </summary>
        private void AutoSetOffWithNewITCRuleCgstFirst()
        {
            // Any exception from here on ends the run at once, so the remaining steps and
            // GetBalancePayable are skipped. A FilingPeriod that fails to parse is one example.
            // Utilization fields already written to the rows before the throw keep their values.
            try
            {
                // Running total of the rounded credit use written so far across all heads. Each
                // block adds its own use after it finishes, and each capped check compares this
                // total plus the next use against TotalTaxPaidForCalc. For example, after 600 of
                // IGST credit is used on IGST, a CGST payable of 300 is tested as 600 + 300
                // against the cap.
                double TotalTaxPaid_AfterImplicateNewITC = 0;
                // This is the cap on credit use when ApplyNewITCRule86B is set. It equals 99% of
                // the forward tax, rounded.
                double TotalTaxPaidForCalc = 0;
                // This sums the forward tax. Reverse-charge tax is paid only from cash, and
                // interest and fees are not included, so they never affect the cap.
                double sumtxbl = 0;

                // Credit left per head, lowered as each block uses it, so a later block sees only
                // what earlier blocks left. A balance can still be above zero at the end when
                // payables or the cap run out first; this method does not carry it anywhere else.
                double ITCIgstBalance = 0;
                double ITCCgstBalance = 0;
                double ITCSgstBalance = 0;
                double ITCCessBalance = 0;
                // Three cash pools per head: tax, interest and fee. Each pool pays only its own
                // kind of liability below, so cash held for interest never pays tax, and tax cash
                // never pays interest or fees.
                double Cash_Igst = 0, Cash_IgstInt = 0, Cash_IgstFee = 0;
                double Cash_Cgst = 0, Cash_CgstInt = 0, Cash_CgstFee = 0;
                double Cash_Sgst = 0, Cash_SgstInt = 0, Cash_SgstFee = 0;
                double Cash_Cess = 0, Cash_CessInt = 0, Cash_CessFee = 0;

                // Forward-charge amounts read from row o. The payables are lowered first as credit
                // and then as cash covers them; whatever remains at the end is not written back by
                // this method.
                double igstPayable = 0, cgstPayable = 0, sgstPayable = 0, cessPayable = 0;
                double igstInterest = 0, cgstInterest = 0, sgstInterest = 0, cessInterest = 0;
                double igstFee = 0, cgstFee = 0, sgstFee = 0, cessFee = 0;
                // Reverse-charge amounts read from row r. Credit never touches them, only cash.
                // They are not lowered after the cash step because nothing later reads them.
                double rcIgstPayable = 0, rcCgstPayable = 0, rcSgstPayable = 0, rcCessPayable = 0;
                double rcIgstInterest = 0, rcCgstInterest = 0, rcSgstInterest = 0, rcCessInterest = 0;
                double rcIgstFee = 0, rcCgstFee = 0, rcSgstFee = 0, rcCessFee = 0;

                // If EstimateTaxCalculation or one of its balances is null, the balance is 0.
                // Every credit block for that head is then skipped, and only cash can cover the
                // forward tax.
                ITCIgstBalance = EstimateTaxCalculation?.ITCIGSTBalance ?? 0;
                ITCCgstBalance = EstimateTaxCalculation?.ITCCGSTBalance ?? 0;
                ITCSgstBalance = EstimateTaxCalculation?.ITCSGSTBalance ?? 0;
                ITCCessBalance = EstimateTaxCalculation?.ITCCessBalance ?? 0;
                // Only the first cash-balance entry is read. When there is none, every cash pool
                // stays 0, so no cash utilization field is written and the values cleared below
                // remain 0.
                var cashBalance = DataSource.ItcCashBalDetails.FirstOrDefault();
                if (cashBalance != null)
                {
                    // Cash available for tax is the total balance minus interest, fee, penalty and
                    // other. Example: a total of 1000 with 50 interest, 20 fee, 0 penalty and 30
                    // other leaves 900 for IGST tax. Each cash amount is taken in whole rupees,
                    // rounded down, so no cash set-off below can exceed the cash held.
                    Cash_Igst = Math.Floor((cashBalance?.Cash_IgstTotalBalance ?? 0) - (cashBalance?.Cash_IgstInterest ?? 0) - (cashBalance?.Cash_IgstFee ?? 0) - (cashBalance?.Cash_IgstPenality ?? 0) - (cashBalance?.Cash_IgstOther ?? 0));
                    Cash_Cgst = Math.Floor((cashBalance?.Cash_CgstTotalBalance ?? 0) - (cashBalance?.Cash_CgstInterest ?? 0) - (cashBalance?.Cash_CgstFee ?? 0) - (cashBalance?.Cash_CgstPenality ?? 0) - (cashBalance?.Cash_CgstOther ?? 0));
                    Cash_Sgst = Math.Floor((cashBalance?.Cash_SgstTotalBalance ?? 0) - (cashBalance?.Cash_SgstInterest ?? 0) - (cashBalance?.Cash_SgstFee ?? 0) - (cashBalance?.Cash_SgstPenality ?? 0) - (cashBalance?.Cash_SgstOther ?? 0));
                    Cash_Cess = Math.Floor((cashBalance?.Cash_CessTotalBalance ?? 0) - (cashBalance?.Cash_CessInterest ?? 0) - (cashBalance?.Cash_CessFee ?? 0) - (cashBalance?.Cash_CessPenality ?? 0) - (cashBalance?.Cash_CessOther ?? 0));

                    // The interest and fee pools hold the parts that were taken out of the tax
                    // pool above, each floored on its own. For example, an interest balance of
                    // 50.6 gives a pool of 50.
                    Cash_IgstInt = Math.Floor(cashBalance?.Cash_IgstInterest ?? 0);
                    Cash_CgstInt = Math.Floor(cashBalance?.Cash_CgstInterest ?? 0);
                    Cash_SgstInt = Math.Floor(cashBalance?.Cash_SgstInterest ?? 0);
                    Cash_CessInt = Math.Floor(cashBalance?.Cash_CessInterest ?? 0);
                    // Fee pools are floored the same way. They are spent later than interest,
                    // after every tax and interest step.
                    Cash_IgstFee = Math.Floor(cashBalance?.Cash_IgstFee ?? 0);
                    Cash_CgstFee = Math.Floor(cashBalance?.Cash_CgstFee ?? 0);
                    Cash_SgstFee = Math.Floor(cashBalance?.Cash_SgstFee ?? 0);
                    Cash_CessFee = Math.Floor(cashBalance?.Cash_CessFee ?? 0);
                }

                // Picks the forward-charge row by upper-cased description prefix and takes the
                // first match. A row with a null description compares as empty and never matches.
                // If no row matches, every forward payable, interest and fee stays 0, so every
                // forward block below is skipped and o is never dereferenced.
                EvviTo.Core.GSTR3B.Form3BOffsetLiabilityPanelModel o = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                if (o != null)
                {
                    // A null or empty FilingPeriod falls back to the plain payable fields, as
                    // older periods do.
                    if (!string.IsNullOrEmpty(FilingPeriod))
                    {
                        // FilingPeriod is read as two month digits followed by four year digits. A
                        // month of 9 or more with year 2024, or any later year, selects the Net
                        // payable fields; anything earlier selects the plain payable fields. A
                        // period shorter than six characters, or one with non-digits, throws here,
                        // and the catch ends the run before any row is cleared.
                        if ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) ||
                            Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024)
                        {
                            igstPayable = o?.IgstNetPayable ?? 0;
                            cgstPayable = o?.CgstNetPayable ?? 0;
                            sgstPayable = o?.SgstNetPayable ?? 0;
                            cessPayable = o?.CessNetPayable ?? 0;
                        }
                        else
                        {
                            igstPayable = o?.IgstPayable ?? 0;
                            cgstPayable = o?.CgstPayable ?? 0;
                            sgstPayable = o?.SgstPayable ?? 0;
                            cessPayable = o?.CessPayable ?? 0;
                        }
                    }
                    else
                    {
                        // Same plain fields as the older-period branch, used when no period is
                        // set.
                        igstPayable = o?.IgstPayable ?? 0;
                        cgstPayable = o?.CgstPayable ?? 0;
                        sgstPayable = o?.SgstPayable ?? 0;
                        cessPayable = o?.CessPayable ?? 0;
                    }

                    // The sum uses the payables chosen by the period rule and is taken before any
                    // set-off lowers them, so the cap reflects the full forward tax.
                    sumtxbl = igstPayable + cgstPayable + sgstPayable + cessPayable;
                    // Interest and fee amounts do not depend on the filing period; the same fields
                    // are read for every period.
                    igstInterest = o?.IgstPayableInterest ?? 0;
                    cgstInterest = o?.CgstPayableInterest ?? 0;
                    sgstInterest = o?.SgstPayableInterest ?? 0;
                    cessInterest = o?.CessPayableInterest ?? 0;
                    igstFee = o?.IgstPayableFee ?? 0;
                    cgstFee = o?.CgstPayableFee ?? 0;
                    sgstFee = o?.SgstPayableFee ?? 0;
                    cessFee = o?.CessPayableFee ?? 0;

                    // Every utilization field on the row is cleared first, so a head that gets no
                    // set-off in this run shows 0 and not a figure from an earlier run. The blocks
                    // below write only the fields they use.
                    o.CessUtilizeCashCess = 0;
                    o.CessUtilizeCashFee = 0;
                    o.CessUtilizeCashInterest = 0;
                    o.CessUtilizeItcCess = 0;
                    o.CgstUtilizeCashCgst = 0;
                    o.CgstUtilizeCashFee = 0;
                    o.CgstUtilizeCashInterest = 0;
                    o.CgstUtilizeItcCgst = 0;
                    o.CgstUtilizeItcIgst = 0;
                    o.IgstUtilizeCashFee = 0;
                    o.IgstUtilizeCashIgst = 0;
                    o.IgstUtilizeCashInterest = 0;
                    o.IgstUtilizeItcCgst = 0;
                    o.IgstUtilizeItcIgst = 0;
                    o.IgstUtilizeItcSgst = 0;
                    o.SgstUtilizeCashFee = 0;
                    o.SgstUtilizeCashInterest = 0;
                    o.SgstUtilizeCashSgst = 0;
                    o.SgstUtilizeItcIgst = 0;
                    o.SgstUtilizeItcSgst = 0;
                }

                // Reverse-charge row, matched the same way. No string can start with both
                // prefixes, so the two searches never return the same row. With no match every rc
                // amount stays 0 and r is never dereferenced.
                EvviTo.Core.GSTR3B.Form3BOffsetLiabilityPanelModel r = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();
                if (r != null)
                {
                    // Same period rule as the forward row, so both rows always use the same kind
                    // of payable field.
                    if (!string.IsNullOrEmpty(FilingPeriod))
                    {
                        if ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) ||
                            Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024)
                        {
                            rcIgstPayable = r?.IgstNetPayable ?? 0;
                            rcCgstPayable = r?.CgstNetPayable ?? 0;
                            rcSgstPayable = r?.SgstNetPayable ?? 0;
                            rcCessPayable = r?.CessNetPayable ?? 0;
                        }
                        else
                        {
                            rcIgstPayable = r?.IgstPayable ?? 0;
                            rcCgstPayable = r?.CgstPayable ?? 0;
                            rcSgstPayable = r?.SgstPayable ?? 0;
                            rcCessPayable = r?.CessPayable ?? 0;
                        }
                    }
                    else
                    {
                        rcIgstPayable = r?.IgstPayable ?? 0;
                        rcCgstPayable = r?.CgstPayable ?? 0;
                        rcSgstPayable = r?.SgstPayable ?? 0;
                        rcCessPayable = r?.CessPayable ?? 0;
                    }

                    // Reverse-charge interest and fees are paid later from the interest and fee
                    // pools, before the forward amounts of the same kind.
                    rcIgstInterest = r?.IgstPayableInterest ?? 0;
                    rcCgstInterest = r?.CgstPayableInterest ?? 0;
                    rcSgstInterest = r?.SgstPayableInterest ?? 0;
                    rcCessInterest = r?.CessPayableInterest ?? 0;
                    rcIgstFee = r?.IgstPayableFee ?? 0;
                    rcCgstFee = r?.CgstPayableFee ?? 0;
                    rcSgstFee = r?.SgstPayableFee ?? 0;
                    rcCessFee = r?.CessPayableFee ?? 0;

                    // Cleared for the same reason as the forward row: only the cash fields written
                    // below should carry values.
                    r.CessUtilizeCashCess = 0;
                    r.CessUtilizeCashFee = 0;
                    r.CessUtilizeCashInterest = 0;
                    r.CessUtilizeItcCess = 0;
                    r.CgstUtilizeCashCgst = 0;
                    r.CgstUtilizeCashFee = 0;
                    r.CgstUtilizeCashInterest = 0;
                    r.CgstUtilizeItcCgst = 0;
                    r.CgstUtilizeItcIgst = 0;
                    r.IgstUtilizeCashFee = 0;
                    r.IgstUtilizeCashIgst = 0;
                    r.IgstUtilizeCashInterest = 0;
                    r.IgstUtilizeItcCgst = 0;
                    r.IgstUtilizeItcIgst = 0;
                    r.IgstUtilizeItcSgst = 0;
                    r.SgstUtilizeCashFee = 0;
                    r.SgstUtilizeCashInterest = 0;
                    r.SgstUtilizeCashSgst = 0;
                    r.SgstUtilizeItcIgst = 0;
                    r.SgstUtilizeItcSgst = 0;
                }

                // The cap is a whole number. For example, 1234 of forward tax gives 1221.66, which
                // rounds to 1222, and 1000 gives exactly 990. Every read of this value sits inside
                // an ApplyNewITCRule86B branch, so without the rule it has no effect.
                TotalTaxPaidForCalc = Math.Round(sumtxbl * .99, MidpointRounding.AwayFromZero);
                // Set-off Calculations for IGST Payable
                if (ITCIgstBalance > 0 && igstPayable > 0)
                {
                    //IGST Input to IGST
                    if (ITCIgstBalance > igstPayable)
                    {
                        // Every credit set-off below follows one pattern: compare credit with
                        // payable and use the smaller. Under ApplyNewITCRule86B it first checks
                        // that the running total plus this use stays within the cap; if not, only
                        // the headroom, cap minus running total, is used. Once the cap is reached
                        // the headroom is 0, so later blocks write 0 and leave their payables for
                        // cash.
                        if (ApplyNewITCRule86B)
                        {
                            // Example with a cap of 990 and nothing used yet: an IGST payable of
                            // 600 against 800 of credit passes 0 + 600 <= 990. So 600 is used,
                            // credit drops to 200, and the payable drops to 0.
                            if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                            {
                                // Here the payable is fully covered. The use is the rounded
                                // payable, so nothing further is due.
                                o.IgstUtilizeItcIgst = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= igstPayable;
                                igstPayable = 0;
                            }
                            else
                            {
                                // Headroom case. If all 1000 of the forward tax is IGST, the cap
                                // is 990. With 1200 of IGST credit, the check 0 + 1000 <= 990
                                // fails, so 990 is used, credit drops to 210, and 10 of IGST stays
                                // for cash.
                                o.IgstUtilizeItcIgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                igstPayable -= o.IgstUtilizeItcIgst ?? 0;
                            }
                        }
                        else
                        {
                            // Without the rule the whole payable is covered. Credit drops by the
                            // payable, and the written use is that payable rounded.
                            o.IgstUtilizeItcIgst = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
                            ITCIgstBalance -= igstPayable;
                            igstPayable = 0;
                        }
                    }
                    else if (ITCIgstBalance == igstPayable)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                            {
                                o.IgstUtilizeItcIgst = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                igstPayable -= o.IgstUtilizeItcIgst ?? 0;
                            }
                            else
                            {
                                o.IgstUtilizeItcIgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                ITCIgstBalance = 0;
                                igstPayable = 0;
                            }
                        }
                        else
                        {
                            // Without the rule, equal credit and payable cancel exactly and both
                            // end at 0.
                            o.IgstUtilizeItcIgst = Math.Round(ITCIgstBalance, MidpointRounding.AwayFromZero);
                            ITCIgstBalance = 0;
                            igstPayable = 0;
                        }

                    }
                    else
                    {
                        // Credit is smaller than the payable. All the credit is used, capped to
                        // the headroom under the rule, and the payable is lowered by the rounded
                        // use. For example, 80.6 of credit against a payable of 100 writes 81 and
                        // leaves 19.
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + ITCIgstBalance) <= TotalTaxPaidForCalc)
                            {
                                o.IgstUtilizeItcIgst = Math.Round(ITCIgstBalance, MidpointRounding.AwayFromZero);
                                igstPayable -= o.IgstUtilizeItcIgst ?? 0;
                                ITCIgstBalance = 0;
                            }
                            else
                            {
                                o.IgstUtilizeItcIgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                igstPayable -= o.IgstUtilizeItcIgst ?? 0;
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                            }
                        }
                        else
                        {
                            // Same uncapped result: the credit is rounded into the field and used
                            // in full, and the payable keeps the difference.
                            o.IgstUtilizeItcIgst = Math.Round(ITCIgstBalance, MidpointRounding.AwayFromZero);
                            igstPayable -= o.IgstUtilizeItcIgst ?? 0;
                            ITCIgstBalance = 0;
                        }
                    }
                    // The rounded use is added once per block, whichever branch ran. The cap is
                    // whole, and every capped use is either the headroom or a value checked to fit
                    // beneath it, so this total never passes the cap.
                    TotalTaxPaid_AfterImplicateNewITC += o?.IgstUtilizeItcIgst ?? 0;
                }

                // Runs only if IGST credit is left after the IGST step. CGST's own credit is not
                // touched until later, so IGST credit is spent first.
                if (cgstPayable > 0 && ITCIgstBalance > 0)
                {
                    // IGST Input to CGST
                    if (cgstPayable > ITCIgstBalance)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + ITCIgstBalance) <= TotalTaxPaidForCalc)
                            {
                                // The payable is lowered by the unrounded credit, while the
                                // written use is rounded. For example, 40.4 of credit against a
                                // CGST payable of 100 writes 40 and leaves 59.6.
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgstBalance), MidpointRounding.AwayFromZero);
                                cgstPayable -= (ITCIgstBalance);
                                ITCIgstBalance = 0;
                            }
                            else
                            {
                                // Headroom case: a cap of 990 with 950 used, and 100 of IGST
                                // credit against a CGST payable of 200. This writes 40 and leaves
                                // 160 of CGST payable and 60 of IGST credit.
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                cgstPayable -= (o?.CgstUtilizeItcIgst ?? 0);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                            }
                        }
                        else
                        {
                            o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgstBalance), MidpointRounding.AwayFromZero);
                            cgstPayable -= (ITCIgstBalance);
                            ITCIgstBalance = 0;
                        }
                    }
                    else if (cgstPayable == ITCIgstBalance)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + cgstPayable) <= TotalTaxPaidForCalc)
                            {
                                // Equal amounts that fit under the cap clear both the CGST payable
                                // and the IGST credit, so the SGST block that follows is skipped.
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                                cgstPayable = 0;
                                ITCIgstBalance = 0;
                            }
                            else
                            {
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                cgstPayable -= (o?.CgstUtilizeItcIgst ?? 0);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                            }
                        }
                        else
                        {
                            o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                            cgstPayable = 0;
                            ITCIgstBalance = 0;
                        }

                    }
                    else
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + cgstPayable) <= TotalTaxPaidForCalc)
                            {
                                // Credit exceeds the CGST payable. The whole payable is covered,
                                // and the rest of the IGST credit goes on to SGST.
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= cgstPayable;
                                cgstPayable = 0;
                            }
                            else
                            {
                                o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                cgstPayable -= (o?.CgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            o.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                            ITCIgstBalance -= cgstPayable;
                            cgstPayable = 0;
                        }
                    }
                    // The running total now includes IGST credit used on both IGST and CGST, and
                    // the SGST step is tested against it.
                    TotalTaxPaid_AfterImplicateNewITC += o?.CgstUtilizeItcIgst ?? 0;
                }

                // Last use of IGST credit: whatever remains after IGST and CGST goes to SGST.
                // Anything still left afterwards is not used by this method, not even for cess.
                if (sgstPayable > 0 && ITCIgstBalance > 0)
                {
                    // IGST Input to SGST
                    if (sgstPayable > ITCIgstBalance)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + ITCIgstBalance) <= TotalTaxPaidForCalc)
                            {
                                // As in the CGST step, the payable is lowered by the unrounded
                                // credit, while the field holds the rounded figure.
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgstBalance), MidpointRounding.AwayFromZero);
                                sgstPayable -= (ITCIgstBalance);
                                ITCIgstBalance = 0;
                            }
                            else
                            {
                                // Headroom case for SGST. The use is cap minus running total, the
                                // payable keeps the rest, and the IGST credit is lowered by the
                                // same headroom.
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                sgstPayable -= (o?.SgstUtilizeItcIgst ?? 0);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                            }
                        }
                        else
                        {
                            o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(ITCIgstBalance), MidpointRounding.AwayFromZero);
                            sgstPayable -= (ITCIgstBalance);
                            ITCIgstBalance = 0;
                        }
                    }
                    else if (sgstPayable == ITCIgstBalance)
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + sgstPayable) <= TotalTaxPaidForCalc)
                            {
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                                sgstPayable = 0;
                                ITCIgstBalance = 0;
                            }
                            else
                            {
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                sgstPayable -= (o?.SgstUtilizeItcIgst ?? 0);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                            }
                        }
                        else
                        {
                            o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                            sgstPayable = 0;
                            ITCIgstBalance = 0;
                        }
                    }
                    else
                    {
                        if (ApplyNewITCRule86B)
                        {
                            if ((TotalTaxPaid_AfterImplicateNewITC + sgstPayable) <= TotalTaxPaidForCalc)
                            {
                                // The SGST payable is covered in full, and the IGST credit keeps
                                // the remainder, which goes unused from here on.
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= sgstPayable;
                                sgstPayable = 0;
                            }
                            else
                            {
                                o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                ITCIgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                sgstPayable -= (o?.SgstUtilizeItcIgst ?? 0);
                            }
                        }
                        else
                        {
                            o.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                            ITCIgstBalance -= sgstPayable;
                            sgstPayable = 0;
                        }
                    }
                    // The running total now holds every use of IGST credit.
                    TotalTaxPaid_AfterImplicateNewITC += o?.SgstUtilizeItcIgst ?? 0;
                }

                // CGST credit against the part of the CGST payable that IGST credit left. The
                // outer check looks only at credit, so the block can be entered with nothing
                // payable. In that case no use is written, and the line adding to the running
                // total reads the 0 set when the row was cleared.
                if (ITCCgstBalance > 0)
                {
                    // CGST Input to CGST
                    if (cgstPayable > 0)
                    {
                        if (ITCCgstBalance > cgstPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + cgstPayable) <= TotalTaxPaidForCalc)
                                {
                                    // The CGST payable is covered in full by the rounded use, so
                                    // nothing is left for cash.
                                    o.CgstUtilizeItcCgst = Math.Round(cgstPayable, MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= cgstPayable;
                                    cgstPayable = 0;
                                }
                                else
                                {
                                    // Headroom case for CGST: with a cap of 990 and 900 used, a
                                    // CGST payable of 150 against 300 of credit. This uses 90,
                                    // leaves 60 of CGST for cash, and lowers the credit to 210.
                                    o.CgstUtilizeItcCgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    cgstPayable -= (o?.CgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                // Without the rule the CGST payable is cleared, and the remaining
                                // CGST credit can later cover IGST if the CGST-first or SGST-first
                                // step runs.
                                o.CgstUtilizeItcCgst = Math.Round(cgstPayable, MidpointRounding.AwayFromZero);
                                ITCCgstBalance -= cgstPayable;
                                cgstPayable = 0;
                            }
                        }
                        else if (ITCCgstBalance == cgstPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.CgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                    ITCCgstBalance = 0;
                                    cgstPayable = 0;
                                }
                                else
                                {
                                    o.CgstUtilizeItcCgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    cgstPayable -= (o?.CgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                o.CgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                ITCCgstBalance = 0;
                                cgstPayable = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    // Credit is short of the payable. All of it is used, and the
                                    // payable is lowered by the rounded use.
                                    o.CgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                    cgstPayable -= (o?.CgstUtilizeItcCgst ?? 0);
                                    ITCCgstBalance = 0;
                                }
                                else
                                {
                                    o.CgstUtilizeItcCgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    cgstPayable -= (o?.CgstUtilizeItcCgst ?? 0);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.CgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                cgstPayable -= (o?.CgstUtilizeItcCgst ?? 0);
                                ITCCgstBalance = 0;
                            }
                        }
                    }
                    // Running total after CGST credit on CGST, read by the SGST step next.
                    TotalTaxPaid_AfterImplicateNewITC += o?.CgstUtilizeItcCgst ?? 0;
                }

                // SGST credit against SGST works the same way as CGST above. Only the part of the
                // SGST payable that IGST credit did not cover reaches this block.
                if (ITCSgstBalance > 0)
                {
                    // SGST Input to SGST
                    if (sgstPayable > 0)
                    {
                        if (ITCSgstBalance > sgstPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + sgstPayable) <= TotalTaxPaidForCalc)
                                {
                                    // The SGST payable is covered in full by the rounded use, so
                                    // nothing is left for cash.
                                    o.SgstUtilizeItcSgst = Math.Round(sgstPayable, MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= sgstPayable;
                                    sgstPayable = 0;
                                }
                                else
                                {
                                    // Headroom case for SGST: with a cap of 990 and 800 used, an
                                    // SGST payable of 200 against 300 of credit. The check 800 +
                                    // 200 fails, so this uses 190, leaves 10 of SGST for cash, and
                                    // lowers the credit to 110.
                                    o.SgstUtilizeItcSgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    sgstPayable -= (o?.SgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                o.SgstUtilizeItcSgst = Math.Round(sgstPayable, MidpointRounding.AwayFromZero);
                                ITCSgstBalance -= sgstPayable;
                                sgstPayable = 0;
                            }
                        }
                        else if (ITCSgstBalance == sgstPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCSgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.SgstUtilizeItcSgst = Math.Round(ITCSgstBalance, MidpointRounding.AwayFromZero);
                                    ITCSgstBalance = 0;
                                    sgstPayable = 0;
                                }
                                else
                                {
                                    o.SgstUtilizeItcSgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    sgstPayable -= (o?.SgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                o.SgstUtilizeItcSgst = Math.Round(ITCSgstBalance, MidpointRounding.AwayFromZero);
                                ITCSgstBalance = 0;
                                sgstPayable = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCSgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    // The credit is used in full, and the rounded use comes off
                                    // the payable.
                                    o.SgstUtilizeItcSgst = Math.Round(ITCSgstBalance, MidpointRounding.AwayFromZero);
                                    sgstPayable -= (o?.SgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance = 0;
                                }
                                else
                                {
                                    o.SgstUtilizeItcSgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    sgstPayable -= (o?.SgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.SgstUtilizeItcSgst = Math.Round(ITCSgstBalance, MidpointRounding.AwayFromZero);
                                sgstPayable -= (o?.SgstUtilizeItcSgst ?? 0);
                                ITCSgstBalance = 0;
                            }
                        }
                    }
                    // After this line the running total covers every same-head use. Only the
                    // cross-head IGST steps and cess can still add to it.
                    TotalTaxPaid_AfterImplicateNewITC += o?.SgstUtilizeItcSgst ?? 0;
                }

                // CGST and SGST credit cover the IGST still payable. The CGST-first button runs
                // CGST credit and then SGST credit; the SGST-first button below runs them the
                // other way round. If neither button is checked, or the control is null, no CGST
                // or SGST credit is used against IGST. If both are checked, both orders run, and
                // the second finds only what the first left.
                if (radITCOrderCgstFirst?.IsChecked ?? false)
                {
                    // CGST Input to IGST
                    if (igstPayable > 0 && ITCCgstBalance > 0)
                    {
                        // Only CGST credit left after CGST's own payable reaches IGST, since the
                        // CGST block above ran first.
                        if (igstPayable > ITCCgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                // Example under the rule: a cap of 990 with 900 used, 100 of IGST
                                // still payable and 50 of CGST credit. Since 950 fits, 50 is used,
                                // and 50 of IGST remains for SGST credit or cash.
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                    igstPayable -= ITCCgstBalance;
                                    ITCCgstBalance = 0;
                                }
                                else
                                {
                                    // Headroom case. The use is cap minus running total, and both
                                    // the IGST payable and the CGST credit are lowered by it.
                                    o.IgstUtilizeItcCgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    igstPayable -= o.IgstUtilizeItcCgst ?? 0;
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                igstPayable -= ITCCgstBalance;
                                ITCCgstBalance = 0;
                            }
                        }
                        else if (igstPayable == ITCCgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    igstPayable = 0;
                                    ITCCgstBalance = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcCgst ?? 0);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                igstPayable = 0;
                                ITCCgstBalance = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    // CGST credit exceeds the IGST still payable. The IGST is
                                    // cleared, and the rest of the CGST credit is left unused.
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= igstPayable;
                                    igstPayable = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    igstPayable -= (o?.IgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                ITCCgstBalance -= igstPayable;
                                igstPayable = 0;
                            }
                        }
                        // Running total after CGST credit on IGST; the SGST step that follows is
                        // tested against it.
                        TotalTaxPaid_AfterImplicateNewITC += o?.IgstUtilizeItcCgst ?? 0;
                    }

                    // SGST Input to IGST
                    if (igstPayable > 0 && ITCSgstBalance > 0)
                    {
                        // SGST credit then covers whatever IGST the CGST credit left.
                        if (igstPayable > ITCSgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCSgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgstBalance), MidpointRounding.AwayFromZero);
                                    igstPayable -= (ITCSgstBalance);
                                    ITCSgstBalance = 0;
                                }
                                else
                                {
                                    // Headroom case for SGST credit on IGST, with the same
                                    // arithmetic as the CGST step above.
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);

                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgstBalance), MidpointRounding.AwayFromZero);
                                igstPayable -= (ITCSgstBalance);
                                ITCSgstBalance = 0;
                            }
                        }
                        else if (igstPayable == ITCSgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    igstPayable = 0;
                                    ITCSgstBalance = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                igstPayable = 0;
                                ITCSgstBalance = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= igstPayable;
                                    igstPayable = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                ITCSgstBalance -= igstPayable;
                                igstPayable = 0;
                            }
                        }
                        // Running total after both cross-head steps in CGST-first order.
                        TotalTaxPaid_AfterImplicateNewITC += o?.IgstUtilizeItcSgst ?? 0;
                    }
                }

                // SGST-first order: the same two steps with SGST credit going first, so CGST
                // credit only covers IGST that SGST credit did not.
                if (radITCOrderSgstFirst?.IsChecked ?? false)
                {
                    // SGST Input to IGST
                    if (igstPayable > 0 && ITCSgstBalance > 0)
                    {
                        if (igstPayable > ITCSgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCSgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    // The IGST payable is lowered by the unrounded SGST credit,
                                    // while the field holds it rounded.
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgstBalance), MidpointRounding.AwayFromZero);
                                    igstPayable -= (ITCSgstBalance);
                                    ITCSgstBalance = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);

                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(ITCSgstBalance), MidpointRounding.AwayFromZero);
                                igstPayable -= (ITCSgstBalance);
                                ITCSgstBalance = 0;
                            }
                        }
                        else if (igstPayable == ITCSgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    igstPayable = 0;
                                    ITCSgstBalance = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                igstPayable = 0;
                                ITCSgstBalance = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= igstPayable;
                                    igstPayable = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCSgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    igstPayable -= (o?.IgstUtilizeItcSgst ?? 0);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                ITCSgstBalance -= igstPayable;
                                igstPayable = 0;
                            }
                        }
                        // Running total after SGST credit on IGST, read by the CGST step next.
                        TotalTaxPaid_AfterImplicateNewITC += o?.IgstUtilizeItcSgst ?? 0;
                    }

                    // CGST Input to IGST
                    if (igstPayable > 0 && ITCCgstBalance > 0)
                    {
                        // CGST credit covers what SGST credit left of the IGST payable.
                        if (igstPayable > ITCCgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCgstBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                    igstPayable -= ITCCgstBalance;
                                    ITCCgstBalance = 0;
                                }
                                else
                                {
                                    // Headroom case. The use is cap minus running total, and the
                                    // IGST left afterwards goes to cash.
                                    o.IgstUtilizeItcCgst = Math.Round(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC, MidpointRounding.AwayFromZero);
                                    igstPayable -= o.IgstUtilizeItcCgst ?? 0;
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(ITCCgstBalance, MidpointRounding.AwayFromZero);
                                igstPayable -= ITCCgstBalance;
                                ITCCgstBalance = 0;
                            }
                        }
                        else if (igstPayable == ITCCgstBalance)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    igstPayable = 0;
                                    ITCCgstBalance = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    igstPayable -= (o?.IgstUtilizeItcCgst ?? 0);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                igstPayable = 0;
                                ITCCgstBalance = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + igstPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= igstPayable;
                                    igstPayable = 0;
                                }
                                else
                                {
                                    o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCCgstBalance -= (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    igstPayable -= (o?.IgstUtilizeItcCgst ?? 0);
                                }
                            }
                            else
                            {
                                o.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                                ITCCgstBalance -= igstPayable;
                                igstPayable = 0;
                            }
                        }
                        // Running total after both cross-head steps in SGST-first order.
                        TotalTaxPaid_AfterImplicateNewITC += o?.IgstUtilizeItcCgst ?? 0;
                    }
                }

                // Set-off Calculations for Cess Payable
                if (ITCCessBalance > 0)
                {
                    // Cess credit is used only against cess and comes last among the credit steps,
                    // so under the rule it gets only the headroom the tax heads left. For example,
                    // a cap of 990 with 980 used and a cess payable of 30 against 50 of credit
                    // uses 10 and leaves 20 of cess for cash.
                    if (cessPayable > 0)
                    {
                        if (ITCCessBalance > cessPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + cessPayable) <= TotalTaxPaidForCalc)
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(cessPayable), MidpointRounding.AwayFromZero);
                                    ITCCessBalance = ITCCessBalance - (o?.CessUtilizeItcCess ?? 0);
                                    cessPayable = 0;
                                }
                                else
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCCessBalance = Convert.ToDouble(ITCCessBalance - (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC));
                                    cessPayable = cessPayable - (o?.CessUtilizeItcCess ?? 0);
                                }
                            }
                            else
                            {
                                // Without the rule the cess payable is cleared, and the credit is
                                // lowered by the rounded use.
                                o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(cessPayable), MidpointRounding.AwayFromZero);
                                ITCCessBalance = ITCCessBalance - (o?.CessUtilizeItcCess ?? 0);
                                cessPayable = 0;
                            }
                        }
                        else if (ITCCessBalance == cessPayable)
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCessBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCessBalance), MidpointRounding.AwayFromZero);
                                    ITCCessBalance = 0;
                                    cessPayable = 0;
                                }
                                else
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    ITCCessBalance = Convert.ToDouble(ITCCessBalance) - (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                    cessPayable = cessPayable - (o?.CessUtilizeItcCess ?? 0);
                                }
                            }
                            else
                            {
                                o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCessBalance), MidpointRounding.AwayFromZero);
                                ITCCessBalance = 0;
                                cessPayable = 0;
                            }
                        }
                        else
                        {
                            if (ApplyNewITCRule86B)
                            {
                                if ((TotalTaxPaid_AfterImplicateNewITC + ITCCessBalance) <= TotalTaxPaidForCalc)
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCessBalance), MidpointRounding.AwayFromZero);
                                    cessPayable = cessPayable - (o?.CessUtilizeItcCess ?? 0);
                                    ITCCessBalance = 0;
                                }
                                else
                                {
                                    o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC), MidpointRounding.AwayFromZero);
                                    cessPayable = cessPayable - (o?.CessUtilizeItcCess ?? 0);
                                    ITCCessBalance = Convert.ToDouble(ITCCessBalance) - (TotalTaxPaidForCalc - TotalTaxPaid_AfterImplicateNewITC);
                                }
                            }
                            else
                            {
                                o.CessUtilizeItcCess = Math.Round(Convert.ToDouble(ITCCessBalance), MidpointRounding.AwayFromZero);
                                cessPayable = cessPayable - (o?.CessUtilizeItcCess ?? 0);
                                ITCCessBalance = 0;
                            }
                        }
                    }
                    // Cess use joins the running total, although no capped step follows it.
                    TotalTaxPaid_AfterImplicateNewITC += o?.CessUtilizeItcCess ?? 0;
                }

                //REVERSE CHARGE SET-OFF
                if (Cash_Igst > 0 && rcIgstPayable > 0)
                {
                    // Reverse-charge tax is paid from the tax cash of the same head before any
                    // forward tax, so forward tax gets only what remains. For example, 500 of IGST
                    // cash against 120 of reverse-charge IGST writes 120 and leaves 380.
                    if (Cash_Igst > rcIgstPayable)
                    {
                        r.IgstUtilizeCashIgst = Math.Round(rcIgstPayable, MidpointRounding.AwayFromZero);
                        Cash_Igst -= r.IgstUtilizeCashIgst ?? 0;
                    }
                    else if (Cash_Igst == rcIgstPayable)
                    {
                        r.IgstUtilizeCashIgst = Math.Round(Cash_Igst, MidpointRounding.AwayFromZero);
                        Cash_Igst = 0;
                    }
                    else
                    {
                        // Cash is short of the reverse-charge tax. All of it is used, nothing is
                        // left for forward IGST, and the rest of that tax is not carried anywhere
                        // by this method.
                        r.IgstUtilizeCashIgst = Math.Round(Cash_Igst, MidpointRounding.AwayFromZero);
                        Cash_Igst = 0;
                    }
                }

                // Reverse-charge CGST draws only on CGST tax cash, using the same three cases as
                // IGST.
                if (rcCgstPayable > 0 && Cash_Cgst > 0)
                {
                    if (Cash_Cgst > rcCgstPayable)
                    {
                        r.CgstUtilizeCashCgst = Math.Round(rcCgstPayable, MidpointRounding.AwayFromZero);
                        Cash_Cgst -= r.CgstUtilizeCashCgst ?? 0;
                    }
                    else if (Cash_Cgst == rcCgstPayable)
                    {
                        r.CgstUtilizeCashCgst = Math.Round(Cash_Cgst, MidpointRounding.AwayFromZero);
                        Cash_Cgst = 0;
                    }
                    else
                    {
                        r.CgstUtilizeCashCgst = Math.Round(Cash_Cgst, MidpointRounding.AwayFromZero);
                        Cash_Cgst = 0;
                    }
                }

                // Reverse-charge SGST draws only on SGST tax cash.
                if (rcSgstPayable > 0 && Cash_Sgst > 0)
                {
                    if (Cash_Sgst > rcSgstPayable)
                    {
                        r.SgstUtilizeCashSgst = Math.Round(rcSgstPayable, MidpointRounding.AwayFromZero);
                        Cash_Sgst -= r.SgstUtilizeCashSgst ?? 0;
                    }
                    else if (Cash_Sgst == rcSgstPayable)
                    {
                        r.SgstUtilizeCashSgst = Math.Round(Cash_Sgst, MidpointRounding.AwayFromZero);
                        Cash_Sgst = 0;
                    }
                    else
                    {
                        r.SgstUtilizeCashSgst = Math.Round(Cash_Sgst, MidpointRounding.AwayFromZero);
                        Cash_Sgst = 0;
                    }
                }

                // Reverse-charge cess draws only on cess tax cash, and this is the last
                // reverse-charge tax step.
                if (rcCessPayable > 0 && Cash_Cess > 0)
                {
                    if (Cash_Cess > rcCessPayable)
                    {
                        r.CessUtilizeCashCess = Math.Round(rcCessPayable, MidpointRounding.AwayFromZero);
                        Cash_Cess -= r.CessUtilizeCashCess ?? 0;
                    }
                    else if (Cash_Cess == rcCessPayable)
                    {
                        r.CessUtilizeCashCess = Math.Round(Cash_Cess, MidpointRounding.AwayFromZero);
                        Cash_Cess = 0;
                    }
                    else
                    {
                        r.CessUtilizeCashCess = Math.Round(Cash_Cess, MidpointRounding.AwayFromZero);
                        Cash_Cess = 0;
                    }
                }

                // Forward tax left after credit is paid from whatever reverse charge left of the
                // same head's tax cash. For example, 380 of IGST cash against 10 of IGST left
                // after capped credit writes 10 and keeps 370.
                if (igstPayable > 0 && Cash_Igst > 0)
                {
                    if (igstPayable > Cash_Igst)
                    {
                        o.IgstUtilizeCashIgst = Math.Round(Cash_Igst, MidpointRounding.AwayFromZero);
                        // The payable exceeds cash, so all the cash is used. The cash was floored
                        // and then lowered only by rounded amounts, so it is whole and the rounded
                        // figure equals what comes off the payable.
                        igstPayable -= Cash_Igst;
                        Cash_Igst = 0;
                    }
                    else if (igstPayable == Cash_Igst)
                    {
                        o.IgstUtilizeCashIgst = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
                        igstPayable = 0;
                        Cash_Igst = 0;
                    }
                    else
                    {
                        // Cash exceeds the payable, so the payable is cleared and written rounded.
                        // For example, 10.4 writes 10, while cash falls by 10.4.
                        o.IgstUtilizeCashIgst = Math.Round(igstPayable, MidpointRounding.AwayFromZero);
                        Cash_Igst -= igstPayable;
                        igstPayable = 0;
                    }
                }

                // Forward CGST is paid from CGST cash only. No head's tax cash is used for another
                // head in this method.
                if (cgstPayable > 0 && Cash_Cgst > 0)
                {
                    if (cgstPayable > Cash_Cgst)
                    {
                        o.CgstUtilizeCashCgst = Math.Round(Cash_Cgst, MidpointRounding.AwayFromZero);
                        cgstPayable -= Cash_Cgst;
                        Cash_Cgst = 0;
                    }
                    else if (cgstPayable == Cash_Cgst)
                    {
                        o.CgstUtilizeCashCgst = Math.Round(cgstPayable, MidpointRounding.AwayFromZero);
                        cgstPayable = 0;
                        Cash_Cgst = 0;
                    }
                    else
                    {
                        o.CgstUtilizeCashCgst = Math.Round(cgstPayable, MidpointRounding.AwayFromZero);
                        Cash_Cgst -= cgstPayable;
                        cgstPayable = 0;
                    }
                }

                // Forward SGST is paid from SGST cash left after reverse-charge SGST.
                if (sgstPayable > 0 && Cash_Sgst > 0)
                {
                    if (sgstPayable > Cash_Sgst)
                    {
                        o.SgstUtilizeCashSgst = Math.Round(Cash_Sgst, MidpointRounding.AwayFromZero);
                        sgstPayable -= Cash_Sgst;
                        Cash_Sgst = 0;
                    }
                    else if (sgstPayable == Cash_Sgst)
                    {
                        o.SgstUtilizeCashSgst = Math.Round(sgstPayable, MidpointRounding.AwayFromZero);
                        sgstPayable = 0;
                        Cash_Sgst = 0;
                    }
                    else
                    {
                        o.SgstUtilizeCashSgst = Math.Round(sgstPayable, MidpointRounding.AwayFromZero);
                        Cash_Sgst -= sgstPayable;
                        sgstPayable = 0;
                    }
                }

                // Forward cess is paid from cess cash left after reverse-charge cess. Any forward
                // tax still payable after this stays unpaid in this method.
                if (cessPayable > 0 && Cash_Cess > 0)
                {
                    if (cessPayable > Cash_Cess)
                    {
                        o.CessUtilizeCashCess = Math.Round(Cash_Cess, MidpointRounding.AwayFromZero);
                        cessPayable -= Cash_Cess;
                        Cash_Cess = 0;
                    }
                    else if (cessPayable == Cash_Cess)
                    {
                        o.CessUtilizeCashCess = Math.Round(cessPayable, MidpointRounding.AwayFromZero);
                        cessPayable = 0;
                        Cash_Cess = 0;
                    }
                    else
                    {
                        o.CessUtilizeCashCess = Math.Round(cessPayable, MidpointRounding.AwayFromZero);
                        Cash_Cess -= cessPayable;
                        cessPayable = 0;
                    }
                }

                // Reverse charge interest
                if (Cash_IgstInt > 0 && rcIgstInterest > 0)
                {
                    // Interest is paid only from the interest pool, reverse charge first. For
                    // example, an IGST interest pool of 50 with 20 of reverse-charge interest
                    // writes 20 and leaves 30 for forward interest.
                    if (Cash_IgstInt > rcIgstInterest)
                    {
                        r.IgstUtilizeCashInterest = Math.Round(rcIgstInterest, MidpointRounding.AwayFromZero);
                        Cash_IgstInt -= r.IgstUtilizeCashInterest ?? 0;
                    }
                    else if (Cash_IgstInt == rcIgstInterest)
                    {
                        r.IgstUtilizeCashInterest = Math.Round(Cash_IgstInt, MidpointRounding.AwayFromZero);
                        Cash_IgstInt = 0;
                    }
                    else
                    {
                        r.IgstUtilizeCashInterest = Math.Round(Cash_IgstInt, MidpointRounding.AwayFromZero);
                        Cash_IgstInt = 0;
                    }
                }

                // Reverse-charge CGST interest is paid from the CGST interest pool, before any
                // forward CGST interest.
                if (rcCgstInterest > 0 && Cash_CgstInt > 0)
                {
                    if (Cash_CgstInt > rcCgstInterest)
                    {
                        r.CgstUtilizeCashInterest = Math.Round(rcCgstInterest, MidpointRounding.AwayFromZero);
                        Cash_CgstInt -= r.CgstUtilizeCashInterest ?? 0;
                    }
                    else if (Cash_CgstInt == rcCgstInterest)
                    {
                        r.CgstUtilizeCashInterest = Math.Round(Cash_CgstInt, MidpointRounding.AwayFromZero);
                        Cash_CgstInt = 0;
                    }
                    else
                    {
                        r.CgstUtilizeCashInterest = Math.Round(Cash_CgstInt, MidpointRounding.AwayFromZero);
                        Cash_CgstInt = 0;
                    }
                }

                // Reverse-charge SGST interest is paid from the SGST interest pool.
                if (rcSgstInterest > 0 && Cash_SgstInt > 0)
                {
                    if (Cash_SgstInt > rcSgstInterest)
                    {
                        r.SgstUtilizeCashInterest = Math.Round(rcSgstInterest, MidpointRounding.AwayFromZero);
                        Cash_SgstInt -= r.SgstUtilizeCashInterest ?? 0;
                    }
                    else if (Cash_SgstInt == rcSgstInterest)
                    {
                        r.SgstUtilizeCashInterest = Math.Round(Cash_SgstInt, MidpointRounding.AwayFromZero);
                        Cash_SgstInt = 0;
                    }
                    else
                    {
                        r.SgstUtilizeCashInterest = Math.Round(Cash_SgstInt, MidpointRounding.AwayFromZero);
                        Cash_SgstInt = 0;
                    }
                }

                // Reverse-charge cess interest is paid from the cess interest pool.
                if (rcCessInterest > 0 && Cash_CessInt > 0)
                {
                    if (Cash_CessInt > rcCessInterest)
                    {
                        r.CessUtilizeCashInterest = Math.Round(rcCessInterest, MidpointRounding.AwayFromZero);
                        Cash_CessInt -= r.CessUtilizeCashInterest ?? 0;
                    }
                    else if (Cash_CessInt == rcCessInterest)
                    {
                        r.CessUtilizeCashInterest = Math.Round(Cash_CessInt, MidpointRounding.AwayFromZero);
                        Cash_CessInt = 0;
                    }
                    else
                    {
                        r.CessUtilizeCashInterest = Math.Round(Cash_CessInt, MidpointRounding.AwayFromZero);
                        Cash_CessInt = 0;
                    }
                }

                // Liability interest
                if (Cash_IgstInt > 0 && igstInterest > 0)
                {
                    // Forward interest uses what reverse-charge interest left. For example, with
                    // 30 left and forward IGST interest of 45, 30 is written and 15 stays unpaid
                    // by this method.
                    if (Cash_IgstInt > igstInterest)
                    {
                        // The pool is lowered by the raw interest, while the written figure is
                        // rounded.
                        o.IgstUtilizeCashInterest = Math.Round(igstInterest, MidpointRounding.AwayFromZero);
                        Cash_IgstInt -= igstInterest;
                    }
                    else if (Cash_IgstInt == igstInterest)
                    {
                        o.IgstUtilizeCashInterest = Math.Round(Cash_IgstInt, MidpointRounding.AwayFromZero);
                        Cash_IgstInt = 0;
                    }
                    else
                    {
                        o.IgstUtilizeCashInterest = Math.Round(Cash_IgstInt, MidpointRounding.AwayFromZero);
                        Cash_IgstInt = 0;
                    }
                }

                // Forward CGST interest is paid from the CGST interest pool, following the same
                // three cases.
                if (cgstInterest > 0 && Cash_CgstInt > 0)
                {
                    if (Cash_CgstInt > cgstInterest)
                    {
                        o.CgstUtilizeCashInterest = Math.Round(cgstInterest, MidpointRounding.AwayFromZero);
                        Cash_CgstInt -= cgstInterest;
                    }
                    else if (Cash_CgstInt == cgstInterest)
                    {
                        o.CgstUtilizeCashInterest = Math.Round(Cash_CgstInt, MidpointRounding.AwayFromZero);
                        Cash_CgstInt = 0;
                    }
                    else
                    {
                        o.CgstUtilizeCashInterest = Math.Round(Cash_CgstInt, MidpointRounding.AwayFromZero);
                        Cash_CgstInt = 0;
                    }
                }

                // Forward SGST interest is paid from the SGST interest pool.
                if (sgstInterest > 0 && Cash_SgstInt > 0)
                {
                    if (Cash_SgstInt > sgstInterest)
                    {
                        o.SgstUtilizeCashInterest = Math.Round(sgstInterest, MidpointRounding.AwayFromZero);
                        Cash_SgstInt -= sgstInterest;
                    }
                    else if (Cash_SgstInt == sgstInterest)
                    {
                        o.SgstUtilizeCashInterest = Math.Round(Cash_SgstInt, MidpointRounding.AwayFromZero);
                        Cash_SgstInt = 0;
                    }
                    else
                    {
                        o.SgstUtilizeCashInterest = Math.Round(Cash_SgstInt, MidpointRounding.AwayFromZero);
                        Cash_SgstInt = 0;
                    }
                }

                // Forward cess interest is paid from the cess interest pool, which ends the
                // interest steps.
                if (cessInterest > 0 && Cash_CessInt > 0)
                {
                    if (Cash_CessInt > cessInterest)
                    {
                        o.CessUtilizeCashInterest = Math.Round(cessInterest, MidpointRounding.AwayFromZero);
                        Cash_CessInt -= cessInterest;
                    }
                    else if (Cash_CessInt == cessInterest)
                    {
                        o.CessUtilizeCashInterest = Math.Round(Cash_CessInt, MidpointRounding.AwayFromZero);
                        Cash_CessInt = 0;
                    }
                    else
                    {
                        o.CessUtilizeCashInterest = Math.Round(Cash_CessInt, MidpointRounding.AwayFromZero);
                        Cash_CessInt = 0;
                    }
                }

                // Reverse charge fee
                if (Cash_IgstFee > 0 && rcIgstFee > 0)
                {
                    // Fees follow the same pattern, using the fee pools: reverse-charge fee first,
                    // then forward fee from what is left.
                    if (Cash_IgstFee > rcIgstFee)
                    {
                        r.IgstUtilizeCashFee = Math.Round(rcIgstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee -= r.IgstUtilizeCashFee ?? 0;
                    }
                    else if (Cash_IgstInt == rcIgstFee)
                    {
                        r.IgstUtilizeCashFee = Math.Round(Cash_IgstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee = 0;
                    }
                    else
                    {
                        r.IgstUtilizeCashFee = Math.Round(Cash_IgstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee = 0;
                    }
                }

                // Reverse-charge CGST fee is paid from the CGST fee pool.
                if (rcCgstFee > 0 && Cash_CgstFee > 0)
                {
                    if (Cash_CgstFee > rcCgstFee)
                    {
                        r.CgstUtilizeCashFee = Math.Round(rcCgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee -= r.CgstUtilizeCashFee ?? 0;
                    }
                    else if (Cash_CgstFee == rcCgstFee)
                    {
                        r.CgstUtilizeCashFee = Math.Round(Cash_CgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee = 0;
                    }
                    else
                    {
                        r.CgstUtilizeCashFee = Math.Round(Cash_CgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee = 0;
                    }
                }

                // Reverse-charge SGST fee is paid from the SGST fee pool.
                if (rcSgstFee > 0 && Cash_SgstFee > 0)
                {
                    if (Cash_SgstFee > rcSgstFee)
                    {
                        r.SgstUtilizeCashFee = Math.Round(rcSgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee -= r.SgstUtilizeCashFee ?? 0;
                    }
                    else if (Cash_SgstFee == rcSgstFee)
                    {
                        r.SgstUtilizeCashFee = Math.Round(Cash_SgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee = 0;
                    }
                    else
                    {
                        r.SgstUtilizeCashFee = Math.Round(Cash_SgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee = 0;
                    }
                }

                // Reverse-charge cess fee is paid from the cess fee pool.
                if (rcCessFee > 0 && Cash_CessFee > 0)
                {
                    if (Cash_CessFee > rcCessFee)
                    {
                        r.CessUtilizeCashFee = Math.Round(rcCessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee -= r.CessUtilizeCashFee ?? 0;
                    }
                    else if (Cash_CessFee == rcCessFee)
                    {
                        r.CessUtilizeCashFee = Math.Round(Cash_CessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee = 0;
                    }
                    else
                    {
                        r.CessUtilizeCashFee = Math.Round(Cash_CessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee = 0;
                    }
                }

                // Liability fee
                if (Cash_IgstFee > 0 && igstFee > 0)
                {
                    // Forward IGST fee is paid from the IGST fee pool left after the
                    // reverse-charge fee, and the pool is lowered by the raw fee.
                    if (Cash_IgstFee > igstFee)
                    {
                        o.IgstUtilizeCashFee = Math.Round(igstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee -= igstFee;
                    }
                    else if (Cash_IgstInt == igstFee)
                    {
                        o.IgstUtilizeCashFee = Math.Round(Cash_IgstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee = 0;
                    }
                    else
                    {
                        o.IgstUtilizeCashFee = Math.Round(Cash_IgstFee, MidpointRounding.AwayFromZero);
                        Cash_IgstFee = 0;
                    }
                }

                // Forward CGST fee, for example: a pool of 100 with 40 of reverse-charge fee
                // leaves 60, so a forward fee of 70 writes 60 and empties the pool.
                if (cgstFee > 0 && Cash_CgstFee > 0)
                {
                    if (Cash_CgstFee > cgstFee)
                    {
                        o.CgstUtilizeCashFee = Math.Round(cgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee -= cgstFee;
                    }
                    else if (Cash_CgstFee == cgstFee)
                    {
                        o.CgstUtilizeCashFee = Math.Round(Cash_CgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee = 0;
                    }
                    else
                    {
                        o.CgstUtilizeCashFee = Math.Round(Cash_CgstFee, MidpointRounding.AwayFromZero);
                        Cash_CgstFee = 0;
                    }
                }

                // Forward SGST fee is paid from the SGST fee pool.
                if (sgstFee > 0 && Cash_SgstFee > 0)
                {
                    if (Cash_SgstFee > sgstFee)
                    {
                        o.SgstUtilizeCashFee = Math.Round(sgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee -= sgstFee;
                    }
                    else if (Cash_SgstFee == sgstFee)
                    {
                        o.SgstUtilizeCashFee = Math.Round(Cash_SgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee = 0;
                    }
                    else
                    {
                        o.SgstUtilizeCashFee = Math.Round(Cash_SgstFee, MidpointRounding.AwayFromZero);
                        Cash_SgstFee = 0;
                    }
                }

                // Forward cess fee is the last set-off written to either row.
                if (cessFee > 0 && Cash_CessFee > 0)
                {
                    if (Cash_CessFee > cessFee)
                    {
                        o.CessUtilizeCashFee = Math.Round(cessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee -= cessFee;
                    }
                    else if (Cash_CessFee == cessFee)
                    {
                        o.CessUtilizeCashFee = Math.Round(Cash_CessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee = 0;
                    }
                    else
                    {
                        o.CessUtilizeCashFee = Math.Round(Cash_CessFee, MidpointRounding.AwayFromZero);
                        Cash_CessFee = 0;
                    }
                }

                // Runs only after every set-off has been written to both rows; an exception
                // earlier skips it.
                GetBalancePayable();
            }
            catch (Exception e)
            {
                // Failures are logged and not rethrown, so the caller gets no signal, and the rows
                // keep whatever was written before the failure.
                Logger.Error(e);
            }
        }
    }


}
