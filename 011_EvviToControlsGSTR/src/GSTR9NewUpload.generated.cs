/*
 * Marks which GSTR-9 schedule tabs hold data by turning fifteen tab headers bold.
 * MarkSchedulesWithData first resets every tab to regular weight, then tests each schedule's
 * backing data and bolds only the tabs whose test passes, so calling it again after the data
 * changes un-bolds tabs that have since been emptied. Single-object schedules (tables 4 to 16) are
 * tested on their totals and amounts. List-based schedules (tables 17, 18, the offset tabs and 8A)
 * are tested on row contents or row presence. Any exception is passed to Logger.DBError together
 * with ProgressPanel instead of propagating.
 */
namespace EvviTo.Controls.GSTR {
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shell;
    
    
    /// <summary>
    /// GSTR9NewUpload
    /// </summary>
    public partial class GSTR9NewUpload : ApiUCBase {
        
        /// <summary>
        /// Needs no arguments because it reads the schedule properties of this control and of
        /// DataSource directly. Each tab's test is independent of the others, so the tests can be
        /// reordered or new tabs added without affecting existing results.
        /// </summary>
        private void MarkSchedulesWithData()
        {
            // The whole body shares one try block. An exception thrown by any test stops the
            // remaining tests, and tabs not yet reached keep the regular weight set below.
            try
            {
                // Resetting all fifteen tabs before testing means bold is never carried over from
                // an earlier call. A tab is bold afterwards only if its own test passed on this
                // run.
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

                // The pattern "?.Prop ?? 0" treats a missing table object the same as a zero
                // amount, so a null Table4 leaves the tab regular rather than throwing. The
                // comparison is != 0, so negative amounts count as data. For example, a
                // TotalSuppliesAndAdvanceCgst of -50 with every other total 0 still bolds the tab.
                if ((Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceTaxableValue ?? 0) != 0 ||
                  (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCgst ?? 0) != 0 ||
                  (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceSgst ?? 0) != 0 ||
                  (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceIgst ?? 0) != 0 ||
                  (Table4_DetailsOfAdvInOutDuringFyTaxPayable?.TotalSuppliesAndAdvanceCess ?? 0) != 0)
                    TabTable4.FontWeight = FontWeights.Bold;

                // Only the turnover-not-paid taxable value and the total-turnover columns are
                // tested, not every line of table 5. Data held only in other table 5 fields does
                // not bold the tab unless it also appears in one of these totals.
                if ((Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TurnoverTaxNotPaidTaxableValue ?? 0) != 0 ||
                  (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverTaxableValue ?? 0) != 0 ||
                  (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCgst ?? 0) != 0 ||
                  (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverSgst ?? 0) != 0 ||
                  (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverIgst ?? 0) != 0 ||
                  (Table5_DetailsOfOutSupplyDuringFyNoTaxPayable?.TotalTurnoverCess ?? 0) != 0)
                    TabTable5.FontWeight = FontWeights.Bold;

                // Bolds when either the 3B-derived ITC amounts or the total ITC availed amounts
                // are nonzero for any of CGST, SGST, IGST or cess.
                if ((Table6_DetailsOfItcAvailedDuringFY?.Itc3BCgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.Itc3BSgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.Itc3BIgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.Itc3BCess ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedSgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedIgst ?? 0) != 0 ||
                  (Table6_DetailsOfItcAvailedDuringFY?.TotalItcAvailedCess ?? 0) != 0)
                    TabTable6.FontWeight = FontWeights.Bold;

                // Tests both the reversed totals and the net ITC available. A table where
                // reversals exactly cancel to a zero net still bolds, as long as the reversal
                // totals themselves are nonzero.
                if ((Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedSgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedIgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.TotalItcReversedCess ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableSgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableIgst ?? 0) != 0 ||
                  (Table7_DetailsOfItcReversedAndIneligibleItc?.NetItcAvailableCess ?? 0) != 0)
                    TabTable7.FontWeight = FontWeights.Bold;

                // Covers three groups, four tax heads each: the 2A ITC figures, the lapsed-ITC
                // totals and the DifferenceABC amounts. A nonzero value in any one of the twelve
                // bolds the tab.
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
                    TabTable8.FontWeight = FontWeights.Bold;

                // Tests the four tax-payable heads plus interest, late fees, penalty and other
                // payable. Any one nonzero amount, positive or negative, is enough.
                if ((Table9_DetailsOfTaxPaid?.IgstTaxPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.CgstTaxPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.SgstTaxPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.CessTaxPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.InterestPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.LateFeesPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.PenaltyPayable ?? 0) != 0 ||
                  (Table9_DetailsOfTaxPaid?.OtherPayable ?? 0) != 0)
                    TabTable9.FontWeight = FontWeights.Bold;

                // Checks all twenty-three amount fields of table 10: debit-note and credit-note
                // amendments, ITC reversal, ITC availed and total turnover. The same null-to-zero
                // and nonzero rules apply as for the earlier tables.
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
                    TabTable10.FontWeight = FontWeights.Bold;


                // Table 14 is tested only on its four tax-payable heads and interest payable.
                if ((Table14_DifferentialTaxPaid?.IgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.CgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.SgstTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.CessTaxPayable ?? 0) != 0 ||
                    (Table14_DifferentialTaxPaid?.InterestPayable ?? 0) != 0)
                    TabTable14.FontWeight = FontWeights.Bold;

                // Table 15 bolds if any refund figure (claimed, sanctioned, rejected or pending)
                // or any demand figure (raised, paid or pending, including interest, penalty and
                // late fee) is nonzero.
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
                    TabTable15.FontWeight = FontWeights.Bold;

                // For composition supplies only the taxable value is tested. Deemed supply and
                // goods-sent-not-returned are tested on taxable value and all four tax heads.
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
                    TabTable16.FontWeight = FontWeights.Bold;

                // From here the data comes from collections on DataSource, which is dereferenced
                // without a null check. If it throws, the catch block handles it and every tab
                // from this point on stays regular. A null or empty collection skips the inner
                // test and leaves the tab regular.
                if (DataSource.Table17_HsnOutSupplySummary != null && DataSource.Table17_HsnOutSupplySummary.Count() > 0)
                {
                    // Uses > 0 rather than != 0, so a row counts only if it has a non-empty HsnSac
                    // or a positive CGST, IGST or SGST. For example, a row with null HsnSac and
                    // Cgst of -50 does not count. Cess is not examined. One qualifying row is
                    // enough to bold the tab.
                    if (DataSource.Table17_HsnOutSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac) == false || x.Cgst > 0 || x.Igst > 0 || x.Sgst > 0).Count() > 0)
                        TabTable17.FontWeight = FontWeights.Bold;
                }

