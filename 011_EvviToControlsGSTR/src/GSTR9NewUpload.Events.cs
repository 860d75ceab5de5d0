/*
 * These are TextChanged handlers that recompute the derived figures of the Table7 and Table8
 * objects held by the partial class. The inputs are the entered amounts for CGST, SGST, IGST and
 * cess. Each handler rounds every operand to two decimals (midpoint away from zero) before adding
 * or subtracting, and writes the results back onto the same objects. The shared flag blnFormLoad
 * suppresses all recalculation while it is true. Table7's net figures also read Table6's totals as
 * they stand; this handler does not recompute Table6.
 */
using System;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API.Services;
using System.Data.Entity;
using EvviTo.API.Models;
using System.Linq;
using System.Windows.Media.Animation;
using static EvviTo.Core.Gstr9;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload
    {

        #region Calculations
        /// <summary>
        /// Recomputes Table7's four reversed totals from its rule, section and transition
        /// components plus the OtherReversal rows, then derives each net available amount from
        /// Table6.
        /// </summary>
        private void CalculateTotalForTable7(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true, edits leave every stored total exactly as it was.
            if (blnFormLoad) return;
            // Any exception is logged through Logger.ErrorMsg into ProgressPanel.dbLastAction and
            // not rethrown. Totals assigned before the failing line keep their new values, and
            // later ones keep their old values.
            try
            {
                // A null Table7 makes the handler a no-op, so Table6 changes alone cannot produce
                // net values.
                if (Table7_DetailsOfItcReversedAndIneligibleItc != null)
                {
                    // Eight terms are rounded separately and then summed, and a null component
                    // counts as 0. For example, 1.234 and 2.346 are added as 1.23 + 2.35. The
                    // OtherReversal rows are summed first and rounded once as a whole, and a null
                    // list contributes 0.
                    Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCgst) ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedSgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Sgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran1CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.ReversalTran2CreditSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalSgst) ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Unlike the CGST and SGST sums, the IGST and cess sums have six terms: they
                    // contain no Tran1 or Tran2 components.
                    Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedIgst = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Igst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalIgst) ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfItcReversedAndIneligibleItc.TotalItcReversedCess = Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule37Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule39Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule42Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Rule43Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.Sec17Cess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.OtherReversal?.Sum(x => x.OtherReversalCess) ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Net equals Table6's total availed minus the reversed total just assigned
                    // above, so these lines must stay after the total lines. Availed 1000 and
                    // reversed 150.50 give 849.50. A null Table6 counts as 0, which makes the net
                    // negative whenever anything is reversed.
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex) { ProgressPanel.dbLastAction = Logger.ErrorMsg(ex); }
        }

        /// <summary>
        /// Derives Table8's two differences, mirrors the import difference into the not-availed
        /// import fields, and then sums the lapsed totals. Each step reads values written by the
        /// step before it.
        /// </summary>
        private void CalculateTotalForTable8(object sender, TextChangedEventArgs e)
        {
            // Same load guard as in Table7: no recalculation while blnFormLoad is true.
            if (blnFormLoad) return;
            // Errors go to ProgressPanel.dbLastAction, and a failure midway leaves the fields
            // after it unchanged.
            try
            {
                // If Table8 is null, nothing is computed.
                if (Table8_OtherItcRelatedInfo != null)
                {
                    // The A–B–C difference is Itc2a minus the sum of ItcTotal and ItcInwardSupply.
                    // For example, 500, 300 and 120 give 500 − 420 = 80, and a negative result is
                    // kept as is.
                    Table8_OtherItcRelatedInfo.DifferenceABCCgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aCgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyCgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    Table8_OtherItcRelatedInfo.DifferenceABCSgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aSgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplySgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    Table8_OtherItcRelatedInfo.DifferenceABCIgst = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aIgst ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyIgst ?? 0, 2, MidpointRounding.AwayFromZero));
                    Table8_OtherItcRelatedInfo.DifferenceABCCess = Math.Round(Table8_OtherItcRelatedInfo?.Itc2aCess ?? 0, 2, MidpointRounding.AwayFromZero) - (Math.Round(Table8_OtherItcRelatedInfo?.ItcTotalCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcInwardSupplyCess ?? 0, 2, MidpointRounding.AwayFromZero));
                    // The G–H difference is import tax paid minus import ITC availed. Paid 200
                    // with availed 150 gives 50.
                    Table8_OtherItcRelatedInfo.DifferenceGHCgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.DifferenceGHSgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.DifferenceGHIgst = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.DifferenceGHCess = Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsTaxPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    // This copies the G–H difference into the import not-availed fields,
                    // overwriting whatever those fields held. It must run before the lapsed totals
                    // below, because they read these fields.
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedCgst = Table8_OtherItcRelatedInfo.DifferenceGHCgst;
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedSgst = Table8_OtherItcRelatedInfo.DifferenceGHSgst;
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedIgst = Table8_OtherItcRelatedInfo.DifferenceGHIgst;
                    Table8_OtherItcRelatedInfo.ImportOfGoodsItcNotAvailedCess = Table8_OtherItcRelatedInfo.DifferenceGHCess;
                    // Lapsed total is ItcNotAvailed plus ItcNotEligible plus the import
                    // not-availed amount, each rounded to two decimals, with null treated as 0.
                    // Values 10, 5 and 50 give 65.
                    Table8_OtherItcRelatedInfo.TotalItcLapsedCgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleCgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.TotalItcLapsedSgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleSgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.TotalItcLapsedIgst = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleIgst ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table8_OtherItcRelatedInfo.TotalItcLapsedCess = Math.Round(Table8_OtherItcRelatedInfo?.ItcNotAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ItcNotEligibleCess ?? 0, 2, MidpointRounding.AwayFromZero) + Math.Round(Table8_OtherItcRelatedInfo?.ImportOfGoodsItcNotAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex) { ProgressPanel.dbLastAction = Logger.ErrorMsg(ex); }
        }

        #endregion Calculations
    }
}
