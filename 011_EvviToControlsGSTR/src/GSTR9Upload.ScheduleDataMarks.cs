/*
 * Shows in bold the tabs of the GSTR9Upload control whose schedule holds data, and leaves the rest
 * in regular weight. One method does all the work: it resets every tab to regular, then runs a
 * separate test for each schedule, and each test can only switch its own tab to bold. Tables 4 to
 * 16 are read from per-table members of the control and pass when any listed amount is non-zero.
 * Tables 17 and 18, payment of tax and the offset summary are read as collections from DataSource,
 * and Table 8A details from their own member. Any exception is logged rather than thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9Upload.xaml
    /// </summary>
    public partial class GSTR9Upload : ApiUCBase
    {
        /// <summary>
        /// Recomputes all fifteen tab weights from the current data on every call and changes
        /// nothing but FontWeight, so calling it again after the data changes brings the tabs up to
        /// date.
        /// </summary>
        private void MarkSchedulesWithData()
        {
            // The reset has to run before the tests. The tests only ever set Bold, so without it a
            // tab bolded on an earlier call would stay bold after its data had been cleared.
            try
            {
                // Reset all to regular weight first
                TabTable4.FontWeight = FontWeights.Regular;
                TabTable5.FontWeight = FontWeights.Regular;
                TabTable6.FontWeight = FontWeights.Regular;
                TabTable7.FontWeight = FontWeights.Regular;
                TabTable8.FontWeight = FontWeights.Regular;
                TabTable9.FontWeight = FontWeights.Regular;
                TabTable10.FontWeight = FontWeights.Regular;
                TabTable14.FontWeight = FontWeights.Regular;
                TabTable15.FontWeight = FontWeights.Regular;
                TabTable16.FontWeight = FontWeights.Regular;
                TabTable17.FontWeight = FontWeights.Regular;
                TabTable18.FontWeight = FontWeights.Regular;
                TabTable8ADetails.FontWeight = FontWeights.Regular;
                TabOffsetSummary.FontWeight = FontWeights.Regular;
                TabPaymentOfTax.FontWeight = FontWeights.Regular;

                // Table4 - Check if there's any non-zero data
                if ((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0) != 0 ||
                    (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0) != 0 ||
                    (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0) != 0 ||
                    (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0) != 0 ||
                    (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0) != 0)
                {
                    // If the Table4 object is null, ?. and ?? 0 turn every term into 0 and the tab
                    // stays regular. Otherwise any non-zero value is enough, negative ones
                    // included: with all totals 0 except TotalSuppliesAndAdvanceIgst = -10, the
                    // tab turns bold. Only these five total fields are inspected.
                    TabTable4.FontWeight = FontWeights.Bold;
                }

                // Table5
                if ((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0) != 0 ||
                    (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0) != 0 ||
                    (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0) != 0 ||
                    (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0) != 0 ||
                    (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0) != 0 ||
                    (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0) != 0)
                {
                    // Same rule for Table5. The tab passes when the TurnoverTaxNotPaid taxable
                    // value or any of the five TotalTurnover amounts is non-zero.
                    TabTable5.FontWeight = FontWeights.Bold;
                }

                // Table6
                if ((Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0) != 0 ||
                    (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0) != 0)
                {
                    // Bold when any of the four Itc3B amounts or the four TotalItcAvailed amounts
                    // is non-zero. No other Table6 field takes part in the test, so values held
                    // only in other fields leave the tab regular.
                    TabTable6.FontWeight = FontWeights.Bold;
                }

                // Table7
                if ((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableSgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableIgst ?? 0) != 0 ||
                    (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCess ?? 0) != 0)
                {
                    // Table7 is judged on its four TotalItcReversed amounts and its four
                    // NetItcAvailable amounts, one for each of CGST, SGST, IGST and cess.
                    TabTable7.FontWeight = FontWeights.Bold;
                }

                // Table8
                if ((Table8_OtherItcRelatedInfo?.Itc2aCgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.Itc2aSgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.Itc2aIgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.Itc2aCess ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.TotalItcLapsedCgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.TotalItcLapsedSgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.TotalItcLapsedIgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.TotalItcLapsedCess ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.DifferenceABCCgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.DifferenceABCSgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.DifferenceABCIgst ?? 0) != 0 ||
                    (Table8_OtherItcRelatedInfo?.DifferenceABCCess ?? 0) != 0)
                {
                    // Twelve fields across Itc2a, TotalItcLapsed and DifferenceABC. The terms are
                    // joined by ||, so one non-zero value is enough, and evaluation stops at the
                    // first one it finds.
                    TabTable8.FontWeight = FontWeights.Bold;
                }

                // Table9
                if ((Table9_DetailsOfTaxPaid?.IgstTaxPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.CgstTaxPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.SgstTaxPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.CessTaxPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.InterestPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.LateFeesPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.PenaltyPayable ?? 0) != 0 ||
                    (Table9_DetailsOfTaxPaid?.OtherPayable ?? 0) != 0)
                {
                    // Besides the four tax heads, interest, late fees, penalty and other payable
                    // also count. Example: all zero except LateFeesPayable = 200 gives a bold tab.
                    TabTable9.FontWeight = FontWeights.Bold;
                }

                // Table10
                if ((Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentTaxableValue ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentSgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentIgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.DebitNoteAmendmentCess ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentTaxableValue ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentSgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentIgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.CreditNoteAmendmentCess ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalCgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalSgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalIgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcReversalCess ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedCgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedSgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedIgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.ItcAvailedCess ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverTaxableValue ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverCgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverSgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverIgst ?? 0) != 0 ||
                    (Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnoverCess ?? 0) != 0)
                {
                    // Twenty-three fields: five each for the debit-note amendment, the credit-note
                    // amendment and total turnover, and four each for ItcReversal and ItcAvailed.
                    // A single non-zero field among them bolds the tab.
                    TabTable10.FontWeight = FontWeights.Bold;
                }

                // Table14
                if ((Table14_DifferentialTaxPaid?.IgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.CgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.SgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.CessTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.InterestPayable ?? 0) != 0)
                {
                    // For Table14 only the four TaxPayable heads and InterestPayable are tested.
                    TabTable14.FontWeight = FontWeights.Bold;
                }

                // Table15
                if ((Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundClaimedSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundClaimedIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundRejectedSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundRejectedIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundPendingCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundPendingSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundPendingIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.RefundPendingCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandInterest ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPenalty ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandLateFee ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidInterest ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidPenalty ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidLateFee ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingSgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingIgst ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCess ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingInterest ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingPenalty ?? 0) != 0 ||
                    (Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingLateFee ?? 0) != 0)
                {
                    // Table15 spans refunds claimed, sanctioned, rejected and pending, four heads
                    // each, and tax demand raised, paid and pending. The demand groups add
                    // interest, penalty and late fee to the four heads. Any single non-zero field
                    // bolds the tab.
                    TabTable15.FontWeight = FontWeights.Bold;
                }

                // Table16
                if ((Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.CompositionSupplyTaxableValue ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyTaxableValue ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyCgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplySgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyIgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.DeemedSupplyCess ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedTaxableValue ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedCgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedSgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedIgst ?? 0) != 0 ||
                    (Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc?.GoodsSentNotReturnedCess ?? 0) != 0)
                {
                    // Table16 counts the composition supply taxable value and the taxable value
                    // and four tax heads of both the deemed-supply group and the
                    // goods-sent-not-returned group.
                    TabTable16.FontWeight = FontWeights.Bold;
                }

                // Table17
                if (DataSource.Table17_HsnOutSupplySummary != null && DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    // From here on, the data comes from DataSource collections rather than single
                    // objects, and the outer test keeps Where from running on a null collection. A
                    // row counts when HsnSac is non-empty, or when Cgst, Igst or Sgst is strictly
                    // positive. A row with an empty HsnSac and Cgst = -5 therefore does not bold
                    // the tab, unlike the non-zero tests above. An empty collection also leaves
                    // the tab regular.
                    if (DataSource.Table17_HsnOutSupplySummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) || x.Cgst > 0 || x.Igst > 0 || x.Sgst > 0).Count() > 0)
                    {
                        // Reached only when at least one row passes the test, however many other
                        // rows are blank.
                        TabTable17.FontWeight = FontWeights.Bold;
                    }
                }

                // Table18
                if (DataSource.Table18_HsnInSupplySummary != null && DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // Table18 uses exactly the rule of Table17, applied to the inward HSN summary
                    // rows: non-empty HsnSac, or a positive Cgst, Igst or Sgst.
                    if (DataSource.Table18_HsnInSupplySummary.Where(x => !string.IsNullOrEmpty(x.HsnSac) || x.Cgst > 0 || x.Igst > 0 || x.Sgst > 0).Count() > 0)
                    {
                        TabTable18.FontWeight = FontWeights.Bold;
                    }
                }

                // Payment of Tax
                if (DataSource.TaxPayableAndOffsetLiabilityDetails != null && DataSource.TaxPayableAndOffsetLiabilityDetails.Count() > 0)
                {
                    // A row counts only when one of its CGST or SGST fees, interest or other
                    // payable amounts is strictly positive. The lambda reads no other field, so
                    // rows with only zero or negative values in these six leave the tab regular.
                    if (DataSource.TaxPayableAndOffsetLiabilityDetails.Where(x =>
                        x.CgstFeesPayable > 0 || x.SgstFeesPayable > 0 || x.CgstInterestPayable > 0 ||
                        x.SgstInterestPayable > 0 || x.CgstOtherPayable > 0 || x.SgstOtherPayable > 0).Count() > 0)
                    {
                        // As with Tables 17 and 18, a single passing row is enough, whatever the
                        // other rows hold.
                        TabPaymentOfTax.FontWeight = FontWeights.Bold;
                    }
                }

                // Offset Summary
                if (DataSource.TaxPaidAndOffsetSummary != null && DataSource.TaxPaidAndOffsetSummary.Count() > 0)
                {
                    // No value is inspected here. Any entry at all bolds the offset summary tab,
                    // so a list holding a single all-zero row still marks it.
                    TabOffsetSummary.FontWeight = FontWeights.Bold;
                }

                // Table 8-A Details
                if (Table8ADetails != null)
                {
                    // A null Table8ADetails skips the whole test and the tab stays regular.
                    // Otherwise the tab turns bold when at least one of B2B, B2BA, CDN or CDNA has
                    // an element. Each collection is null-checked on its own, so one null list
                    // does not prevent the others from being checked.
                    if ((Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0) ||
                        (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0) ||
                        (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0) ||
                        (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0))
                    {
                        // The contents of the entries are never read. One record in any of the
                        // four lists marks the Table 8A tab.
                        TabTable8ADetails.FontWeight = FontWeights.Bold;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere ends the method early. Tabs already bolded keep Bold, and
                // tabs not yet reached stay Regular from the reset, even if they hold data. The
                // error goes to Logger.DBError together with ProgressPanel and is not rethrown, so
                // the caller carries on as if the marking had finished.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
