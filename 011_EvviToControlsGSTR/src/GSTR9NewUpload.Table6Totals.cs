/*
 * Recomputes the derived figures of GSTR-9 Table 6 whenever a bound text box changes, and copies
 * results from Table 6 into the dependent fields of Tables 7 and 8. The handler reads and writes
 * the three table objects held in this class's properties. It works through them in a fixed order:
 * the B-to-H subtotals, then the differences against the 3B amounts, then the K-to-M subtotals,
 * then the grand totals, and finally Table 7 and Table 8. Every input is rounded to two decimals,
 * with midpoints rounded away from zero, before it is summed. A null input counts as zero.
 */
using GenerateUDIN;
using Newtonsoft.Json;
using Syncfusion.Licensing;
using Syncfusion.UI.Xaml.Grid;
using System;
using EvviTo.API;
using EvviTo.Controls.Authentication;
using EvviTo.Core;
using EvviTo.Core.GSTR9;
using static EvviTo.Core.Gstr9;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core.GSTR9.GSTR9.ChargePaidInRespectOfDemand;
using EvviTo.Core.Gstr9.DbsAndConversion;
using EvviTo.Core.Gstr9.Table11DetailsOfTaxAndOtherAmountPaidWrtSupplies;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Table 6 model. The handler reads its entered amounts and overwrites its SubTotal,
        /// Difference and TotalItcAvailed properties. While this is null, no table is recalculated.
        /// </summary>
        EvviTo.Core.Gstr9.Table6DetailsOfItcAvailedDuringFY Table6_DetailsOfItcAvailedDuringFY { get; set; }
        /// <summary>
        /// Table 7 model. Here only its NetItcAvailable fields are written, from Table 6 totals
        /// less its TotalItcReversed values, which this class reads but never computes.
        /// </summary>
        EvviTo.Core.Gstr9.Table7DetailsOfItcReversedAndIneligibleItc Table7_DetailsOfItcReversedAndIneligibleItc { get; set; }
        /// <summary>
        /// Table 8 model. Its ItcTotal and ImportOfGoodsItcAvailed fields are overwritten from
        /// Table 6 inputs on every recalculation.
        /// </summary>
        EvviTo.Core.Gstr9.Table8OtherItcRelatedInfo Table8_OtherItcRelatedInfo { get; set; }

        #region Global Declaration

        /// <summary>
        /// Static, so one logger is shared by every instance of the control. The catch block in the
        /// Table 6 handler uses it to turn an exception into the message stored in
        /// ProgressPanel.dbLastAction.
        /// </summary>
        private static NLogLogger Logger;

        #endregion

        #region Table 6

        /// <summary>
        /// Neither sender nor e is read. Every run recomputes all derived fields from the current
        /// model values, whichever box changed. Repeating the call with unchanged inputs gives the
        /// same results, and the order of the user's edits does not matter.
        /// </summary>
        private void CalculateTotalForTable6(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is set, the handler returns before touching any table. Totals then
            // keep the values they were loaded with, instead of being rebuilt from partly filled
            // inputs.
            if (blnFormLoad) return;
            // Exceptions are logged and not rethrown. If one occurs partway, the fields assigned
            // before it keep their new values and the later ones stay stale.
            try
            {
                // Table 7 and Table 8 are computed inside this block. When Table 6 is null, their
                // fields are left untouched as well.
                if (Table6_DetailsOfItcAvailedDuringFY != null)
                {
                    // The CGST subtotal adds eleven fields: three non-reverse-charge, three
                    // unregistered reverse-charge, three registered reverse-charge, Isd and
                    // ItcClaimed. Each term is rounded before adding, so the result can differ
                    // from rounding the sum. For example, 1.125 and 2.125 round to 1.13 and 2.13,
                    // giving 3.26, whereas rounding 3.25 gives 3.25.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The SGST subtotal uses the same eleven components as CGST, in the same
                    // order. Keep the two lists in step when a category is added or removed.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The IGST subtotal adds three import fields to the eleven used for CGST and
                    // SGST: ImportOfGoodsInputs, ImportOfGoodsCapitalGoods and ImportOfServices.
                    // That makes fourteen terms.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The Cess subtotal uses the same fourteen components as IGST, including the
                    // three import fields.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalBtoHCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgUnregInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppRchrgRegInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfServicesCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.IsdCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // This reads the subtotal assigned just above, so it must run after the four
                    // B-to-H assignments. The result is the subtotal less the Itc3B amount. For
                    // example, 1500.00 − 1200.50 = 299.50, and the result is negative whenever the
                    // 3B figure is larger.
                    Table6_DetailsOfItcAvailedDuringFY.DifferenceCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.DifferenceSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.DifferenceIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.DifferenceCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0, 2, MidpointRounding.AwayFromZero) - Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The CGST K-to-M subtotal is Tran1 + Tran2 + OtherItc. SGST below uses the
                    // same three fields.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran1Cgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran2Cgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran1Sgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.Tran2Sgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    // For IGST and Cess, the K-to-M subtotal is only the rounded OtherItc value.
                    // No Tran fields are read for these two heads.
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.SubTotalKtoMCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.OtherItcCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The grand total adds both subtotals, so it depends on the B-to-H and K-to-M
                    // assignments above having already run. For example, 1500.00 + 250.00 gives
                    // 1750.00.
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table6_DetailsOfItcAvailedDuringFY.TotalItcAvailedCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalBtoHCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SubTotalKtoMCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    #region Table 7

                    // If Table 7 is null, only this block is skipped. Table 8 is still
                    // recalculated below.
                    if (Table7_DetailsOfItcReversedAndIneligibleItc != null)
                    {
                        // Net ITC is Table 6's total availed less Table 7's TotalItcReversed. For
                        // example, 1750.00 − 300.25 = 1449.75. Net is refreshed only when this
                        // handler runs, so a change to TotalItcReversed alone does not reach it
                        // through this method.
                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table7_DetailsOfItcReversedAndIneligibleItc.NetItcAvailableCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                - Math.Round(Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    #endregion

                    #region Table 8

                    // Table 8 is filled independently of Table 7. It needs only Table 6, which is
                    // already known to be non-null here.
                    if (Table8_OtherItcRelatedInfo != null)
                    {
                        // Table 8's CGST ITC total takes only the three non-reverse-charge fields
                        // plus ItcClaimed. It leaves out the reverse-charge, import and Isd
                        // amounts that Table 6's subtotal includes. The SGST, IGST and Cess totals
                        // below follow the same four-term pattern.
                        Table8_OtherItcRelatedInfo.ItcTotalCgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table8_OtherItcRelatedInfo.ItcTotalSgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table8_OtherItcRelatedInfo.ItcTotalIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table8_OtherItcRelatedInfo.ItcTotalCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.SuppNonRchrgInputServicesCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ItcClaimedCess ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The CGST and SGST import-of-goods fields are set to zero on every run,
                        // overwriting whatever they held, because Table 6 has no CGST or SGST
                        // import inputs to copy.
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedCgst = 0;
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedSgst = 0;
                        // The IGST import-of-goods figure adds Table 6's import inputs and import
                        // capital goods. ImportOfServices is not part of it. For example, 400.00 +
                        // 100.00 gives 500.00.
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedIgst = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The Cess import-of-goods figure follows the same two-term rule as IGST
                        // above.
                        Table8_OtherItcRelatedInfo.ImportOfGoodsItcAvailedCess = Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsInputsCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            + Math.Round(Table6_DetailsOfItcAvailedDuringFY?.ImportOfGoodsCapitalGoodsCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and its message stored for the progress panel, then
                // swallowed. The text-changed event therefore completes normally, and fields not
                // yet reached stay unchanged.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        #endregion
    }
}
