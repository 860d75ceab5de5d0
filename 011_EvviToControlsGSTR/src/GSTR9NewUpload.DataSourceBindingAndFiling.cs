/*
 * Binds a loaded GSTR-9 return object to the control's per-table properties and files the return.
 * LoadDatasourceDependentObject makes sure each single-row table collection on the data source
 * holds a row. It points the matching control property at that same row, so edits made through the
 * property land in the data source. It also recomputes the HSN summary tax columns and fills
 * supplier trade names for the 8A rows from the GSTIN master list. The selection handlers only
 * re-raise their events, and the filing click runs a chain of guard checks and a confirmation
 * before calling FileGSTR9DetailsWithPayloadAsync and recording the acknowledgement and status.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;
using static EvviTo.Core.Gstr9;
using EvviTo.Core.Pocos;
using static EvviTo.Core.SharedModel;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.XlsIO;
using System.Text.RegularExpressions;
using Syncfusion.UI.Xaml.Cells;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        /// <summary>
        /// Every single-row table follows one pattern. If its collection is non-null and non-empty,
        /// the property is set to the first element, so the property and the collection share one
        /// object. Otherwise a new collection is created with one fresh row stamped with
        /// ds.Gstr9Id. The whole body sits in one try block, so an exception at any step leaves
        /// every later table unbound and is only logged.
        /// </summary>
        private void LoadDatasourceDependentObject(Gstr9 ds)
        {
            try
            {
                // Only the first element is bound; any further rows stay in the collection but are
                // not reachable through the property.
                if (ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable != null && ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Count > 0) Table4_DetailsOfAdvInOutDuringFyTaxPayable = ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.FirstOrDefault();
                else
                {
                    // An empty non-null collection is replaced as well as a null one, so after
                    // this branch the collection holds exactly the new row.
                    ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable = new ObservableCollection<Table4DetailsOfAdvInOutDuringFyTaxPayable>();
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable = new Table4DetailsOfAdvInOutDuringFyTaxPayable();
                    // Stamping Gstr9Id ties the new placeholder row to the return that owns it.
                    Table4_DetailsOfAdvInOutDuringFyTaxPayable.Gstr9Id = ds.Gstr9Id;
                    ds.Table4_DetailsOfAdvInOutDuringFyTaxPayable.Add(Table4_DetailsOfAdvInOutDuringFyTaxPayable);
                }

                if (ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable != null && ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Count > 0) Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.FirstOrDefault();
                else
                {
                    ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = new ObservableCollection<Table5DetailsOfOutSupplyDuringFyNoTaxPayable>();
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable = new Table5DetailsOfOutSupplyDuringFyNoTaxPayable();
                    Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Gstr9Id = ds.Gstr9Id;
                    ds.Table5_DetailsOfOutSupplyDuringFyNoTaxPayable.Add(Table5_DetailsOfOutSupplyDuringFyNoTaxPayable);
                }

                if (ds.Table6_DetailsOfItcAvailedDuringFY != null && ds.Table6_DetailsOfItcAvailedDuringFY.Count > 0) Table6_DetailsOfItcAvailedDuringFY = ds.Table6_DetailsOfItcAvailedDuringFY.FirstOrDefault();
                else
                {
                    ds.Table6_DetailsOfItcAvailedDuringFY = new ObservableCollection<Table6DetailsOfItcAvailedDuringFY>();
                    Table6_DetailsOfItcAvailedDuringFY = new Table6DetailsOfItcAvailedDuringFY();
                    Table6_DetailsOfItcAvailedDuringFY.Gstr9Id = ds.Gstr9Id;
                    ds.Table6_DetailsOfItcAvailedDuringFY.Add(Table6_DetailsOfItcAvailedDuringFY);
                }

                if (ds.Table7_DetailsOfItcReversedAndIneligibleItc != null && ds.Table7_DetailsOfItcReversedAndIneligibleItc.Count > 0) Table7_DetailsOfItcReversedAndIneligibleItc = ds.Table7_DetailsOfItcReversedAndIneligibleItc.FirstOrDefault();
                else
                {
                    ds.Table7_DetailsOfItcReversedAndIneligibleItc = new ObservableCollection<Table7DetailsOfItcReversedAndIneligibleItc>();
                    Table7_DetailsOfItcReversedAndIneligibleItc = new Table7DetailsOfItcReversedAndIneligibleItc();
                    Table7_DetailsOfItcReversedAndIneligibleItc.Gstr9Id = ds.Gstr9Id;
                    // Unlike the other placeholders, the Table 7 row also gets an empty
                    // OtherReversal collection, so code reading it finds a non-null list rather
                    // than null.
                    Table7_DetailsOfItcReversedAndIneligibleItc.OtherReversal = new ObservableCollection<Table7OtherReversal>();
                    ds.Table7_DetailsOfItcReversedAndIneligibleItc.Add(Table7_DetailsOfItcReversedAndIneligibleItc);
                }

                if (ds.Table8_OtherItcRelatedInfo != null && ds.Table8_OtherItcRelatedInfo.Count > 0) Table8_OtherItcRelatedInfo = ds.Table8_OtherItcRelatedInfo.FirstOrDefault();
                else
                {
                    ds.Table8_OtherItcRelatedInfo = new ObservableCollection<Table8OtherItcRelatedInfo>();
                    Table8_OtherItcRelatedInfo = new Table8OtherItcRelatedInfo();
                    Table8_OtherItcRelatedInfo.Gstr9Id = ds.Gstr9Id;
                    ds.Table8_OtherItcRelatedInfo.Add(Table8_OtherItcRelatedInfo);
                }

                if (ds.Table9_DetailsOfTaxPaid != null && ds.Table9_DetailsOfTaxPaid.Count > 0) Table9_DetailsOfTaxPaid = ds.Table9_DetailsOfTaxPaid.FirstOrDefault();
                else
                {
                    ds.Table9_DetailsOfTaxPaid = new ObservableCollection<Table9DetailsOfTaxPaid>();
                    Table9_DetailsOfTaxPaid = new Table9DetailsOfTaxPaid();
                    Table9_DetailsOfTaxPaid.Gstr9Id = ds.Gstr9Id;
                    ds.Table9_DetailsOfTaxPaid.Add(Table9_DetailsOfTaxPaid);
                }

                if (ds.Table10_PrevYearTranDeclaredInCurrentFY != null && ds.Table10_PrevYearTranDeclaredInCurrentFY.Count > 0) Table10_PrevYearTranDeclaredInCurrentFY = ds.Table10_PrevYearTranDeclaredInCurrentFY.FirstOrDefault();
                else
                {
                    ds.Table10_PrevYearTranDeclaredInCurrentFY = new ObservableCollection<Table10PrevYearTranDeclaredInCurrentFY>();
                    Table10_PrevYearTranDeclaredInCurrentFY = new Table10PrevYearTranDeclaredInCurrentFY();
                    Table10_PrevYearTranDeclaredInCurrentFY.Gstr9Id = ds.Gstr9Id;
                    ds.Table10_PrevYearTranDeclaredInCurrentFY.Add(Table10_PrevYearTranDeclaredInCurrentFY);
                }

                if (ds.Table14_DifferentialTaxPaid != null && ds.Table14_DifferentialTaxPaid.Count > 0) Table14_DifferentialTaxPaid = ds.Table14_DifferentialTaxPaid.FirstOrDefault();
                else
                {
                    ds.Table14_DifferentialTaxPaid = new ObservableCollection<Table14DifferentialTaxPaid>();
                    Table14_DifferentialTaxPaid = new Table14DifferentialTaxPaid();
                    Table14_DifferentialTaxPaid.Gstr9Id = ds.Gstr9Id;
                    ds.Table14_DifferentialTaxPaid.Add(Table14_DifferentialTaxPaid);
                }

                if (ds.Table15_OtherInfoDemandsAndRefunds != null && ds.Table15_OtherInfoDemandsAndRefunds.Count > 0) Table15_OtherInfoDemandsAndRefunds = ds.Table15_OtherInfoDemandsAndRefunds.FirstOrDefault();
                else
                {
                    ds.Table15_OtherInfoDemandsAndRefunds = new ObservableCollection<Table15OtherInfoDemandsAndRefunds>();
                    Table15_OtherInfoDemandsAndRefunds = new Table15OtherInfoDemandsAndRefunds();
                    Table15_OtherInfoDemandsAndRefunds.Gstr9Id = ds.Gstr9Id;
                    ds.Table15_OtherInfoDemandsAndRefunds.Add(Table15_OtherInfoDemandsAndRefunds);
                }

                if (ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc != null && ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Count > 0) Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.FirstOrDefault();
                else
                {
                    ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = new ObservableCollection<Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc>();
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc = new Table16SuppRecFromCompositionTaxPayerDeemedSupplyEtc();
                    Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Gstr9Id = ds.Gstr9Id;
                    ds.Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc.Add(Table16_SuppRecFromCompositionTaxPayerDeemedSupplyEtc);
                }

                // The cash balance details use the same first-row-or-placeholder rule as the
                // numbered tables.
                if (ds.ItcCashBalDetails != null && ds.ItcCashBalDetails.Count > 0) ItcCashBalDetails = ds.ItcCashBalDetails.FirstOrDefault();
                else
                {
                    ds.ItcCashBalDetails = new ObservableCollection<ItcCashBalanceDetails>();
                    ItcCashBalDetails = new ItcCashBalanceDetails();
                    ItcCashBalDetails.Gstr9Id = ds.Gstr9Id;
                    ds.ItcCashBalDetails.Add(ItcCashBalDetails);
                }

                // The HSN summaries are multi-row tables, so a null collection becomes an empty
                // one with no placeholder row, and an existing one is only recalculated.
                if (ds.Table17_HsnOutSupplySummary == null)
                {
                    ds.Table17_HsnOutSupplySummary = new ObservableCollection<Table17HsnOutSupplySummary>();
                }
                else
                {
                    foreach (var item in ds.Table17_HsnOutSupplySummary)
                    {
                        // ActualTax is the tax implied by the rate, with missing values counted as
                        // 0. For example, TaxableValue 1000 and Rate 18 give 1000 * (18 / 100) =
                        // 180.00. TotalTax is the declared IGST + CGST + SGST, so the two columns
                        // can be compared. Math.Round with no mode rounds midpoints to even.
                        item.ActualTax = Math.Round((item.TaxableValue ?? 0) * ((item.Rate ?? 0) / 100), 2);
                        item.TotalTax = Math.Round(((item.Igst ?? 0) + (item.Cgst ?? 0) + (item.Sgst ?? 0)), 2);
                    }
                }

                if (ds.Table18_HsnInSupplySummary == null)
                {
                    ds.Table18_HsnInSupplySummary = new ObservableCollection<Table18HsnInSupplySummary>();
                }
                else
                {
                    foreach (var item in ds.Table18_HsnInSupplySummary)
                    {
                        // The same ActualTax and TotalTax recalculation as Table 17, applied to
                        // the inward HSN summary.
                        item.ActualTax = Math.Round((item.TaxableValue ?? 0) * ((item.Rate ?? 0) / 100), 2);
                        item.TotalTax = Math.Round(((item.Igst ?? 0) + (item.Cgst ?? 0) + (item.Sgst ?? 0)), 2);
                    }
                }

                // After this block Table8ADetails is never null, which the B2B, B2BA, CDN and CDNA
                // checks below depend on.
                if (ds.DetailsOfSection8A != null && ds.DetailsOfSection8A.Count > 0) Table8ADetails = ds.DetailsOfSection8A.FirstOrDefault();
                else
                {
                    ds.DetailsOfSection8A = new ObservableCollection<Get8ADetails>();
                    Table8ADetails = new Get8ADetails();
                    Table8ADetails.Gstr9Id = ds.Gstr9Id;
                    ds.DetailsOfSection8A.Add(Table8ADetails);
                }


                // While SearchTaxPayerDBContext is null, dbContext stays null and every trade-name
                // lookup below is skipped.
                MasterContext dbContext = null;
                if (SearchTaxPayerDBContext != null)
                    dbContext = SearchTaxPayerDBContext;

                // For each B2B row with Id > 0 and a supplier GSTIN, the master row matching
                // TaxPayerID and the trimmed GSTIN supplies the trade name. If no master row
                // matches, the existing SupplierGstinTradeName is left as it was. Rows with Id of
                // 0 or less are skipped.
                if (Table8ADetails.B2B != null && Table8ADetails.B2B.Count() > 0)
                {
                    // ToList iterates over a copy of the list, but its elements are the same row
                    // objects, so setting SupplierGstinTradeName updates the rows held by
                    // Table8ADetails.
                    var _b2b = Table8ADetails.B2B.ToList();
                    foreach (var item in _b2b)
                    {
                        if (item.Id > 0)
                        {

                            if (dbContext != null)
                            {
                                if (!string.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    // One lookup runs per qualifying row. The GSTIN is trimmed
                                    // before comparing, but the master value is compared as
                                    // stored.
                                    var sp = dbContext.dbGSTINMasterList.
                                        FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());

                                    if (sp != null)
                                    {
                                        // The trader name wins when it is non-empty; otherwise the
                                        // legal name is used, or "" if that is null.
                                        if (!string.IsNullOrEmpty(sp?.TraderName ?? ""))
                                            item.SupplierGstinTradeName = sp?.TraderName ?? "";
                                        else
                                            item.SupplierGstinTradeName = sp?.LegalName ?? "";
                                    }

                                }
                            }
                        }
                    }
                }

                // Amended B2B rows get the same Id, GSTIN and trader-then-legal-name rule as B2B.
                if (Table8ADetails.B2BA != null && Table8ADetails.B2BA.Count() > 0)
                {
                    var _b2ba = Table8ADetails.B2BA.ToList();
                    foreach (var item in _b2ba)
                    {
                        if (item.Id > 0)
                        {

                            if (dbContext != null)
                            {
                                if (!string.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    var sp = dbContext.dbGSTINMasterList.
                                        FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());

                                    if (sp != null)
                                    {
                                        if (!string.IsNullOrEmpty(sp?.TraderName ?? ""))
                                            item.SupplierGstinTradeName = sp?.TraderName ?? "";
                                        else
                                            item.SupplierGstinTradeName = sp?.LegalName ?? "";
                                    }

                                }
                            }
                        }
                    }
                }

                // Credit/debit note rows get the same trade-name fill as B2B.
                if (Table8ADetails.CDN != null && Table8ADetails.CDN.Count() > 0)
                {
                    var _cdn = Table8ADetails.CDN.ToList();
                    foreach (var item in _cdn)
                    {
                        if (item.Id > 0)
                        {

                            if (dbContext != null)
                            {
                                if (!string.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    var sp = dbContext.dbGSTINMasterList.
                                        FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());

                                    if (sp != null)
                                    {
                                        if (!string.IsNullOrEmpty(sp?.TraderName ?? ""))
                                            item.SupplierGstinTradeName = sp?.TraderName ?? "";
                                        else
                                            item.SupplierGstinTradeName = sp?.LegalName ?? "";
                                    }

                                }
                            }
                        }
                    }
                }

                // Amended credit/debit note rows get the same trade-name fill as B2B.
                if (Table8ADetails.CDNA != null && Table8ADetails.CDNA.Count() > 0)
                {
                    var _cdna = Table8ADetails.CDNA.ToList();
                    foreach (var item in _cdna)
                    {
                        if (item.Id > 0)
                        {

                            if (dbContext != null)
                            {
                                if (!string.IsNullOrEmpty(item.SupplierGstin))
                                {
                                    var sp = dbContext.dbGSTINMasterList.
                                        FirstOrDefault(x => x.TPClientId == TaxPayerID && x.GSTIN == item.SupplierGstin.Trim());

                                    if (sp != null)
                                    {
                                        if (!string.IsNullOrEmpty(sp?.TraderName ?? ""))
                                            item.SupplierGstinTradeName = sp?.TraderName ?? "";
                                        else
                                            item.SupplierGstinTradeName = sp?.LegalName ?? "";
                                    }

                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is logged through the progress panel and not rethrown, so the caller
                // cannot tell that binding stopped partway.
                Logger.DBError(ex, ProgressPanel);
            }
        }

        /// <summary>
        /// Re-raises the financial-year selection change to FYChanged subscribers with the original
        /// sender and arguments; with no subscribers nothing happens.
        /// </summary>
        private void FYSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FYChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Re-raises the view-mode selection change to ViewModeChanged subscribers in the same way.
        /// </summary>
        private void ViewModeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModeChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// The guards run in a fixed order, and each one shows a message and returns before
        /// anything is filed. Only when all of them pass are the FY licence check and the user
        /// confirmation reached.
        /// </summary>
        private async void btnGSTR9Return_Click(object sender, RoutedEventArgs e)
        {
            // An unlicensed copy is stopped before any other check.
            if (LicenseVersion == false)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            
            // An OTP is required only when the sign type is "EVC"; other sign types skip this
            // check. The PAN in SignID below is required for every sign type.
            if (SignType == "EVC")
            {
                if (string.IsNullOrEmpty(EVCOTP))
                {
                    MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                    return;
                }
            }

            if (string.IsNullOrEmpty(SignID))
            {
                MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                return;
            }


            // A summary mismatch blocks filing unless the user has ticked chkAgreeWithSummary.
            // When blocked, selectedTabIndex is set to 0 so the user is sent back to the first
            // tab.
            if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == false)
            {
                MessageBox.Show("Saved Data and Download Data Summary is not Match. Kindly Check the Saved Data and Download Data Summary.", "File Return", MessageBoxButton.OK, MessageBoxImage.Error);
                selectedTabIndex = 0;
                return;
            }

            // Contains matches any status with "Return Filed" in it, including the "Return Filed
            // (Read Only)" value set after a successful filing, so a second click is refused.
            if (ReturnStatus?.Contains("Return Filed") ?? false)
            {
                MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                return;
            }

            // This check stops filing both when DataSource is null and when IsNil has not been
            // chosen.
            if ((DataSource?.IsNil == null))
            {
                MessageBox.Show("Please select the Whether Return is Nil Return ?  (Yes or No) in Basic Details before filing the Return.");
                return;
            }

            try
            {

                // If the FY licence check fails, nothing is shown here and nothing is filed;
                // control falls through to reset InProgress.
                if (Shared.CheckFYLicenseAvailable(LicenseYear, FY, LicenseVersion))
                {
                    var strMsg = "";
                    // When the mismatch was accepted through the checkbox, the confirmation text
                    // warns about filing with mismatched summaries; otherwise the plain question
                    // is shown.
                    if (!IsSummaryMatch && chkAgreeWithSummary.IsChecked == true)
                        strMsg = "It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return  with Mismatch of Software Summary in Saved Data and Download Data?? once submitted, no modification will be allowed.";
                    else
                        strMsg = "It is recommended to check the Download and check Final Data before Filing the Return using DSC / EVC. Do you want to File Return?";

                    if (MessageBox.Show(strMsg, "File Return with DSC / EVC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // InProgress stays true for the whole filing call and is cleared after the
                        // try/catch, whether the call succeeds or throws.
                        InProgress = true;
                        ProgressPanel.progressText = "Compiling Data...";
                        // The response is passed to FileGstr9Completed before the local
                        // acknowledgement and status fields are updated.
                        var txnResp = await FileGSTR9DetailsWithPayloadAsync(GstSession, FilingPeriod);
                        FileGstr9Completed?.Invoke(this, txnResp);

                        ReturnAckNo = txnResp.RefOrAckNo;
                        // ReturnDate is the local machine date at the moment the response arrives,
                        // formatted as dd/MM/yyyy.
                        ReturnDate = DateTime.Now.ToString("dd/MM/yyyy");

                        // The status turns read-only only when an acknowledgement number came
                        // back. With an empty one, ReturnAckNo and ReturnDate are still
                        // overwritten but ReturnStatus keeps its old value.
                        if (!string.IsNullOrEmpty(ReturnAckNo))
                            ReturnStatus = "Return Filed (Read Only)";

                        // The transaction outcome text is shown as the panel's last API action,
                        // whichever way the filing turned out.
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;

                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in the filing call or in the updates after it is logged through the
                // progress panel instead of being thrown out of the async void handler.
                Logger.APIError(ex, ProgressPanel);
            }
            // This line also runs when the user answers No or the FY licence check fails, in which
            // case InProgress was never set to true.
            InProgress = false;
        }
    }
}
