/*
 * Sets off the payable amounts of two GSTR-3B liability rows against ITC and cash balances, and
 * writes the amounts used into each row's utilize fields. The row whose description starts with
 * OTHER THAN REVERSE CHARGE is held in Forward, and the REVERSE CHARGE row in Reverse. Balances
 * are copied into local running totals, every utilize field on both rows is reset to zero, and
 * then a fixed sequence of blocks runs. Each block takes the smaller of one balance and one
 * remaining payable and subtracts it from the totals it touches. ITC pays only Forward; Reverse is
 * paid from cash alone and draws on each cash pool first. GetBalancePayable runs last.
 */
using System;
using System.Linq;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    { 
        /// <summary>
        /// Reads EstimateTaxCalculation, DataSource.ItcCashBalDetails, DataSource.OffsetLiability
        /// and FilingPeriod, and writes only to the two matched OffsetLiability rows. The order of
        /// the blocks is the set-off rule itself: moving a block changes which payable gets a
        /// balance when there is not enough for every payable.
        /// </summary>
        private void AutoSetOffWithOldITCRule()
        {
            // Any exception stops the run partway, so the rows keep whatever utilize values were
            // written before the throw. The catch below logs it, and GetBalancePayable is not
            // reached.
            try
            {
                double itcIgst = 0;
                double itcCgst = 0;
                double itcSgst = 0;
                double itcCess = 0;

                // A missing EstimateTaxCalculation gives zero ITC on every head. Unlike the cash
                // amounts, these values are not floored. They are running balances that each ITC
                // block below reduces, so a later block sees only what earlier blocks left.
                itcIgst = Convert.ToDouble(EstimateTaxCalculation?.ITCIGSTBalance ?? 0);
                itcCgst = Convert.ToDouble(EstimateTaxCalculation?.ITCCGSTBalance ?? 0);
                itcSgst = Convert.ToDouble(EstimateTaxCalculation?.ITCSGSTBalance ?? 0);
                itcCess = Convert.ToDouble(EstimateTaxCalculation?.ITCCessBalance ?? 0);
                double cashIgst = 0;
                double cashCgst = 0;
                double cashSgst = 0;
                double cashCess = 0;
                double cashIGSTInterest = 0;
                double cashCGSTInterest = 0;
                double cashSGSTInterest = 0;
                double cashCESSInterest = 0;
                double cashIGSTFee = 0;
                double cashCGSTFee = 0;
                double cashSGSTFee = 0;
                double cashCESSFee = 0;

                // Only the first cash-balance record is used. If there is none, every cash pool
                // stays zero and no cash block below can fire, so any payable not covered by ITC
                // stays unpaid.
                var itcDetails = DataSource.ItcCashBalDetails.FirstOrDefault();

                if (itcDetails != null)
                {
                    // The cash available for tax is the total balance minus the interest, fee,
                    // penalty and other portions, so those portions are never spent on tax. For
                    // example, a total of 1000 with interest 100, fee 50, penalty 0 and other 0
                    // leaves 850 for IGST tax. The result can be negative, in which case the "> 0"
                    // guards below skip cash use for that head. Each cash amount is taken in whole
                    // rupees, rounded down, so no cash use below can exceed the cash held.
                    cashIgst = Math.Floor(Convert.ToDouble(itcDetails?.Cash_IgstTotalBalance ?? 0) - Convert.ToDouble(itcDetails?.Cash_IgstInterest ?? 0) -
                        Convert.ToDouble(itcDetails?.Cash_IgstFee ?? 0) - Convert.ToDouble(itcDetails?.Cash_IgstPenality ?? 0) - Convert.ToDouble(itcDetails?.Cash_IgstOther ?? 0));
                    cashCgst = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CgstTotalBalance ?? 0) - Convert.ToDouble(itcDetails?.Cash_CgstInterest ?? 0) -
                        Convert.ToDouble(itcDetails?.Cash_CgstFee ?? 0) - Convert.ToDouble(itcDetails?.Cash_CgstPenality ?? 0) - Convert.ToDouble(itcDetails?.Cash_CgstOther ?? 0));
                    cashSgst = Math.Floor(Convert.ToDouble(itcDetails?.Cash_SgstTotalBalance ?? 0) - Convert.ToDouble(itcDetails?.Cash_SgstInterest ?? 0) -
                        Convert.ToDouble(itcDetails?.Cash_SgstFee ?? 0) - Convert.ToDouble(itcDetails?.Cash_SgstPenality ?? 0) - Convert.ToDouble(itcDetails?.Cash_SgstOther ?? 0));
                    cashCess = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CessTotalBalance ?? 0) - Convert.ToDouble(itcDetails?.Cash_CessInterest ?? 0) -
                        Convert.ToDouble(itcDetails?.Cash_CessFee ?? 0) - Convert.ToDouble(itcDetails?.Cash_CessPenality ?? 0) - Convert.ToDouble(itcDetails?.Cash_CessOther ?? 0));
                    // Interest and fee cash are separate pools, floored to whole rupees. They are
                    // never added to the tax cash above and are used only against interest and fee
                    // payables of the same head.
                    cashIGSTInterest = Math.Floor(Convert.ToDouble(itcDetails?.Cash_IgstInterest ?? 0));
                    cashCGSTInterest = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CgstInterest ?? 0));
                    cashSGSTInterest = Math.Floor(Convert.ToDouble(itcDetails?.Cash_SgstInterest ?? 0));
                    cashCESSInterest = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CessInterest ?? 0));
                    cashIGSTFee = Math.Floor(Convert.ToDouble(itcDetails?.Cash_IgstFee ?? 0));
                    cashCGSTFee = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CgstFee ?? 0));
                    cashSGSTFee = Math.Floor(Convert.ToDouble(itcDetails?.Cash_SgstFee ?? 0));
                    cashCESSFee = Math.Floor(Convert.ToDouble(itcDetails?.Cash_CessFee ?? 0));
                }


                // The description is upper-cased before the prefix test, so the match ignores
                // case, and a null row or description becomes an empty string that matches
                // nothing. This row cannot also match the REVERSE CHARGE test below, because its
                // text starts with OTHER. Only the first match is taken.
                EvviTo.Core.GSTR3B.Form3BOffsetLiabilityPanelModel Forward = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                double payableIgst = 0;
                double payableCgst = 0;
                double payableSgst = 0;
                double payableCess = 0;
                double payableIGSTInterest = 0;
                double payableCGSTInterest = 0;
                double payableSGSTInterest = 0;
                double payableCESSInterest = 0;
                double payableIGSTFee = 0;
                double payableCGSTFee = 0;
                double payableSGSTFee = 0;
                double payableCESSFee = 0;

                // If no row matches, every Forward payable stays zero. Every later block that
                // writes to Forward requires one of those payables to be above zero, so a missing
                // Forward row is never dereferenced and its blocks are all skipped.
                if (Forward != null)
                {
                    // FilingPeriod is read as two month digits followed by four year digits. For
                    // example, "092024" gives month 9 and year 2024, so the net payable fields are
                    // used; "082024" fails both tests, so the plain payable fields are used; any
                    // year above 2024 always uses net. A period shorter than six characters, or
                    // one with non-digits, throws, and the catch logs it.
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        payableIgst = Convert.ToDouble(Forward?.IgstNetPayable ?? 0);
                        payableCgst = Convert.ToDouble(Forward?.CgstNetPayable ?? 0);
                        payableSgst = Convert.ToDouble(Forward?.SgstNetPayable ?? 0);
                        payableCess = Convert.ToDouble(Forward?.CessNetPayable ?? 0);
                    }
                    else
                    {
                        payableIgst = Convert.ToDouble(Forward?.IgstPayable ?? 0);
                        payableCgst = Convert.ToDouble(Forward?.CgstPayable ?? 0);
                        payableSgst = Convert.ToDouble(Forward?.SgstPayable ?? 0);
                        payableCess = Convert.ToDouble(Forward?.CessPayable ?? 0);
                    }
                    // Interest and fee payables come from the same fields whatever the filing
                    // period; only the tax heads switch between net and plain payable.
                    payableIGSTInterest = Convert.ToDouble(Forward?.IgstPayableInterest ?? 0);
                    payableCGSTInterest = Convert.ToDouble(Forward?.CgstPayableInterest ?? 0);
                    payableSGSTInterest = Convert.ToDouble(Forward?.SgstPayableInterest ?? 0);
                    payableCESSInterest = Convert.ToDouble(Forward?.CessPayableInterest ?? 0);
                    payableIGSTFee = Convert.ToDouble(Forward?.IgstPayableFee ?? 0);
                    payableCGSTFee = Convert.ToDouble(Forward?.CgstPayableFee ?? 0);
                    payableSGSTFee = Convert.ToDouble(Forward?.SgstPayableFee ?? 0);
                    payableCESSFee = Convert.ToDouble(Forward?.CessPayableFee ?? 0);

                    // Zeroing all twenty utilize fields first means a head that no block below
                    // touches reads zero, not a value left from an earlier run of this method on
                    // the same row.
                    Forward.CessUtilizeCashCess = 0;
                    Forward.CessUtilizeCashFee = 0;
                    Forward.CessUtilizeCashInterest = 0;
                    Forward.CessUtilizeItcCess = 0;
                    Forward.CgstUtilizeCashCgst = 0;
                    Forward.CgstUtilizeCashFee = 0;
                    Forward.CgstUtilizeCashInterest = 0;
                    Forward.CgstUtilizeItcCgst = 0;
                    Forward.CgstUtilizeItcIgst = 0;
                    Forward.IgstUtilizeCashFee = 0;
                    Forward.IgstUtilizeCashIgst = 0;
                    Forward.IgstUtilizeCashInterest = 0;
                    Forward.IgstUtilizeItcCgst = 0;
                    Forward.IgstUtilizeItcIgst = 0;
                    Forward.IgstUtilizeItcSgst = 0;
                    Forward.SgstUtilizeCashFee = 0;
                    Forward.SgstUtilizeCashInterest = 0;
                    Forward.SgstUtilizeCashSgst = 0;
                    Forward.SgstUtilizeItcIgst = 0;
                    Forward.SgstUtilizeItcSgst = 0;
                }

                // This uses the same matching rules as Forward. The payables found here are
                // settled only by the cash blocks further down; no ITC block reads them.
                EvviTo.Core.GSTR3B.Form3BOffsetLiabilityPanelModel Reverse = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();
                double payableIgstRS = 0;
                double payableCgstRS = 0;
                double payableSgstRS = 0;
                double payableCessRS = 0;
                double payableIGSTInterestRS = 0;
                double payableCGSTInterestRS = 0;
                double payableSGSTInterestRS = 0;
                double payableCESSInterestRS = 0;
                double payableIGSTFeeRS = 0;
                double payableCGSTFeeRS = 0;
                double payableSGSTFeeRS = 0;
                double payableCESSFeeRS = 0;

                // This is the same period test as for Forward, so both rows always use the same
                // kind of tax payable field. A missing Reverse row leaves every RS payable at
                // zero, which keeps every Reverse block from firing.
                if (Reverse != null)
                {
                    if (!string.IsNullOrEmpty(FilingPeriod) && ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                    {
                        payableIgstRS = Convert.ToDouble(Reverse?.IgstNetPayable ?? 0);
                        payableCgstRS = Convert.ToDouble(Reverse?.CgstNetPayable ?? 0);
                        payableSgstRS = Convert.ToDouble(Reverse?.SgstNetPayable ?? 0);
                        payableCessRS = Convert.ToDouble(Reverse?.CessNetPayable ?? 0);
                    }
                    else
                    {
                        payableIgstRS = Convert.ToDouble(Reverse?.IgstPayable ?? 0);
                        payableCgstRS = Convert.ToDouble(Reverse?.CgstPayable ?? 0);
                        payableSgstRS = Convert.ToDouble(Reverse?.SgstPayable ?? 0);
                        payableCessRS = Convert.ToDouble(Reverse?.CessPayable ?? 0);
                    }
                    payableIGSTInterestRS = Convert.ToDouble(Reverse?.IgstPayableInterest ?? 0);
                    payableCGSTInterestRS = Convert.ToDouble(Reverse?.CgstPayableInterest ?? 0);
                    payableSGSTInterestRS = Convert.ToDouble(Reverse?.SgstPayableInterest ?? 0);
                    payableCESSInterestRS = Convert.ToDouble(Reverse?.CessPayableInterest ?? 0);
                    payableIGSTFeeRS = Convert.ToDouble(Reverse?.IgstPayableFee ?? 0);
                    payableCGSTFeeRS = Convert.ToDouble(Reverse?.CgstPayableFee ?? 0);
                    payableSGSTFeeRS = Convert.ToDouble(Reverse?.SgstPayableFee ?? 0);
                    payableCESSFeeRS = Convert.ToDouble(Reverse?.CessPayableFee ?? 0);


                    // This is the same reset as for Forward. It runs only when the row exists, so
                    // a missing Reverse row is never written.
                    Reverse.CessUtilizeCashCess = 0;
                    Reverse.CessUtilizeCashFee = 0;
                    Reverse.CessUtilizeCashInterest = 0;
                    Reverse.CessUtilizeItcCess = 0;
                    Reverse.CgstUtilizeCashCgst = 0;
                    Reverse.CgstUtilizeCashFee = 0;
                    Reverse.CgstUtilizeCashInterest = 0;
                    Reverse.CgstUtilizeItcCgst = 0;
                    Reverse.CgstUtilizeItcIgst = 0;
                    Reverse.IgstUtilizeCashFee = 0;
                    Reverse.IgstUtilizeCashIgst = 0;
                    Reverse.IgstUtilizeCashInterest = 0;
                    Reverse.IgstUtilizeItcCgst = 0;
                    Reverse.IgstUtilizeItcIgst = 0;
                    Reverse.IgstUtilizeItcSgst = 0;
                    Reverse.SgstUtilizeCashFee = 0;
                    Reverse.SgstUtilizeCashInterest = 0;
                    Reverse.SgstUtilizeCashSgst = 0;
                    Reverse.SgstUtilizeItcIgst = 0;
                    Reverse.SgstUtilizeItcSgst = 0;
                }

                // The first pass sets each ITC head against its own payable: IGST, then CGST, then
                // SGST. Only after that does any cross-head use start. For example, ITC 1000
                // against payable 600 records 600 and leaves ITC 400 and payable 0. ITC 400
                // against payable 600 records 400, leaves payable 200 for the later blocks, and
                // takes ITC to 0.
                if (itcIgst > 0 && payableIgst > 0)
                {
                    if (itcIgst > payableIgst)
                    {
                        // The recorded amount is rounded to whole rupees, with halves away from
                        // zero, but the ITC balance is reduced by the unrounded payable. So
                        // payable 600.5 against ITC 1000 records 601 and leaves ITC 399.5.
                        Forward.IgstUtilizeItcIgst = Math.Round(payableIgst, MidpointRounding.AwayFromZero);
                        itcIgst -= payableIgst;
                        payableIgst = 0;
                    }
                    else if (itcIgst == payableIgst)
                    {
                        Forward.IgstUtilizeItcIgst = Math.Round(itcIgst, MidpointRounding.AwayFromZero);
                        itcIgst = 0;
                        payableIgst = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeItcIgst = Math.Round(itcIgst, MidpointRounding.AwayFromZero);
                        // Here the payable is reduced by the rounded amount just recorded. For
                        // example, ITC 400.5 against payable 600.2 records 401, leaving payable
                        // 199.2 for the cross-head blocks.
                        payableIgst -= Convert.ToDouble(Forward.IgstUtilizeItcIgst);
                        itcIgst = 0;
                    }
                }

                // CGST ITC is set against CGST payable. Whatever ITC is left over is what the next
                // blocks can spend on IGST payable.
                if (itcCgst > 0 && payableCgst > 0)
                {
                    if (itcCgst > payableCgst)
                    {
                        Forward.CgstUtilizeItcCgst = Math.Round(payableCgst, MidpointRounding.AwayFromZero);
                        itcCgst -= payableCgst;
                        payableCgst = 0;
                    }
                    else if (itcCgst == payableCgst)
                    {
                        Forward.CgstUtilizeItcCgst = Math.Round(itcCgst, MidpointRounding.AwayFromZero);
                        itcCgst = 0;
                        payableCgst = 0;
                    }
                    else
                    {
                        Forward.CgstUtilizeItcCgst = Math.Round(itcCgst, MidpointRounding.AwayFromZero);
                        payableCgst -= Convert.ToDouble(Forward.CgstUtilizeItcCgst);
                        itcCgst = 0;
                    }
                }

                // SGST ITC is set against SGST payable. Its leftover is spent on IGST payable only
                // after CGST ITC has been used there.
                if (itcSgst > 0 && payableSgst > 0)
                {
                    if (itcSgst > payableSgst)
                    {
                        Forward.SgstUtilizeItcSgst = Math.Round(payableSgst, MidpointRounding.AwayFromZero);
                        itcSgst -= payableSgst;
                        payableSgst = 0;
                    }
                    else if (itcSgst == payableSgst)
                    {
                        Forward.SgstUtilizeItcSgst = Math.Round(itcSgst, MidpointRounding.AwayFromZero);
                        itcSgst = 0;
                        payableSgst = 0;
                    }
                    else
                    {
                        Forward.SgstUtilizeItcSgst = Math.Round(itcSgst, MidpointRounding.AwayFromZero);
                        payableSgst -= Convert.ToDouble(Forward.SgstUtilizeItcSgst);
                        itcSgst = 0;
                    }
                }

                // IGST payable still owing after its own ITC is paid next from leftover CGST ITC,
                // and then from leftover SGST ITC. For example, payable 200 with CGST ITC 150
                // records 150 and leaves 50 owing for the SGST block.
                if (payableIgst > 0 && itcCgst > 0)
                {
                    if (payableIgst > itcCgst)
                    {
                        Forward.IgstUtilizeItcCgst = Math.Round(itcCgst, MidpointRounding.AwayFromZero);
                        payableIgst -= itcCgst;
                        itcCgst = 0;
                    }
                    else if (payableIgst == itcCgst)
                    {
                        Forward.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(payableIgst), MidpointRounding.AwayFromZero);
                        payableIgst = 0;
                        itcCgst = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeItcCgst = Math.Round(Convert.ToDouble(payableIgst), MidpointRounding.AwayFromZero);
                        itcCgst -= payableIgst;
                        payableIgst = 0;
                    }
                }

                // SGST ITC is the last ITC source for IGST payable. Any IGST still owing after
                // this block can only be met from cash further down.
                if (payableIgst > 0 && itcSgst > 0)
                {
                    if (payableIgst > itcSgst)
                    {
                        Forward.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(itcSgst), MidpointRounding.AwayFromZero);
                        payableIgst -= itcSgst;
                        itcSgst = 0;
                    }
                    else if (payableIgst == itcSgst)
                    {
                        Forward.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(payableIgst), MidpointRounding.AwayFromZero);
                        payableIgst = 0;
                        itcSgst = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeItcSgst = Math.Round(Convert.ToDouble(payableIgst), MidpointRounding.AwayFromZero);
                        itcCgst = itcSgst - payableIgst;
                        payableIgst = 0;
                    }
                }

                // Leftover IGST ITC goes to CGST payable before SGST payable, so when it is short,
                // CGST is covered first. No block uses CGST ITC for SGST payable or SGST ITC for
                // CGST payable.
                if (payableCgst > 0 && itcIgst > 0)
                {
                    if (payableCgst > itcIgst)
                    {
                        Forward.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(itcIgst), MidpointRounding.AwayFromZero);
                        payableCgst -= itcIgst;
                        itcIgst = 0;
                    }
                    else if (payableCgst == itcIgst)
                    {
                        Forward.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(payableCgst), MidpointRounding.AwayFromZero);
                        payableCgst = 0;
                        itcIgst = 0;
                    }
                    else
                    {
                        Forward.CgstUtilizeItcIgst = Math.Round(Convert.ToDouble(payableCgst), MidpointRounding.AwayFromZero);
                        itcIgst -= payableCgst;
                        payableCgst = 0;
                    }
                }

                // SGST payable gets only the IGST ITC left after CGST payable took its share.
                if (payableSgst > 0 && itcIgst > 0)
                {
                    if (payableSgst > itcIgst)
                    {
                        Forward.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(itcIgst), MidpointRounding.AwayFromZero);
                        payableSgst -= itcIgst;
                        itcIgst = 0;
                    }
                    else if (payableSgst == itcIgst)
                    {
                        Forward.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(payableSgst), MidpointRounding.AwayFromZero);
                        payableSgst = 0;
                        itcIgst = 0;
                    }
                    else
                    {
                        Forward.SgstUtilizeItcIgst = Math.Round(Convert.ToDouble(payableSgst), MidpointRounding.AwayFromZero);
                        itcIgst -= payableSgst;
                        payableSgst = 0;
                    }
                }

                // Cess ITC is used only for cess payable, and no other ITC head is applied to
                // cess. Here the balance is reduced by the rounded recorded amount, not by the raw
                // payable.
                if (itcCess > 0 && payableCess > 0)
                {
                    if (itcCess > payableCess)
                    {
                        Forward.CessUtilizeItcCess = Math.Round(Convert.ToDouble(payableCess), MidpointRounding.AwayFromZero);
                        itcCess -= Convert.ToDouble(Forward.CessUtilizeItcCess);
                        payableCess = 0;
                    }
                    else if (itcCess == payableCess)
                    {
                        Forward.CessUtilizeItcCess = Math.Round(Convert.ToDouble(itcCess), MidpointRounding.AwayFromZero);
                        itcCess = 0;
                        payableCess = 0;
                    }
                    else
                    {
                        Forward.CessUtilizeItcCess = Math.Round(Convert.ToDouble(itcCess), MidpointRounding.AwayFromZero);
                        payableCess -= Convert.ToDouble(Forward.CessUtilizeItcCess);
                        itcCess = 0;
                    }
                }

                // The Reverse row is paid from tax cash alone, and these blocks run before the
                // Forward cash blocks, so the Reverse row has first claim on each tax cash pool.
                // The Reverse payable itself is not reduced because nothing later reads it. When
                // cash equals or falls short of the payable, all of it is recorded and the pool
                // goes to zero.
                if (cashIgst > 0 && payableIgstRS > 0)
                {
                    if (cashIgst > payableIgstRS)
                    {
                        Reverse.IgstUtilizeCashIgst = Math.Round(payableIgstRS, MidpointRounding.AwayFromZero);
                        // The utilize property is nullable, hence the ?? 0. Cash is reduced by the
                        // rounded recorded figure, which keeps the pool in step with what was
                        // written.
                        cashIgst -= Reverse.IgstUtilizeCashIgst ?? 0;
                    }
                    else if (cashIgst == payableIgstRS)
                    {
                        Reverse.IgstUtilizeCashIgst = Math.Round(cashIgst, MidpointRounding.AwayFromZero);
                        cashIgst = 0;
                    }
                    else
                    {
                        Reverse.IgstUtilizeCashIgst = Math.Round(cashIgst, MidpointRounding.AwayFromZero);
                        cashIgst = 0;
                    }
                }

                // This is the same cash-only rule for CGST. Only CGST cash is used, never another
                // head's pool.
                if (payableCgstRS > 0 && cashCgst > 0)
                {
                    if (cashCgst > payableCgstRS)
                    {
                        Reverse.CgstUtilizeCashCgst = Math.Round(payableCgstRS, MidpointRounding.AwayFromZero);
                        cashCgst -= Reverse.CgstUtilizeCashCgst ?? 0;
                    }
                    else if (cashCgst == payableCgstRS)
                    {
                        Reverse.CgstUtilizeCashCgst = Math.Round(cashCgst, MidpointRounding.AwayFromZero);
                        cashCgst = 0;
                    }
                    else
                    {
                        Reverse.CgstUtilizeCashCgst = Math.Round(cashCgst, MidpointRounding.AwayFromZero);
                        cashCgst = 0;
                    }
                }

                // The same cash-only rule applies to SGST, using the SGST tax cash pool alone.
                if (payableSgstRS > 0 && cashSgst > 0)
                {
                    if (cashSgst > payableSgstRS)
                    {
                        Reverse.SgstUtilizeCashSgst = Math.Round(payableSgstRS, MidpointRounding.AwayFromZero);
                        cashSgst -= Reverse.SgstUtilizeCashSgst ?? 0;
                    }
                    else if (cashSgst == payableSgstRS)
                    {
                        Reverse.SgstUtilizeCashSgst = Math.Round(cashSgst, MidpointRounding.AwayFromZero);
                        cashSgst = 0;
                    }
                    else
                    {
                        Reverse.SgstUtilizeCashSgst = Math.Round(cashSgst, MidpointRounding.AwayFromZero);
                        cashSgst = 0;
                    }
                }

                // The same rule applies to cess. Whatever cess cash is left after this block is
                // what the Forward cess block can use.
                if (payableCessRS > 0 && cashCess > 0)
                {
                    if (cashCess > payableCessRS)
                    {
                        Reverse.CessUtilizeCashCess = Math.Round(payableCessRS, MidpointRounding.AwayFromZero);
                        cashCess -= Reverse.CessUtilizeCashCess ?? 0;
                    }
                    else if (cashCess == payableCessRS)
                    {
                        Reverse.CessUtilizeCashCess = Math.Round(cashCess, MidpointRounding.AwayFromZero);
                        cashCess = 0;
                    }
                    else
                    {
                        Reverse.CessUtilizeCashCess = Math.Round(cashCess, MidpointRounding.AwayFromZero);
                        cashCess = 0;
                    }
                }

                // Forward tax cash covers only what ITC left unpaid, and only from the same head's
                // cash left after the Reverse row. For example, payable 200 after ITC with 150
                // cash left records 150, leaves payable 50 and takes cash to 0. With 300 cash it
                // records 200 and keeps 100 cash.
                if (payableIgst > 0 && cashIgst > 0)
                {
                    if (payableIgst > cashIgst)
                    {
                        Forward.IgstUtilizeCashIgst = Math.Round(cashIgst, MidpointRounding.AwayFromZero);
                        payableIgst -= cashIgst;
                        cashIgst = 0;
                    }
                    else if (payableIgst == cashIgst)
                    {
                        Forward.IgstUtilizeCashIgst = Math.Round(payableIgst, MidpointRounding.AwayFromZero);
                        payableIgst = 0;
                        cashIgst = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeCashIgst = Math.Round(payableIgst, MidpointRounding.AwayFromZero);
                        cashIgst -= payableIgst;
                        payableIgst = 0;
                    }
                }

                // Remaining CGST payable is paid from CGST cash left after the Reverse row.
                if (payableCgst > 0 && cashCgst > 0)
                {
                    if (payableCgst > cashCgst)
                    {
                        Forward.CgstUtilizeCashCgst = Math.Round(cashCgst, MidpointRounding.AwayFromZero);
                        payableCgst -= cashCgst;
                        cashCgst = 0;
                    }
                    else if (payableCgst == cashCgst)
                    {
                        Forward.CgstUtilizeCashCgst = Math.Round(payableCgst, MidpointRounding.AwayFromZero);
                        payableCgst = 0;
                        cashCgst = 0;
                    }
                    else
                    {
                        Forward.CgstUtilizeCashCgst = Math.Round(payableCgst, MidpointRounding.AwayFromZero);
                        cashCgst -= payableCgst;
                        payableCgst = 0;
                    }
                }

                // Remaining SGST payable is paid from SGST cash left after the Reverse row.
                if (payableSgst > 0 && cashSgst > 0)
                {
                    if (payableSgst > cashSgst)
                    {
                        Forward.SgstUtilizeCashSgst = Math.Round(cashSgst, MidpointRounding.AwayFromZero);
                        payableSgst -= cashSgst;
                        cashSgst = 0;
                    }
                    else if (payableSgst == cashSgst)
                    {
                        Forward.SgstUtilizeCashSgst = Math.Round(payableSgst, MidpointRounding.AwayFromZero);
                        payableSgst = 0;
                        cashSgst = 0;
                    }
                    else
                    {
                        Forward.SgstUtilizeCashSgst = Math.Round(payableSgst, MidpointRounding.AwayFromZero);
                        cashSgst -= payableSgst;
                        payableSgst = 0;
                    }
                }

                // Remaining cess payable is paid from cess cash left after the Reverse row. This
                // is the last use of any tax cash pool.
                if (payableCess > 0 && cashCess > 0)
                {
                    if (payableCess > cashCess)
                    {
                        Forward.CessUtilizeCashCess = Math.Round(cashCess, MidpointRounding.AwayFromZero);
                        payableCess -= cashCess;
                        cashCess = 0;
                    }
                    else if (payableCess == cashCess)
                    {
                        Forward.CessUtilizeCashCess = Math.Round(payableCess, MidpointRounding.AwayFromZero);
                        payableCess = 0;
                        cashCess = 0;
                    }
                    else
                    {
                        Forward.CessUtilizeCashCess = Math.Round(payableCess, MidpointRounding.AwayFromZero);
                        cashCess -= payableCess;
                        payableCess = 0;
                    }
                }

                // Interest is paid only from the interest cash pool of the same head, and the
                // Reverse row again goes first. For example, interest cash 100 against Reverse
                // interest 30 records 30 and leaves 70 for the Forward interest block.
                if (cashIGSTInterest > 0 && payableIGSTInterestRS > 0)
                {
                    if (cashIGSTInterest > payableIGSTInterestRS)
                    {
                        Reverse.IgstUtilizeCashInterest = Math.Round(payableIGSTInterestRS, MidpointRounding.AwayFromZero);
                        cashIGSTInterest -= Reverse.IgstUtilizeCashInterest ?? 0;
                    }
                    else if (cashIGSTInterest == payableIGSTInterestRS)
                    {
                        Reverse.IgstUtilizeCashInterest = Math.Round(cashIGSTInterest, MidpointRounding.AwayFromZero);
                        cashIGSTInterest = 0;
                    }
                    else
                    {
                        Reverse.IgstUtilizeCashInterest = Math.Round(cashIGSTInterest, MidpointRounding.AwayFromZero);
                        cashIGSTInterest = 0;
                    }
                }

                // This is the same Reverse-first interest rule for CGST, using the CGST interest
                // pool alone.
                if (payableCGSTInterestRS > 0 && cashCGSTInterest > 0)
                {
                    if (cashCGSTInterest > payableCGSTInterestRS)
                    {
                        Reverse.CgstUtilizeCashInterest = Math.Round(payableCGSTInterestRS, MidpointRounding.AwayFromZero);
                        cashCGSTInterest -= Reverse.CgstUtilizeCashInterest ?? 0;
                    }
                    else if (cashCGSTInterest == payableCGSTInterestRS)
                    {
                        Reverse.CgstUtilizeCashInterest = Math.Round(cashCGSTInterest, MidpointRounding.AwayFromZero);
                        cashCGSTInterest = 0;
                    }
                    else
                    {
                        Reverse.CgstUtilizeCashInterest = Math.Round(cashCGSTInterest, MidpointRounding.AwayFromZero);
                        cashCGSTInterest = 0;
                    }
                }

                // This is the same Reverse-first interest rule for SGST, using the SGST interest
                // pool alone.
                if (payableSGSTInterestRS > 0 && cashSGSTInterest > 0)
                {
                    if (cashSGSTInterest > payableSGSTInterestRS)
                    {
                        Reverse.SgstUtilizeCashInterest = Math.Round(payableSGSTInterestRS, MidpointRounding.AwayFromZero);
                        cashSGSTInterest -= Reverse.SgstUtilizeCashInterest ?? 0;
                    }
                    else if (cashSGSTInterest == payableSGSTInterestRS)
                    {
                        Reverse.SgstUtilizeCashInterest = Math.Round(cashSGSTInterest, MidpointRounding.AwayFromZero);
                        cashSGSTInterest = 0;
                    }
                    else
                    {
                        Reverse.SgstUtilizeCashInterest = Math.Round(cashSGSTInterest, MidpointRounding.AwayFromZero);
                        cashSGSTInterest = 0;
                    }
                }

                // This is the same Reverse-first interest rule for cess, using the cess interest
                // pool alone.
                if (payableCESSInterestRS > 0 && cashCESSInterest > 0)
                {
                    if (cashCESSInterest > payableCESSInterestRS)
                    {
                        Reverse.CessUtilizeCashInterest = Math.Round(payableCESSInterestRS, MidpointRounding.AwayFromZero);
                        cashCESSInterest -= Reverse.CessUtilizeCashInterest ?? 0;
                    }
                    else if (cashCESSInterest == payableCESSInterestRS)
                    {
                        Reverse.CessUtilizeCashInterest = Math.Round(cashCESSInterest, MidpointRounding.AwayFromZero);
                        cashCESSInterest = 0;
                    }
                    else
                    {
                        Reverse.CessUtilizeCashInterest = Math.Round(cashCESSInterest, MidpointRounding.AwayFromZero);
                        cashCESSInterest = 0;
                    }
                }

                // Forward interest gets only what the Reverse row left in each interest pool. When
                // the pool exceeds the payable, it is reduced by the unrounded payable, and no
                // later block reads that remainder.
                if (cashIGSTInterest > 0 && payableIGSTInterest > 0)
                {
                    if (cashIGSTInterest > payableIGSTInterest)
                    {
                        Forward.IgstUtilizeCashInterest = Math.Round(payableIGSTInterest, MidpointRounding.AwayFromZero);
                        cashIGSTInterest -= payableIGSTInterest;
                    }
                    else if (cashIGSTInterest == payableIGSTInterest)
                    {
                        Forward.IgstUtilizeCashInterest = Math.Round(cashIGSTInterest, MidpointRounding.AwayFromZero);
                        cashIGSTInterest = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeCashInterest = Math.Round(cashIGSTInterest, MidpointRounding.AwayFromZero);
                        cashIGSTInterest = 0;
                    }
                }

                // Forward CGST interest is paid from whatever CGST interest cash the Reverse row
                // left.
                if (payableCGSTInterest > 0 && cashCGSTInterest > 0)
                {
                    if (cashCGSTInterest > payableCGSTInterest)
                    {
                        Forward.CgstUtilizeCashInterest = Math.Round(payableCGSTInterest, MidpointRounding.AwayFromZero);
                        cashCGSTInterest -= payableCGSTInterest;
                    }
                    else if (cashCGSTInterest == payableCGSTInterest)
                    {
                        Forward.CgstUtilizeCashInterest = Math.Round(cashCGSTInterest, MidpointRounding.AwayFromZero);
                        cashCGSTInterest = 0;
                    }
                    else
                    {
                        Forward.CgstUtilizeCashInterest = Math.Round(cashCGSTInterest, MidpointRounding.AwayFromZero);
                        cashCGSTInterest = 0;
                    }
                }

                // Forward SGST interest is paid from whatever SGST interest cash the Reverse row
                // left.
                if (payableSGSTInterest > 0 && cashSGSTInterest > 0)
                {
                    if (cashSGSTInterest > payableSGSTInterest)
                    {
                        Forward.SgstUtilizeCashInterest = Math.Round(payableSGSTInterest, MidpointRounding.AwayFromZero);
                        cashSGSTInterest -= payableSGSTInterest;
                    }
                    else if (cashSGSTInterest == payableSGSTInterest)
                    {
                        Forward.SgstUtilizeCashInterest = Math.Round(cashSGSTInterest, MidpointRounding.AwayFromZero);
                        cashSGSTInterest = 0;
                    }
                    else
                    {
                        Forward.SgstUtilizeCashInterest = Math.Round(cashSGSTInterest, MidpointRounding.AwayFromZero);
                        cashSGSTInterest = 0;
                    }
                }

                // Forward cess interest is paid from whatever cess interest cash the Reverse row
                // left.
                if (payableCESSInterest > 0 && cashCESSInterest > 0)
                {
                    if (cashCESSInterest > payableCESSInterest)
                    {
                        Forward.CessUtilizeCashInterest = Math.Round(payableCESSInterest, MidpointRounding.AwayFromZero);
                        cashCESSInterest -= payableCESSInterest;
                    }
                    else if (cashCESSInterest == payableCESSInterest)
                    {
                        Forward.CessUtilizeCashInterest = Math.Round(cashCESSInterest, MidpointRounding.AwayFromZero);
                        cashCESSInterest = 0;
                    }
                    else
                    {
                        Forward.CessUtilizeCashInterest = Math.Round(cashCESSInterest, MidpointRounding.AwayFromZero);
                        cashCESSInterest = 0;
                    }
                }

                // Fees are paid only from the fee cash pool of the same head, and again the
                // Reverse row takes its share before the Forward row.
                if (cashIGSTFee > 0 && payableIGSTFeeRS > 0)
                {
                    if (cashIGSTFee > payableIGSTFeeRS)
                    {
                        Reverse.IgstUtilizeCashFee = Math.Round(payableIGSTFeeRS, MidpointRounding.AwayFromZero);
                        cashIGSTFee -= Reverse.IgstUtilizeCashFee ?? 0;
                    }
                    else if (cashIGSTInterest == payableIGSTFeeRS)
                    {
                        Reverse.IgstUtilizeCashFee = Math.Round(cashIGSTFee, MidpointRounding.AwayFromZero);
                        cashIGSTFee = 0;
                    }
                    else
                    {
                        Reverse.IgstUtilizeCashFee = Math.Round(cashIGSTFee, MidpointRounding.AwayFromZero);
                        cashIGSTFee = 0;
                    }
                }

                // This is the same Reverse-first fee rule for CGST, using the CGST fee pool alone.
                if (payableCGSTFeeRS > 0 && cashCGSTFee > 0)
                {
                    if (cashCGSTFee > payableCGSTFeeRS)
                    {
                        Reverse.CgstUtilizeCashFee = Math.Round(payableCGSTFeeRS, MidpointRounding.AwayFromZero);
                        cashCGSTFee -= Reverse.CgstUtilizeCashFee ?? 0;
                    }
                    else if (cashCGSTFee == payableCGSTFeeRS)
                    {
                        Reverse.CgstUtilizeCashFee = Math.Round(cashCGSTFee, MidpointRounding.AwayFromZero);
                        cashCGSTFee = 0;
                    }
                    else
                    {
                        Reverse.CgstUtilizeCashFee = Math.Round(cashCGSTFee, MidpointRounding.AwayFromZero);
                        cashCGSTFee = 0;
                    }
                }

                // This is the same Reverse-first fee rule for SGST, using the SGST fee pool alone.
                if (payableSGSTFeeRS > 0 && cashSGSTFee > 0)
                {
                    if (cashSGSTFee > payableSGSTFeeRS)
                    {
                        Reverse.SgstUtilizeCashFee = Math.Round(payableSGSTFeeRS, MidpointRounding.AwayFromZero);
                        cashSGSTFee -= Reverse.SgstUtilizeCashFee ?? 0;
                    }
                    else if (cashSGSTFee == payableSGSTFeeRS)
                    {
                        Reverse.SgstUtilizeCashFee = Math.Round(cashSGSTFee, MidpointRounding.AwayFromZero);
                        cashSGSTFee = 0;
                    }
                    else
                    {
                        Reverse.SgstUtilizeCashFee = Math.Round(cashSGSTFee, MidpointRounding.AwayFromZero);
                        cashSGSTFee = 0;
                    }
                }

                // This is the same Reverse-first fee rule for cess, using the cess fee pool alone.
                if (payableCESSFeeRS > 0 && cashCESSFee > 0)
                {
                    if (cashCESSFee > payableCESSFeeRS)
                    {
                        Reverse.CessUtilizeCashFee = Math.Round(payableCESSFeeRS, MidpointRounding.AwayFromZero);
                        cashCESSFee -= Reverse.CessUtilizeCashFee ?? 0;
                    }
                    else if (cashCESSFee == payableCESSFeeRS)
                    {
                        Reverse.CessUtilizeCashFee = Math.Round(cashCESSFee, MidpointRounding.AwayFromZero);
                        cashCESSFee = 0;
                    }
                    else
                    {
                        Reverse.CessUtilizeCashFee = Math.Round(cashCESSFee, MidpointRounding.AwayFromZero);
                        cashCESSFee = 0;
                    }
                }

                // Forward fees get only what the Reverse row left in each fee pool, and these are
                // the last set-off blocks in the sequence.
                if (cashIGSTFee > 0 && payableIGSTFee > 0)
                {
                    if (cashIGSTFee > payableIGSTFee)
                    {
                        Forward.IgstUtilizeCashFee = Math.Round(payableIGSTFee, MidpointRounding.AwayFromZero);
                        cashIGSTFee -= payableIGSTFee;
                    }
                    else if (cashIGSTInterest == payableIGSTFee)
                    {
                        Forward.IgstUtilizeCashFee = Math.Round(cashIGSTFee, MidpointRounding.AwayFromZero);
                        cashIGSTFee = 0;
                    }
                    else
                    {
                        Forward.IgstUtilizeCashFee = Math.Round(cashIGSTFee, MidpointRounding.AwayFromZero);
                        cashIGSTFee = 0;
                    }
                }

                // Forward CGST fee is paid from whatever CGST fee cash remains.
                if (payableCGSTFee > 0 && cashCGSTFee > 0)
                {
                    if (cashCGSTFee > payableCGSTFee)
                    {
                        Forward.CgstUtilizeCashFee = Math.Round(payableCGSTFee, MidpointRounding.AwayFromZero);
                        cashCGSTFee -= payableCGSTFee;
                    }
                    else if (cashCGSTFee == payableCGSTFee)
                    {
                        Forward.CgstUtilizeCashFee = Math.Round(cashCGSTFee, MidpointRounding.AwayFromZero);
                        cashCGSTFee = 0;
                    }
                    else
                    {
                        Forward.CgstUtilizeCashFee = Math.Round(cashCGSTFee, MidpointRounding.AwayFromZero);
                        cashCGSTFee = 0;
                    }
                }

                // Forward SGST fee is paid from whatever SGST fee cash remains.
                if (payableSGSTFee > 0 && cashSGSTFee > 0)
                {
                    if (cashSGSTFee > payableSGSTFee)
                    {
                        Forward.SgstUtilizeCashFee = Math.Round(payableSGSTFee, MidpointRounding.AwayFromZero);
                        cashSGSTFee -= payableSGSTFee;
                    }
                    else if (cashSGSTFee == payableSGSTFee)
                    {
                        Forward.SgstUtilizeCashFee = Math.Round(cashSGSTFee, MidpointRounding.AwayFromZero);
                        cashSGSTFee = 0;
                    }
                    else
                    {
                        Forward.SgstUtilizeCashFee = Math.Round(cashSGSTFee, MidpointRounding.AwayFromZero);
                        cashSGSTFee = 0;
                    }
                }

                // Forward cess fee is paid from whatever cess fee cash remains.
                if (payableCESSFee > 0 && cashCESSFee > 0)
                {
                    if (cashCESSFee > payableCESSFee)
                    {
                        Forward.CessUtilizeCashFee = Math.Round(payableCESSFee, MidpointRounding.AwayFromZero);
                        cashCESSFee -= payableCESSFee;
                    }
                    else if (cashCESSFee == payableCESSFee)
                    {
                        Forward.CessUtilizeCashFee = Math.Round(cashCESSFee, MidpointRounding.AwayFromZero);
                        cashCESSFee = 0;
                    }
                    else
                    {
                        Forward.CessUtilizeCashFee = Math.Round(cashCESSFee, MidpointRounding.AwayFromZero);
                        cashCESSFee = 0;
                    }
                }
                // This is called only after every utilize field on both rows has been written, and
                // it is skipped if any step above throws.
                GetBalancePayable();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets no sign that the
                // set-off was partial or did not run.
                Logger.Error(ex);
            }
        }
    }
}
