/*
 * Downloads GSTR-6 schedule data from the portal, files or submits the return, and keeps the local
 * summary and status records in step with the results. GetGstr6FullDataAsync requests each chosen
 * schedule in turn and merges every successful response into one Gstr6 object, with each call
 * logged through LogAPICallingLog into DsAPICallingLog. The button handlers first check the
 * control's shared state (ReturnStatus, DataSourceReturn, DataSourceReturnStatus, SignType,
 * SignID, EVCOTP) and then call the async helpers. While a handler runs it sets InProgress and
 * shows text through ProgressPanel, and when it is done it raises the matching completed event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.IO;
using EvviTo.Core;
using EvviTo.API;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR6Upload.xaml
    /// </summary>

    public partial class GSTR6Upload : ApiUCBase
    {
        //-----DOWNLOAD SCHEDULE ------


        public async Task<TxnRespWithObj<Gstr6>> GetGstr6FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, string ActionRequired, List<string> lstActionList, bool AutoFill)

        {

            // The result starts as a success with an empty outcome. Each failed schedule clears
            // IsSuccess and appends its name plus ", " to TxnOutcome, so the outcome builds up a
            // comma list of failures.
            TxnRespWithObj<Gstr6> allTxnResp = new TxnRespWithObj<Gstr6> { IsSuccess = true, TxnOutcome = "" };
            // Set when at least one schedule call succeeds. It decides whether a run with failures
            // is reported as a partial success or as a total failure.
            bool blnSuccess = false;

            try
            {
                // Collects the outcome text of every successful response whose text mentions a
                // token, one schedule per line.
                string TokenOutcomes = "";
                // Comma list of the schedules that succeeded, built in the same "NAME, " form as
                // the failure list so it can be trimmed the same way.
                string SuccessSchedule = "";
                // Every successful schedule is extracted into this single object, so its period,
                // GSTIN, view mode and client must be set before any extraction runs.
                Gstr6 dsGetGstr6 = new Gstr6();
                dsGetGstr6.FilingPeriod = ReturnPeriod;
                dsGetGstr6.GSTIN = GSTIN;
                dsGetGstr6.ViewMode = ViewMode;
                dsGetGstr6.ClientId = TaxPayerID;

                // Schedules are requested only when their code is in lstActionList, and always in
                // this order: B2B, B2BA, CDN, CDNA, ISD, ISDA. Each block follows the same pattern
                // of request, log, classify and token-expiry check.
                if (lstActionList.Contains("B2B"))/* === B2B Start === */
                {
                    // Updates the shared progress text so the user can see which schedule is being
                    // requested.
                    ProgressPanel.progressText = "Requesting B2B Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespB2B;
                    // Both branches of this AutoFill test make the identical call, so the flag
                    // does not change what is requested for this schedule.
                    if (AutoFill)
                        txnRespB2B = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "B2B", "Get B2B Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    else
                        txnRespB2B = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "B2B", "Get B2B Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);

                    // Logging errors are swallowed here and also inside LogAPICallingLog, so a
                    // logging failure never stops the download.
                    try { LogAPICallingLog(txnRespB2B, "B2B"); } catch { };
                    // A successful response whose outcome contains "TOKEN" (any letter case)
                    // counts as a success, but nothing is extracted from it. Only its outcome text
                    // is kept in TokenOutcomes.
                    if (txnRespB2B.IsSuccess && txnRespB2B.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2B :" + txnRespB2B.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2B, ";
                    }
                    else if (txnRespB2B.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractB2BFromJSon(txnRespB2B.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "B2B, ";
                    }
                    else
                    {
                        // A failed call marks the whole result as failed. The run still goes on to
                        // the remaining schedules.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "B2B, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespB2B.TxnOutcome))
                    {
                        // This check is case-sensitive. When the session token has expired, the
                        // method returns at once with whatever allTxnResp holds so far. The
                        // collected data is not attached as RespObj, the failure list is not
                        // trimmed, and later schedules are not requested.
                        if (txnRespB2B.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === B2B End === */


                // Same pattern as B2B for amended B2B invoices.
                if (lstActionList.Contains("B2BA"))/* === B2BA Start === */
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespB2BA;
                    if (AutoFill)
                        txnRespB2BA = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "B2BA", "Get B2BA Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);
                    else
                        txnRespB2BA = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "B2BA", "Get B2BA Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson);

                    try { LogAPICallingLog(txnRespB2BA, "B2BA"); } catch { };
                    if (txnRespB2BA.IsSuccess && txnRespB2BA.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2BA :" + txnRespB2BA.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "B2BA, ";
                    }
                    else if (txnRespB2BA.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractB2BAFromJSon(txnRespB2BA.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "B2BA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "B2BA, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespB2BA.TxnOutcome))
                    {
                        if (txnRespB2BA.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === B2BA End === */

                // Unlike B2B and B2BA, the CDN request passes an empty string where those pass
                // ActionRequired.
                if (lstActionList.Contains("CDN"))/* === CDN Start === */
                {
                    ProgressPanel.progressText = "Requesting CDN Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespCDN;
                    if (AutoFill)
                        txnRespCDN = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "CDN", "Get CDN Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    else
                        txnRespCDN = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "CDN", "Get CDN Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    try { LogAPICallingLog(txnRespCDN, "CDN"); } catch { };
                    if (txnRespCDN.IsSuccess && txnRespCDN.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nCDN :" + txnRespCDN.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "CDN, ";
                    }
                    else if (txnRespCDN.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractCDNFromJSon(txnRespCDN.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "CDN, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "CDN, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespCDN.TxnOutcome))
                    {
                        if (txnRespCDN.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === CDN End === */

                // Same pattern as CDN for the amended credit/debit notes.
                if (lstActionList.Contains("CDNA"))/* === CDNA Start === */
                {
                    ProgressPanel.progressText = "Requesting CDNA Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespCDNA;
                    if (AutoFill)
                        txnRespCDNA = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "CDNA", "Get CDNA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);
                    else
                        txnRespCDNA = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "CDNA", "Get CDNA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    try { LogAPICallingLog(txnRespCDNA, "CDNA"); } catch { };
                    if (txnRespCDNA.IsSuccess && txnRespCDNA.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nCDNA :" + txnRespCDNA.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "CDNA, ";
                    }
                    else if (txnRespCDNA.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractCDNAFromJSon(txnRespCDNA.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "CDNA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "CDNA, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespCDNA.TxnOutcome))
                    {
                        if (txnRespCDNA.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === CDNA End === */

                // ISD and ISDA are requested with one call each, with no AutoFill branch and an
                // empty action value.
                if (lstActionList.Contains("ISD"))/* === ISD Start === */
                {
                    ProgressPanel.progressText = "Requesting ISD Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespISD;
                    txnRespISD = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "ISD", "Get ISD Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    try { LogAPICallingLog(txnRespISD, "ISD"); } catch { };
                    if (txnRespISD.IsSuccess && txnRespISD.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nISD :" + txnRespISD.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "ISD, ";
                    }
                    else if (txnRespISD.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractISDFromJSon(txnRespISD.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "ISD, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "ISD, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespISD.TxnOutcome))
                    {
                        if (txnRespISD.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === ISD End === */

                // Same pattern as ISD for the amended ISD schedule.
                if (lstActionList.Contains("ISDA"))/* === ISDA Start === */
                {
                    ProgressPanel.progressText = "Requesting ISDA Data...";

                    TxnRespWithObj<JsonModels.Gstr6Json> txnRespISDA;
                    txnRespISDA = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "ISDA", "Get ISDA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson);

                    try { LogAPICallingLog(txnRespISDA, "ISDA"); } catch { };
                    if (txnRespISDA.IsSuccess && txnRespISDA.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nISDA :" + txnRespISDA.TxnOutcome;
                        SuccessSchedule = SuccessSchedule + "ISDA, ";
                    }
                    else if (txnRespISDA.IsSuccess)
                    {
                        blnSuccess = true;
                        GSTR6Tools.ExtractISDAFromJSon(txnRespISDA.RespObj, dsGetGstr6);
                        SuccessSchedule = SuccessSchedule + "ISDA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = allTxnResp.TxnOutcome + "ISDA, ";
                    }
                    if (!string.IsNullOrEmpty(txnRespISDA.TxnOutcome))
                    {
                        if (txnRespISDA.TxnOutcome.Contains("TaxPayers Token Expired"))
                        {
                            return allTxnResp;
                        }
                    }
                }/* === ISDA End === */

                //-- ITC Points --
                ProgressPanel.progressText = "Requesting  Data...";

                // The ITC details are requested on every run, whatever lstActionList holds.
                TxnRespWithObj<JsonModels.Gstr6Json> txnRespITC;
                // Passes the first two characters of the GSTIN, which in the GSTIN format are the
                // state code. A GSTIN shorter than two characters throws here, and the catch below
                // turns that into a failed result.
                txnRespITC = await GSTR6API.GetGstr6DataScheduleAsync(ApiSession, "ITC", "get ITC details", GSTIN, ReturnPeriod, "", "", GSTIN.Substring(0, 2), LogUploadDownloadJson);

                // An ITC failure is neither added to the failure list nor counted in blnSuccess,
                // so it does not change the reported outcome.
                if (txnRespITC.IsSuccess)
                {
                    GSTR6Tools.ExtractITCFromJson(txnRespITC.RespObj, dsGetGstr6);
                }

                // The merged object is attached even when some schedules failed, so callers get
                // whatever data was extracted.
                allTxnResp.RespObj = dsGetGstr6;
                if (allTxnResp.IsSuccess)
                {
                    allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                }
                else
                {
                    // When IsSuccess is false at this point, at least one failure was appended, so
                    // the string ends with ", " and is at least that long.
                    string TxnOutcome = allTxnResp.TxnOutcome;
                    // Drops the trailing ", ". For example, "B2BA, CDN, " becomes "B2BA, CDN".
                    TxnOutcome = TxnOutcome.Substring(0, TxnOutcome.Length - 2);
                    // A mixed run is reported as a success. blnSuccess is set only when a name is
                    // added to SuccessSchedule, so trimming two characters from it below is always
                    // possible.
                    if (blnSuccess)
                    {
                        allTxnResp.IsSuccess = true;
                        // For example, if B2B succeeds and CDN fails, the outcome reads "Download
                        // Successful for B2B and Download Failed for Schedules: CDN. Check the
                        // Activity Logs".
                        allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + TxnOutcome + ". Check the Activity Logs";
                    }
                    else
                    {
                        // If no schedule succeeded, IsSuccess stays false.
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + TxnOutcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged. The partial result is still returned, marked as
                // unsuccessful with the exception message.
                Logger.DBError(ex, ProgressPanel);
                // The exception message replaces any failure list that was built up before it.
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }
            return allTxnResp;

        }


        /// <summary>
        /// Builds one APICallingLog entry from a schedule response and adds it to DsAPICallingLog.
        /// The return period comes from the control's FilingPeriod, not from the response.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<JsonModels.Gstr6Json> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog crtAPILog = new APICallingLog();
                // Stores true as 1 and false as 0.
                crtAPILog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                crtAPILog.RetPeriod = FilingPeriod;
                crtAPILog.ScheduleName = ScheduleName;
                crtAPILog.ErrorCode = txnResp.ErrorCode;
                // Stores the status code in its 16-bit numeric form as text.
                crtAPILog.RestResponseStatusCode = (Convert.ToInt16(txnResp.RestResponseStatusCode)).ToString();
                crtAPILog.Response = txnResp.TxnOutcome;

                // The category is chosen from the error code. Codes containing "GSP" or "GEN5", or
                // exactly "504", are treated as portal or gateway errors that are worth retrying.
                // Any other non-empty code is "Other-Error". A failure with an empty code gets no
                // category or action.
                if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                {

                    if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                    {
                        crtAPILog.ResponseCategory = "GSP-GSTN-Error";
                        crtAPILog.ActionRequired = $"Try to download Schedule {ScheduleName} again or try after some time.";
                    }
                    else
                    {
                        crtAPILog.ResponseCategory = "Other-Error";
                        crtAPILog.ActionRequired = "For No record found make sure you have record to upload otherwise ignore. For other error check it.";
                    }
                }
                // Runs after the error test, so a successful response is always logged as
                // "Success", even when it also carries an error code.
                if (txnResp.IsSuccess)
                {
                    crtAPILog.ResponseCategory = "Success";
                    crtAPILog.ActionRequired = "No Action Required";
                }
                // The try/catch around this whole method means a failure to build or add the entry
                // is dropped without a trace.
                DsAPICallingLog.Add(crtAPILog);
            }
            catch
            {
            };
        }


        //---- FILE GSTR6 BY DSC ...........


        private async void btnFileGSTR6_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The guards run in this order: an EVC OTP when signing by EVC, the authorised
                // person's PAN in SignID, a return that is not yet filed, and then user
                // confirmation. Each failed guard shows a message and returns before any API call.
                if (SignType == "EVC" && string.IsNullOrEmpty(EVCOTP))
                {
                    MessageBox.Show("EVC OTP Not provided. Please click on Get EVC OTP and enter EVC OTP and then click on File Return");
                    return;
                }
                if (string.IsNullOrEmpty(SignID))
                {
                    MessageBox.Show("PAN of Authorize Person Not given. Please provide the PAN and then try");
                    return;
                }
                // The null-conditional with "== true" treats a null ReturnStatus as not filed.
                if (ReturnStatus?.Contains("Return Filed") == true)
                {
                    MessageBox.Show("You can not File Return as it is already Filed for the selected period.");
                    return;
                }
                 if (MessageBox.Show("It is recommended to check the downloaded summary before Filing the Return using DSC. Do you want to File Return?", "File Return with DSC", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // InProgress is also set back to false after the try/catch, so it is cleared
                    // even when filing throws.
                    InProgress = true;
                    ProgressPanel.progressText = "Compiling Data...";

                    TxnRespWithRefAck txnResp =  await FileGSTR6SummaryWithPayloadAsync(GstSession, FilingPeriod);

                    // Subscribers are notified with the raw filing result whether or not filing
                    // succeeded.
                    FileGstr6DataCompleted?.Invoke(this, txnResp);

                    ReturnAckNo = txnResp.RefOrAckNo;

                    // The status switches to filed only when the portal returned an
                    // acknowledgement number. A failed filing leaves ReturnStatus as it was, so
                    // the user can try again.
                    if(!string.IsNullOrEmpty(ReturnAckNo))
                    {
                        ReturnStatus = "Return Filed (Read Only)";
                    }

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;


                    InProgress = false;
                }
            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }


        /// <summary>
        /// Filing takes two steps. First the summary payload is fetched from the portal, and then
        /// that exact payload is sent with the signing details. The summary is requested for the
        /// control's FilingPeriod, while the filing call uses the ReturnPeriod argument.
        /// </summary>
        public async Task<TxnRespWithRefAck> FileGSTR6SummaryWithPayloadAsync(APISession ApiSession, string ReturnPeriod)
        {
            string Payload = "";

            ProgressPanel.progressText = "Converting Response....";

            TxnRespWithPayload TxnPayloadFromSummary = await GSTR6API.GetGstr6SummaryPayloadAsync(ApiSession, GSTIN, FilingPeriod, LogUploadDownloadJson);

            // Filing is attempted only when the summary call succeeded and returned a non-empty
            // payload.
            if (TxnPayloadFromSummary.IsSuccess && !string.IsNullOrEmpty(TxnPayloadFromSummary.ResponsePayload))
            {
                Payload = TxnPayloadFromSummary.ResponsePayload;
                ProgressPanel.progressText = "Communicating with server...";

                //then File GSTR6 with Payload
                TxnRespWithRefAck txnResp = await GSTR6API.FileGstr6WithPayloadAsync(ApiSession, ReturnPeriod, Payload, SignType, SignID, LogUploadDownloadJson, EVCOTP);
                return txnResp;
            }

            // With no payload to file, the summary call's status and outcome are passed back with
            // an empty acknowledgement number. The caller therefore leaves ReturnStatus unchanged,
            // even if the summary call itself reported success.
            return new TxnRespWithRefAck { IsSuccess = TxnPayloadFromSummary.IsSuccess, RefOrAckNo = "", TxnOutcome = TxnPayloadFromSummary.TxnOutcome };
        }


        /// <summary>
        /// Downloads the return summary, replaces the stored summary record in the database, and
        /// moves the selected tab index to 11 when the data arrives.
        /// </summary>
        private async void btnDownloadData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to download summary data?", "Download Summary", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    InProgress = true;
                    ProgressPanel.progressText = "Downloading Data...";

                    var txnResp = await GetGSTR6FileSummaryAsync(GstSession, GSTIN, FilingPeriod);
                    DownloadDataCompleted?.Invoke(this, txnResp);

                    // A failed download returns a null RespObj, so nothing in the database changes
                    // and only the outcome text is shown.
                    if (txnResp.RespObj != null)
                    {

                        if (txnResp.RespObj.Gstr6Summaries != null)
                        {
                            // The old summary row, if one is loaded, is only marked for removal
                            // here. The delete and the insert of the new object both happen in the
                            // single save below.
                            if (DataSourceReturn != null)
                            {
                                DatabaseContext.dbGstr6Return.Remove(DataSourceReturn);
                            }
                            DataSourceReturn = txnResp.RespObj;
                            // Marking the new object as Added makes the save below insert it as a
                            // new row, rather than treat it as an existing entity.
                            DatabaseContext.Entry(DataSourceReturn).State = EntityState.Added;
                            await DatabaseContext.SaveChangesAsync();

                            // The tab index changes only after the save completes, so an exception
                            // in the save leaves the current tab in place.
                            selectedTabIndex = 11;
                        }
                    }

                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            InProgress = false;
        }

        /// <summary>
        /// Extraction runs only on success. On failure, the result reports the failure with no
        /// object, along with the portal's outcome text.
        /// </summary>
        private async Task<TxnRespWithObj<Gstr6Return>> GetGSTR6FileSummaryAsync(APISession APISession, string GSTIN, string ReturnPeriod)
        {
            // The session and period used for the request come from the control's GstSession and
            // FilingPeriod. The GSTIN parameter hides the control's own GSTIN.
            TxnRespWithObj<Gstr6Return> allTxnResp = new TxnRespWithObj<Gstr6Return> { IsSuccess = true, TxnOutcome = "" };
            Gstr6Return ds = new Gstr6Return();
            ds.FilingPeriod = FilingPeriod;
            ds.ClientId = TaxPayerID;
            ProgressPanel.progressText = "Converting Response....";

            TxnRespWithObj<JsonModels.GSTR6ReturnJson> txnResp = await GSTR6API.GetGstr6SummaryAsync(GstSession, GSTIN, FilingPeriod, LogUploadDownloadJson);

            if (txnResp.IsSuccess)
            {
                GSTR6ReturnTools.ExtractSummaryFromJSon(txnResp.RespObj, ds);
            }

            allTxnResp.IsSuccess = txnResp.IsSuccess;
            allTxnResp.RespObj = txnResp.IsSuccess ? ds : null;
            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
            return allTxnResp;
        }


        /// <summary>
        /// Submits the return after checking, in this order, that every status request has been
        /// checked, that a summary with at least one row is loaded, that the return is not already
        /// filed or submitted, and that the user confirms.
        /// </summary>
        private async void btnSubmitGSTR6_Click(object sender, RoutedEventArgs e)
        {

            try
            {

                // Any status row whose CheckedFlag is not 1 blocks submission. A null
                // DataSourceReturnStatus lets this check pass.
                if (DataSourceReturnStatus?.Where(x => x.CheckedFlag != 1).Count() > 0)
                {
                    MessageBox.Show("Checking Return Status is pending for some of the uploaded request first check all pending status and then submitt.");
                    return;
                }

                if (DataSourceReturn == null)
                {
                    MessageBox.Show("First Download Summary and Check it and then Submitt the Return.", "GSTR-6 Submitt", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                // A loaded return object with a null or empty Gstr6Summaries collection is refused
                // in the same way as a missing one.
                if ((DataSourceReturn?.Gstr6Summaries?.Count ?? 0) == 0)
                {
                    MessageBox.Show("First Download Summary and Check it and then Submitt the Return.");
                    return;
                }

                if (ReturnStatus?.Contains("Return Filed") == true || ReturnStatus?.Contains("Submitted") == true)
                {
                    MessageBox.Show("You can not Submitt the Return because your Return Status is " + ReturnStatus ?? "");
                    return;
                }

                if (MessageBox.Show("Do you want to submitt return? once submitted, no modification will be allowed.", "Submitt Return", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    ProgressPanel.apiLastAction = "";
                    InProgress = true;
                    TxnRespWithTransAndRefID txnResp = await SubmitGSTR6Async(GstSession, FilingPeriod);
                    ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    // Nothing below runs on failure. The outcome text is shown, and ReturnStatus
                    // and the stored records are left unchanged.
                    if (txnResp.IsSuccess)
                    {
                        SubmitGSTR6Completed?.Invoke(this, txnResp);

                        // Setting this status makes the file-return guard and this handler's own
                        // guard refuse further submits, because the text contains "Submitted".
                        ReturnStatus = "Submitted (Read Only)";

                        ReturnStatusModel rsResult = new ReturnStatusModel();
                        rsResult.ClientId = TaxPayerID;
                        rsResult.GSTIN = GSTIN;
                        rsResult.TransID = txnResp.TransactionID;
                        rsResult.FilingPeriod = FilingPeriod;
                        rsResult.RefID = txnResp.ReferenceID;

                        // This assignment replaces the value taken from the response above, so the
                        // stored TransID is the session's TxnID.
                        rsResult.TransID = GstSession.TxnID;

                        // The new row has no CheckedFlag set here. Unless that default is 1, a
                        // later submit is blocked until its status has been checked.
                        DataSourceReturnStatus?.Add(rsResult);


                        selectedTabIndex = 1;


                        // The status rows are saved before the GSTR-6 data, and each save is
                        // wrapped by its own begin and completed events.
                        SaveReturnStatusDataBegin?.Invoke(this, null);
                        await SaveReturnStatusData();
                        SaveReturnStatusDataCompleted?.Invoke(this, null);


                        SaveDataBegin?.Invoke(sender, e);
                        await SaveGSTR6Data();
                        SaveDataCompleted?.Invoke(sender, e);

                        ProgressPanel.apiLastAction = txnResp.TxnOutcome;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.APIError(ex, ProgressPanel);
            }
            InProgress = false;
        }


        /// <summary>
        /// Sends the proceed-to-file request for GSTR-6. It is virtual, so a derived control can
        /// replace how submission happens.
        /// </summary>
        public virtual async Task<TxnRespWithTransAndRefID> SubmitGSTR6Async(APISession ApiSesssion, string ReturnPeriod)
        {


            SubmitGSTR SummarySubmittReturn = new SubmitGSTR();
            SummarySubmittReturn.gstin = GSTIN;
            // The period in the request body comes from DataSource, while the API call below is
            // given the control's FilingPeriod. The session and period parameters are not read.
            SummarySubmittReturn.ret_period = DataSource.FilingPeriod;


            ProgressPanel.progressText = "Communicating with server...";
            TxnRespWithTransAndRefID txnResp = await SharedAPI.ProceedToFileGSTRAsync<SubmitGSTR>(GstSession, "GSTR6", FilingPeriod, SummarySubmittReturn, LogUploadDownloadJson);
            return txnResp;
        }

        private void Schedule_RowValidated(object sender, Syncfusion.UI.Xaml.Grid.RowValidatedEventArgs e)
        {
            // Any validated edit in a schedule grid marks the form as changed.
            IsFormDataChanged = true;
        }

        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only a switch to the first tab reloads the summary. The call counter is
                // increased first, and an unchecked or missing checkbox means rejected and pending
                // rows are left out.
                if (((TabControl)sender).SelectedIndex == 0)
                {
                    // Because SelectionChanged is a routed event, a selection change in a nested
                    // list or combo box inside the tab also reaches this handler. While tab 0 is
                    // selected, that reloads the summary again.
                    SummaryLoadCallNo++;
                    LoadSummary(chkIncludeRejectPending?.IsChecked ?? false);
                }
            }
            catch
            {
            }
        }

    }

}
