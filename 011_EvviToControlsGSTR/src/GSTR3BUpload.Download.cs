/*
 * Handles the GSTR-3B download button. It first checks the license. When Month is "00" it
 * downloads every month of the financial year that has already started; otherwise it downloads the
 * single FilingPeriod. Each successful response is marked as "Download Data", takes over the ITC
 * cash balance and estimate rows from the current DataSource, replaces any stored "Download Data"
 * record and is saved as a new entity graph through DatabaseContext. The single-period path also
 * rebuilds the past-liability breakup from the offset-liability totals before saving. The handler
 * shares state with the rest of the control through Month, DataSource, selectedTabIndex,
 * DsAPICallingLog and InProgress, and it re-enables the top panel when it finishes.
 */
using Microsoft.Win32;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Core;    
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using Gstr3B      = EvviTo.Core.GSTR3B;
using EntityState = System.Data.Entity.EntityState;

#pragma warning disable CS1998
namespace EvviTo.Controls.GSTR
    {
        public partial class GSTR3BUpload : ApiUCBase
        {
        private async void btnDownLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A licensed user whose license version does not cover the year is stopped here.
                // The handler returns before InProgress is set, so there is no progress state to
                // undo.
                if (GstSession?.AlreadyLicenseUser == true && !LicenseVersion)
                {
                    MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Northwind Softworks Ltd - 000-0000000");
                    return;
                }
                // The calling button is kept so the single-period path can choose the result tab
                // from its Name, since several buttons share this handler.
                ButtonAdv CallingButton = sender as ButtonAdv;
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                // The short delay yields to the dispatcher so the progress indicator can render
                // before the first network call blocks the flow.
                await Task.Delay(20);
                // "00" is the whole-year selection. Any other value is a two-digit month that
                // combines with the year into FilingPeriod.
                if (Month == "00")
                {
                    // The top panel is disabled only in year mode, so the user cannot change the
                    // period while Month is being rewritten inside the loop; it is re-enabled at
                    // the end in every case.
                    docTopPanel.IsEnabled = false;

                    // The call log is created if absent and always cleared, so the error check
                    // after the loop sees only the calls made by this run.
                    if (DsAPICallingLog == null)
                        DsAPICallingLog = new ObservableCollection<APICallingLog>();
                        DsAPICallingLog.Clear();
                    string[] Month1;
                    // Each period is MMYYYY. For FY "2017-2018", Substring(0,4) is "2017" and
                    // Substring(5,4) is "2018", so the list runs "072017" to "122017" and then
                    // "012018" to "032018", nine periods. Every other year gets twelve periods,
                    // from April of the first year to March of the second.
                    if (FY == "2017-2018")
                         Month1 = new[] { "07" + FY.Substring(0, 4), "08" + FY.Substring(0, 4), "09" + FY.Substring(0, 4), "10" + FY.Substring(0, 4), "11" + FY.Substring(0, 4), "12" + FY.Substring(0, 4), "01" + FY.Substring(5, 4), "02" + FY.Substring(5, 4), "03" + FY.Substring(5, 4) };
                    else
                         Month1 = new[] { "04" + FY.Substring(0, 4), "05" + FY.Substring(0, 4), "06" + FY.Substring(0, 4), "07" + FY.Substring(0, 4), "08" + FY.Substring(0, 4), "09" + FY.Substring(0, 4), "10" + FY.Substring(0, 4), "11" + FY.Substring(0, 4), "12" + FY.Substring(0, 4), "01" + FY.Substring(5, 4), "02" + FY.Substring(5, 4), "03" + FY.Substring(5, 4) };


                foreach (var strFilingPeriod in Month1)
                {
                    // Prefixing "01" turns "072017" into "01072017", which parses with ddMMyyyy as
                    // the first day of that month.
                    DateTime dtDateTime = DateTime.ParseExact("01" + strFilingPeriod, "ddMMyyyy", CultureInfo.InvariantCulture);
                    DateTime dtCurrentDateTime = DateTime.Now;
                    // The periods are in calendar order, so the loop stops at the first month that
                    // has not yet begun and skips every later one.
                    if (dtDateTime > dtCurrentDateTime)  
                        break;
                    // Month is overwritten with each period's month while the loop runs and is
                    // set back to "00" after it.
                    Month = strFilingPeriod.Substring(0, 2);
                        await Task.Delay(20);
                        // The period string from the loop is passed directly. The shared
                        // FilingPeriod is not used here because it is built from Month elsewhere.
                        var txnResp = await GetGstr3BFullDataAsync(GstSession, GSTIN, strFilingPeriod);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                        if (txnResp.IsSuccess)
                            {
                                // ViewMode tags the record so it can later be found and replaced
                                // by the "Download Data" lookup below.
                                txnResp.RespObj.ViewMode = "Download Data";
                                DownloadDataCompleted?.Invoke(this, txnResp);
                                ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                                // Every successful month sets the result tab to 8, so the last one
                                // wins.
                                selectedTabIndex = 8;                          
                               if (txnResp.RespObj != null)
                               {
                                    // The current DataSource's ITC cash balance rows move onto the
                                    // downloaded object; they are the same objects, not copies.
                                    // Gstr3BId is zeroed so that, once the graph is attached as
                                    // Added, each row is inserted under the new parent record.
                                    if (DataSource?.ItcCashBalDetails?.Count > 0)
                                {
                                    txnResp.RespObj.ItcCashBalDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.ITCCashBalanceDetails>();
                                     foreach (Gstr3B.ITCCashBalanceDetails cashItem in DataSource?.ItcCashBalDetails)
                                    {
                                        cashItem.Gstr3BId = 0;
                                        txnResp.RespObj.ItcCashBalDetails.Add(cashItem);
                                    }
                                }
                                // Estimate tax rows are carried over the same way. If the current
                                // DataSource has none, the downloaded object keeps whatever
                                // collection it arrived with.
                                if (DataSource?.EstimateTaxCalculations?.Count > 0)
                                {
                                    txnResp.RespObj.EstimateTaxCalculations = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.EstimateTaxCalculation>();
                                     foreach (Gstr3B.EstimateTaxCalculation estimateItem in DataSource?.EstimateTaxCalculations)
                                    {
                                        estimateItem.Gstr3BId = 0;
                                      txnResp.RespObj.EstimateTaxCalculations.Add(estimateItem);
                                    }
                                }
                                // Looks up the stored downloaded record for this client and
                                // period. Remove only marks it for deletion in the context, so it
                                // is written together with the insert when the save runs.
                                var existRecord = DatabaseContext.dbGstr3B.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode=="Download Data").FirstOrDefault();
                                if (existRecord != null)
                                    {
                                    DatabaseContext.dbGstr3B.Remove(existRecord); 
                                }
                                // The downloaded object becomes the displayed data. Marking it
                                // Added makes the context insert it and its attached rows as new
                                // records, not update existing ones.
                                DataSource = txnResp.RespObj;
                                DatabaseContext.Entry(DataSource).State = EntityState.Added;
                                // The save begin and completed events bracket the save, so
                                // listeners can react to each month's write in turn.
                                SaveDataBegin?.Invoke(this, null);
                                await SaveGSTR3BData();
                                SaveDataCompleted?.Invoke(this, null);
                                GetBalancePayable();
                                
                            }
                         }
                    }
                    // Month goes back to "00" after the loop, including when it stopped early at a
                    // future month, so the view returns to whole-year mode.
                    Month = "00";
                    try
                    {
                        // If any call in this run was logged with a GSTN or other error category,
                        // the log grid is grouped by ResponseCategory with its groups expanded,
                        // and tab 12 is shown in place of the data tab. Failures while setting up
                        // the grid are swallowed so they cannot stop the final balance refresh.
                        if (DsAPICallingLog != null && DsAPICallingLog.Count() > 0)
                        {
                            if (DsAPICallingLog.Where(x => x.ResponseCategory == "GSP-GSTN-Error").Count() > 0 || DsAPICallingLog.Where(x => x.ResponseCategory == "Other-Error").Count() > 0)
                            {
                                sfDownloadLog.GroupColumnDescriptions.Clear();
                                sfDownloadLog.IsGroupDropAreaExpanded = true;
                                sfDownloadLog.GroupColumnDescriptions.Add(new GroupColumnDescription() { ColumnName = "ResponseCategory" });
                                sfDownloadLog.AutoExpandGroups = true;
                                selectedTabIndex = 12;
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    // Single-period path: FilingPeriod is the period already selected in the
                    // control.
                    var txnResp = await GetGstr3BFullDataAsync(GstSession, GSTIN, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    if (txnResp.IsSuccess)
                    {
                        txnResp.RespObj.ViewMode = "Download Data";
                        DownloadDataCompleted?.Invoke(this, txnResp);
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;                        
                        // This guards the breakup collection of the record currently displayed.
                        // The downloaded object's own collection is guarded separately below.
                        if (DataSource.Gstr3BPastLiabilityBreakupDetails == null)
                            DataSource.Gstr3BPastLiabilityBreakupDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.Gstr3BPastLiabilityBreakup>();
                        // The carry-over and replacement steps here match the year loop; the
                        // mismatch check that follows runs only in this path.
                        if (txnResp.RespObj != null)
                        {
                             if (DataSource?.ItcCashBalDetails?.Count > 0)
                            {
                                txnResp.RespObj.ItcCashBalDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.ITCCashBalanceDetails>();
                                  foreach (Gstr3B.ITCCashBalanceDetails cashItem in DataSource?.ItcCashBalDetails)
                                    {
                                        cashItem.Gstr3BId = 0;
                                    txnResp.RespObj.ItcCashBalDetails.Add(cashItem);
                                    }
                            }
                            if (DataSource?.EstimateTaxCalculations?.Count > 0)
                            {
                                txnResp.RespObj.EstimateTaxCalculations = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.EstimateTaxCalculation>();
                                  foreach (Gstr3B.EstimateTaxCalculation estimateItem in DataSource?.EstimateTaxCalculations)
                                    {
                                        estimateItem.Gstr3BId = 0;
                                    txnResp.RespObj.EstimateTaxCalculations.Add(estimateItem);
                                    }
                            
                            }
                            var existRecord = DatabaseContext.dbGstr3B.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                            if (existRecord != null)
                            {
                                DatabaseContext.dbGstr3B.Remove(existRecord);
                            }
                            #region Check Data Mismatch**********
                            // A missing breakup collection is replaced with an empty one, so the
                            // Count checks below take the "no breakup" branch and do not fail.
                            if (txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails == null)
                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails = new System.Collections.ObjectModel.ObservableCollection<Gstr3B.Gstr3BPastLiabilityBreakup>();
                            double dblCurrLibIGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcIgst ?? 0) +
                                                                                   txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcCgst ?? 0) +
                                                                                   txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcSgst ?? 0) +
                                                                                   txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                            double dblCurrLibCGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcIgst ?? 0) +
                                                                                   txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcCgst ?? 0) +
                                                                                   txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);

                            double dblCurrLibSGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcIgst ?? 0) +
                                                                                     txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcSgst ?? 0) +
                                                                                     txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);

                            // Cess takes only the cess ITC and cess cash columns. The conditional
                            // adds the cash value when it is non-zero or null (null becomes 0), so
                            // a null contributes nothing.
                            double dblCurrLibCessAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeItcCess ?? 0) +
                                                                                    txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeCashCess != 0 ? x.CessUtilizeCashCess ?? 0 : 0)), 2);



                            // These are the totals of the breakup rows as downloaded, rounded the
                            // same way so they can be compared field by field with the offset
                            // totals.
                            double dblDownloadedIgstAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails?.Sum(x => x.IGSTAmt ?? 0)), 2);
                            double dblDownloadedCgst = Math.Round(Convert.ToDouble(txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails?.Sum(x => x.CGSTAmt ?? 0)), 2);
                            double dblDownloadedSgst = Math.Round(Convert.ToDouble(txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails?.Sum(x => x.SGSTAmt ?? 0)), 2);
                            double dblDownloadedCess = Math.Round(Convert.ToDouble(txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails?.Sum(x => x.CessAmt ?? 0)), 2);

                            // With no downloaded breakup, five rows are built. Only the first gets
                            // the return period and the four offset totals; the other four carry
                            // only the parent id. Example: offset rows with IGST ITC 100.004 and
                            // IGST cash 50 give an IGST amount of 150.
                            if (txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails.Count == 0)
                            {
                                TaxLiabilityBreakupStatus.Text = "As per current GSTR-3B";
                                await Task.Delay(20);
                                for (int item = 0; item < 5; item++)
                                {
                                    Gstr3B.Gstr3BPastLiabilityBreakup taxLiabilityBreakup = new Gstr3B.Gstr3BPastLiabilityBreakup();
                                    // DataSource is still the previously displayed record here,
                                    // because the reassignment happens further down. So Gstr3BId
                                    // and FilingPeriod come from that record.
                                    taxLiabilityBreakup.Gstr3BId = DataSource.Gstr3BId;
                                    if (item == 0)
                                    {
                                        taxLiabilityBreakup.ReturnPeriod = DataSource.FilingPeriod;
                                        taxLiabilityBreakup.IGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcIgst ?? 0) +
                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcCgst ?? 0) +
                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcSgst ?? 0) +
                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                        taxLiabilityBreakup.CGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcIgst ?? 0) +
                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcCgst ?? 0) +
                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);

                                        taxLiabilityBreakup.SGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcIgst ?? 0) +
                                                                                                    txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcSgst ?? 0) +
                                                                                                    txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                        taxLiabilityBreakup.CessAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeItcCess ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeCashCess != 0 ? x.CessUtilizeCashCess ?? 0 : 0)), 2);
                                     }
                                    txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails.Add(taxLiabilityBreakup);
                                 }
                            }
                            else
                            {
                                // A single downloaded row is checked against the offset totals. On
                                // any difference in IGST, CGST, SGST or cess, that row is
                                // overwritten with the offset totals and four empty rows are
                                // added, giving the same five-row shape as above.
                                if (txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails.Count == 1)
                                {
                                    if (dblCurrLibIGSTAmt != dblDownloadedIgstAmt || dblCurrLibCGSTAmt != dblDownloadedCgst || dblCurrLibSGSTAmt != dblDownloadedSgst || dblCurrLibCessAmt != dblDownloadedCess)
                                    {
                                        TaxLiabilityBreakupStatus.Text = "As per current GSTR-3B";
                                        await Task.Delay(20);
                                        for (int item = 0; item < 5; item++)
                                        {
                                            if (item == 0)
                                            {
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].Gstr3BId = DataSource.Gstr3BId;
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].ReturnPeriod = DataSource.FilingPeriod;
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].IGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcIgst ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcCgst ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeItcSgst ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.IgstUtilizeCashIgst ?? 0)), 2);
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].CGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcIgst ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeItcCgst ?? 0) +
                                                                                                          txnResp.RespObj.OffsetLiability?.Sum(x => x.CgstUtilizeCashCgst ?? 0)), 2);

                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].SGSTAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcIgst ?? 0) +
                                                                                                            txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeItcSgst ?? 0) +
                                                                                                            txnResp.RespObj.OffsetLiability?.Sum(x => x.SgstUtilizeCashSgst ?? 0)), 2);
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails[0].CessAmt = Math.Round(Convert.ToDouble(txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeItcCess ?? 0) +
                                                                                                                  txnResp.RespObj.OffsetLiability?.Sum(x => x.CessUtilizeCashCess != 0 ? x.CessUtilizeCashCess ?? 0 : 0)), 2);

                                            }
                                            else
                                            {
                                                Gstr3B.Gstr3BPastLiabilityBreakup taxLiabilityBreakup = new Gstr3B.Gstr3BPastLiabilityBreakup();
                                                taxLiabilityBreakup.Gstr3BId = DataSource.Gstr3BId;
                                                txnResp.RespObj.Gstr3BPastLiabilityBreakupDetails.Add(taxLiabilityBreakup);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // When the single row matches on all four heads, the
                                        // downloaded breakup is kept unchanged and the status says
                                        // so.
                                        TaxLiabilityBreakupStatus.Text = "As per downloaded data";
                                        await Task.Delay(20);
                                    }
                                }
                                else
                                {
                                    // Two or more downloaded rows are taken as they are, with no
                                    // comparison.
                                    TaxLiabilityBreakupStatus.Text = "As per downloaded data";
                                    await Task.Delay(20);
                                }
                            }
                         
                            #endregion
                            // The tax liability breakup and current data buttons open tab 9. Any
                            // other caller opens tab 8.
                            if (CallingButton.Name == "btnTaxLiabilityBreakup" || CallingButton.Name == "btnDownloadCurrentData")
                                selectedTabIndex = 9;
                            else
                                selectedTabIndex = 8;

                            // The switch to the downloaded object happens only after the breakup
                            // rows have read their parent id and period from the old DataSource.
                            DataSource = txnResp.RespObj;

                            // The breakup summary is loaded from the new DataSource before the
                            // graph is attached and saved.
                            await LoadBreakupSummary();
                            DatabaseContext.Entry(DataSource).State = EntityState.Added;
                            SaveDataBegin?.Invoke(this, null);
                            await SaveGSTR3BData();
                            SaveDataCompleted?.Invoke(this, null);
                            GetBalancePayable();
                        }
                    }
                }
                // The balance refresh and acknowledgement reload run after either path, whether or
                // not the download succeeded.
                GetBalance();
                LoadReturnAckNo?.Invoke(null, null);
            }
            catch (Exception ex)
            {
                // Any exception is logged and not shown. Execution then falls through, so the
                // progress state and panel are still reset.
                Logger.Error(ex);
            }
            // Running after the try/catch, these two lines leave the panel enabled whether the
            // download succeeded or failed; only the license return earlier skips them.
            InProgress = false;
            docTopPanel.IsEnabled = true;
        }
       }
    }
