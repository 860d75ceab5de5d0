/*
 * Builds the three-row GSTR-3B liability summary (this return's totals, the liability-breakup
 * totals and their difference) and handles the recompute-interest button. Each edit in the
 * liability breakup grid rebuilds the summary through LoadBreakupSummary, so the Difference row
 * follows the edited amounts. The recompute handler checks the licence and the month, calls the
 * API, and on success records a return-status entry, saves it and then runs the status check.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid;
using Newtonsoft.Json.Linq;
using Syncfusion.Pdf;
using EvviTo.Core;
using EvviTo.API;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using static System.String;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Reads both DataSource collections and replaces TotalSummary with a new collection, so
        /// repeated calls never add rows to the old one; any exception is logged instead of being
        /// thrown.
        /// </summary>
        private async Task LoadBreakupSummary()
        {
            try
            {
                // Yields for 20 ms before the summary collection is replaced.
                await Task.Delay(20);
                // A fresh collection is assigned, so any binding to TotalSummary must pick up the
                // new instance.
                TotalSummary = new ObservableCollection<LiabilityBreakupSummary>();
                double igstData = 0;
                double cgstData = 0;
                double sgstData = 0;
                double cessData = 0;
                double totaltaxData = 0;
                LiabilityBreakupSummary objSummary = new LiabilityBreakupSummary
                {
                    Description = "Total Liability as per this Return",
                    Igst = Math.Round(Convert.ToDouble(DataSource?.OffsetLiability?.Sum(x => (x.IgstUtilizeItcIgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.IgstUtilizeItcCgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.IgstUtilizeItcSgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.IgstUtilizeCashIgst ?? 0.00))), 2),
                    Cgst = Math.Round(Convert.ToDouble(DataSource?.OffsetLiability?.Sum(x => (x.CgstUtilizeItcIgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.CgstUtilizeItcCgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.CgstUtilizeCashCgst ?? 0.00))), 2),
                    Sgst = Math.Round(Convert.ToDouble(DataSource?.OffsetLiability?.Sum(x => (x.SgstUtilizeItcIgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.SgstUtilizeItcSgst ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.SgstUtilizeCashSgst ?? 0.00))), 2),
                    Cess = Math.Round(Convert.ToDouble(DataSource?.OffsetLiability?.Sum(x => (x.CessUtilizeItcCess ?? 0.00)) + DataSource?.OffsetLiability?.Sum(x => (x.CessUtilizeCashCess ?? 0.00))), 2),
                };
                // The running differences start from this row's values and are reduced by the
                // breakup row below.
                igstData = objSummary.Igst;
                objSummary.IgstMismatchFlag = 0;
                cgstData = objSummary.Cgst;
                objSummary.CgstMismatchFlag = 0;
                sgstData = objSummary.Sgst;
                objSummary.SgstMismatchFlag = 0;
                cessData = objSummary.Cess;
                objSummary.CessMismatchFlag = 0;
                objSummary.TotalTax = Math.Round((objSummary.Igst + objSummary.Cgst + objSummary.Sgst + objSummary.Cess), 2);
                totaltaxData = objSummary.TotalTax;
                objSummary.TotalTaxMismatchFlag = 0;
                TotalSummary.Add(objSummary);
                // The breakup row sums the per-head amounts of the past liability breakup details,
                // with missing amounts counted as 0.
                objSummary = new LiabilityBreakupSummary
                {
                    Description = "Total Liability as per Liability Breakup",
                    Igst = Math.Round(Convert.ToDouble(DataSource?.Gstr3BPastLiabilityBreakupDetails?.Sum(x => (x.IGSTAmt ?? 0))), 2),
                    Cgst = Math.Round(Convert.ToDouble(DataSource?.Gstr3BPastLiabilityBreakupDetails?.Sum(x => (x.CGSTAmt ?? 0))), 2),
                    Sgst = Math.Round(Convert.ToDouble(DataSource?.Gstr3BPastLiabilityBreakupDetails?.Sum(x => (x.SGSTAmt ?? 0))), 2),
                    Cess = Math.Round(Convert.ToDouble(DataSource?.Gstr3BPastLiabilityBreakupDetails?.Sum(x => (x.CessAmt ?? 0))), 2),
                };
                // Example: a return IGST of 1000.50 and a breakup IGST of 1000.00 leave igstData
                // at 0.50.
                igstData -= objSummary.Igst;
                objSummary.IgstMismatchFlag = 0;
                cgstData -= objSummary.Cgst;
                objSummary.CgstMismatchFlag = 0;
                sgstData -= objSummary.Sgst;
                objSummary.SgstMismatchFlag = 0;
                cessData -= objSummary.Cess;
                objSummary.CessMismatchFlag = 0;
                // The breakup total is rounded here, like the return total.
                objSummary.TotalTax = Math.Round((objSummary.Igst + objSummary.Cgst + objSummary.Sgst + objSummary.Cess), 2);
                // Example: return total 1500.75 and breakup total 1500.75 leave totaltaxData at 0,
                // so the total is not flagged.
                totaltaxData -= objSummary.TotalTax;
                objSummary.TotalTaxMismatchFlag = 0;
                TotalSummary.Add(objSummary);
                // The first two rows keep every mismatch flag at 0. Here a flag is 1 whenever the
                // difference for that head is non-zero, e.g. 0.50 gives IgstMismatchFlag 1.
                objSummary = new LiabilityBreakupSummary
                {
                    Description = "Difference",
                    Igst = Math.Round(igstData, 2),
                    IgstMismatchFlag = igstData != 0 ? (byte)1 : (byte)0,
                    Cgst = Math.Round(cgstData, 2),
                    CgstMismatchFlag = cgstData != 0 ? (byte)1 : (byte)0,
                    Sgst = Math.Round(sgstData, 2),
                    SgstMismatchFlag = sgstData != 0 ? (byte)1 : (byte)0,
                    Cess = Math.Round(cessData, 2),
                    CessMismatchFlag = cessData != 0 ? (byte)1 : (byte)0,
                    TotalTax = Math.Round(totaltaxData, 2),
                    TotalTaxMismatchFlag = totaltaxData != 0 ? (byte)1 : (byte)0,
                };
                TotalSummary.Add(objSummary);
            }


            catch (Exception ex)
            {
                // The exception is logged together with ProgressPanel and the partly built summary
                // is left as it stands.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Runs when a cell edit in the liability breakup grid ends and recomputes the summary. Any
        /// exception is discarded here.
        /// </summary>
        private async void LiabilityBreakupCurrentCellEndEditEvent(object sender, CurrentCellEndEditEventArgs e)
        {
            try
            {
                await LoadBreakupSummary();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks licensed users whose licence is not current, refuses the "All" month, then asks
        /// the API to recompute interest for this GSTIN and filing period.
        /// </summary>
        private async void btnReComputeInterest_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The renewal check applies only when the session belongs to an already licensed
                // user.
                if (GstSession?.AlreadyLicenseUser == true)
                {
                    if (LicenseVersion == false)
                    {
                        System.Windows.MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Tax Solutions - 000-0000000");
                        return;
                    }
                }
                // Month "00" stands for the "All" selection, and interest is recomputed only for a
                // single month.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                ProgressPanel.apiLastAction = "";
                // InProgress is set only after the early returns, and is cleared after the
                // try/catch, so it is reset even when the call throws.
                InProgress = true;
                var result = await GSTR3BAPI.RecomputeInterestAsync(GstSession, GSTIN, FilingPeriod);
                // The outcome text is shown whether the call succeeded or not.
                ProgressPanel.apiLastAction = result.TxnOutcome;
                if (result.IsSuccess)
                {
                    // Records the API reference ID and the session's transaction ID, so the status
                    // check can follow this request.
                    var newData = new ReturnStatusModel()
                    {

                        ClientId = TaxPayerID,
                        GSTIN = GSTIN,
                        FilingPeriod = FilingPeriod,
                        FormName = "GSTR3B",
                        RefID = result.ReferenceID,
                        TransID = GstSession.TxnID,
                    };
                    DataSourceReturnStatus?.Add(newData);
                    // Switches to the tab at index 1.
                    selectedTabIndex = 1;

                    // The begin and completed events bracket the save, so listeners can react
                    // around it.
                    SaveReturnStatusDataBegin?.Invoke(this, null);
                    SaveReturnStatusData();
                    SaveReturnStatusDataCompleted?.Invoke(this, null);
                    ProgressPanel.apiLastAction = result.TxnOutcome;
                }
                if (result.IsSuccess)
                {

                    // On success the status check runs straight away, using the same sender and
                    // event arguments.
                    btnCheckReturnStatus_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged, and control continues to reset InProgress.
                Logger.Error(ex);
            }
            InProgress = false;
        }
    }
}
