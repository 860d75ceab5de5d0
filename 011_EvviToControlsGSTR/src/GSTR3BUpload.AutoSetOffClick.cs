/*
 * Automatically sets off one month's GSTR-3B liability against available input tax credit and
 * cash, and writes every paid, remaining and balance figure back onto EstimateTaxCalculation.
 * Forward-charge IGST, CGST and SGST are paid first from credit of the same head. Leftover credit
 * is then crossed between IGST and the other two heads, while cess uses only cess credit.
 * Reverse-charge amounts are paid from cash alone, before any leftover forward-charge liability
 * takes cash. Each block reads the running locals left by the blocks before it, so their order
 * decides the result.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Windows.Shared;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using ComboBox = System.Windows.Controls.ComboBox;
using MessageBox = System.Windows.MessageBox;
using GenerateUDIN;
using System.IO.Compression;
using System.Windows.Media.TextFormatting;
using System.Windows.Threading;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Returns nothing and shows no message when it succeeds. Its whole result is the set of
        /// properties it assigns on EstimateTaxCalculation, which the closing balances and totals
        /// are then computed from.
        /// </summary>
        private void btnAutoSetOff_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // "00" is the month value behind the All choice named in the message. Set-off
                // needs a single month, so the handler stops here before touching any figure.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }

                // Every paid and remaining field is cleared first because each set-off block below
                // writes its field only when its branch runs, and the balance formulas at the end
                // subtract all of them. Without this, a figure from an earlier click would survive
                // and be subtracted again. This line also uses EstimateTaxCalculation directly, so
                // a null object throws here and the handler ends in the catch.
                EstimateTaxCalculation.IGSTPaidThroughItcIGST = 0;
                EstimateTaxCalculation.IGSTPaidThroughItcCGST = 0;
                EstimateTaxCalculation.IGSTPaidThroughItcSGST = 0;
                EstimateTaxCalculation.IGSTPaidCash = 0;
                EstimateTaxCalculation.CGSTPaidThroughItcIGST = 0;
                EstimateTaxCalculation.CGSTPaidThroughItcCGST = 0;
                EstimateTaxCalculation.CGSTPaidCash = 0;
                EstimateTaxCalculation.SGSTPaidThroughItcIGST = 0;
                EstimateTaxCalculation.SGSTPaidThroughItcSGST = 0;
                EstimateTaxCalculation.SGSTPaidCash = 0;
                EstimateTaxCalculation.CessPaidThroughItcCess = 0;
                EstimateTaxCalculation.CessPaidCash = 0;
                // The remaining-balance fields are cleared as well, although each of them is
                // overwritten at the end of a successful run.
                EstimateTaxCalculation.ITCIGSTRemBalance = 0;
                EstimateTaxCalculation.ITCCGSTRemBalance = 0;
                EstimateTaxCalculation.ITCSGSTRemBalance = 0;
                EstimateTaxCalculation.ITCCessRemBalance = 0;
                EstimateTaxCalculation.CashRemBalance = 0;
                EstimateTaxCalculation.RevIGSTPaidInCash = 0;
                EstimateTaxCalculation.RevCGSTPaidInCash = 0;
                EstimateTaxCalculation.RevSGSTPaidInCash = 0;
                EstimateTaxCalculation.RevCessPaidInCash = 0;
                // The interest and fee paid fields are zeroed here and not assigned again anywhere
                // in this handler, so after it runs they stay zero.
                EstimateTaxCalculation.IGSTInterestPaidCash = 0;
                EstimateTaxCalculation.CGSTInterestPaidCash = 0;
                EstimateTaxCalculation.SGSTInterestPaidCash = 0;
                EstimateTaxCalculation.CessInterestPaidCash = 0;
                EstimateTaxCalculation.CGSTFeesPaidCash = 0;
                EstimateTaxCalculation.SGSTFeesPaidCash = 0;

                // Starting credit per head is copied into locals so the blocks below can draw it
                // down without changing the stored ITC balances.
                double ITCIgst = Convert.ToDouble(EstimateTaxCalculation.ITCIGSTBalance);
                double ITCCgst = Convert.ToDouble(EstimateTaxCalculation.ITCCGSTBalance);
                double ITCSgst = Convert.ToDouble(EstimateTaxCalculation.ITCSGSTBalance);
                double ITCCess = Convert.ToDouble(EstimateTaxCalculation.ITCCessBalance);

                // Cash usable for tax in each head is that head's total cash balance less the
                // parts held for interest, fee, penalty and other. For example, a total of 1000
                // with interest 50 and fee 20 leaves 930. Each head's cash pays only that head's
                // liabilities below.
                double remCashIgst = Convert.ToDouble(ITCCashBalance.Cash_IgstTotalBalance - ITCCashBalance.Cash_IgstInterest - ITCCashBalance.Cash_IgstFee - ITCCashBalance.Cash_IgstPenality - ITCCashBalance.Cash_IgstOther);
                double remCashCgst = Convert.ToDouble(ITCCashBalance.Cash_CgstTotalBalance - ITCCashBalance.Cash_CgstInterest - ITCCashBalance.Cash_CgstFee - ITCCashBalance.Cash_CgstPenality - ITCCashBalance.Cash_CgstOther);
                double remCashSgst = Convert.ToDouble(ITCCashBalance.Cash_SgstTotalBalance - ITCCashBalance.Cash_SgstInterest - ITCCashBalance.Cash_SgstFee - ITCCashBalance.Cash_SgstPenality - ITCCashBalance.Cash_SgstOther);
                double remCashCess = Convert.ToDouble(ITCCashBalance.Cash_CessTotalBalance - ITCCashBalance.Cash_CessInterest - ITCCashBalance.Cash_CessFee - ITCCashBalance.Cash_CessPenality - ITCCashBalance.Cash_CessOther);
                // These are the running liabilities. The forward-charge ones shrink as credit and
                // cash are applied. The reverse-charge ones are never reduced and are later
                // compared with what was paid in cash.
                double igstPayable = 0, cgstPayable = 0, sgstPayable = 0, cessPayable = 0, revIgstPayable = 0, revCgstPayable = 0, revSgstPayable = 0, revCessPayable = 0;
                // A null liability reads as zero, so every set-off block for that head is skipped.
                igstPayable = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0);
                cgstPayable = Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0);
                sgstPayable = Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0);
                cessPayable = Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0);
                revIgstPayable = Convert.ToDouble(EstimateTaxCalculation?.RevIGSTPayable ?? 0);
                revCgstPayable = Convert.ToDouble(EstimateTaxCalculation?.RevCGSTPayable ?? 0);
                revSgstPayable = Convert.ToDouble(EstimateTaxCalculation?.RevSGSTPayable ?? 0);
                revCessPayable = Convert.ToDouble(EstimateTaxCalculation?.RevCessPayable ?? 0);
                // Step one sets IGST liability against IGST credit. In each of the three branches,
                // the larger side keeps the difference and the smaller side becomes zero. The paid
                // figure is rounded to whole units, half away from zero, while the locals keep the
                // exact difference. Example: credit 250 against a liability of 100.4 records 100
                // paid and leaves 149.6 credit.
                if (ITCIgst > 0 && igstPayable > 0)
                {
                    if (ITCIgst > igstPayable)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        ITCIgst = Convert.ToDouble(ITCIgst - igstPayable);
                        // Paid here equals the rounded liability, so nothing further is due.
                        igstPayable = 0;
                    }
                    else if (ITCIgst == igstPayable)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(ITCIgst), MidpointRounding.AwayFromZero);
                        ITCIgst = 0;
                        igstPayable = 0;
                    }
                    else
                    {
                        // Here the credit runs out first. All of it is used, and the liability is
                        // cut by the rounded paid amount rather than the raw credit. Example:
                        // credit 60.5 against 100 records 61 paid and leaves 39 payable.
                        EstimateTaxCalculation.IGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(ITCIgst), MidpointRounding.AwayFromZero);
                        igstPayable = Convert.ToDouble(igstPayable) - Convert.ToDouble(EstimateTaxCalculation.IGSTPaidThroughItcIGST);
                        ITCIgst = 0;
                    }
                }
                // CGST is set against CGST credit in the same way. Any CGST credit left here can
                // still cover IGST in step two.
                if (ITCCgst > 0 && cgstPayable > 0)
                {
                    if (ITCCgst > cgstPayable)
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                        ITCCgst = Convert.ToDouble(ITCCgst - cgstPayable);
                        cgstPayable = 0;
                    }
                    else if (ITCCgst == cgstPayable)
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(ITCCgst), MidpointRounding.AwayFromZero);
                        ITCCgst = 0;
                        cgstPayable = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(ITCCgst), MidpointRounding.AwayFromZero);
                        cgstPayable = (Convert.ToDouble(cgstPayable) - Convert.ToDouble(EstimateTaxCalculation.CGSTPaidThroughItcCGST));
                        ITCCgst = 0;
                    }
                }
                // SGST is set against SGST credit. Leftover SGST credit is offered to IGST only
                // after the CGST credit has been used.
                if (ITCSgst > 0 && sgstPayable > 0)
                {
                    if (ITCSgst > sgstPayable)
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                        ITCSgst = Convert.ToDouble(ITCSgst - sgstPayable);
                        sgstPayable = 0;
                    }
                    else if (ITCSgst == sgstPayable)
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(ITCSgst), MidpointRounding.AwayFromZero);
                        ITCSgst = 0;
                        sgstPayable = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(ITCSgst), MidpointRounding.AwayFromZero);
                        sgstPayable = (Convert.ToDouble(sgstPayable) - Convert.ToDouble(EstimateTaxCalculation.SGSTPaidThroughItcSGST));
                        ITCSgst = 0;
                    }
                }
                // Step two lets IGST still due after its own credit draw on leftover CGST credit,
                // before SGST credit. Here the liability is reduced by the unrounded credit, not
                // the rounded paid figure. Example: 40 due with 15.5 CGST credit records 16 paid
                // and leaves 24.5 due.
                if (igstPayable > 0 && ITCCgst > 0)
                {
                    if (igstPayable > ITCCgst)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(ITCCgst), MidpointRounding.AwayFromZero);
                        igstPayable = (igstPayable - ITCCgst);
                        ITCCgst = 0;
                    }
                    else if (igstPayable == ITCCgst)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        igstPayable = 0;
                        ITCCgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcCGST = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        ITCCgst = (ITCCgst - igstPayable);
                        igstPayable = 0;
                    }
                }
                // Whatever IGST the CGST credit did not clear is offered to SGST credit. If the
                // block above cleared it, igstPayable is zero and this block is skipped.
                if (igstPayable > 0 && ITCSgst > 0)
                {
                    if (igstPayable > ITCSgst)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(ITCSgst), MidpointRounding.AwayFromZero);
                        igstPayable = (igstPayable - ITCSgst);
                        ITCSgst = 0;
                    }
                    else if (igstPayable == ITCSgst)
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        igstPayable = 0;
                        ITCSgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.IGSTPaidThroughItcSGST = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        ITCSgst = (ITCSgst - igstPayable);
                        igstPayable = 0;
                    }
                }
                // Step three gives IGST credit left after IGST was settled to CGST first, then to
                // SGST with whatever remains. Step one leaves IGST credit above zero only when no
                // IGST is still due, so IGST credit never reaches CGST or SGST while IGST itself
                // is unpaid.
                if (cgstPayable > 0 && ITCIgst > 0)
                {
                    if (cgstPayable > ITCIgst)
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(ITCIgst), MidpointRounding.AwayFromZero);
                        cgstPayable = cgstPayable - ITCIgst;
                        ITCIgst = 0;
                    }
                    else if (cgstPayable == ITCIgst)
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                        cgstPayable = 0;
                        ITCIgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.CGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                        ITCIgst = ITCIgst - cgstPayable;
                        cgstPayable = 0;
                    }
                }
                // SGST draws on the IGST credit left after CGST took its share. With credit 100,
                // 70 CGST due and 50 SGST due, CGST takes 70 and SGST gets the remaining 30,
                // leaving 20 SGST for cash.
                if (sgstPayable > 0 && ITCIgst > 0)
                {
                    if (sgstPayable > ITCIgst)
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(ITCIgst), MidpointRounding.AwayFromZero);
                        sgstPayable = sgstPayable - ITCIgst;
                        ITCIgst = 0;
                    }
                    else if (sgstPayable == ITCIgst)
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                        sgstPayable = 0;
                        ITCIgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.SGSTPaidThroughItcIGST = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                        ITCIgst = ITCIgst - sgstPayable;
                        sgstPayable = 0;
                    }
                }

                // Cess is set off only against cess credit. No other head's credit reaches it, and
                // cess credit is never offered to another head.
                if (ITCCess > 0 && cessPayable > 0)
                {
                    if (ITCCess > cessPayable)
                    {
                        EstimateTaxCalculation.CessPaidThroughItcCess = Math.Round(Convert.ToDouble(cessPayable), MidpointRounding.AwayFromZero);
                        ITCCess = Convert.ToDouble(ITCCess - cessPayable);
                        cessPayable = 0;
                    }
                    else if (ITCCess == cessPayable)
                    {
                        EstimateTaxCalculation.CessPaidThroughItcCess = Math.Round(Convert.ToDouble(ITCCess), MidpointRounding.AwayFromZero);
                        ITCCess = 0;
                        cessPayable = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.CessPaidThroughItcCess = Math.Round(Convert.ToDouble(ITCCess), MidpointRounding.AwayFromZero);
                        cessPayable = (Convert.ToDouble(cessPayable) - Convert.ToDouble(EstimateTaxCalculation.CessPaidThroughItcCess));
                        ITCCess = 0;
                    }
                }

                // Step four pays reverse-charge liability for each head from that head's cash
                // alone, so no credit is ever applied to it. This runs before any forward-charge
                // cash payment, so reverse charge has first claim on the cash.
                if (remCashIgst > 0 && revIgstPayable > 0)
                {
                    if (remCashIgst > revIgstPayable)
                    {
                        EstimateTaxCalculation.RevIGSTPaidInCash = Math.Round(Convert.ToDouble(revIgstPayable), MidpointRounding.AwayFromZero);
                        // Only the cash is reduced. revIgstPayable keeps its full value because
                        // the closing balance subtracts the recorded payment from it.
                        remCashIgst = (remCashIgst - revIgstPayable);
                    }
                    else if (remCashIgst == revIgstPayable)
                    {
                        EstimateTaxCalculation.RevIGSTPaidInCash = Math.Round(Convert.ToDouble(remCashIgst), MidpointRounding.AwayFromZero);
                        remCashIgst = 0;
                    }
                    else
                    {
                        // When cash falls short of the reverse liability, all of it is paid. The
                        // unpaid part is not carried in a local and shows up only in the closing
                        // reverse balance.
                        EstimateTaxCalculation.RevIGSTPaidInCash = Math.Round(Convert.ToDouble(remCashIgst), MidpointRounding.AwayFromZero);
                        remCashIgst = 0;
                    }
                }
                // CGST reverse charge is paid from CGST cash under the same rules as IGST.
                if (remCashCgst > 0 && revCgstPayable > 0)
                {
                    if (remCashCgst > revCgstPayable)
                    {
                        EstimateTaxCalculation.RevCGSTPaidInCash = Math.Round(Convert.ToDouble(revCgstPayable), MidpointRounding.AwayFromZero);
                        remCashCgst = (remCashCgst - revCgstPayable);
                    }
                    else if (remCashCgst == revCgstPayable)
                    {
                        EstimateTaxCalculation.RevCGSTPaidInCash = Math.Round(Convert.ToDouble(remCashCgst), MidpointRounding.AwayFromZero);
                        remCashCgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.RevCGSTPaidInCash = Math.Round(Convert.ToDouble(remCashCgst), MidpointRounding.AwayFromZero);
                        remCashCgst = 0;
                    }
                }
                // SGST reverse charge is paid from SGST cash under the same rules.
                if (remCashSgst > 0 && revSgstPayable > 0)
                {
                    if (remCashSgst > revSgstPayable)
                    {
                        EstimateTaxCalculation.RevSGSTPaidInCash = Math.Round(Convert.ToDouble(revSgstPayable), MidpointRounding.AwayFromZero);
                        remCashSgst = (remCashSgst - revSgstPayable);
                    }
                    else if (remCashSgst == revSgstPayable)
                    {
                        EstimateTaxCalculation.RevSGSTPaidInCash = Math.Round(Convert.ToDouble(remCashSgst), MidpointRounding.AwayFromZero);
                        remCashSgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.RevSGSTPaidInCash = Math.Round(Convert.ToDouble(remCashSgst), MidpointRounding.AwayFromZero);
                        remCashSgst = 0;
                    }
                }
                // Cess reverse charge is paid from cess cash under the same rules.
                if (remCashCess > 0 && revCessPayable > 0)
                {
                    if (remCashCess > revCessPayable)
                    {
                        EstimateTaxCalculation.RevCessPaidInCash = Math.Round(Convert.ToDouble(revCessPayable), MidpointRounding.AwayFromZero);
                        remCashCess = (remCashCess - revCessPayable);
                    }
                    else if (remCashCess == revCessPayable)
                    {
                        EstimateTaxCalculation.RevCessPaidInCash = Math.Round(Convert.ToDouble(remCashCess), MidpointRounding.AwayFromZero);
                        remCashCess = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.RevCessPaidInCash = Math.Round(Convert.ToDouble(remCashCess), MidpointRounding.AwayFromZero);
                        remCashCess = 0;
                    }
                }

                // Step five meets forward-charge liability still unpaid after all credit from the
                // same head's cash that reverse charge left over. If reverse charge used up that
                // cash, this block is skipped and the liability stays in the closing balance.
                if (igstPayable > 0 && remCashIgst > 0)
                {
                    if (igstPayable > remCashIgst)
                    {
                        EstimateTaxCalculation.IGSTPaidCash = Math.Round(Convert.ToDouble(remCashIgst), MidpointRounding.AwayFromZero);
                        igstPayable = (igstPayable - remCashIgst);
                        remCashIgst = 0;
                    }
                    else if (igstPayable == remCashIgst)
                    {
                        EstimateTaxCalculation.IGSTPaidCash = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        igstPayable = 0;
                        remCashIgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.IGSTPaidCash = Math.Round(Convert.ToDouble(igstPayable), MidpointRounding.AwayFromZero);
                        // Cash left after this payment stays in remCashIgst and feeds
                        // CashRemBalance. Cash is never moved between heads.
                        remCashIgst = (remCashIgst - igstPayable);
                        igstPayable = 0;
                    }
                }
                if (cgstPayable > 0 && remCashCgst > 0)
                {
                    if (cgstPayable > remCashCgst)
                    {
                        EstimateTaxCalculation.CGSTPaidCash = Math.Round(Convert.ToDouble(remCashCgst), MidpointRounding.AwayFromZero);
                        cgstPayable = (cgstPayable - remCashCgst);
                        remCashCgst = 0;
                    }
                    else if (cgstPayable == remCashCgst)
                    {
                        EstimateTaxCalculation.CGSTPaidCash = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                        cgstPayable = 0;
                        remCashCgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.CGSTPaidCash = Math.Round(Convert.ToDouble(cgstPayable), MidpointRounding.AwayFromZero);
                        remCashCgst = (remCashCgst - cgstPayable);
                        cgstPayable = 0;
                    }
                }
                // Example: 20 SGST due with 12.5 SGST cash records 13 paid, clears the cash and
                // leaves 7.5 in the running local.
                if (sgstPayable > 0 && remCashSgst > 0)
                {
                    if (sgstPayable > remCashSgst)
                    {
                        EstimateTaxCalculation.SGSTPaidCash = Math.Round(Convert.ToDouble(remCashSgst), MidpointRounding.AwayFromZero);
                        sgstPayable = (sgstPayable - remCashSgst);
                        remCashSgst = 0;
                    }
                    else if (sgstPayable == remCashSgst)
                    {
                        EstimateTaxCalculation.SGSTPaidCash = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                        sgstPayable = 0;
                        remCashSgst = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.SGSTPaidCash = Math.Round(Convert.ToDouble(sgstPayable), MidpointRounding.AwayFromZero);
                        remCashSgst = (remCashSgst - sgstPayable);
                        sgstPayable = 0;
                    }
                }
                // Cess liability left after cess credit is the last claim on cess cash.
                if (cessPayable > 0 && remCashCess > 0)
                {
                    if (cessPayable > remCashCess)
                    {
                        EstimateTaxCalculation.CessPaidCash = Math.Round(Convert.ToDouble(remCashCess), MidpointRounding.AwayFromZero);
                        cessPayable = (cessPayable - remCashCess);
                        remCashCess = 0;
                    }
                    else if (cessPayable == remCashCess)
                    {
                        EstimateTaxCalculation.CessPaidCash = Math.Round(Convert.ToDouble(cessPayable), MidpointRounding.AwayFromZero);
                        cessPayable = 0;
                        remCashCess = 0;
                    }
                    else
                    {
                        EstimateTaxCalculation.CessPaidCash = Math.Round(Convert.ToDouble(cessPayable), MidpointRounding.AwayFromZero);
                        remCashCess = (remCashCess - cessPayable);
                        cessPayable = 0;
                    }
                }

                // Leftover credit per head is stored unrounded, because the locals hold the exact
                // differences from the steps above.
                EstimateTaxCalculation.ITCIGSTRemBalance = ITCIgst;
                EstimateTaxCalculation.ITCCGSTRemBalance = ITCCgst;
                EstimateTaxCalculation.ITCSGSTRemBalance = ITCSgst;
                EstimateTaxCalculation.ITCCessRemBalance = ITCCess;
                // Remaining cash is stored as one figure, the sum of the four heads' leftovers.
                // For example, 30, 0, 5 and 0 give 35.
                EstimateTaxCalculation.CashRemBalance = Convert.ToDouble(remCashIgst + remCashCgst + remCashSgst + remCashCess);

                // Balances start from the stored liability rather than the running local, and
                // subtract every rounded paid field, so they can differ from the locals by
                // rounding. Example: a 100.4 IGST liability met from IGST credit records 100 paid
                // and leaves 0.4 here, though igstPayable was set to zero. A liability of 100.5
                // would record 101 paid and give minus 0.5.
                EstimateTaxCalculation.IGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcIGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcCGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcSGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidCash ?? 0);
                // The SGST and CGST balances subtract no credit of the other intra-state head,
                // since that cross never happens above.
                EstimateTaxCalculation.SGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcIGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcSGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidCash ?? 0);
                EstimateTaxCalculation.CGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcIGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcCGST ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidCash ?? 0);
                // Cess has only two sources to subtract: its own credit and its own cash.
                EstimateTaxCalculation.CessBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.CessPaidThroughItcCess ?? 0) - Convert.ToDouble(EstimateTaxCalculation?.CessPaidCash ?? 0);
                // The reverse-charge balance is the full reverse liability, unchanged by the steps
                // above, less the cash recorded against it. For example, 80 due with 50 paid in
                // cash leaves 30.
                EstimateTaxCalculation.RevIGSTBalTaxPayable = Convert.ToDouble(revIgstPayable) - Convert.ToDouble(EstimateTaxCalculation?.RevIGSTPaidInCash ?? 0);
                EstimateTaxCalculation.RevCGSTBalTaxPayable = Convert.ToDouble(revCgstPayable) - Convert.ToDouble(EstimateTaxCalculation?.RevCGSTPaidInCash ?? 0);
                EstimateTaxCalculation.RevSGSTBalTaxPayable = Convert.ToDouble(revSgstPayable) - Convert.ToDouble(EstimateTaxCalculation?.RevSGSTPaidInCash ?? 0);
                EstimateTaxCalculation.RevCessBalTaxPayable = Convert.ToDouble(revCessPayable) - Convert.ToDouble(EstimateTaxCalculation?.RevCessPaidInCash ?? 0);

                // Each head's total still due adds its forward and reverse balances. For example,
                // an IGST balance of 24.5 plus a reverse balance of 30 gives 54.5.
                EstimateTaxCalculation.TotalIGST = Convert.ToDouble(EstimateTaxCalculation?.IGSTBalancePayable ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.RevIGSTBalTaxPayable ?? 0);
                EstimateTaxCalculation.TotalCGST = Convert.ToDouble(EstimateTaxCalculation?.CGSTBalancePayable ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.RevCGSTBalTaxPayable ?? 0);
                EstimateTaxCalculation.TotalSGST = Convert.ToDouble(EstimateTaxCalculation?.SGSTBalancePayable ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.RevSGSTBalTaxPayable ?? 0);
                EstimateTaxCalculation.TotalCess = Convert.ToDouble(EstimateTaxCalculation?.CessBalancePayable ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.RevCessBalTaxPayable ?? 0);

                // GrossTotal sums the four heads' totals. It includes any rounding remainders, so
                // it can be a small non-zero amount even when every liability was met.
                EstimateTaxCalculation.GrossTotal = Convert.ToDouble(EstimateTaxCalculation?.TotalIGST ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.TotalCGST ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.TotalSGST ?? 0) + Convert.ToDouble(EstimateTaxCalculation?.TotalCess ?? 0);

            }
            catch (Exception ex)
            {
                // Errors are only logged and the user sees no message. Any fields assigned before
                // the failure keep their new values.
                Logger.Error(ex);

            }
        }
    }
}
