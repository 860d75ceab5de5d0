/*
 * Shows in bold each schedule tab of the GSTR9A upload view whose data holds at least one amount,
 * so the user can see which schedules carry figures. MarkSchedulesWithData first sets all six tabs
 * to regular weight, then tests each group of tables in turn and makes the matching tab bold. The
 * tests read the Table fields and DataSource as they stand at call time, so those must be loaded
 * before it runs. Any exception is passed to Logger.DBError with the progress panel instead of
 * being thrown.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
  public partial class GSTR9AUpload : ApiUCBase, IComponentConnector
  {
    /// <summary>
    /// GetValueOrDefault turns null into 0.0, so HasAmount(null) and HasAmount(0.0) are both false.
    /// Any other value counts as data, including negatives such as -50.0 and NaN, because NaN !=
    /// 0.0 is true.
    /// </summary>
    private static bool HasAmount(double? value)
    {
      return value.GetValueOrDefault() != 0.0;
    }

    /// <summary>
    /// Each tab's weight is decided only by the current data. Later checks do not undo earlier
    /// ones, so tabs are independent apart from sharing the same try block.
    /// </summary>
    private void MarkSchedulesWithData()
    {
      try
      {
        // Resetting first keeps a tab from staying bold after the data is reloaded without
        // amounts. Without these lines, bold set on an earlier call would never be cleared.
        this.TabPointII.FontWeight = FontWeights.Regular;
        this.TabPointIII.FontWeight = FontWeights.Regular;
        this.TabPointIV.FontWeight = FontWeights.Regular;
        this.TabPointV.FontWeight = FontWeights.Regular;
        this.TabPaymentOffest.FontWeight = FontWeights.Regular;
        this.TabOffsetSummary.FontWeight = FontWeights.Regular;

        // The null-conditional access makes a missing table give null, which HasAmount treats as
        // no data. A table that was never filled therefore leaves TabPointII regular instead of
        // throwing. The || chain stops at the first non-zero amount.
        if (HasAmount(this.Table6_DetailsOfTaxableOutwordSupplies?.TotalTurnover)
            || HasAmount(this.Table6_DetailsOfTaxableOutwordSupplies?.TotalCgst)
            || HasAmount(this.Table6_DetailsOfTaxableOutwordSupplies?.TotalSgst)
            || HasAmount(this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalTaxableValue)
            || HasAmount(this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalCgst)
            || HasAmount(this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalSgst)
            || HasAmount(this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalIgst)
            || HasAmount(this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalCess)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.B2bTaxableValue)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.B2bCgst)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.B2bSgst)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.B2bIgst)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.B2bCess)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.ImpgTaxableValue)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.ImpgIgst)
            || HasAmount(this.Table8_DetailsOfInwardSupplies?.ImpgCess))
          this.TabPointII.FontWeight = FontWeights.Bold;

        // Only Table9 decides TabPointIII. Interest, late fee and penalty count the same as the
        // tax heads.
        if (HasAmount(this.Table9_DetailsOfTaxesPaid?.IgstPayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.CgstPayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.SgstPayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.CessPayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.InterestPayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.LateFeePayable)
            || HasAmount(this.Table9_DetailsOfTaxesPaid?.PenaltyPayable))
          this.TabPointIII.FontWeight = FontWeights.Bold;

        // TabPointIV goes bold if either Table10 or Table14 has any non-zero amount. An empty
        // Table10 with, say, Table14 InterestPayable = 12.0 is still enough.
        if (HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentTurnover)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentCgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentSgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentTurnover)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentCgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentSgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentIgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentCess)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentTurnover)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentCgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentSgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentTurnover)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentCgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentSgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentIgst)
            || HasAmount(this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentCess)
            || HasAmount(this.Table14_DifferentialTaxPaid?.IgstTaxPayable)
            || HasAmount(this.Table14_DifferentialTaxPaid?.CgstTaxPayable)
            || HasAmount(this.Table14_DifferentialTaxPaid?.SgstTaxPayable)
            || HasAmount(this.Table14_DifferentialTaxPaid?.CessTaxPayable)
            || HasAmount(this.Table14_DifferentialTaxPaid?.InterestPayable))
          this.TabPointIV.FontWeight = FontWeights.Bold;

        // TabPointV combines every refund and demand field of Table15 with the reversed and
        // availed credit of Table16.
        if (HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedSgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedIgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCess)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedSgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedIgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCess)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedSgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedIgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCess)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingCgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingSgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingIgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingCess)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandCgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandSgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandIgst)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandCess)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandInterest)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPenalty)
            || HasAmount(this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandLateFee)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedCgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedSgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedIgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedCess)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedCgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedSgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedIgst)
            || HasAmount(this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedCess))
          this.TabPointV.FontWeight = FontWeights.Bold;

        // DataSource is read without null-conditional access. If it is null, the exception goes to
        // the catch block, and the two offset tabs keep the regular weight set above.
        if (this.DataSource.TaxPayableAndOffsetLiabilityDetails != null && this.DataSource.TaxPayableAndOffsetLiabilityDetails.Count() > 0)
        {
          // Unlike HasAmount, only strictly positive values count here. A row whose only non-zero
          // value is CgstFeesPayable = -10.0 leaves TabPaymentOffest regular. The fields are plain
          // comparisons with no null handling.
          if (this.DataSource.TaxPayableAndOffsetLiabilityDetails.Where(x =>
                x.CgstFeesPayable > 0.0
                || x.SgstFeesPayable > 0.0
                || x.CgstInterestPayable > 0.0
                || x.SgstInterestPayable > 0.0
                || x.CgstOtherPayable > 0.0
                || x.SgstOtherPayable > 0.0).Count() > 0)
            this.TabPaymentOffest.FontWeight = FontWeights.Bold;
        }
        // The offset summary tab depends only on whether the list has rows, not on their amounts.
        // A null or empty list returns early and leaves the tab regular. Because this is the last
        // step, the return skips nothing else.
        if (this.DataSource.TaxPaidAndOffsetSummary == null || this.DataSource.TaxPaidAndOffsetSummary.Count() <= 0)
          return;
        this.TabOffsetSummary.FontWeight = FontWeights.Bold;
      }
      catch (Exception ex)
      {
        // Tabs already bolded before the failure stay bold. Tabs not yet checked keep the regular
        // weight from the reset.
        Logger.DBError(ex, this.ProgressPanel);
      }
    }
  }
}
