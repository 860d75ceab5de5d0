/*
 * Recomputes the derived totals and reconciliation differences for tables 9, 12 and 14 of the
 * upload form whenever a text-changed event fires. The three handlers follow one pattern: skip
 * while blnFormLoad is set, skip if their table object is null, combine the table's input fields
 * after rounding each to two decimals, then write the results back into properties of that same
 * object. Within each handler a total is written before the difference that reads it, so the
 * difference uses the freshly computed total. Exceptions are caught and the result of
 * Logger.ErrorMsg is stored in ProgressPanel.dbLastAction instead of propagating.
 */
using System;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// This class partially written to Calculate the Totals textbox
    /// It is used to find the total of columns/rows often. So it is moved here.
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        #region Totals in the Grid Textbox
        /// <summary>
        /// Text-changed handler for table 9; sender and e are not read, so it recomputes every
        /// table 9 total no matter which textbox changed. It writes four "to be paid" totals (CGST,
        /// SGST, IGST, Cess), each the sum of fifteen fields: eleven rate rows (5, 12, 18 and 28
        /// percent, each with and without RC, plus 3, Pt25 and Pt10) and the interest, late fee,
        /// penalty and others rows. It then writes four unreconciled differences, each being amount
        /// paid minus the total to be paid that was just computed.
        /// </summary>
        private void CalculateTotalForTable9(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true the handler returns at once, so no totals are computed or
            // overwritten; values present on the object at that time stay as they are.
            if (blnFormLoad) return;
            // Failures in any of the additions or property writes land in the catch below; totals
            // already assigned before the failure keep their new values, and later ones keep their
            // old values.
            try
            {
                // When the table object is null the handler does nothing and raises no error. A
                // null field inside the object counts as 0 through the "?? 0" operators, so an
                // empty row adds nothing. Each term is rounded to two decimals with
                // MidpointRounding.AwayFromZero before it is added, so a midpoint such as 0.125
                // becomes 0.13 (not 0.12 as banker's rounding would give) and -0.125 becomes
                // -0.13. The sum therefore works on already-rounded terms.
                if (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable != null)
                {
                    //Total Amount To be Paid in CGST

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCgst = Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Total Amount To be Paid in SGST

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidSgst = Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeSgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltySgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Total Amount To be Paid in IGST

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidIgst = Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyIgst ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Total Amount To be Paid in Cess

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.TotalAmtTobePaidCess = Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28PercentRC ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess3Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt25Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt10Percent ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCess ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCess ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Un-Reconciled Payment To be Paid in Cgst

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentCgst =
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Un-Reconciled Payment To be Paid in Sgst

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentSgst =
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidSgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Un-Reconciled Payment To be Paid in Igst

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentIgst =
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidIgst ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0, 2, MidpointRounding.AwayFromZero);

                    //Un-Reconciled Payment To be Paid in Cess

                    Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable.UnReconciledPaymentCess =
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCess ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the value returned by Logger.ErrorMsg is kept in
                // ProgressPanel.dbLastAction, and the event continues as if handled.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Text-changed handler for table 12 that derives ITC as per the audited statement from
        /// three inputs and then compares it with the ITC claimed in GSTR9. The two assignments
        /// must stay in this order because the second reads the property the first writes.
        /// </summary>
        private void CalculateTotalForTable12(object sender, TextChangedEventArgs e)
        {
            // Same load guard as table 9: nothing is recalculated while blnFormLoad is true.
            if (blnFormLoad) return;
            // Any exception from the two assignments is caught below and not rethrown.
            try
            {
                // A null table object skips both calculations; null fields inside it are treated
                // as 0.
                if (Table12_ReconciliationOfNetItc != null)
                {
                    // Annual statement ITC plus ITC booked in earlier years but claimed this year,
                    // minus ITC booked in the current year, each rounded to two decimals first.
                    // Example: 500.00 + 50.00 - 30.00 gives 520.00. The result can be negative if
                    // the subtracted amount is the larger.
                    Table12_ReconciliationOfNetItc.ItcAvailAsPerAuditedFinStatement =
                        Math.Round(Table12_ReconciliationOfNetItc?.ItcAvailAsPerAnnualFinStatement ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table12_ReconciliationOfNetItc?.ItcBookedInEarlierFYsClaimedInCurrFY ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table12_ReconciliationOfNetItc?.ItcBookedInCurrFY ?? 0, 2, MidpointRounding.AwayFromZero);

                    // Claimed in GSTR9 minus the audited figure just stored above; that stored
                    // figure is rounded again on reading, which does not change an already
                    // two-decimal value. Continuing the example, a claim of 600.00 gives 600.00 -
                    // 520.00 = 80.00, and a claim of 500.00 gives -20.00.
                    Table12_ReconciliationOfNetItc.UnReconciledItc =
                        Math.Round(Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // As in the other handlers, the error is recorded through Logger.ErrorMsg into
                // ProgressPanel.dbLastAction and swallowed.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Text-changed handler for table 14 that adds up the eligible ITC availed across seventeen
        /// expense heads and compares the sum with the ITC claimed in GSTR9. The total is assigned
        /// first, so the unreconciled figure reads the value computed in this same call.
        /// </summary>
        private void CalculateTotalForTable14(object sender, TextChangedEventArgs e)
        {
            // While blnFormLoad is true the handler returns without touching table 14.
            if (blnFormLoad) return;
            try
            {
                // Null object means no work; null heads inside it contribute 0 to the sum through
                // "?? 0".
                if (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail != null)
                {
                    // Sum of the seventeen heads, from purchases through AnyOthExp2, each rounded
                    // to two decimals with midpoints away from zero before adding. Example: heads
                    // of 100.125 and 50.004 with all others empty round to 100.13 and 50.00,
                    // giving 150.13.
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.TotalAmtElgItcAvailed =
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1ElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2ElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero);

                    // ItcClaimedInGstr9 minus the total stored just above. With a claim of 200.00
                    // and the 150.13 total from the example, the result is 49.87; a claim below
                    // the total gives a negative value.
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.UnReconciledItc =
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero) -
                        Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // The exception stops the remaining assignments, is not rethrown, and only the
                // Logger.ErrorMsg result reaches ProgressPanel.dbLastAction.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        #endregion
    }
}
