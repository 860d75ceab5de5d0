#region Using Directives

using Syncfusion.UI.Xaml.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;

#endregion

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Ignores sender and e and always recomputes everything from the current property values,
        /// so the result does not depend on which input changed and the same handler can serve many
        /// fields. It returns nothing, and its results are the properties it assigns. A second call
        /// with unchanged inputs writes the same values again. If Table 5 is null while Table 4 is
        /// not, the first Table 5 assignment throws. The catch block then ends the call with the
        /// Table 4 subtotals and totals already updated.
        /// </summary>
        private void CalculateTotalForTable4(object sender, TextChangedEventArgs e)
        {
            // Skips recalculation while the form is loading, so that filling the fields does not
            // fire this handler repeatedly or overwrite loaded totals with partial sums.
            if (blnFormLoad)
                return;
            // Any exception here, including a malformed FY, is logged and ends the recalculation.
            // Fields already assigned keep their new values and the rest keep their old ones.
            try
            {
                // Every step below reads or writes Table 4, so nothing is recalculated when it is
                // absent. Table 5 has no check of its own.
                if (Table4_DetailsOfAdvInOutDuringFyTaxPayable != null)
                {
                    // The first four characters of FY are read as the starting year. From 2023 on,
                    // the e-commerce row is added to each A to G subtotal. For earlier years it is
                    // left out. FY shorter than four characters or not numeric throws, and the
                    // catch block handles it.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // Each component is rounded to two places before it is added, so the
                        // subtotal matches a sum of the displayed figures. AwayFromZero moves
                        // midpoints away from zero, for example 0.125 becomes 0.13 and -0.125
                        // becomes -0.13. A null component counts as 0.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The CGST and SGST subtotals leave out the Export and SEZ rows, while
                        // IGST and Cess include them. Keep this asymmetry if rows are added.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The SGST subtotal for 2023 on uses the same six rows as CGST above: B2C,
                        // B2B, deemed export, advance tax, reverse charge and e-commerce. For
                        // example, 10 + 20 + 0 + 5 + 3 + 2 gives 40. Export and SEZ SGST are never
                        // read here. A change to one of the two tax columns should normally be
                        // mirrored in the other, since they share the same row list in both year
                        // branches.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The IGST subtotal includes the Export and SEZ rows, unlike CGST and
                        // SGST.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The Cess subtotal for 2023 on takes all eight rows, the same list as the
                        // taxable value subtotal. It therefore matches IGST in including Export
                        // and SEZ. With B2C 1.5, B2B 2, Export 0.5 and every other row null, the
                        // result is 1.5 + 2 + 0.5 = 4, because each null row counts as 0.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        // This is the rule before 2023. It is the same set of rows as the branch
                        // above, minus the e-commerce row.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // As in the branch for 2023 on, Export and SEZ are not part of the CGST
                        // and SGST subtotals.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Before 2023 the SGST subtotal uses five rows, the same five as the CGST
                        // line above: B2C, B2B, deemed export, advance tax and reverse charge. It
                        // differs from the 2023 branch only by the e-commerce row. The result
                        // therefore never depends on any Ecom field for an earlier year, even if
                        // those fields hold values.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Before 2023 the IGST subtotal keeps Export and SEZ but drops e-commerce.
                        // That leaves seven rows. For example, B2C 100 + B2B 200 + Export 50 + SEZ
                        // 25 + other rows 0 gives 375. Any EcomIgst value is ignored in this
                        // branch.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The pre-2023 Cess subtotal takes the same seven rows as the pre-2023
                        // taxable value. This is the last assignment of the year-specific block.
                        // Everything after it runs for every year and reads whichever A to G
                        // subtotals the chosen branch has just written.
                        Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalAtoGCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2cCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.B2bCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SezCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DeemedExportCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.AdvTaxCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLTaxableValue = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                         + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                         + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                         - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The CGST adjustment uses the same signs as the taxable value line: minus
                    // credit notes, plus debit notes, plus positive amendments, minus negative
                    // amendments. For example, credit 5.4, debit 1.2, positive 0.3 and negative
                    // 0.1 give -5.4 + 1.2 + 0.3 - 0.1 = -4. All four CGST inputs are rounded to
                    // two places before they are combined.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLCgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The SGST adjustment follows the same sign pattern, with credit notes and
                    // negative amendments subtracted. With only a debit note of 2.5 entered and
                    // the other three rows null, the result is 2.5.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLSgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The IGST adjustment keeps the same signs. Unlike the A to G subtotals, it
                    // has no row that is left out for IGST or kept only for IGST, so all five tax
                    // columns read the same four rows.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLIgst = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.SubTotalItoLCess = -Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.CreditNoteCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.DebitNoteCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.PositiveAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                 - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.NegativeAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                    + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The SGST grand total adds the two SGST subtotals in the same way. It is read
                    // later as the starting point of the Table 5 SGST turnover.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The IGST grand total adds the two IGST subtotals. Because the A to G
                    // subtotal includes Export and SEZ, those rows reach this total and the Table
                    // 5 IGST turnover built from it.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The Cess grand total is the last Table 4 value written. The turnover block
                    // below reads it together with the raw reverse charge and e-commerce Cess
                    // rows.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.TotalSuppliesAndAdvanceCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalAtoGCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.SubTotalItoLCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    // The same year test as above is repeated, so both blocks must use the same
                    // cutoff. Otherwise the subtotal and the turnover would disagree on the
                    // e-commerce row.
                    if (!string.IsNullOrEmpty(FY) && Convert.ToInt32(FY.Substring(0, 4)) >= 2023)
                    {
                        // Turnover is the Table 4 total plus the Table 5 turnover on which tax is
                        // not paid, minus reverse charge and, from 2023, e-commerce. For example,
                        // 940 + 200 - 50 - 40 = 1050. This reads the totals assigned above, so it
                        // must follow them.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The tax columns have no Table 5 "tax not paid" term. They are only the
                        // Table 4 total less the reverse charge and e-commerce tax.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The SGST turnover for 2023 on is the SGST grand total less the reverse
                        // charge and e-commerce SGST. For example, 36 - 3 - 2 = 31. Since both
                        // rows were added into the A to G subtotal, subtracting them here removes
                        // them from turnover again.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The IGST turnover from 2023 subtracts the same two rows from the IGST
                        // grand total. For example, 375 - 10 - 15 = 350. Export and SEZ IGST stay
                        // in the result.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The Cess turnover from 2023 takes the Cess grand total less reverse
                        // charge and e-commerce Cess. It is the last Table 5 value in this branch,
                        // and the Table 10 block reads all five Table 5 turnover values.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.EcomCess ?? 0, 2, MidpointRounding.AwayFromZero);

                        // Table 10 is optional, and the amended turnover is derived only when it
                        // is present and only for 2023 on.
                        if (Table10_PrevYearTranDeclaredInCurrentFY != null)
                        {
                            // The turnover including amendments from earlier years is the Table 5
                            // turnover plus debit note amendments minus credit note amendments.
                            // For example, 1050 + 15 - 25 = 1040. It depends on Table 5 having
                            // been recalculated just before this.
                            Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverTaxableValue = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                            // The CGST turnover with amendments adds the Table 10 debit note
                            // amendment to the Table 5 CGST turnover and subtracts the credit note
                            // amendment. For example, 32 + 1 - 0.5 = 32.5. A null amendment counts
                            // as 0, so the result then equals the Table 5 value.
                            Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            // The SGST turnover with amendments follows the same rule: plus the
                            // debit note amendment, minus the credit note amendment, starting from
                            // the Table 5 SGST turnover.
                            Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverSgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            // The IGST turnover with amendments starts from the Table 5 IGST
                            // turnover written a few lines above, so it picks up that turnover's
                            // reverse charge and e-commerce deductions.
                            Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverIgst = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                            // The Cess turnover with amendments is the last assignment for 2023
                            // on. If Table 10 is null, all five of its totals are skipped, while
                            // Table 5 has already been updated.
                            Table10_PrevYearTranDeclaredInCurrentFY.TotalTurnoverCess = Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        + Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                        - Math.Round(Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0, 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    else
                    {
                        // This is the rule before 2023. Only reverse charge is subtracted, and
                        // Table 10 totals are not touched, so any earlier values remain.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverTaxableValue = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargTaxableValue ?? 0, 2, MidpointRounding.AwayFromZero);

                        // This is the tax column turnover before 2023: the Table 4 total less
                        // reverse charge only.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The SGST turnover before 2023 is the SGST grand total less reverse
                        // charge SGST. For example, 36 - 3 = 33. Any Ecom values stay out of this
                        // result, because they were also left out of the pre-2023 subtotal.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverSgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The IGST turnover before 2023 subtracts only reverse charge IGST from
                        // the IGST grand total, which still includes Export and SEZ.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverIgst = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                        // The Cess turnover before 2023 ends the calculation. After this line
                        // nothing else is assigned, and the method returns with all Table 4 and
                        // Table 5 totals matching the current inputs for an earlier year.
                        Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.TotalTurnoverCess = Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table4_DetailsOfAdvInOutDuringFyTaxPayable?.ReverseChargCess ?? 0, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded in the progress panel's last action rather than shown or
                // rethrown, so editing can continue.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
    }
}
