/*
 * Downloads a GSTR1A return from the portal one section at a time and merges the returned records
 * into a single Gstr1 for one taxpayer and period. GetGstr1FullDataAsync walks a fixed sequence of
 * section keys. For each key found in lstActionList it sets the progress text, awaits
 * GSTR1AAPI.GetGstr1ADataScheduleAsync and writes a call log. It then either notes a token, stops
 * on a cancellation or an expired taxpayer token, passes the response to a GSTR1ATools extractor,
 * or records a failure. The sections share the Gstr1 being filled, the combined TxnRespWithObj, a
 * success flag, two strings of section names, and the control's token list and return-status
 * context. Once every section has run, a summary message is built from that shared state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GenerateUDIN;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Data.Extensions;
using Syncfusion.Licensing;
using Syncfusion.Pdf;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using EvviTo.JsonModels;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Requests each section of the GSTR1A return named in lstActionList, in a fixed order, for
        /// one GSTIN and period, and merges the returned records into one Gstr1. RespObj is set
        /// only when every requested section runs to the end. An early return for a cancellation or
        /// an expired token, or a caught exception, leaves RespObj unset. Section codes are matched
        /// exactly and case-sensitively, so "b2b" requests nothing.
        /// </summary>
        public async System.Threading.Tasks.Task<TxnRespWithObj<Gstr1>> GetGstr1FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod,
           string ActionRequired, List<string> lstActionList)
        {
            // Starts as success with empty text. Each failing section sets IsSuccess false and
            // appends "CODE (message), ", and token sections may append "CODE (outcome) TokenNo=n,
            // ". The summary at the end relies on the trailing ", " format.
            TxnRespWithObj<Gstr1> allTxnResp = new TxnRespWithObj<Gstr1> { IsSuccess = true, TxnOutcome = "" };
            // Set by any section that succeeds, including one answered only with a token. At the
            // end it decides whether a mix of failures and successes is reported as a partial
            // success or as a total failure.
            bool blnSuccess = false;
            // One try covers every request, extractor, token save and the summary. An exception
            // anywhere skips all later sections and goes straight to the catch at the end.
            try
            {
                // Gets one line per section that was answered with a token, for example "\nB2B :"
                // followed by that section's outcome. The summary at the end builds its message
                // from SuccessSchedule and the failure text and does not use this string.
                string TokenOutcomes = "";
                // Names every section that counted as downloaded, token sections included, each
                // followed by ", ". For example, after B2B and NIL it holds "B2B, NIL, ". The
                // summary cuts off the last two characters.
                string SuccessSchedule = "";

                // Every extractor below adds its records into this single object, so the order of
                // sections does not change which records end up in it.
                Gstr1 dsGetGstr1 = new Gstr1();
                // The filing period and GSTIN come from the arguments and are set before any
                // request. The returned object carries them even when no section adds a record.
                dsGetGstr1.FilingPeriod = ReturnPeriod;
                dsGetGstr1.GSTIN = GSTIN;
                // The form name is fixed as "GSTR1A" whatever sections are requested.
                dsGetGstr1.FormName = "GSTR1A";
                // ViewMode is copied from the control at the start of the run. A later change on
                // the control does not reach this object.
                dsGetGstr1.ViewMode = ViewMode;

                // The client is taken from the control's TaxPayerID, not from the GSTIN argument.
                dsGetGstr1.ClientId = TaxPayerID;

                #region "Get Data of B2B sections"

                // List<string>.Contains compares with ordinal equality. A key appearing twice in
                // lstActionList still causes only one request, because each key is tested exactly
                // once.
                if (lstActionList.Contains("B2B") == true)
                {
                    // The text is set before the await, so the panel shows which section is in
                    // flight while its request runs.
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    // ActionRequired is forwarded only for B2B, B2BA, CDNR and CDNRA. Every other
                    // section sends an empty value.
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2B", "Get B2B Invoices", GSTIN,
                                                          ReturnPeriod, ActionRequired, "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    // A failure while writing the call log is swallowed so that logging never
                    // stops the section download.
                    try
                    {
                        // The log entry is tagged with the list key "B2B", not with the request
                        // code "R1AB2B" sent above.
                        this.LogAPICallingLog(txnResp, "B2B");
                    }
                    catch { }
                    #endregion

                    // An outcome containing "TOKEN" (any case) means the portal deferred the data
                    // behind a token instead of returning records. Nothing is extracted, but the
                    // section still counts as successful.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // A token response sets the success flag although no records were added. A
                        // run in which every section returned only a token is therefore not
                        // reported as a total failure.
                        blnSuccess = true;

                        // Each token line starts with a newline, so several token sections give
                        // one line each.
                        TokenOutcomes += "\nB2B :" + txnResp.TxnOutcome;
                        // Token sections are listed as downloaded. In a mixed run, B2B shows in
                        // the "Download Successful for" part of the summary even though it added
                        // no records.
                        SuccessSchedule += "B2B, ";
                        // For example, an outcome "Token generated" with TokenNumber 5 appends
                        // "B2B (Token generated) TokenNo=5, ". If every section succeeds, the
                        // fixed success message replaces this text. If another section fails, this
                        // entry is carried into the failed-schedules list of the summary.
                        allTxnResp.TxnOutcome += string.Format("B2B ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                        // Only the corporate edition records the token so the deferred file can be
                        // fetched later. Other editions keep the token only in the outcome text.
                        if (this.IsCorporateVersion == true)
                        {
                            if (this.DataSourceTokenDetails == null)
                            {
                                // The token list is created on first use. Later sections in the
                                // same run add to the same collection.
                                this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                            }
                            // A new record is created for every token response. The collection is
                            // not searched for an earlier record with the same GSTIN or token
                            // number.
                            DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                            tdm.ClientId = this.TaxPayerID;
                            // EstimatedTime and TokenNo are copied from the response unchanged.
                            tdm.EstimatedTime = txnResp.EstimatedTime;
                            // The token takes its filing period from the control's FilingPeriod,
                            // not from the ReturnPeriod argument. It takes its client from
                            // TaxPayerID. A caller passing a different period gets tokens stamped
                            // with the control's period.
                            tdm.FilingPeriod = this.FilingPeriod;
                            tdm.FormName = "GSTR1A";
                            // The GSTIN comes from the argument, while ClientId comes from the
                            // control, so both parts of the record follow the caller's choices
                            // separately.
                            tdm.GSTIN = GSTIN;
                            // TokenDate takes the local clock at the moment the response is
                            // processed, not the time the request was sent.
                            tdm.TokenDate = DateTime.Now;
                            tdm.TokenNo = txnResp.TokenNumber;

                            // Adding to the ObservableCollection raises its CollectionChanged
                            // event, so any view bound to DataSourceTokenDetails shows the new
                            // token at once.
                            this.DataSourceTokenDetails.Add(tdm);
                            // Pending changes on the return-status context are saved right after
                            // each token is added, before the next section is requested. A later
                            // early return or exception therefore does not skip that save.
                            await this.DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // For B2B the token test comes before the cancellation test, and the
                        // success test comes last. A response marked successful whose outcome
                        // starts with "Cancelled" still ends the run here. A null TxnOutcome would
                        // throw at the token test or here, and the outer catch would end the run.
                        allTxnResp.IsSuccess = false;
                        // The outcome is overwritten, not appended to. Failure and token notes
                        // from earlier sections are lost, and only the cancellation text reaches
                        // the caller.
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        // Only responses that are neither token answers nor cancellations reach
                        // this test.
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            // The extractor reads RespObj and adds records to dsGetGstr1. Any
                            // exception it throws leaves this section out of SuccessSchedule and
                            // jumps to the catch.
                            if (txnResp.RespObj != null)
                            {
                                // A successful response can still carry no data object. That
                                // section is then counted as downloaded with no records added.
                                GSTR1ATools.ExtractB2BFromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            // For B2B the section is listed after extraction, so it appears in
                            // SuccessSchedule only when extraction completed.
                            SuccessSchedule += "B2B, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            // For example, an outcome "Invalid request" appends "B2B (Invalid
                            // request), ". The remaining sections still run, and the result stays
                            // failed unless the summary later turns it into a partial success.
                            allTxnResp.TxnOutcome += string.Format("B2B ({0}), ", txnResp.TxnOutcome);
                        }
                    }


                    // An expired taxpayer token ends the run after this section, because every
                    // later request would fail the same way. Only the accumulated failure text is
                    // returned: no summary message is built and RespObj is not set. The test runs
                    // after the success and failure branches, so this section's own failure text
                    // is already appended.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        // The expiry text is matched case-sensitively and only against this
                        // section's outcome, not against the combined text.
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of B2BA sections"

                // B2BA, like B2B, passes ActionRequired through to the request.
                if (lstActionList.Contains("B2BA") == true)
                {
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    // The request code "R1AB2BA" and the description are fixed strings for this
                    // section. The list key used to select the section is "B2BA".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2BA", "Get B2BA Invoices", GSTIN,
                                                           ReturnPeriod, ActionRequired, "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2BA");
                    }
                    catch { }
                    #endregion

                    // B2BA tokens are noted only in TokenOutcomes and SuccessSchedule. No TokenNo
                    // is added to the outcome and no token record is stored, unlike B2B.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // Nothing is appended to the combined outcome here. A B2BA token shows in
                        // the summary only through its name in SuccessSchedule.
                        blnSuccess = true;

                        TokenOutcomes += "\nB2BA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";

                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // B2BA keeps the B2B order of tests: token first, cancellation second,
                        // then success or failure.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;

                            if (txnResp.RespObj != null)
                            {
                                // ExtractB2BAFromJSon reads the B2BA response into the same
                                // dsGetGstr1 that B2B filled, so records of both kinds end up side
                                // by side.
                                GSTR1ATools.ExtractB2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            SuccessSchedule += "B2BA, ";
                        }
                        else
                        {
                            // A B2BA failure sets the combined result to failed even if B2B has
                            // already succeeded. The summary later decides between partial success
                            // and total failure.
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += string.Format("B2BA ({0}), ", txnResp.TxnOutcome);
                        }
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of B2CL sections"

                // B2CL is requested with empty values in place of ActionRequired and in the two
                // following string arguments.
                if (lstActionList.Contains("B2CL") == true)
                {
                    ProgressPanel.progressText = "Requesting B2CL Data...";
                    // The request code is "R1AB2CL". The log and outcome entries use the key
                    // "B2CL".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2CL", "Get B2CL Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CL");
                    }
                    catch { }
                    #endregion

                    // B2CL, B2CLA and every later non-e-commerce section test success before
                    // cancellation. A response marked successful whose outcome starts with
                    // "Cancelled" is kept as a success here, unlike with B2B and B2BA.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;

                        TokenOutcomes += "\nB2CL :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2CL, ";

                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // Here the section is listed before extraction, the reverse of B2B. It
                        // makes no visible difference, because an extractor exception skips the
                        // summary that reads SuccessSchedule.
                        SuccessSchedule += "B2CL, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractB2CLFromJSon runs only for a non-token success with a data
                            // object.
                            GSTR1ATools.ExtractB2CLFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // A cancellation here discards all accumulated outcome text and returns
                        // without attaching dsGetGstr1.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        // Only failures that are not cancellations reach here. Their text is
                        // appended so the other sections can still run.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("B2CL ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        // An expired token stops the run before B2CLA and every later section.
                        // Records already added to dsGetGstr1 are not returned.
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of B2CLA sections"

                // B2CLA follows the B2CL order of tests: token, success, cancellation, then
                // failure.
                if (lstActionList.Contains("B2CLA") == true)
                {
                    ProgressPanel.progressText = "Requesting B2CLA Data...";
                    // The request code is "R1AB2CLA". As with B2CL, no ActionRequired value is
                    // sent.
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2CLA", "Get B2CLA Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CLA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;

                        TokenOutcomes += "\nB2CLA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2CLA, ";

                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "B2CLA, ";
                        if (txnResp.RespObj != null)
                        {
                            // ExtractB2CLAFromJSon adds the amended records to the same Gstr1 as
                            // the earlier sections.
                            GSTR1ATools.ExtractB2CLAFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        // For example, an outcome "No data" appends "B2CLA (No data), " after any
                        // earlier failure entries, keeping the ", " format the summary trims.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("B2CLA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of B2CS sections"

                // B2CS and B2CSA test only success, cancellation and failure, with no separate
                // token handling.
                if (lstActionList.Contains("B2CS") == true)
                {
                    ProgressPanel.progressText = "Requesting B2CS Data...";
                    // The request code is "R1AB2CS", and the progress text, log key and failure
                    // prefix all use "B2CS".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2CS", "Get B2CS Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CS");
                    }
                    catch { }
                    #endregion

                    // B2CS has no token branch. Any successful response, token or not, goes to
                    // extraction only when RespObj is non-null.
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;

                        if (txnResp.RespObj != null)
                        {
                            // ExtractB2CSFromJSon runs for any successful response with a non-null
                            // RespObj, whatever its outcome text says.
                            GSTR1ATools.ExtractB2CSFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                        // B2CS never adds to TokenOutcomes or to the token list, even when its
                        // outcome mentions a token.
                        SuccessSchedule += "B2CS, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // The success test comes first here too, so only a failed response can be
                        // treated as a cancellation.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("B2CS ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of B2CSA sections"

                // B2CSA repeats the B2CS flow with request code "R1AB2CSA" and its own extractor.
                if (lstActionList.Contains("B2CSA") == true)
                {
                    ProgressPanel.progressText = "Requesting B2CSA Data...";
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AB2CSA", "Get B2CSA Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CSA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;

                        if (txnResp.RespObj != null)
                        {
                            // ExtractB2CSAFromJSon adds to dsGetGstr1 only when the successful
                            // response carries a data object.
                            GSTR1ATools.ExtractB2CSAFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                        // B2CSA is listed after extraction, so an extractor exception leaves it
                        // out of SuccessSchedule.
                        SuccessSchedule += "B2CSA, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("B2CSA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of NIL section"

                // The NIL section follows the B2CS pattern: success, cancellation, failure, with
                // no token branch.
                if (lstActionList.Contains("NIL") == true)
                {
                    ProgressPanel.progressText = "Requesting Nil Rated Supplies Data...";
                    // The request code is "R1ANIL". The progress text says "Nil Rated Supplies",
                    // while the log and failure entries use "NIL".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ANIL", "Get Nil Rated Supplies", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "NIL");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // NIL is listed as downloaded before extraction is attempted.
                        SuccessSchedule += "NIL, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractNilFromJSon merges the NIL records into the same object as
                            // the invoice sections.
                            GSTR1ATools.ExtractNilFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("NIL ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of EXP section"

                // EXP uses the same three-way test as NIL. A successful token answer is treated as
                // plain success.
                if (lstActionList.Contains("EXP") == true)
                {
                    ProgressPanel.progressText = "Requesting EXP Data...";
                    // The request code is "R1AEXP" with description "Get EXP".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AEXP", "Get EXP", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "EXP");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "EXP, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractExpFromJSon runs only when the successful response carries a
                            // data object.
                            GSTR1ATools.ExtractExpFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("EXP ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of EXPA section"

                // EXPA mirrors EXP with request code "R1AEXPA" and the ExtractExpaFromJSon
                // extractor.
                if (lstActionList.Contains("EXPA") == true)
                {
                    ProgressPanel.progressText = "Requesting EXPA Data...";
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AEXPA", "Get EXPA", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "EXPA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "EXPA, ";

                        if (txnResp.RespObj != null)
                        {
                            // The amended export records are added to dsGetGstr1 next to any EXP
                            // records already extracted.
                            GSTR1ATools.ExtractExpaFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("EXPA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of AT section"

                // AT uses the same three-way test as the other sections without a token branch.
                if (lstActionList.Contains("AT") == true)
                {
                    ProgressPanel.progressText = "Requesting AT Data...";
                    // The request code here is "ATR1A", which does not share the "R1A" prefix of
                    // most other codes. The list, log and outcome keys are still "AT".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "ATR1A", "Get AT", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "AT");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "AT, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractATFromJSon adds the AT records to dsGetGstr1 only on success
                            // with a non-null RespObj.
                            GSTR1ATools.ExtractATFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("AT ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of ATA section"

                // ATA follows the AT flow with its own request code and extractor.
                if (lstActionList.Contains("ATA") == true)
                {
                    ProgressPanel.progressText = "Requesting ATA Data...";
                    // The request code is "ATAR1A" and the key used everywhere else is "ATA".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "ATAR1A", "Get ATA", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "ATA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "ATA, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractATAFromJSon merges the amended records into the same object.
                            GSTR1ATools.ExtractATAFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("ATA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of TXPD section"

                // TXPD follows the same three-way test as AT.
                if (lstActionList.Contains("TXPD") == true)
                {
                    ProgressPanel.progressText = "Requesting TXPD Data...";
                    // The request code is "R1ATXP", while the list key, log key and outcome prefix
                    // are "TXPD".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ATXP", "Get TXPD", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "TXPD");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "TXPD, ";

                        if (txnResp.RespObj != null)
                        {
                            // ExtractTXPDFromJSon runs only on success with a data object.
                            GSTR1ATools.ExtractTXPDFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("TXPD ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of TXPDA section"

                // TXPDA is selected by the key "TXPDA" but is requested with code "R1ATXPA" and
                // description "Get TXPA".
                if (lstActionList.Contains("TXPDA") == true)
                {
                    ProgressPanel.progressText = "Requesting TXPDA Data...";
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ATXPA", "Get TXPA", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        // The log is tagged "TXPDA", matching the list key rather than the request
                        // code.
                        this.LogAPICallingLog(txnResp, "TXPDA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "TXPDA, ";

                        if (txnResp.RespObj != null)
                        {
                            // The extractor for this section is ExtractTXPDAmedmentFromJSon,
                            // spelled as shown.
                            GSTR1ATools.ExtractTXPDAmedmentFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("TXPDA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of HSN section"

                // HSN follows the same three-way test. A successful response is never treated as a
                // token.
                if (lstActionList.Contains("HSN") == true)
                {
                    ProgressPanel.progressText = "Requesting HSN Summary Data...";
                    // The request code is "R1AHSNSUM". The progress text says "HSN Summary", while
                    // the keys use "HSN".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AHSNSUM", "Get HSN Summary details", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "HSN");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "HSN, ";
                        if (txnResp.RespObj != null)
                        {
                            // ExtractHSNFromJSon adds the HSN records to the merged object.
                            GSTR1ATools.ExtractHSNFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("HSN ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of CDNR sections"

                // CDNR is the last section that passes ActionRequired through to the request.
                if (lstActionList.Contains("CDNR") == true)
                {
                    ProgressPanel.progressText = "Requesting CDNR Data...";
                    // The request code is "R1ACDNR".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ACDNR", "Get CDNR Invoices", GSTIN,
                                                           ReturnPeriod, ActionRequired, "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNR");
                    }
                    catch { }
                    #endregion

                    // A CDNR token is handled like a B2B token: it is added to the outcome text
                    // and, in the corporate edition, stored for a later download.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // Unlike B2B, CDNR tests success before cancellation once its token test
                        // fails. A successful response whose outcome starts with "Cancelled" is
                        // kept as a success.
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";

                        TokenOutcomes += "\nCDNR :" + txnResp.TxnOutcome;
                        // This appends the same "KEY (outcome) TokenNo=n, " form as B2B, so a CDNR
                        // token also shows in the failed-schedules list when another section
                        // fails.
                        allTxnResp.TxnOutcome += string.Format("CDNR ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                        // In non-corporate editions the CDNR token is kept only in the outcome
                        // text and TokenOutcomes.
                        if (this.IsCorporateVersion == true)
                        {
                            if (this.DataSourceTokenDetails == null)
                            {
                                this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                            }
                            DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                            tdm.ClientId = this.TaxPayerID;
                            tdm.EstimatedTime = txnResp.EstimatedTime;
                            tdm.FilingPeriod = this.FilingPeriod;
                            tdm.FormName = "GSTR1A";
                            tdm.GSTIN = GSTIN;
                            tdm.TokenDate = DateTime.Now;
                            tdm.TokenNo = txnResp.TokenNumber;

                            // The CDNR token record joins any B2B token record already added in
                            // this run, and the context is saved again.
                            this.DataSourceTokenDetails.Add(tdm);
                            await this.DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";

                        if (txnResp.RespObj != null)
                        {
                            GSTR1ATools.ExtractCDNRFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("CDNR ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of CDNRA sections"

                // CDNRA passes ActionRequired but handles tokens like B2BA, without a TokenNo
                // entry.
                if (lstActionList.Contains("CDNRA") == true)
                {
                    ProgressPanel.progressText = "Requesting CDNRA Data...";
                    // The request code is "R1ACDNRA".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ACDNRA", "Get CDNRA Invoices", GSTIN,
                                                           ReturnPeriod, ActionRequired, "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNRA");
                    }
                    catch { }
                    #endregion

                    // CDNRA, CDNUR, CDNURA and DOC_ISSUE note tokens in TokenOutcomes only. They
                    // neither append a TokenNo to the outcome nor store a token record.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // A CDNRA token counts as a success and is listed in SuccessSchedule, but
                        // nothing is appended to the combined outcome.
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
                            // ExtractCDNRAFromJSon runs only for a non-token success with a data
                            // object.
                            GSTR1ATools.ExtractCDNRAFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("CDNRA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of CDNUR sections"

                // CDNUR is requested with empty values in place of ActionRequired and the two
                // following strings.
                if (lstActionList.Contains("CDNUR") == true)
                {
                    ProgressPanel.progressText = "Requesting CDNUR Data...";
                    // The request code is "R1ACDNUR".
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ACDNUR", "Get CDNUR Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNUR");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNUR, ";

                        // Only TokenOutcomes records the CDNUR token. No token record is stored,
                        // even in the corporate edition.
                        TokenOutcomes += "\nCDNUR :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNUR, ";
                        if (txnResp.RespObj != null)
                        {
                            // ExtractCDNURFromJSon merges the records into dsGetGstr1.
                            GSTR1ATools.ExtractCDNURFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("CDNUR ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of CDNURA sections"

                // CDNURA follows the CDNUR flow with request code "R1ACDNURA".
                if (lstActionList.Contains("CDNURA") == true)
                {
                    ProgressPanel.progressText = "Requesting CDNURA Data...";
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ACDNURA", "Get CDNURA Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNURA");
                    }
                    catch { }
                    #endregion

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNURA, ";

                        // As with CDNUR, a token here is noted only in TokenOutcomes and
                        // SuccessSchedule.
                        TokenOutcomes += "\nCDNURA :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNURA, ";
                        if (txnResp.RespObj != null)
                        {
                            // ExtractCDNURAFromJSon adds the amended records to the merged object.
                            GSTR1ATools.ExtractCDNURAFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("CDNURA ({0}), ", txnResp.TxnOutcome);
                    }

                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion

                #region "Get Data of DOC_ISSUE section"

                // DOC_ISSUE is the last section requested in every edition. The e-commerce
                // sections after it depend on the edition and a visibility flag.
                if (lstActionList.Contains("DOC_ISSUE") == true)
                {
                    ProgressPanel.progressText = "Requesting DOC_ISSUE Data...";
                    // The request code is "R1ADOCISS", and the key "DOC_ISSUE" is used for
                    // progress, log and outcome entries.
                    TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ADOCISS", "Get DOC_ISSUE Invoices", GSTIN,
                                                           ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                    #region "Logging"
                    try
                    {
                        this.LogAPICallingLog(txnResp, "DOC_ISSUE");
                    }
                    catch { }
                    #endregion

                    // A DOC_ISSUE token is treated like a CDNUR token, with no TokenNo added to
                    // the outcome.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "DOC_ISSUE, ";

                        TokenOutcomes += "\nDOC_ISSUE :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "DOC_ISSUE, ";
                        if (txnResp.RespObj != null)
                        {
                            // The extractor for this section is ExtractDocIssuedFromJSon.
                            GSTR1ATools.ExtractDocIssuedFromJSon(txnResp.RespObj, dsGetGstr1);
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {

                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += string.Format("DOC_ISSUE ({0}), ", txnResp.TxnOutcome);
                    }
                    // Like every other section, this one ends the run when its own outcome
                    // contains the case-sensitive expiry text.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                    {
                        return allTxnResp;
                    }
                }
                #endregion
                // The e-commerce sections run only in the corporate edition with the e-commerce
                // schedule visible. Otherwise SUPECO, SUPECOA, ECOM and ECOMA in lstActionList are
                // silently ignored and do not count as failures.
                if (this.IsCorporateVersion == true && this.IsEcomScheduleVisible == true)
                {
                    #region "Get Data of SUPECO section"
                    // Inside the e-commerce block, each section tests token first, then
                    // cancellation, then success or failure, as B2B does.
                    if (lstActionList.Contains("SUPECO") == true)
                    {
                        ProgressPanel.progressText = "Requesting SUPECO Data...";
                        // The request code is "R1ASUPECO".
                        TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ASUPECO", "Get SUPECO Data", GSTIN,
                                                               ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                        #region "Logging"
                        try
                        {
                            this.LogAPICallingLog(txnResp, "SUPECO");
                        }
                        catch { }
                        #endregion

                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;

                            TokenOutcomes += "\nSUPECO :" + txnResp.TxnOutcome;
                            SuccessSchedule += "SUPECO, ";
                            // SUPECO tokens add a TokenNo entry to the combined outcome, as B2B
                            // and CDNR do.
                            allTxnResp.TxnOutcome += string.Format("SUPECO ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                            // Inside the outer corporate guard this check always holds. Token
                            // records are therefore always stored for the e-commerce sections.
                            if (this.IsCorporateVersion == true)
                            {
                                if (this.DataSourceTokenDetails == null)
                                {
                                    this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                                }
                                DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                                tdm.ClientId = this.TaxPayerID;
                                tdm.EstimatedTime = txnResp.EstimatedTime;
                                tdm.FilingPeriod = this.FilingPeriod;
                                tdm.FormName = "GSTR1A";
                                tdm.GSTIN = GSTIN;
                                tdm.TokenDate = DateTime.Now;
                                tdm.TokenNo = txnResp.TokenNumber;

                                this.DataSourceTokenDetails.Add(tdm);
                                await this.DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            // With the token test first, a successful response starting with
                            // "Cancelled" also ends the run here.
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            if (txnResp.IsSuccess)
                            {
                                blnSuccess = true;

                                if (txnResp.RespObj != null)
                                {
                                    // One SUPECO response carries both sub-tables, so two
                                    // extractors read the same object into dsGetGstr1.
                                    GSTR1ATools.ExtractSupecoSec52FromJSon(txnResp.RespObj, dsGetGstr1);
                                    // This second extractor runs even if the first one added no
                                    // records. An exception in either skips SuccessSchedule and
                                    // ends the run.
                                    GSTR1ATools.ExtractSupecoSec9Of5FromJSon(txnResp.RespObj, dsGetGstr1);
                                }
                                // SUPECO is listed only after both extractors return.
                                SuccessSchedule += "SUPECO, ";
                            }
                            else
                            {
                                allTxnResp.IsSuccess = false;
                                allTxnResp.TxnOutcome += string.Format("SUPECO ({0}), ", txnResp.TxnOutcome);
                            }
                        }

                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                        {
                            return allTxnResp;
                        }
                    }
                    #endregion

                    #region "Get Data of SUPECOA section"
                    // SUPECOA follows the SUPECO flow with request code "R1ASUPECOA".
                    if (lstActionList.Contains("SUPECOA") == true)
                    {
                        ProgressPanel.progressText = "Requesting SUPECOA Data...";
                        TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1ASUPECOA", "Get SUPECOA Data", GSTIN,
                                                               ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                        #region "Logging"
                        try
                        {
                            this.LogAPICallingLog(txnResp, "SUPECOA");
                        }
                        catch { }
                        #endregion

                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;

                            TokenOutcomes += "\nSUPECOA :" + txnResp.TxnOutcome;
                            SuccessSchedule += "SUPECOA, ";
                            // The SUPECOA token text uses the same "KEY (outcome) TokenNo=n, "
                            // form as the other stored tokens.
                            allTxnResp.TxnOutcome += string.Format("SUPECOA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                            if (this.IsCorporateVersion == true)
                            {
                                if (this.DataSourceTokenDetails == null)
                                {
                                    this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                                }
                                DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                                tdm.ClientId = this.TaxPayerID;
                                tdm.EstimatedTime = txnResp.EstimatedTime;
                                tdm.FilingPeriod = this.FilingPeriod;
                                tdm.FormName = "GSTR1A";
                                tdm.GSTIN = GSTIN;
                                tdm.TokenDate = DateTime.Now;
                                tdm.TokenNo = txnResp.TokenNumber;

                                this.DataSourceTokenDetails.Add(tdm);
                                // Each e-commerce token triggers its own save before the next
                                // section is requested.
                                await this.DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            if (txnResp.IsSuccess)
                            {
                                blnSuccess = true;

                                if (txnResp.RespObj != null)
                                {
                                    // The two amended extractors read the same SUPECOA response,
                                    // one after the other.
                                    GSTR1ATools.ExtractSupecoASec52FromJSon(txnResp.RespObj, dsGetGstr1);
                                    GSTR1ATools.ExtractSupecoASec9Of5FromJSon(txnResp.RespObj, dsGetGstr1);
                                }
                                SuccessSchedule += "SUPECOA, ";
                            }
                            else
                            {
                                allTxnResp.IsSuccess = false;
                                allTxnResp.TxnOutcome += string.Format("SUPECOA ({0}), ", txnResp.TxnOutcome);
                            }
                        }

                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                        {
                            return allTxnResp;
                        }
                    }
                    #endregion

                    #region "Get Data of ECOM section"
                    // ECOM follows the same token-first flow as SUPECO.
                    if (lstActionList.Contains("ECOM") == true)
                    {
                        ProgressPanel.progressText = "Requesting ECOM Data...";
                        // The request code is "R1AECOM".
                        TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AECOM", "Get ECOM Data", GSTIN,
                                                               ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                        #region "Logging"
                        try
                        {
                            this.LogAPICallingLog(txnResp, "ECOM");
                        }
                        catch { }
                        #endregion

                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;

                            // ECOM and ECOMA token lines are prefixed with "\n " and a space,
                            // unlike the other sections.
                            TokenOutcomes += "\n ECOM :" + txnResp.TxnOutcome;
                            SuccessSchedule += "ECOM, ";
                            // The combined outcome entry has no leading space, unlike the
                            // TokenOutcomes line just above.
                            allTxnResp.TxnOutcome += string.Format("ECOM ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                            if (this.IsCorporateVersion == true)
                            {
                                if (this.DataSourceTokenDetails == null)
                                {
                                    this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                                }
                                DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                                tdm.ClientId = this.TaxPayerID;
                                tdm.EstimatedTime = txnResp.EstimatedTime;
                                tdm.FilingPeriod = this.FilingPeriod;
                                tdm.FormName = "GSTR1A";
                                tdm.GSTIN = GSTIN;
                                tdm.TokenDate = DateTime.Now;
                                tdm.TokenNo = txnResp.TokenNumber;

                                this.DataSourceTokenDetails.Add(tdm);
                                // The ECOM token record is saved before ECOMA is requested.
                                await this.DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            if (txnResp.IsSuccess)
                            {
                                blnSuccess = true;

                                if (txnResp.RespObj != null)
                                {
                                    // One ECOM response feeds four sub-tables, and each extractor
                                    // reads its own part of the same object.
                                    GSTR1ATools.ExtractEcomB2BFromJSon(txnResp.RespObj, dsGetGstr1);
                                    // The four extractors run in a fixed order. If one throws, the
                                    // later ones do not run, and records already added stay in
                                    // dsGetGstr1.
                                    GSTR1ATools.ExtractEcomB2CFromJSon(txnResp.RespObj, dsGetGstr1);
                                    GSTR1ATools.ExtractEcomUrp2BFromJSon(txnResp.RespObj, dsGetGstr1);
                                    GSTR1ATools.ExtractEcomUrp2CFromJSon(txnResp.RespObj, dsGetGstr1);
                                }
                                // ECOM is listed as downloaded only after all four extractors have
                                // returned.
                                SuccessSchedule += "ECOM, ";
                            }
                            else
                            {
                                allTxnResp.IsSuccess = false;
                                allTxnResp.TxnOutcome += string.Format("ECOM ({0}), ", txnResp.TxnOutcome);
                            }
                        }

                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                        {
                            return allTxnResp;
                        }
                    }
                    #endregion

                    #region "Get Data of ECOMA section"
                    // ECOMA is the last section in the run. After it, only the summary remains.
                    if (lstActionList.Contains("ECOMA") == true)
                    {
                        ProgressPanel.progressText = "Requesting ECOMA Data...";
                        // The request code is "R1AECOMA".
                        TxnRespWithObj<Gstr1AJson> txnResp = await GSTR1AAPI.GetGstr1ADataScheduleAsync(ApiSession, "R1AECOMA", "Get ECOMA Data", GSTIN,
                                                               ReturnPeriod, "", "", "", this.LogUploadDownloadJson);

                        #region "Logging"
                        try
                        {
                            this.LogAPICallingLog(txnResp, "ECOMA");
                        }
                        catch { }
                        #endregion

                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;

                            TokenOutcomes += "\n ECOMA :" + txnResp.TxnOutcome;
                            SuccessSchedule += "ECOMA, ";
                            // Stored e-commerce tokens share the control's TaxPayerID,
                            // FilingPeriod and the "GSTR1A" form name with the B2B and CDNR
                            // records.
                            allTxnResp.TxnOutcome += string.Format("ECOMA ({0}) TokenNo={1}, ", txnResp.TxnOutcome, txnResp.TokenNumber);

                            if (this.IsCorporateVersion == true)
                            {
                                if (this.DataSourceTokenDetails == null)
                                {
                                    this.DataSourceTokenDetails = new System.Collections.ObjectModel.ObservableCollection<DownloadTokenDetailModel>();
                                }
                                DownloadTokenDetailModel tdm = new DownloadTokenDetailModel();
                                tdm.ClientId = this.TaxPayerID;
                                tdm.EstimatedTime = txnResp.EstimatedTime;
                                tdm.FilingPeriod = this.FilingPeriod;
                                tdm.FormName = "GSTR1A";
                                tdm.GSTIN = GSTIN;
                                tdm.TokenDate = DateTime.Now;
                                tdm.TokenNo = txnResp.TokenNumber;

                                this.DataSourceTokenDetails.Add(tdm);
                                // This is the last point in the method that writes to the
                                // return-status context.
                                await this.DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else
                        {
                            if (txnResp.IsSuccess)
                            {
                                blnSuccess = true;

                                if (txnResp.RespObj != null)
                                {
                                    // One ECOMA response also feeds four amended sub-tables
                                    // through separate extractors.
                                    GSTR1ATools.ExtractEcomB2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                                    // These extractors use the same order as for ECOM, so an
                                    // exception in an earlier one stops the later ones.
                                    GSTR1ATools.ExtractEcomB2CAFromJSon(txnResp.RespObj, dsGetGstr1);
                                    GSTR1ATools.ExtractEcomUrp2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                                    GSTR1ATools.ExtractEcomUrp2CAFromJSon(txnResp.RespObj, dsGetGstr1);
                                }
                                // After this, SuccessSchedule holds every section that succeeded
                                // in this run, in request order.
                                SuccessSchedule += "ECOMA, ";
                            }
                            else
                            {
                                allTxnResp.IsSuccess = false;
                                allTxnResp.TxnOutcome += string.Format("ECOMA ({0}), ", txnResp.TxnOutcome);
                            }
                        }

                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired") == true)
                        {
                            return allTxnResp;
                        }
                    }
                    #endregion
                }

                // Reached only when no section stopped the run. The merged sections are attached
                // here, including partial data when some sections failed.
                allTxnResp.RespObj = dsGetGstr1;
                // When Month is "00", no summary is built and the caller receives the raw
                // accumulated outcome text.
                if (this.Month != "00")
                {
                    // IsSuccess is still true only if no section took a failure branch. Token
                    // answers do not clear it.
                    if (allTxnResp.IsSuccess == true)
                    {
                        // Full success replaces any token notes in the outcome, such as "B2B (...)
                        // TokenNo=...", with this fixed message.
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    }
                    else
                    {
                        // fn always ends with ", " here, because IsSuccess is set to false only by
                        // a failure branch that appends that suffix, or by a cancellation that
                        // returns early.
                        string fn = allTxnResp.TxnOutcome;
                        // Drops the trailing ", " added by the last failing section. For example,
                        // "B2CL (Error), HSN (Timeout), " becomes "B2CL (Error), HSN (Timeout)".
                        fn = fn.Substring(0, fn.Length - 2);
                        // The flag is set by any successful or token section, so one success among
                        // several failures is enough to report the whole call as successful.
                        if (blnSuccess == true)
                        {
                            // At least one section worked, so the whole call is reported as
                            // successful. The message then lists what did and did not download.
                            allTxnResp.IsSuccess = true;
                            // Every branch that sets blnSuccess also appends to SuccessSchedule,
                            // so this test holds whenever it is reached.
                            if (SuccessSchedule.Length > 0)
                            {
                                // SuccessSchedule loses its trailing ", " the same way. For
                                // example, "B2B, NIL, " with failures "HSN (Timeout)" gives
                                // "Download Successful for B2B, NIL and Download Failed for
                                // Schedules: HSN (Timeout). Check the Activity Logs".
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + fn + ". Check the Activity Logs";
                            }
                        }
                        else
                        {
                            // No section succeeded, so the message lists only the trimmed
                            // failures.
                            allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + fn;
                        }
                    }
                }
                else
                {
                    if (this.Month == "03")
                    {
                        allTxnResp.TxnOutcome = "Download All Data Successful.";
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown. The result is marked failed and the
                // exception message is appended to the outcome.
                Logger.DBError(e, ProgressPanel);
                // IsSuccess is forced to false even if the summary had already set it to true.
                allTxnResp.IsSuccess = false;
                // The message is appended with no separator. For example, after one failed section
                // the text reads "B2CL (Error), " followed directly by the exception message.
                allTxnResp.TxnOutcome += e.Message;
            }
            // Sections that returned early exit before this point. This return serves both the
            // normal path and the exception path, so the caller must check IsSuccess before
            // relying on RespObj.
            return allTxnResp;
        }
    }
}
