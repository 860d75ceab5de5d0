/*
 * Downloads the requested GSTR-2 schedules for one GSTIN and return period from the GST API and
 * merges them into one Gstr2 object. GetGstr2FullDataAsync runs a fixed series of section blocks,
 * and each block runs only when its label is in lstActionList. A block sets the progress text,
 * calls a GSTR2API download, logs the reply and then does one of three things: it extracts the
 * JSON into the shared dsGetGstr2, it notes a token reply, or it records a failure. All results go
 * into a single TxnRespWithObj. Its TxnOutcome collects one text fragment per section, and these
 * are rewritten into a summary once every block has run. A user cancellation or an expired
 * taxpayer token ends the series early.
 */
using Microsoft.VisualBasic;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.API.GSTR1API;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        /// <summary>
        /// Blocks run in source order, not in the order of lstActionList. Each label is tested with
        /// List.Contains, so a duplicate label still gives one request and an unrecognised label is
        /// ignored. AutoFill only changes which call is used for B2B, B2BA, CDN, CDNA, ECOM and
        /// ECOMA; every other section uses a fixed call. RespObj is assigned only after all blocks
        /// finish, so an early return leaves it unassigned, and so does an exception raised before
        /// that point.
        /// </summary>
        public async Task<TxnRespWithObj<EvviTo.Core.Gstr2>> GetGstr2FullDataAsync(
    APISession ApiSession, String GSTIN, String ReturnPeriod, String ActionRequired, List<String> lstActionList, Boolean AutoFill = false)
        {
            // Starts optimistic, with IsSuccess true and an empty outcome. A run in which every
            // requested block succeeds keeps the flag true, and any failed block sets it to false.
            // The summary at the end branches on this flag.
            TxnRespWithObj<Gstr2> allTxnResp = new TxnRespWithObj<Gstr2>() { IsSuccess = true, TxnOutcome = "" };
            // Holds only the outcome text of the latest token reply, because each token branch
            // overwrites it. It is appended to the all-successful message at the end.
            String TokenOutcomes = "";
            String SuccessSchedule = ""; // For partial GSTR2 download messages
            // The one Gstr2 that every Extract...FromJSon call writes into. Each section that
            // returns data adds to it, and it becomes RespObj when all blocks are done.
            Gstr2 dsGetGstr2 = new Gstr2();
            // Set by any block that gets an IsSuccess reply, whether that reply carries data or a
            // token. When some blocks failed, this flag decides between the partial-success
            // message and the full-failure message.
            Boolean blnSuccess = false;
            try
            {
                // Period, GSTIN, view mode and taxpayer id are stamped before any download, so the
                // result carries them even if no section returns data.
                dsGetGstr2.FilingPeriod = ReturnPeriod;
                dsGetGstr2.GSTIN = GSTIN;
                dsGetGstr2.ViewMode = this.ViewMode;
                dsGetGstr2.ClientId = TaxPayerID;
                string FromDate = "";
                // FromDate is filled only when Shared.CheckDate accepts the masked From Date text;
                // otherwise an empty string is sent. Only the B2B, B2BA, CDN, CDNA, ECOM and ECOMA
                // requests pass this value.
                if (Shared.CheckDate(this.mskFromDate.Text))
                {
                    FromDate = this.mskFromDate.Text;
                }
                // Each block below follows the same pattern: set the progress text, request the
                // section, log the reply, then branch on IsSuccess and the outcome text. B2B is
                // one of the sections that takes ActionRequired and FromDate and can be switched
                // by AutoFill.
                if (lstActionList.Contains("B2B"))
                {
                    // Declared without a value because one of the two awaited calls below assigns
                    // it.
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;

                    // Shows which section is being requested; the next block overwrites it.
                    ProgressPanel.progressText = "Requesting B2B Data...";
                    // With AutoFill the GSTR-2A download call is used, otherwise the GSTR-2 call.
                    // The section code, description, filters and the LogUploadDownloadJson flag
                    // are the same in both.
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "B2B", "Get B2B Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                            ApiSession,
                            "B2B", "Get B2B Invoices",
                            GSTIN, ReturnPeriod, ActionRequired,
                            "", "", LogUploadDownloadJson, FromDate);
                    }
                    // Logging is wrapped so that an exception while writing the API call log is
                    // swallowed. It cannot abort the remaining sections or skip the handling of
                    // this reply.
                    try
                    {
                        LogAPICallingLog(txnResp, "B2B");
                    }
                    catch (Exception ex1)
                    {

                    }
                    // A successful reply whose outcome contains "token" in any letter case is
                    // taken to mean the content is not ready yet. No data is extracted, but the
                    // block still counts as a success. For example, "Token generated" becomes
                    // "TOKEN GENERATED", matches, and skips extraction. ToUpper runs on TxnOutcome
                    // directly, so a null outcome on a successful reply throws here and goes to
                    // the outer catch.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                        // Appends a fragment such as "B2B (outcome) TokenNo=123, " to the running
                        // outcome. If the run ends with failures, this fragment stays in the
                        // failure text, and only the last trailing ", " is trimmed.
                        allTxnResp.TxnOutcome += String.Format("B2B ({0}) TokenNo={1}, ",
                            txnResp.TxnOutcome, txnResp.TokenNumber);
                        // Only the corporate build records the token. It creates
                        // DataSourceTokenDetails on first use, adds one row and then saves
                        // DatabaseReturnStatusContext.
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                            }

                            // The row takes FilingPeriod from the control, not from the
                            // ReturnPeriod parameter. It also gets the taxpayer id, the GSTIN,
                            // DateTime.Now, and the token number and estimated time from the
                            // reply.
                            DownloadTokenDetailModel tokenDetail = new DownloadTokenDetailModel();
                            tokenDetail.ClientId = TaxPayerID;
                            tokenDetail.EstimatedTime = txnResp.EstimatedTime;
                            tokenDetail.FilingPeriod = FilingPeriod;
                            tokenDetail.FormName = "GSTR2";
                            tokenDetail.GSTIN = GSTIN;
                            tokenDetail.TokenDate = DateTime.Now;
                            tokenDetail.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(tokenDetail);
                            // The save is awaited inside the block, so the next section is not
                            // requested until it completes. An exception here goes to the outer
                            // catch and ends the whole run.
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        // Plain success: the B2B JSON is parsed and merged into dsGetGstr2.
                        GSTR2Tools.ExtractB2BFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        // An outcome that starts with "Cancelled" after trimming (case-sensitive)
                        // replaces the whole outcome with the cancellation text and returns at
                        // once. Fragments from earlier blocks are discarded and later sections are
                        // never requested.
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        // Any other failure marks the run unsuccessful but carries on to the next
                        // section. The fragment "B2B (reason), " is kept for the failure summary.
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("B2B ({0}), ", txnResp.TxnOutcome);
                    }
                    // Checked after every branch, whether success or failure. An outcome
                    // containing "TaxPayers Token Expired" (case-sensitive) stops the run and
                    // returns the outcome gathered so far, without setting RespObj or building the
                    // summary. Null or empty outcomes skip the check.
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // B2BA uses the same request logic as B2B, including AutoFill, ActionRequired and
                // FromDate.
                if (lstActionList.Contains("B2BA"))
                {
                    // The progress text is set after the B2B block's early-return checks, so it
                    // shows only if the run is still going.
                    ProgressPanel.progressText = "Requesting B2BA Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "B2BA", "Get B2BA Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "B2BA", "Get B2BA Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    try
                    {
                        LogAPICallingLog(txnResp, "B2BA");
                    }
                    catch (Exception ex1)
                    {

                    }
                    // Unlike B2B, a token reply here only updates TokenOutcomes. No fragment is
                    // added to the outcome and no token row is recorded, even in the corporate
                    // build.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        // B2BA data is merged into the same dsGetGstr2 that already holds any B2B
                        // rows.
                        GSTR2Tools.ExtractB2BAFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        // The fragment uses the label "B2BA", so the failure summary names the
                        // section as the caller listed it.
                        allTxnResp.TxnOutcome += String.Format("B2BA ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // B2BUR always uses the GSTR-2 call and sends empty ActionRequired and FromDate,
                // so neither AutoFill nor the From Date field affects it.
                if (lstActionList.Contains("B2BUR"))
                {
                    ProgressPanel.progressText = "Requesting B2BUR Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "B2BUR", "Get B2BUR Invoices",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "B2BUR");
                    }
                    catch (Exception ex1)
                    {

                    }
                    // Sections without a token branch treat every successful reply as data and
                    // extract it directly, even if the outcome text mentions a token.
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractB2BURFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("B2BUR ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // IMPG always uses the GSTR-2A call, whatever AutoFill is, with empty
                // ActionRequired and FromDate.
                if (lstActionList.Contains("IMPG"))
                {
                    ProgressPanel.progressText = "Requesting IMPG Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "IMPG", "Get Impg",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "IMPG");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        // IMPG data goes through ExtractIMPGNewFromJSon into the shared
                        // dsGetGstr2.
                        GSTR2Tools.ExtractIMPGNewFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("IMPG ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // Like IMPG, IMPGSEZ always uses the GSTR-2A call with empty filters.
                if (lstActionList.Contains("IMPGSEZ"))
                {
                    ProgressPanel.progressText = "Requesting IMPGSEZ Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "IMPGSEZ", "Get Impg Sez",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "IMPGSEZ");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractIMPGSezFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("IMPGSEZ ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // IMPS always uses the GSTR-2 call with empty filters, whatever AutoFill is.
                if (lstActionList.Contains("IMPS"))
                {
                    ProgressPanel.progressText = "Requesting IMPS Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "IMPS", "Get imp of services bills",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "IMPS");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractIMPSFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("IMPS ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // CDN works like B2B: AutoFill picks the call, ActionRequired and FromDate are
                // passed, and a token reply adds a fragment and, in the corporate build, a token
                // row.
                if (lstActionList.Contains("CDN"))
                {
                    ProgressPanel.progressText = "Requesting CDN Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "CDN", "Get CDN Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "CDN", "Get CDN Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    try
                    {
                        LogAPICallingLog(txnResp, "CDN");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN")) //Success route where the token is generated, but content is not available
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                        // Adds a fragment like "CDN (outcome) TokenNo=456, ". TokenOutcomes now
                        // holds the CDN outcome in place of any earlier B2B one.
                        allTxnResp.TxnOutcome += String.Format("CDN ({0}) TokenNo={1}, ",
                            txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                            }

                            DownloadTokenDetailModel tokenDetail = new DownloadTokenDetailModel();
                            tokenDetail.ClientId = TaxPayerID;
                            tokenDetail.EstimatedTime = txnResp.EstimatedTime;
                            tokenDetail.FilingPeriod = FilingPeriod;
                            tokenDetail.FormName = "GSTR2";
                            tokenDetail.GSTIN = GSTIN;
                            tokenDetail.TokenDate = DateTime.Now;
                            tokenDetail.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(tokenDetail);
                            // As in the B2B block, this awaited save can throw into the outer
                            // catch and end the remaining downloads.
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        // CDN data is merged into dsGetGstr2 alongside the invoice sections above.
                        GSTR2Tools.ExtractCDNFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("CDN ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // CDNA works like B2BA: AutoFill picks the call, and a token reply only updates
                // TokenOutcomes.
                if (lstActionList.Contains("CDNA"))
                {
                    ProgressPanel.progressText = "Requesting CDNA Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "CDNA", "Get CDNA Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "CDNA", "Get CDNA Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, FromDate);
                    }
                    try
                    {
                        LogAPICallingLog(txnResp, "CDNA");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractCDNAFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("CDNA ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // CDNUR passes ActionRequired but an empty FromDate, and always uses the GSTR-2
                // call.
                if (lstActionList.Contains("CDNUR"))
                {
                    ProgressPanel.progressText = "Requesting CDNUR Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "CDNUR", "Get CDNUR Invoices",
                        GSTIN, ReturnPeriod, ActionRequired,
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "CDNUR");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractCDNURFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("CDNUR ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // The list label differs from the API section code: "Nil_Supplies" requests
                // section NIL. The log entry and the failure fragment use the label, not the code.
                if (lstActionList.Contains("Nil_Supplies"))
                {
                    ProgressPanel.progressText = "Requesting NilRatedInvoice Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "NIL", "Get Nil Rated invoices",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "Nil_Supplies");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractNilFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("Nil_Supplies ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // The label "Advance Tax Paid" requests section TXLI, so callers must pass this
                // exact label, not the code.
                if (lstActionList.Contains("Advance Tax Paid"))
                {
                    ProgressPanel.progressText = "Requesting Tax liability under reverse charge Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "TXLI", "Get Tax liability under reverse charge",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "Advance Tax Paid");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        // The TXLI reply is parsed by ExtractATFromJSon.
                        GSTR2Tools.ExtractATFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("Advance Tax Paid ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // The label "Advance Adjusted" requests section TXP, and ExtractTXPDFromJSon
                // parses the reply.
                if (lstActionList.Contains("Advance Adjusted"))
                {
                    ProgressPanel.progressText = "Requesting Amended Tax Paid";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "TXP", "Get Tax paid under reverse charge",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "Advance Adjusted");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractTXPDFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("Advance Adjusted ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // The label "ITC Reversal" requests section ITCRVSL, always through the GSTR-2
                // call with empty filters.
                if (lstActionList.Contains("ITC Reversal"))
                {
                    ProgressPanel.progressText = "Requesting ITC Reversal Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "ITCRVSL", "Get ITC Reversal Details",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "ITC Reversal");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractITCReversalFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("ITC Reversal ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // The label "HSN Summary" requests section HSNSUM, always through the GSTR-2 call
                // with empty filters.
                if (lstActionList.Contains("HSN Summary"))
                {
                    ProgressPanel.progressText = "Requesting HSN Summary details Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                        ApiSession,
                        "HSNSUM", "Get HSN Summary Details",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "HSN Summary");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractHSNFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("HSN Summary ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // ISD always uses the GSTR-2A call with empty filters, whatever AutoFill is.
                if (lstActionList.Contains("ISD"))
                {
                    ProgressPanel.progressText = "Requesting ISD Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                        ApiSession,
                        "ISD", "Get ISD Credit",
                        GSTIN, ReturnPeriod, "",
                        "", "", LogUploadDownloadJson, "");
                    try
                    {
                        LogAPICallingLog(txnResp, "ISD");
                    }
                    catch (Exception ex1)
                    {

                    }
                    if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractISDFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("ISD ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // ECOM works like B2B and CDN: AutoFill picks the call, and a token reply adds a
                // fragment and a corporate token row.
                if (lstActionList.Contains("ECOM"))
                {
                    ProgressPanel.progressText = "Requesting ECOM Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                          ApiSession,
                          "ECOM", "Get ECOM Invoices",
                          GSTIN, ReturnPeriod, ActionRequired,
                          "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                      ApiSession,
                      "ECOM", "Get ECOM Invoices",
                      GSTIN, ReturnPeriod, ActionRequired,
                      "", "", LogUploadDownloadJson, FromDate);
                    }

                    try
                    {
                        LogAPICallingLog(txnResp, "ECOM");
                    }
                    catch (Exception ex1)
                    {

                    }
                    // This is the last block that can record a token row. Its outcome overwrites
                    // TokenOutcomes if it matches.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN")) //Success route where the token is generated, but content is not available
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                        allTxnResp.TxnOutcome += String.Format("ECOM ({0}) TokenNo={1}, ",
                            txnResp.TxnOutcome, txnResp.TokenNumber);
                        if (IsCorporateVersion)
                        {
                            if (DataSourceTokenDetails == null)
                            {
                                DataSourceTokenDetails = new ObservableCollection<DownloadTokenDetailModel>();
                            }

                            DownloadTokenDetailModel tokenDetail = new DownloadTokenDetailModel();
                            tokenDetail.ClientId = TaxPayerID;
                            tokenDetail.EstimatedTime = txnResp.EstimatedTime;
                            tokenDetail.FilingPeriod = FilingPeriod;
                            tokenDetail.FormName = "GSTR2";
                            tokenDetail.GSTIN = GSTIN;
                            tokenDetail.TokenDate = DateTime.Now;
                            tokenDetail.TokenNo = txnResp.TokenNumber;
                            DataSourceTokenDetails.Add(tokenDetail);
                            await DatabaseReturnStatusContext.SaveChangesAsync();
                        }
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractECOMFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {

                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("ECOM ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // ECOMA works like B2BA and CDNA: AutoFill picks the call, and a token reply only
                // updates TokenOutcomes.
                if (lstActionList.Contains("ECOMA"))
                {
                    ProgressPanel.progressText = "Requesting ECOMA Data...";
                    EvviTo.API.TxnRespWithObj<EvviTo.JsonModels.Gstr2Json> txnResp;
                    if (AutoFill)
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2ADataScheduleAsync(
                       ApiSession,
                       "ECOMA", "Get ECOMA Invoices",
                       GSTIN, ReturnPeriod, ActionRequired,
                       "", "", LogUploadDownloadJson, FromDate);
                    }
                    else
                    {
                        txnResp = await EvviTo.API.GSTR2API.GetGstr2DataScheduleAsync(
                     ApiSession,
                     "ECOMA", "Get ECOMA Invoices",
                     GSTIN, ReturnPeriod, ActionRequired,
                     "", "", LogUploadDownloadJson, FromDate);
                    }
                    try
                    {
                        LogAPICallingLog(txnResp, "ECOMA");
                    }
                    catch (Exception ex1)
                    {

                    }
                    // Like the other amendment sections, a token reply records nothing beyond
                    // TokenOutcomes.
                    if (txnResp.IsSuccess && txnResp.TxnOutcome.ToUpper().Trim().Contains("TOKEN"))
                    {
                        blnSuccess = true;
                        TokenOutcomes = txnResp.TxnOutcome;
                    }
                    else if (txnResp.IsSuccess) //gov api success
                    {
                        blnSuccess = true;
                        GSTR2Tools.ExtractECOMAFromJSon(txnResp.RespObj, dsGetGstr2);
                    }
                    else
                    {
                        if (txnResp.TxnOutcome.Trim().StartsWith("Cancelled")) //Cancelled by the User
                        {
                            allTxnResp.IsSuccess = false;
                            allTxnResp.TxnOutcome = txnResp.TxnOutcome;
                            return allTxnResp;
                        }
                        allTxnResp.IsSuccess = false;
                        allTxnResp.TxnOutcome += String.Format("ECOMA ({0}), ", txnResp.TxnOutcome);
                    }
                    if (!String.IsNullOrEmpty(txnResp.TxnOutcome))
                    {
                        if (txnResp.TxnOutcome.Contains("TaxPayers Token Expired")) //Session Expired like scenarios
                        {
                            return allTxnResp;
                        }
                    }
                }
                // Reached only when no block returned early. The merged data is attached whatever
                // the individual outcomes were, so a partly failed run still returns the sections
                // that succeeded.
                allTxnResp.RespObj = dsGetGstr2;
                // Month is a member of the control. For any value other than "00", the collected
                // fragments are turned into a summary below.
                if (Month != "00")
                {
                    if (allTxnResp.IsSuccess)
                    {
                        // Every requested block succeeded, so any token fragments in the outcome
                        // are replaced by a fixed message plus the last token outcome only.
                        allTxnResp.TxnOutcome = "Get / Download All Schedules Successful. " + TokenOutcomes;
                    }
                    else
                    {
                        // Reached when at least one block failed, so the outcome holds one or more
                        // fragments, each ending in ", ".
                        var errrormsg = allTxnResp.TxnOutcome.ToString(); // partially successful message

                        // Drops the final ", ". For example, "B2B (err), CDN (err), " becomes "B2B
                        // (err), CDN (err)". Token fragments from successful B2B, CDN or ECOM
                        // blocks stay in this text along with the failures.
                        errrormsg = errrormsg.Substring(0, errrormsg.Length - 2);

                        // This text is the fallback; both branches below replace it.
                        allTxnResp.TxnOutcome = "Get / Download Failed for Schedules: " + errrormsg;
                        // partial schedule download

                        if (blnSuccess)
                        {
                            // At least one block succeeded, so the run is reported as successful
                            // overall despite the errors. The message lists the failed schedules
                            // and points to the Activity Logs.
                            allTxnResp.IsSuccess = true;
                            if (SuccessSchedule.Length > 0)
                            {
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule.Substring(0, SuccessSchedule.Length - 2) + " and Download Failed for Schedules: " + errrormsg + ". Check the Activity Logs";
                            }
                            else
                            {
                                allTxnResp.TxnOutcome = "Download Successful for " + SuccessSchedule + " and Download Failed for Schedules: " + errrormsg + ". Check the Activity Logs";
                            }
                        }
                        else
                        {
                            // No block succeeded, so IsSuccess stays false and the message lists
                            // only the failed schedules.
                            allTxnResp.TxnOutcome = "Download Failed for Schedules: " + errrormsg;
                        }
                    }
                }

                // When Month is "00", the outcome is replaced by a fixed success message.
                // IsSuccess keeps the value the blocks left, so a failed section still shows in
                // the flag but not in the text.
                if (Month == "00")
                {
                    allTxnResp.TxnOutcome = "Download All Data Successful.";
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged against the progress panel. allTxnResp is returned in
                // whatever state it had reached, marked as unsuccessful with the exception message.
                Logger.APIError(ex, ProgressPanel);
                allTxnResp.IsSuccess = false;
                allTxnResp.TxnOutcome = ex.Message;
            }

            // The shared exit for the normal path and the exception path; the early returns above
            // skip it.
            return allTxnResp;
        }
    }
}
