/*
 * Recomputes the derived totals of Table 5 and the running totals of Table 10 on this GSTR9 screen
 * from the entered values on the Table 4, Table 5 and Table 10 objects. Each operand is rounded to
 * two decimals away from zero before it is added, and a null object or value counts as zero. Each
 * result is read back by the next step: the Table 5 sub-totals give the turnover-not-taxed figure,
 * which goes into total turnover, which then feeds Table 10. The financial year in FY decides
 * whether e-commerce figures from Table 4 are also subtracted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9;
using EvviTo.Core;
using System.Data.SqlClient;
using Syncfusion.Windows.Tools.Controls;
using EvviTo.Controls.Common;
using EvviTo.Controls.GSTR;
using Syncfusion.UI.Xaml.Grid;
using System.Drawing.Printing;


namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// This Class is Having All Logic for GSTR9 Upload Screen
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Text-changed handler that ignores sender and e and recalculates every total, whichever
        /// box changed, writing the results straight into the bound table objects.
        /// </summary>
        private void CalculateTotalForTable5(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true the handler returns at once, so text changes made while it
            // is set cause no recalculation.
            if (blnFormLoad) return;
            try
            {
                // Without a Table 5 object nothing is computed, and Table 10 totals are not
                // refreshed either.
                if (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null)
                {


                    // Sums the six entries A to F. For example, zero-rated 1000.25 and SEZ 200.10
                    // with the other four null gives 1200.35.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SubTotalAtoFTaxableValue =
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ZeroRatedSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SezTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ReverseChargeTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.ExemptedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NilRatedTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                       Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NonGstSupplyTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Credit notes and negative amendments reduce the sub-total while debit notes
                    // and positive amendments raise it, so the result can be negative. For
                    // example, credit 500, debit 200, positive 50 and negative 30 give -500 + 200
                    // + 50 - 30 = -280.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.SubTotalHtoKTaxableValue =
                        -Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.CreditNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.DebitNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.PositiveAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                        - Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.NegativeAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Reads back the two sub-totals just stored, so it must stay after them. With
                    // the figures above, 1200.35 + (-280) = 920.35.
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TurnoverTaxNotPaidTaxableValue =
                        Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalAtoFTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.SubTotalHtoKTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The first four characters of FY are parsed as the year, so "2023-24" gives
                    // 2023 and takes this branch. An empty or null FY takes the else branch. A
                    // shorter or non-numeric FY throws here and goes to the catch, and by then the
                    // Table 5 sub-totals above are already stored.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // From 2023 on, total turnover is Table 4 supplies plus this table's
                        // turnover-not-taxed, less Table 4 reverse-charge and e-commerce values.
                        // For example, 5000 + 920.35 - 300 - 100 = 5520.35. With Table 4 null this
                        // is just the turnover-not-taxed figure.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Tax columns take nothing from Table 5 entries: each head is the Table 4
                        // total less its reverse-charge and e-commerce amounts. SGST, IGST and
                        // cess below follow the same pattern. For example, 900 - 54 - 18 = 828.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess =
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // For years before 2023, or when FY is empty, e-commerce values are not
                        // subtracted. With the earlier figures, 5000 + 920.35 - 300 = 5620.35.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue =
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // In this branch each tax head only subtracts the Table 4 reverse-charge
                        // amount from the Table 4 total. SGST, IGST and cess below follow the same
                        // pattern.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst =
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess =
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }


                    // Table 10 totals are only refreshed when that object exists, and they must
                    // come after the Table 5 totals they read.
                    if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                    {

                        // Adds debit-note amendments to Table 5 total turnover and subtracts
                        // credit-note amendments. For example, 5520.35 + 40 - 60 = 5500.35.
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverTaxableValue =
                            Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) +
                            Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero) -
                            Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Each tax head uses the same rule as the taxable value, starting from the
                        // matching Table 5 total just computed. SGST, IGST and cess below follow
                        // the same pattern.
                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCgst =
                           Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverSgst =
                           Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverIgst =
                           Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCess =
                           Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                           Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception is caught and not rethrown, and the value returned by
                // Logger.ErrorMsg for it is stored in ProgressPanel.dbLastAction. Totals assigned
                // before the failure keep their new values.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }

    }
}
