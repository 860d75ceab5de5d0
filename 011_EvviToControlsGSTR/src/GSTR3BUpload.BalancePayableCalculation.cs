/*
 * Works out the GSTR-3B balances that remain payable once liabilities have been offset, and shows
 * them on this control. It reads rows from DataSource.OffsetLiability and picks them by how their
 * Description starts. It fills the ITC utilised, set-off and remaining-balance totals on
 * EstimateTaxCalculation. It also writes each tax head's outstanding balance back onto the chosen
 * rows and into the matching text boxes. All of the work runs in one method, and any exception is
 * logged and swallowed. Fields set before a failure keep their new values, and later ones stay as
 * they were.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.Licensing;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR3B;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Takes up to three liability rows: the first and last "other than reverse charge" rows
        /// and the first "reverse charge" row. The last row supplies the "utilized in return" ITC
        /// totals. The first supplies the set-off totals, the balances after set-off and the
        /// non-reverse-charge balances. The reverse-charge row supplies only its own TotalRev*
        /// fields and text boxes. Each block is skipped when its row is missing, which leaves the
        /// earlier values of those fields and boxes untouched.
        /// </summary>
        private void GetBalancePayable()
        {
            try
            {
                // The match is case-insensitive because Description is upper-cased first. A null
                // row or a null Description becomes an empty string, so it never matches and never
                // throws here. If OffsetLiability itself is null, Where throws and the catch below
                // logs it.
                var _InterestLateLiabilityForward = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).FirstOrDefault();
                // When only one row matches, this and the row above are the same object, so the
                // utilized-in-return totals and the set-off totals come out equal.
                var _InterestLateLiabilityLast = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("OTHER THAN REVERSE CHARGE")).LastOrDefault();

                // Rows starting "OTHER THAN REVERSE CHARGE" never match this prefix, because
                // StartsWith checks from the first character. So the two groups cannot overlap.
                var _InterestLateLiabilityRevCharge = DataSource.OffsetLiability.Where(x => (x?.Description?.ToUpper() ?? "").StartsWith("REVERSE CHARGE")).FirstOrDefault();

                if (_InterestLateLiabilityLast != null)
                {
                    // The IGST credit total sums the IGST credit used against the IGST, CGST and
                    // SGST liabilities. For example, 100 + 40 + 60 gives 200. Each missing amount
                    // counts as 0.
                    EstimateTaxCalculation.TotalItcIgstUtilizedInReturn = (_InterestLateLiabilityLast?.IgstUtilizeItcIgst ?? 0) + (_InterestLateLiabilityLast?.CgstUtilizeItcIgst ?? 0) + (_InterestLateLiabilityLast?.SgstUtilizeItcIgst ?? 0);
                    // Every rounding in this method is to 2 decimals with midpoints away from
                    // zero. For example, 2.125 becomes 2.13 and -2.125 becomes -2.13.
                    EstimateTaxCalculation.TotalItcIgstUtilizedInReturn = Math.Round(EstimateTaxCalculation.TotalItcIgstUtilizedInReturn, 2, MidpointRounding.AwayFromZero);
                    // CGST credit is summed only from its use against the IGST and CGST
                    // liabilities. The SGST credit total below likewise covers only IGST and SGST.
                    EstimateTaxCalculation.TotalItcCgstUtilizedInReturn = (_InterestLateLiabilityLast?.IgstUtilizeItcCgst ?? 0) + (_InterestLateLiabilityLast?.CgstUtilizeItcCgst ?? 0);
                    EstimateTaxCalculation.TotalItcCgstUtilizedInReturn = Math.Round(EstimateTaxCalculation.TotalItcCgstUtilizedInReturn, 2, MidpointRounding.AwayFromZero);
                    EstimateTaxCalculation.TotalItcSgstUtilizedInReturn = (_InterestLateLiabilityLast?.IgstUtilizeItcSgst ?? 0) + (_InterestLateLiabilityLast?.SgstUtilizeItcSgst ?? 0);
                    EstimateTaxCalculation.TotalItcSgstUtilizedInReturn = Math.Round(EstimateTaxCalculation.TotalItcSgstUtilizedInReturn, 2, MidpointRounding.AwayFromZero);

                    // Cess credit is counted only against the cess liability.
                    EstimateTaxCalculation.TotalItcCessUtilizedInReturn = (_InterestLateLiabilityLast?.CessUtilizeItcCess ?? 0);
                    EstimateTaxCalculation.TotalItcCessUtilizedInReturn = Math.Round(EstimateTaxCalculation.TotalItcCessUtilizedInReturn, 2, MidpointRounding.AwayFromZero);
                }

                // Everything from here to the reverse-charge block depends on the first matching
                // row. If it is null, the set-off totals, the balances after set-off and all the
                // non-reverse-charge text boxes keep whatever they showed before.
                if (_InterestLateLiabilityForward != null)
                {
                    // These are the same sums as the utilized-in-return totals above, but taken
                    // from the first row instead of the last.
                    EstimateTaxCalculation.TotalItcIgstSetOff = (_InterestLateLiabilityForward?.IgstUtilizeItcIgst ?? 0) + (_InterestLateLiabilityForward?.CgstUtilizeItcIgst ?? 0) + (_InterestLateLiabilityForward?.SgstUtilizeItcIgst ?? 0);
                    EstimateTaxCalculation.TotalItcIgstSetOff = Math.Round(EstimateTaxCalculation.TotalItcIgstSetOff, 2, MidpointRounding.AwayFromZero);
                    EstimateTaxCalculation.TotalItcCgstSetOff = (_InterestLateLiabilityForward?.IgstUtilizeItcCgst ?? 0) + (_InterestLateLiabilityForward?.CgstUtilizeItcCgst ?? 0);
                    EstimateTaxCalculation.TotalItcCgstSetOff = Math.Round(EstimateTaxCalculation.TotalItcCgstSetOff, 2, MidpointRounding.AwayFromZero);
                    EstimateTaxCalculation.TotalItcSgstSetOff = (_InterestLateLiabilityForward?.IgstUtilizeItcSgst ?? 0) + (_InterestLateLiabilityForward?.SgstUtilizeItcSgst ?? 0);
                    EstimateTaxCalculation.TotalItcSgstSetOff = Math.Round(EstimateTaxCalculation.TotalItcSgstSetOff, 2, MidpointRounding.AwayFromZero);

                    EstimateTaxCalculation.TotalItcCessSetOff = (_InterestLateLiabilityForward?.CessUtilizeItcCess ?? 0);
                    EstimateTaxCalculation.TotalItcCessSetOff = Math.Round(EstimateTaxCalculation.TotalItcCessSetOff, 2, MidpointRounding.AwayFromZero);

                    // The remaining credit is the opening ITC balance (null counts as 0) minus the
                    // set-off just computed, for example 500 - 200 = 300. The result is not
                    // clamped, so a set-off larger than the balance gives a negative figure.
                    EstimateTaxCalculation.TotalItcIgstBalanceAfterSetOff = (EstimateTaxCalculation.ITCIGSTBalance ?? 0) - (EstimateTaxCalculation.TotalItcIgstSetOff);
                    EstimateTaxCalculation.TotalItcIgstBalanceAfterSetOff = Math.Round(EstimateTaxCalculation.TotalItcIgstBalanceAfterSetOff, 2, MidpointRounding.AwayFromZero);
                    EstimateTaxCalculation.TotalItcCgstBalanceAfterSetOff = (EstimateTaxCalculation.ITCCGSTBalance ?? 0) - (EstimateTaxCalculation.TotalItcCgstSetOff);
                    EstimateTaxCalculation.TotalItcCgstBalanceAfterSetOff = Math.Round(EstimateTaxCalculation.TotalItcCgstBalanceAfterSetOff, 2, MidpointRounding.AwayFromZero);
                    EstimateTaxCalculation.TotalItcSgstBalanceAfterSetOff = (EstimateTaxCalculation.ITCSGSTBalance ?? 0) - (EstimateTaxCalculation.TotalItcSgstSetOff);
                    EstimateTaxCalculation.TotalItcSgstBalanceAfterSetOff = Math.Round(EstimateTaxCalculation.TotalItcSgstBalanceAfterSetOff, 2, MidpointRounding.AwayFromZero);

                    EstimateTaxCalculation.TotalItcCessBalanceAfterSetOff = (EstimateTaxCalculation.ITCCessBalance ?? 0) - (EstimateTaxCalculation.TotalItcCessSetOff);
                    EstimateTaxCalculation.TotalItcCessBalanceAfterSetOff = Math.Round(EstimateTaxCalculation.TotalItcCessBalanceAfterSetOff, 2, MidpointRounding.AwayFromZero);

                    // With no filing period, the code goes straight to the Payable-based formulas
                    // in the else branch further down.
                    if (!string.IsNullOrEmpty(FilingPeriod))
                    {
                        // FilingPeriod is read as a two-digit month followed by a four-digit year.
                        // Month 9 or later of 2024, or any later year, uses the NetPayable
                        // amounts; earlier periods use Payable. For example, "082024" is month 8
                        // of 2024 and uses Payable, while "012025" has year 2025, which is greater
                        // than 2024, and uses NetPayable. A value shorter than six characters or
                        // not numeric throws, and the catch logs it after the set-off totals have
                        // already been stored.
                        if ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || (Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                        {
                            // The IGST balance is the net payable minus the cash paid and minus
                            // the IGST, CGST and SGST credit applied to it. For example, 1000 -
                            // 300 - 200 - 100 - 50 = 350. The unrounded value is stored on the
                            // row.
                            _InterestLateLiabilityForward.TotalIGST = ((_InterestLateLiabilityForward?.IgstNetPayable ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcSgst ?? 0));
                            // Rounding here affects only the displayed text. "N2" uses the current
                            // culture's separators, so 1234.5 shows as "1,234.50" under an English
                            // culture. A negative balance is shown as negative.
                            txtTotalBalIGST.Text = Math.Round(_InterestLateLiabilityForward.TotalIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            // Only cash, CGST credit and IGST credit reduce the CGST balance. The
                            // SGST formula below mirrors this with SGST and IGST credit.
                            _InterestLateLiabilityForward.TotalCGST = ((_InterestLateLiabilityForward?.CgstNetPayable ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcIgst ?? 0));
                            txtTotalBalCGST.Text = Math.Round(_InterestLateLiabilityForward.TotalCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityForward.TotalSGST = ((_InterestLateLiabilityForward?.SgstNetPayable ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcIgst ?? 0));
                            txtTotalBalSGST.Text = Math.Round(_InterestLateLiabilityForward.TotalSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            // The cess balance is reduced only by cash and by cess credit.
                            _InterestLateLiabilityForward.TotalCess = ((_InterestLateLiabilityForward?.CessNetPayable ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeItcCess ?? 0));
                            txtTotalBalCess.Text = Math.Round(_InterestLateLiabilityForward.TotalCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        }
                        else
                        {
                            // This is the formula for periods before the cutover: identical to the
                            // branch above except that it starts from IgstPayable and its siblings
                            // instead of the NetPayable fields.
                            _InterestLateLiabilityForward.TotalIGST = ((_InterestLateLiabilityForward?.IgstPayable ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcSgst ?? 0));
                            txtTotalBalIGST.Text = Math.Round(_InterestLateLiabilityForward.TotalIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityForward.TotalCGST = ((_InterestLateLiabilityForward?.CgstPayable ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcIgst ?? 0));
                            txtTotalBalCGST.Text = Math.Round(_InterestLateLiabilityForward.TotalCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityForward.TotalSGST = ((_InterestLateLiabilityForward?.SgstPayable ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcIgst ?? 0));
                            txtTotalBalSGST.Text = Math.Round(_InterestLateLiabilityForward.TotalSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityForward.TotalCess = ((_InterestLateLiabilityForward?.CessPayable ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeItcCess ?? 0));
                            txtTotalBalCess.Text = Math.Round(_InterestLateLiabilityForward.TotalCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        }
                    }
                    else
                    {
                        // An empty FilingPeriod is handled exactly like a pre-cutover period,
                        // starting from the Payable amounts.
                        _InterestLateLiabilityForward.TotalIGST = ((_InterestLateLiabilityForward?.IgstPayable ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeItcSgst ?? 0));
                        txtTotalBalIGST.Text = Math.Round(_InterestLateLiabilityForward.TotalIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityForward.TotalCGST = ((_InterestLateLiabilityForward?.CgstPayable ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeItcIgst ?? 0));
                        txtTotalBalCGST.Text = Math.Round(_InterestLateLiabilityForward.TotalCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityForward.TotalSGST = ((_InterestLateLiabilityForward?.SgstPayable ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeItcIgst ?? 0));
                        txtTotalBalSGST.Text = Math.Round(_InterestLateLiabilityForward.TotalSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityForward.TotalCess = ((_InterestLateLiabilityForward?.CessPayable ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeItcCess ?? 0));
                        txtTotalBalCess.Text = Math.Round(_InterestLateLiabilityForward.TotalCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }
                    // Interest is reduced only by cash. Each head's payable interest minus its
                    // cash-paid interest is summed over IGST, CGST, SGST and cess. For example,
                    // (10-4) + (5-5) + (5-0) + (0-0) = 11. This runs whatever the filing period.
                    _InterestLateLiabilityForward.TotalInterest = ((_InterestLateLiabilityForward?.IgstPayableInterest ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeCashInterest ?? 0) + ((_InterestLateLiabilityForward?.CgstPayableInterest ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeCashInterest ?? 0)) + ((_InterestLateLiabilityForward?.SgstPayableInterest ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeCashInterest ?? 0)) + ((_InterestLateLiabilityForward?.CessPayableInterest ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeCashInterest ?? 0)));
                    txtTotalBalInterest.Text = Math.Round(_InterestLateLiabilityForward.TotalInterest ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    // Late fees follow the interest pattern: payable fee minus cash fee per head,
                    // summed over the four heads.
                    _InterestLateLiabilityForward.TotalLateFees = ((_InterestLateLiabilityForward?.IgstPayableFee ?? 0) - (_InterestLateLiabilityForward?.IgstUtilizeCashFee ?? 0) + ((_InterestLateLiabilityForward?.CgstPayableFee ?? 0) - (_InterestLateLiabilityForward?.CgstUtilizeCashFee ?? 0)) + ((_InterestLateLiabilityForward?.SgstPayableFee ?? 0) - (_InterestLateLiabilityForward?.SgstUtilizeCashFee ?? 0)) + ((_InterestLateLiabilityForward?.CessPayableFee ?? 0) - (_InterestLateLiabilityForward?.CessUtilizeCashFee ?? 0)));
                    txtTotalBalLateFees.Text = Math.Round(_InterestLateLiabilityForward.TotalLateFees ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                }
                // The reverse-charge row writes only its own TotalRev* fields and the
                // txtTotalBalRev* boxes. It does not change any EstimateTaxCalculation total. It
                // runs even when no non-reverse-charge row exists.
                if (_InterestLateLiabilityRevCharge != null)
                {
                    if (!string.IsNullOrEmpty(FilingPeriod))
                    {
                        // This is the same month/year cutover test as for the forward row, with
                        // the same parsing and exception behaviour.
                        if ((Convert.ToInt32(FilingPeriod.Substring(0, 2)) >= 9 && Convert.ToInt32(FilingPeriod.Substring(2, 4)) == 2024) || (Convert.ToInt32(FilingPeriod.Substring(2, 4)) > 2024))
                        {
                            // This uses the same arithmetic as the forward row's NetPayable
                            // branch, applied to the reverse-charge amounts. For example, 500 -
                            // 500 - 0 - 0 - 0 gives a displayed "0.00".
                            _InterestLateLiabilityRevCharge.TotalRevIGST = ((_InterestLateLiabilityRevCharge?.IgstNetPayable ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcSgst ?? 0));
                            txtTotalBalRevIGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevCGST = ((_InterestLateLiabilityRevCharge?.CgstNetPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcIgst ?? 0));
                            txtTotalBalRevCGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevSGST = ((_InterestLateLiabilityRevCharge?.SgstNetPayable ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcIgst ?? 0));
                            txtTotalBalRevSGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevCess = ((_InterestLateLiabilityRevCharge?.CessNetPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeItcCess ?? 0));
                            txtTotalBalRevCess.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        }
                        else
                        {
                            // Pre-cutover reverse-charge balances start from the Payable amounts
                            // instead of NetPayable.
                            _InterestLateLiabilityRevCharge.TotalRevIGST = ((_InterestLateLiabilityRevCharge?.IgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcSgst ?? 0));
                            txtTotalBalRevIGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevCGST = ((_InterestLateLiabilityRevCharge?.CgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcIgst ?? 0));
                            txtTotalBalRevCGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevSGST = ((_InterestLateLiabilityRevCharge?.SgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcIgst ?? 0));
                            txtTotalBalRevSGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                            _InterestLateLiabilityRevCharge.TotalRevCess = ((_InterestLateLiabilityRevCharge?.CessPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeItcCess ?? 0));
                            txtTotalBalRevCess.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        }
                    }
                    else
                    {
                        // With no filing period, the reverse-charge balances also fall back to the
                        // Payable amounts.
                        _InterestLateLiabilityRevCharge.TotalRevIGST = ((_InterestLateLiabilityRevCharge?.IgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeCashIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcIgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeItcSgst ?? 0));
                        txtTotalBalRevIGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevIGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityRevCharge.TotalRevCGST = ((_InterestLateLiabilityRevCharge?.CgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeCashCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcCgst ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeItcIgst ?? 0));
                        txtTotalBalRevCGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityRevCharge.TotalRevSGST = ((_InterestLateLiabilityRevCharge?.SgstPayable ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeCashSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcSgst ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeItcIgst ?? 0));
                        txtTotalBalRevSGST.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevSGST ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                        _InterestLateLiabilityRevCharge.TotalRevCess = ((_InterestLateLiabilityRevCharge?.CessPayable ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeCashCess ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeItcCess ?? 0));
                        txtTotalBalRevCess.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevCess ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    }

                    // Reverse-charge interest and late fees are computed like the forward row's:
                    // per-head payable minus cash, summed over the four heads.
                    _InterestLateLiabilityRevCharge.TotalRevInterest = ((_InterestLateLiabilityRevCharge?.IgstPayableInterest ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeCashInterest ?? 0) + ((_InterestLateLiabilityRevCharge?.CgstPayableInterest ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeCashInterest ?? 0)) + ((_InterestLateLiabilityRevCharge?.SgstPayableInterest ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeCashInterest ?? 0)) + ((_InterestLateLiabilityRevCharge?.CessPayableInterest ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeCashInterest ?? 0)));
                    txtTotalBalRevInterest.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevInterest ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                    _InterestLateLiabilityRevCharge.TotalRevLateFees = ((_InterestLateLiabilityRevCharge?.IgstPayableFee ?? 0) - (_InterestLateLiabilityRevCharge?.IgstUtilizeCashFee ?? 0) + ((_InterestLateLiabilityRevCharge?.CgstPayableFee ?? 0) - (_InterestLateLiabilityRevCharge?.CgstUtilizeCashFee ?? 0)) + ((_InterestLateLiabilityRevCharge?.SgstPayableFee ?? 0) - (_InterestLateLiabilityRevCharge?.SgstUtilizeCashFee ?? 0)) + ((_InterestLateLiabilityRevCharge?.CessPayableFee ?? 0) - (_InterestLateLiabilityRevCharge?.CessUtilizeCashFee ?? 0)));
                    txtTotalBalRevLateFees.Text = Math.Round(_InterestLateLiabilityRevCharge.TotalRevLateFees ?? 0, 2, MidpointRounding.AwayFromZero).ToString("N2");
                }
            }
            catch (Exception ex)
            {
                // The exception stops here, so the caller is not told of the failure. Text boxes
                // and totals written before the failing line stay updated, while the rest keep
                // their previous values.
                Logger.Error(ex);
            }
        }
    }
}
