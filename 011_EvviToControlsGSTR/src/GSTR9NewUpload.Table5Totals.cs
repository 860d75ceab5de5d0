/*
 * Recomputes the derived rows of Table 5 whenever a text box bound to the form changes, then
 * carries the result into the Table 10 turnover totals. It reads the Table 4, Table 5 and Table 10
 * objects held on this partial class and writes the derived values back onto the Table 5 and Table
 * 10 objects. Each operand is rounded to two decimal places with midpoint-away-from-zero rounding
 * before it is added or subtracted. The steps run in a fixed order because each later total reads
 * values set by earlier steps: the subtotals, then turnover with no tax paid, then total turnover,
 * then Table 10.
 */
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.Core.Gstr2b;
using static EvviTo.Core.Gstr9;
using Syncfusion.Windows.Controls.Grid;
using System.Data.Entity;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO.Implementation.Charts;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9NewUpload.xaml
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Text-changed handler that ignores its sender and event arguments and recalculates every
        /// derived value shown below from the current model state.
        /// </summary>
        private void CalculateTotalForTable5(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // While blnFormLoad is set, changes to the text boxes return at once and leave all
            // derived fields untouched.
            if (blnFormLoad) return;
            try
            {
                // If Table 5 is null, nothing is recalculated, not even Table 10. Null numeric
                // fields inside it count as zero through the ?? 0 fallbacks.
                if (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null)
                {
                    #region Table 5

                    // Subtotal A to F is the plain sum of the six supply categories. The H to K
                    // subtotal below treats credit notes and negative amendments as reductions.
                    // For example, credit 50, debit 20, positive amendment 10 and negative
                    // amendment 5 give -50 + 20 + 10 - 5 = -25.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SubTotalAtoFTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ZeroRatedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SezTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ReverseChargeTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ExemptedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NilRatedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NonGstSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    // Subtotal (H to K)
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SubTotalHtoKTaxableValue = (-Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.CreditNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero))
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.DebitNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.PositiveAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NegativeAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    // This reads the two subtotals assigned just above, so it must stay after
                    // them. With an A to F subtotal of 300 and an H to K subtotal of -25, the
                    // result is 275.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TurnoverTaxNotPaidTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalAtoFTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalHtoKTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Total turnover adds Table 4's supplies and advances to this table's turnover
                    // with no tax paid, then removes Table 4's reverse charge value. For example,
                    // 1000 + 275 - 150 gives 1125. If Table 4 is null, both of its terms become
                    // zero.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                    // The four tax heads come only from Table 4: its total for that head minus its
                    // reverse charge amount for the same head. Table 5 adds no tax of its own.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Table 10 is updated only when it exists. It reads the Table 5 totals
                    // computed just above, so this block must run last.
                    if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                    {
                        // Each Table 10 total takes the matching Table 5 total turnover, adds the
                        // debit note amendment and subtracts the credit note amendment. For
                        // example, 1125 + 40 - 15 gives 1150.
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverSgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverIgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCess = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    #endregion
                }

            }
            catch (Exception ex)
            {
                // Any exception stops the recalculation where it happened and is not rethrown.
                // Fields already assigned keep their new values. The logger's returned message is
                // stored in ProgressPanel.dbLastAction.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);

            }
        }
    }
}
