/*
 * Downloads a GSTR1 return from the portal one schedule at a time and merges every reply into a
 * single Gstr1 object. GetGstr1FullDataAsync walks a fixed sequence of blocks. Each block whose
 * name is in lstActionList sets the ProgressPanel text, awaits GSTR1API.GetGstr1DataScheduleAsync
 * and passes the reply to LogAPICallingLog. It then notes a token, hands the reply body to a
 * GSTR1Tools extractor that writes into the shared dsGetGstr1, or appends a failure entry to
 * allTxnResp.TxnOutcome. The blocks share blnSuccess, SuccessSchedule and allTxnResp, and a final
 * step turns these into one summary sentence unless Month is "00". In the corporate version, token
 * replies from some schedules also add a DownloadTokenDetailModel to DataSourceTokenDetails and
 * save DatabaseReturnStatusContext before the next request is made.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using EvviTo.Core;
using EvviTo.API;
using Syncfusion.XlsIO;
using System.Threading.Tasks;
using System.Collections.Generic;
using Syncfusion.Data;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.UI.Xaml.Grid.Converter;
using Microsoft.Win32;
using System.Linq;
using System.Data.Entity;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Syncfusion.Pdf.Grid;
using EvviTo.Controls.Common;
using System.Windows.Forms;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using System.Xml.Serialization;
using EvviTo.JsonModels;
using System.ComponentModel.Design;
using System.Windows.Markup;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Fetches each schedule named in lstActionList from the portal and merges them into one
        /// Gstr1 for the given GSTIN and period. Schedules run in the fixed order written here,
        /// whatever the list order, and a name listed twice is fetched once. A failed schedule is
        /// recorded and the run goes on. A cancellation or an expired taxpayer token ends the run
        /// early.
        /// </summary>
        public async Task<TxnRespWithObj<Gstr1>> GetGstr1FullDataAsync(APISession ApiSession, string GSTIN, string ReturnPeriod, string ActionRequired, List<string> lstActionList)
        {
            // Starts as success with empty text. Each failing schedule sets IsSuccess false and
            // appends "NAME (message), ". The closing summary relies on that trailing separator.
            TxnRespWithObj<Gstr1> allTxnResp = new TxnRespWithObj<Gstr1>() { IsSuccess = true, TxnOutcome = "" };
            // Set by any schedule that succeeded, whether with data or with a token. It lets a run
            // with some failures still end as a partial success.
            bool blnSuccess = false;
            // One try covers every portal call, extractor and database save below. The first
            // exception from any of them skips all remaining schedules and the summary, and
            // control goes to the catch at the end.
            try
            {
                // Gets one line per token reply, in the form "\nNAME :message", and only the token
                // branches add to it. It lives only for this call.
                string TokenOutcomes = "";
                // Gathers "NAME, " per successful schedule. The trailing ", " is cut off when the
                // summary is built.
                string SuccessSchedule = "";
                // The header fields are set before any extraction, so every schedule merges into a
                // return already tagged with client, GSTIN, period and form.
                Gstr1 dsGetGstr1 = new Gstr1();
                // The return is tagged with the ReturnPeriod argument, while token rows saved
                // later take the FilingPeriod member. The two differ whenever the caller passes a
                // period other than the control's own.
                dsGetGstr1.FilingPeriod = ReturnPeriod;
                dsGetGstr1.GSTIN = GSTIN;
                // ViewMode and ClientId come from members of this control, not from arguments, so
                // those members must be set before the download starts.
                dsGetGstr1.ViewMode = ViewMode;
                dsGetGstr1.ClientId = this.TaxPayerID;
                dsGetGstr1.FormName = "GSTR1";

                // List.Contains uses exact, case-sensitive string equality, so an entry such as
                // "b2b" or "B2B " selects nothing. A null lstActionList throws here, and the outer
                // catch turns that into a failed result with no schedule fetched.
                if (lstActionList.Contains("B2B"))
                {
                    // Updated before each call, so the panel names the schedule currently waiting
                    // on the portal.
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    // Only B2B, B2BA, CDNR and CDNRA pass ActionRequired to the portal. Every
                    // other schedule sends an empty action.
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2B", "Get B2B Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson, "");
                    try
                    {
                        // A failing call log is swallowed so that logging trouble cannot abort the
                        // download of the remaining schedules.
                        this.LogAPICallingLog(txnResp, "B2B");
                    }
                    catch { }
                    // A reply that succeeds but mentions a token, in any case, carries no invoice
                    // data yet, so nothing is extracted. This test must stay ahead of the plain
                    // IsSuccess branch, because both have IsSuccess true and the token reply would
                    // otherwise reach the extractor. A null TxnOutcome throws here and ends in the
                    // outer catch.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // A token reply counts toward blnSuccess and SuccessSchedule even though
                        // no invoice data is merged for it. The summary can therefore report B2B
                        // as downloaded while the return holds no B2B rows.
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2B :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2B, ";
                        // Only B2B, CDNR and the e-commerce schedules put the token number into
                        // the outcome. If every schedule succeeds, this text is overwritten by the
                        // generic success message. It survives only when some other schedule fails
                        // and the failure list is built from TxnOutcome.
                        allTxnResp.TxnOutcome += $"B2B ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";
                        // Token rows are kept only in the corporate version. The row's
                        // FilingPeriod comes from the FilingPeriod member, not the ReturnPeriod
                        // argument, and TokenDate is local time. The context is saved right after
                        // each add, so a row is stored once per token reply.
                        if (IsCorporateVersion)
                        {
                            // The collection is created lazily, because a token reply can be the
                            // first thing that needs it.
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                            var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                            obTokenDetailNew.ClientId = TaxPayerID;
                            // EstimatedTime and TokenNumber are taken from the portal reply as
                            // given. ClientId, FormName and GSTIN match the header written on
                            // dsGetGstr1 at the start.
                            obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                            obTokenDetailNew.FilingPeriod = FilingPeriod;
                            obTokenDetailNew.FormName = "GSTR1";
                            obTokenDetailNew.GSTIN = GSTIN;
                            obTokenDetailNew.TokenDate = System.DateTime.Now;
                            obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(obTokenDetailNew);
                            // The save is awaited before the next schedule is requested. If it
                            // throws, the outer catch ends the run, later schedules are not
                            // fetched and RespObj stays unassigned.
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // A cancellation replaces all text gathered so far and stops at once.
                        // Schedules already merged into dsGetGstr1 are not returned, because
                        // RespObj is attached only after the last schedule.
                        allTxnResp.IsSuccess = false;
                        // This branch is reached when the trimmed text starts with "Cancelled"
                        // under a case-sensitive comparison. So "  Cancelled by user" lands here,
                        // while "cancelled" falls through to the success or failure branch. When
                        // IsSuccess is false, the token test stopped at its first operand, so the
                        // Trim above is where a null TxnOutcome first throws.
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        // The flag is raised before the extractor runs. A reply that succeeds but
                        // then fails to extract still leaves blnSuccess true, but that value never
                        // reaches the result, because the exception skips the summary that reads
                        // it.
                        blnSuccess = true;
                        // A successful reply with no body still counts the schedule as succeeded.
                        // It just adds nothing to the return.
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2BFromJSon(txnResp.RespObj, dsGetGstr1);
                        // Here the schedule is listed as succeeded only after extraction returns.
                        // From B2CL on, the name is appended first, which gives the same outcome,
                        // since an extractor exception skips the summary either way.
                        SuccessSchedule += "B2B, ";
                    }
                    else
                    {
                        // A plain failure does not stop the run. The next selected schedule is
                        // still requested.
                        allTxnResp.IsSuccess = false;
                        // Failure text is appended after any earlier entries, including B2B token
                        // entries. The order in the final message therefore follows the order of
                        // the blocks, not of lstActionList. For example, selecting HSN then B2B
                        // with both failing yields "B2B (...), HSN (...), ".
                        allTxnResp.TxnOutcome += $"B2B ({txnResp.TxnOutcome}), ";
                    }
                    // This runs after the outcome branches, so the failure entry for this schedule
                    // is already appended. Returning here skips every later schedule and the
                    // closing summary, so the caller gets the raw "NAME (message), " list with its
                    // trailing separator. RespObj is not assigned on this path. The match is
                    // case-sensitive, unlike the token test above.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // Each block declares its own txnResp inside its braces, so a reply never carries
                // over to the next schedule. To change the order of requests, whole blocks must be
                // moved.
                if (lstActionList.Contains("B2BA"))
                {
                    // Progress text is set before the await, so the panel shows this schedule
                    // while the request is in flight. Nothing in this method clears or resets it
                    // after the last schedule.
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    // The two empty strings after the action, and the last empty string, are
                    // passed unchanged to every schedule call in this method. Only the section,
                    // the description and the action vary.
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2BA", "Get B2BA Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson, "");
                    try
                    {
                        // LogAPICallingLog runs once the reply is in hand and before any branch.
                        // Failed, cancelled and token replies are all logged, including those that
                        // end the run early.
                        this.LogAPICallingLog(txnResp, "B2BA");
                    }
                    catch { }
                    // Unlike B2B, a token reply here adds no text to the outcome and stores no
                    // token row. Only the note in TokenOutcomes and the success flag record it.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // For B2BA a token reply leaves allTxnResp.TxnOutcome untouched. If every
                        // other schedule succeeds, the final text is the generic success message
                        // with no trace of this token.
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2BA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2BA, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                        SuccessSchedule += "B2BA, ";
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += $"B2BA ({txnResp.TxnOutcome}), ";
                    }
                    // A successful reply reading "TaxPayers Token Expired" upper-cases to text
                    // containing TOKEN, so it first takes the token branch above and counts as a
                    // success. This check then returns with RespObj unset, and with IsSuccess
                    // still true unless an earlier schedule failed.
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                if (lstActionList.Contains("B2CL"))
                {
                    ProgressPanel.progressText = "Requesting B2CL Data...";
                    // From here on, except CDNR and CDNRA, the action argument is sent empty.
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2CL", "Get B2CL Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CL");
                    }
                    catch { }

                    // A B2CL token reply is recorded as B2BA's is: a TokenOutcomes line and the
                    // success flag, with no outcome text and no stored token row.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2CL :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2CL, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // Here the name is added before the extractor runs, the reverse of the B2B
                        // order. Either way, a throwing extractor sends control to the catch and
                        // the name is never shown.
                        SuccessSchedule += "B2CL, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2CLFromJSon(txnResp.RespObj, dsGetGstr1);
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // Here IsSuccess is tested before Cancelled, so only a failed reply can
                        // count as a cancellation. In the B2B, B2BA and e-commerce blocks the
                        // Cancelled test comes first.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        // For example, a failed B2CL reply with text "No records" appends "B2CL
                        // (No records), ", and the run moves on to B2CLA if it was selected.
                        allTxnResp.TxnOutcome += $"B2CL ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // B2CLA repeats the B2CL block step for step with ExtractB2CLAFromJSon, including
                // the branch order: token, success, cancellation, failure.
                if (lstActionList.Contains("B2CLA"))
                {
                    ProgressPanel.progressText = "Requesting B2CLA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2CLA", "Get B2CLA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CLA");
                    }
                    catch { }

                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = TokenOutcomes + "\nB2CLA :" + txnResp.TxnOutcome;
                        SuccessSchedule += "B2CLA, ";
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "B2CLA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2CLAFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"B2CLA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // B2CS and every schedule through HSN keep the same three-way order: success
                // first, then the Cancelled prefix, then failure.
                if (lstActionList.Contains("B2CS"))
                {
                    ProgressPanel.progressText = "Requesting B2CS Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2CS", "Get B2CS Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CS");
                    }
                    catch { }
                    // This schedule has no token branch, so every successful reply goes straight
                    // to extraction.
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2CSFromJSon(txnResp.RespObj, dsGetGstr1);
                        SuccessSchedule += "B2CS, ";
                    }
                    else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                    {
                        // As in B2CL, a successful reply whose text starts with "Cancelled" never
                        // reaches this exit. The success branch above takes it and merges any
                        // body.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                        return allTxnResp;
                    }
                    else
                    {
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += $"B2CS ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // B2CSA mirrors B2CS and merges through ExtractB2CSAFromJSon, with no token
                // branch.
                if (lstActionList.Contains("B2CSA"))
                {
                    ProgressPanel.progressText = "Requesting B2CSA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "B2CSA", "Get B2CSA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "B2CSA");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractB2CSAFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"B2CSA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // The panel text names Nil Rated Supplies, but the portal section, the log label,
                // the success list and the failure entries all use NIL.
                if (lstActionList.Contains("NIL"))
                {
                    ProgressPanel.progressText = "Requesting Nil Rated Supplies Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "NIL", "Get Nil Rated Supplies", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "NIL");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // NIL is listed as succeeded even when the reply has no body, so a period
                        // with nothing in this schedule still appears in any "Download Successful
                        // for" list.
                        SuccessSchedule += "NIL, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractNilFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"NIL ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // EXP, EXPA, AT and ATA all follow the B2CS shape: no token branch, success tested
                // before the Cancelled prefix, and an empty action argument.
                if (lstActionList.Contains("EXP"))
                {
                    ProgressPanel.progressText = "Requesting EXP Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "EXP", "Get EXP", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "EXP");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "EXP, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractExpFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        // For example, an EXP failure after a B2CL failure leaves the outcome as
                        // "B2CL (err A), EXP (err B), " until the summary trims the final
                        // separator.
                        allTxnResp.TxnOutcome += $"EXP ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // EXPA merges through ExtractExpaFromJSon. Apart from the names, it matches the
                // EXP block.
                if (lstActionList.Contains("EXPA"))
                {
                    ProgressPanel.progressText = "Requesting EXPA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "EXPA", "Get EXPA", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "EXPA");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "EXPA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractExpaFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"EXPA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // AT goes to ExtractATFromJSon. Its section code and selection name are the same,
                // so the portal and the log both see "AT".
                if (lstActionList.Contains("AT"))
                {
                    ProgressPanel.progressText = "Requesting AT Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "AT", "Get AT", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "AT");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "AT, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractATFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"AT ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // ATA differs from the AT block only in its section name and extractor.
                if (lstActionList.Contains("ATA"))
                {
                    ProgressPanel.progressText = "Requesting ATA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "ATA", "Get ATA", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "ATA");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "ATA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractATAFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"ATA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;

                }
                if (lstActionList.Contains("TXPD"))
                {
                    ProgressPanel.progressText = "Requesting TXPD Data...";
                    // The selection name "TXPD" is sent to the portal as section "TXP". The log
                    // and outcome text keep the selection name.
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "TXP", "Get TXPD", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "TXPD");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // The success list uses the selection name, so this block appears as TXPD
                        // in any "Download Successful for" text and never as the section code TXP.
                        SuccessSchedule += "TXPD, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractTXPDFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"TXPD ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                if (lstActionList.Contains("TXPDA"))
                {
                    ProgressPanel.progressText = "Requesting TXPDA Data...";
                    // The selection "TXPDA" is requested as section "TXPA".
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "TXPA", "Get TXPA", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "TXPDA");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // Likewise, TXPDA and not TXPA is what the success list and the failure
                        // entries show for this block.
                        SuccessSchedule += "TXPDA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractTXPDAmedmentFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"TXPDA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                
                // HSN is the last block with the success-first order and no token branch. The
                // credit and debit note blocks that follow all add a token branch.
                if (lstActionList.Contains("HSN"))
                {
                    ProgressPanel.progressText = "Requesting HSN Summary Data...";
                    // The selection "HSN" is requested as section "HSNSUM".
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "HSNSUM", "Get HSN Summary details", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "HSN");
                    }
                    catch { }
                    if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        // The success list records "HSN" and not the section code HSNSUM.
                        SuccessSchedule += "HSN, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractHSNFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"HSN ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                if (lstActionList.Contains("CDNR"))
                {
                    ProgressPanel.progressText = "Requesting CDNR Data...";
                    // CDNR records its token the same way as B2B, with outcome text and a saved
                    // token row.
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "CDNR", "Get CDNR Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNR");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        // Here SuccessSchedule is appended before TokenOutcomes, the reverse of
                        // B2B. The two strings are independent, so the order has no effect.
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";
                        TokenOutcomes = TokenOutcomes + "\nCDNR :" + txnResp.TxnOutcome;
                        allTxnResp.TxnOutcome += $"CDNR ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                                DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                            var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                            obTokenDetailNew.ClientId = TaxPayerID;
                            obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                            obTokenDetailNew.FilingPeriod = FilingPeriod;
                            obTokenDetailNew.FormName = "GSTR1";
                            obTokenDetailNew.GSTIN = GSTIN;
                            obTokenDetailNew.TokenDate = System.DateTime.Now;
                            obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(obTokenDetailNew);
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess)
                    {
                        // CDNR tests plain success before the Cancelled prefix, so it follows the
                        // B2CL order even though its token handling matches B2B.
                        blnSuccess = true;
                        SuccessSchedule += "CDNR, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractCDNRFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"CDNR ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // CDNRA forwards ActionRequired as CDNR does, but its token reply is noted only in
                // SuccessSchedule and TokenOutcomes, as with B2BA.
                if (lstActionList.Contains("CDNRA"))
                {
                    ProgressPanel.progressText = "Requesting CDNRA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "CDNRA", "Get CDNRA Invoices", GSTIN, ReturnPeriod, ActionRequired, "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNRA");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNRA, ";
                        TokenOutcomes = TokenOutcomes + "\nCDNRA :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNRA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractCDNRAFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"CDNRA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // CDNUR and CDNURA send an empty action and use the order token, success,
                // cancellation, failure. Their token replies store no row and add no outcome text.
                if (lstActionList.Contains("CDNUR"))
                {
                    ProgressPanel.progressText = "Requesting CDNUR Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "CDNUR", "Get CDNUR Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNUR");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNUR, ";
                        TokenOutcomes = TokenOutcomes + "\nCDNUR :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNUR, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractCDNURFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"CDNUR ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // CDNURA merges through ExtractCDNURAFromJSon and otherwise matches CDNUR line for
                // line.
                if (lstActionList.Contains("CDNURA"))
                {
                    ProgressPanel.progressText = "Requesting CDNURA Data...";
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "CDNURA", "Get CDNURA Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "CDNURA");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNURA, ";
                        TokenOutcomes = TokenOutcomes + "\nCDNURA :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "CDNURA, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractCDNURAFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"CDNURA ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }
                // DOC_ISSUE has a token branch that records as little as CDNUR's does, and its log
                // label, success entry and failure entry all use the selection name.
                if (lstActionList.Contains("DOC_ISSUE"))
                {
                    ProgressPanel.progressText = "Requesting DOC_ISSUE Data...";
                    // The selection "DOC_ISSUE" is requested as section "DOCISS".
                    TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "DOCISS", "Get DOC_ISSUE Invoices", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                    try
                    {
                        this.LogAPICallingLog(txnResp, "DOC_ISSUE");
                    }
                    catch { }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        SuccessSchedule += "DOC_ISSUE, ";
                        TokenOutcomes = TokenOutcomes + "\nDOC_ISSUE :" + txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess)
                    {
                        blnSuccess = true;
                        SuccessSchedule += "DOC_ISSUE, ";
                        if (txnResp.RespObj != null)
                            GSTR1Tools.ExtractDocIssuedFromJSon(txnResp.RespObj, dsGetGstr1);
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
                        allTxnResp.TxnOutcome += $"DOC_ISSUE ({txnResp.TxnOutcome}), ";
                    }
                    if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                        return allTxnResp;
                }

                #region E-Commerce Transactions(Sec 9(5))
                // E-commerce schedules are fetched only in the corporate version and only while
                // they are visible. Otherwise any such names in the list are skipped without
                // adding a failure entry.
                if (IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Inside this block, SUPECO and SUPECOA test the Cancelled prefix before plain
                    // success. A successful reply whose text starts with "Cancelled" and does not
                    // mention a token therefore stops the run here.
                    if (lstActionList.Contains("SUPECO"))
                    {
                        ProgressPanel.progressText = "Requesting SUPECO Data...";
                        TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "SUPECO", "Get SUPECO Data", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                        try
                        {
                            this.LogAPICallingLog(txnResp, "SUPECO");
                        }
                        catch { }
                        // SUPECO's token reply is handled in full, as B2B's is: a TokenOutcomes
                        // line, the success flag, outcome text with TokenNo, and a saved token
                        // row.
                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;
                            TokenOutcomes = TokenOutcomes + "\nSUPECO :" + txnResp.TxnOutcome;
                            SuccessSchedule += "SUPECO, ";
                            allTxnResp.TxnOutcome += $"SUPECO ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                            // This check always holds here, because the enclosing block already
                            // requires the corporate version.
                            if (IsCorporateVersion)
                            {
                                if (DataSourceTokenDetails == null)
                                    DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                                var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                                obTokenDetailNew.ClientId = TaxPayerID;
                                obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                                obTokenDetailNew.FilingPeriod = FilingPeriod;
                                obTokenDetailNew.FormName = "GSTR1";
                                obTokenDetailNew.GSTIN = GSTIN;
                                obTokenDetailNew.TokenDate = System.DateTime.Now;
                                obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                                DataSourceTokenDetails.Add(obTokenDetailNew);
                                // As in B2B, the save is awaited here, so a database failure ends
                                // the download before SUPECOA, ECOM or ECOMA are requested.
                                await DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else if (txnResp.IsSuccess)
                        {
                            // blnSuccess is set even when RespObj is null, and the name is
                            // appended only after both extractors return.
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // One SUPECO reply fills two parts of the return, so both
                                // extractors read the same response object.
                                GSTR1Tools.ExtractSupecoSec52FromJSon(txnResp.RespObj, dsGetGstr1);
                                // If the first extractor throws, this one never runs, and the
                                // outer catch ends the download without attaching dsGetGstr1.
                                GSTR1Tools.ExtractSupecoSec9Of5FromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            SuccessSchedule += "SUPECO, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"SUPECO ({txnResp.TxnOutcome}), ";
                        }
                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                            return allTxnResp;
                    }
                    // SUPECOA mirrors SUPECO, using the A variants of both extractors in the same
                    // order.
                    if (lstActionList.Contains("SUPECOA"))
                    {
                        ProgressPanel.progressText = "Requesting SUPECOA Data...";
                        TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "SUPECOA", "Get SUPECOA Data", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                        try
                        {
                            this.LogAPICallingLog(txnResp, "SUPECOA");
                        }
                        catch { }
                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;
                            TokenOutcomes = TokenOutcomes + "\nSUPECOA :" + txnResp.TxnOutcome;
                            SuccessSchedule += "SUPECOA, ";
                            allTxnResp.TxnOutcome += $"SUPECOA ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                            if (IsCorporateVersion)
                            {
                                if (DataSourceTokenDetails == null)
                                    DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                                var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                                obTokenDetailNew.ClientId = TaxPayerID;
                                obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                                obTokenDetailNew.FilingPeriod = FilingPeriod;
                                obTokenDetailNew.FormName = "GSTR1";
                                obTokenDetailNew.GSTIN = GSTIN;
                                obTokenDetailNew.TokenDate = System.DateTime.Now;
                                obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                                DataSourceTokenDetails.Add(obTokenDetailNew);
                                await DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                GSTR1Tools.ExtractSupecoASec52FromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractSupecoASec9Of5FromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            SuccessSchedule += "SUPECOA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"SUPECOA ({txnResp.TxnOutcome}), ";
                        }
                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                            return allTxnResp;

                    }
                    // ECOM follows the SUPECO pattern, including the saved token row, but its
                    // reply feeds four extractors instead of two.
                    if (lstActionList.Contains("ECOM"))
                    {
                        ProgressPanel.progressText = "Requesting ECOM Data...";
                        TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "ECOM", "Get ECOM Data", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                        try
                        {
                            this.LogAPICallingLog(txnResp, "ECOM");
                        }
                        catch { }
                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;
                            // The TokenOutcomes line here starts with a newline followed by a
                            // space, "\n ECOM :", unlike the lines from earlier schedules.
                            TokenOutcomes = TokenOutcomes + "\n ECOM :" + txnResp.TxnOutcome;
                            SuccessSchedule += "ECOM, ";
                            allTxnResp.TxnOutcome += $"ECOM ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                            if (IsCorporateVersion)
                            {
                                if (DataSourceTokenDetails == null)
                                    DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                                var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                                obTokenDetailNew.ClientId = TaxPayerID;
                                obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                                obTokenDetailNew.FilingPeriod = FilingPeriod;
                                obTokenDetailNew.FormName = "GSTR1";
                                obTokenDetailNew.GSTIN = GSTIN;
                                obTokenDetailNew.TokenDate = System.DateTime.Now;
                                obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                                DataSourceTokenDetails.Add(obTokenDetailNew);
                                await DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // One ECOM reply fills four parts of the return, each taken from
                                // the same response object.
                                GSTR1Tools.ExtractEcomB2BFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomB2CFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomUrp2BFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomUrp2CFromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            SuccessSchedule += "ECOM, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"ECOM ({txnResp.TxnOutcome}), ";
                        }
                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                            return allTxnResp;
                    }
                    // ECOMA is the last block. After it, control falls through to attaching the
                    // merged return.
                    if (lstActionList.Contains("ECOMA"))
                    {
                        ProgressPanel.progressText = "Requesting ECOMA Data...";
                        TxnRespWithObj<Gstr1Json> txnResp = await GSTR1API.GetGstr1DataScheduleAsync(ApiSession, "ECOMA", "Get ECOMA Data", GSTIN, ReturnPeriod, "", "", "", LogUploadDownloadJson, "");
                        try
                        {
                            this.LogAPICallingLog(txnResp, "ECOMA");
                        }
                        catch { }
                        if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Contains("TOKEN"))
                        {
                            blnSuccess = true;
                            TokenOutcomes = TokenOutcomes + "\n ECOMA :" + txnResp.TxnOutcome;
                            SuccessSchedule += "ECOMA, ";
                            allTxnResp.TxnOutcome += $"ECOMA ({txnResp.TxnOutcome}) TokenNo={txnResp.TokenNumber}, ";

                            if (IsCorporateVersion)
                            {
                                if (DataSourceTokenDetails == null)
                                    DataSourceTokenDetails = new ObservableCollection<Core.DownloadTokenDetailModel>();

                                var obTokenDetailNew = new Core.DownloadTokenDetailModel();
                                obTokenDetailNew.ClientId = TaxPayerID;
                                obTokenDetailNew.EstimatedTime = txnResp.EstimatedTime;
                                obTokenDetailNew.FilingPeriod = FilingPeriod;
                                obTokenDetailNew.FormName = "GSTR1";
                                obTokenDetailNew.GSTIN = GSTIN;
                                obTokenDetailNew.TokenDate = System.DateTime.Now;
                                obTokenDetailNew.TokenNo = txnResp.TokenNumber;
                                DataSourceTokenDetails.Add(obTokenDetailNew);
                                await DatabaseReturnStatusContext.SaveChangesAsync();
                            }
                        }
                        else if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled"))
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        else if (txnResp.IsSuccess)
                        {
                            blnSuccess = true;
                            if (txnResp.RespObj != null)
                            {
                                // The four A extractors run in sequence on one reply, in the same
                                // order as the ECOM block above.
                                GSTR1Tools.ExtractEcomB2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomB2CAFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomUrp2BAFromJSon(txnResp.RespObj, dsGetGstr1);
                                GSTR1Tools.ExtractEcomUrp2CAFromJSon(txnResp.RespObj, dsGetGstr1);
                            }
                            SuccessSchedule += "ECOMA, ";
                        }
                        else
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome += $"ECOMA ({txnResp.TxnOutcome}), ";
                        }
                        // An expired-token return here skips only the attach step and the summary,
                        // since no schedule follows ECOMA.
                        if (!string.IsNullOrEmpty(txnResp.TxnOutcome) && txnResp.TxnOutcome.Contains("TaxPayers Token Expired"))
                            return allTxnResp;
                    }
                }
                #endregion E-Commerce Transactions(Sec 9(5))

                // The merged return is attached only here, after every selected schedule has run.
                // The early returns for cancellation or an expired taxpayer token leave RespObj
                // unassigned.
                allTxnResp.RespObj = dsGetGstr1;
                // When Month is "00", none of the summary below is applied. The outcome keeps the
                // per-schedule entries exactly as accumulated, trailing ", " included, and
                // IsSuccess stays false after any failure.
                if (Month != "00")
                {
                    // With an empty selection no block runs and IsSuccess keeps its initial true.
                    // The result is then the success sentence, with a return that holds only the
                    // header fields.
                    if (allTxnResp.IsSuccess)
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful.";
                    else
                    {
                        string TxnOut = allTxnResp.TxnOutcome;
                        // The result drops the trailing ", " left by the last failure entry. For
                        // example, "B2CL (err A), HSN (err B), " becomes "B2CL (err A), HSN (err
                        // B)". IsSuccess turns false only in branches that append such an entry or
                        // return at once, so by this point the text ends with ", ".
                        TxnOut = TxnOut.Substring(0, TxnOut.Length - 2);
                        // When nothing succeeded, the outcome becomes the failure sentence and
                        // IsSuccess stays false. For example, with only B2CL and HSN selected,
                        // failing with "err A" and "err B", the text is "Get / Download Failed for
                        // Schedules: B2CL (err A), HSN (err B)".
                        if (blnSuccess)
                        {
                            // A mixed run is reported as overall success when at least one
                            // schedule succeeded. For example, B2B ok and HSN failing gives
                            // "Download Successful for B2B and Download Failed for Schedules: HSN
                            // (err). Check the Activity Logs". Every branch that sets blnSuccess
                            // also appends to SuccessSchedule, so the text is built here.
                            allTxnResp.IsSuccess = true;
                            // Suppose B2B returned a token reply with TokenNumber 7 and HSN failed
                            // with "err". Then SuccessSchedule is "B2B, " and TxnOut is "B2B (msg)
                            // TokenNo=7, HSN (err)", so the token entry appears within the failed
                            // list of this sentence.
                            if (SuccessSchedule.Length > 0)
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + TxnOut +". Check the Activity Logs";
                        }
                        else
                            allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + TxnOut;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are logged and not rethrown, so callers always get a result object
                // back. The result is marked failed and the exception message is appended to the
                // outcome. RespObj is attached only if the
                // exception came after the merge result was assigned.
                Logger.DBError(Ex, this.ProgressPanel);
                allTxnResp.IsSuccess = false;
                // The message is appended with no separator, so after a B2B failure the text reads
                // "B2B (err), " followed directly by the exception message. No summary is built on
                // this path.
                allTxnResp.TxnOutcome += Ex.Message;
            }
            // Every path that did not return early ends here: a built summary, a Month of "00"
            // that leaves the raw text, or a caught exception.
            return allTxnResp;

        }
    }
}
