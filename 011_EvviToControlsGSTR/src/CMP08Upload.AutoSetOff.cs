/*
 * Writes cash-paid amounts and per-head totals onto the control's two payable models, using the
 * cash balances held in ItcCashBalDetails. The handler copies the balances into twenty local pots
 * and runs the reverse-charge blocks against TaxPayableAndOffsetDetailsRevCharge. It then totals
 * that model, and only after that runs the same blocks against
 * TaxPayableAndOffsetDetailsOtherThanRevCharge and totals it. The two passes share state only
 * through the local pots, so the order of those steps decides which dues get cash first. Apart
 * from the model properties it reads and sets, the handler calls only Math functions and the
 * logger.
 */
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.CMP08;
using System.Windows.Controls.Primitives;
using System.Linq.Expressions;

namespace EvviTo.Controls.GSTR
{
    public partial class CMP08Upload : ApiUCBase
    {
        /// <summary>
        /// Sets off the cash-ledger balance of each tax head and due type against the dues in two
        /// passes: reverse-charge dues first, then the other dues. Each tax head (CGST, SGST, IGST,
        /// Cess) and each due type (tax, interest, penalty, late fee, others) is its own pot. Cash
        /// from one pot never pays a due of another head or another type. Because the
        /// reverse-charge pass runs first, it has first claim on every pot. The second pass only
        /// sees what is left over. Any exception in the handler is logged and swallowed, so the
        /// user gets no message. Fields already written before the failure stay written on the
        /// models.
        /// </summary>
        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            // Every step sits inside this try, including the first reads of the three models. An
            // exception anywhere ends the handler at that point, so no block or total after it
            // runs on that click. For example, a failure while writing the reverse-charge totals
            // leaves the whole second pass undone, while the reverse-charge PaidByCash fields
            // already hold their new values.
            try
            {
                #region ItcCashBalance

                // Each pot is filled from one Cash_ field below, for example tmpCGI1 from
                // Cash_CgstInterest and tmpCessO1 from Cash_CessOther. Each pot is read by exactly
                // one block in each pass. Both passes work on this one set of locals, which is how
                // leftover cash reaches the second pass. The zero start covers a null
                // ItcCashBalDetails: every pot stays 0, every block is skipped, and no PaidByCash
                // field is written.
                double tmpCGT1 = 0, tmpSGT1 = 0, tmpIGT1 = 0, tmpCesT1 = 0, tmpCGI1 = 0, tmpSGI1 = 0, tmpIGI1 = 0, tmpCessI1 = 0, tmpCGF1 = 0, tmpSGF1 = 0, tmpIGF1 = 0, tmpCessF1 = 0, tmpCGP1 = 0, tmpSGP1 = 0, tmpIGP1 = 0, tmpCessP1 = 0, tmpCGO1 = 0, tmpSGO1 = 0, tmpIGO1 = 0, tmpCessO1 = 0;
                // The ?? 0 turns a missing balance field into zero cash, which then fails the > 0
                // test of every block below. Each balance is taken in whole units, rounded down,
                // so no PaidByCash figure can exceed the cash held.
                if(this.ItcCashBalDetails != null)
                {
                    // Flooring drops the fraction before any set-off, so 1234.99 becomes 1234. A
                    // negative balance floors further from zero, so -0.5 becomes -1, and its
                    // blocks are skipped by the > 0 test. The pot starts whole, and each
                    // first-pass block either takes away a whole rounded amount or sets the pot to
                    // 0. So the pot is still a whole number when the second pass reads it.
                    tmpCGT1 = Math.Floor(this.ItcCashBalDetails?.Cash_CgstTax ?? 0);
                    tmpSGT1 = Math.Floor(this.ItcCashBalDetails?.Cash_SgstTax ?? 0);
                    tmpIGT1 = Math.Floor(this.ItcCashBalDetails?.Cash_IgstTax ?? 0);
                    tmpCesT1 = Math.Floor(this.ItcCashBalDetails?.Cash_CessTax ?? 0);
                    // The four interest pots are filled here. They feed only the interest blocks
                    // of both passes. An interest balance of 50 with no interest due is therefore
                    // left untouched, even when a tax due of the same head goes unpaid.
                    tmpCGI1 = Math.Floor(this.ItcCashBalDetails?.Cash_CgstInterest ?? 0);
                    tmpSGI1 = Math.Floor(this.ItcCashBalDetails?.Cash_SgstInterest ?? 0);
                    tmpIGI1 = Math.Floor(this.ItcCashBalDetails?.Cash_IgstInterest ?? 0);
                    tmpCessI1 = Math.Floor(this.ItcCashBalDetails?.Cash_CessInterest ?? 0);
                    // The four fee pots feed only the late-fee blocks of both passes; no other due
                    // type can draw on them.
                    tmpCGF1 = Math.Floor(this.ItcCashBalDetails?.Cash_CgstFee ?? 0);
                    tmpSGF1 = Math.Floor(this.ItcCashBalDetails?.Cash_SgstFee ?? 0);
                    tmpIGF1 = Math.Floor(this.ItcCashBalDetails?.Cash_IgstFee ?? 0);
                    tmpCessF1 = Math.Floor(this.ItcCashBalDetails?.Cash_CessFee ?? 0);
                    // The four penalty pots are read from the Cash_...Penality fields, spelled
                    // that way in the model, and feed only the penalty blocks.
                    tmpCGP1 = Math.Floor(this.ItcCashBalDetails?.Cash_CgstPenality ?? 0);
                    tmpSGP1 = Math.Floor(this.ItcCashBalDetails?.Cash_SgstPenality ?? 0);
                    tmpIGP1 = Math.Floor(this.ItcCashBalDetails?.Cash_IgstPenality ?? 0);
                    tmpCessP1 = Math.Floor(this.ItcCashBalDetails?.Cash_CessPenality ?? 0);
                    // The four others pots are the last of the twenty. They feed only the others
                    // blocks, which come last in each pass.
                    tmpCGO1 = Math.Floor(this.ItcCashBalDetails?.Cash_CgstOther ?? 0);
                    tmpSGO1 = Math.Floor(this.ItcCashBalDetails?.Cash_SgstOther ?? 0);
                    tmpIGO1 = Math.Floor(this.ItcCashBalDetails?.Cash_IgstOther ?? 0);
                    tmpCessO1 = Math.Floor(this.ItcCashBalDetails?.Cash_CessOther ?? 0);
                }
                #endregion

                #region TaxPayableAndOffsetDetails
                // Local copies of the other-than-reverse-charge dues. They are reduced as cash is
                // set off, while the model's Payable fields stay unchanged.
                double CgstTaxPayable = 0, SgstTaxPayable = 0, IgstTaxPayable = 0, CessTaxPayable = 0, CgstInterestPayable = 0, SgstInterestPayable = 0, IgstInterestPayable = 0, CessInterestPayable = 0, CgstPenaltyPayable = 0, SgstPenaltyPayable = 0, IgstPenaltyPayable = 0, CessPenaltyPayable = 0, CgstLateFeePayable = 0, SgstLateFeePayable = 0, IgstLateFeePayable = 0, CessLateFeePayable = 0, CgstOthersPayable = 0, SgstOthersPayable = 0, IgstOthersPayable = 0, CessOthersPayable = 0;
                // When this model is null, the local dues stay 0, so no cash is set off against
                // them.
                if (this.TaxPayableAndOffsetDetailsOtherThanRevCharge != null)
                {
                    // Dues are copied as they are, with no flooring, so a due of 500.6 stays 500.6
                    // until a block rounds the amount it records as paid. A zero or negative due
                    // read here fails the > 0 test of its second-pass block, and that block's
                    // PaidByCash field keeps its earlier value.
                    CgstTaxPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTaxPayable ?? 0;
                    SgstTaxPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTaxPayable ?? 0;
                    IgstTaxPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTaxPayable ?? 0;
                    CessTaxPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTaxPayable ?? 0;
                    // Each interest due for the second pass is paired with the same head's
                    // interest pot. That pot is read only after the reverse-charge interest block
                    // of that head has taken its share.
                    CgstInterestPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstInterestPayable ?? 0;
                    SgstInterestPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstInterestPayable ?? 0;
                    IgstInterestPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstInterestPayable ?? 0;
                    CessInterestPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessInterestPayable ?? 0;
                    // Penalty dues for the second pass; they are set off only from the penalty
                    // pots.
                    CgstPenaltyPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstPenaltyPayable ?? 0;
                    SgstPenaltyPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstPenaltyPayable ?? 0;
                    IgstPenaltyPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstPenaltyPayable ?? 0;
                    CessPenaltyPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessPenaltyPayable ?? 0;
                    // Late-fee dues for the second pass; they are set off only from the fee pots,
                    // so tmpCGF1 pays CgstLateFeePayable.
                    CgstLateFeePayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstLateFeePayable ?? 0;
                    SgstLateFeePayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstLateFeePayable ?? 0;
                    IgstLateFeePayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstLateFeePayable ?? 0;
                    CessLateFeePayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessLateFeePayable ?? 0;
                    // Others dues for the second pass, set off last, from the others pots.
                    CgstOthersPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstOthersPayable ?? 0;
                    SgstOthersPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstOthersPayable ?? 0;
                    IgstOthersPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstOthersPayable ?? 0;
                    CessOthersPayable = TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessOthersPayable ?? 0;
                }
                #endregion

                // Local copies of the reverse-charge dues. They are reduced here while the model's
                // Payable fields keep the full amounts, which the totals use.
                double CgstTaxPayable1 = 0, SgstTaxPayable1 = 0, IgstTaxPayable1 = 0, CessTaxPayable1 = 0, CgstInterestPayable1 = 0, SgstInterestPayable1 = 0, IgstInterestPayable1 = 0, CessInterestPayable1 = 0, CgstPenaltyPayable1 = 0, SgstPenaltyPayable1 = 0, IgstPenaltyPayable1 = 0, CessPenaltyPayable1 = 0, CgstLateFeePayable1 = 0, SgstLateFeePayable1 = 0, IgstLateFeePayable1 = 0, CessLateFeePayable1 = 0, CgstOthersPayable1 = 0, SgstOthersPayable1 = 0, IgstOthersPayable1 = 0, CessOthersPayable1 = 0;

                // When this model is null, the local dues stay 0, so none of the reverse-charge
                // blocks run.
                if (this.TaxPayableAndOffsetDetailsRevCharge != null)
                {
                    // These reverse-charge dues drive the first pass. Like the other dues they are
                    // copied raw, so a fractional due such as 80.5 stays 80.5 until its block
                    // records a rounded paid amount.
                    CgstTaxPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CgstTaxPayable ?? 0;
                    SgstTaxPayable1 = TaxPayableAndOffsetDetailsRevCharge?.SgstTaxPayable ?? 0;
                    IgstTaxPayable1 = TaxPayableAndOffsetDetailsRevCharge?.IgstTaxPayable ?? 0;
                    CessTaxPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CessTaxPayable ?? 0;
                    // Reverse-charge interest dues, each paired with the same head's interest pot
                    // in the first pass.
                    CgstInterestPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CgstInterestPayable ?? 0;
                    SgstInterestPayable1 = TaxPayableAndOffsetDetailsRevCharge?.SgstInterestPayable ?? 0;
                    IgstInterestPayable1 = TaxPayableAndOffsetDetailsRevCharge?.IgstInterestPayable ?? 0;
                    CessInterestPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CessInterestPayable ?? 0;
                    // Reverse-charge penalty dues, paid only from the penalty pots.
                    CgstPenaltyPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CgstPenaltyPayable ?? 0;
                    SgstPenaltyPayable1 = TaxPayableAndOffsetDetailsRevCharge?.SgstPenaltyPayable ?? 0;
                    IgstPenaltyPayable1 = TaxPayableAndOffsetDetailsRevCharge?.IgstPenaltyPayable ?? 0;
                    CessPenaltyPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CessPenaltyPayable ?? 0;
                    // Reverse-charge late-fee dues, paid only from the fee pots.
                    CgstLateFeePayable1 = TaxPayableAndOffsetDetailsRevCharge?.CgstLateFeePayable ?? 0;
                    SgstLateFeePayable1 = TaxPayableAndOffsetDetailsRevCharge?.SgstLateFeePayable ?? 0;
                    IgstLateFeePayable1 = TaxPayableAndOffsetDetailsRevCharge?.IgstLateFeePayable ?? 0;
                    CessLateFeePayable1 = TaxPayableAndOffsetDetailsRevCharge?.CessLateFeePayable ?? 0;
                    // Reverse-charge others dues, the last group set off in the first pass.
                    CgstOthersPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CgstOthersPayable ?? 0;
                    SgstOthersPayable1 = TaxPayableAndOffsetDetailsRevCharge?.SgstOthersPayable ?? 0;
                    IgstOthersPayable1 = TaxPayableAndOffsetDetailsRevCharge?.IgstOthersPayable ?? 0;
                    CessOthersPayable1 = TaxPayableAndOffsetDetailsRevCharge?.CessOthersPayable ?? 0;
                }

                // Reverse-charge pass. Every block in this pass has the same shape. It only runs
                // when both the cash pot and the due are positive. A zero or negative balance, or
                // a zero or negative due, leaves the PaidByCash field untouched, so it keeps
                // whatever value it held before the click. When cash covers the due, the whole due
                // is paid. Otherwise all of the remaining cash is paid.
                if (tmpCGT1 > 0 && CgstTaxPayable1 > 0)
                {
                    // The pot is whole and the due may not be. A pot of 600 against a due of 600.4
                    // fails this test and goes to the else branch, which records all 600. A pot of
                    // 601 against the same due passes, records 600 and leaves 1. An exact tie, 600
                    // against 600, passes and leaves 0.
                    if (tmpCGT1 >= CgstTaxPayable1)
                    {
                        // The paid amount is rounded to whole units, with a midpoint going away
                        // from zero, so 2.5 becomes 3 and not 2. For example, a due of 600.4
                        // records 600 as paid.
                        TaxPayableAndOffsetDetailsRevCharge.CgstTaxPaidByCash = Math.Round(CgstTaxPayable1, MidpointRounding.AwayFromZero);
                        // The pot is reduced by the rounded amount paid. With cash 1000 and a due
                        // of 600.4, the pot keeps 400 for the second pass.
                        tmpCGT1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstTaxPaidByCash;
                        // The local due keeps only the rounding difference: 600.4 - 600 leaves
                        // 0.4. This local value is not read again in this handler, because the
                        // totals below sum the model's fields.
                        CgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstTaxPaidByCash;
                    }
                    else
                    {
                        // When cash falls short, all of the remaining cash is recorded. A balance
                        // of 250.5 is taken as 250 and records 250.
                        TaxPayableAndOffsetDetailsRevCharge.CgstTaxPaidByCash = Math.Round(tmpCGT1, MidpointRounding.AwayFromZero);
                        // The due now holds the part left unpaid, for example 600.4 - 250 = 350.4.
                        // The pot is emptied on the next line, so nothing further is paid from
                        // this pot in either pass.
                        CgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstTaxPaidByCash;
                        // The pot must be zeroed here. Otherwise the second pass would spend the
                        // same cash a second time.
                        tmpCGT1 = 0;
                    }
                }
                // The SGST tax block repeats the CGST tax block with the SGST pot and due. The
                // pots are separate, so CGST tax cash of 1000 cannot help an SGST due of 300 when
                // the SGST tax pot is 0.
                if (tmpSGT1 > 0 && SgstTaxPayable1 > 0)
                {
                    // Example: pot 300, due 299.5. The test passes, and the paid amount rounds up
                    // to 300. The pot ends at 0 and the local due at -0.5, which is not read
                    // again.
                    if (tmpSGT1 >= SgstTaxPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstTaxPaidByCash = Math.Round(SgstTaxPayable1, MidpointRounding.AwayFromZero);
                        // The pot cannot go below zero here. It is whole and at least the due, so
                        // it is also at least the due rounded to the nearest whole unit.
                        tmpSGT1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstTaxPaidByCash;
                        SgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstTaxPaidByCash;
                    }
                    else
                    {
                        // The pot is whole, so rounding it changes nothing. A pot of 120 against a
                        // due of 299.5 records 120.
                        TaxPayableAndOffsetDetailsRevCharge.SgstTaxPaidByCash = Math.Round(tmpSGT1, MidpointRounding.AwayFromZero);
                        // Continuing that example, the local due drops to 179.5, the part still
                        // unpaid.
                        SgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstTaxPaidByCash;
                        tmpSGT1 = 0;
                    }
                }
                // IGST tax cash is not shared with the CGST or SGST tax dues, even though all
                // three are tax pots. An IGST pot of 500 against an IGST due of 0 carries all 500
                // into the second pass.
                if (tmpIGT1 > 0 && IgstTaxPayable1 > 0)
                {
                    if (tmpIGT1 >= IgstTaxPayable1)
                    {
                        // With a pot of 500 and a due of 499.49, the paid amount rounds down to
                        // 499. The pot keeps 1 for the IGST tax block of the second pass.
                        TaxPayableAndOffsetDetailsRevCharge.IgstTaxPaidByCash = Math.Round(IgstTaxPayable1, MidpointRounding.AwayFromZero);
                        tmpIGT1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstTaxPaidByCash;
                        IgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstTaxPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstTaxPaidByCash = Math.Round(tmpIGT1, MidpointRounding.AwayFromZero);
                        IgstTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstTaxPaidByCash;
                        tmpIGT1 = 0;
                    }
                }
                // The Cess tax pot is tmpCesT1, filled from Cash_CessTax, and this block follows
                // the same two branches as the other tax blocks.
                if (tmpCesT1 > 0 && CessTaxPayable1 > 0)
                {
                    if (tmpCesT1 >= CessTaxPayable1)
                    {
                        // Example: pot 75, due 74.5. The block records 75, and the pot ends at 0,
                        // so the Cess tax block of the second pass is skipped.
                        TaxPayableAndOffsetDetailsRevCharge.CessTaxPaidByCash = Math.Round(CessTaxPayable1, MidpointRounding.AwayFromZero);
                        tmpCesT1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessTaxPaidByCash;
                        CessTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessTaxPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessTaxPaidByCash = Math.Round(tmpCesT1, MidpointRounding.AwayFromZero);
                        CessTaxPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessTaxPaidByCash;
                        tmpCesT1 = 0;
                    }
                }
                // Interest is paid only from the interest pot of the same head. Tax cash left over
                // after the tax blocks is never used for interest.
                if (tmpCGI1 > 0 && CgstInterestPayable1 > 0)
                {
                    // Interest comparisons work like the tax ones. With a pot of 10 and a due of
                    // 10, the test passes, 10 is recorded, and the pot ends at 0.
                    if (tmpCGI1 >= CgstInterestPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CgstInterestPaidByCash = Math.Round(CgstInterestPayable1, MidpointRounding.AwayFromZero);
                        tmpCGI1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstInterestPaidByCash;
                        CgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstInterestPaidByCash;
                    }
                    else
                    {
                        // A pot of 4 against a due of 9.8 records 4, and the local due keeps 5.8
                        // unpaid.
                        TaxPayableAndOffsetDetailsRevCharge.CgstInterestPaidByCash = Math.Round(tmpCGI1, MidpointRounding.AwayFromZero);
                        CgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstInterestPaidByCash;
                        tmpCGI1 = 0;
                    }
                }
                // SGST interest only: a CGST interest balance, however large, does not reach this
                // due.
                if (tmpSGI1 > 0 && SgstInterestPayable1 > 0)
                {
                    if (tmpSGI1 >= SgstInterestPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstInterestPaidByCash = Math.Round(SgstInterestPayable1, MidpointRounding.AwayFromZero);
                        tmpSGI1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstInterestPaidByCash;
                        SgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstInterestPaidByCash = Math.Round(tmpSGI1, MidpointRounding.AwayFromZero);
                        SgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstInterestPaidByCash;
                        tmpSGI1 = 0;
                    }
                }
                // Cash left in tmpIGI1 after this block goes to the IGST interest block of the
                // second pass. For example, a pot of 8 against a due of 5 leaves 3.
                if (tmpIGI1 > 0 && IgstInterestPayable1 > 0)
                {
                    if (tmpIGI1 >= IgstInterestPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstInterestPaidByCash = Math.Round(IgstInterestPayable1, MidpointRounding.AwayFromZero);
                        tmpIGI1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstInterestPaidByCash;
                        IgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstInterestPaidByCash = Math.Round(tmpIGI1, MidpointRounding.AwayFromZero);
                        IgstInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstInterestPaidByCash;
                        tmpIGI1 = 0;
                    }
                }
                // Cess interest ends the interest group of this pass; its pot is tmpCessI1, filled
                // from Cash_CessInterest.
                if (tmpCessI1 > 0 && CessInterestPayable1 > 0)
                {
                    if (tmpCessI1 >= CessInterestPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessInterestPaidByCash = Math.Round(CessInterestPayable1, MidpointRounding.AwayFromZero);
                        tmpCessI1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessInterestPaidByCash;
                        CessInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessInterestPaidByCash = Math.Round(tmpCessI1, MidpointRounding.AwayFromZero);
                        CessInterestPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessInterestPaidByCash;
                        tmpCessI1 = 0;
                    }
                }
                // Penalty is paid only from the penalty pot of the same head.
                if (tmpCGP1 > 0 && CgstPenaltyPayable1 > 0)
                {
                    // Penalty blocks run after the interest blocks. Each block reads only its own
                    // pot and due, so swapping block groups within one pass would not change any
                    // recorded amount. Only the order of the two passes matters.
                    if (tmpCGP1 >= CgstPenaltyPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CgstPenaltyPaidByCash = Math.Round(CgstPenaltyPayable1, MidpointRounding.AwayFromZero);
                        tmpCGP1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstPenaltyPaidByCash;
                        CgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstPenaltyPaidByCash;
                    }
                    else
                    {
                        // A pot of 15 against a penalty due of 40 records 15. The pot is then
                        // zeroed, so the CGST penalty due of the second pass gets nothing.
                        TaxPayableAndOffsetDetailsRevCharge.CgstPenaltyPaidByCash = Math.Round(tmpCGP1, MidpointRounding.AwayFromZero);
                        CgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstPenaltyPaidByCash;
                        tmpCGP1 = 0;
                    }
                }
                // SGST penalty, paid from tmpSGP1 only.
                if (tmpSGP1 > 0 && SgstPenaltyPayable1 > 0)
                {
                    if (tmpSGP1 >= SgstPenaltyPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstPenaltyPaidByCash = Math.Round(SgstPenaltyPayable1, MidpointRounding.AwayFromZero);
                        tmpSGP1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstPenaltyPaidByCash;
                        SgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstPenaltyPaidByCash = Math.Round(tmpSGP1, MidpointRounding.AwayFromZero);
                        SgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstPenaltyPaidByCash;
                        tmpSGP1 = 0;
                    }
                }
                // IGST penalty, paid from tmpIGP1 only.
                if (tmpIGP1 > 0 && IgstPenaltyPayable1 > 0)
                {
                    if (tmpIGP1 >= IgstPenaltyPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstPenaltyPaidByCash = Math.Round(IgstPenaltyPayable1, MidpointRounding.AwayFromZero);
                        tmpIGP1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstPenaltyPaidByCash;
                        IgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstPenaltyPaidByCash = Math.Round(tmpIGP1, MidpointRounding.AwayFromZero);
                        IgstPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstPenaltyPaidByCash;
                        tmpIGP1 = 0;
                    }
                }
                // Cess penalty, paid from tmpCessP1 only.
                if (tmpCessP1 > 0 && CessPenaltyPayable1 > 0)
                {
                    if (tmpCessP1 >= CessPenaltyPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessPenaltyPaidByCash = Math.Round(CessPenaltyPayable1, MidpointRounding.AwayFromZero);
                        tmpCessP1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessPenaltyPaidByCash;
                        CessPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessPenaltyPaidByCash = Math.Round(tmpCessP1, MidpointRounding.AwayFromZero);
                        CessPenaltyPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessPenaltyPaidByCash;
                        tmpCessP1 = 0;
                    }
                }
                // Late fee is paid from the fee pot. Its fields are named Fee on the balance side
                // and LateFee on the payable side.
                if (tmpCGF1 > 0 && CgstLateFeePayable1 > 0)
                {
                    // With a fee pot of 200 and a late-fee due of 50, the block records 50. The
                    // remaining 150 stays for the CGST late-fee block of the second pass.
                    if (tmpCGF1 >= CgstLateFeePayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CgstLateFeePaidByCash = Math.Round(CgstLateFeePayable1, MidpointRounding.AwayFromZero);
                        tmpCGF1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstLateFeePaidByCash;
                        CgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CgstLateFeePaidByCash = Math.Round(tmpCGF1, MidpointRounding.AwayFromZero);
                        CgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstLateFeePaidByCash;
                        tmpCGF1 = 0;
                    }
                }
                // SGST late fee uses tmpSGF1, filled from Cash_SgstFee.
                if (tmpSGF1 > 0 && SgstLateFeePayable1 > 0)
                {
                    if (tmpSGF1 >= SgstLateFeePayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstLateFeePaidByCash = Math.Round(SgstLateFeePayable1, MidpointRounding.AwayFromZero);
                        tmpSGF1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstLateFeePaidByCash;
                        SgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstLateFeePaidByCash = Math.Round(tmpSGF1, MidpointRounding.AwayFromZero);
                        SgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstLateFeePaidByCash;
                        tmpSGF1 = 0;
                    }
                }
                if (tmpIGF1 > 0 && IgstLateFeePayable1 > 0)
                {
                    if (tmpIGF1 >= IgstLateFeePayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstLateFeePaidByCash = Math.Round(IgstLateFeePayable1, MidpointRounding.AwayFromZero);
                        tmpIGF1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstLateFeePaidByCash;
                        IgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstLateFeePaidByCash = Math.Round(tmpIGF1, MidpointRounding.AwayFromZero);
                        IgstLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstLateFeePaidByCash;
                        tmpIGF1 = 0;
                    }
                }
                // Cess late fee: tmpCessF1 against CessLateFeePayable1, with the same two branches
                // as the other blocks.
                if (tmpCessF1 > 0 && CessLateFeePayable1 > 0)
                {
                    if (tmpCessF1 >= CessLateFeePayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash = Math.Round(CessLateFeePayable1, MidpointRounding.AwayFromZero);
                        tmpCessF1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash;
                        CessLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash = Math.Round(tmpCessF1, MidpointRounding.AwayFromZero);
                        CessLateFeePayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessLateFeePaidByCash;
                        tmpCessF1 = 0;
                    }
                }
                // Others is paid only from the others pot of the same head.
                if (tmpCGO1 > 0 && CgstOthersPayable1 > 0)
                {
                    // The others blocks run last in this pass. As in every group, only the same
                    // head's others pot is spent.
                    if (tmpCGO1 >= CgstOthersPayable1)
                    {
                        // A due of 12.5 with a pot of 20 records 13 and leaves 7 in the pot.
                        TaxPayableAndOffsetDetailsRevCharge.CgstOthersPaidByCash = Math.Round(CgstOthersPayable1, MidpointRounding.AwayFromZero);
                        tmpCGO1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstOthersPaidByCash;
                        CgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CgstOthersPaidByCash = Math.Round(tmpCGO1, MidpointRounding.AwayFromZero);
                        CgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CgstOthersPaidByCash;
                        tmpCGO1 = 0;
                    }
                }
                // SGST others, paid from tmpSGO1 only.
                if (tmpSGO1 > 0 && SgstOthersPayable1 > 0)
                {
                    if (tmpSGO1 >= SgstOthersPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstOthersPaidByCash = Math.Round(SgstOthersPayable1, MidpointRounding.AwayFromZero);
                        tmpSGO1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstOthersPaidByCash;
                        SgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.SgstOthersPaidByCash = Math.Round(tmpSGO1, MidpointRounding.AwayFromZero);
                        SgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.SgstOthersPaidByCash;
                        tmpSGO1 = 0;
                    }
                }
                // IGST others, paid from tmpIGO1 only.
                if (tmpIGO1 > 0 && IgstOthersPayable1 > 0)
                {
                    if (tmpIGO1 >= IgstOthersPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstOthersPaidByCash = Math.Round(IgstOthersPayable1, MidpointRounding.AwayFromZero);
                        tmpIGO1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstOthersPaidByCash;
                        IgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsRevCharge.IgstOthersPaidByCash = Math.Round(tmpIGO1, MidpointRounding.AwayFromZero);
                        IgstOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.IgstOthersPaidByCash;
                        tmpIGO1 = 0;
                    }
                }
                // Cess others, paid from tmpCessO1 only.
                if (tmpCessO1 > 0 && CessOthersPayable1 > 0)
                {
                    if (tmpCessO1 >= CessOthersPayable1)
                    {
                        TaxPayableAndOffsetDetailsRevCharge.CessOthersPaidByCash = Math.Round(CessOthersPayable1, MidpointRounding.AwayFromZero);
                        tmpCessO1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessOthersPaidByCash;
                        CessOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessOthersPaidByCash;
                    }
                    else
                    {
                        // This is the last block of the first pass. After it, each pot holds only
                        // what the reverse-charge dues did not need, and that is all the second
                        // pass can spend.
                        TaxPayableAndOffsetDetailsRevCharge.CessOthersPaidByCash = Math.Round(tmpCessO1, MidpointRounding.AwayFromZero);
                        CessOthersPayable1 -= (double)TaxPayableAndOffsetDetailsRevCharge.CessOthersPaidByCash;
                        tmpCessO1 = 0;
                    }
                }

                // The payable totals are taken from the model's own Payable fields, not from the
                // local values reduced above. So each total stays the full amount owed. For
                // example, tax 600.4 + interest 10 + late fee 0 + penalty 0 + others 0 = 610.4.
                if (this.TaxPayableAndOffsetDetailsRevCharge != null)
                {
                // All eight reverse-charge totals are written even when no set-off block ran, for
                // example when every pot was 0.
                TaxPayableAndOffsetDetailsRevCharge.CgstTotalPayable = (TaxPayableAndOffsetDetailsRevCharge?.CgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstOthersPayable ?? 0);
                // The paid total adds up the five PaidByCash fields for this head. A field that no
                // block above set keeps its earlier value, so a value left from an earlier run is
                // counted too.
                TaxPayableAndOffsetDetailsRevCharge.CgstTotalPaidByCash = (TaxPayableAndOffsetDetailsRevCharge?.CgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CgstOthersPaidByCash ?? 0);

                // SGST totals follow the CGST ones. For example, SGST tax paid 300 and interest
                // paid 5, with the other three fields 0, gives a paid total of 305. The payable
                // total is higher whenever cash fell short.
                TaxPayableAndOffsetDetailsRevCharge.SgstTotalPayable = (TaxPayableAndOffsetDetailsRevCharge?.SgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsRevCharge.SgstTotalPaidByCash = (TaxPayableAndOffsetDetailsRevCharge?.SgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.SgstOthersPaidByCash ?? 0);

                // IGST totals. If IGST cash covered a tax due of 499.49, the payable total counts
                // 499.49 while the paid total counts the rounded 499.
                TaxPayableAndOffsetDetailsRevCharge.IgstTotalPayable = (TaxPayableAndOffsetDetailsRevCharge?.IgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsRevCharge.IgstTotalPaidByCash = (TaxPayableAndOffsetDetailsRevCharge?.IgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.IgstOthersPaidByCash ?? 0);

                // The Cess payable and paid totals can differ by rounding even when every Cess due
                // was covered. For example, 74.5 is payable and 75 is paid.
                TaxPayableAndOffsetDetailsRevCharge.CessTotalPayable = (TaxPayableAndOffsetDetailsRevCharge?.CessTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsRevCharge.CessTotalPaidByCash = (TaxPayableAndOffsetDetailsRevCharge?.CessTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsRevCharge?.CessOthersPaidByCash ?? 0);
                }

                // Second pass. It starts from whatever the reverse-charge pass left in each tmp
                // pot. For example, CGST tax cash of 1000 against a reverse-charge due of 600.4
                // leaves 400 here. Against an other-than-reverse-charge due of 500, the else
                // branch then records 400 paid, and the pot drops to 0. If the two passes were
                // swapped, the reverse-charge dues would only get the leftovers.
                if (tmpCGT1 > 0 && CgstTaxPayable > 0)
                {
                    // This is the same test as in the first pass, but on what the first pass left
                    // in the pot. Example: a CGST tax pot of 400 after the first pass against a
                    // due of 250.4 passes, and 250 is recorded.
                    if (tmpCGT1 >= CgstTaxPayable)
                    {
                        // The model records the due rounded away from zero, as in the first pass.
                        // The pot is not read after this pass.
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTaxPaidByCash = Math.Round(CgstTaxPayable, MidpointRounding.AwayFromZero);
                        // Here the pot drops by the unrounded due, so 400 - 250.4 leaves 149.6, a
                        // value that no later step uses.
                        tmpCGT1 -= CgstTaxPayable;
                        // The local due keeps only the rounding gap, 250.4 - 250 = 0.4.
                        CgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTaxPaidByCash;
                    }
                    else
                    {
                        // Only cash that survived the reverse-charge pass can be recorded here.
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTaxPaidByCash = Math.Round(tmpCGT1, MidpointRounding.AwayFromZero);
                        // With a pot of 100 and a due of 250.4, 100 is recorded, and the local due
                        // keeps 150.4.
                        CgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTaxPaidByCash;
                        tmpCGT1 = 0;
                    }
                }
                // This block is fed by whatever the first pass left in tmpSGT1. If the
                // reverse-charge SGST tax due used all of it, this block is skipped, and
                // SgstTaxPaidByCash keeps its earlier value.
                if (tmpSGT1 > 0 && SgstTaxPayable > 0)
                {
                    if (tmpSGT1 >= SgstTaxPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTaxPaidByCash = Math.Round(SgstTaxPayable, MidpointRounding.AwayFromZero);
                        tmpSGT1 -= SgstTaxPayable;
                        SgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTaxPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTaxPaidByCash = Math.Round(tmpSGT1, MidpointRounding.AwayFromZero);
                        SgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTaxPaidByCash;
                        tmpSGT1 = 0;
                    }
                }
                // In the earlier IGST example, the pot of 1 left after the reverse-charge due of
                // 499.49 pays 1 here towards any IGST tax due above 1.
                if (tmpIGT1 > 0 && IgstTaxPayable > 0)
                {
                    if (tmpIGT1 >= IgstTaxPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTaxPaidByCash = Math.Round(IgstTaxPayable, MidpointRounding.AwayFromZero);
                        tmpIGT1 -= IgstTaxPayable;
                        IgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTaxPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTaxPaidByCash = Math.Round(tmpIGT1, MidpointRounding.AwayFromZero);
                        IgstTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTaxPaidByCash;
                        tmpIGT1 = 0;
                    }
                }
                // A pot emptied in the first pass, as in the 75 against 74.5 example, means this
                // Cess tax block is skipped.
                if (tmpCesT1 > 0 && CessTaxPayable > 0)
                {
                    if (tmpCesT1 >= CessTaxPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTaxPaidByCash = Math.Round(CessTaxPayable, MidpointRounding.AwayFromZero);
                        tmpCesT1 -= CessTaxPayable;
                        CessTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTaxPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTaxPaidByCash = Math.Round(tmpCesT1, MidpointRounding.AwayFromZero);
                        CessTaxPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTaxPaidByCash;
                        tmpCesT1 = 0;
                    }
                }
                // Interest in this pass uses only what the reverse-charge interest block left in
                // the same head's pot.
                if (tmpCGI1 > 0 && CgstInterestPayable > 0)
                {
                    // Example: an interest pot of 10 spent in full on a reverse-charge due of 10
                    // means an interest due of 7 here gets nothing, and its PaidByCash field is
                    // not written.
                    if (tmpCGI1 >= CgstInterestPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstInterestPaidByCash = Math.Round(CgstInterestPayable, MidpointRounding.AwayFromZero);
                        tmpCGI1 -= CgstInterestPayable;
                        CgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstInterestPaidByCash = Math.Round(tmpCGI1, MidpointRounding.AwayFromZero);
                        CgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstInterestPaidByCash;
                        tmpCGI1 = 0;
                    }
                }
                // SGST interest of the second pass, paid from the leftover tmpSGI1.
                if (tmpSGI1 > 0 && SgstInterestPayable > 0)
                {
                    if (tmpSGI1 >= SgstInterestPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstInterestPaidByCash = Math.Round(SgstInterestPayable, MidpointRounding.AwayFromZero);
                        tmpSGI1 -= SgstInterestPayable;
                        SgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstInterestPaidByCash = Math.Round(tmpSGI1, MidpointRounding.AwayFromZero);
                        SgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstInterestPaidByCash;
                        tmpSGI1 = 0;
                    }
                }
                // IGST interest of the second pass. The 3 left in the earlier example pays 3
                // towards a due of 5 here, and the local due keeps 2.
                if (tmpIGI1 > 0 && IgstInterestPayable > 0)
                {
                    if (tmpIGI1 >= IgstInterestPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstInterestPaidByCash = Math.Round(IgstInterestPayable, MidpointRounding.AwayFromZero);
                        tmpIGI1 -= IgstInterestPayable;
                        IgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstInterestPaidByCash = Math.Round(tmpIGI1, MidpointRounding.AwayFromZero);
                        IgstInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstInterestPaidByCash;
                        tmpIGI1 = 0;
                    }
                }
                // Cess interest of the second pass, paid from the leftover tmpCessI1.
                if (tmpCessI1 > 0 && CessInterestPayable > 0)
                {
                    if (tmpCessI1 >= CessInterestPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessInterestPaidByCash = Math.Round(CessInterestPayable, MidpointRounding.AwayFromZero);
                        tmpCessI1 -= CessInterestPayable;
                        CessInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessInterestPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessInterestPaidByCash = Math.Round(tmpCessI1, MidpointRounding.AwayFromZero);
                        CessInterestPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessInterestPaidByCash;
                        tmpCessI1 = 0;
                    }
                }
                // Penalty in this pass uses only the same head's leftover penalty pot.
                if (tmpCGP1 > 0 && CgstPenaltyPayable > 0)
                {
                    // The CGST penalty pot was zeroed in the first pass whenever the
                    // reverse-charge penalty due exceeded it, as in the 15 against 40 example, and
                    // then this block is skipped.
                    if (tmpCGP1 >= CgstPenaltyPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstPenaltyPaidByCash = Math.Round(CgstPenaltyPayable, MidpointRounding.AwayFromZero);
                        tmpCGP1 -= CgstPenaltyPayable;
                        CgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstPenaltyPaidByCash = Math.Round(tmpCGP1, MidpointRounding.AwayFromZero);
                        CgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstPenaltyPaidByCash;
                        tmpCGP1 = 0;
                    }
                }
                // SGST penalty of the second pass, from the leftover tmpSGP1.
                if (tmpSGP1 > 0 && SgstPenaltyPayable > 0)
                {
                    if (tmpSGP1 >= SgstPenaltyPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstPenaltyPaidByCash = Math.Round(SgstPenaltyPayable, MidpointRounding.AwayFromZero);
                        tmpSGP1 -= SgstPenaltyPayable;
                        SgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstPenaltyPaidByCash = Math.Round(tmpSGP1, MidpointRounding.AwayFromZero);
                        SgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstPenaltyPaidByCash;
                        tmpSGP1 = 0;
                    }
                }
                // IGST penalty of the second pass, from the leftover tmpIGP1.
                if (tmpIGP1 > 0 && IgstPenaltyPayable > 0)
                {
                    if (tmpIGP1 >= IgstPenaltyPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstPenaltyPaidByCash = Math.Round(IgstPenaltyPayable, MidpointRounding.AwayFromZero);
                        tmpIGP1 -= IgstPenaltyPayable;
                        IgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstPenaltyPaidByCash = Math.Round(tmpIGP1, MidpointRounding.AwayFromZero);
                        IgstPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstPenaltyPaidByCash;
                        tmpIGP1 = 0;
                    }
                }
                // Cess penalty of the second pass, from the leftover tmpCessP1.
                if (tmpCessP1 > 0 && CessPenaltyPayable > 0)
                {
                    if (tmpCessP1 >= CessPenaltyPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessPenaltyPaidByCash = Math.Round(CessPenaltyPayable, MidpointRounding.AwayFromZero);
                        tmpCessP1 -= CessPenaltyPayable;
                        CessPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessPenaltyPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessPenaltyPaidByCash = Math.Round(tmpCessP1, MidpointRounding.AwayFromZero);
                        CessPenaltyPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessPenaltyPaidByCash;
                        tmpCessP1 = 0;
                    }
                }
                // Late fee in this pass uses only the same head's leftover fee pot.
                if (tmpCGF1 > 0 && CgstLateFeePayable > 0)
                {
                    // The 150 left from the first-pass example pays a CGST late-fee due of 60 in
                    // full here. The block records 60 and leaves 90 in the pot.
                    if (tmpCGF1 >= CgstLateFeePayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstLateFeePaidByCash = Math.Round(CgstLateFeePayable, MidpointRounding.AwayFromZero);
                        tmpCGF1 -= CgstLateFeePayable;
                        CgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstLateFeePaidByCash = Math.Round(tmpCGF1, MidpointRounding.AwayFromZero);
                        CgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstLateFeePaidByCash;
                        tmpCGF1 = 0;
                    }
                }
                // SGST late fee of the second pass, from the leftover tmpSGF1.
                if (tmpSGF1 > 0 && SgstLateFeePayable > 0)
                {
                    if (tmpSGF1 >= SgstLateFeePayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstLateFeePaidByCash = Math.Round(SgstLateFeePayable, MidpointRounding.AwayFromZero);
                        tmpSGF1 -= SgstLateFeePayable;
                        SgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstLateFeePaidByCash = Math.Round(tmpSGF1, MidpointRounding.AwayFromZero);
                        SgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstLateFeePaidByCash;
                        tmpSGF1 = 0;
                    }
                }
                // IGST late fee of the second pass, from the leftover tmpIGF1.
                if (tmpIGF1 > 0 && IgstLateFeePayable > 0)
                {
                    if (tmpIGF1 >= IgstLateFeePayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstLateFeePaidByCash = Math.Round(IgstLateFeePayable, MidpointRounding.AwayFromZero);
                        tmpIGF1 -= IgstLateFeePayable;
                        IgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstLateFeePaidByCash = Math.Round(tmpIGF1, MidpointRounding.AwayFromZero);
                        IgstLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstLateFeePaidByCash;
                        tmpIGF1 = 0;
                    }
                }
                // Cess late fee of the second pass, from the leftover tmpCessF1.
                if (tmpCessF1 > 0 && CessLateFeePayable > 0)
                {
                    if (tmpCessF1 >= CessLateFeePayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessLateFeePaidByCash = Math.Round(CessLateFeePayable, MidpointRounding.AwayFromZero);
                        tmpCessF1 -= CessLateFeePayable;
                        CessLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessLateFeePaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessLateFeePaidByCash = Math.Round(tmpCessF1, MidpointRounding.AwayFromZero);
                        CessLateFeePayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessLateFeePaidByCash;
                        tmpCessF1 = 0;
                    }
                }
                // Others in this pass uses only the same head's leftover others pot.
                if (tmpCGO1 > 0 && CgstOthersPayable > 0)
                {
                    // The 7 left from the first-pass example of a due of 12.5 against a pot of 20
                    // pays 7 towards a CGST others due of 30 here. The local due keeps 23.
                    if (tmpCGO1 >= CgstOthersPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstOthersPaidByCash = Math.Round(CgstOthersPayable, MidpointRounding.AwayFromZero);
                        tmpCGO1 -= CgstOthersPayable;
                        CgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstOthersPaidByCash = Math.Round(tmpCGO1, MidpointRounding.AwayFromZero);
                        CgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstOthersPaidByCash;
                        tmpCGO1 = 0;
                    }
                }
                // SGST others of the second pass, from the leftover tmpSGO1.
                if (tmpSGO1 > 0 && SgstOthersPayable > 0)
                {
                    if (tmpSGO1 >= SgstOthersPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstOthersPaidByCash = Math.Round(SgstOthersPayable, MidpointRounding.AwayFromZero);
                        tmpSGO1 -= SgstOthersPayable;
                        SgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstOthersPaidByCash = Math.Round(tmpSGO1, MidpointRounding.AwayFromZero);
                        SgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstOthersPaidByCash;
                        tmpSGO1 = 0;
                    }
                }
                // IGST others of the second pass, from the leftover tmpIGO1.
                if (tmpIGO1 > 0 && IgstOthersPayable > 0)
                {
                    if (tmpIGO1 >= IgstOthersPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstOthersPaidByCash = Math.Round(IgstOthersPayable, MidpointRounding.AwayFromZero);
                        tmpIGO1 -= IgstOthersPayable;
                        IgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstOthersPaidByCash = Math.Round(tmpIGO1, MidpointRounding.AwayFromZero);
                        IgstOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstOthersPaidByCash;
                        tmpIGO1 = 0;
                    }
                }
                // Cess others is the last block of the handler. Whatever stays in any pot after it
                // is not used.
                if (tmpCessO1 > 0 && CessOthersPayable > 0)
                {
                    if (tmpCessO1 >= CessOthersPayable)
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessOthersPaidByCash = Math.Round(CessOthersPayable, MidpointRounding.AwayFromZero);
                        tmpCessO1 -= CessOthersPayable;
                        CessOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessOthersPaidByCash;
                    }
                    else
                    {
                        TaxPayableAndOffsetDetailsOtherThanRevCharge.CessOthersPaidByCash = Math.Round(tmpCessO1, MidpointRounding.AwayFromZero);
                        CessOthersPayable -= (double)TaxPayableAndOffsetDetailsOtherThanRevCharge.CessOthersPaidByCash;
                        tmpCessO1 = 0;
                    }
                }

                // The totals for the other-than-reverse-charge dues follow the same rule as the
                // reverse-charge totals: the full payable from the model's fields, and the sum of
                // the five PaidByCash fields per head.
                TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTotalPayable = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstOthersPayable ?? 0);
                // Example for this model: tax 250, interest 0, late fee 60, penalty 0 and others 7
                // give a CGST paid total of 317.
                TaxPayableAndOffsetDetailsOtherThanRevCharge.CgstTotalPaidByCash = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CgstOthersPaidByCash ?? 0);

                // SGST totals of this model are built the same way, from the model's own fields
                // and not from the reduced locals.
                TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTotalPayable = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsOtherThanRevCharge.SgstTotalPaidByCash = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.SgstOthersPaidByCash ?? 0);

                // IGST totals of this model. The payable total keeps a fraction such as 0.49 that
                // the paid amounts, all whole, do not carry.
                TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTotalPayable = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsOtherThanRevCharge.IgstTotalPaidByCash = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.IgstOthersPaidByCash ?? 0);

                // Cess totals of this model are the last values this handler writes.
                TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTotalPayable = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTaxPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessInterestPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessLateFeePayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessPenaltyPayable ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessOthersPayable ?? 0);
                TaxPayableAndOffsetDetailsOtherThanRevCharge.CessTotalPaidByCash = (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessTaxPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessInterestPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessLateFeePaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessPenaltyPaidByCash ?? 0) + (TaxPayableAndOffsetDetailsOtherThanRevCharge?.CessOthersPaidByCash ?? 0);

            }
            catch (Exception ex)
            {
                // The error is only logged. Fields set before the failure are not rolled back.
                Logger.Error(ex);
            }
        }
    }
}
