/*
 * Fills in the paid amounts of an annual return's two offset tables from the cash ledger when
 * automatic set-off is asked for. The handler copies ten cash balances, and ten payables from each
 * offset table, into locals. It then walks twenty fixed pairings, ten for reverse charge and then
 * ten regular, and each pairing matches one payable with the cash line of the same tax and kind.
 * Only the cash locals carry state from one pairing to the next, because each is drawn down as it
 * is used. The handler reads ItcCashBalDetails, OffsetDetailRevCharge and
 * OffsetDetailOtherThanRevCharge from the control and does nothing for any of them that is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.GSTR4Annual;
using static EvviTo.Core.GSTR4AnnualReturnSummary;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Auto set-off handler. Pays each reverse-charge head from the cash ledger first, then
        /// each other head from what cash is left. It only writes the *Paid properties of
        /// OffsetDetailRevCharge and OffsetDetailOtherThanRevCharge and never calls the server
        /// itself.
        /// </summary>
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            // Everything sits in one try block. A failure in any pairing stops the pairings after
            // it, but the Paid values already assigned stay as they are, because nothing rolls
            // them back.
            try
            {
                // These ten locals are the running cash balances for the whole handler. Each is
                // read once from the ledger and then reduced by every pairing that uses it: first
                // the reverse-charge one, then the regular one.
                double cashCgstBalance = 0;
                double cashSgstBalance = 0;
                double cashIgstBalance = 0;
                double cashCessBalance = 0;
                double cashCgstIntBalance = 0;
                double cashSgstIntBalance = 0;
                double cashIgstIntBalance = 0;
                double cashCessIntBalance = 0;
                double cashCgstLateBalance = 0;
                double cashSgstLateBalance = 0;
                // Each cash balance starts at zero and stays zero when the ledger details are
                // missing. Every pairing below then fails its "> 0" test and no Paid value is
                // written. Each balance is taken in whole units, rounded down, so no Paid value
                // can exceed the cash held.
                if (ItcCashBalDetails != null)
                {
                    // Flooring happens once, here. Example: a ledger value of 999.99 becomes 999,
                    // so a payable of 999.5 takes the short-cash path and is paid 999. The ledger
                    // object is only read and never reduced, so a second click with the same
                    // inputs repeats the same assignments.
                    cashCgstBalance = Math.Floor(ItcCashBalDetails?.Cash_CgstTax ?? 0);
                    cashSgstBalance = Math.Floor(ItcCashBalDetails?.Cash_SgstTax ?? 0);
                    cashIgstBalance = Math.Floor(ItcCashBalDetails?.Cash_IgstTax ?? 0);
                    cashCessBalance = Math.Floor(ItcCashBalDetails?.Cash_CessTax ?? 0);
                    // Interest cash is held apart from tax cash of the same tax. These four
                    // interest lines and the two fee lines after them feed only their own
                    // pairings.
                    cashCgstIntBalance = Math.Floor(ItcCashBalDetails?.Cash_CgstInterest ?? 0);
                    cashSgstIntBalance = Math.Floor(ItcCashBalDetails?.Cash_SgstInterest ?? 0);
                    cashIgstIntBalance = Math.Floor(ItcCashBalDetails?.Cash_IgstInterest ?? 0);
                    cashCessIntBalance = Math.Floor(ItcCashBalDetails?.Cash_CessInterest ?? 0);
                    cashCgstLateBalance = Math.Floor(ItcCashBalDetails?.Cash_CgstFee ?? 0);
                    cashSgstLateBalance = Math.Floor(ItcCashBalDetails?.Cash_SgstFee ?? 0);
                    // Cash IGST and cess fee are read here only. No IGST or cess late-fee set-off
                    // exists below, so only CGST and SGST late fees are paid.
                    var cashIgstLateBalance_API = ItcCashBalDetails?.Cash_IgstFee ?? 0;
                    var cashCessLateBalance_API = ItcCashBalDetails?.Cash_CessFee ?? 0;
                }
                // Payables are taken as stored, without flooring. Their fractions count in the
                // cash >= payable test and are removed by rounding only when a payable is paid in
                // full.
                double apiCgstBalance_Reg = 0;
                double apiScgstBalance_Reg = 0;
                double apiIgstBalance_Reg = 0;
                double apiCessBalance_Reg = 0;
                double apiCgstIntBal_Reg = 0;
                double apiScgstIntBal_Reg = 0;
                double apiIgstIntBal_Reg = 0;
                double apiCessIntBal_Reg = 0;
                double apiCgstLateBal_Reg = 0;
                double apiSgstLateBal_Reg = 0;
                // A missing regular offset object leaves all its payables at zero. Every regular
                // block is then skipped, so OffsetDetailOtherThanRevCharge is never dereferenced
                // while null.
                if (OffsetDetailOtherThanRevCharge != null)
                {
                    // The payable properties are read, never the Paid ones, so each run overwrites
                    // Paid values rather than adding to them. A null payable on a non-null object
                    // becomes zero and skips only that one head.
                    apiCgstBalance_Reg = OffsetDetailOtherThanRevCharge?.CgstBalancePayable ?? 0;
                    apiScgstBalance_Reg = OffsetDetailOtherThanRevCharge?.SgstBalancePayable ?? 0;
                    apiIgstBalance_Reg = OffsetDetailOtherThanRevCharge?.IgstBalancePayable ?? 0;
                    apiCessBalance_Reg = OffsetDetailOtherThanRevCharge?.CessBalancePayable ?? 0;
                    apiCgstIntBal_Reg = OffsetDetailOtherThanRevCharge?.CgstInterestPayable ?? 0;
                    apiScgstIntBal_Reg = OffsetDetailOtherThanRevCharge?.SgstInterestPayable ?? 0;
                    apiIgstIntBal_Reg = OffsetDetailOtherThanRevCharge?.IgstInterestPayable ?? 0;
                    apiCessIntBal_Reg = OffsetDetailOtherThanRevCharge?.CessInterestPayable ?? 0;
                    apiCgstLateBal_Reg = OffsetDetailOtherThanRevCharge?.CgstLateFeePayable ?? 0;
                    apiSgstLateBal_Reg = OffsetDetailOtherThanRevCharge?.SgstLateFeePayable ?? 0;
                }
                // These ten locals mirror the regular ones for the reverse-charge table. Each is
                // overwritten inside its own block and is not read again after it.
                double apiCgstBalance_RevChrg = 0;
                double apiScgstBalance_RevChrg = 0;
                double apiIgstBalance_RevChrg = 0;
                double apiCessBalance_RevChrg = 0;
                double apiCgstIntBal_RevChrg = 0;
                double apiScgstIntBal_RevChrg = 0;
                double apiIgstIntBal_RevChrg = 0;
                double apiCessIntBal_RevChrg = 0;
                double apiCgstLateBal_RevChrg = 0;
                double apiSgstLateBal_RevChrg = 0;

                // Same guard for reverse charge. A zero payable means the block that writes to
                // OffsetDetailRevCharge never runs, so a null object is never touched.
                if (OffsetDetailRevCharge != null)
                {
                    // A negative payable is read as it is but then fails the > 0 test, so it is
                    // left unpaid in the same way as zero.
                    apiCgstBalance_RevChrg = OffsetDetailRevCharge?.CgstBalancePayable ?? 0;
                    apiScgstBalance_RevChrg = OffsetDetailRevCharge?.SgstBalancePayable ?? 0;
                    apiIgstBalance_RevChrg = OffsetDetailRevCharge?.IgstBalancePayable ?? 0;
                    apiCessBalance_RevChrg = OffsetDetailRevCharge?.CessBalancePayable ?? 0;
                    apiCgstIntBal_RevChrg = OffsetDetailRevCharge?.CgstInterestPayable ?? 0;
                    apiScgstIntBal_RevChrg = OffsetDetailRevCharge?.SgstInterestPayable ?? 0;
                    apiIgstIntBal_RevChrg = OffsetDetailRevCharge?.IgstInterestPayable ?? 0;
                    apiCessIntBal_RevChrg = OffsetDetailRevCharge?.CessInterestPayable ?? 0;
                    apiCgstLateBal_RevChrg = OffsetDetailRevCharge?.CgstLateFeePayable ?? 0;
                    apiSgstLateBal_RevChrg = OffsetDetailRevCharge?.SgstLateFeePayable ?? 0;
                }

                // Reverse-charge heads run before the regular ones. They share the same running
                // cash variables, so whatever a reverse-charge head uses is gone before the
                // matching regular head is tried. Moving the regular blocks above these would
                // change who gets paid when cash is short.
                if (cashCgstBalance > 0 && apiCgstBalance_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashCgstBalance >= apiCgstBalance_RevChrg)
                    {
                        // For a full payment the payable is rounded half away from zero. Example:
                        // payable 300.5 with cash 301 gives paid 301 and cash 0, and payable 300.4
                        // with cash 301 gives paid 300 and cash 1. Cash is a whole number not
                        // below the payable, so the rounded value cannot pass it.
                        OffsetDetailRevCharge.CgstPaid = Math.Round(apiCgstBalance_RevChrg, MidpointRounding.AwayFromZero);
                        // Cash drops by the rounded paid amount, so it stays a whole number when
                        // the regular CGST block reads it.
                        cashCgstBalance = cashCgstBalance - (double)OffsetDetailRevCharge.CgstPaid;
                        // This stores paid minus payable, which is the rounding difference (0.5 or
                        // -0.4 in the examples above), not an amount still owed. No later step
                        // reads it.
                        apiCgstBalance_RevChrg = (double)(OffsetDetailRevCharge.CgstPaid - apiCgstBalance_RevChrg);
                    }
                    else
                    {
                        // When cash is short, all of it is paid. Example: payable 500, cash 120
                        // (a balance of 120.5) gives paid 120 and 380 still owed.
                        OffsetDetailRevCharge.CgstPaid = Math.Round(cashCgstBalance, MidpointRounding.AwayFromZero);
                        // Here the local does hold the amount still owed, but only in the local.
                        // No property records the shortfall.
                        apiCgstBalance_RevChrg = (double)(apiCgstBalance_RevChrg - OffsetDetailRevCharge.CgstPaid);
                        // Cash for this head is used up, so the regular CGST block further down is
                        // skipped.
                        cashCgstBalance = 0;
                    }
                }
                // SGST tax uses only SGST cash. Heads never borrow from one another's cash, and
                // each tax, interest and fee kind uses its own cash line.
                if (cashSgstBalance > 0 && apiScgstBalance_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashSgstBalance >= apiScgstBalance_RevChrg)
                    {
                        // The SGST rule matches CGST: the whole payable fits, so its rounded value
                        // is stored and SGST cash drops by that same rounded value.
                        OffsetDetailRevCharge.SgstPaid = Math.Round(apiScgstBalance_RevChrg, MidpointRounding.AwayFromZero);
                        cashSgstBalance = cashSgstBalance - (double)OffsetDetailRevCharge.SgstPaid;
                        apiScgstBalance_RevChrg = (double)(OffsetDetailRevCharge.SgstPaid - apiScgstBalance_RevChrg);
                    }
                    else
                    {
                        // Short SGST cash is paid out whole, and zeroing it afterwards leaves
                        // nothing for the regular SGST block.
                        OffsetDetailRevCharge.SgstPaid = Math.Round(cashSgstBalance, MidpointRounding.AwayFromZero);
                        apiScgstBalance_RevChrg = (double)(apiScgstBalance_RevChrg - OffsetDetailRevCharge.SgstPaid);
                        cashSgstBalance = 0;
                    }
                }
                // IGST reverse charge is paid only from IGST cash, even when CGST or SGST cash is
                // still left over.
                if (cashIgstBalance > 0 && apiIgstBalance_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashIgstBalance >= apiIgstBalance_RevChrg)
                    {
                        // As with CGST, the rounded IGST payable is stored. Example: payable
                        // 1200.5 with cash 1500 gives paid 1201, and 299 stays for regular IGST.
                        OffsetDetailRevCharge.IgstPaid = Math.Round(apiIgstBalance_RevChrg, MidpointRounding.AwayFromZero);
                        cashIgstBalance = cashIgstBalance - (double)OffsetDetailRevCharge.IgstPaid;
                        apiIgstBalance_RevChrg = (double)(OffsetDetailRevCharge.IgstPaid - apiIgstBalance_RevChrg);
                    }
                    else
                    {
                        // Example: IGST cash 800 against a payable of 1000 gives paid 800, 200
                        // left on the local, and no IGST cash for the regular IGST block.
                        OffsetDetailRevCharge.IgstPaid = Math.Round(cashIgstBalance, MidpointRounding.AwayFromZero);
                        apiIgstBalance_RevChrg = (double)(apiIgstBalance_RevChrg - OffsetDetailRevCharge.IgstPaid);
                        cashIgstBalance = 0;
                    }
                }
                // Cess uses its own cash line. A cess payable with no cess cash gets no Paid value
                // from this run and keeps whatever value the property held before.
                if (cashCessBalance > 0 && apiCessBalance_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashCessBalance >= apiCessBalance_RevChrg)
                    {
                        // The rounded cess payable becomes CessPaid, and cess cash drops by that
                        // whole amount.
                        OffsetDetailRevCharge.CessPaid = Math.Round(apiCessBalance_RevChrg, MidpointRounding.AwayFromZero);
                        cashCessBalance = cashCessBalance - (double)OffsetDetailRevCharge.CessPaid;
                        apiCessBalance_RevChrg = (double)(OffsetDetailRevCharge.CessPaid - apiCessBalance_RevChrg);
                    }
                    else
                    {
                        // Cess cash is a whole number here, so rounding leaves it unchanged and
                        // the full remainder is paid.
                        OffsetDetailRevCharge.CessPaid = Math.Round(cashCessBalance, MidpointRounding.AwayFromZero);
                        apiCessBalance_RevChrg = (double)(apiCessBalance_RevChrg - OffsetDetailRevCharge.CessPaid);
                        cashCessBalance = 0;
                    }
                }
                // Interest is paid only from the interest cash of the same tax. Tax cash left over
                // above is not used here.
                if (cashCgstIntBalance > 0 && apiCgstIntBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashCgstIntBalance >= apiCgstIntBal_RevChrg)
                    {
                        // Example: CGST interest cash 50 with reverse-charge interest 20 gives
                        // paid 20 and leaves 30 for the regular CGST interest block.
                        OffsetDetailRevCharge.CgstInterestPaid = Math.Round(apiCgstIntBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashCgstIntBalance = cashCgstIntBalance - (double)OffsetDetailRevCharge.CgstInterestPaid;
                        apiCgstIntBal_RevChrg = (double)(OffsetDetailRevCharge.CgstInterestPaid - apiCgstIntBal_RevChrg);
                    }
                    else
                    {
                        // Short interest cash is paid out whole. The tax cash lines above are not
                        // touched, even if they still hold money.
                        OffsetDetailRevCharge.CgstInterestPaid = Math.Round(cashCgstIntBalance, MidpointRounding.AwayFromZero);
                        apiCgstIntBal_RevChrg = (double)(apiCgstIntBal_RevChrg - OffsetDetailRevCharge.CgstInterestPaid);
                        cashCgstIntBalance = 0;
                    }
                }
                // SGST interest follows the CGST interest pattern, using SGST interest cash only.
                if (cashSgstIntBalance > 0 && apiScgstIntBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashSgstIntBalance >= apiScgstIntBal_RevChrg)
                    {
                        // The rounded SGST interest payable is stored, and the interest cash drops
                        // by the same rounded amount.
                        OffsetDetailRevCharge.SgstInterestPaid = Math.Round(apiScgstIntBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashSgstIntBalance = cashSgstIntBalance - (double)OffsetDetailRevCharge.SgstInterestPaid;
                        apiScgstIntBal_RevChrg = (double)(OffsetDetailRevCharge.SgstInterestPaid - apiScgstIntBal_RevChrg);
                    }
                    else
                    {
                        // The whole of the SGST interest cash is paid, and the cash is zeroed for
                        // the regular block.
                        OffsetDetailRevCharge.SgstInterestPaid = Math.Round(cashSgstIntBalance, MidpointRounding.AwayFromZero);
                        apiScgstIntBal_RevChrg = (double)(apiScgstIntBal_RevChrg - OffsetDetailRevCharge.SgstInterestPaid);
                        cashSgstIntBalance = 0;
                    }
                }
                // IGST interest draws only on IGST interest cash.
                if (cashIgstIntBalance > 0 && apiIgstIntBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashIgstIntBalance >= apiIgstIntBal_RevChrg)
                    {
                        // Example: payable 75.5 with cash 80 gives paid 76 and leaves 4 for
                        // regular IGST interest.
                        OffsetDetailRevCharge.IgstInterestPaid = Math.Round(apiIgstIntBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashIgstIntBalance = cashIgstIntBalance - (double)OffsetDetailRevCharge.IgstInterestPaid;
                        apiIgstIntBal_RevChrg = (double)(OffsetDetailRevCharge.IgstInterestPaid - apiIgstIntBal_RevChrg);
                    }
                    else
                    {
                        // Paying the whole IGST interest cash here leaves the regular IGST
                        // interest unpaid by this run.
                        OffsetDetailRevCharge.IgstInterestPaid = Math.Round(cashIgstIntBalance, MidpointRounding.AwayFromZero);
                        apiIgstIntBal_RevChrg = (double)(apiIgstIntBal_RevChrg - OffsetDetailRevCharge.IgstInterestPaid);
                        cashIgstIntBalance = 0;
                    }
                }
                // Cess interest is the last interest pairing for reverse charge and uses only cess
                // interest cash.
                if (cashCessIntBalance > 0 && apiCessIntBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashCessIntBalance >= apiCessIntBal_RevChrg)
                    {
                        // The rounded cess interest payable is stored, and cess interest cash
                        // drops by that amount.
                        OffsetDetailRevCharge.CessInterestPaid = Math.Round(apiCessIntBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashCessIntBalance = cashCessIntBalance - (double)OffsetDetailRevCharge.CessInterestPaid;
                        apiCessIntBal_RevChrg = (double)(OffsetDetailRevCharge.CessInterestPaid - apiCessIntBal_RevChrg);
                    }
                    else
                    {
                        // The whole of the cess interest cash goes to reverse charge, and zero is
                        // left for the regular cess interest.
                        OffsetDetailRevCharge.CessInterestPaid = Math.Round(cashCessIntBalance, MidpointRounding.AwayFromZero);
                        apiCessIntBal_RevChrg = (double)(apiCessIntBal_RevChrg - OffsetDetailRevCharge.CessInterestPaid);
                        cashCessIntBalance = 0;
                    }
                }
                // Late fee is paid only from the late-fee cash of the same tax. For reverse charge
                // this covers CGST and SGST only.
                if (cashCgstLateBalance > 0 && apiCgstLateBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashCgstLateBalance >= apiCgstLateBal_RevChrg)
                    {
                        // The rounded CGST late fee is stored as paid, and late-fee cash drops by
                        // the same whole amount.
                        OffsetDetailRevCharge.CgstLateFeePaid = Math.Round(apiCgstLateBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashCgstLateBalance = cashCgstLateBalance - (double)OffsetDetailRevCharge.CgstLateFeePaid;
                        apiCgstLateBal_RevChrg = (double)(OffsetDetailRevCharge.CgstLateFeePaid - apiCgstLateBal_RevChrg);
                    }
                    else
                    {
                        // Short late-fee cash is paid out whole, and the regular CGST late-fee
                        // block then finds no cash.
                        OffsetDetailRevCharge.CgstLateFeePaid = Math.Round(cashCgstLateBalance, MidpointRounding.AwayFromZero);
                        apiCgstLateBal_RevChrg = (double)(apiCgstLateBal_RevChrg - OffsetDetailRevCharge.CgstLateFeePaid);
                        cashCgstLateBalance = 0;
                    }
                }
                // SGST late fee is the last reverse-charge pairing. Any SGST late-fee cash left
                // after it carries into the final regular pairing.
                if (cashSgstLateBalance > 0 && apiSgstLateBal_RevChrg > 0)
                {
                    // Set Revchrg
                    if (cashSgstLateBalance >= apiSgstLateBal_RevChrg)
                    {
                        // The rounded SGST late fee is stored, and SGST late-fee cash drops by
                        // that rounded amount.
                        OffsetDetailRevCharge.SgstLateFeePaid = Math.Round(apiSgstLateBal_RevChrg, MidpointRounding.AwayFromZero);
                        cashSgstLateBalance = cashSgstLateBalance - (double)OffsetDetailRevCharge.SgstLateFeePaid;
                        apiSgstLateBal_RevChrg = (double)(OffsetDetailRevCharge.SgstLateFeePaid - apiSgstLateBal_RevChrg);
                    }
                    else
                    {
                        // The whole of the SGST late-fee cash is paid, and nothing is left for the
                        // regular SGST late fee.
                        OffsetDetailRevCharge.SgstLateFeePaid = Math.Round(cashSgstLateBalance, MidpointRounding.AwayFromZero);
                        apiSgstLateBal_RevChrg = (double)(apiSgstLateBal_RevChrg - OffsetDetailRevCharge.SgstLateFeePaid);
                        cashSgstLateBalance = 0;
                    }
                }

                // From here the cash variables hold only what the reverse-charge blocks left.
                // Example: CGST cash 1000 with reverse-charge CGST 300 leaves 700 for the regular
                // CGST payable below.
                if (cashCgstBalance > 0 && apiCgstBalance_Reg > 0)
                {
                    // The test compares against the payable before rounding. Example: cash 700
                    // covers a payable of 699.6, which is then paid 700.
                    if (cashCgstBalance >= apiCgstBalance_Reg)
                    {
                        // Same rule as reverse charge: when the whole payable fits in the
                        // remaining cash, the payable itself is rounded and stored as paid.
                        OffsetDetailOtherThanRevCharge.CgstPaid = Math.Round(apiCgstBalance_Reg, MidpointRounding.AwayFromZero);
                        // Unlike the reverse-charge blocks, cash here drops by the unrounded
                        // payable, so it can keep a fraction (700 - 699.6 = 0.4). No later block
                        // reads CGST tax cash.
                        cashCgstBalance = cashCgstBalance - apiCgstBalance_Reg;
                        // As in reverse charge, this stores paid minus payable (0.4 in the
                        // example) and is not read again.
                        apiCgstBalance_Reg = (double)(OffsetDetailOtherThanRevCharge.CgstPaid - apiCgstBalance_Reg);
                    }
                    else
                    {
                        // Partial payment of the regular CGST uses whatever the reverse-charge
                        // CGST block left in cash.
                        OffsetDetailOtherThanRevCharge.CgstPaid = Math.Round(cashCgstBalance, MidpointRounding.AwayFromZero);
                        // This local keeps the regular CGST amount still owed. Example: cash 700
                        // against 900 gives paid 700 and 200 on the local, with no property
                        // recording it.
                        apiCgstBalance_Reg = (double)(apiCgstBalance_Reg - OffsetDetailOtherThanRevCharge.CgstPaid);
                        // After this point no CGST tax cash remains, but no later step reads it.
                        cashCgstBalance = 0;
                    }
                }
                // Regular SGST gets only the SGST cash left after reverse-charge SGST. If that
                // block zeroed the cash, this test fails and SgstPaid keeps its earlier value.
                if (cashSgstBalance > 0 && apiScgstBalance_Reg > 0)
                {
                    if (cashSgstBalance >= apiScgstBalance_Reg)
                    {
                        // The rounded regular SGST payable becomes SgstPaid once the remaining
                        // SGST cash covers the unrounded payable.
                        OffsetDetailOtherThanRevCharge.SgstPaid = Math.Round(apiScgstBalance_Reg, MidpointRounding.AwayFromZero);
                        // SGST cash drops by the unrounded payable, so a fraction may remain, but
                        // it is not read again.
                        cashSgstBalance = cashSgstBalance - apiScgstBalance_Reg;
                        apiScgstBalance_Reg = (double)(OffsetDetailOtherThanRevCharge.SgstPaid - apiScgstBalance_Reg);
                    }
                    else
                    {
                        // The remaining SGST cash is a whole number, because the reverse-charge
                        // block took only whole amounts from it, so the full remainder is paid.
                        OffsetDetailOtherThanRevCharge.SgstPaid = Math.Round(cashSgstBalance, MidpointRounding.AwayFromZero);
                        apiScgstBalance_Reg = (double)(apiScgstBalance_Reg - OffsetDetailOtherThanRevCharge.SgstPaid);
                        cashSgstBalance = 0;
                    }
                }
                // Regular IGST draws on IGST cash left by the reverse-charge IGST block.
                if (cashIgstBalance > 0 && apiIgstBalance_Reg > 0)
                {
                    if (cashIgstBalance >= apiIgstBalance_Reg)
                    {
                        // Example: 299 IGST cash left and a regular payable of 250.5 give paid
                        // 251.
                        OffsetDetailOtherThanRevCharge.IgstPaid = Math.Round(apiIgstBalance_Reg, MidpointRounding.AwayFromZero);
                        cashIgstBalance = cashIgstBalance - apiIgstBalance_Reg;
                        apiIgstBalance_Reg = (double)(OffsetDetailOtherThanRevCharge.IgstPaid - apiIgstBalance_Reg);
                    }
                    else
                    {
                        // When the remaining IGST cash is short, all of it is paid and the rest of
                        // the payable stays only on the local.
                        OffsetDetailOtherThanRevCharge.IgstPaid = Math.Round(cashIgstBalance, MidpointRounding.AwayFromZero);
                        apiIgstBalance_Reg = (double)(apiIgstBalance_Reg - OffsetDetailOtherThanRevCharge.IgstPaid);
                        cashIgstBalance = 0;
                    }
                }
                // Regular cess uses only what the reverse-charge cess block left of the cess cash.
                if (cashCessBalance > 0 && apiCessBalance_Reg > 0)
                {
                    if (cashCessBalance >= apiCessBalance_Reg)
                    {
                        // The rounded cess payable is stored in the regular table once the
                        // remaining cess cash covers it.
                        OffsetDetailOtherThanRevCharge.CessPaid = Math.Round(apiCessBalance_Reg, MidpointRounding.AwayFromZero);
                        cashCessBalance = cashCessBalance - apiCessBalance_Reg;
                        apiCessBalance_Reg = (double)(OffsetDetailOtherThanRevCharge.CessPaid - apiCessBalance_Reg);
                    }
                    else
                    {
                        // Short cess cash is paid out whole for the regular cess payable.
                        OffsetDetailOtherThanRevCharge.CessPaid = Math.Round(cashCessBalance, MidpointRounding.AwayFromZero);
                        apiCessBalance_Reg = (double)(apiCessBalance_Reg - OffsetDetailOtherThanRevCharge.CessPaid);
                        cashCessBalance = 0;
                    }
                }
                // Regular interest uses interest cash left after reverse-charge interest.
                if (cashCgstIntBalance > 0 && apiCgstIntBal_Reg > 0)
                {
                    // Example: 30 CGST interest cash left and a regular interest of 45 take the
                    // short branch, giving paid 30 and 15 owed on the local.
                    if (cashCgstIntBalance >= apiCgstIntBal_Reg)
                    {
                        // The rounded regular CGST interest is stored when the remaining interest
                        // cash covers the unrounded amount.
                        OffsetDetailOtherThanRevCharge.CgstInterestPaid = Math.Round(apiCgstIntBal_Reg, MidpointRounding.AwayFromZero);
                        cashCgstIntBalance = cashCgstIntBalance - apiCgstIntBal_Reg;
                        apiCgstIntBal_Reg = (double)(OffsetDetailOtherThanRevCharge.CgstInterestPaid - apiCgstIntBal_Reg);
                    }
                    else
                    {
                        // The whole of the remaining CGST interest cash is paid.
                        OffsetDetailOtherThanRevCharge.CgstInterestPaid = Math.Round(cashCgstIntBalance, MidpointRounding.AwayFromZero);
                        apiCgstIntBal_Reg = (double)(apiCgstIntBal_Reg - OffsetDetailOtherThanRevCharge.CgstInterestPaid);
                        cashCgstIntBalance = 0;
                    }
                }
                // Regular SGST interest uses SGST interest cash left after reverse charge.
                if (cashSgstIntBalance > 0 && apiScgstIntBal_Reg > 0)
                {
                    if (cashSgstIntBalance >= apiScgstIntBal_Reg)
                    {
                        // The rounded SGST interest payable is stored for the regular table.
                        OffsetDetailOtherThanRevCharge.SgstInterestPaid = Math.Round(apiScgstIntBal_Reg, MidpointRounding.AwayFromZero);
                        cashSgstIntBalance = cashSgstIntBalance - apiScgstIntBal_Reg;
                        apiScgstIntBal_Reg = (double)(OffsetDetailOtherThanRevCharge.SgstInterestPaid - apiScgstIntBal_Reg);
                    }
                    else
                    {
                        // The remaining SGST interest cash is paid out whole when it is short.
                        OffsetDetailOtherThanRevCharge.SgstInterestPaid = Math.Round(cashSgstIntBalance, MidpointRounding.AwayFromZero);
                        apiScgstIntBal_Reg = (double)(apiScgstIntBal_Reg - OffsetDetailOtherThanRevCharge.SgstInterestPaid);
                        cashSgstIntBalance = 0;
                    }
                }
                // Regular IGST interest draws on IGST interest cash left after reverse charge.
                if (cashIgstIntBalance > 0 && apiIgstIntBal_Reg > 0)
                {
                    if (cashIgstIntBalance >= apiIgstIntBal_Reg)
                    {
                        // Example: 4 IGST interest cash left and a payable of 3.5 give paid 4.
                        OffsetDetailOtherThanRevCharge.IgstInterestPaid = Math.Round(apiIgstIntBal_Reg, MidpointRounding.AwayFromZero);
                        cashIgstIntBalance = cashIgstIntBalance - apiIgstIntBal_Reg;
                        apiIgstIntBal_Reg = (double)(OffsetDetailOtherThanRevCharge.IgstInterestPaid - apiIgstIntBal_Reg);
                    }
                    else
                    {
                        // The remaining IGST interest cash goes entirely to the regular IGST
                        // interest.
                        OffsetDetailOtherThanRevCharge.IgstInterestPaid = Math.Round(cashIgstIntBalance, MidpointRounding.AwayFromZero);
                        apiIgstIntBal_Reg = (double)(apiIgstIntBal_Reg - OffsetDetailOtherThanRevCharge.IgstInterestPaid);
                        cashIgstIntBalance = 0;
                    }
                }
                // Regular cess interest uses cess interest cash left after reverse charge.
                if (cashCessIntBalance > 0 && apiCessIntBal_Reg > 0)
                {
                    if (cashCessIntBalance >= apiCessIntBal_Reg)
                    {
                        // The rounded cess interest payable is stored for the regular table.
                        OffsetDetailOtherThanRevCharge.CessInterestPaid = Math.Round(apiCessIntBal_Reg, MidpointRounding.AwayFromZero);
                        cashCessIntBalance = cashCessIntBalance - apiCessIntBal_Reg;
                        apiCessIntBal_Reg = (double)(OffsetDetailOtherThanRevCharge.CessInterestPaid - apiCessIntBal_Reg);
                    }
                    else
                    {
                        // The remaining cess interest cash is paid out whole when it is short.
                        OffsetDetailOtherThanRevCharge.CessInterestPaid = Math.Round(cashCessIntBalance, MidpointRounding.AwayFromZero);
                        apiCessIntBal_Reg = (double)(apiCessIntBal_Reg - OffsetDetailOtherThanRevCharge.CessInterestPaid);
                        cashCessIntBalance = 0;
                    }
                }
                // Regular late fee uses late-fee cash left after the reverse-charge late fee.
                if (cashCgstLateBalance > 0 && apiCgstLateBal_Reg > 0)
                {
                    // Example: CGST late-fee cash 100, a reverse-charge late fee of 40 and a
                    // regular late fee of 80 give paid 40, then paid 60 through the short branch,
                    // with 20 owed on the local only.
                    if (cashCgstLateBalance >= apiCgstLateBal_Reg)
                    {
                        // The rounded regular CGST late fee is stored when the remaining late-fee
                        // cash covers it.
                        OffsetDetailOtherThanRevCharge.CgstLateFeePaid = Math.Round(apiCgstLateBal_Reg, MidpointRounding.AwayFromZero);
                        cashCgstLateBalance = cashCgstLateBalance - apiCgstLateBal_Reg;
                        apiCgstLateBal_Reg = (double)(OffsetDetailOtherThanRevCharge.CgstLateFeePaid - apiCgstLateBal_Reg);
                    }
                    else
                    {
                        // The whole of the remaining CGST late-fee cash is paid for the regular
                        // late fee.
                        OffsetDetailOtherThanRevCharge.CgstLateFeePaid = Math.Round(cashCgstLateBalance, MidpointRounding.AwayFromZero);
                        apiCgstLateBal_Reg = (double)(apiCgstLateBal_Reg - OffsetDetailOtherThanRevCharge.CgstLateFeePaid);
                        cashCgstLateBalance = 0;
                    }
                }
                // This is the final pairing. Whatever SGST late-fee cash is left after it is not
                // kept anywhere.
                if (cashSgstLateBalance > 0 && apiSgstLateBal_Reg > 0)
                {
                    if (cashSgstLateBalance >= apiSgstLateBal_Reg)
                    {
                        // The rounded regular SGST late fee is stored as paid.
                        OffsetDetailOtherThanRevCharge.SgstLateFeePaid = Math.Round(apiSgstLateBal_Reg, MidpointRounding.AwayFromZero);
                        cashSgstLateBalance = cashSgstLateBalance - apiSgstLateBal_Reg;
                        apiSgstLateBal_Reg = (double)(OffsetDetailOtherThanRevCharge.SgstLateFeePaid - apiSgstLateBal_Reg);
                    }
                    else
                    {
                        // The remaining SGST late-fee cash is paid out whole when it is short.
                        OffsetDetailOtherThanRevCharge.SgstLateFeePaid = Math.Round(cashSgstLateBalance, MidpointRounding.AwayFromZero);
                        apiSgstLateBal_Reg = (double)(apiSgstLateBal_Reg - OffsetDetailOtherThanRevCharge.SgstLateFeePaid);
                        cashSgstLateBalance = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging is the only reaction to a failure. This handler shows no message, and
                // pairings finished before the exception keep their Paid values.
                Logger.Error(ex);
            }

        }
    }
}
