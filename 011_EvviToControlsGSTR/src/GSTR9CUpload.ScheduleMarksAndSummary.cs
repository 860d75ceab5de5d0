/*
 * Part of the GSTR-9C upload control that shows which schedules hold data and acts on them.
 * MarkSchedulesWithData sets every schedule tab header back to regular weight. It then bolds each
 * tab whose table, reasons list or detail object holds a nonzero amount or some text. LoadSummary
 * reads the first gross-turnover row of the saved and the downloaded GSTR-9C records for the
 * current taxpayer and filing period, and the recalculate button just calls it. The
 * generate-certificate handler saves the form, asks for confirmation, calls the server and colours
 * its button by whether certificate text came back for the auditor or non-auditor part.
 */
#pragma warning disable CS4014
#pragma warning disable CS0661
#pragma warning disable CS0659
#pragma warning disable IDE1006

using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using System.Windows.Controls;
using static EvviTo.Core.Gstr9;
using EvviTo.API;
using Syncfusion.Windows.Tools.Controls;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUpload.xaml
    /// </summary>
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Works out tab emphasis from scratch on every call, so it can be rerun after any load or
        /// edit.
        /// </summary>
        private void MarkSchedulesWithData()
        {
            try
            {
                // This reset has to come first, or a schedule emptied since the last call would
                // keep its bold header.
                TabRecGrossTurnover.FontWeight = FontWeights.Regular;
                TabRecTaxableTurnover.FontWeight = FontWeights.Regular;
                TabRecTaxPaid.FontWeight = FontWeights.Regular;
                TabAddAmtPayable.FontWeight = FontWeights.Regular;
                TabRecNetITC.FontWeight = FontWeights.Regular;
                TabRecItcDeclared.FontWeight = FontWeights.Regular;
                TabTaxPayable.FontWeight = FontWeights.Regular;
                TabAdditionalLiability.FontWeight = FontWeights.Regular;
                TabCertification.FontWeight = FontWeights.Regular;
                TabUploadDocuments.FontWeight = FontWeights.Regular;
                TabVerification.FontWeight = FontWeights.Regular;

                // Each ?. followed by ?? 0 treats a missing table as zero, so a null table leaves
                // its tab regular and does not throw. A null reasons list compares false with > 0.
                // Example: AnnualTurnoverAfterAdjustment 0, UnReconciledTurnover 0 and an empty
                // Table6 list leave the tab regular; any one nonzero amount or a single reason row
                // makes it bold.
                if ((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0) != 0 ||
                    (Table5_ReconciliationOfGrossTurnover?.UnReconciledTurnover ?? 0) != 0 ||
                    DataSource?.Table6_ReasonsForReconciled?.Count() > 0)
                    TabRecGrossTurnover.FontWeight = FontWeights.Bold;

                if ((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0) != 0 ||
                    (Table7_ReconciliationOfTaxableTurnover?.UnreconciledTaxableTurnover ?? 0) != 0 ||
                    DataSource?.Table8_ReasonsForReconciled?.Count() > 0)
                    TabRecTaxableTurnover.FontWeight = FontWeights.Bold;

                // The tax-paid tab turns bold if any of the four tax heads has a nonzero
                // total-to-be-paid or unreconciled amount, or if Table10 has a reason row.
                if ((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentSgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentIgst ?? 0) != 0 ||
                    (Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCess ?? 0) != 0 ||
                    DataSource?.Table10_ReasonsForReconciled?.Count() > 0)                
                    TabRecTaxPaid.FontWeight = FontWeights.Bold;
                
                // Table11 has no reasons list, so only its rate-wise taxable values and its
                // per-head interest, late fee, penalty and other amounts decide the tab. Negative
                // amounts also count as data, because the test is != 0.
                if ((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue5Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue12Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue18Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue28Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValue3Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt25Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt10Percent ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.InterestCgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.InterestSgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.InterestIgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.InterestCess ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.LateFeeCgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.LateFeeSgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.LateFeeIgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.LateFeeCess ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.PenaltyCgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.PenaltySgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.PenaltyIgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.PenaltyCess ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.OthersCgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.OthersSgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.OthersIgst ?? 0) != 0 ||
                    (Table11_AdditionalAmtPayableButNotPaid?.OthersCess ?? 0) != 0)
                    TabAddAmtPayable.FontWeight = FontWeights.Bold;

                if ((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0) != 0 ||
                    (Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0) != 0 ||
                    (Table12_ReconciliationOfNetItc?.UnReconciledItc ?? 0) != 0 ||
                    DataSource?.Table13_ReasonsForReconciled?.Count() > 0)
                    TabRecNetITC.FontWeight = FontWeights.Bold;

                if ((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0) != 0 ||
                    (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0) != 0 ||
                    (Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.UnReconciledItc ?? 0) != 0 ||
                    DataSource?.Table15_ReasonsForReconciled?.Count() > 0)
                    TabRecItcDeclared.FontWeight = FontWeights.Bold;

                if ((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CgstPayable ?? 0) != 0 ||
                    (Table16_TaxPayableOnUnReconciledDifferenceInItc?.SgstPayable ?? 0) != 0 ||
                    (Table16_TaxPayableOnUnReconciledDifferenceInItc?.IgstPayable ?? 0) != 0 ||
                    (Table16_TaxPayableOnUnReconciledDifferenceInItc?.CessPayable ?? 0) != 0 ||
                    (Table16_TaxPayableOnUnReconciledDifferenceInItc?.InterestPayable ?? 0) != 0 ||
                    (Table16_TaxPayableOnUnReconciledDifferenceInItc?.PenaltyPayable ?? 0) != 0)
                    TabTaxPayable.FontWeight = FontWeights.Bold;

                // A nonzero auditor-recommendation value bolds both the additional-liability tab
                // and the verification tab. The verification tab has no check of its own, so
                // otherwise it stays regular.
                if ((AuditorRecomOnAdditionalLiability?.Value5Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.Value12Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.Value18Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.Value28Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.Value3Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValuePt25Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValuePt10Percent ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueItc ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueInterest ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueLateFee ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValuePenalty ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueAnyOherAmtPaid ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueErrRefund ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueDemand ?? 0) != 0 ||
                    (AuditorRecomOnAdditionalLiability?.ValueOther ?? 0) != 0)
                {
                    TabAdditionalLiability.FontWeight = FontWeights.Bold;
                    TabVerification.FontWeight = FontWeights.Bold;
                }

                // Certification counts as filled when any of its four text fields is non-empty.
                // Whitespace-only text still counts, because only null and empty strings are
                // excluded.
                if ((!string.IsNullOrEmpty(CertificateDetails.BalSheetDate)) ||
                    (!string.IsNullOrEmpty(CertificateDetails.AccountType)) ||
                    (!string.IsNullOrEmpty(CertificateDetails.Pronoun)) ||
                    (!string.IsNullOrEmpty(CertificateDetails.DocumentStatus)))
                    TabCertification.FontWeight = FontWeights.Bold;                

                // The upload tab depends only on whether at least one document upload record
                // exists.
                if (DataSource?.DocumentUploadDetails?.Count() > 0)
                    TabUploadDocuments.FontWeight = FontWeights.Bold;                
            }
            catch(Exception ex)
            {
                // Errors are logged to the progress panel and swallowed, so tab weights set before
                // the failure stay as they are.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Declared async void so the button handler can start it without awaiting. An exception
        /// after an await cannot reach the caller, so the body handles its own errors.
        /// </summary>
        internal async void LoadSummary()
        {
            try
            {
                // Without a database context there is nothing to query, so the method returns
                // without writing a log entry.
                if (DatabaseContext is null)
                    return;

                // Takes the first GSTR-9C record for this taxpayer and period whose view mode is
                // the saved copy, then that record's first gross-turnover row. Each ?. yields null
                // instead of throwing when no record or no row exists.
                var gstr9CSavedData = (await DatabaseContext.dbGstr9c
                    .Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Saved Data" && x.FilingPeriod == FilingPeriod)
                    .FirstOrDefaultAsync())
                    ?.Table5_ReconciliationOfGrossTurnover
                    ?.FirstOrDefault();

                // Does the same lookup for the record stored with the download view mode.
                var gstr9CDownloadData = (await DatabaseContext.dbGstr9c
                    .Where(x => x.ClientId == TaxPayerID && x.ViewMode == "Download Data" && x.FilingPeriod == FilingPeriod)
                    .FirstOrDefaultAsync())
                    ?.Table5_ReconciliationOfGrossTurnover
                    ?.FirstOrDefault();
            }
            catch(Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }
        }

        private void btnRecalculateSummary_Click(object sender, RoutedEventArgs e)
        {
            // Not awaited: the handler returns at once, and the query finishes later on the UI
            // context.
            LoadSummary();
        }        

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Steps run in a fixed order: licence check, status check, save, user confirmation, then
        /// the server call. The certificate request is therefore sent only after the save has
        /// finished.
        /// </summary>
        private async void btnGenerateCertificate_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            // Clears the last API and database messages so the panel shows only outcomes from this
            // run.
            ProgressPanel.apiLastAction = "";
            ProgressPanel.dbLastAction = "";

            // Contains matches either phrase anywhere in the status text. A null status passes
            // this check, because null == true is false.
            if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
            {
                MessageBox.Show("This action not allowed as your Return Status is " + (ReturnStatus ?? ""));
                return;
            }
            try
            {
                // The begin and completed events bracket the save so listeners can react around
                // it. Each event is skipped when it has no subscriber.
                SaveDataBegin?.Invoke(sender, e);

                await SaveGSTR9CData();

                SaveDataCompleted?.Invoke(sender, e);

                // Answering No still leaves the data saved and skips only the server request. This
                // return also skips the InProgress and blnFormLoad resets at the end.
                if (MessageBox.Show("Continue with GSTR-9C Generate Certificate from GST Server?", "Generate Certificate for GSTR-9C", MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return;

                ProgressPanel.apiLastAction = "";

                // Marks the control busy during the server call; the flag is cleared after the try
                // block, whether the call succeeded or an error was caught.
                InProgress = true;

                TxnResp txnResp = await GenerateCertificateForGstr9CAsync(GstSession, GSTIN, FilingPeriod);
                // Shows the transaction outcome text on the progress panel.
                ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                // IsAuditor decides which certificate part is checked: "Y" reads part B1, "N"
                // reads part B2, and any other value leaves the button black. The button turns
                // green only when that part's first entry has text in Section1Line1; an empty list
                // or a blank line gives black.
                if (DataSource.IsAuditor == "Y")
                {
                    if (DataSource.GeneratedCertificateTextPartB1.Count > 0 && !string.IsNullOrEmpty(DataSource.GeneratedCertificateTextPartB1.FirstOrDefault().Section1Line1))
                        btnGenerateCertificate.Foreground = Brushes.Green;
                    else
                        btnGenerateCertificate.Foreground = Brushes.Black;
                }
                else if (DataSource.IsAuditor == "N")
                {
                    if (DataSource.GeneratedCertificateTextPartB2.Count > 0 && !string.IsNullOrEmpty(DataSource.GeneratedCertificateTextPartB2.FirstOrDefault().Section1Line1))
                        btnGenerateCertificate.Foreground = Brushes.Green;
                    else
                        btnGenerateCertificate.Foreground = Brushes.Black;
                }
                else
                {
                    btnGenerateCertificate.Foreground = Brushes.Black;
                }
            }
            catch(Exception ex)
            {
                Logger.DBError(ex, ProgressPanel);
            }

            // Runs after success or after a caught error, but not after the early returns above.
            InProgress = false;
            // Cleared on the same paths as InProgress.
            blnFormLoad = false;
        }
    }
}
