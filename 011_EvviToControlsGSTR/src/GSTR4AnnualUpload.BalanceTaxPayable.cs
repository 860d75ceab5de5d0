/*
 * Recomputes the balance of tax still payable under IGST, CGST, SGST and cess from two offset
 * records, one for reverse charge and one for other liabilities, and writes the results into
 * BalanceTaxPayable. It runs whenever a bound text box changes, so the balances stay in step with
 * each edit.
 */
using System;
using System.Windows.Controls;
using EvviTo.Controls.Common;
using static EvviTo.Core.GSTR4AnnualReturnSummary;
using static EvviTo.Core.SharedModel;
using EvviTo.API;
using EvviTo.Core;
using Newtonsoft.Json;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {

        /// <summary>
        /// Signature matches a TextChanged handler; the sender and event arguments are not read, so
        /// any change triggers a full recalculation.
        /// </summary>
        private void CalculateBalanceTaxPayable(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Any exception is logged rather than rethrown, and fields already assigned before the
            // failure keep their new values.
            try
            {
                // Each term is rounded to two places before subtraction, and a null record or
                // field counts as 0, so a missing offset record simply contributes nothing.
                // Example: reverse-charge payable 100.456 becomes 100.46 and paid is 40; other
                // payable is 50.004 and paid is 10. That gives 100.46 - 40 + 50.00 - 10 = 100.46.
                BalanceTaxPayable.IgstTaxPayable = Math.Round(OffsetDetailRevCharge?.IgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.IgstPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.IgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.IgstPaid ?? 0, 2);
                // Interest follows the same rule: payable minus paid, summed over both offset
                // records.
                BalanceTaxPayable.IgstInterestPayable = Math.Round(OffsetDetailRevCharge?.IgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.IgstInterestPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.IgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.IgstInterestPaid ?? 0, 2);
                // Must run after the two lines above, because it reads the values they have just
                // written.
                BalanceTaxPayable.IgstTotalPayable = Math.Round(BalanceTaxPayable?.IgstTaxPayable ?? 0, 2) + Math.Round(BalanceTaxPayable?.IgstInterestPayable ?? 0, 2);

                BalanceTaxPayable.CgstTaxPayable = Math.Round(OffsetDetailRevCharge?.CgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.CgstPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.CgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.CgstPaid ?? 0, 2);
                BalanceTaxPayable.CgstInterestPayable = Math.Round(OffsetDetailRevCharge?.CgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.CgstInterestPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.CgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.CgstInterestPaid ?? 0, 2);
                // Late fee is computed only for CGST and SGST; IGST and cess have no late-fee
                // component here.
                BalanceTaxPayable.CgstLateFeePayable = Math.Round(OffsetDetailRevCharge?.CgstLateFeePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.CgstLateFeePaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.CgstLateFeePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.CgstLateFeePaid ?? 0, 2);
                // The CGST total adds tax, interest and late fee, each rounded again to two
                // places, so it depends on the three assignments above being done first.
                BalanceTaxPayable.CgstTotalPayable = Math.Round(BalanceTaxPayable.CgstTaxPayable ?? 0, 2) + Math.Round(BalanceTaxPayable.CgstInterestPayable ?? 0, 2) + Math.Round(BalanceTaxPayable.CgstLateFeePayable ?? 0, 2);

                BalanceTaxPayable.SgstTaxPayable = Math.Round(OffsetDetailRevCharge?.SgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.SgstPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.SgstBalancePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.SgstPaid ?? 0, 2);
                BalanceTaxPayable.SgstInterestPayable = Math.Round(OffsetDetailRevCharge?.SgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.SgstInterestPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.SgstInterestPayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.SgstInterestPaid ?? 0, 2);
                BalanceTaxPayable.SgstLateFeePayable = Math.Round(OffsetDetailRevCharge?.SgstLateFeePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.SgstLateFeePaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.SgstLateFeePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.SgstLateFeePaid ?? 0, 2);
                BalanceTaxPayable.SgstTotalPayable = Math.Round(BalanceTaxPayable.SgstTaxPayable ?? 0, 2) + Math.Round(BalanceTaxPayable.SgstInterestPayable ?? 0, 2) + Math.Round(BalanceTaxPayable.SgstLateFeePayable ?? 0, 2);

                // Cess is built like IGST, from tax and interest only.
                BalanceTaxPayable.CessTaxPayable = Math.Round(OffsetDetailRevCharge?.CessBalancePayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.CessPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.CessBalancePayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.CessPaid ?? 0, 2);
                BalanceTaxPayable.CessInterestPayable = Math.Round(OffsetDetailRevCharge?.CessInterestPayable ?? 0, 2) - Math.Round(OffsetDetailRevCharge?.CessInterestPaid ?? 0, 2) +
                                                     Math.Round(OffsetDetailOtherThanRevCharge?.CessInterestPayable ?? 0, 2) - Math.Round(OffsetDetailOtherThanRevCharge?.CessInterestPaid ?? 0, 2);
                // Once this last total is set, every component field has been rewritten from the
                // current offsets.
                BalanceTaxPayable.CessTotalPayable = Math.Round(BalanceTaxPayable?.CessTaxPayable ?? 0, 2) + Math.Round(BalanceTaxPayable?.CessInterestPayable ?? 0, 2);

            }
            catch (Exception ex)
            {
                // The handler swallows errors, so a failed calculation leaves the screen without
                // any visible error and shows a mix of old and new figures.
                Logger.Error(ex);
            }
        }
    }
}
