/*
 * Tracks GSTR3B return status, stores it locally and keeps the tax figures on the form up to date.
 * The status button asks the API about each status row not yet marked done, using
 * GetReturnStatusDataAsync, and copies the answer back onto that row. SaveReturnStatusData and
 * LoadReturnStatusData move those rows between DataSourceReturnStatus and the local database,
 * filtered by client, filing period and form. The TextChanged handlers recompute the total
 * liability, the balance payable for each tax head and the ITC balance totals. The button handlers
 * download liability data, chain the balance and set-off steps, or hand the current data to the
 * portal payment event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using EvviTo.API;
using EvviTo.Controls;
using Microsoft.Win32;
using System.Globalization;
using EvviTo.Controls.Common;
using System.Runtime.CompilerServices;
using EvviTo.JsonModels;
using Syncfusion.XlsIO;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Runs one status check for each row whose CheckedFlag is not 1. A row whose status code
        /// starts with "P" gets flag 1, so later clicks skip it. A row whose call failed gets flag
        /// 0, so it is tried again.
        /// </summary>
        private async void btnCheckReturnStatus_Click(object sender, RoutedEventArgs e)
        {
            // The loop overwrites this with each row's outcome, so afterwards it shows the last
            // row checked, or stays empty if no row was checked.
            ProgressPanel.apiLastAction = "";
            InProgress = true;
            try
            {
                if (DataSourceReturnStatus != null)
                {
                    foreach (var RetStatus in DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1))
                    {
                        var Resp = await GetReturnStatusDataAsync(GstSession, GSTIN, FilingPeriod, RetStatus);
                        ProgressPanel.apiLastAction = Resp.TxnOutcome;
                        if (Resp.IsSuccess)
                        {
                            if(Resp.RespObj != null)
                            {
                                // StatusCode is not null here, because GetReturnStatusDataAsync
                                // builds it from status_cd ?? "". An empty code simply fails the
                                // "P" test.
                                if(Resp.RespObj.StatusCode.ToString().StartsWith("P"))
                                {
                                    RetStatus.CheckedFlag = 1;
                                }
                                // The row receives the composed code, such as "C-N" when the
                                // status list has a Name for the code, so later tests on this
                                // field see the suffix as well.
                                RetStatus.StatusCode = Resp?.RespObj?.StatusCode ?? "";
                                RetStatus.Remark = Resp?.RespObj?.Remark ?? "";
                                RetStatus.AcknowledgementNo = Resp?.RespObj?.AcknowledgementNo ?? "";
                                // GetReturnStatusDataAsync does not assign this property on the
                                // model it builds, so the row receives that new model's default
                                // value.
                                RetStatus.ReturnStatusErrorDetails = Resp.RespObj.ReturnStatusErrorDetails;
                            }
                        }
                        else
                        {
                            // A failed request clears the flag even if the row had an earlier
                            // result, so the next click retries it.
                            RetStatus.CheckedFlag = 0;
                        }

                    }
                }
                // Raised after the loop, even when there are no rows or the list is null. It is
                // not raised if an exception leaves the try block.
                this.CheckReturnStatusCompleted?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Sits outside the try block, so the busy state is cleared after both success and a
            // caught exception.
            InProgress = false;
        }
        /// <summary>
        /// Requests the GSTR3B status for one reference ID and builds a new ReturnStatusModel from
        /// it. The input row is not modified. On an exception the result is IsSuccess = false with
        /// the exception message as TxnOutcome and no RespObj.
        /// </summary>
        public async Task<TxnRespWithObj<ReturnStatusModel>> GetReturnStatusDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod,ReturnStatusModel RetStatus)
        {
            // Starts as a success with an empty outcome. The API response or the catch block then
            // overwrites these values.
            TxnRespWithObj<ReturnStatusModel> dbTxnResp = new TxnRespWithObj<ReturnStatusModel> { IsSuccess = true, TxnOutcome = "" };
            
            try
            {
                ProgressPanel.progressText = "Requesting Return Status for Trans. ID. "+ RetStatus.TransID+"...";
                var ResStatusModel = new ReturnStatusModel();
                ResStatusModel.ClientId = TaxPayerID;
                ResStatusModel.GSTIN = RetStatus.GSTIN;
                ResStatusModel.FilingPeriod = RetStatus.FilingPeriod;
                ResStatusModel.FormName = RetStatus.FormName;
                ResStatusModel.RefID = RetStatus.RefID;
                // TransID comes from the current session's TxnID, not from the input row. The
                // row's TransID is used only in the progress text above.
                ResStatusModel.TransID = GstSession.TxnID;
                // The request uses the GSTIN and ReturnPeriod parameters with the form "GSTR3B"
                // fixed. The GSTIN and period stored on the result are copied from the row.
                var resp = await SharedAPI.GetReturnStatusAsync<Gstr3BReturnStatusJson>(ApiSession, "GSTR3B", GSTIN, ReturnPeriod, RetStatus.RefID, LogUploadDownloadJson);
                Gstr3BReturnStatusJson respObj = resp?.RespObj;
                // A null response, or a null status, gives an empty code.
                string ststusCode = respObj?.status_cd ?? "" ;
                // Looks up the code in SharedLists.StatusCodeList. A code "C" whose entry has Name
                // "N" becomes "C-N". A code with no matching entry stays unchanged.
                var status = SharedLists.StatusCodeList.Where(x => x.Code == ststusCode).Select(x => x.Name).FirstOrDefault();
                if (status != null)
                {
                    ststusCode = ststusCode + "-" + status;
                }
                ResStatusModel.StatusCode = ststusCode;
                // Remark holds the API's outcome text, not a field of the status JSON.
                ResStatusModel.Remark = resp?.TxnOutcome ?? "";

                // If the API call returned null, reading resp here throws, and the catch block
                // reports the exception message as a failure.
                dbTxnResp.IsSuccess = resp.IsSuccess;
                // RespObj is set even when IsSuccess is false. The status button reads it only
                // after checking IsSuccess.
                dbTxnResp.RespObj = ResStatusModel;
                dbTxnResp.TxnOutcome = resp.TxnOutcome;
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
                dbTxnResp.IsSuccess = false;
                dbTxnResp.TxnOutcome = ex.Message;
            }
            return dbTxnResp;
        }
        /// <summary>
        /// Replaces the stored GSTR3B status rows for this client and period with the rows in
        /// memory. The old rows are deleted first, then each new row and its error details are
        /// added and saved one at a time, all in one transaction committed at the end.
        /// </summary>
        public async void SaveReturnStatusData()
        {
            // Declared outside the try block so it can be disposed after the catch. If it is
            // disposed without Commit, the transaction is not committed.
            DbContextTransaction tx = null;
            try
            {
                // "00" stands for all months. Saving is refused before any database work, and the
                // early return also skips the InProgress reset below, which has not been set yet.
                if (Month == "00")
                {
                    System.Windows.MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                Logger.Debug("Entered SaveReturnStatusData");
                ProgressPanel.progressText = "Saving to Local...";
                this.InProgress = true;
                tx = DatabaseReturnStatusContext.Database.BeginTransaction();
                // Selects the stored rows for this client and period with form "GSTR3B". Wrapping
                // them in a new ObservableCollection means the null check below always passes,
                // even when no rows exist.
                ObservableCollection<ReturnStatusModel> DBDataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR3B").ToList());
                if (DBDataSourceReturnStatus != null)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(DBDataSourceReturnStatus);
                    // The delete is saved inside the transaction, so it is undone if an insert
                    // fails after this point.
                    await DatabaseReturnStatusContext.SaveChangesAsync();

                }

                // Adds the in-memory row objects themselves. If DataSourceReturnStatus is null
                // this throws, and the catch block leaves the transaction uncommitted.
                foreach (ReturnStatusModel RetStatusModel in DataSourceReturnStatus)
                {
                    DatabaseReturnStatusContext.dbReturnStatusDetail.Add(RetStatusModel);
                    // Error details are added to their own set explicitly, and only when the row
                    // has a collection.
                    if(RetStatusModel.ReturnStatusErrorDetails != null)
                    {
                        foreach(var err in RetStatusModel.ReturnStatusErrorDetails)
                        {
                            DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(err);
                        }
                    }
                    // Saving once per row means a failure stops at that row. All earlier work
                    // still stays uncommitted until the Commit below.
                    await DatabaseReturnStatusContext.SaveChangesAsync();
                }
                await DatabaseReturnStatusContext.SaveChangesAsync();
                // Commit happens only after every row has saved. IsFormDataChanged is cleared only
                // on this path, so after a failure the form still counts as changed.
                tx.Commit();
                this.IsFormDataChanged = false;
                ProgressPanel.dbLastAction = "GSTR3B Saved Return Status Data to Database.";

                Logger.Debug("Exited SaveReturnStatusData");
            }
            catch (Exception e)
            {
                // The error is logged to the progress panel. The method is async void, so callers
                // cannot await it or see the failure.
                Logger.DBError(e, ProgressPanel);
            }
            tx?.Dispose();
            InProgress = false;
        }
        /// <summary>
        /// Replaces DataSourceReturnStatus with the stored GSTR3B status rows for the current
        /// client and period. It does nothing when all months are selected, when there is no
        /// context, or when the period or view mode is empty. As an async void method, it returns
        /// to the caller at the first await.
        /// </summary>
        public async void LoadReturnStatusData()
        {
            try
            {
                if (Month == "00" || DatabaseReturnStatusContext == null || string.IsNullOrEmpty(FilingPeriod) || string.IsNullOrEmpty(ViewMode))
                {
                    return;
                }
                Logger.Debug("Entered LoadReturnStatusData");

                // Builds the progress label from the month's abbreviated name in the current
                // culture and four characters of FilingPeriod starting at index 2. For example,
                // Month "04" and FilingPeriod "042023" give "Apr-2023" in an English culture. A
                // FilingPeriod shorter than six characters, or a Month outside 1 to 13, throws
                // into the catch block.
                string Fdate = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Convert.ToInt16(Month))+"-"+FilingPeriod.Substring(2,4);
                ProgressPanel.progressText = "Loading .. " + Fdate;
                this.InProgress = true;
                // Lets Entity Framework load related data of the loaded rows when it is first
                // accessed, instead of in this query.
                DatabaseReturnStatusContext.Configuration.LazyLoadingEnabled = true;
                // The list is cleared before the query, so if the query throws, the bound view
                // shows no rows rather than the previous period's rows.
                DataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>();
                var GetDataSourceData = await DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR3B").ToListAsync();
                var DBDataSourceReturnStatus = new ObservableCollection<ReturnStatusModel>(GetDataSourceData);
                // Always true, so the result replaces the list even when the query found no rows.
                if (DBDataSourceReturnStatus != null)
                {
                    DataSourceReturnStatus = DBDataSourceReturnStatus;
                }
                ProgressPanel.progressText ="";
                Logger.Debug("Exited LoadReturnStatusData");
            }
            catch (Exception e)
            {
                Logger.DBError(e, ProgressPanel);
            }
            InProgress = false;
        }

        /// <summary>
        /// Reads from EstimateTaxCalculation, not from the text box, and treats a null amount as 0.
        /// For example, 100 + 50 + 50 + 10 gives TotalLiability 210. The other three payable
        /// handlers use the same formula.
        /// </summary>
        private void txtIGSTPayable_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // If EstimateTaxCalculation is null, the reads on the right give 0 but the
                // assignment throws, and the catch block logs it.
                EstimateTaxCalculation.TotalLiability = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same total as the IGST handler, so editing any of the four payable amounts leads to the
        /// same TotalLiability.
        /// </summary>
        private void txtCGSTPayable_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.TotalLiability = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same sum of the four payable amounts, recomputed when the SGST amount changes.
        /// </summary>
        private void txtSGSTPayable_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.TotalLiability = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same sum of the four payable amounts, recomputed when the cess amount changes.
        /// </summary>
        private void txtCessPayable_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.TotalLiability = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0)
                                        + Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region Balance And Balance Payable

        /// <summary>
        /// IGST balance is payable minus ITC used from IGST, CGST and SGST, minus cash, minus
        /// interest paid in cash. For example, 1000 − 300 − 200 − 100 − 350 − 50 = 0. The result is
        /// not clamped, so overpayment shows as a negative number.
        /// </summary>
        private void txtIGSTInterestPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.IGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.IGSTPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcIGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcCGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidThroughItcSGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.IGSTPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.IGSTInterestPaidCash ?? 0);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// CGST balance subtracts ITC from IGST and CGST only, with no SGST term, then cash,
        /// interest and fees. For example, 500 − 100 − 200 − 150 − 30 − 20 = 0.
        /// </summary>
        private void txtCGSTInterestPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.CGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcIGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcCGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTInterestPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTFeesPaidCash ?? 0);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Repeats the CGST formula, so changing either the interest or the fees gives the same
        /// balance.
        /// </summary>
        private void txtCGSTFeesPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.CGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.CGSTPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcIGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidThroughItcCGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTInterestPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CGSTFeesPaidCash ?? 0);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// SGST balance subtracts ITC from IGST and SGST only, with no CGST term, then cash,
        /// interest and fees. For example, 500 − 100 − 200 − 150 − 30 − 20 = 0.
        /// </summary>
        private void txtSGSTInterestPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.SGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcIGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcSGST ?? 0)-
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTInterestPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTFeesPaidCash ?? 0);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Repeats the SGST formula for changes to the fees amount.
        /// </summary>
        private void txtSGSTFeesPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.SGSTBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.SGSTPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcIGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidThroughItcSGST ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTInterestPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.SGSTFeesPaidCash ?? 0);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Cess balance uses only cess ITC, cash and interest, with no fees term. For example, 80 −
        /// 50 − 20 − 10 = 0.
        /// </summary>
        private void txtCessInterestPaidCash_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                EstimateTaxCalculation.CessBalancePayable = Convert.ToDouble(EstimateTaxCalculation?.CessPayable ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CessPaidThroughItcCess ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CessPaidCash ?? 0) -
                                                            Convert.ToDouble(EstimateTaxCalculation?.CessInterestPaidCash ?? 0);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// After the user confirms, downloads the full GSTR3B data and marks it "Download Data". It
        /// then stores that data in place of the earlier local download for this client and period.
        /// </summary>
        private async void btnGetLiability_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses a Windows Forms dialog. Answering No returns before InProgress is set, so
                // the busy state is left as it was.
                if (System.Windows.Forms.MessageBox.Show("This will download the current data along with liability then check current cash , itc balance and auto setoff as per balance available. Do you want to continue?", "Get Liability , ITC-Cash Balance and Auto Setoff", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
                ProgressPanel.apiLastAction = "";
                InProgress = true;
                var Resp = await GetGstr3BFullDataAsync(GstSession, GSTIN, FilingPeriod);
                ProgressPanel.apiLastAction = Resp.TxnOutcome;
                if (Resp.IsSuccess)
                {
                    Resp.RespObj.ViewMode = "Download Data";
                    // Subscribers receive the whole response before DataSource is assigned and
                    // before anything is saved.
                    DownloadDataCompleted?.Invoke(this, Resp);
                    DataSource = Resp.RespObj;
                    ProgressPanel.apiLastAction = Resp.TxnOutcome;
                    if (Resp.RespObj != null)
                    {
                        // Only the first matching "Download Data" record is removed. It is queued
                        // for deletion alongside the new entity marked Added, and SaveGSTR3BData
                        // then persists both changes.
                        var Gstr3BDataLocal = DatabaseContext.dbGstr3B.Where(x => x.ClientId == TaxPayerID && x.FilingPeriod == FilingPeriod && x.ViewMode == "Download Data").FirstOrDefault();
                        if (Gstr3BDataLocal != null)
                        {
                            DatabaseContext.dbGstr3B.Remove(Gstr3BDataLocal);
                        }
                        this.DataSource = Resp.RespObj;
                        DatabaseContext.Entry(this.DataSource).State = EntityState.Added;
                        // SaveDataBegin and SaveDataCompleted bracket the awaited save. If the
                        // save throws, the catch block runs and SaveDataCompleted is not raised.
                        SaveDataBegin?.Invoke(this, null);
                         await SaveGSTR3BData();
                        SaveDataCompleted?.Invoke(this, null);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Runs the balance fetch, the set-off handler and the balance payable step in that order.
        /// Nothing awaits GetBalance here; only the fixed 3000 ms delay separates it from the
        /// set-off call.
        /// </summary>
        private async void btnBalanceAndAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.GetBalance();
                await Task.Delay(3000);
                // Calls the set-off click handler directly, passing this event's sender and
                // arguments.
                this.btnAutoSetOffWithAPI_Click(sender, e);
                this.GetBalancePayable();

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void btnOffsetOnGSTPortal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The message is prefixed with SharedAPI.ApiNAMsg, and the event below is raised
                // only after the dialog closes.
                System.Windows.Forms.MessageBox.Show(SharedAPI.ApiNAMsg + "This will redirect you to GST Portal for Offset Tax Liability");
                // Passes the button as the sender and the current DataSource in the event
                // arguments. Nothing happens if no handler is attached.
                this.PayTaxOnGSTPortal?.Invoke(sender, new CiEntityGstr3BDataSourceEventArgs { EntityGstr3BDataSource = this.DataSource });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #region ITC Balance ITC Cash Balance

        private void txtLedgerIGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if(string.IsNullOrEmpty(this.txtLedgerIGSTITC.Text))
                {
                    // Assigning Text raises TextChanged for that box again if a handler is
                    // attached. The second pass finds the box non-empty and does the sum.
                    this.txtLedgerIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtProvisionalIGSTITC.Text))
                {
                    this.txtProvisionalIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtAvailITCIGSTBalance.Text))
                {
                    this.txtAvailITCIGSTBalance.Text = "0";
                }
                this.txtITCIGSTBalance.Text = (Convert.ToDouble(this.txtLedgerIGSTITC.Text) + Convert.ToDouble(this.txtAvailITCIGSTBalance.Text) + Convert.ToDouble(this.txtProvisionalIGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same defaults and sum as the IGST ledger handler, so editing either box recomputes the
        /// IGST balance in the same way.
        /// </summary>
        private void txtAvailITCIGSTBalance_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtLedgerIGSTITC.Text))
                {
                    this.txtLedgerIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtProvisionalIGSTITC.Text))
                {
                    this.txtProvisionalIGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtAvailITCIGSTBalance.Text))
                {
                    this.txtAvailITCIGSTBalance.Text = "0";
                }
                this.txtITCIGSTBalance.Text = (Convert.ToDouble(this.txtLedgerIGSTITC.Text) + Convert.ToDouble(this.txtAvailITCIGSTBalance.Text) + Convert.ToDouble(this.txtProvisionalIGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Same defaulting and summing for the CGST ledger, provisional and available boxes. Values
        /// are parsed using the current culture.
        /// </summary>
        private void txtLedgerCGSTITC_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtLedgerCGSTITC.Text))
                {
                    this.txtLedgerCGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtProvisionalCGSTITC.Text))
                {
                    this.txtProvisionalCGSTITC.Text = "0";
                }
                if (string.IsNullOrEmpty(this.txtAvailITCCGSTBalance.Text))
                {
                    this.txtAvailITCCGSTBalance.Text = "0";
                }
                this.txtITCCGSTBalance.Text = (Convert.ToDouble(this.txtLedgerCGSTITC.Text) + Convert.ToDouble(this.txtAvailITCCGSTBalance.Text) + Convert.ToDouble(this.txtProvisionalCGSTITC.Text)).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
