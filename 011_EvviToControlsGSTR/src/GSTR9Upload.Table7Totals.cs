/*
 * Recomputes the Table 7 reversal totals for CGST, SGST, IGST and cess from their component
 * amounts, then derives net ITC for each head by subtracting those totals from the matching Table
 * 6 availed totals. Which components count depends on the financial year held in FY: years
 * starting 2024 or later also include the Rule37A and Rule38 amounts. Each amount is rounded to
 * two places, away from zero, before it is added. The handler does nothing while blnFormLoad is
 * set. Any exception is logged into ProgressPanel.dbLastAction instead of propagating. The net
 * figures read the Table 6 totals as they stand when the handler runs.
 */
using Newtonsoft.Json;
using Syncfusion.XlsIO;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Neither sender nor e is read, so a change in any box that raises this handler recomputes
        /// every total and net value in the table, not just the edited head.
        /// </summary>
        private void CalculateTotalForTable7(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true the handler returns at once, so TextChanged events raised
            // while the form is being filled leave the Table 7 totals exactly as they were set.
            if (blnFormLoad)
                return;
            try
            {
                // When the Table 7 object is null nothing is computed or assigned, and no
                // exception reaches the catch block.
                if (Table7_DetailsOfItcReversedAndIneligibleItc != null)
                {
                    // The year is the first four characters of FY converted to an integer. For
                    // example, "2024-25" gives 2024 and takes the first branch, while "2023-24"
                    // takes the else branch, as does a null or empty FY. An FY shorter than four
                    // characters, or one whose first four characters are not digits, throws inside
                    // this condition; the catch block logs it and no total is changed.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        // The CGST total adds ten rounded parts: Rules 37, 37A, 38, 39, 42 and 43,
                        // Section 17, both TRAN reversals, and the sum of OtherReversalCgst over
                        // the OtherReversal rows. A null OtherReversal list and an empty one both
                        // contribute 0. Rounding each part before adding can differ from rounding
                        // the sum: two parts of 0.125 each become 0.13, giving 0.26, whereas
                        // rounding their sum of 0.25 would give 0.25.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37ACgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule38Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // SGST uses the same ten components as CGST, read from the Sgst-suffixed
                        // fields.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedSgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37ASgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule38Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalSgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // IGST has no TRAN1 or TRAN2 reversal terms, so this total adds eight
                        // parts: Rules 37, 37A, 38, 39, 42 and 43, Section 17, and the
                        // OtherReversal IGST sum.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedIgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37AIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule38Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalIgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Cess uses the same eight-part set as IGST, also without TRAN reversal
                        // terms.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCess = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37ACess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule38Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCess) ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // For years before 2024, or when FY is empty, Rule37A and Rule38 are left
                        // out, so any values still held in those fields do not affect the totals.
                        // CGST here adds eight parts: Rules 37, 39, 42 and 43, Section 17, both
                        // TRAN reversals, and the OtherReversal sum.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // SGST uses the same eight pre-2024 components as CGST.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedSgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Sgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalSgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // IGST before 2024 adds six parts: Rules 37, 39, 42 and 43, Section 17,
                        // and the OtherReversal IGST sum, with no TRAN terms.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedIgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Igst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalIgst) ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Cess before 2024 uses the same six components as the IGST total above.
                        Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCess = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCess) ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    // Net ITC is the Table 6 availed total minus the reversal total just assigned,
                    // with both rounded again to two places. This statement has to come after the
                    // totals above, because it reads them. For example, 1000.00 availed and 250.50
                    // reversed gives 749.50. If Table 6 is null, availed counts as 0 and the net
                    // becomes the negated reversal total. Nothing stops the result from going
                    // negative.
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The IGST net is worked out the same way, so it reflects the eight-part or
                    // six-part IGST total chosen by the year check.
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            } 
            catch (Exception ex)
            {
                // Totals assigned before the failing statement keep their new values. For example,
                // a null row in OtherReversal makes the Sum lambda throw partway through, and the
                // totals already assigned by then stay as set.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
            
        }
    }
}
