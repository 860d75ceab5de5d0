/*
 * Downloads IMS supplier data for one GSTIN and return period, schedule by schedule, and merges it
 * into one IMSSUPModel returned inside a TxnRespWithObj. GetIMSFullDataAsync requests each
 * selected schedule through IMSAPI and logs each response with LogAPICallingLog into
 * DsAPICallingLog. It then either extracts the returned JSON into the shared model or, when the
 * portal answers with a token, notes the token and in the corporate version stores a token record.
 * A user cancellation or an expired taxpayer token stops the sequence early. The other handlers
 * mark the form as changed after a grid row validates and reload the summary when the first tab is
 * selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data.Entity;
using System.Threading.Tasks;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.API;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for IMSSupplierDashboard.xaml
    /// </summary>
    public partial class IMSSupplierDashboard : ApiUCBase
    {
        /// <summary>
        /// Schedules are handled in the fixed order B2B, B2BA, CDNR, CDNRA, ECOM, ECOMA, whatever
        /// their order in lstActionList; only those names are acted on, and a name listed twice is
        /// still requested once. Any exception, including one from a null TxnOutcome reaching
        /// ToUpper or Trim, lands in the outer catch and yields a failed result.
        /// </summary>
        public async Task<TxnRespWithObj<IMSSUPModel>> GetIMSFullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, List<string> lstActionList)
        {
            // IsSuccess starts true and is only cleared by a failed or cancelled schedule;
            // TxnOutcome starts empty and gathers one "NAME (outcome), " fragment per failed or
            // tokenised schedule.
            var allTxnResp = new TxnRespWithObj<IMSSUPModel> { IsSuccess = true, TxnOutcome = "" };
            // Becomes true once any schedule succeeds, either with data or with a token; it
            // decides between the partial-success and total-failure messages at the end.
            bool blnSuccess = false;
            try
            {
                TxnRespWithObj<IMSSupplierViewJson> txnResp;
                // Collects each token outcome on its own line.
                string TokenOutcomes = "";
                // Holds names of schedules that succeeded, each followed by ", ", e.g. "B2B, CDNR,
                // "; the trailing two characters are cut off when the final message is built.
                string SuccessSchedule = "";
                // One model is shared by every schedule: each extractor adds its rows into IMSSup,
                // which becomes RespObj only after all schedules have run.
                var IMSSup = new IMSSUPModel();
                IMSSup.FilingPeriod = ReturnPeriod;
                IMSSup.GSTIN = GSTIN;
                IMSSup.ClientId = TaxPayerID;
                IMSSup.FormName = ReturnForm;

                // Every schedule block below has the same shape: request, log, then branch on a
                // token reply, a cancellation, plain success or failure, then the expired-token
                // check.
                if (lstActionList.Contains("B2B"))
                {
                    // Progress text is set before the awaited call so the panel shows which
                    // schedule is in flight.
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "B2B", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        // Logging is wrapped in its own empty catch so a logging failure cannot
                        // stop the download.
                        LogAPICallingLog(txnResp, "B2B");
                    }
                    catch { }
                    // A successful reply whose outcome mentions "TOKEN" in any case carries no
                    // invoice data yet; it is counted as a success and its token number goes into
                    // the outcome text.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2B :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B, ";
                        allTxnResp.TxnOutcome += $"B2B ({ txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                        // Only the corporate version keeps a token record, created on demand in
                        // DataSourceTokenDetails.
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();

                            // The record uses the FilingPeriod field, not the ReturnPeriod
                            // argument, and stamps TokenDate with the local time.
                            var objDownloadTokenDetailBeforeContinue = new DownloadTokenDetailModel()
                            {
                                ClientId = TaxPayerID,
                                EstimatedTime = txnResp.EstimatedTime,
                                FilingPeriod = FilingPeriod,
                                FormName = "IMS" + ReturnForm,
                                GSTIN = GSTIN,
                                TokenDate = DateTime.Now,
                                TokenNo = txnResp.TokenNumber
                            };
                            DataSourceTokenDetails.Add(objDownloadTokenDetailBeforeContinue);
                            // The save is awaited before the next schedule is requested, so each
                            // token record is written as soon as it is received.
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        // A cancelled download replaces the whole outcome with the cancel text and
                        // returns at once; IMSSup is not attached to the result and later
                        // schedules are skipped.
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            // The extractor is picked by ReturnForm; for any form other than GSTR1
                            // or GSTR1A the schedule still counts as a success but adds nothing to
                            // IMSSup.
                            if (txnResp.RespObj != null)
                            {
                                if (ReturnForm == "GSTR1")
                                    IMSTool.ExtractSupGstr1B2BFromJson(txnResp.RespObj, IMSSup);
                                else if (ReturnForm == "GSTR1A")
                                    IMSTool.ExtractSupGstr1AB2BFromJson(txnResp.RespObj, IMSSup);
                            }

                            SuccessSchedule += "B2B, ";
                        }
                        else
                        {
                            // One failed schedule clears IsSuccess but does not stop the loop; its
                            // text is appended so the final message can list every failure.
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"B2B ({txnResp.TxnOutcome}), ";
                        }
                    }

                    // An expired taxpayer token ends the whole run after this schedule; the result
                    // returns with the outcome text gathered so far and without RespObj being set
                    // to IMSSup.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                if (lstActionList.Contains("B2BA"))
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "B2BA", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "B2BA");
                    }
                    catch { }
                    // For B2BA a token reply is only noted in TokenOutcomes and SuccessSchedule;
                    // no TokenNo text is added to the outcome and no token record is stored.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\nB2BA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            if (txnResp.RespObj != null)
                            {
                                if (ReturnForm == "GSTR1")
                                    IMSTool.ExtractSupGstr1B2BAFromJson(txnResp.RespObj, IMSSup);
                                else if (ReturnForm == "GSTR1A")
                                    IMSTool.ExtractSupGstr1AB2BAFromJson(txnResp.RespObj, IMSSup);
                            }

                            SuccessSchedule += "B2BA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"B2BA ({txnResp.TxnOutcome}), ";
                        }
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                if (lstActionList.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Requesting CDNR Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "CDNR", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "CDNR");
                    }
                    catch { }
                    // CDNR checks the same cases in a different order from B2B: the cancellation
                    // test runs only when IsSuccess is false.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";
                        TokenOutcomes += "\nCDNR :" + txnResp.TxnOutcome;
                        allTxnResp.TxnOutcome += $"CDNR ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();

                            var objDownloadTokenDetailBeforeContinue = new DownloadTokenDetailModel()
                            {
                                ClientId = TaxPayerID,
                                EstimatedTime = txnResp.EstimatedTime,
                                FilingPeriod = FilingPeriod,
                                FormName = "IMS" + ReturnForm,
                                GSTIN = GSTIN,
                                TokenDate = DateTime.Now,
                                TokenNo = txnResp.TokenNumber
                            };
                            DataSourceTokenDetails.Add(objDownloadTokenDetailBeforeContinue);
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";

                        if (txnResp.RespObj != null)
                        {
                            if (ReturnForm == "GSTR1")
                                IMSTool.ExtractSupGstr1CDNRFromJson(txnResp.RespObj, IMSSup);
                            else if (ReturnForm == "GSTR1A")
                                IMSTool.ExtractSupGstr1ACDNRFromJson(txnResp.RespObj, IMSSup);
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += $"CDNR ({txnResp.TxnOutcome}), ";
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                if (lstActionList.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Requesting CDNRA Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "CDNRA", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "CDNRA");
                    }
                    catch { }
                    // As with B2BA, a CDNRA token reply is noted only locally, with no outcome
                    // text and no token record.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNRA, ";
                        TokenOutcomes += "\nCDNRA :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNRA, ";

                        if (txnResp.RespObj != null)
                        {
                            if (ReturnForm == "GSTR1")
                                IMSTool.ExtractSupGstr1CDNRAFromJson(txnResp.RespObj, IMSSup);
                            else if (ReturnForm == "GSTR1A")
                                IMSTool.ExtractSupGstr1ACDNRAFromJson(txnResp.RespObj, IMSSup);
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += $"CDNRA ({txnResp.TxnOutcome}), ";
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                if (lstActionList.Contains("ECOM"))
                {
                    ProgressPanel.progressText = "Requesting ECOM Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "ECOM", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "ECOM");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        // The ECOM and ECOMA token lines carry a leading space after the newline,
                        // unlike the other schedules.
                        TokenOutcomes += "\n ECOM :" + txnResp.TxnOutcome;
                        SuccessSchedule += "ECOM, ";
                        allTxnResp.TxnOutcome += $"ECOM ({ txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();

                            var objDownloadTokenDetailBeforeContinue = new DownloadTokenDetailModel()
                            {
                                ClientId = TaxPayerID,
                                EstimatedTime = txnResp.EstimatedTime,
                                FilingPeriod = FilingPeriod,
                                FormName = "IMS" + ReturnForm,
                                GSTIN = GSTIN,
                                TokenDate = DateTime.Now,
                                TokenNo = txnResp.TokenNumber
                            };
                            DataSourceTokenDetails.Add(objDownloadTokenDetailBeforeContinue);
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            if (txnResp.RespObj != null)
                            {
                                // One ECOM response feeds two extractors, B2B and URP2B, both
                                // writing into the same IMSSup.
                                if (ReturnForm == "GSTR1")
                                {
                                    IMSTool.ExtractSupGstr1EcomB2BFromJson(txnResp.RespObj, IMSSup);
                                    IMSTool.ExtractSupGstr1EcomURP2BFromJson(txnResp.RespObj, IMSSup);
                                }
                                else if (ReturnForm == "GSTR1A")
                                {
                                    IMSTool.ExtractSupGstr1AEcomB2BFromJson(txnResp.RespObj, IMSSup);
                                    IMSTool.ExtractSupGstr1AEcomURP2BFromJson(txnResp.RespObj, IMSSup);
                                }
                            }

                            SuccessSchedule += "ECOM, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"ECOM ({txnResp.TxnOutcome}), ";
                        }
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                if (lstActionList.Contains("ECOMA"))
                {
                    ProgressPanel.progressText = "Requesting ECOMA Data...";
                    txnResp = await IMSAPI.GetIMSSupplierInvoicesAsync(ApiSession, GSTIN, ReturnPeriod, "ECOMA", ReturnForm, LogUploadDownloadJson);
                    try
                    {
                        LogAPICallingLog(txnResp, "ECOMA");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes += "\n ECOMA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "ECOMA, ";
                        allTxnResp.TxnOutcome += $"ECOMA ({ txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();

                            var objDownloadTokenDetailBeforeContinue = new DownloadTokenDetailModel()
                            {
                                ClientId = TaxPayerID,
                                EstimatedTime = txnResp.EstimatedTime,
                                FilingPeriod = FilingPeriod,
                                FormName = "IMS" + ReturnForm,
                                GSTIN = GSTIN,
                                TokenDate = DateTime.Now,
                                TokenNo = txnResp.TokenNumber
                            };
                            DataSourceTokenDetails.Add(objDownloadTokenDetailBeforeContinue);
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) // if user cancelled the download the break loop
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            if (txnResp.RespObj != null)
                            {
                                if (ReturnForm == "GSTR1")
                                {
                                    // ECOMA likewise runs both amendment extractors on one
                                    // response.
                                    IMSTool.ExtractSupGstr1EcomaB2BAFromJson(txnResp.RespObj, IMSSup);
                                    IMSTool.ExtractSupGstr1EcomaURP2BAFromJson(txnResp.RespObj, IMSSup);
                                }
                                else if (ReturnForm == "GSTR1A")
                                {
                                    IMSTool.ExtractSupGstr1AEcomaB2BAFromJson(txnResp.RespObj, IMSSup);
                                    IMSTool.ExtractSupGstr1AEcomaURP2BAFromJson(txnResp.RespObj, IMSSup);
                                }
                            }

                            SuccessSchedule += "ECOMA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"ECOMA ({txnResp.TxnOutcome}), ";
                        }
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                // RespObj is attached only when every selected schedule has run without
                // cancellation or token expiry.
                allTxnResp.RespObj = IMSSup;

                // When Month equals "00" the summary messages below are not built and the
                // accumulated outcome text is returned as it stands.
                if (Month != "00")
                {
                    // On full success the message overwrites all accumulated text, including any
                    // TokenNo fragments from token replies.
                    if (allTxnResp.IsSuccess)
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    else
                    {
                        // This text holds every fragment appended so far, failed schedules and
                        // token lines alike, and always ends with ", " because IsSuccess is only
                        // cleared on a path that appends one; cutting two characters removes that
                        // separator.
                        var lstActionMessage = allTxnResp.TxnOutcome;
                        lstActionMessage = lstActionMessage.Substring(0, lstActionMessage.Length - 2);
                        // When at least one schedule succeeded, the overall result is reported as
                        // successful with a mixed message. Example: B2B returns data, CDNR fails
                        // with "X", so SuccessSchedule is "B2B, " and the outcome is "CDNR (X), ".
                        // The message becomes "Download Successful for B2B and Download Failed for
                        // Schedules: CDNR (X). Check the Activity Logs".
                        if (blnSuccess)
                        {
                            allTxnResp.IsSuccess = true;

                            if (SuccessSchedule.Length > 0)
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + lstActionMessage + ". Check the Activity Logs";
                        }
                        else
                            allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + lstActionMessage;
                    }
                }
                else
                {
                    if (Month == "03")
                        allTxnResp.TxnOutcome = "Download All Data Successful.";
                }
            }
            catch (Exception exGetImsTInv)
            {
                // On an exception the result is returned in whatever state it had reached,
                // marked as unsuccessful with the exception message.
                Logger.DBError(exGetImsTInv, ProgressPanel);
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = exGetImsTInv.Message;
            }

            return allTxnResp;
        }
        /// <summary>
        /// Builds one APICallingLog row for a schedule response and adds it to DsAPICallingLog; any
        /// exception inside is swallowed, so a bad response cannot stop logging or the download.
        /// </summary>
        private void LogAPICallingLog(TxnRespWithObj<IMSSupplierViewJson> txnResp, string ScheduleName)
        {
            try
            {
                APICallingLog objAPICallingLog = new APICallingLog();
                {
                    // Convert.ToByte on a bool stores 1 for success and 0 for failure.
                    objAPICallingLog.IsSuccess = Convert.ToByte(txnResp.IsSuccess);
                    // RetPeriod comes from the FilingPeriod field, not from the return period
                    // passed to the download.
                    objAPICallingLog.RetPeriod = FilingPeriod;
                    objAPICallingLog.ScheduleName = ScheduleName;
                    objAPICallingLog.ErrorCode = txnResp.ErrorCode;
                    // The status code is stored as its numeric text, so a code of 200 is saved as
                    // "200".
                    objAPICallingLog.RestResponseStatusCode = Convert.ToInt16(txnResp.RestResponseStatusCode).ToString();
                    objAPICallingLog.Response = txnResp.TxnOutcome;
                    // Error codes are sorted only when present; a failed response with an empty
                    // ErrorCode leaves ResponseCategory and ActionRequired unset.
                    if (!string.IsNullOrEmpty(txnResp.ErrorCode))
                    {
                        // Codes containing "GSP" or "GEN5", or exactly "504", are treated as
                        // portal-side errors and the user is told to retry later.
                        if (txnResp.ErrorCode.Contains("GSP") || txnResp.ErrorCode.Contains("GEN5") || txnResp.ErrorCode == "504")
                        {
                            objAPICallingLog.ResponseCategory = "GSP-GSTN-Error";
                            objAPICallingLog.ActionRequired = $"Try to download Schedule {ScheduleName} again or try after some time.";
                        }
                        else
                        {
                            objAPICallingLog.ResponseCategory = "Other-Error";
                            objAPICallingLog.ActionRequired = "For No record found make sure you have record to upload otherwise ignore. For other error check it.";
                        }
                    }

                    // A successful response always ends up as "Success", overriding any category
                    // set from an error code above.
                    if (txnResp.IsSuccess == true)
                    {
                        objAPICallingLog.ResponseCategory = "Success";
                        objAPICallingLog.ActionRequired = "No Action Required";
                    }

                    DsAPICallingLog.Add(objAPICallingLog);
                }
            }
            catch { }
        }

        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            // Any validated row edit in a schedule grid marks the form as changed.
            IsFormDataChanged = true;
        }
        private void MainTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var TabSender = ((System.Windows.Controls.TabControl)sender);
                // Only the first tab triggers work; selecting any other tab just records its
                // index.
                switch (TabSender.SelectedIndex)
                {
                    case 0:
                        {
                            // The counter is raised before each summary load, so every call to
                            // LoadSummary sees a new number.
                            SummaryLoadCallNo++;
                            LoadSummary();
                            break;
                        }
                }

                // Stored after the switch, so while the switch runs PreviousSelectedTabIndex still
                // holds the tab being left.
                PreviousSelectedTabIndex = TabSender.SelectedIndex;
            }
            catch (Exception exMainTab_SelectionChanged)
            { Logger.Error(exMainTab_SelectionChanged); }
        }
    }
}