                // Same test as table 17, applied to the inward HSN summary collection.
                if (DataSource.Table18_HsnInSupplySummary != null && DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // A row qualifies on a non-empty HsnSac or a positive CGST, IGST or SGST. Rows
                    // holding only negative or cess amounts leave the tab regular.
                    if (DataSource.Table18_HsnInSupplySummary.Where(x => string.IsNullOrEmpty(x.HsnSac) == false || x.Cgst > 0 || x.Igst > 0 || x.Sgst > 0).Count() > 0)
                        TabTable18.FontWeight = FontWeights.Bold;
                }

                // The payment-of-tax tab takes its state from the liability-details collection. A
                // null or empty collection leaves it regular.
                if (DataSource.TaxPayableAndOffsetLiabilityDetails != null && DataSource.TaxPayableAndOffsetLiabilityDetails.Count() > 0)
                {
                    // Only the CGST and SGST fees, interest and other-payable columns are
                    // compared, each against > 0. A row carrying amounts only in other columns
                    // does not bold the tab.
                    if (DataSource.TaxPayableAndOffsetLiabilityDetails.Where(x => x.CgstFeesPayable > 0 || x.SgstFeesPayable > 0 || x.CgstInterestPayable > 0 || x.SgstInterestPayable > 0 || x.CgstOtherPayable > 0 || x.SgstOtherPayable > 0).Count() > 0)
                        TabPaymentOfTax.FontWeight = FontWeights.Bold;
                }

                // Unlike the tests above, row contents are not examined here. Any non-empty
                // summary collection bolds the offset-summary tab, even if all its amounts are
                // zero.
                if (DataSource.TaxPaidAndOffsetSummary != null && DataSource.TaxPaidAndOffsetSummary.Count() > 0)
                    TabOffsetSummary.FontWeight = FontWeights.Bold;

               // Table8ADetails is read from this control, not from DataSource, and is
               // null-checked separately. When it is null the 8A tab stays regular.
               if(Table8ADetails != null)
                {
                    // The tab bolds if at least one of the four lists (B2B, B2BA, CDN, CDNA) is
                    // non-null and contains an entry. The entries themselves are not inspected, so
                    // a single empty-valued record still counts.
                    if ((Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0) ||
                        (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0) ||
                        (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0) ||
                        (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0) )
                        TabTable8ADetails.FontWeight = FontWeights.Bold;
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
        }
    }
}
