/*
 * Recomputes the derived totals of two GSTR-9C reconciliation tables, 12 and 14, whenever one of
 * their text boxes changes. Each handler yields briefly and then returns at once if blnFormLoad is
 * set. Otherwise it rounds every input to two decimals, midpoint away from zero, and writes the
 * results back onto the shared table object. A failure is caught inside the handler and stored in
 * ProgressPanel.dbLastAction instead of leaving the async void method.
 */
using System;
using System.Threading.Tasks;
using EvviTo.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static EvviTo.Core.Gstr9C;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.Gstr9;
using Microsoft.Win32;
using Syncfusion.XlsIO;
using System.Windows.Media.Animation;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        /// <summary>
        /// Table 12 handler. Audited ITC is annual ITC plus ITC booked in earlier years and claimed
        /// this year, minus ITC booked this year. Unreconciled ITC is the GSTR-9 claim minus that
        /// audited figure. For example, annual 1000, earlier 200 and current 150 give 1050; with a
        /// GSTR-9 claim of 1100 the unreconciled ITC is 50.
        /// </summary>
        private async void CalculateTotalForTable12(object sender, TextChangedEventArgs e)
        {
            // The await hands control back to the caller, so the values are read after the current
            // text-change event has finished.
            await Task.Delay(10);

            // The flag is tested after the delay, so its value when the handler resumes decides
            // whether the totals are updated.
            if (blnFormLoad) return;

            try
            {
                if (Table12_ReconciliationOfNetItc != null)
                {
                    // A null amount counts as zero. This total must be assigned before the next
                    // statement, which reads it back to get the unreconciled value.
                    Table12_ReconciliationOfNetItc.ItcAvailAsPerAuditedFinStatement = Math.Round(Table12_ReconciliationOfNetItc?.ItcAvailAsPerAnnualFinStatement ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            + Math.Round(Table12_ReconciliationOfNetItc?.ItcBookedInEarlierFYsClaimedInCurrFY ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                            - Math.Round(Table12_ReconciliationOfNetItc?.ItcBookedInCurrFY ?? 0, 2, MidpointRounding.AwayFromZero);

                    // A positive result means GSTR-9 claims more ITC than the audited statement
                    // shows, and a negative one means it claims less.
                    Table12_ReconciliationOfNetItc.UnReconciledItc = Math.Round(Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                            - Math.Round(Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and recorded here rather than rethrown, so a bad value
                // leaves the previous totals in place.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
        /// <summary>
        /// Table 14 handler. It works like the Table 12 handler but sums eligible ITC over
        /// seventeen expense heads instead of three terms.
        /// </summary>
        private async void CalculateTotalForTable14(object sender, TextChangedEventArgs e)
        {
            await Task.Delay(10);

            if (blnFormLoad) return;

            try
            {
                if (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail != null)
                {
                    // The total is the sum of the seventeen eligible-ITC amounts, from purchases
                    // through the two "any other expense" rows. Each amount is rounded before it
                    // is added, and a null amount counts as zero.
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.TotalAmtElgItcAvailed = Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1ElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                                + Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2ElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero);

                    // This reads the total assigned just above, so the two assignments must stay
                    // in this order. Unreconciled ITC is the GSTR-9 claim minus the total; a claim
                    // of 500 against a total of 480 gives 20.
                    Table14_ReconciliationOfItcDeclInGstr9WithItcAvail.UnReconciledItc = Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0, 2, MidpointRounding.AwayFromZero)
                                                                                        - Math.Round(Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0, 2, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception ex)
            {
                // Same handling as Table 12: the error message is stored in
                // ProgressPanel.dbLastAction and the table keeps whatever values were already
                // assigned.
                ProgressPanel.dbLastAction = Logger.ErrorMsg(ex);
            }
        }
    }
}
