/*
 * Handles filing, submission and summary download of a GSTR-2 return for the control's
 * FilingPeriod. Each button handler asks the user to confirm and sets InProgress. It then awaits
 * an async helper that calls GSTR2API or SharedAPI, raises a completion event, and writes the
 * outcome to ProgressPanel. Filing first fetches a summary payload and then files with it.
 * Downloading builds a fresh Gstr2Return, fills in counterparty trade names from the local GSTIN
 * master, and replaces the stored return in the database. ReturnStatus gates the actions: a filed
 * return cannot be filed again, and a filed or submitted return cannot be submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using Newtonsoft.Json;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Builds one log entry from a download response and appends it to DsAPICallingLog. An
        /// error code containing "GSP" or "GEN5", or equal to "504", is filed as GSP-GSTN-Error
        /// with retry advice. Any other non-empty code is Other-Error; for example "RET191" with
        /// IsSuccess false gives Other-Error. An empty code leaves the category unset unless the
        /// call succeeded.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<Gstr2Json> txnResp, string ScheduleName)
        {
            try
            {
                var aLog = new APICallingLog
                {
                    IsSuccess = Convert.ToByte(txnResp.IsSuccess),
                    RetPeriod = FilingPeriod,
                    ScheduleName = ScheduleName,
                    ErrorCode = txnResp.ErrorCode,
                    RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString(),
                    Response = txnResp.TxnOutcome,
                };

                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {
                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        aLog.ResponseCategory = "GSP-GSTN-Error";
                        aLog.ActionRequired = string.Format("Try to download Schedule {0} again or try after some time.", ScheduleName);
                    }
                    else
                    {
                        aLog.ResponseCategory = "Other-Error";
                        aLog.ActionRequired = "For No record found can ignore as no records. For other error check it.";
                    }
                }
                // This check runs after the error classification, so a successful response is
                // recorded as Success even when it also carries an error code.
                if (txnResp.IsSuccess)
                {
                    aLog.ResponseCategory = "Success";
                    aLog.ActionRequired = "No Action Required";
                }
                DsAPICallingLog.Add(aLog);
            }
            catch
            {
                // Any exception while building or adding the entry is swallowed, so the caller's
                // download flow continues without a log row.
                ;
            }
        }

        private async void btnFileGSTR2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null ReturnStatus counts as not filed; only a status containing "Return Filed"
                // blocks filing here.
                if (ReturnStatus?.Contains("Return Filed") ?? false)
                {
                    MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                    return;
                }
                var Result = MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC. Do you want to File Return?", "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (Result == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";
                    TxnRespWithRefAck txnResp = await FileGSTR2SummaryWithPayloadAsync(this.GstSession, FilingPeriod);
                    FileGstr2DataCompleted?.Invoke(this, txnResp);
                    ReturnAckNo = txnResp.RefOrAckNo;
                    // A non-empty acknowledgement number is the only signal of a completed filing.
                    // It switches the status to read-only filed, which also blocks later filing
                    // and submission.
                    if (string.IsNullOrEmpty(ReturnAckNo) == false)
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    InProgress = false;
                }
            }
            catch (Exception exc)
            {
                Logger.APIError(exc, ProgressPanel);
            }
            // Reset outside the try so the busy state clears even after an exception was logged or
            // the user chose No.
            InProgress = false;
        }
        /// <summary>
        /// Works in two steps: fetch the signed-summary payload, then file with that payload using
        /// SignType, SignID and EVCOTP. The payload request uses the control's FilingPeriod, while
        /// the filing call uses the ReturnPeriod argument; the click handler passes FilingPeriod
        /// for both.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithRefAck> FileGSTR2SummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string ResponsePayload = "";
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithPayload txnResp = await GSTR2API.GetGstr2SummaryPayloadAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
            if (txnResp.IsSuccess && string.IsNullOrEmpty(txnResp.ResponsePayload) == false)
            {
                ResponsePayload = txnResp.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";
                return await GSTR2API.FileGstr2WithPayloadAsync(ApiSession, ReturnPeriod, ResponsePayload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
            }
            // Reached when the payload fetch failed or returned an empty payload. The fetch's
            // success flag and outcome are passed through with an empty acknowledgement number, so
            // the caller never marks the return as filed. A successful fetch with an empty payload
            // therefore gives IsSuccess true but no acknowledgement.
            return new TxnRespWithRefAck
            {
                IsSuccess = txnResp.IsSuccess,
                RefOrAckNo = "",
                TxnOutcome = txnResp.TxnOutcome
            };
        }

        private async void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var Result = MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (Result == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";
                    TxnRespWithObj<Gstr2Return> txnResp = await GetGSTR2FileSummaryAsync(this.GstSession, GSTIN, FilingPeriod);
                    DownloadDataCompleted?.Invoke(this, txnResp);
                    // The stored return is replaced only when both the object and its summaries
                    // are present. Otherwise the existing database data and GStr2ReturnDataSource
                    // stay unchanged.
                    if (txnResp.RespObj != null) //Delete previous data and add fresh data from server
                    {
                       
                        if (txnResp.RespObj.Gstr2Summaries != null)
                        {
                            // The old record is removed and the new one is marked Added in the
                            // same context, so a single SaveChangesAsync applies both changes.
                            DatabaseContext.dbGstr2Return.Remove(GStr2ReturnDataSource);
                            GStr2ReturnDataSource = txnResp.RespObj;
                            DatabaseContext.Entry(GStr2ReturnDataSource).State = System.Data.Entity.EntityState.Added;
                            await DatabaseContext.SaveChangesAsync();
                        }
                            
                    }
                    // Switches the tab to index 14 after every confirmed download, whatever the
                    // outcome.
                    selectedTabIndex = 14;
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            InProgress = false;
        }
        /// <summary>
        /// Creates a new Gstr2Return stamped with FilingPeriod and TaxPayerID and fills it from the
        /// portal's summary JSON. Each counterparty is then enriched with a trade name. The summary
        /// call itself uses the GstSession field and the GSTIN argument.
        /// </summary>
        private async System.Threading.Tasks.Task<TxnRespWithObj<Gstr2Return>> GetGSTR2FileSummaryAsync(APISession APISession, string GSTIN, string ReturnPeriod)
        {
            // Starts as success with an empty outcome; the flag, outcome and object are set below
            // from the portal call's result.
            TxnRespWithObj<Gstr2Return> allTxnResp = new TxnRespWithObj<Gstr2Return>
            {
                IsSuccess = true,
                TxnOutcome = ""
            };
            Gstr2Return ds = new Gstr2Return();
            ds.FilingPeriod = this.FilingPeriod;
            ds.ClientId = TaxPayerID;
            ProgressPanel.progressText = "Converting Response....";
            TxnRespWithObj<GSTR2ReturnJson> txnResp = await GSTR2API.GetGstr2SummaryAsync(this.GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);
            if (txnResp.IsSuccess)
            {
                // ExtractSummaryFromJSon fills ds in place; the null checks below allow for
                // summaries, section lists or counterparty lists it leaves unset.
                GSTR2ReturnTools.ExtractSummaryFromJSon(txnResp.RespObj, ds);
                if (ds.Gstr2Summaries != null)
                {
                    foreach (var item in ds.Gstr2Summaries)
                    {
                        if (item.SectionSummaries != null)
                        {
                            foreach (var section in item.SectionSummaries)
                            {
                                if (section.CounterPartySummaries != null)
                                {
                                    foreach (var cp in section.CounterPartySummaries)
                                    {
                                        // Runs one master-list query per counterparty, matching
                                        // the current taxpayer and the counterparty's CTIN. The
                                        // first match supplies the name; with no match the name is
                                        // an empty string rather than null.
                                        cp.CTINTradeName = SearchTaxPayerDBContext.dbGSTINMasterList.Where(x => x.TPClientId == this.TaxPayerID && x.GSTIN == cp.CTIN).FirstOrDefault()?.TraderName ?? "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // RespObj is set only when the portal call succeeds; on a failed call it stays null
            // and the result reports the failure.
            allTxnResp.IsSuccess = txnResp.IsSuccess;
            allTxnResp.RespObj = txnResp.IsSuccess ? ds : null;
            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
            return allTxnResp;
        }

        private async void btnSubmitGSTR2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Blocks submission while any uploaded request's status is unchecked, meaning its
                // CheckedFlag is anything other than 1. A null list counts as no pending rows.
                if ((DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() ?? 0) > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then submitt.");
                    return;
                }
                // Both filed and already-submitted statuses stop a submit; a null status allows
                // it.
                if ((ReturnStatus?.Contains("Return Filed") ?? false) || (ReturnStatus?.Contains("Submitted") ?? false))
                {
                    MessageBox.Show("You can not Submitt the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }
                var Result = MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (Result == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnResp txnResp = await SubmitGSTR2Async(this.GstSession, FilingPeriod);
                    // The completion event is raised with null arguments whether or not the submit
                    // succeeded.
                    SubmitGSTR2Completed?.Invoke(this, null);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // Only a successful submit switches the status to read-only submitted; a
                    // failure leaves ReturnStatus as it was and shows only the outcome text.
                    if (txnResp.IsSuccess)
                    {
                        ReturnStatus = "Submitted (Read Only)";
                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.APIError(exc, ProgressPanel);
            }
            InProgress = false;
        }
        /// <summary>
        /// Virtual, so a derived control can replace the submit call. It builds the submit request
        /// from GSTIN and DataSource.FilingPeriod, then sends it as a "GSTR2" return using the
        /// control's GstSession and FilingPeriod fields.
        /// </summary>
        public virtual async System.Threading.Tasks.Task<TxnResp> SubmitGSTR2Async(APISession ApiSesssion, string ReturnPeriod)
        {
            SubmitGSTR sg = new SubmitGSTR();
            sg.gstin = GSTIN;
            sg.ret_period = DataSource.FilingPeriod;
            ProgressPanel.progressText = "Communicating with server...";
            return await SharedAPI.SubmitReturnAsync(GstSession, "GSTR2", FilingPeriod, sg, LogUploadDownloadJson);
        }

        /// <summary>
        /// Any validated row edit in a schedule grid marks the form as changed.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Handle our data changed event here
            IsFormDataChanged = true;
        }

        private async void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only selecting tab index 1 triggers a load. SummaryLoadCallNo is incremented before
            // LoadSummary is awaited, so each selection of that tab bumps the counter.
            if (((TabControl)sender).SelectedIndex == 1)
            {
                SummaryLoadCallNo++;
                await LoadSummary();
            }
        }
    }
}
