/*
 * Works out the balance still owed under each tax head (IGST, CGST, SGST and Cess) and under each
 * component (tax, interest, penalty, late fee, others and total). It then hands that balance to a
 * payment handler, or builds a filing-confirmation message for a WhatsApp handler. The calculation
 * writes into the shared BalanceTaxPayable object, and the pay button passes that same object on.
 * The pay button therefore reports whatever the last recalculation left there. Every handler
 * catches and logs its own exceptions, so a failure never reaches the user interface.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for CMP08Upload.xaml
    /// </summary>
    public partial class CMP08Upload : ApiUCBase
    {
        #region Methods

        /// <summary>
        /// Runs on a text change and rebuilds every balance field from the two offset-detail
        /// sources. Nothing is added to the old values, so running it many times gives the same
        /// result as running it once.
        /// </summary>
        private void CalculateBalanceTaxPayable(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Each of the four terms is rounded to two places before the sum. Example:
                // reverse-charge payable 100.456 gives 100.46, minus 40 paid gives 60.46, plus
                // other payable 50.004 (50.00) minus 10 paid gives 100.46. A null source, or a
                // null field in it, counts as 0. Math.Round rounds midpoints to even by default,
                // so 0.125 becomes 0.12. The result is not clamped, so it goes negative when more
                // was paid in cash than was payable.
                BalanceTaxPayable.IgstTaxPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstTaxPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTaxPaidByCash ?? 0, 2);
                BalanceTaxPayable.IgstInterestPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstInterestPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstInterestPaidByCash ?? 0, 2);
                BalanceTaxPayable.IgstPenaltyPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstPenaltyPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstPenaltyPaidByCash ?? 0, 2);
                BalanceTaxPayable.IgstLateFeePayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstLateFeePaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstLateFeePaidByCash ?? 0, 2);
                BalanceTaxPayable.IgstOthersPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstOthersPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstOthersPaidByCash ?? 0, 2);
                // The total comes from the sources' own Total fields and is not the sum of the
                // IGST rows above. It matches those rows only when the sources' totals do.
                BalanceTaxPayable.IgstTotalPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.IgstTotalPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTotalPaidByCash ?? 0, 2);

                // CGST uses the same formula: both sources' payable minus their cash-paid amount,
                // each term rounded to two places first.
                BalanceTaxPayable.CgstTaxPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstTaxPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTaxPaidByCash ?? 0, 2);
                BalanceTaxPayable.CgstInterestPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstInterestPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstInterestPaidByCash ?? 0, 2);
                BalanceTaxPayable.CgstPenaltyPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstPenaltyPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstPenaltyPaidByCash ?? 0, 2);
                BalanceTaxPayable.CgstLateFeePayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstLateFeePaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstLateFeePaidByCash ?? 0, 2);
                BalanceTaxPayable.CgstOthersPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstOthersPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstOthersPaidByCash ?? 0, 2);
                BalanceTaxPayable.CgstTotalPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CgstTotalPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTotalPaidByCash ?? 0, 2);

                // SGST repeats the same per-component formula over the same two sources.
                BalanceTaxPayable.SgstTaxPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstTaxPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTaxPaidByCash ?? 0, 2);
                BalanceTaxPayable.SgstInterestPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstInterestPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstInterestPaidByCash ?? 0, 2);
                BalanceTaxPayable.SgstPenaltyPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstPenaltyPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstPenaltyPaidByCash ?? 0, 2);
                BalanceTaxPayable.SgstLateFeePayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstLateFeePaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstLateFeePaidByCash ?? 0, 2);
                BalanceTaxPayable.SgstOthersPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstOthersPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstOthersPaidByCash ?? 0, 2);
                BalanceTaxPayable.SgstTotalPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.SgstTotalPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTotalPaidByCash ?? 0, 2);

                // Cess also follows the pattern, and its total again comes from the sources' Total
                // fields, not from these rows.
                BalanceTaxPayable.CessTaxPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessTaxPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTaxPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTaxPaidByCash ?? 0, 2);
                BalanceTaxPayable.CessInterestPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessInterestPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessInterestPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessInterestPaidByCash ?? 0, 2);
                BalanceTaxPayable.CessPenaltyPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessPenaltyPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessPenaltyPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessPenaltyPaidByCash ?? 0, 2);
                BalanceTaxPayable.CessLateFeePayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessLateFeePaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessLateFeePayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessLateFeePaidByCash ?? 0, 2);
                BalanceTaxPayable.CessOthersPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessOthersPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessOthersPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessOthersPaidByCash ?? 0, 2);
                BalanceTaxPayable.CessTotalPayable = Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsRevCharge?.CessTotalPaidByCash ?? 0, 2) + Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTotalPayable ?? 0, 2) - Math.Round(TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTotalPaidByCash ?? 0, 2);


            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown. An exception partway through leaves
                // the fields assigned before it updated and the rest holding their earlier values.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Hands the current BalanceTaxPayable to whoever is subscribed to ChallanThroughChrome.
        /// The figures are not recomputed here, so they are only as fresh as the last text-change
        /// recalculation.
        /// </summary>
        private void btnPayBalanceTax_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The null-conditional Invoke means a click with no subscriber does nothing at
                // all.
                ChallanThroughChrome?.Invoke(sender, new CiEntityBalanceTaxPayableEventArgs { EntityBalanceTaxPayableDataSource = BalanceTaxPayable });
            }
            catch (Exception ex)
            {
                // A failure inside a subscriber's handler ends up here and is only logged.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Builds a confirmation text from the filing details and raises SendWhatsApp with it, once
        /// two checks pass. Each check ends the method with a message box, before any text is
        /// built.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Month code "00" is the all-months choice. A single month is needed to name the
                // return period in the message.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                // A null or empty acknowledgement number is treated as a return that has not been
                // filed.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }

                // Looks up the display name for the month code. If no entry matches,
                // FirstOrDefault yields null, the .Name access throws, and the exception is logged
                // below.
                string ReturnMonth = SharedLists.MonthListWithAll.FirstOrDefault(x => x.Code == Month).Name;
                // Substring(2) drops the first two characters of FilingPeriod, so a value of
                // 052023 yields 2023. A FilingPeriod shorter than two characters, or null, throws
                // and falls into the catch.
                string details = string.Format("Dear {0} ({1}) , Your CMP-08 for {2}-{3} has been filed on {4} with ARN {5} ", TaxPayerName, GSTIN, ReturnMonth, FilingPeriod.Substring(2), ReturnDate, ReturnAckNo);

                // Only the composed text is filled in for the message, and raising the event is
                // skipped when nothing is subscribed.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs { base64data = "", WhatsAppMsgText = details });
            }
            catch (Exception ex)
            {
                // Errors from the month lookup, string formatting or the subscriber are only
                // logged, so the user gets no message in those cases.
                Logger.Error(ex);
            }
        }

        #endregion


    }
}
