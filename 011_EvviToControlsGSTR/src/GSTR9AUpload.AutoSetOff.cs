/*
 * Fills in the Paid amounts of two liability rows from the available cash balances when the auto
 * set-off button is clicked. The handler reads ten floored cash balances from ItcCashBalDetails.
 * There is one for each of the five heads (tax, interest, fee, penalty, other) on the Cgst and
 * Sgst sides. It then picks the rows with transaction codes 30003 and 30002 from
 * DataSource.TaxPayableAndOffsetLiabilityDetails. It pays each head of the 30003 row first and
 * then each head of the 30002 row, carrying each head's leftover cash from the first row to the
 * second in local variables. Only the Paid and total fields of those two rows are assigned, and
 * the cash balances themselves are never written back.
 */
#region NameSpaces
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using System.Xml.Xsl;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using static EvviTo.Core.Gstr9A;
using EvviTo.Controls.Common;
using System.Windows.Media.Animation;
#endregion
namespace EvviTo.Controls.GSTR
{
    #region GSTR9A Upload Class

    public partial class GSTR9AUpload : ApiUCBase
    {

        #region Auto set-off button click event

        /// <summary>
        /// To call auto-set off method
        /// </summary>
        /// <param name="sender">btnAutoSetOffWithAPI Button</param>
        /// <param name="e">Event Arguments</param>
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            // Offsets the cash balance of each head against the liability rows in a fixed order:
            // the unsettled row (30003) first, then the demand row (30002). Cash left after the
            // first row is what the second row can draw on, so swapping the two blocks changes how
            // much each row receives. Any exception is logged and swallowed, so a failure part-way
            // leaves the rows already updated as they are.
            try
            {
                // The ten cash locals start at zero and stay zero when ItcCashBalDetails is null.
                // The positive-cash checks below then skip every head, and the method only
                // recomputes the row totals.
                double cashBalCgstTax = 0, cashBalSgstTax = 0, cashBalCgstInterest = 0, cashBalSgstInterest = 0, cashBalCgstFee = 0, cashBalSgstFee = 0,
                    cashBalCgstPenality = 0, cashBalSgstPenality = 0, cashBalCgstOther = 0, cashBalSgstOther = 0;
                // Each missing cash balance becomes zero, which leaves the matching head unpaid.
                // Each balance is taken in whole rupees, rounded down, so no Paid figure can
                // exceed the cash held.
                var itcCashBal = ItcCashBalDetails;
                // Nothing in this method writes to the balance object. Each click therefore starts
                // from the same balances unless other code changes them, and repeated clicks give
                // the same Paid values.
                if (itcCashBal != null)
                {
                    // Flooring keeps each balance a whole number, so rounding a covered liability
                    // half away from zero can never push Paid past the cash. Example: cash 100 (a
                    // balance of 100.9) against 99.6 owed gives Paid 100 and leaves cash 0.
                    cashBalCgstTax = Math.Floor(itcCashBal.Cash_CgstTax ?? 0);
                    cashBalSgstTax = Math.Floor(itcCashBal.Cash_SgstTax ?? 0);
                    // A negative balance floors to a more negative whole number, for example -0.5
                    // becomes -1. The positive-cash check then skips it just as it skips zero.
                    cashBalCgstInterest = Math.Floor(itcCashBal.Cash_CgstInterest ?? 0);
                    cashBalSgstInterest = Math.Floor(itcCashBal.Cash_SgstInterest ?? 0);
                    cashBalCgstFee = Math.Floor(itcCashBal.Cash_CgstFee ?? 0);
                    cashBalSgstFee = Math.Floor(itcCashBal.Cash_SgstFee ?? 0);
                    cashBalCgstPenality = Math.Floor(itcCashBal.Cash_CgstPenality ?? 0);
                    cashBalSgstPenality = Math.Floor(itcCashBal.Cash_SgstPenality ?? 0);
                    cashBalCgstOther = Math.Floor(itcCashBal.Cash_CgstOther ?? 0);
                    cashBalSgstOther = Math.Floor(itcCashBal.Cash_SgstOther ?? 0);
                }

                // These locals are working copies of the payable amounts. Writing to them does not
                // change the Payable fields on the row, and only the Paid fields are written back.
                double taxPayDemandCgstTax = 0, taxPayDemandSgstTax = 0, taxPayDemandCgstInterest = 0, taxPayDemandSgstInterest = 0, taxPayDemandCgstFee = 0, taxPayDemandSgstFee = 0,
                    taxPayDemandCgstPenality = 0, taxPayDemandSgstPenality = 0, taxPayDemandCgstOther = 0, taxPayDemandSgstOther = 0;
                // Transaction code 30002 selects the demand row, and only the first match is used.
                // If the row is missing, its locals stay zero, its offset blocks do nothing and
                // its totals at the end are skipped.
                var taxPayExp = DataSource.TaxPayableAndOffsetLiabilityDetails.Where(t => t.TransactionCode == 30002).FirstOrDefault();
                // The offset blocks below touch taxPayExp only after finding a positive demand
                // local. So these locals staying at zero is what keeps a null row from ever being
                // dereferenced there.
                if (taxPayExp != null)
                {
                    // Each nullable Payable field falls back to zero, so a head with no recorded
                    // liability is skipped rather than paid.
                    taxPayDemandCgstTax = taxPayExp?.CgstTaxPayable ?? 0;
                    taxPayDemandSgstTax = taxPayExp?.SgstTaxPayable ?? 0;
                    taxPayDemandCgstInterest = taxPayExp?.CgstInterestPayable ?? 0;
                    taxPayDemandSgstInterest = taxPayExp?.SgstInterestPayable ?? 0;
                    taxPayDemandCgstPenality = taxPayExp?.CgstPenaltyPayable ?? 0;
                    taxPayDemandSgstPenality = taxPayExp?.SgstPenaltyPayable ?? 0;
                    taxPayDemandCgstFee = taxPayExp?.CgstFeesPayable ?? 0;
                    taxPayDemandSgstFee = taxPayExp?.SgstFeesPayable ?? 0;
                    taxPayDemandCgstOther = taxPayExp?.CgstOtherPayable ?? 0;
                    taxPayDemandSgstOther = taxPayExp?.SgstOtherPayable ?? 0;
                }

                // These working copies for the unsettled row are filled the same way as the demand
                // locals above. The first round of offset blocks compares them against the cash.
                double taxPayUnsetCgstTax = 0, taxPayUnsetSgstTax = 0, taxPayUnsetCgstInterest = 0, taxPayUnsetSgstInterest = 0, taxPayUnsetCgstFee = 0, taxPayUnsetSgstFee = 0,
                    taxPayUnsetCgstPenality = 0, taxPayUnsetSgstPenality = 0, taxPayUnsetCgstOther = 0, taxPayUnsetSgstOther = 0;
                // Transaction code 30003 selects the unsettled row, which is offset first. If it
                // is missing, its offset blocks are skipped because every liability stays zero,
                // and its totals are skipped as well.
                var taxPayUnSetExp = DataSource.TaxPayableAndOffsetLiabilityDetails.Where(t => t.TransactionCode == 30003).FirstOrDefault();
                // Here too, the offset blocks write to taxPayUnSetExp only when one of these
                // locals is positive. So the null check and the zero defaults together keep a
                // missing row untouched.
                if (taxPayUnSetExp != null)
                {
                    taxPayUnsetCgstTax = taxPayUnSetExp?.CgstTaxPayable ?? 0;
                    taxPayUnsetSgstTax = taxPayUnSetExp?.SgstTaxPayable ?? 0;
                    taxPayUnsetCgstInterest = taxPayUnSetExp?.CgstInterestPayable ?? 0;
                    taxPayUnsetSgstInterest = taxPayUnSetExp?.SgstInterestPayable ?? 0;
                    taxPayUnsetCgstPenality = taxPayUnSetExp?.CgstPenaltyPayable ?? 0;
                    taxPayUnsetSgstPenality = taxPayUnSetExp?.SgstPenaltyPayable ?? 0;
                    taxPayUnsetCgstFee = taxPayUnSetExp?.CgstFeesPayable ?? 0;
                    taxPayUnsetSgstFee = taxPayUnSetExp?.SgstFeesPayable ?? 0;
                    taxPayUnsetCgstOther = taxPayUnSetExp?.CgstOtherPayable ?? 0;
                    taxPayUnsetSgstOther = taxPayUnSetExp?.SgstOtherPayable ?? 0;
                }

                // Each head runs the same pattern. It is skipped unless both the cash and the
                // liability are positive, so a zero or negative value on either side leaves that
                // head's Paid field as it was. When cash covers the liability, Paid is the
                // liability rounded half away from zero, and the cash drops by Paid. Example:
                // cash 500 (a balance of 500.6) and liability 100.5 give Paid 101 and cash 399.
                // Otherwise Paid is all of the cash and the cash goes to zero.
                if ((cashBalCgstTax > 0) && (taxPayUnsetCgstTax > 0))
                {
                    // The >= test sends an exact match down this branch. Example: cash 250 against
                    // 250 owed gives Paid 250 and leaves cash 0, so the demand row gets nothing
                    // for this head.
                    if (cashBalCgstTax >= taxPayUnsetCgstTax)
                    {
                        taxPayUnSetExp.CgstTaxPaid = Math.Round(taxPayUnsetCgstTax, MidpointRounding.AwayFromZero);
                        // Subtracting the rounded Paid, not the raw liability, keeps the cash a
                        // whole number for the demand row's turn. Example: cash 500 against 100.4
                        // owed gives Paid 100 and leaves 400, not 399.6.
                        cashBalCgstTax = cashBalCgstTax - (double)taxPayUnSetExp.CgstTaxPaid;
                        // After full coverage, the local liability holds the gap between the
                        // rounded Paid and the unrounded liability, not zero. For 100.4 owed, Paid
                        // is 100 and the local becomes -0.4. These locals are not read again after
                        // their own block.
                        taxPayUnsetCgstTax = (double)(taxPayUnSetExp.CgstTaxPaid - taxPayUnsetCgstTax);
                    }
                    else
                    {
                        // The cash is already whole after the floor, so rounding it leaves it
                        // unchanged and Paid is the full remaining cash. Example: cash 75 against
                        // 90.3 owed gives Paid 75.
                        taxPayUnSetExp.CgstTaxPaid = Math.Round(cashBalCgstTax, MidpointRounding.AwayFromZero);
                        // After partial coverage, the remaining amount is the liability minus the
                        // cash. Example: 300 owed and 120 cash give Paid 120 and 180 remaining.
                        taxPayUnsetCgstTax = (double)(taxPayUnsetCgstTax - taxPayUnSetExp.CgstTaxPaid);
                        // Setting the cash to zero stops the matching head on the demand row from
                        // drawing on it later.
                        cashBalCgstTax = 0;
                    }
                }

                // The central and state heads draw only on their own cash balance. Nothing moves
                // between the central and state balances or between heads.
                if ((cashBalSgstTax > 0) && (taxPayUnsetSgstTax > 0))
                {
                    // Every head has its own cash local and its own liability local. Reordering
                    // these per-head blocks within one row therefore changes no result; only the
                    // order of the two rows matters.
                    if (cashBalSgstTax >= taxPayUnsetSgstTax)
                    {
                        taxPayUnSetExp.SgstTaxPaid = Math.Round(taxPayUnsetSgstTax, MidpointRounding.AwayFromZero);
                        cashBalSgstTax = cashBalSgstTax - (double)taxPayUnSetExp.SgstTaxPaid;
                        taxPayUnsetSgstTax = (double)(taxPayUnSetExp.SgstTaxPaid - taxPayUnsetSgstTax);
                    }
                    else
                    {
                        taxPayUnSetExp.SgstTaxPaid = Math.Round(cashBalSgstTax, MidpointRounding.AwayFromZero);
                        taxPayUnsetSgstTax = (double)(taxPayUnsetSgstTax - taxPayUnSetExp.SgstTaxPaid);
                        cashBalSgstTax = 0;
                    }
                }

                // The interest head writes CgstIntrestPaid, which is the same field that this
                // row's CgstTotalPaid reads at the end.
                if ((cashBalCgstInterest > 0) && (taxPayUnsetCgstInterest > 0))
                {
                    if (cashBalCgstInterest >= taxPayUnsetCgstInterest)
                    {
                        taxPayUnSetExp.CgstIntrestPaid = Math.Round(taxPayUnsetCgstInterest, MidpointRounding.AwayFromZero);
                        cashBalCgstInterest = cashBalCgstInterest - (double)taxPayUnSetExp.CgstIntrestPaid;
                        taxPayUnsetCgstInterest = (double)(taxPayUnSetExp.CgstIntrestPaid - taxPayUnsetCgstInterest);
                    }
                    else
                    {
                        taxPayUnSetExp.CgstIntrestPaid = Math.Round(cashBalCgstInterest, MidpointRounding.AwayFromZero);
                        taxPayUnsetCgstInterest = (double)(taxPayUnsetCgstInterest - taxPayUnSetExp.CgstIntrestPaid);
                        cashBalCgstInterest = 0;
                    }
                }

                // A balance of 40 against 40.5 owed fails the >= test and takes the partial
                // branch. Paid is then 40 and the head stays 0.5 short, because rounding applies
                // only to amounts already covered.
                if ((cashBalSgstInterest > 0) && (taxPayUnsetSgstInterest > 0))
                {
                    if (cashBalSgstInterest >= taxPayUnsetSgstInterest)
                    {
                        taxPayUnSetExp.SgstInterestPaid = Math.Round(taxPayUnsetSgstInterest, MidpointRounding.AwayFromZero);
                        cashBalSgstInterest = cashBalSgstInterest - (double)taxPayUnSetExp.SgstInterestPaid;
                        taxPayUnsetSgstInterest = (double)(taxPayUnSetExp.SgstInterestPaid - taxPayUnsetSgstInterest);
                    }
                    else
                    {
                        taxPayUnSetExp.SgstInterestPaid = Math.Round(cashBalSgstInterest, MidpointRounding.AwayFromZero);
                        taxPayUnsetSgstInterest = (double)(taxPayUnsetSgstInterest - taxPayUnSetExp.SgstInterestPaid);
                        cashBalSgstInterest = 0;
                    }
                }

                if ((cashBalCgstPenality > 0) && (taxPayUnsetCgstPenality > 0))
                {
                    if (cashBalCgstPenality >= taxPayUnsetCgstPenality)
                    {
                        // A liability of 49.5 against cash 50 rounds up to Paid 50 and leaves cash
                        // 0. Because the cash is whole and at least the liability, the rounded
                        // amount still fits.
                        taxPayUnSetExp.CgstPenaltyPaid = Math.Round(taxPayUnsetCgstPenality, MidpointRounding.AwayFromZero);
                        cashBalCgstPenality = cashBalCgstPenality - (double)taxPayUnSetExp.CgstPenaltyPaid;
                        taxPayUnsetCgstPenality = (double)(taxPayUnSetExp.CgstPenaltyPaid - taxPayUnsetCgstPenality);
                    }
                    else
                    {
                        taxPayUnSetExp.CgstPenaltyPaid = Math.Round(cashBalCgstPenality, MidpointRounding.AwayFromZero);
                        taxPayUnsetCgstPenality = (double)(taxPayUnsetCgstPenality - taxPayUnSetExp.CgstPenaltyPaid);
                        cashBalCgstPenality = 0;
                    }
                }

                // When a head's cash runs out here, the same head on the demand row is skipped
                // later. That head's Paid field on the demand row keeps whatever value it held
                // before this click.
                if ((cashBalSgstPenality > 0) && (taxPayUnsetSgstPenality > 0))
                {
                    if (cashBalSgstPenality >= taxPayUnsetSgstPenality)
                    {
                        taxPayUnSetExp.SgstPenaltyPaid = Math.Round(taxPayUnsetSgstPenality, MidpointRounding.AwayFromZero);
                        cashBalSgstPenality = cashBalSgstPenality - (double)taxPayUnSetExp.SgstPenaltyPaid;
                        taxPayUnsetSgstPenality = (double)(taxPayUnSetExp.SgstPenaltyPaid - taxPayUnsetSgstPenality);
                    }
                    else
                    {
                        taxPayUnSetExp.SgstPenaltyPaid = Math.Round(cashBalSgstPenality, MidpointRounding.AwayFromZero);
                        taxPayUnsetSgstPenality = (double)(taxPayUnsetSgstPenality - taxPayUnSetExp.SgstPenaltyPaid);
                        cashBalSgstPenality = 0;
                    }
                }

                // A zero liability, or a negative payable such as -10, fails the second check. As
                // a result, a credit entered on the row never adds to the cash balance.
                if ((cashBalCgstFee > 0) && (taxPayUnsetCgstFee > 0))
                {
                    if (cashBalCgstFee >= taxPayUnsetCgstFee)
                    {
                        taxPayUnSetExp.CgstFeesPaid = Math.Round(taxPayUnsetCgstFee, MidpointRounding.AwayFromZero);
                        cashBalCgstFee = cashBalCgstFee - (double)taxPayUnSetExp.CgstFeesPaid;
                        taxPayUnsetCgstFee = (double)(taxPayUnSetExp.CgstFeesPaid - taxPayUnsetCgstFee);
                    }
                    else
                    {
                        taxPayUnSetExp.CgstFeesPaid = Math.Round(cashBalCgstFee, MidpointRounding.AwayFromZero);
                        taxPayUnsetCgstFee = (double)(taxPayUnsetCgstFee - taxPayUnSetExp.CgstFeesPaid);
                        cashBalCgstFee = 0;
                    }
                }

                if ((cashBalSgstFee > 0) && (taxPayUnsetSgstFee > 0))
                {
                    if (cashBalSgstFee >= taxPayUnsetSgstFee)
                    {
                        taxPayUnSetExp.SgstFeesPaid = Math.Round(taxPayUnsetSgstFee, MidpointRounding.AwayFromZero);
                        cashBalSgstFee = cashBalSgstFee - (double)taxPayUnSetExp.SgstFeesPaid;
                        taxPayUnsetSgstFee = (double)(taxPayUnSetExp.SgstFeesPaid - taxPayUnsetSgstFee);
                    }
                    else
                    {
                        taxPayUnSetExp.SgstFeesPaid = Math.Round(cashBalSgstFee, MidpointRounding.AwayFromZero);
                        taxPayUnsetSgstFee = (double)(taxPayUnsetSgstFee - taxPayUnSetExp.SgstFeesPaid);
                        cashBalSgstFee = 0;
                    }
                }

                // The other heads close the unsettled row's offsets. Every cash local still
                // positive after this point is what the demand row can draw on.
                if ((cashBalCgstOther > 0) && (taxPayUnsetCgstOther > 0))
                {
                    if (cashBalCgstOther >= taxPayUnsetCgstOther)
                    {
                        taxPayUnSetExp.CgstOtherPaid = Math.Round(taxPayUnsetCgstOther, MidpointRounding.AwayFromZero);
                        cashBalCgstOther = cashBalCgstOther - (double)taxPayUnSetExp.CgstOtherPaid;
                        taxPayUnsetCgstOther = (double)(taxPayUnSetExp.CgstOtherPaid - taxPayUnsetCgstOther);
                    }
                    else
                    {
                        taxPayUnSetExp.CgstOtherPaid = Math.Round(cashBalCgstOther, MidpointRounding.AwayFromZero);
                        taxPayUnsetCgstOther = (double)(taxPayUnsetCgstOther - taxPayUnSetExp.CgstOtherPaid);
                        cashBalCgstOther = 0;
                    }
                }

                // After this block each cash local holds one of three values: unchanged from the
                // floored balance, reduced by a whole-number Paid, or zero.
                if ((cashBalSgstOther > 0) && (taxPayUnsetSgstOther > 0))
                {
                    if (cashBalSgstOther >= taxPayUnsetSgstOther)
                    {
                        taxPayUnSetExp.SgstOtherPaid = Math.Round(taxPayUnsetSgstOther, MidpointRounding.AwayFromZero);
                        cashBalSgstOther = cashBalSgstOther - (double)taxPayUnSetExp.SgstOtherPaid;
                        taxPayUnsetSgstOther = (double)(taxPayUnSetExp.SgstOtherPaid - taxPayUnsetSgstOther);
                    }
                    else
                    {
                        taxPayUnSetExp.SgstOtherPaid = Math.Round(cashBalSgstOther, MidpointRounding.AwayFromZero);
                        taxPayUnsetSgstOther = (double)(taxPayUnsetSgstOther - taxPayUnSetExp.SgstOtherPaid);
                        cashBalSgstOther = 0;
                    }
                }

                // The totals are rebuilt from the row's fields after the unsettled row's offsets.
                // Payable totals sum the five payable heads, and Paid totals sum the five paid
                // heads. A head that was skipped keeps whatever Paid value it already had, and
                // that value is still counted here.
                if (taxPayUnSetExp != null)
                {
                    // Payable totals depend only on the Payable fields, so the set-off never
                    // changes them, and a null field counts as zero. Example: tax 1000 and
                    // interest 20 with the other payables null give a Cgst total payable of 1020.
                    taxPayUnSetExp.CgstTotalPayable = (taxPayUnSetExp?.CgstTaxPayable ?? 0) + (taxPayUnSetExp?.CgstInterestPayable ?? 0) + (taxPayUnSetExp?.CgstFeesPayable ?? 0) + (taxPayUnSetExp?.CgstPenaltyPayable ?? 0) + (taxPayUnSetExp?.CgstOtherPayable ?? 0);
                    // The Paid total reads the Paid fields written just above, so it must stay
                    // after every unsettled-row block. If it were moved earlier, it would miss
                    // this click's payments.
                    taxPayUnSetExp.CgstTotalPaid = (taxPayUnSetExp?.CgstTaxPaid ?? 0) + (taxPayUnSetExp?.CgstIntrestPaid ?? 0) + (taxPayUnSetExp?.CgstFeesPaid ?? 0) + (taxPayUnSetExp?.CgstPenaltyPaid ?? 0) + (taxPayUnSetExp?.CgstOtherPaid ?? 0);
                    taxPayUnSetExp.SgstTotalPayable = (taxPayUnSetExp?.SgstTaxPayable ?? 0) + (taxPayUnSetExp?.SgstInterestPayable ?? 0) + (taxPayUnSetExp?.SgstFeesPayable ?? 0) + (taxPayUnSetExp?.SgstPenaltyPayable ?? 0) + (taxPayUnSetExp?.SgstOtherPayable ?? 0);
                    taxPayUnSetExp.SgstTotalPaid = (taxPayUnSetExp?.SgstTaxPaid ?? 0) + (taxPayUnSetExp?.SgstInterestPaid ?? 0) + (taxPayUnSetExp?.SgstFeesPaid ?? 0) + (taxPayUnSetExp?.SgstPenaltyPaid ?? 0) + (taxPayUnSetExp?.SgstOtherPaid ?? 0);
                }

                // The demand row is offset with whatever cash the unsettled row left.
                if ((cashBalCgstTax > 0) && (taxPayDemandCgstTax > 0))
                {
                    // Cash left by the unsettled row decides what is paid here. Example: a Cgst
                    // tax balance of 500, with 300 taken above and 250 owed here, pays only 200
                    // and leaves 50 owed.
                    if (cashBalCgstTax >= taxPayDemandCgstTax)
                    {
                        taxPayExp.CgstTaxPaid = Math.Round(taxPayDemandCgstTax, MidpointRounding.AwayFromZero);
                        // This subtracts the unrounded liability rather than Paid, so the cash can
                        // become fractional, for example 400 - 100.4 = 399.6. The value is not
                        // read again after this block, so no Paid field depends on it.
                        cashBalCgstTax = cashBalCgstTax - taxPayDemandCgstTax;
                        taxPayDemandCgstTax = (double)(taxPayExp.CgstTaxPaid - taxPayDemandCgstTax);
                    }
                    else
                    {
                        // The cash here is still a whole number, because the unsettled row only
                        // ever subtracts rounded Paid values from the floored balance. Rounding it
                        // therefore leaves Paid equal to the remaining cash.
                        taxPayExp.CgstTaxPaid = Math.Round(cashBalCgstTax, MidpointRounding.AwayFromZero);
                        taxPayDemandCgstTax = (double)(taxPayDemandCgstTax - taxPayExp.CgstTaxPaid);
                        cashBalCgstTax = 0;
                    }
                }

                if ((cashBalSgstTax > 0) && (taxPayDemandSgstTax > 0))
                {
                    if (cashBalSgstTax >= taxPayDemandSgstTax)
                    {
                        taxPayExp.SgstTaxPaid = Math.Round(taxPayDemandSgstTax, MidpointRounding.AwayFromZero);
                        cashBalSgstTax = cashBalSgstTax - taxPayDemandSgstTax;
                        taxPayDemandSgstTax = (double)(taxPayExp.SgstTaxPaid - taxPayDemandSgstTax);
                    }
                    else
                    {
                        taxPayExp.SgstTaxPaid = Math.Round(cashBalSgstTax, MidpointRounding.AwayFromZero);
                        taxPayDemandSgstTax = (double)(taxPayDemandSgstTax - taxPayExp.SgstTaxPaid);
                        cashBalSgstTax = 0;
                    }
                }

                // Example: an interest balance of 30, with 30 owed on the unsettled row and 10 on
                // the demand row. The first row takes all 30, this check then sees zero cash, and
                // CgstIntrestPaid here keeps its earlier value.
                if ((cashBalCgstInterest > 0) && (taxPayDemandCgstInterest > 0))
                {
                    if (cashBalCgstInterest >= taxPayDemandCgstInterest)
                    {
                        taxPayExp.CgstIntrestPaid = Math.Round(taxPayDemandCgstInterest, MidpointRounding.AwayFromZero);
                        cashBalCgstInterest = cashBalCgstInterest - taxPayDemandCgstInterest;
                        taxPayDemandCgstInterest = (double)(taxPayExp.CgstIntrestPaid - taxPayDemandCgstInterest);
                    }
                    else
                    {
                        taxPayExp.CgstIntrestPaid = Math.Round(cashBalCgstInterest, MidpointRounding.AwayFromZero);
                        taxPayDemandCgstInterest = (double)(taxPayDemandCgstInterest - taxPayExp.CgstIntrestPaid);
                        cashBalCgstInterest = 0;
                    }
                }

                if ((cashBalSgstInterest > 0) && (taxPayDemandSgstInterest > 0))
                {
                    if (cashBalSgstInterest >= taxPayDemandSgstInterest)
                    {
                        taxPayExp.SgstInterestPaid = Math.Round(taxPayDemandSgstInterest, MidpointRounding.AwayFromZero);
                        cashBalSgstInterest = cashBalSgstInterest - taxPayDemandSgstInterest;
                        taxPayDemandSgstInterest = (double)(taxPayExp.SgstInterestPaid - taxPayDemandSgstInterest);
                    }
                    else
                    {
                        taxPayExp.SgstInterestPaid = Math.Round(cashBalSgstInterest, MidpointRounding.AwayFromZero);
                        taxPayDemandSgstInterest = (double)(taxPayDemandSgstInterest - taxPayExp.SgstInterestPaid);
                        cashBalSgstInterest = 0;
                    }
                }

                if ((cashBalCgstPenality > 0) && (taxPayDemandCgstPenality > 0))
                {
                    if (cashBalCgstPenality >= taxPayDemandCgstPenality)
                    {
                        taxPayExp.CgstPenaltyPaid = Math.Round(taxPayDemandCgstPenality, MidpointRounding.AwayFromZero);
                        cashBalCgstPenality = cashBalCgstPenality - taxPayDemandCgstPenality;
                        taxPayDemandCgstPenality = (double)(taxPayExp.CgstPenaltyPaid - taxPayDemandCgstPenality);
                    }
                    else
                    {
                        taxPayExp.CgstPenaltyPaid = Math.Round(cashBalCgstPenality, MidpointRounding.AwayFromZero);
                        taxPayDemandCgstPenality = (double)(taxPayDemandCgstPenality - taxPayExp.CgstPenaltyPaid);
                        cashBalCgstPenality = 0;
                    }
                }

                if ((cashBalSgstPenality > 0) && (taxPayDemandSgstPenality > 0))
                {
                    if (cashBalSgstPenality >= taxPayDemandSgstPenality)
                    {
                        taxPayExp.SgstPenaltyPaid = Math.Round(taxPayDemandSgstPenality, MidpointRounding.AwayFromZero);
                        cashBalSgstPenality = cashBalSgstPenality - taxPayDemandSgstPenality;
                        taxPayDemandSgstPenality = (double)(taxPayExp.SgstPenaltyPaid - taxPayDemandSgstPenality);
                    }
                    else
                    {
                        taxPayExp.SgstPenaltyPaid = Math.Round(cashBalSgstPenality, MidpointRounding.AwayFromZero);
                        taxPayDemandSgstPenality = (double)(taxPayDemandSgstPenality - taxPayExp.SgstPenaltyPaid);
                        cashBalSgstPenality = 0;
                    }
                }

                // When the unsettled row is missing, its locals stayed zero and its blocks were
                // skipped. A demand fee then draws on the full floored fee balance.
                if ((cashBalCgstFee > 0) && (taxPayDemandCgstFee > 0))
                {
                    if (cashBalCgstFee >= taxPayDemandCgstFee)
                    {
                        taxPayExp.CgstFeesPaid = Math.Round(taxPayDemandCgstFee, MidpointRounding.AwayFromZero);
                        cashBalCgstFee = cashBalCgstFee - taxPayDemandCgstFee;
                        taxPayDemandCgstFee = (double)(taxPayExp.CgstFeesPaid - taxPayDemandCgstFee);
                    }
                    else
                    {
                        taxPayExp.CgstFeesPaid = Math.Round(cashBalCgstFee, MidpointRounding.AwayFromZero);
                        taxPayDemandCgstFee = (double)(taxPayDemandCgstFee - taxPayExp.CgstFeesPaid);
                        cashBalCgstFee = 0;
                    }
                }

                if ((cashBalSgstFee > 0) && (taxPayDemandSgstFee > 0))
                {
                    if (cashBalSgstFee >= taxPayDemandSgstFee)
                    {
                        taxPayExp.SgstFeesPaid = Math.Round(taxPayDemandSgstFee, MidpointRounding.AwayFromZero);
                        cashBalSgstFee = cashBalSgstFee - taxPayDemandSgstFee;
                        taxPayDemandSgstFee = (double)(taxPayExp.SgstFeesPaid - taxPayDemandSgstFee);
                    }
                    else
                    {
                        taxPayExp.SgstFeesPaid = Math.Round(cashBalSgstFee, MidpointRounding.AwayFromZero);
                        taxPayDemandSgstFee = (double)(taxPayDemandSgstFee - taxPayExp.SgstFeesPaid);
                        cashBalSgstFee = 0;
                    }
                }

                // The other heads finish the demand row. After this point the cash locals go out
                // of scope, so leftover cash is not stored anywhere.
                if ((cashBalCgstOther > 0) && (taxPayDemandCgstOther > 0))
                {
                    if (cashBalCgstOther >= taxPayDemandCgstOther)
                    {
                        taxPayExp.CgstOtherPaid = Math.Round(taxPayDemandCgstOther, MidpointRounding.AwayFromZero);
                        cashBalCgstOther = cashBalCgstOther - taxPayDemandCgstOther;
                        taxPayDemandCgstOther = (double)(taxPayExp.CgstOtherPaid - taxPayDemandCgstOther);
                    }
                    else
                    {
                        taxPayExp.CgstOtherPaid = Math.Round(cashBalCgstOther, MidpointRounding.AwayFromZero);
                        taxPayDemandCgstOther = (double)(taxPayDemandCgstOther - taxPayExp.CgstOtherPaid);
                        cashBalCgstOther = 0;
                    }
                }

                if ((cashBalSgstOther > 0) && (taxPayDemandSgstOther > 0))
                {
                    if (cashBalSgstOther >= taxPayDemandSgstOther)
                    {
                        taxPayExp.SgstOtherPaid = Math.Round(taxPayDemandSgstOther, MidpointRounding.AwayFromZero);
                        cashBalSgstOther = cashBalSgstOther - taxPayDemandSgstOther;
                        taxPayDemandSgstOther = (double)(taxPayExp.SgstOtherPaid - taxPayDemandSgstOther);
                    }
                    else
                    {
                        taxPayExp.SgstOtherPaid = Math.Round(cashBalSgstOther, MidpointRounding.AwayFromZero);
                        taxPayDemandSgstOther = (double)(taxPayDemandSgstOther - taxPayExp.SgstOtherPaid);
                        cashBalSgstOther = 0;
                    }
                }
                // Demand row totals are recomputed in the same way, after all of its heads are
                // offset.
                if (taxPayExp != null)
                {
                    taxPayExp.CgstTotalPayable = (taxPayExp?.CgstTaxPayable ?? 0) + (taxPayExp?.CgstInterestPayable ?? 0) + (taxPayExp?.CgstFeesPayable ?? 0) + (taxPayExp?.CgstPenaltyPayable ?? 0) + (taxPayExp?.CgstOtherPayable ?? 0);
                    // The Paid totals read this click's values and any older values of skipped
                    // heads. Example: CgstTaxPaid 200 and CgstIntrestPaid 10 with the other paid
                    // fields null give CgstTotalPaid 210.
                    taxPayExp.CgstTotalPaid = (taxPayExp?.CgstTaxPaid ?? 0) + (taxPayExp?.CgstIntrestPaid ?? 0) + (taxPayExp?.CgstFeesPaid ?? 0) + (taxPayExp?.CgstPenaltyPaid ?? 0) + (taxPayExp?.CgstOtherPaid ?? 0);
                    taxPayExp.SgstTotalPayable = (taxPayExp?.SgstTaxPayable ?? 0) + (taxPayExp?.SgstInterestPayable ?? 0) + (taxPayExp?.SgstFeesPayable ?? 0) + (taxPayExp?.SgstPenaltyPayable ?? 0) + (taxPayExp?.SgstOtherPayable ?? 0);
                    // Sgst totals are summed separately from Cgst totals, and no combined total
                    // across both sides is assigned here.
                    taxPayExp.SgstTotalPaid = (taxPayExp?.SgstTaxPaid ?? 0) + (taxPayExp?.SgstInterestPaid ?? 0) + (taxPayExp?.SgstFeesPaid ?? 0) + (taxPayExp?.SgstPenaltyPaid ?? 0) + (taxPayExp?.SgstOtherPaid ?? 0);
                }

            }
            catch (Exception ex)
            {
                // The error is only logged. The user is shown no message, and changes already made
                // to the rows are not reversed.
                Logger.Error(ex);
            }
        }
        #endregion
    }
    #endregion
}
